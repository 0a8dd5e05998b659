/*
 * Supplies fixed column layouts for data held in a DataTableLocation rather than a database, so no
 * connection or query is involved. loadFields rebuilds fields for the stored location and then
 * copies each key into the inherited fieldnames list. Contacts and Calendar each define eight
 * columns, with UID as the only primary one. Messages, and any location with no case, produce an
 * empty field set.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	class OnboardDataTable : DBTable
	{
		/// <summary>
		/// Set once in the constructor; it picks the layout in loadFields and is returned by
		/// getDataTableLocation.
		/// </summary>
		DataTableLocation location;

		public OnboardDataTable(string strTable, DataTableLocation location)
			:base(strTable)
		{
			this.location = location;
		}

		protected override void loadFields()
		{
			fields = new Dictionary<string,DBField>();

			switch(location)
			{
				case DataTableLocation.Calendar:
					loadCalendar();
					break;
				case DataTableLocation.Contacts:
					loadContactsTable();
					break;
				case DataTableLocation.Messages:
					loadMessages();
					break;
			}
			// fieldnames is not cleared here, so the keys are added after whatever it already
			// holds.
			foreach(string key in fields.Keys)
			{	
				fieldnames.Add(key);
			}
		}

		private void loadContactsTable()
		{
			fields.Add("UID", new DBField("UID", DataUtils.columnTypes.AttributeTypeStr, true));
			fields.Add("FirstName", new DBField("FirstName", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("LastName", new DBField("LastName", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("FullName", new DBField("FullName", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("Email", new DBField("Email", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("Home", new DBField("Home", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("Work", new DBField("Work", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("Mobile", new DBField("Mobile", DataUtils.columnTypes.AttributeTypeStr, false));
		}

		private void loadAddressBook()
		{

		}

		private void loadCalendar()
		{
			fields.Add("UID", new DBField("UID", DataUtils.columnTypes.AttributeTypeStr, true));
			fields.Add("Summary", new DBField("Summary", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("Notes", new DBField("Notes", DataUtils.columnTypes.AttributeTypeStr, false));
			fields.Add("Location", new DBField("Location", DataUtils.columnTypes.AttributeTypeStr, false));
			// Times are typed AttributeTypeOther, while the date columns below use
			// AttributeTypeDatetime.
			fields.Add("StartTime", new DBField("StartTime", DataUtils.columnTypes.AttributeTypeOther, false));
			fields.Add("EndTime", new DBField("EndTime", DataUtils.columnTypes.AttributeTypeOther, false));
			fields.Add("StartDate", new DBField("StartDate", DataUtils.columnTypes.AttributeTypeDatetime, false));
			fields.Add("EndDate", new DBField("EndDate", DataUtils.columnTypes.AttributeTypeDatetime, false));
		}

		private void loadMessages()
		{

		}

		public override DataTableLocation getDataTableLocation()
		{
			return location;
		}
	}
}
