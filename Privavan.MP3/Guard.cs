using System;

namespace Privavan.MP3
{
    public static class Guard
    {
        /// <summary>
        /// Provides guarding mechanism for testing objects for null values.
        /// </summary>
        /// <param name="instance">Instance of an object being tested.</param>
        public static void IsNotNull(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance", "Instance was null.");
        }
    }
}
