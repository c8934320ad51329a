/*
 * Declares an empty public class in the Obsalin namespace, with no members.
 */
namespace Obsalin
{
    public class ZalraraUserImages
    {
    }
}
