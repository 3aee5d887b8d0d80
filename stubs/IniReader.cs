/*
 * Stand-in for the third-party Org.Mentalis.Files.IniReader, which no registry here serves. It holds
 * only the members that the program calls, reads and writes a real INI file through the
 * ini-parser package, keeps the file's other sections and keys, and gives the default where the
 * file or the key is missing.
 */
using System.IO;
using IniParser;
using IniParser.Model;

namespace Org.Mentalis.Files
{
    public class IniReader
    {
        private readonly string file;

        public IniReader(string file)
        {
            this.file = file;
        }

        public string Section { get; set; }

        private IniData read()
        {
            return File.Exists(file) ? new FileIniDataParser().ReadFile(file) : new IniData();
        }

        public string ReadString(string key)
        {
            KeyDataCollection keys = read().Sections[Section];
            return keys == null || keys[key] == null ? "" : keys[key];
        }

        public int ReadInteger(string key, int defaultValue)
        {
            int value;
            return int.TryParse(ReadString(key), out value) ? value : defaultValue;
        }

        public bool ReadBoolean(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ReadString(key), out value) ? value : defaultValue;
        }

        public void Write(string key, string value)
        {
            IniData data = read();
            data.Sections.AddSection(Section);
            data[Section][key] = value;
            new FileIniDataParser().WriteFile(file, data);
        }

        public void Write(string key, int value)
        {
            Write(key, value.ToString());
        }

        public void Write(string key, bool value)
        {
            Write(key, value.ToString());
        }
    }
}
