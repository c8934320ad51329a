namespace Obsalin.Filters
{
    // The default values of AppSettings.
    public static class S
    {
        public const string INT958PSOVYJ8 = "";
        public const string XKFCG3UTD4CC = "";
        public const string QRIUO5DKKCFA = "";
        public const string WYOQICOCS3IA = "";
    }
}
