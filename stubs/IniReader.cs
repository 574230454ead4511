// Stand-in for Org.Mentalis.Files.IniReader (the Mentalis INI reader, which no registry serves): only the members RenmeTec calls; ini-parser-netstandard does the parsing.
using System.IO;
using IniParser;
using IniParser.Model;

namespace Org.Mentalis.Files
{
	public class IniReader
	{
		private IniData data;

		public IniReader(string file)
		{
			if (File.Exists(file)) data = new FileIniDataParser().ReadFile(file);
		}

		public string ReadString(string section, string key, string defVal)
		{
			if (data == null || !data.Sections.ContainsSection(section) || !data[section].ContainsKey(key)) return defVal;
			return data[section][key];
		}

		public int ReadInteger(string section, string key, int defVal)
		{
			int value;
			return int.TryParse(ReadString(section, key, ""), out value) ? value : defVal;
		}
	}
}
