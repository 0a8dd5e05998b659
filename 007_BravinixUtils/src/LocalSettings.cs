namespace Bravinix.Config
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Text;
	using Bravinix.Utils;

	/// <summary>
	/// Settings kept in a file as "name=value" lines, one for each public field of the subclass.
	/// The constructor reads the file, so stored values replace the field initialisers; Save
	/// writes every field back. A missing file leaves the defaults.
	/// </summary>
	public class LocalSettings
	{
		private Type type;
		private string dir;
		private string file;

		/// <summary>
		/// A null type means the fields of the object's own class.
		/// </summary>
		public LocalSettings(Type type, string dir, string file)
		{
			this.type = type != null ? type : GetType();
			this.dir = dir;
			this.file = file;
			Load();
		}

		private string getPath()
		{
			return Path.Combine(dir, file);
		}

		private void Load()
		{
			if (!File.Exists(getPath()))
				return;
			Dictionary<string, string> values = Misc.parseProperties(File.ReadAllText(getPath()));
			foreach (FieldInfo fi in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!values.ContainsKey(fi.Name))
					continue;
				// A value that does not convert to the field's type keeps the default.
				try
				{
					fi.SetValue(this, Convert.ChangeType(values[fi.Name], fi.FieldType, CultureInfo.InvariantCulture));
				}
				catch (FormatException)
				{
				}
			}
		}

		public void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (FieldInfo fi in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				sb.Append(fi.Name + "=" + Convert.ToString(fi.GetValue(this), CultureInfo.InvariantCulture) + "\n");
			Directory.CreateDirectory(dir);
			File.WriteAllText(getPath(), sb.ToString());
		}
	}
}
