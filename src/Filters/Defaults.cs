namespace Obsalin.Filters
{
    // The default values of AppSettings.
    public static class Defaults
    {
        public const string PhoneFormat = "";
        public const string FilterPhoneInitial = "";
        public const string Empty = "";
        public const string Password = "";
    }
}
