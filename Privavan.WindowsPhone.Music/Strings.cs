/*
 * Gives typed access to the string resources. ResourceManager creates its manager on the first
 * read and keeps it in resourceMan, and OptInMessage1 looks up its text through that manager on
 * every read, so the current UI culture picks the text.
 */
namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    ///   A strongly-typed resource class for the strings in Strings.resx.
    /// </summary>
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Privavan.WindowsPhone.Music.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string OptInMessage1
        {
            get
            {
                // For a name missing from the resources, GetString returns null rather than
                // throwing.
                return ResourceManager.GetString("OptInMessage1");
            }
        }
    }
}
