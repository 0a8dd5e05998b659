/*
 * Loads device calendar appointments into an onboard table: doSynch walks every appointment in an
 * Outlook session, getNewRow finds or creates the row keyed by the appointment's item id, the
 * appointment is copied into that row, and each resulting key is reported in the results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using Microsoft.WindowsMobile.PocketOutlook;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	public class CalendarTable : OnboardTable {
		public CalendarTable(BravinixDataTableDescriptor descriptor, string table)
			: base(descriptor, table) {}
		
		protected override void doSynch(SynchResults results, List<NotifyObject> listenersNotified) {
			List<String> recordsreceived = new List<string>();
			
			using (OutlookSession global_session = new OutlookSession())
			{
				foreach(Appointment appt in global_session.Appointments.Items)
				{
					// A foreach variable cannot be passed by ref, so it is copied to a local
					// first.
					Appointment appointment = appt;
					
					string pk = createNewRow(ref appointment);
					
					if(pk != null)
						recordsreceived.Add(pk);
				}
				
				results.setRecordsReceived(recordsreceived);	
			}
		}
		
		protected string createNewRow(ref Appointment appointment) {
			CalendarDataRow newrow = (CalendarDataRow)getNewRow(appointment.ItemId.ToString());
			
			if(newrow != null) {
				newrow.setAppointment(ref appointment);				
				return newrow.getPKValue();
			}
			return null;
		}
		
		public override BravinixDataRow newRowWithPK(string pkValue) {
			CalendarDataRow row = new CalendarDataRow(this, pkValue);
			getDescriptor().assignColumns(row, pkValue);
			
			row.setPKValue(pkValue);
			return row;
		}
		
		public override bool addRowWithPk(BravinixDataRow row, string pkvalue) {
			// The row is committed before the base add, which uses the row's own key rather than
			// pkvalue.
			row.setNewRecord(false);
			CalendarDataRow currrow = (CalendarDataRow)row;
			currrow.commitRow();
			
			return base.addRowWithPk(row, currrow.getPKValue());
		}
	}
}
