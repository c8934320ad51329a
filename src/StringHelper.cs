using System;
using System.Linq;
using System.Text;

namespace Obsalin
{
    public static class StringHelper
    {
        // The phone's digits, put in order into the '#' of format (those left over follow it);
        // "" when filterInitial lists initials and the number starts with none of them.
        public static string FormatPhone(string phone, string format, string filterInitial)
        {
            // Non-digits are dropped first, so "0812-345" becomes "0812345".
            var digits = new string(phone.Where(char.IsDigit).ToArray());
            // Empty entries are removed, so an empty filterInitial filters nothing.
            var initials = filterInitial.Split(Module1.SERT("쿂", 1225117685), StringSplitOptions.RemoveEmptyEntries);
            // Each initial is trimmed and compared ordinally as a prefix of the digits only.
            if (initials.Length > 0 && !initials.Any(x => digits.StartsWith(x.Trim(), StringComparison.Ordinal)))
                return "";
            var result = new StringBuilder();
            var next = 0;
            foreach (var c in format)
            {
                // "62812345 99" with "+## ###-###" gives "+62 812-34599". An empty format gives
                // the bare digits.
                if (c != '#')
                    result.Append(c);
                else if (next < digits.Length)
                    result.Append(digits[next++]);
            }
            // When the digits run out, the remaining '#' are dropped but the literals stay: "12"
            // with "(###) #" gives "(12) ".
            return result + digits.Substring(next);
        }

        public static string Right(string text, int length)
        {
            // A negative length makes Substring throw.
            return text.Length <= length ? text : text.Substring(text.Length - length);
        }

        public static string Left(string text, int length)
        {
            return text.Length <= length ? text : text.Substring(0, length);
        }

        // The text between the first start and the end after it, "" when either is missing.
        public static string GetBetween(string text, string start, string end)
        {
            var from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0)
                return "";
            // The search for end starts past start, so the two cannot overlap: ("a[b]c", "[", "]")
            // gives "b".
            from += start.Length;
            var to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static string GetBefore(this string text, string value)
        {
            var index = text.IndexOf(value, StringComparison.Ordinal);
            // When value is not found, the whole text is returned.
            return index < 0 ? text : text.Substring(0, index);
        }

        public static string[] Split(this string text, string separator, StringSplitOptions options)
        {
            // Lets a single string serve as separator for the array overload.
            return text.Split(new[] { separator }, options);
        }

        public static string Replace(this string text, string oldValue, string newValue, StringComparison comparison)
        {
            // An empty oldValue returns text unchanged, where string.Replace would throw.
            var index = oldValue.Length == 0 ? -1 : text.IndexOf(oldValue, comparison);
            if (index < 0)
                return text;
            // Only the rest of the text is searched again, so newValue is never rescanned: "aa"
            // with "a" to "aa" gives "aaaa".
            return text.Substring(0, index) + newValue + text.Substring(index + oldValue.Length).Replace(oldValue, newValue, comparison);
        }
    }
}
