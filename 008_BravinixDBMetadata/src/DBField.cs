using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// One column: its name, type and whether it is part of the primary key.
	/// </summary>
	public class DBField
	{
		private string name;
		private DataUtils.columnTypes type;
		private bool isPrimary;
		public bool updateable = false;

		public DBField(string name, DataUtils.columnTypes type, bool isPrimary)
		{
			this.name = name;
			this.type = type;
			this.isPrimary = isPrimary;
		}

		public string Name
		{
			get { return name; }
		}

		public DataUtils.columnTypes Type
		{
			get { return type; }
		}

		public bool IsPrimary
		{
			get { return isPrimary; }
			set { isPrimary = value; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
