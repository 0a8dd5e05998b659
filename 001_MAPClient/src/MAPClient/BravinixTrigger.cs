/*
 * Evaluates declarative field and grid-row conditions and runs the actions attached to them
 * against the current screen, grid and record held in an ActionData. A condition is a mapOperators
 * value compared against a field's or cell's text by evaluateRule; when it matches, the mapAction
 * list runs, otherwise the else list runs. executeAction runs one action: it asks for
 * confirmation, performs the screen-level step (save, close, navigation, synch, script, tabs, grid
 * sort or filter, show screen), and then applies field-level overrides and media, GPS or barcode
 * operations through the executeFieldAction overloads. An action returning false stops the rest of
 * its chain. Grid rows use a parallel path that recolours the row, its top row or one cell instead
 * of screen fields.
 */
using Bravinix.ProjectObjectModel;
using System.Diagnostics;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bravinix.TalroVik;


using MAPClient.BarCodeListeners;
using System.Text;

namespace MAPClient
{
	public class BravinixTrigger
	{
		/// <summary>
		/// Its signature matches doShowScreenAction_Priv, so that method can be passed to Invoke
		/// when a screen change is requested off the UI thread.
		/// </summary>
		public delegate void showScreenAction(mapAction action,ActionData actiondata);
		/// <summary>
		/// A null value is compared as an empty string, so an empty operator matches an unset field
		/// and eq with a non-empty value does not.
		/// </summary>
		public static bool actionWillTrigger(mapFieldAction action, object exvalue)
		{
			mapOperators anoperator = action.@operator;
			string s = exvalue == null ? null : exvalue.ToString();
			if (s == null) s = "";
			return evaluateRule(anoperator,s, action.value);
		}

        /// <summary>
        /// Checks each operator in turn and returns true only on a match; every unmatched case
        /// falls through to the final false. For example, neq with "A" against "B" is true, eq with
        /// "" against null is false, and gt with "12" against "10" is true.
        /// </summary>
        public static bool evaluateRule(mapOperators anoperator, string stringValue, string conditionValue)
		{
			if (anoperator == mapOperators.none)
			{
				return false;
			}
			if (anoperator == mapOperators.always)
			{
				return true;
			}
			if (anoperator == mapOperators.eq && stringValue == conditionValue)
			{
				return true;
			}
			if (anoperator == mapOperators.neq && stringValue != conditionValue)
			{
				return true;
			}
			// The length check short-circuits before Contains when the value is shorter than the
			// condition text; a null condition never matches.
			if (anoperator == mapOperators.contains
				&& conditionValue != null
				&& stringValue.Length >= conditionValue.Length
				&& stringValue.Contains(conditionValue))
			{
				return true;
			}
			if (anoperator == mapOperators.startswith
				&& conditionValue != null
				&& stringValue.StartsWith(conditionValue))
			{
				return true;
			}
			if (anoperator == mapOperators.endswith
				&& conditionValue != null
				&& stringValue.Length >= conditionValue.Length
				&& stringValue.EndsWith(conditionValue))
			{
				return true;
			}
			// Unlike the other operators, this one has no combined guard, so a non-empty value
			// falls past it to the final false.
			if (anoperator == mapOperators.empty)
			{
				if (stringValue == null || stringValue == "") return true;
			}
			if (anoperator == mapOperators.notempty && stringValue != null && stringValue != "")
			{
				return true;
			}
			// Both sides must parse as whole 64-bit numbers. Non-numeric text such as "1.5", a
			// null condition or a value beyond the long range throws, and the catch turns that
			// into false.
			if (anoperator == mapOperators.gt || anoperator == mapOperators.gteq || anoperator == mapOperators.lteq || anoperator == mapOperators.lt)
			{
				try
				{
					long num = long.Parse(stringValue);
					long num2 = long.Parse(conditionValue);
					if (anoperator == mapOperators.gt && num > num2)
					{
						return true;
					}
					if (anoperator == mapOperators.gteq && num >= num2)
					{
						return true;
					}
					if (anoperator == mapOperators.lteq && num <= num2)
					{
						return true;
					}
					if (anoperator == mapOperators.lt && num < num2)
					{
						return true;
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			return false;
		}

        /// <summary>
        /// Runs the matched actions in order and stops at the first one that returns false, such as
        /// a declined confirmation, a failed save or a cancelled script. The action array itself is
        /// expected to be non-null.
        /// </summary>
        public static void executeFieldAction(mapFieldAction mapAction, ActionData actiondata,Boolean fromScript)
        {
            if (mapAction != null && actiondata != null)
            {


				for (int i = 0; i < mapAction.action.Length; i++)
				{
					var action1 = mapAction.action[i];
					bool doOk = executeAction(action1,actiondata,fromScript);
					if (doOk==false) {
						break;
					}
				}
            }
        }

        /// <summary>
        /// Unlike the matched branch, this loop does not stop early; every else action runs
        /// regardless of what the previous one returned.
        /// </summary>
        public static void executeFieldElseAction(mapFieldAction mapAction, ActionData actiondata,Boolean fromScript)
		{
			if (mapAction != null && actiondata != null && mapAction.elseaction != null)
			{

				for (int i = 0; i < mapAction.elseaction.Length; i++)
				{
					var action1 = mapAction.elseaction[i];
					executeFieldAction(action1, actiondata);
					executeAction(action1,actiondata,fromScript);
				}
			}
		}


		/// <summary>
		/// Applies a single action's field-level effects: it resolves a target field, copies each
		/// specified property override onto it, and then runs any field-type operation. It also
		/// handles HideRecord directly.
		/// </summary>
		public static void executeFieldAction(mapAction action1, ActionData actiondata)
		{
			ScreenFieldList fields = actiondata.getFields ();
			if (fields == null) {
				return;
			}

			if (action1.action == mapActionTypes.HideRecord) {
				doHideRecordAction(actiondata);
				return;
			}

			ScreenFieldInterface bravinixField = null;
			String targetFieldName = action1.field;
			// A missing field name means the action targets the field that raised the trigger,
			// taken from actiondata.
			if (targetFieldName == null) {
				// field not specified, use the action field
				if (actiondata.getField () != null) {
					bravinixField = actiondata.getField ();
				}
				if (bravinixField == null) {
					return;
				}
			} else {
				// A "form:" prefix is stripped to leave the plain field name. "grid:" targets are
				// skipped here because grid cells are handled by performGridAction.
				if (targetFieldName.StartsWith ("form:")) {
					targetFieldName = targetFieldName.Substring (5);
				} else if (targetFieldName.StartsWith ("grid:")) {
					return;
				}
				if (targetFieldName.Equals ("this")) {
					bravinixField = actiondata.getField ();
				} else {
					bravinixField = fields.getBravinixField (targetFieldName);
				}
				if (bravinixField == null) {
					Logger.error ("trigger field not found: " + targetFieldName);
					return;
				}
			}

			// Each override is applied only when the action carries it; the *Specified flags tell
			// an unset colour or flag from a default value.
			if (action1.newvalue != null) {
				bravinixField.setValue (action1.newvalue);
			}
			if (action1.readonlySpecified) {
				// The action stores a read-only flag, but the field takes an editable flag, so the
				// value is inverted.
				bravinixField.setEditable (action1.@readonly == false);
			}
			if (action1.forecolorSpecified) {
                bravinixField.setForeColor (action1.forecolor);
			}
			if (action1.focuscolorSpecified) {
				bravinixField.setFocusColor (action1.focuscolor);
			}
			if (action1.backcolorSpecified) {
				bravinixField.setBackColor (action1.backcolor);
			}
			if (action1.hidefieldSpecified) {
				// hidefield is likewise inverted, because showField takes visibility.
				bravinixField.showField (! action1.hidefield);
			}
			if (action1.validationstr != null && action1.validationstr != "") {
				bravinixField.setValidationString (action1.validationstr);
			}
			// fromScript is passed as false, so an action type with no field operation is ignored
			// silently instead of being logged.
			executeFieldAction (action1.action, action1.field, bravinixField, false);
		}

		// evaluate triggers for grid cells
		public static bool actionWillTriggerGrid(mapFieldAction action, BravinixDataRow row)
		{
			Logger.monitor ("hasToTriger");
			mapOperators anoperator = action.@operator;
			if (anoperator == mapOperators.none) {
				return false;
			}
			if (anoperator == mapOperators.always)
			{
				return true;
			}

			object rowdata = row.getCellData (action.field);
			string s;
			if (rowdata == null) {
				s = "";
			} else {
				s = rowdata.ToString();
			}

			return evaluateRule(anoperator,s, action.value);
		}

		// This method evaluate the triggers and run the actions in the grid cells
		public static void runGridRowTriggers(BravinixDataRow dataRow, MultilineCellsRowManager rowmgr, mapFieldAction[] actions, ActionData actionData)
		{
			if (actions != null)
			{
				for (int i = 0; i < actions.Length; i++) {
					mapFieldAction action = actions [i];

					// row can be null if triggers are to be executed in case no row match
					if (dataRow==null || actionWillTriggerGrid(action,dataRow))
					{
						executeTriggerGrid(action,actionData,rowmgr);
					}
					else 
					{
						if ( (action.elseaction!=null) && (action.elseaction.Length>0) )
						{
							executeElseTriggerGrid(action,actionData,rowmgr);
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs every action in the matched list; no result is checked, so one failing action does
		/// not stop the rest.
		/// </summary>
		private static void executeTriggerGrid(mapFieldAction mapAction, ActionData actionData, MultilineCellsRowManager rowmgr)
		{
			if (mapAction != null )
			{
				for (int j = 0; j < mapAction.action.Length; j++)
				{
					var action1 = mapAction.action[j];
					executeTriggerGrid(action1,actionData,rowmgr);
				}
			}
		}
		private static void executeElseTriggerGrid(mapFieldAction mapAction, ActionData actionData, MultilineCellsRowManager rowmgr)
		{
			if (mapAction != null )
			{
				for (int j = 0; j < mapAction.elseaction.Length; j++)
				{
					var action1 = mapAction.elseaction[j];
					executeTriggerGrid(action1,actionData,rowmgr);
				}
			}
		}

		/// <summary>
		/// HideRecord marks the current row deleted, and every other type recolours the grid.
		/// executeAction then runs the screen-level part, including any confirmation and the
		/// field-level step.
		/// </summary>
		private static void executeTriggerGrid(mapAction action, ActionData actionData, MultilineCellsRowManager rowmgr)
		{
			mapActionTypes actiontype = action.action;
			if (actiontype == mapActionTypes.HideRecord) {
				doHideRecordAction(actionData);
			} else {
				performGridAction(action,rowmgr);
			}
			executeAction (action,actionData,false);
		}

		/// <summary>
		/// Chooses the scope from the target name after removing "grid:". A null target or "All
		/// columns" styles the whole row through the row manager, and "Top row only" styles each
		/// cell in the first row of a multi-line row. Any other name selects one cell; a name that
		/// matches no cell changes nothing.
		/// </summary>
		public static void performGridAction(mapAction action, MultilineCellsRowManager rowmgr)
		{
			string tgtFld = action.field;
			if (tgtFld != null && tgtFld.StartsWith ("grid:")) {
				tgtFld = tgtFld.Substring (5);
			}
			if (tgtFld == null || tgtFld == "All columns") {
				if (action.forecolorSpecified) {
					rowmgr.setForeColor (action.forecolor);
				}
				if (action.backcolorSpecified) {
					rowmgr.setBackColor (action.backcolor);
				}
				if (action.focuscolorSpecified) {
					rowmgr.setFocusColor (action.focuscolor);
				}
			} else if (tgtFld == "Top row only") {
				List<GridCell> list = rowmgr.getTopRowOfCells ();
				foreach (GridCell cell in list) {
					if (action.forecolorSpecified) {
						cell.setForeColor (action.forecolor);
					}
					if (action.backcolorSpecified) {
						cell.setBackColor (action.backcolor);
					}
					if (action.focuscolorSpecified) {
						cell.setFocusColor (action.focuscolor);
					}
				}
			} else {
				GridCell acell = rowmgr.findCellByName (tgtFld);
				if (acell != null) {
					if (action.forecolorSpecified) {
						acell.setForeColor(action.forecolor);
					}
					if (action.backcolorSpecified) {
						acell.setBackColor(action.backcolor);
					}
					if (action.focuscolorSpecified) {
						acell.setFocusColor(action.focuscolor);
					}
				}
			}
		}


		/// <summary>
		/// With no confirm text, the result stays OK and the action proceeds without a prompt.
		/// Otherwise an OK/Cancel box is shown, and only OK continues.
		/// </summary>
		public static Boolean doConfirmDialog(mapAction action)
		{
			DialogResult result=DialogResult.OK;
			if (!string.IsNullOrEmpty(action.confirm))
			{
				result=MessageBox.Show(action.confirm,"",MessageBoxButtons.OKCancel,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
			}
			return (result==DialogResult.OK);
		}


		
		/// <summary>
		/// The result starts at false, so a null or empty list reports false, and otherwise it
		/// reports the last action's result. handleWhiteScreen runs after the loop whether the
		/// chain completed or stopped early.
		/// </summary>
		public static bool executeActions(mapAction[] actions, ActionData actiondata)
		{

			bool doOK = false;
			if (actions != null)
			{
				for (int i = 0; i < actions.Length; i++)
				{
					mapAction action1 = actions[i];
					doOK = executeAction(action1,actiondata,false);
					if (doOK == false) {
						break;
					}
				}
			}
			MapApp.getApp().handleWhiteScreen (actiondata);
			return doOK;
		}

		/// <summary>
		/// Returns false only when the chain must stop: a declined confirmation, a failed save, or
		/// a script or progress step that reports failure. Cases that return true directly skip the
		/// trailing field-level step. Cases that break, including grid actions with no grid, fall
		/// through to executeFieldAction.
		/// </summary>
		public static bool executeAction(mapAction action, ActionData actiondata, Boolean fromScript)
		{
			if (!doConfirmDialog(action))
			{
				return false;
			}
			switch (action.action)
			{
				
				// Discard and Close share one path, which marks the action data as closed before
				// the screen closes.
				case mapActionTypes.Discard:
				case mapActionTypes.Close:
					doDiscardAction(action,actiondata);
					break;
					
				case mapActionTypes.Next:
					doGetNextAction(action,actiondata);
					break;
					
				case mapActionTypes.Previous:
					doGetPrevAction(action,actiondata);
					break;
					
				case mapActionTypes.Save:
					if (!doSaveAction(action,actiondata)) {
						return false;
					}
					break;

				case mapActionTypes.ShowScreen:
					doShowScreenAction(action,actiondata);
					break;
					
				case mapActionTypes.Synch:
					doSynchAction(action,actiondata);
					break;
				
				case mapActionTypes.Find:
					doFindAction(action,actiondata);
					break;
					
				case mapActionTypes.Script:
					if (!doScriptAction(action,actiondata)) return false;
					break;
					
				case mapActionTypes.ShowProgress:
					if (!doShowProgressAction(action,actiondata)) return false;
					break;
				case mapActionTypes.CloseProgress:
					if (!doCloseProgressAction(action,actiondata)) return false;
					break;

				case mapActionTypes.AppBackground:
					MapApp.getApp().requestBackgroundAction();
					break;
				case mapActionTypes.AppExit:
					MapApp.exit(0);
					break;
				case mapActionTypes.Logout:
					MapApp.getApp().logout();
					break;
				case mapActionTypes.SwitchApplication:
					Logger.error("Switch application is not enabled in WM");
					break;
				case mapActionTypes.EnableTab:
					doEnableTab(action,actiondata);
					break;
				case mapActionTypes.DisableTab:
					doDisableTab(action,actiondata);
					break;
				case mapActionTypes.SelectTab:
					doSelectTabAction(action,actiondata);
					break;

				// Sorting returns at once, so no field overrides in the same action are applied.
				case mapActionTypes.GridColumn_Sort:
					doGridColumn_SortAction(action,actiondata);
					return true;

				case mapActionTypes.GridColumn_Filter:
				{
					if (actiondata.getGrid()==null){ 
						Logger.error("no grid");break;
					}
					actiondata.getGrid().doGridColumn_FilterAction(action.field,action,actiondata);
					return true;
				}
				case mapActionTypes.GridColumn_ClearFilter:
				{
					if (actiondata.getGrid()==null){ 
						Logger.error("no grid");break;
					}
					String gridCol=action.field;
					actiondata.getGrid().doGridColumn_ClearFilterAction(gridCol,action,actiondata);
					return true;
				}

				case mapActionTypes.ReadBarcode:
				{
					// Only a grid column target is handled here: Substring(5) drops the "grid:"
					// prefix, so "grid:Code" sets column "Code". Any other target breaks out, and
					// the ReadBarcode case of the field-level switch then handles it.
					if (actiondata.getGrid()==null || action.field==null ||(action.field.StartsWith("grid")==false)){break;}
					actiondata.getGrid().setBarCodeField(action.field.Substring(5));
					BarCodeReader.start (actiondata.getGrid());
					return true;
				}
				case mapActionTypes.ShowSetupMenu:
				{
					MapApp.getApp().doAltMenuSetup(MapApp.getApp().getAppInstance());;
					return true;
				}

				case mapActionTypes.NoAction: 
				{}
				break;

				default:
					break;
			}
			// Applies field overrides and field operations for every action type that breaks out
			// of the switch, including NoAction and unlisted types.
			executeFieldAction(action,actiondata);
			return true;
		}

		/// <summary>
		/// Each case checks the field's runtime type first; on a mismatch, it logs the action type
		/// and does nothing else. The fieldname argument is only consulted for GPS_ShowLocation on
		/// a grid.
		/// </summary>
		public static void executeFieldAction(mapActionTypes actionType, String  fieldname, ScreenFieldInterface bravinixField, Boolean fromScript)
		{
			switch(actionType) { //editable

			case mapActionTypes.GPS_GetLocation:{
				if (!(bravinixField is TextBoxField)) {
					Logger.error ("invalid field type "+actionType);
					return;
				}
				TextBoxField tbox = (TextBoxField)bravinixField;
				tbox.gpsAcquireLocation ();
				break;
			}
			case mapActionTypes.GPS_ShowLocation:{
				if (bravinixField is TextBoxField) {
					TextBoxField tbox = (TextBoxField)bravinixField;
					tbox.gpsDisplayLocation ();
				} else if (bravinixField is BravinixGrid) {
					if (fieldname.StartsWith("grid:")==false) {
						Logger.error ("invalid column");
						return;
					}
				} else {
					Logger.error ("invalid field type "+actionType);
				}
				break;
			}
			case mapActionTypes.Image_Camera:{
				if (!(bravinixField is BravinixBitmapField)) {
					Logger.error ("invalid field type "+actionType);
					return;
				}
				BravinixBitmapField bitmapField=(BravinixBitmapField)bravinixField;
				bitmapField.menuCamera();
				break;
			}
			case mapActionTypes.Image_FromFile:{
				if (!(bravinixField is BravinixBitmapField)) {
					Logger.error ("invalid field type "+actionType);
					return;
				}
				BravinixBitmapField bitmapField=(BravinixBitmapField)bravinixField;
				bitmapField.menuSelect();
				break;
			}
            case mapActionTypes.Image_View: {
                if (!(bravinixField is BravinixBitmapField)) {
                    Logger.error("invalid field type " + actionType);
                    return;
                }
                BravinixBitmapField bitmapField = (BravinixBitmapField)bravinixField;
                bitmapField.menuViewImage();
                break;
            }
			case mapActionTypes.Media_Record:{
				if (!(bravinixField is MediaPlayerField)) {
					Logger.error ("invalid field type "+actionType);
					return;
				}
				MediaPlayerField mediaplayerField=(MediaPlayerField)bravinixField;
				mediaplayerField.menuDoRecord();
				break;
			}
			case mapActionTypes.Media_Append:{
				if (!(bravinixField is MediaPlayerField)) {
					Logger.error ("invalid field type "+actionType);
					return;
				}
				MediaPlayerField mediaplayerField=(MediaPlayerField)bravinixField;
				mediaplayerField.menuDoAppend();
				break;
			}
			case mapActionTypes.Media_Play:{
				if (!(bravinixField is MediaPlayerField)) {
					Logger.error ("invalid field type "+actionType);
					return;
				}
				MediaPlayerField mediaplayerField=(MediaPlayerField)bravinixField;
				mediaplayerField.menuDoPlay();
				break;
			}
			case mapActionTypes.ReadBarcode:{
				if (bravinixField is BarCodeClientInterface) {
					BarCodeReader.start ((BarCodeClientInterface)bravinixField);
				} else {
					Logger.error ("field not barcodeable");
				}
				break;
			}
			case mapActionTypes.OpenInBrowser:{
				if (!(bravinixField is TextBoxField)) {
						Logger.error ("invalid field type "+actionType);
						return;
				}
				TextBoxField tbox=(TextBoxField)bravinixField;
				tbox.openInBrowser ();
				break;
			}

			// Action types with no field operation reach this case on every screen-level action,
			// so an error is logged only for calls made from a script.
			default:
				if (fromScript) {
					Logger.error ("invalid field type "+actionType);
				}
				break;
			}
		}
			
		/// <summary>
		/// The target must carry the "grid:" prefix. For example, "grid:Date" sorts by column
		/// "Date", and a target without the prefix is logged and ignored.
		/// </summary>
		public static void doGridColumn_SortAction(mapAction action, ActionData actiondata)
		{
			if (actiondata.getGrid()==null){ Logger.error("no grid"); return;}
			string tgtFld=action.field;
			if (!tgtFld.StartsWith("grid:")){ Logger.error("invalid field"); return;}
			tgtFld=tgtFld.Substring(5);
			actiondata.getGrid().setSort(tgtFld);
		}

		
		/// <summary>
		/// actionstring holds the tab index as an integer. A non-numeric string or a missing screen
		/// throws inside the try and is logged instead of propagating.
		/// </summary>
		private static void doEnableTab(mapAction action, ActionData actiondata)
		{
			try {
				int index = int.Parse (action.actionstring);
				actiondata.getScreen ().enableTab (index, true);
			} catch (Exception ex) {
				Logger.log ("Error enabling tab",ex);
			}
		}
		private static void doDisableTab(mapAction action, ActionData actiondata)
		{
			try {
				int index = int.Parse (action.actionstring);
				actiondata.getScreen ().enableTab (index, false);
			} catch (Exception ex) {
				Logger.log ("Error disabling tab",ex);
			}
		}
		/// <summary>
		/// The same index parsing as the tab enable path, but any failure is swallowed without a
		/// log entry.
		/// </summary>
		private static void doSelectTabAction(mapAction action, ActionData actiondata)
		{
			try {
				int index=int.Parse(action.actionstring);
				actiondata.getScreen().selectTab(index);
			}catch(Exception)
			{
			}
		}

		/// <summary>
		/// A missing screen or a failed save stops the chain. An exception while saving is
		/// logged and also stops the chain. fieldChangeNotify(1) tells the grid that the record
		/// changed.
		/// </summary>
		private static bool doSaveAction(mapAction action, ActionData actiondata)
		{
			if (actiondata.getScreen() == null) {
				return false;
			}
			try
			{
				if (actiondata.getFields().saveRecord())
				{
					if (actiondata.getGrid() != null)
					{
						actiondata.getGrid().fieldChangeNotify(1);
					}
				}else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				Logger.error("Error in screenmenu save2 " + ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The CloseOccured flag is set on the shared ActionData before closeScreen runs, so both
		/// closeScreen and the caller's later checks see that the screen was closed.
		/// </summary>
		private static void doDiscardAction(mapAction action, ActionData actiondata)
		{
			if (actiondata.getScreen() == null) {
				return;
			}
			actiondata.CloseOccured = true;
			MapApp.getApp().closeScreen(actiondata);
		}

		/// <summary>
		/// The grid row moves first and the screen is then hidden, shown again and re-bound with
		/// update binding, so the fields display the newly selected row. Any failure is logged, and
		/// the action still reports success to the chain.
		/// </summary>
		private static void doGetNextAction(mapAction action, ActionData actiondata)
		{
			if (actiondata.getGrid() == null || actiondata.getScreen() == null) {
				return;
			}
			try
			{
				actiondata.getGrid().moveNextRow();
				actiondata.getScreen().hideme();
				actiondata.getScreen().showme(null, false);
				actiondata.getScreen().dataBind_OnPanelShow(mapDataBindType.update,false);

			}
			catch (Exception ex)
			{
				Logger.error("Error in show Next: " + ex.ToString());
			}
		}


		private static void doGetPrevAction(mapAction action, ActionData actiondata)
		{
			if (actiondata.getGrid() == null || actiondata.getScreen() == null) {
				return;
			}
			try
			{
				actiondata.getGrid().movePrevRow();
				actiondata.getScreen().hideme();
				actiondata.getScreen().showme(null, false);
				actiondata.getScreen().dataBind_OnPanelShow(mapDataBindType.update,false);

			}
			catch (Exception ex)
			{
				Logger.error("Error in show Previous: " + ex.ToString());
			}
		}

		/// <summary>
		/// actionstring names the synch rule to run against the application's data. Errors are
		/// logged and do not stop the action chain.
		/// </summary>
		private static void doSynchAction(mapAction action, ActionData actiondata)
		{
			if (actiondata.getAppInst() == null) {
				return;
			}
			try
			{
				MapApp.getApp().runSynchRule(action.actionstring, actiondata.getAppData(), false);

			}
			catch (Exception ex)
			{
				Logger.error("error synch menu" + ex.ToString());
			}
		}


		/// <summary>
		/// A rule name is required. The screen's current find data is passed to the rule along with
		/// the application data.
		/// </summary>
		private static void doFindAction(mapAction action, ActionData actiondata)
		{
			
			if (actiondata.getAppInst() == null) {
				return;
			}
			try
			{
				if (action.actionstring==null)
				{
					Logger.error("no rule specified");
					return;
				}
				
				string findstr=actiondata.getScreen().getFindData();
				Form x=(Form)MapApp.getApp().getActiveScreenInterface();
				MapApp.getApp().runSynchRuleWithFindData(action.actionstring, actiondata.getAppData (),findstr);
						
			}
			catch (Exception ex)
			{
				Logger.error("error synch menu" + ex.ToString());
			}
		}
		
		/// <summary>
		/// actionstring is passed to the progress screen together with the background-prompt
		/// option, and the screen is shown at once.
		/// </summary>
		private static bool doShowProgressAction(mapAction action, ActionData actionData)
		{
			ProgressScreen.getProgressScreen (action.actionstring, ProgressScreen.PROGRESS_ALLOWBACKGROUND_PROMPT).Show();
			return true;
		}
		private static bool doCloseProgressAction(mapAction action, ActionData actionData)
		{
			ProgressScreen.closeIfNoError ();
			return true;
		}
		
		/// <summary>
		/// Fails the chain when there are no screen fields or the script text cannot be obtained.
		/// Trailing whitespace is trimmed and exactly one newline is appended, so "x=1  \n\n"
		/// becomes "x=1\n".
		/// </summary>
		private static bool doScriptAction(mapAction action, ActionData actiondata)
		{
			if (actiondata.getFields()==null){
				return false;
			}
			Bravinix.TalroVik.TalroVik script=new Bravinix.TalroVik.TalroVik(action.script,"Action");
			if (script==null || script.script==null || script.script.script==null){
				return false;			
			}
			StringBuilder strcmd=new StringBuilder(script.script.script.TrimEnd());
			strcmd.Append('\n');
			script.script.script = strcmd.ToString (); //syntax correction: adding newline at EOf
			bool doOk = executeScript(script,actiondata);
			return doOk;
		}
		
		/// <summary>
		/// The cancel flag is cleared first so a value from an earlier run cannot stop this one. A
		/// script that sets cancel makes runScriptMenu return true, and this method then returns
		/// false to stop the chain. A script that throws is only logged and still counts as
		/// success.
		/// </summary>
		private static bool executeScript(Bravinix.TalroVik.TalroVik talrovik, ActionData actiondata)
		{		
			if (talrovik != null) {
				try {
					actiondata.setCancel (false);
					bool cancel = talrovik.runScriptMenu (actiondata);
					if (cancel) {
						return false;
					}
				} catch (Exception ex) {      
					Logger.log ("scripterror " + ex.Message);
				}
			}
			return true;
		}
		
		/// <summary>
		/// The row is flagged as deleted rather than removed, so it is hidden from the record list;
		/// this needs a current row in actiondata.
		/// </summary>
		private static void doHideRecordAction(ActionData actiondata)
		{
			BravinixDataRow dtr = actiondata.getRow ();
			if (dtr != null) {
				dtr.setDeleted (true);
			} else {
				Logger.error ("no current row");
			}
		}
		
		/// <summary>
		/// Screen changes must run on the UI thread. When called from another thread, the work is
		/// marshalled through Invoke, which waits for it to finish.
		/// </summary>
		private static void doShowScreenAction(mapAction action, ActionData actiondata)
		{
			if (MapApp.getApp().InvokeRequired==true)
			{
				showScreenAction de=new showScreenAction(doShowScreenAction_Priv);
				MapApp.getApp().Invoke(de, new object[] {action,actiondata} );
				return;
			}
			doShowScreenAction_Priv(action,actiondata);
		}

		/// <summary>
		/// actionstring selects the target by prefix: "StartScreen", "Form: ", "Toplevel: ",
		/// "TopLevelGridForm: ", "GridForm: " and "App: ". Any other text is treated as a menu name
		/// run on the current grid.
		/// </summary>
		private static void doShowScreenAction_Priv(mapAction action, ActionData actiondata)
		{
			string formName2Show = action.actionstring;
			if (formName2Show == "StartScreen") {
				MapApp.getApp().restartApp (( MapApp.getApp() == null));
			} else if (formName2Show.StartsWith ("Form: ")) {
				formName2Show = formName2Show.Substring (6).Trim ();
				if (formName2Show == "") {
					Logger.error ("ShowScreen: no formname");
					return;
				}
				// The form is looked up as a detail form of the current grid first, then of the
				// grid that opened this screen; it is an error only when neither has it.
				bool gridFound = false;
				if (actiondata.getGrid () != null) {
					gridFound=actiondata.getGrid().showDetailForm_mapDataBindType (formName2Show, action.databindtype);
				}
				if ((gridFound==false) && actiondata.getScreen() != null) {
					if (actiondata.getScreen().getParentGrid() != null) {
						gridFound=actiondata.getScreen().getParentGrid().showDetailForm_mapDataBindType (formName2Show, action.databindtype);
					}
				}
				if (gridFound==false) {
					Logger.error ("ShowScreen: Form not found " + formName2Show);
					return;
				}
			} else if (formName2Show.StartsWith ("Toplevel: ")) {
				formName2Show = formName2Show.Substring (10);
				if (formName2Show == "") {
					Logger.error ("ShowScreen: no formname");
					return;
				}
				ScreenInterface screen = actiondata.getAppInst ().getGlobalFormByName (formName2Show);
				if (screen == null) {
					Logger.error ("ShowScreen: Form not found " +formName2Show);
					return;
				}
				// Global forms are shown with no data binding and an empty key, so they open
				// without a bound record.
				MapApp.getApp ().show (mapDataBindType.none, "", screen, false);
			} else if (formName2Show.StartsWith ("TopLevelGridForm: ")) {
				formName2Show = formName2Show.Substring (18);
				if (formName2Show == "") {
					Logger.error ("ShowScreen: no formname");
					return;
				}
				// Expects "form::grid::detailform". For example, "Main::Orders::OrderEdit" opens
				// detail form OrderEdit of grid Orders on global form Main, and all three parts
				// must be non-empty.
				string[] list = StringUtility.split (formName2Show, "::");     
				if (list.Length < 3) {
					Logger.error ("ShowScreen: invalid form/grid/form name");
					return;
				}
				if (list [0] == "") {
					Logger.error ("ShowScreen: no formname");
					return;
				}
				if (list [1] == "") {
					Logger.error ("ShowScreen: no gridname");
					return;
				}
				if (list [2] == "") {
					Logger.error ("ShowScreen: no gridformname");
					return;
				}
				ScreenInterface screen = actiondata.getAppInst ().getGlobalFormByName (list [0]);
				if (screen == null) {
					Logger.error ("ShowScreen Form not found " +formName2Show);
					return;
				}
				ScreenFieldList fl = screen.getFieldList ();
				ScreenFieldInterface gridField = fl.getField (list [1]);
				if (gridField == null || (!(gridField is BravinixDetailGrid))) {
					Logger.error ("ShowScreen: grid + " + list [0] + " not found or is not a grid");
					return;
				}
				BravinixDetailGrid grid = (BravinixDetailGrid)gridField;
				grid.showDetailForm_mapDataBindType (list [2], action.databindtype);
			} else if (formName2Show.StartsWith ("GridForm: ")) {
				// Expects "grid::form" on the current screen, and the detail form always opens
				// with new binding, which creates a record. Substring(9) leaves a leading space
				// that Trim removes.
				string[] list = StringUtility.split (formName2Show.Substring (9).Trim (), "::");
				if (list [0] == "") {
					Logger.error ("ShowScreen: no gridname");
					return;
				}
				if (list [1] == "") {
					Logger.error ("ShowScreen: no formname provided");
					return;
				}											
				ScreenFieldList screenFields = actiondata.getFields ();
				ScreenFieldInterface gridField = screenFields.getField (list [0]);
				if (gridField == null || (!(gridField is BravinixDetailGrid))) {
					Logger.error ("grid + " + list [0] + " not found or is not a grid");
					return;
				}
				BravinixDetailGrid grid = (BravinixDetailGrid)gridField;
				grid.showDetailForm_mapDataBindType (list [1],mapDataBindType.@new);
			} else if (formName2Show.StartsWith ("App: ")) {
				// Expects "application::target"; "::" is turned into a newline so Split yields
				// both parts.
				string s = formName2Show.Substring (4).Trim ();
				s = s.Replace ("::", "\n");
				string[] list = s.Split (new Char[] { '\n' });
				MapApp.getApp ().switchMapApp (list [0], list [1]);
			} else {
				// When the grid's current row has a primary key, that key is passed to the menu so
				// its synch can use the selected record.
				string synchPKValue2Pass = null;
				if (actiondata.getGrid () == null) {
					Logger.error ("no grid");
					return;
				}
				if (actiondata.getGrid ().getDataRow () != null && actiondata.getGrid ().getDataRow ().getPKValue () != null) {
					// run synchro, pass syncro as parameter
					synchPKValue2Pass=actiondata.getGrid().getDataRow().getPKValue();
				}
				actiondata.getGrid ().runMenu (action.actionstring, synchPKValue2Pass);
			}
		}

		/// <summary>
		/// For each field action, the condition is tested against the field the action names. The
		/// action fires when the operator is always, when that field is not found, or when the rule
		/// matches. The else list runs only when it has entries. An exception in one action is
		/// logged, and the loop continues with the next.
		/// </summary>
		public static void executeFieldActions(mapFieldAction[] fieldactionarray, ScreenFieldInterface bravinixField, ActionData actiondata, Boolean fromScript)
		{
			for (int k = 0; k < fieldactionarray.Length; k++)
			{
				mapFieldAction fieldaction = fieldactionarray[k];
				ScreenFieldInterface field = actiondata.getFields().getBravinixField(fieldaction.field);
				try
				{
					if ((fieldaction.@operator == mapOperators.always) || (field == null) || 
					    actionWillTrigger(fieldaction, field.getValue()))
					{
						executeFieldAction(fieldaction, actiondata, fromScript);
					} else if ((fieldaction.elseaction!=null) && (fieldaction.elseaction.Length>0) )
					{
						executeFieldElseAction (fieldaction, actiondata, fromScript);
					}
				}
				catch (Exception exc)
				{
					Logger.error("executeAction", exc);
				}

			}
		}

		/// <summary>
		/// Unpacks a four-element array in the order actions, field, ActionData, fromScript, so one
		/// object[] can carry the arguments through a single-parameter call.
		/// </summary>
		private static void executeFieldActionsForDelegate(object[] items)
		{
			mapFieldAction[] fieldactionarray= (mapFieldAction[])items[0];
			ScreenFieldInterface bravinixField= (ScreenFieldInterface)items[1];
			ActionData actiondata= (ActionData)items[2];
			bool fromScript= (bool)items[3];
			executeFieldActions_priv(fieldactionarray, bravinixField, actiondata, fromScript);
		}
		
		/// <summary>
		/// Same selection as executeFieldActions, but a non-match always goes to
		/// executeFieldElseAction, which itself ignores a null else list.
		/// </summary>
		public static void executeFieldActions_priv(mapFieldAction[] fieldactionarray, ScreenFieldInterface bravinixField, ActionData actiondata, Boolean fromScript)
		{			
			foreach (mapFieldAction fieldaction in fieldactionarray)
			{
				ScreenFieldInterface field = actiondata.getFields().getBravinixField(fieldaction.field);
				try
				{
					if ((fieldaction.@operator == mapOperators.always) || (field == null) || 
					    actionWillTrigger(fieldaction, field.getValue()))
					{
						executeFieldAction(fieldaction, actiondata, fromScript);
					} else
					{
						executeFieldElseAction (fieldaction, actiondata, fromScript);
					}
				}
				catch (Exception exc)
				{
					Logger.error("executeAction", exc);
				}
				
			}
		}

		public static BravinixMenuItem createMenuItem(mapMenuItem menuitem, ActionData actiondata)
		{
			return createMenuItem(menuitem, menuitem.label, actiondata);
		}

		/// <summary>
		/// The returned item's Click handler runs the item's whole action chain against the
		/// captured ActionData. Exceptions are logged so a failing action cannot escape the UI
		/// event.
		/// </summary>
		public static BravinixMenuItem createMenuItem(mapMenuItem menuitem, string label, ActionData actiondata)
		{
			BravinixMenuItem menuItem1 = new BravinixMenuItem(menuitem.label,menuitem.isdefault);
			menuItem1.Click += delegate(object senderx, EventArgs ev)
			{
				try
				{
					executeActions(menuitem.menuactions,actiondata);					
				}
				catch (Exception exc)
				{
					Logger.error("Error in screenmenu save1 " + exc.Message);
				}
			};     
			return menuItem1;
		}
	}
}
