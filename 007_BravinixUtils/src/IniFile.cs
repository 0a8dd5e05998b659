/*
 * Parses an INI file into an ordered list of sections, each holding its keys in file order; Load
 * replaces any earlier contents, and duplicate sections or keys are kept as separate entries.
 */
namespace Bravinix.Utils
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Reads an INI file: "[section]" lines, then "name=value" lines; blank lines and lines
	/// starting with ';' are skipped. Values are kept as written.
	/// </summary>
	public class IniFile
	{
		public List<IniSection> Sections = new List<IniSection>();

		public void Load(string path)
		{
			Sections.Clear();
			IniSection section = null;
			foreach (string line in File.ReadAllLines(path))
			{
				// Trimming the whole line leaves the value's leading spaces: "  a = 1 " gives name
				// "a" and value " 1".
				string l = line.Trim();
				// With eq > 0 below, lines without '=' or starting with it are skipped, as are key
				// lines before the first section.
				int eq = l.IndexOf('=');
				if (l.StartsWith("[") && l.EndsWith("]"))
				{
					section = new IniSection(l.Substring(1, l.Length - 2).Trim());
					Sections.Add(section);
				}
				else if (section != null && eq > 0 && !l.StartsWith(";"))
					section.Keys.Add(new IniSection.IniKey(l.Substring(0, eq).Trim(), l.Substring(eq + 1)));
			}
		}

		public class IniSection
		{
			public string Name;
			public List<IniKey> Keys = new List<IniKey>();

			public IniSection(string name)
			{
				Name = name;
			}

			public class IniKey
			{
				private string name;
				private string value;

				public IniKey(string name, string value)
				{
					this.name = name;
					this.value = value;
				}

				public string GetName()
				{
					return name;
				}

				public string GetValue()
				{
					return value;
				}
			}
		}
	}
}
