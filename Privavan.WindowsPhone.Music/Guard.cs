using System;

namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    /// A guard class to prevent null arguments.
    /// </summary>
    /// <remarks>This is not thread safe, do not use to prevent
    /// memeber from accessing a null instance object</remarks>
    public static class Guard
    {
        /// <summary>
        /// Ensures the instance is not null.
        /// </summary>
        /// <param name="instance">The instance to guard.</param>
        public static void IsNotNull(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance", "Instance was null.");
            }
        }
    }
}
