namespace Obsalin
{
    public class Account
    {
    }
}
