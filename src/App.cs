using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        private static readonly Dictionary<string, string> Codes = new Dictionary<string, string>();

        public static List<Form> TranslateForms { get; } = new List<Form>();

        // Sets a tool's code (an XPath the scrape uses) under its name.
        public static void IsiListKode(string toolId, int list, string name, string value)
        {
            Codes[toolId + "|" + name] = value;
        }

        // The tool's code of that name, null when none is set.
        public static string ProsesCode(string toolId, string name)
        {
            return Codes.TryGetValue(toolId + "|" + name, out var value) ? value : null;
        }

        public static void Debug(string message, string category)
        {
            Trace.WriteLine(message, category);
        }
    }
}
