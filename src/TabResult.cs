namespace Obsalin
{
    public class TabResult
    {
        public int Name { get; set; }
        public int Phone { get; set; }
        public int City { get; set; }
        public int Address { get; set; }
        public int Email { get; set; }
    }
}
