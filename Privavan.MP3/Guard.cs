using System;

namespace Privavan.MP3
{
    public static class Guard
    {
        /// <summary>
        /// Provides guarding mechanism for testing objects for null values.
        /// </summary>
        /// <param name="instace">Instance of an object being tested.</param>
        public static void IsNotNull(object instace)
        {
            if (instace == null)
                throw new ArgumentNullException("instace", "Instance was null.");
        }
    }
}
