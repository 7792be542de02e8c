/*
 * Declares an empty public class with no members or behavior.
 */
namespace ValroVia.LockerPlayer
{
    public class PlaceholderModel
    {
    }
}
