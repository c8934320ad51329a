using System;
using System.IO;
using Newtonsoft.Json;

namespace Obsalin.Shared.ClassLocalAccess
{
    // A tool's session, kept as JSON in the Sessions folder beside the program.
    public static class SessionStore
    {
        private static string FileOf(string code)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sessions", code + ".json");
        }

        // The saved session of the tool, else a new one.
        public static AppSession Load(string code, string name)
        {
            var file = FileOf(code);
            return File.Exists(file)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(file))
                : new AppSession(code, name, new AppSettings());
        }

        public static void Save(AppSession session)
        {
            var file = FileOf(session.Code);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(session, Formatting.Indented));
        }
    }
}
