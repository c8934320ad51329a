using System;

namespace Obsalin
{
    public class Log
    {
        public DateTime Time { get; set; }
        public string Tool { get; set; }
        public string Message { get; set; }
        public string Category { get; set; }
        public string Extra { get; set; }
    }
}
