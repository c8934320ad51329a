namespace Obsalin
{
    public class UIStyles
    {
        public static UIStyles I { get; } = new UIStyles();

        // When set, the list stage goes on page after page and leaves the details out.
        public bool IsJustCollectData { get; set; }
    }
}
