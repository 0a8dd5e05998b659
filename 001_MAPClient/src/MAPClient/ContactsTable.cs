/*
 * Loads device contacts into an onboard table: doSynch indexes through the Outlook session's
 * contact collection, reuses or creates a row keyed by each contact's item id, copies the contact
 * into it, and reports the collected keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using Microsoft.WindowsMobile.PocketOutlook;

namespace MAPClient
{
	public class ContactsTable : OnboardTable {
		public ContactsTable(BravinixDataTableDescriptor descriptor, string table)
			: base(descriptor, table) {}
		
		protected override void doSynch(SynchResults results, System.Collections.Generic.List<NotifyObject> listenersNotified) {
			List<String> recordsreceived = new List<string>();
			
			using (OutlookSession global_session = new OutlookSession())
			{
				PimItemCollection items = global_session.Contacts.Items;
				for(int i = 0; i < items.Count; i++)
				{
					Contact item = items[i];	

					// The Contact is held in a local variable so it can be passed by ref.
					String pk = createNewRow(ref item);
					
					if(pk != null)
						recordsreceived.Add(pk);
				}
				
				results.setRecordsReceived(recordsreceived);	
			}
		}
		
		protected string createNewRow(ref Contact contact) {
			// getNewRow gives null for an empty item id, and the cast assumes that rows which
			// already exist are ContactsDataRow too.
			ContactsDataRow newrow = (ContactsDataRow)getNewRow(contact.ItemId.ToString());
			
			if(newrow != null) {
				newrow.setContact(ref contact);				
				return newrow.getPKValue();
			}
			return null;
		}
		
		public override BravinixDataRow newRowWithPK(string pkValue) {
			ContactsDataRow row = new ContactsDataRow(this, pkValue);
			getDescriptor().assignColumns(row, pkValue);
			
			row.setPKValue(pkValue);
			return row;
		}
		
		public override bool addRowWithPk(BravinixDataRow row, string pkvalue) {
			row.setNewRecord(false);
			ContactsDataRow currrow = (ContactsDataRow)row;
			currrow.commitRow();
			
			return base.addRowWithPk(row, currrow.getPKValue());
		}
	}
}
