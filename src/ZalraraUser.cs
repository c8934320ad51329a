/*
 * Wraps a single user record in one property named data.
 */
namespace Obsalin
{
    public class ZalraraUser
    {
        public ZalraraUserData data { get; set; }
    }
}
