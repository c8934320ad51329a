namespace Obsalin
{
    // A listed link to visit: the listing's name, link and location.
    public class LeadTarget : DataList
    {
    }
}
