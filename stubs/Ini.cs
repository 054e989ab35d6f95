// Stand-in for the outside library Ini (IniFile): reads and writes one ini file through the
// NuGet package ini-parser-netstandard.
using System.IO;
using System.Text;
using IniParser;
using IniParser.Model;

namespace Ini
{
    public class IniFile
    {
        private readonly string path;
        private readonly FileIniDataParser parser = new FileIniDataParser();
        // The update check writes from its own thread while the window reads: one at a time.
        private static readonly object gate = new object();

        public IniFile(string path)
        {
            this.path = path;
        }

        // The file is read on every call, as other code may have written it meanwhile.
        private IniData Read()
        {
            return File.Exists(path) ? parser.ReadFile(path) : new IniData();
        }

        public string IniReadValue(string section, string key)
        {
            lock (gate)
            {
                KeyDataCollection keys = Read()[section];
                return keys == null ? "" : keys[key] ?? "";
            }
        }

        public void IniWriteValue(string section, string key, string value)
        {
            lock (gate)
            {
                IniData data = Read();
                data.Sections.AddSection(section);
                data[section][key] = value;
                parser.WriteFile(path, data, new UTF8Encoding(false));
            }
        }
    }
}
