public static class Module1
{
    // The program's hidden strings stay hidden: SERT hands its argument back as it is.
    public static string SERT(string text, int key)
    {
        return text;
    }
}
