/*
 * Base for tables filled from data on the device: loadOnboardTable may first clear the table, then
 * the subclass's doSynch fills it, while getNewRow reuses a row by its key and undeletes it, or
 * creates one through the overridable newRowWithPK and addRowWithPk.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;


namespace MAPClient
{
	public abstract class OnboardTable : BravinixDataTable {
		
		public OnboardTable(BravinixDataTableDescriptor descriptor, string table)
			: base(descriptor, table) {}
		
		public override DataSync getDataSynchObject(AppData appData, string findData, bool noAlerts) {
			return new OnboardDataSync(appData, findData, noAlerts);
		}
		
		public override SynchResults loadOnboardTable(SynchRule synchRule, List<NotifyObject> listenersNotified) {
			if(synchRule.getDeleteAll()) {
				// A delete-all rule empties the table before doSynch fills it again.
				clear();
			}
			
			SynchResults results = new SynchResults();
			
			doSynch(results, listenersNotified);
			
			return results;
		}
		
		protected string createNewRow(string pkfieldvalue) {
			BravinixDataRow newrow = getNewRow(pkfieldvalue);			
			if(newrow != null)
				return newrow.getPKValue();
			return null;
		}
		
		protected BravinixDataRow getNewRow(string pkfieldvalue) {
			bool newRecord = false;
			bool setDeleteListRecord = false;
			BravinixDataRow newrow = getDataRow(pkfieldvalue);
			if(newrow == null) {
				// A key is needed only when no row exists yet; a null or empty key is logged and
				// gives null.
				if(pkfieldvalue == null || pkfieldvalue.Equals("")) {
					Logger.error("no pk provided in new record");
					return null;
				}
				newrow = newRowWithPK(pkfieldvalue);
				newRecord = true;
				newrow.setNewRecord(false);
			} else {
				// The deleted flag is read before it is cleared, so the deleted list is updated
				// only for rows that had been deleted.
				setDeleteListRecord = newrow.isDeleted();
				newrow.setDeleted(false);
			}
			
			if(newRecord) {
				addRowWithPk(newrow, pkfieldvalue);				
			} else
			if(setDeleteListRecord) {
				updateDeletedList(newrow, false);	
			}
			return newrow;
		}
		
		public override bool addRowWithPk(BravinixDataRow row, string pkvalue) {
			// The pkvalue argument is not used; the row's own key is passed instead.
			row.setNewRecord(false);
			return base.addRowWithPk(row, row.getPKValue());
		}

		protected abstract void doSynch(SynchResults results, System.Collections.Generic.List<NotifyObject> listenersNotified);
	}
}
