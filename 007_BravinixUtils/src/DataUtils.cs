namespace Bravinix.Utils
{
	using System;

	public class DataUtils
	{
		/// <summary>
		/// Column types read from a database. The metadata readers use three sets of names; each
		/// name is an alias of the model's name with the same meaning, so the model
		/// (mapProject.convertDef) maps every set alike.
		/// </summary>
		public enum columnTypes
		{
			text, integer, real, date, time, blob, boolean,
			AttributeTypeStr = text, AttributeTypeENum = text, AttributeTypeINT = integer, AttributeTypeFloat = real,
			AttributeTypeDatetime = date, AttributeTypeOther = date, AttributeTypeBlob = blob,
			String = text, Int = integer, Decimal = real, DateTime = date, Time = time, Blob = blob
		}

		/// <summary>
		/// Kinds of database behind a connection (ODBC driver or the designer's native choice).
		/// </summary>
		public enum DBTypes
		{
			Unknown, Oracle, MySql, Postgre, SqlServer, TimesTen, Vertica, DB2, Text, Excel, File, Custom
		}

		/// <summary>
		/// A cell value as T: null and DBNull give default(T); enums are read from their number.
		/// </summary>
		public static T getValue<T>(object value)
		{
			if (value == null || value is DBNull)
				return default(T);
			if (typeof(T).IsEnum)
				return (T)Enum.ToObject(typeof(T), value);
			return (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
