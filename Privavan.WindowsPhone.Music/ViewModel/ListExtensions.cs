using System.Collections.Generic;
using System.Linq;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    /// <summary>
    /// A static class to extend functionality for existing memebers of the valrovia view model
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Determines whether [the specified list] is empty.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">The list.</param>
        /// <returns>
        ///   <c>true</c> if [the specified list] is empty; otherwise, <c>false</c>.
        /// </returns>
        public static bool Empty<T>(this List<T> list)
        {
            return list == null || !list.Any();
        }
    }
}
