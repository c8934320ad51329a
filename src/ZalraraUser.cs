namespace Obsalin
{
    public class ZalraraUser
    {
        public ZalraraUser data { get; set; }
    }
}
