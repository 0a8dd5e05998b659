/*
 * Presents one event's ActionData to Lua scripts. getLuaIndexedValue maps each script-side name to
 * a property that reads through to the ActionData, so every access reflects its current state. The
 * script name is held separately, and print appends script output to the ActionData's output
 * buffer.
 */
namespace MAPClient
{
	using LuaInterfaceLite;
	
	public class MapEventWrapper
	{
		private ActionData actiondata;
		private string _scriptname;

		public MapEventWrapper(ActionData actiondata, string scriptname)
		{
			this.actiondata = actiondata;
			_scriptname = scriptname;
		}
		
		public object getLuaIndexedValue(Lua lua, string name)
		{
			// "row" and "tablerow" return the same row, and "screen" and "form" both read the same
			// screen. Unknown names throw LuaBridgeException instead of returning null.
			switch(name)
			{
                case "grid":
                    return grid;
                case "screen":
                    return screen;
                case "form":
                    return form;
                case "app":
                    return app;
                case "synchResult":
                    return synchResult;
                case "field":
                    return field;
                case "tablerow":
                    return tablerow;
                case "row":
                    return tablerow;
                case "gridrow":
                    return gridrow;
                case "cancel":
                    return cancel;
                case "dataTable":
                    return dataTable;
                case "name":
                    return _scriptname;
                case "onload":
                    return actiondata.getOnload();
                case "callinfo":
                    return actiondata.getCallInfo();
                case "rulename":
                    return ruleName;
                default:
                    throw new LuaBridgeException("name not found " + name);
			}
		}
		
		public void print(string msg)
		{
			// Each call appends to the existing output with no separator, so a line break must be
			// part of msg.
			actiondata.getOutput().Append(msg);
		}
		
		public BravinixGrid grid
		{
			get { return actiondata.getGrid(); }
		}
		
		public ScreenInterface screen 
		{
			get { return actiondata.getScreen(); }
		}
		
		public ScreenInterface form
		{
			get { return actiondata.getScreen(); }
		}
		
		public AppInstance app 
		{
			get { return actiondata.getAppInst(); }
		}

        /// <summary>
        /// synchResult and field build a new wrapper on every access, so two reads give distinct
        /// objects around the same data.
        /// </summary>
        public MapSynchResultWrapper synchResult
		{
			get { return new MapSynchResultWrapper(actiondata.getRecsReceived() ); }
		}
		
		public MapFieldWrapper field
		{
			get { return new MapFieldWrapper(actiondata.getField()); }
		}
		
		public BravinixDataRow tablerow
		{
			get { return actiondata.getRow(); }
		}
		
		public MultilineCellsRowManager gridrow
		{
			get { return actiondata.getGridRow(); }
		}
		
		//this is the cancel bit of the event
		public bool cancel
		{
			// Writes through to the ActionData, so the value set here is what getCancel later
			// returns.
			set { actiondata.setCancel(value); }
			get { return actiondata.getCancel(); }
		}
		
		public BravinixDataTable dataTable
		{
			get { return actiondata.getDataTable(); }
		}
		
		public string ruleName
		{
			get { return actiondata.getRuleName(); }
		}
		
		public string scriptname 
		{
			get {return _scriptname; }
		}
        public bool onload
        {
            get { return actiondata.getOnload(); }
        }
	}
}
