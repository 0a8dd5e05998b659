/*
 * Runs the built-in functions of a BASIC-like script language in a desktop test mode, with screen,
 * table and device actions mostly replaced by message boxes or by prompts whose answers are
 * cached. Argument nodes are executed by calling Node.exec with this workspace, which leaves their
 * results on the shared stack; execLib then pops them, last argument first, and returns a new
 * Value. Variables are split between a per-instance local table (WorkSpaceData) and an optional
 * shared global table, and procedures are looked up in the global table first and then in the
 * attached Parser. The keyword and library name tables are static, so every instance shares them,
 * and they are filled once under the initialized flag. Dates cross the script boundary either as
 * raw DateTime ticks or as millisecond counts since 1970, depending on the function.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
namespace Bravinix.TalroVik
{
	using StackSupport = SupportClass.StackSupport;
	
	/// <summary>
	/// A single instance holds one script run's locals, operand stack, error list and UI bindings.
	/// The static tables are shared by all instances.
	/// </summary>
	public class WorkSpace
	{
		/// <summary>
		/// Function codes shared by librarySpace and the execLib switch: a name resolves through
		/// libraryContains to one of these values, and execLib dispatches on the same value in
		/// root.type. The values must stay distinct, because C# rejects duplicate case labels.
		/// Codes that initializeLibrary never registers, such as ACOS or LOG, cannot be reached by
		/// name.
		/// </summary>
		public const short ACOS = 1001;
		public const short ASIN = 1002;
		public const short ATAN = 1003;
		public const short COS = 1004;
		public const short SIN = 1005;
		public const short TAN = 1006;
		public const short COSH = 1010;
		public const short SINH = 1011;
		public const short TANH = 1012;
		public const short RAD = 1041;
		public const short DEG = 1042;
		public const short ABS = 1013;
		public const short BIN_ = 1014;
		public const short MAX = 1015;
		public const short MIN = 1016;
		public const short MOD = 1017;
		public const short RND = 1018;
		public const short SQRT = 1020;
		public const short EXP = 1021;
		public const short LOG10 = 1022;
		public const short LN = 1023;
		public const short LOG = 1024;
		public const short ROUND = 1027;
		public const short FRAC = 1028;
		public const short CEIL = 1029;
		public const short FLOOR = 1030;
		public const short NOW = 1034;
		public const short DATEADD = 1035;
		public const short TIMESERIAL = 1036;
		public const short DATESERIAL = 1037;
		public const short TOTALMEM = 1038;
		public const short FREEMEM = 1039;
		public const short GC = 1040;
		public const short LEFT = 1047;
		public const short RIGHT = 1048;
		public const short MID = 1049;
		public const short LEN = 1050;
		public const short LCASE = 1051;
		public const short UCASE = 1052;
		public const short ASC = 1053;
		public const short CHR = 1054;
		public const short INSTR = 1057;
		public const short VAL = 1060;
		public const short SOCKET = 1061;
		public const short SREAD = 1062;
		public const short SWRITE = 1063;
		public const short SCLOSE = 1064;
		public const short CLOSE = 1066;
		public const short SMS = 1067;
		public const short GETFIELDVALUE = 1069;
		public const short GETDATAVALUE = 1070;
		public const short SETTABLEVALUE = 1071;
		public const short GETTABLEVALUE = 1072;
		public const short ALERT = 1073;
		public const short ASK = 1074;
		public const short LOGVARS = 1075;
		public const short TABLEROWCOUNT = 1076;
		public const short SETFIELDVALUE = 1077;
		public const short SETDATAVALUE = 1078;
		public const short READONLY = 1079;
		public const short FORECOLOR = 1080;
		public const short BACKCOLOR = 1081;
		public const short INT = 1082;
		public const short FLOAT = 1083;
		public const short STRING = 1084;
		public const short YEAR = 1086;
		public const short MONTH = 1087;
		public const short DAYOFMONTH = 1088;
		public const short HOUR = 1089;
		public const short MINUTE = 1090;
		public const short SECOND = 1091;
		public const short MILLISECOND = 1092;
		public const short DATEFORMAT = 1093;
		public const short CSTR = 1094;
		public const short CINT = 1095;
		public const short CDBL = 1096;
		public const short CLNG = 1097;
		public const short GRIDROWCOUNT = 1098;
		public const short GETGRIDVALUE = 1099;
		public const short ENABLETAB = 1100;
		public const short SELECTTAB = 1101;
		public const short EXECMENU = 1102;
		public const short SYNCH = 1103;
		public const short SAVE = 1104;
		public const short SETAPP = 1105;
		public const short STARTCAMERA = 1106;
		public const short CLOSESCREEN = 1107;
		public const short CLOSEAPP = 1108;
		public const short RUNFIELDITEM = 1109;
		public const short GETFIELD = 1110;
		public const short GETSCREEN = 1111;
		public const short SHOWPROGRESSSCREEN = 1112;
		public const short CREATENEWRECORD = 1113;
		public const short GETGRID = 1114;
		public const short CHARGECREDITCARD = 1115;
		public const short LOADTABLEFROMXML = 1116;
		public const short GETNUMBEROFSYNCHRECORDS = 1117;
		public const short GETGPS = 1118;
		public const short STARTGPS = 1119;
		public const short STOPGPS = 1120;
		public const short DELETETABLEROW = 1121;
		
		private String lastError;
		public void  setLastError(String val)
		{
			lastError = val;
		}
		
		private WorkSpaceData workSpaceData;
		
		/// <summary>
		/// Maps upper-case script function names, including any "$" suffix, to the codes above. It
		/// is static, so every WorkSpace reads the same table.
		/// </summary>
		public static Dictionary<String, short> librarySpace;
		/// <summary>
		/// Maps upper-case keywords to the token codes returned by lookup.
		/// </summary>
		public static Dictionary<String, short> reservedKeywords;
		public Hashtable fileHandlers;
		/// <summary>
		/// Operand stack shared with Node.exec. Argument nodes push Values here and execLib pops
		/// them, so the last argument written in the script is the first one popped.
		/// </summary>
		public List<Value> stack;
		/// <summary>
		/// Optional shared scope. getProc, delVar-free lookups and LOGVARS check it for null, but
		/// putVar writes to it without a check when the name starts with GLOBAL.
		/// </summary>
		public WorkSpaceData globalWSData;
        public Hashtable hashrow = new Hashtable();

		/// <summary>
		/// Set by the LCASE$ and UCASE$ failure paths in execLib, with contFlag cleared at the same
		/// time.
		/// </summary>
		public bool breakFlag;
		public bool contFlag;
		
		public bool inReady;
		public bool fill;
		internal int u0;
		internal int v0;
		internal int paramNumber;
		public System.IO.BinaryWriter dos = null;
		public System.IO.BinaryReader dis = null;
		public ArrayList errors;
		private StringBuilder output;
		private Value retValue;
		
		private bool m_cancel = false;
		private bool m_fieldschanged = false;
		
		public bool debugScript = false;
		/// <summary>
		/// Answers cache keyed by the full prompt text. ask and askInt call ContainsKey on it
		/// directly, so it must be assigned before any prompting function runs.
		/// </summary>
		public Dictionary<string, object> testvalues;
		/// <summary>
		/// When true, a cached answer is returned at once instead of showing the dialog again.
		/// </summary>
		public bool usevalues = false;
		
		/// <summary>
		/// UI and data bindings for the script. When maptabs or maptable is null, checkScreenField
		/// or checkTableField shows a message and reports failure instead of dereferencing it.
		/// </summary>
		public mapTabs maptabs;
		public mapTable maptable;
		public mapApplication mapapp;
		
		/// <summary>
		/// Builds the shared tables on first construction, along with this instance's fresh state.
		/// The parser is attached separately through initialize(Parser).
		/// </summary>
		public WorkSpace()
		{
			initialize();
		}
		
		/// <summary>
		/// The static dictionaries are rebuilt only while initialized is false. The stack, file
		/// handler table and local WorkSpaceData are created anew for every instance, so two
		/// workspaces never share locals or pending operands.
		/// </summary>
		private void  initialize()
		{
			if (!initialized)
			{
				reservedKeywords = new Dictionary<String, short>();
				librarySpace = new Dictionary<String, short>();
				initializeReserved();
				initializeLibrary();
				initialized = true;
			}
			stack = new List<Value>();
			fileHandlers = new Hashtable();
			workSpaceData = new WorkSpaceData();
		}
		
		public WorkSpaceData getWorkSpaceData()
		{
			return workSpaceData;
		}
		
		
		/// <summary>
		/// Returns only the local table. Its keys are upper-case because putVar and delVar
		/// upper-case every name before using it.
		/// </summary>
		public Dictionary<String, Value> getSymTab()
		{
			return workSpaceData.getSymTab();
		}
		
		/// <summary>
		/// Assigned by initialize(Parser). getProc falls back to it when the global scope has no
		/// match and returns null while it is unset.
		/// </summary>
		internal Parser parser;
		public Parser Parser
		{
			get { return parser; }
		}
		
		
		public void  setReturnValue(Value ret)
		{
			retValue = ret;
		}
		
		public Value getReturnValue()
		{
			return retValue;
		}
		
		public bool cancel
		{
			set
			{
                if (m_cancel = value)
                {
                    System.Windows.Forms.MessageBox.Show("Operation canceled");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Operation un-canceled");
                }
                
				m_cancel = value;
				
			}
			get
			{
				return m_cancel;
			}
		}
		
		/// <summary>
		/// setScreenFieldValue sets this to true after a successful check, and a script can also
		/// set or clear it through putVar("FIELDSCHANGED").
		/// </summary>
		public bool fieldschanged
		{
			set
			{
				m_fieldschanged = value;
			}
			get
			{
				return m_fieldschanged;
			}
		}
		
		
		/// <summary>
		/// Names are compared in upper case, so "Total" and "TOTAL" are the same variable. A few
		/// reserved names are routed to properties instead of being stored. Names starting with
		/// GLOBAL always go to the global table, even if they are new there. Any other name already
		/// present in the global table updates that entry. Otherwise the value is stored locally.
		/// For example, putVar("total", v) when the global table holds TOTAL updates the global
		/// entry and leaves the local table untouched.
		/// </summary>
		public void  putVar(Object key, Value vval)
		{
			String str = key.ToString().ToUpper();
			if (str == "CANCEL")
			{
				cancel = vval.BVal;
				return ;
			}
			if (str == "FIELDSCHANGED")
			{
				fieldschanged = vval.BVal;
				return ;
			}
			if (str == "APPISFOREGROUND")
			{
				// APPISFOREGROUND is rejected outright, so a script cannot shadow it with a local
				// or global variable.
				throw new System.Exception("APPISFOREGROUND is an internal parameter and cannot be set.");
			}
			if (str == "DEBUG")
			{
				debugScript = vval.BVal;
				return ;
			}
			// This branch does not check globalWSData for null, so a GLOBAL-prefixed name requires
			// a global scope to be attached.
			if (str.StartsWith("GLOBAL"))
			{
				globalWSData.getSymTab()[str] = vval;
				return ;
			}
			// An existing global variable wins over creating a local one with the same name, so an
			// assignment inside a procedure cannot silently shadow it.
			if (globalWSData != null && globalWSData.getSymTab().ContainsKey(str))
			{
				globalWSData.getSymTab()[str] = vval;
				return ;
			}
			getSymTab()[str] = vval;
		}
		
		/// <summary>
		/// Lookup ignores case. A procedure defined in the global scope shadows a parser procedure
		/// with the same name, and the result is null when neither defines it or no parser is
		/// attached.
		/// </summary>
		public Node getProc(System.String key)
		{
			String str = key.ToUpper();
			if (globalWSData != null)
			{
				Node proc = globalWSData.getProc(str);
				if (proc != null)
				{
					return proc;
				}
			}
			if (parser != null)
			{
				return parser.getProc(str);
			}
			return null;
		}
		
		
		public void  putArrayElement(Object key, Value index, Value val)
		{
			int i = index.IVal;
			if (!getSymTab().ContainsKey(key.ToString().ToUpper()))
			{
                if (index.SVal.Equals("SPECIAL"))
                {
                    hashrow[index.SVal] = val;
                }
			}
		}
		
		
		/// <summary>
		/// These three helpers only display what would change. No field's editable state or colours
		/// are touched in this mode.
		/// </summary>
		private void  setEditable(String fld, bool bval)
		{
            System.Windows.Forms.MessageBox.Show("Setting field " + fld + " " + (bval ? "" : "not ") + " editable");
		}
		
		private void  setFieldForeColor(String fld, System.Drawing.Color c)
		{
            System.Windows.Forms.MessageBox.Show("Setting field " + fld + " forecolor to " + c.ToString());
		}
		
		private void  setFieldBackColor(String fld, System.Drawing.Color c)
		{
            System.Windows.Forms.MessageBox.Show("Setting field " + fld + " backcolor to " + c.ToString());
		}
		
		/// <summary>
		/// Succeeds only when a table row is bound and the application's FindTableField finds the
		/// field in maptable's table. Each failure shows its own message box, and callers turn the
		/// false into a null or false result.
		/// </summary>
		private bool checkTableField(String field)
		{
			if (maptable == null)
			{
				System.Windows.Forms.MessageBox.Show("No table row available for this script");
				return false;
			}
			
			
			if (!maptable.getApplication().FindTableField(maptable.name, field))
			{
				System.Windows.Forms.MessageBox.Show(field + " is not a field in this table");
				return false;
			}
			return true;
		}

		
		/// <summary>
		/// Same pattern for screen fields: it fails with a message when no tabs are bound or
		/// maptabs.checkFieldIdExists rejects the id.
		/// </summary>
		private bool checkScreenField(String field)
		{
			if (maptabs == null)
			{
				System.Windows.Forms.MessageBox.Show("this script does not have fields available");
				return false;
			}
			if (!maptabs.checkFieldIdExists(field))
			{
				System.Windows.Forms.MessageBox.Show(field + " is not a field on this screen");
				return false;
			}
			return true;
		}
		
		private bool checkTableName(String tbl)
		{
			if (mapapp.metadata.findTable(tbl) == null)
			{
				System.Windows.Forms.MessageBox.Show("Table " + tbl + " not found");
			}
			return false;
		}
		
		/// <summary>
		/// The prompt text is both the dialog caption and the cache key. With usevalues set and a
		/// cached entry present, the cached Value is returned with no dialog. Otherwise the dialog
		/// opens prefilled with any earlier answer, and whatever it returns, null included,
		/// replaces the cache entry for next time.
		/// </summary>
		private Value ask(String prompt)
		{
			bool exp = testvalues.ContainsKey(prompt);
			if (this.usevalues)
			{
				if (exp)
				{
					return (Value) testvalues[prompt];
				}
			}
			
			GetStringDialog g = new GetStringDialog(prompt, exp ? (Value) testvalues[prompt] : null);
			g.ShowDialog();
			Value s = g.getValue();
			g.Dispose();
			testvalues[prompt] = s;
			return s;
		}
		
		/// <summary>
		/// Same caching rule as ask. The extra 0 passed to GetStringDialog selects that dialog's
		/// other constructor, and callers read the answer's IVal.
		/// </summary>
		private Value askInt(String prompt)
		{
			if (this.usevalues && testvalues.ContainsKey(prompt))
			{
				return ((Value) testvalues[prompt]);
			}
			GetStringDialog g = new GetStringDialog(prompt, testvalues.ContainsKey(prompt) ? (Value) testvalues[prompt] : null, 0);
			g.ShowDialog();
			g.Dispose();
			Value s = g.getValue();
			testvalues[prompt] = s;
			return s;
		}
		
		/// <summary>
		/// The field name is part of the prompt key, so every read of the same field reuses one
		/// cached answer, while an unknown field yields null without prompting.
		/// </summary>
		public Value getScreenFieldValue(String paramval)
		{
			if (!checkScreenField(paramval))
			{
				return null;
			}
			return ask("getScreenFieldValue " + paramval);
		}
		
		/// <summary>
		/// Returns false and leaves fieldschanged alone when the field check fails. On success it
		/// only displays the assignment and then marks fields as changed.
		/// </summary>
		public bool setScreenFieldValue(String paramval, String val)
		{
			if (!checkScreenField(paramval))
			{
				return false;
			}
			System.Windows.Forms.MessageBox.Show("Setting field " + paramval + " to " + val);
			this.fieldschanged = true;
			return true;
		}
		
		private bool setCellData(String tblfld, String val)
		{
			if (!checkTableField(tblfld)) return false;
			System.Windows.Forms.MessageBox.Show("Setting row[" + tblfld + "] = " + val);
			return true;
		}

		/// <summary>
		/// The row id Value's string form is part of the prompt key. Reads of the same field on
		/// different rows therefore get separate cached answers.
		/// </summary>
		public Value getTableValue(String fieldname, Value rowIdValue)
		{
			if (!checkTableField(fieldname)) return null;
			
			return ask("get TableValue Value for field " + fieldname + " , rowid " + rowIdValue);
		}

		private bool setTableValue(String tblfld, Value rowidValue, String val)
		{
			if (!checkTableField(tblfld)) return false;
			
			System.Windows.Forms.MessageBox.Show("Setting table");
			return true;
		}

		/// <summary>
		/// Reads the bound record's field value by prompting. It returns null when checkTableField
		/// rejects the field name.
		/// </summary>
		public Value getRecordValue(String paramval)
		{
			if (!checkTableField(paramval)) return null;
			
			return ask("getData Record Value for field " + paramval);
		}

		
		/// <summary>
		/// Unlike the other getters, this one performs no field check before prompting. The grid,
		/// column and row all form the cache key.
		/// </summary>
		private Value getGridValue(String fieldname_of_grid, String fieldname_in_grid, Value rowidValue)
		{
			return ask("get Grid Row Value for grid " + fieldname_of_grid + " field " + fieldname_in_grid + " rowid " + rowidValue);
		}

		
		/// <summary>
		/// Both row counts come from a prompt through askInt, and the answer's IVal is returned as
		/// the count.
		/// </summary>
		private int getGridRowCount(String fieldname_of_grid)
		{
			return askInt("get Grid Row Count for " + fieldname_of_grid).IVal;
		}
		
		private int getTableRowCount(String paramval)
		{
			return askInt("get Table Row Count for " + paramval).IVal;
		}
		
		private void  enableTab(int tabindex, bool enable)
		{
			System.Windows.Forms.MessageBox.Show("Tab " + tabindex + (enable ? " enabled " : " disabled"));
		}
		
		private void  selectTab(int tabindex)
		{
			System.Windows.Forms.MessageBox.Show("Tab " + tabindex + " selected");
		}
		
		public Value getVar(Object key)
		{

			String str = key.ToString().ToUpper();

			return new Value();

		}
		
		
		/// <summary>
		/// Removes the name only from the local table. A name that isn't present is ignored,
		/// because Dictionary.Remove just returns false.
		/// </summary>
		public void  delVar(Object key)
		{
			getSymTab().Remove(key.ToString().ToUpper());
		}
		
		/// <summary>
		/// Rebuilds both static tables unconditionally, replacing the dictionaries any earlier
		/// initialization created.
		/// </summary>
		internal static  void  static_initialize()
		{
			reservedKeywords = new Dictionary<String, short>();
			librarySpace = new Dictionary<String, short>();
			initializeReserved();
			initializeLibrary();
			initialized = true;
		}
		
		/// <summary>
		/// Attaches the parser used as the fallback in getProc. The static tables are built first
		/// if no constructor has done so yet.
		/// </summary>
		public void  initialize(Parser parser)
		{
			if (!initialized)
			{
				static_initialize();
			}
			this.parser = parser;
		}
		
		/// <summary>
		/// Case-insensitive keyword lookup. It returns 259 for any symbol that is not a reserved
		/// keyword.
		/// </summary>
		public static short lookup(Object sym)
		{
			
			String str = sym.ToString().ToUpper();
			if (!reservedKeywords.ContainsKey(str))
			{
				return 259;
			}
			return (short) reservedKeywords[str];
		}
		
		/// <summary>
		/// Returns 0 for a name that isn't a library function. Every registered code is 1001 or
		/// higher, so 0 never collides with a real function.
		/// </summary>
		public static short libraryContains(Object sym)
		{
			
			String str = sym.ToString().ToUpper();
			if (!librarySpace.ContainsKey(str))
			{
				return 0;
			}
			return (short) librarySpace[str];
		}
		
		/// <summary>
		/// Keys are stored in upper case and must match the upper-cased symbol exactly, "$"
		/// included: LEFT$ is registered but LEFT is not. Several names are aliases that share a
		/// code, such as FIX with FLOOR, DAY with DAYOFMONTH, and DISCARD with CLOSESCREEN.
		/// </summary>
		public static  void  initializeLibrary()
		{
			librarySpace["ABS"] = (System.Int16) ((short) (ABS));
			
			librarySpace["MAX"] = (System.Int16) ((short) (MAX));
			
			librarySpace["MIN"] = (System.Int16) ((short) (MIN));
			
			librarySpace["MOD"] = (System.Int16) ((short) (MOD));
			
			librarySpace["EXP"] = (System.Int16) ((short) (EXP));
			
			librarySpace["LOG10"] = (System.Int16) ((short) (LOG10));
			
			librarySpace["CEIL"] = (System.Int16) ((short) (CEIL));
			
			librarySpace["FLOOR"] = (System.Int16) ((short) (FLOOR));
			
			librarySpace["FIX"] = (System.Int16) ((short) (FLOOR));
			
			// The INT entry assigned further down overwrites this one, and the dictionary indexer
			// keeps the later value, so INT finally resolves to the INT code handled with CINT.
			librarySpace["INT"] = (System.Int16) ((short) (FLOOR));
			
			librarySpace["ROUND"] = (System.Int16) ((short) (ROUND));
			
			librarySpace["SQRT"] = (System.Int16) ((short) (SQRT));
			
			librarySpace["RND"] = (System.Int16) ((short) (RND));

			librarySpace["COS"] = (System.Int16) ((short) (COS));
			
			librarySpace["SIN"] = (System.Int16) ((short) (SIN));
			
			librarySpace["TAN"] = (System.Int16) ((short) (TAN));
			
			librarySpace["RAD"] = (System.Int16) ((short) (RAD));
			
			librarySpace["DEG"] = (System.Int16) ((short) (DEG));
			
			librarySpace["NOW"] = (System.Int16) ((short) (NOW));
			
			librarySpace["DATEADD"] = (System.Int16) ((short) (DATEADD));
			
			librarySpace["TIMESERIAL"] = (System.Int16) ((short) (TIMESERIAL));
			
			librarySpace["DATESERIAL"] = (System.Int16) ((short) (DATESERIAL));
			
			librarySpace["FREEMEM"] = (System.Int16) ((short) (FREEMEM));
			
			librarySpace["TOTALMEM"] = (System.Int16) ((short) (TOTALMEM));
			
			librarySpace["GC"] = (System.Int16) ((short) (GC));
			
			librarySpace["LEFT$"] = (System.Int16) ((short) (LEFT));
			
			librarySpace["RIGHT$"] = (System.Int16) ((short) (RIGHT));
			
			librarySpace["MID$"] = (System.Int16) ((short) (MID));
			
			librarySpace["LEN"] = (System.Int16) ((short) (LEN));
			
			librarySpace["LCASE$"] = (System.Int16) ((short) (LCASE));
			
			librarySpace["UCASE$"] = (System.Int16) ((short) (UCASE));
			
			librarySpace["ASC"] = (System.Int16) ((short) (ASC));
			
			librarySpace["CHR$"] = (System.Int16) ((short) (CHR));

			librarySpace["INSTR"] = (System.Int16) ((short) (INSTR));
			
			librarySpace["VAL"] = (System.Int16) ((short) (VAL));
			
			librarySpace["SOCKET"] = (System.Int16) ((short) (SOCKET));
			
			librarySpace["SCLOSE"] = (System.Int16) ((short) (SCLOSE));
			
			librarySpace["SREAD"] = (System.Int16) ((short) (SREAD));
			
			librarySpace["SWRITE"] = (System.Int16) ((short) (SWRITE));
			
			// The CLOSE entry is assigned again near the end, so scripts calling CLOSE reach
			// CLOSESCREEN rather than this code.
			librarySpace["CLOSE"] = (System.Int16) ((short) (CLOSE));
			
			librarySpace["SMS"] = (System.Int16) ((short) (SMS));
			
			librarySpace["GETFIELDVALUE"] = (System.Int16) ((short) (GETFIELDVALUE));

			librarySpace["SETFIELDVALUE"] = (System.Int16) ((short) (SETFIELDVALUE));
			
			librarySpace["GETDATAVALUE"] = (System.Int16) ((short) (GETDATAVALUE));

			librarySpace["SETDATAVALUE"] = (System.Int16) ((short) (SETDATAVALUE));
			
			librarySpace["SETTABLEVALUE"] = (System.Int16) ((short) (SETTABLEVALUE ));
			
			librarySpace["GETTABLEVALUE"] = (System.Int16) ((short) (GETTABLEVALUE));
			
			librarySpace["ALERT"] = (System.Int16) ((short) (ALERT));
			
			librarySpace["ASK"] = (System.Int16) ((short) (ASK));
			
			librarySpace["LOGVARS"] = (System.Int16) ((short) (LOGVARS));
			
			librarySpace["TABLEROWCOUNT"] = (System.Int16) ((short) (TABLEROWCOUNT));
			
			librarySpace["READONLY"] = (System.Int16) ((short) (READONLY));
			
			librarySpace["FORECOLOR"] = (System.Int16) ((short) (FORECOLOR));
			
			librarySpace["BACKCOLOR"] = (System.Int16) ((short) (BACKCOLOR));
			
			librarySpace["INT"] = (System.Int16) ((short) (INT));
			
			librarySpace["FLOAT"] = (System.Int16) ((short) (FLOAT));
			
			librarySpace["STRING"] = (System.Int16) ((short) (STRING));
			
			librarySpace["YEAR"] = (System.Int16) ((short) (YEAR));
			
			librarySpace["MONTH"] = (System.Int16) ((short) (MONTH));
			
			librarySpace["DAY"] = (System.Int16) ((short) (DAYOFMONTH));
			
			librarySpace["HOUR"] = (System.Int16) ((short) (HOUR));
			
			librarySpace["MINUTE"] = (System.Int16) ((short) (MINUTE));
			
			librarySpace["SECOND"] = (System.Int16) ((short) (SECOND));
			
			librarySpace["MILLISECOND"] = (System.Int16) ((short) (MILLISECOND));
			
			librarySpace["DATEFORMAT"] = (System.Int16) ((short) (DATEFORMAT));


			librarySpace["CSTR"] = (System.Int16) ((short) (CSTR));
			
			librarySpace["CINT"] = (System.Int16) ((short) (CINT));
			
			librarySpace["CDBL"] = (System.Int16) ((short) (CDBL));
			
			librarySpace["CLNG"] = (System.Int16) ((short) (CLNG));
			
			librarySpace["GRIDROWCOUNT"] = (System.Int16) ((short) (GRIDROWCOUNT));
			
			librarySpace["GETGRIDVALUE"] = (System.Int16) ((short) (GETGRIDVALUE));
			
			librarySpace["ENABLETAB"] = (System.Int16) ((short) (ENABLETAB));
			
			librarySpace["SELECTTAB"] = (System.Int16) ((short) (SELECTTAB));
			librarySpace["EXECMENU"] = (System.Int16)((short)(EXECMENU));
			librarySpace["SYNCH"] = (System.Int16)((short)(SYNCH));
			librarySpace["SAVE"] = (System.Int16)((short)(SAVE));
			// Replaces the earlier CLOSE mapping. CLOSE and DISCARD both dispatch to the
			// CLOSESCREEN case.
			librarySpace["CLOSE"] = (System.Int16)((short)(CLOSESCREEN));
			librarySpace["DISCARD"] = (System.Int16)((short)(CLOSESCREEN));
			librarySpace["SETAPP"] = (System.Int16)((short)(SETAPP));
			librarySpace["STARTCAMERA"] = (System.Int16)((short)(STARTCAMERA));
			librarySpace["CLOSEAPP"] = (System.Int16)((short)(CLOSEAPP));
			librarySpace["RUNFIELDITEM"] = (System.Int16)((short)(RUNFIELDITEM));
			librarySpace["GETSCREEN"] = (System.Int16)((short)(GETSCREEN));
			librarySpace["SHOWPROGRESSSCREEN"] = (System.Int16)((short)(SHOWPROGRESSSCREEN));
			librarySpace["CREATENEWRECORD"] = (System.Int16)((short)(CREATENEWRECORD));
			librarySpace["GETGRID"] = (System.Int16)((short)(GETGRID));
			librarySpace["CHARGECREDITCARD"] = (System.Int16)((short)(CHARGECREDITCARD));
			librarySpace["LOADTABLEFROMXML"] = (System.Int16)((short)(LOADTABLEFROMXML));
			librarySpace["GETNUMBEROFSYNCHRECORDS"] = (System.Int16)((short)(GETNUMBEROFSYNCHRECORDS));
			librarySpace["GETGPS"] = (System.Int16)((short)(GETGPS));
			librarySpace["STARTGPS"] = (System.Int16)((short)(STARTGPS));
			librarySpace["STOPGPS"] = (System.Int16)((short)(STOPGPS));
			librarySpace["DELETETABLEROW"] = (System.Int16)((short)(DELETETABLEROW));
		}
		
		/// <summary>
		/// Token codes consumed by the parser through lookup. SUB and FUNCTION share one code, as
		/// do BREAK and EXIT, so the code alone cannot tell those pairs apart.
		/// </summary>
		public static  void  initializeReserved()
		{
			reservedKeywords["NOT"] = 322;
			
			reservedKeywords["AND"] = 319;
			
			reservedKeywords["OR"] = 318;
			
			reservedKeywords["XOR"] = 320;
			
			reservedKeywords["XNOR"] = 321;
			
			reservedKeywords["IF"] = 308;
			
			reservedKeywords["THEN"] = 309;
			
			reservedKeywords["ELSE"] = 310;
			
			reservedKeywords["END"] = 311;
			
			reservedKeywords["WHILE"] = 330;

			reservedKeywords["WEND"] = 295;
			
			reservedKeywords["DO"] = 329;
			
			reservedKeywords["LOOP"] = 267;
			
			reservedKeywords["UNTIL"] = 268;
			
			reservedKeywords["FOR"] = 312;
			
			reservedKeywords["TO"] = 313;
			
			reservedKeywords["STEP"] = 314;
			
			reservedKeywords["CALL"] = 301;
			
			reservedKeywords["SUB"] = 263;
			
			reservedKeywords["FUNCTION"] = 263;
			
			reservedKeywords["SELECT"] = 271;
			
			reservedKeywords["CASE"] = 272;
			
			reservedKeywords["BREAK"] = 323;
			
			reservedKeywords["EXIT"] = 323;
			
			reservedKeywords["CONTINUE"] = 324;
			
			reservedKeywords["NEXT"] = 265;
			
			reservedKeywords["PRINT"] = 306;
			
			reservedKeywords["TRUE"] = 274;
			
			reservedKeywords["FALSE"] = 275;
			
			reservedKeywords["OPEN"] = 279;
			
			reservedKeywords["AS"] = 280;
		}
		
		/// <summary>
		/// Writes a header line and then one tab-separated line per variable, using each Value's
		/// SVal. The table is read only and is not changed.
		/// </summary>
		public static  void  dump(Dictionary<string, Value> h)
		{
			IEnumerator e = h.Keys.GetEnumerator();
			Logger.log("name\t\tvalue");
			String name = null;
			while (e.MoveNext())
			{
				name = (String) e.Current;
				Logger.log(name + "\t\t" + h[name].SVal);
			}
		}
		
		/// <summary>
		/// Runs one built-in call. root.type holds the function code and root.child[0] is the
		/// argument list; executing it pushes every argument onto stack. Each case then pops
		/// exactly the values it needs, last argument first, and returns a new Value, an empty
		/// Value or null. The cases that take no arguments skip evaluation entirely.
		/// </summary>
		public Value execLib(Node root)
		{
			
			Node p;
			double x1 = 0;
			double y1 = 0;
			int ci = 0;
			int si = 0;

			if (debugScript)
                Logger.log("execLib " + root.val);
			
			string fname;
            switch (root.type)
            {

                case Bravinix.TalroVik.WorkSpace.ABS:
                    // Pattern shared by the one-argument numeric functions: evaluate the argument,
                    // pop it, read it as a double (FVal), and wrap the Math result.
                    p = root.child[0]; p.exec(this); x1 = ((Value) StackSupport.Pop(stack)).FVal; return new Value(System.Math.Abs(x1));

                case Bravinix.TalroVik.WorkSpace.RAD:
                    p = root.child[0]; p.exec(this); x1 = ((Value) StackSupport.Pop(stack)).FVal; return new Value(SupportClass.DegreesToRadians(x1));

                case Bravinix.TalroVik.WorkSpace.DEG:
                    p = root.child[0]; p.exec(this); x1 = ((Value) StackSupport.Pop(stack)).FVal; return new Value(SupportClass.RadiansToDegrees(x1));

                case Bravinix.TalroVik.WorkSpace.COS:
                // BIN_ shares the COS body, so it returns a cosine.
                case Bravinix.TalroVik.WorkSpace.BIN_:
                    p = root.child[0]; p.exec(this); x1 = ((Value) StackSupport.Pop(stack)).FVal; return new Value(System.Math.Cos(x1));

                case Bravinix.TalroVik.WorkSpace.EXP:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Exp(x1));

                case Bravinix.TalroVik.WorkSpace.FLOOR:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Floor(x1));

                case Bravinix.TalroVik.WorkSpace.CEIL:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Ceiling(x1));

                case Bravinix.TalroVik.WorkSpace.MOD:
                    p = root.child[0];
                    p.exec(this);
                    // The right operand was pushed last, so it comes off first. For example,
                    // MOD(7, 3) pops 3 and then 7 and returns 7 % 3 = 1.
                    Value res2 = (Value)StackSupport.Pop(stack);
                    Value res = (Value)StackSupport.Pop(stack);
                    // Node.getArithType picks the result type from both operands. Any type other
                    // than float, long or int ends in the "invalid operands" exception.
                    Value.ObjectTypes type = Bravinix.TalroVik.Node.getArithType(res2, res);
                    if (type == Bravinix.TalroVik.Value.ObjectTypes.FLT) return new Value(res.FVal % res2.FVal);
                    if (type == Bravinix.TalroVik.Value.ObjectTypes.LNG) return new Value(res.LVal % res2.LVal);
                    if (type == Bravinix.TalroVik.Value.ObjectTypes.INT) return new Value(res.IVal % res2.IVal);
                    throw new System.Exception("invalid operands MOD " + res.ToString() + " " + res2.ToString());

                case Bravinix.TalroVik.WorkSpace.ROUND:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Round(x1));

                case Bravinix.TalroVik.WorkSpace.MAX:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    // Both arguments are popped as doubles, so the result is always a float Value
                    // even for integer inputs. Pop order does not matter for MAX or MIN.
                    y1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Max((System.Double)x1, (System.Double)y1));

                case Bravinix.TalroVik.WorkSpace.MIN:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    y1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Min((System.Double)x1, (System.Double)y1));

                case Bravinix.TalroVik.WorkSpace.RND:
                    // No argument node is executed. The result is a double in [0, 1) from the
                    // shared Random instance.
                    return new Value((System.Double)SupportClass.Random.NextDouble());

                case Bravinix.TalroVik.WorkSpace.SIN:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Sin(x1));

                case Bravinix.TalroVik.WorkSpace.SQRT:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Sqrt(x1));

                case Bravinix.TalroVik.WorkSpace.TAN:
                    p = root.child[0];
                    p.exec(this);
                    x1 = ((Value)StackSupport.Pop(stack)).FVal;
                    return new Value(System.Math.Tan(x1));

                case Bravinix.TalroVik.WorkSpace.NOW:
                    // Returns raw DateTime ticks of local time (100-nanosecond units since year
                    // 1), not the millisecond count that DATESERIAL and DATEADD use.
                    return new Value(System.DateTime.Now.Ticks);

                case Bravinix.TalroVik.WorkSpace.DATESERIAL:
                    p = root.child[0];
                    p.exec(this);
                    // nnn is the whole stack's size after evaluation, not just the argument count.
                    // With six or more values on the stack, seconds, minutes, hour, day, month and
                    // year are popped in that order; with fewer values the leading ones are
                    // skipped and the defaults of 1970-01-01 00:00:00 stand.
                    int nnn = stack.Count;
                    int y = 0;
                    int mi = 0;
                    int hh = 0;
                    int dd = 1;
                    int mm = 1;
                    int yy = 1970;
                    if (nnn > 5)
                    {
                        y = ((Value)StackSupport.Pop(stack)).IVal;
                    }
                    if (nnn > 4)
                    {
                        mi = ((Value)StackSupport.Pop(stack)).IVal;
                    }
                    if (nnn > 3)
                    {
                        hh = ((Value)StackSupport.Pop(stack)).IVal;
                    }
                    if (nnn > 2)
                    {
                        dd = ((Value)StackSupport.Pop(stack)).IVal;
                    }
                    if (nnn > 1)
                    {
                        mm = ((Value)StackSupport.Pop(stack)).IVal;
                    }
                    if (nnn > 0)
                    {
                        yy = ((Value)StackSupport.Pop(stack)).IVal;
                    }
                    // Each part is range-checked before building the date. The day check allows 31
                    // for every month, so a date such as 30 February still reaches the DateTime
                    // constructor, which throws ArgumentOutOfRangeException.
                    if (y < 0 || y > 59) throw new System.Exception("invalid value sec");
                    if (mi < 0 || mi > 59) throw new System.Exception("invalid value min");
                    if (hh < 0 || hh > 23) throw new System.Exception("invalid value hour");
                    if (mm < 1 || mm > 12) throw new System.Exception("invalid value month");
                    if (yy < 1970 || yy > 2500) throw new System.Exception("invalid value year");
                    if (dd < 1 || dd > 31) throw new System.Exception("invalid value day");
                    System.DateTime dt = new System.DateTime(yy, mm, dd, hh, mi, y, 0);
                    // The result is milliseconds since the 1970 reference. For example, 1970-01-02
                    // 00:00:00 gives 86,400,000 when the machine's UTC offset is zero.
                    return new Value(DateTimeTicksTojavaTicks(dt.Ticks));
                case Bravinix.TalroVik.WorkSpace.DATEADD:
                    p = root.child[0];
                    p.exec(this);
                    // Pops the amount, then the unit name, then the base date as milliseconds
                    // since 1970. For example, adding 1 "day" to 0 returns 86,400,000.
                    nnn = (int)((Value)StackSupport.Pop(stack)).IVal;
                    string wh = ((Value)StackSupport.Pop(stack)).SVal.ToLower();
                    long nowtt = ((Value)StackSupport.Pop(stack)).LVal;
                    System.DateTime now = javaDataTicksToDateTime(nowtt);
                    // The unit name is compared after ToLower, so "Day" and "DAY" both work. Any
                    // unit other than the six listed throws "invalid key".
                    if (wh == "second") now = now.AddSeconds(nnn);
                    else if (wh == "minute") now = now.AddMinutes(nnn);
                    else if (wh == "hour") now = now.AddHours(nnn);
                    else if (wh == "day") now = now.AddDays(nnn);
                    else if (wh == "month") now = now.AddMonths((int)nnn);
                    else if (wh == "year") now = now.AddYears((int)nnn);
                    else throw new System.Exception("invalid key " + wh);
                    return new Value(DateTimeTicksTojavaTicks(now.Ticks));

                case Bravinix.TalroVik.WorkSpace.FREEMEM:
                    // Both memory queries return 0 without measuring anything.
                    return new Value(0);

                case Bravinix.TalroVik.WorkSpace.TOTALMEM:
                    return new Value(0);
                case Bravinix.TalroVik.WorkSpace.GC:
                    System.GC.Collect();
                    return new Value();
                case Bravinix.TalroVik.WorkSpace.LEFT:
                    p = root.child[0];
                    p.exec(this);
                    // LEFT$ pops the count and then the string. For example, LEFT$("HELLO", 2)
                    // returns "HE". A negative count or one longer than the string makes Substring
                    // throw; that is logged and "" is returned.
                    si = ((Value)StackSupport.Pop(stack)).IVal;
                    string s = ((Value)StackSupport.Pop(stack)).SVal;
                    try
                    {
                        return new Value(s.Substring(0, (System.Int32)si));
                    }
                    catch
                    {
                        Bravinix.Utils.Logger.log(" error in " + root.val.ToString());
                        return new Value("");
                    }

                case Bravinix.TalroVik.WorkSpace.RIGHT:
                    p = root.child[0];
                    p.exec(this);
                    si = ((Value)StackSupport.Pop(stack)).IVal;
                    s = ((Value)StackSupport.Pop(stack)).SVal;
                    try
                    {
                        // The start index is length minus count and the length is count. For
                        // example, RIGHT$("HELLO", 2) starts at 3 and returns "LO". An
                        // out-of-range count logs the error and returns "".
                        return new Value(s.Substring(s.Length - si, s.Length - (s.Length - si)));
                    }
                    catch
                    {
                        Bravinix.Utils.Logger.log(" error in " + root.val.ToString());
                        return new Value("");
                    }

                case Bravinix.TalroVik.WorkSpace.MID:
                    p = root.child[0];
                    p.exec(this);
                    // The length comes off first, then the 1-based start, then the string. The
                    // Substring length simplifies to ci. For example, MID$("HELLO", 2, 3) returns
                    // "ELL".
                    ci = ((Value)StackSupport.Pop(stack)).IVal;
                    si = ((Value)StackSupport.Pop(stack)).IVal;
                    s = ((Value)StackSupport.Pop(stack)).SVal;
                    try
                    {
                        return new Value(s.Substring(si - 1, (si + ci - 1) - (si - 1)));
                    }
                    catch
                    {
                        Bravinix.Utils.Logger.log(" error in " + root.val.ToString());
                        return new Value("");
                    }

                case Bravinix.TalroVik.WorkSpace.LEN:
                    p = root.child[0];
                    p.exec(this);
                    try
                    {
                        // A null SVal makes .Length throw; the catch logs it and returns 0.
                        return new Value(((Value)StackSupport.Pop(stack)).SVal.Length);
                    }
                    catch
                    {
                        Bravinix.Utils.Logger.log(" error in " + root.val.ToString());
                        return new Value(0);
                    }

                case Bravinix.TalroVik.WorkSpace.LCASE:
                    p = root.child[0];
                    p.exec(this);
                    s = ((Value)StackSupport.Pop(stack)).SVal;
                    try
                    {
                        return new Value(s.ToLower());
                    }
                    catch
                    {
                        // Unlike the substring functions, a failure here is added to errors,
                        // breakFlag is set, contFlag is cleared, and null is returned instead of
                        // an empty string.
                        error(" error in " + root.val.ToString());
                        contFlag = false;
                        breakFlag = true;
                        return null;
                    }

                case Bravinix.TalroVik.WorkSpace.UCASE:
                    p = root.child[0];
                    p.exec(this);
                    s = ((Value)StackSupport.Pop(stack)).SVal;
                    try
                    {
                        return new Value(s.ToUpper());
                    }
                    catch
                    {
                        error(" error in " + root.val.ToString());
                        contFlag = false;
                        breakFlag = true;
                        return null;
                    }

                case Bravinix.TalroVik.WorkSpace.ASC:
                    p = root.child[0];
                    p.exec(this);
                    s = ((Value)StackSupport.Pop(stack)).SVal;
                    // Returns the UTF-16 code of the first character. An empty string makes the
                    // indexer throw, and nothing here catches it.
                    return new Value((System.Int32)s[0]);

                case Bravinix.TalroVik.WorkSpace.CHR:
                    p = root.child[0];
                    p.exec(this);
                    int iii = ((Value)StackSupport.Pop(stack)).IVal;
                    // The int is cast to char, which keeps only its low 16 bits. For example, 65
                    // gives "A".
                    return new Value(System.Convert.ToString((char)iii));

                case Bravinix.TalroVik.WorkSpace.INSTR:
                    p = root.child[0];
                    p.exec(this);
                    System.String s2 = ((Value)StackSupport.Pop(stack)).SVal;
                    s = ((Value)StackSupport.Pop(stack)).SVal;
                    // Returns a 1-based position, with 0 when the substring is missing, because
                    // IndexOf's -1 plus 1 is 0. For example, INSTR("HELLO", "LL") returns 3.
                    return new Value(s.IndexOf((System.String)s2) + 1);

                case Bravinix.TalroVik.WorkSpace.VAL:
                    p = root.child[0];
                    p.exec(this);
                    s = ((Value)StackSupport.Pop(stack)).SVal;
                    // Accepts integers only. Text such as "3.5" makes Int32.Parse throw a
                    // FormatException that nothing here catches.
                    return new Value(Int32.Parse(s));

                case Bravinix.TalroVik.WorkSpace.GETFIELD:
                    p = root.child[0];
                    p.exec(this);
                    // The arguments are still evaluated before the exception, so any side effects
                    // in them happen.
                    throw new System.Exception("GETFIELDVALUE unsupported");

                case Bravinix.TalroVik.WorkSpace.GETGRID:
                    throw new System.Exception("GetGrid not implemented, see Blackberryversion");

                case Bravinix.TalroVik.WorkSpace.GETFIELDVALUE:
                    p = root.child[0]; p.exec(this);
                    fname = ((Value)StackSupport.Pop(stack)).SVal;
                    return getScreenFieldValue(fname);

                case Bravinix.TalroVik.WorkSpace.GETDATAVALUE:
                    p = root.child[0]; p.exec(this);
                    fname = ((Value)StackSupport.Pop(stack)).SVal;
                    return getRecordValue(fname);

                case Bravinix.TalroVik.WorkSpace.SETFIELDVALUE:
                    p = root.child[0]; p.exec(this);
                    // The name and value are popped to keep the stack balanced. Nothing is
                    // assigned, and the case returns null.
                    System.String ffname = ((Value)StackSupport.Pop(stack)).SVal;
                    Value ffvalue = (Value)StackSupport.Pop(stack);
                    return null;

                case Bravinix.TalroVik.WorkSpace.SETDATAVALUE:
                    p = root.child[0]; p.exec(this);
                    System.String ffffname = ((Value)StackSupport.Pop(stack)).SVal;
                    System.String ffffvalue = ((Value)StackSupport.Pop(stack)).SVal;
                    return null;

                case Bravinix.TalroVik.WorkSpace.FORECOLOR:
                    p = root.child[0];
                    p.exec(this);
                    
                    // The colour is the last argument, so it is popped before the field name.
                    Value vvvalue = (Value) StackSupport.Pop(stack);
                    System.String fffname = ((Value) StackSupport.Pop(stack)).SVal;
                    Color fore = Color.Transparent;
                    if (vvvalue.Type == Value.ObjectTypes.INT)
                    {
                        // An integer is read as packed 32-bit ARGB with alpha in the top byte, so
                        // a value whose alpha byte is zero produces a fully transparent colour.
                        fore = Color.FromArgb(vvvalue.IVal);
                    }
                    else if (vvvalue.Type == Value.ObjectTypes.TXT)
                    {
                        // Text is resolved by mapColorConvert.getColorFromName. Any other Value
                        // type throws "invalid color param".
                        fore = mapColorConvert.getColorFromName(vvvalue.SVal);
                    }
                    else
                    {
                        throw new System.Exception("invalid color param");
                    }
                    setFieldForeColor(fffname, fore);
                    return null;
                
                case Bravinix.TalroVik.WorkSpace.BACKCOLOR:
                    p = root.child[0];
                    p.exec(this);
                    Value bvvalue = (Value)StackSupport.Pop(stack);
                    fffname = ((Value)StackSupport.Pop(stack)).SVal;
                    // The colour and field name are popped but not applied, unlike FORECOLOR,
                    // which passes them to setFieldForeColor.
                    return new Value();

                case Bravinix.TalroVik.WorkSpace.READONLY:
                    p = root.child[0];
                    p.exec(this);
                    System.String rfname = ((Value) StackSupport.Pop(stack)).SVal;
                    // The field name is the last argument and comes off first, followed by the
                    // flag.
                    System.Boolean flag = ((Value) StackSupport.Pop(stack)).BVal;
                    
                    setEditable(rfname, flag);
                    return (Value) null;

                case Bravinix.TalroVik.WorkSpace.GETTABLEVALUE:
                    p = root.child[0]; p.exec(this);
					// The row and field are popped, but getTableValue is not called. Only a notice
					// is shown, and an empty Value is returned.
					Value rowValue = ((Value) StackSupport.Pop(stack));
					ffffname = ((Value) StackSupport.Pop(stack)).SVal;
                    System.Windows.Forms.MessageBox.Show("getTableValue not supported in test mode");
                    return new Value();

                case Bravinix.TalroVik.WorkSpace.SETTABLEVALUE:
                    p = root.child[0]; p.exec(this);
					rowValue = ((Value) StackSupport.Pop(stack));
					ffffname =((Value)  StackSupport.Pop(stack)).SVal;
					System.String ffvalue2= ((Value) StackSupport.Pop(stack)).SVal;
                    // SETTABLEVALUE pops the row, field and value in that order to keep the stack
                    // balanced, then shows a notice.
                    System.Windows.Forms.MessageBox.Show("SetTableValue not supported in test mode");
                    return new Value();

                case Bravinix.TalroVik.WorkSpace.ALERT:
                    p = root.child[0];
                    p.exec(this);
                    Value str = ((Value) StackSupport.Pop(stack));
                    System.String msg= str.SVal;
                    System.Windows.Forms.MessageBox.Show(msg, "Script Alert");

                    return new Value();

                case Bravinix.TalroVik.WorkSpace.ASK:
                    p = root.child[0];
                    p.exec(this);
                    msg = ((Value) StackSupport.Pop(stack)).SVal;
                    // Returns "YES" only for a Yes result. Any other dialog result becomes "NO".
                    DialogResult result = System.Windows.Forms.MessageBox.Show(null, msg, "Script Alert", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    string answer = "";
                    if (result == DialogResult.Yes) answer = "YES";
                    else answer = "NO";
                    return new Value(answer);

                case Bravinix.TalroVik.WorkSpace.TABLEROWCOUNT:
                    p = root.child[0];
                    p.exec(this);
                    // The table argument is discarded and the count is always 0.
                    StackSupport.Pop(stack);
                    return new Value(0);

                case Bravinix.TalroVik.WorkSpace.INT:
                case Bravinix.TalroVik.WorkSpace.CINT:
                    p = root.child[0];
                    p.exec(this);
                    Value val = ((Value) StackSupport.Pop(stack));
					// Numeric Values convert through IVal. Text must parse as a whole Int32, and
					// any parse failure is rethrown as "invalid number".
					if (val.Numeric)
					{
						return new Value(val.IVal);
					}
					try
					{
						int dummy = Int32.Parse((System.String) val.SVal);
						return new Value(dummy);
					}
					catch (System.Exception )
					{
						throw new System.Exception("invalid number");
					}

                case Bravinix.TalroVik.WorkSpace.CLNG:
                    p = root.child[0]; p.exec(this);
					val = ((Value) StackSupport.Pop(stack));
					if (val.Numeric)
					{
						// Same rule as CINT, widened to Int64.
						return new Value(val.LVal);
					}

					try
					{
						long dummy = Int64.Parse((System.String) val.SVal);
						return new Value(dummy);
					}
					catch (System.Exception )
					{
						throw new System.Exception("invalid number");
					}

                case Bravinix.TalroVik.WorkSpace.FLOAT:
                case Bravinix.TalroVik.WorkSpace.CDBL:
                    p = root.child[0]; p.exec(this);
					val = ((Value) StackSupport.Pop(stack));
					if (val.Numeric)
					{
						// Numeric Values convert through FVal. Text goes through Double.Parse,
						// which follows the current culture's number format.
						return new Value(val.FVal);
					}

					try
					{
						double dummy = Double.Parse((System.String) ((System.Object) val.SVal));
						return new Value(dummy);
					}
					catch (System.Exception )
					{
						throw new System.Exception("invalid number");
					}

                case Bravinix.TalroVik.WorkSpace.STRING:
                case Bravinix.TalroVik.WorkSpace.CSTR:
                    p = root.child[0];
                    p.exec(this);
                    fname = ((Value)StackSupport.Pop(stack)).SVal;
                    // Any Value becomes its SVal text, wrapped as an object so the string
                    // constructor overload is used.
                    return new Value((System.Object)fname);

				case Bravinix.TalroVik.WorkSpace.YEAR:
					p = root.child[0]; p.exec(this);
					// The part functions read their argument as raw DateTime ticks, which matches
					// NOW's result but not the millisecond counts from DATESERIAL or DATEADD.
					long ticks = ((Value) StackSupport.Pop(stack)).LVal;
					return new Value(new System.DateTime(ticks).Year);
                
				case Bravinix.TalroVik.WorkSpace.MONTH:
					p = root.child[0]; p.exec(this);
					ticks = ((Value) StackSupport.Pop(stack)).LVal;
					return new Value(new System.DateTime(ticks).Month);
                
				case Bravinix.TalroVik.WorkSpace.DAYOFMONTH:
					p = root.child[0]; p.exec(this);
					ticks = ((Value) StackSupport.Pop(stack)).LVal;
                    return new Value(new System.DateTime(ticks).Day);
                
				case Bravinix.TalroVik.WorkSpace.HOUR:
					p = root.child[0]; p.exec(this);
					ticks = ((Value) StackSupport.Pop(stack)).LVal;
					return new Value(new System.DateTime(ticks).Hour);
                
				case Bravinix.TalroVik.WorkSpace.MINUTE:
					p = root.child[0]; p.exec(this);
					ticks = ((Value) StackSupport.Pop(stack)).LVal;
					return new Value(new System.DateTime(ticks).Minute);
                
				case Bravinix.TalroVik.WorkSpace.SECOND:
					p = root.child[0]; p.exec(this);
					ticks = ((Value) StackSupport.Pop(stack)).LVal;
					return new Value(new System.DateTime(ticks).Second);
                
				case Bravinix.TalroVik.WorkSpace.MILLISECOND:
					p = root.child[0]; p.exec(this);
					ticks = ((Value) StackSupport.Pop(stack)).LVal;
					return new Value(new System.DateTime(ticks).Millisecond);
                
				case Bravinix.TalroVik.WorkSpace.DATEFORMAT:
					p = root.child[0]; p.exec(this);
					System.String sss = ((Value) StackSupport.Pop(stack)).SVal;
					ticks = ((Value) StackSupport.Pop(stack)).LVal;
					// Pops the .NET format string first and then a millisecond count since 1970.
					// For example, "yyyy-MM-dd" applied to 0 returns "1970-01-01" when the UTC
					// offset is zero.
					return new Value(javaDataTicksToDateTime(ticks).ToString(sss));
                
				case Bravinix.TalroVik.WorkSpace.GRIDROWCOUNT:
					p = root.child[0]; p.exec(this);
					Bravinix.TalroVik.Value gvalue = ((Value) StackSupport.Pop(stack));
					int rowc = 0;
					// Only a text argument is treated as a grid name. Any other type returns 0
					// without prompting.
					if (gvalue.Type == Value.ObjectTypes.TXT)
					{
						System.String gName = gvalue.SVal;
						rowc = getGridRowCount(gName);
					}
					return new Value(rowc);
                
				case Bravinix.TalroVik.WorkSpace.GETGRIDVALUE:
					p = root.child[0]; p.exec(this);
					// Pops the row, then the column name, then the grid. A grid argument that
					// isn't text returns an empty Value.
					Bravinix.TalroVik.Value rvalue = ((Value) StackSupport.Pop(stack));
					System.String colName = ((Value) StackSupport.Pop(stack)).SVal;
					gvalue = ((Value) StackSupport.Pop(stack));
					if (gvalue.Type == Value.ObjectTypes.TXT)
					{
						return getGridValue(gvalue.SVal, colName, rvalue);
					}
					return new Value();
                
				case Bravinix.TalroVik.WorkSpace.ENABLETAB:
                    p = root.child[0];
					p.exec(this);
					System.Boolean bbb = ((Value) StackSupport.Pop(stack)).BVal;
					// ENABLETAB and SELECTTAB pop their arguments and return 0. They do not call
					// the enableTab or selectTab helpers.
					int iind = ((Value) StackSupport.Pop(stack)).IVal;
					return new Value(0);
                
				case Bravinix.TalroVik.WorkSpace.SELECTTAB:
					p = root.child[0]; p.exec(this);
					iind = ((Value) StackSupport.Pop(stack)).IVal;
					return new Value(0);
                
                case Bravinix.TalroVik.WorkSpace.EXECMENU:
                    p = root.child[0]; p.exec(this);
                    string mname1 = null;
                    // A third value is popped only when the stack holds exactly three, so both
                    // two- and three-argument calls leave it balanced.
                    if (stack.Count == 3) mname1 = ((Value)StackSupport.Pop(stack)).SVal;
                    string mname2 = ((Value)StackSupport.Pop(stack)).SVal;
                    string mname3 = ((Value)StackSupport.Pop(stack)).SVal;
                    return new Value(0);
                
                case Bravinix.TalroVik.WorkSpace.SYNCH:
                    p = root.child[0]; p.exec(this);
					mname1 = null;
                    string rname = null;
                    // With two or more values on the stack, the last one is taken as the second
                    // name before the first is popped.
                    if (stack.Count >= 2)
                    {
                        rname = ((Value)StackSupport.Pop(stack)).SVal;
                    }
                    mname1 = ((Value)StackSupport.Pop(stack)).SVal;
                    System.Windows.Forms.MessageBox.Show("execute synch " + mname1 + " + on " + rname);
                    return new Value(0);

                case Bravinix.TalroVik.WorkSpace.CLOSESCREEN:
                    return new Value(0);

                case Bravinix.TalroVik.WorkSpace.SAVE:
                    return new Value(0);

                case Bravinix.TalroVik.WorkSpace.SETAPP:
                    p = root.child[0]; p.exec(this);
                    return new Value(0);

                case Bravinix.TalroVik.WorkSpace.STARTCAMERA:
                case Bravinix.TalroVik.WorkSpace.CLOSEAPP:
					// Both cases need an argument list and throw when child is null. They pop one
					// string and return 0.
					if (root.child == null) throw new System.Exception("Missing close destination");
                    p = root.child[0]; p.exec(this);
                    fname = ((Value) StackSupport.Pop(stack)).SVal;
                    return new Value(0);
                
				case Bravinix.TalroVik.WorkSpace.RUNFIELDITEM:
					return new Value(0);
                
				case Bravinix.TalroVik.WorkSpace.LOGVARS:
					// Local variables are logged first, then globals when a global scope is
					// attached.
					dump(getSymTab());
					if (globalWSData != null) dump(globalWSData.getSymTab());
					return new Value();
				
				case Bravinix.TalroVik.WorkSpace.GETSCREEN:
					p = root.child[0]; p.exec(this);
					fname = ((Value) StackSupport.Pop(stack)).SVal;
					throw new System.Exception("GETSCREEN upsupported");
				
				case Bravinix.TalroVik.WorkSpace.SHOWPROGRESSSCREEN:
					p = root.child[0]; p.exec(this);
                    // The optional message is popped only when something is on the stack.
                    if (stack.Count > 0)
                    {
						fname = ((Value) StackSupport.Pop(stack)).SVal;
                    }
					else
					{
						fname = "";
					}
					return new Value(0);
				
				case Bravinix.TalroVik.WorkSpace.CREATENEWRECORD:
					p = root.child[0]; p.exec(this);
					string ns;
                    ns = "";
					// The arguments are evaluated but none are popped, and an empty string is
					// returned.
					return new Value(ns);
				
				case Bravinix.TalroVik.WorkSpace.CHARGECREDITCARD:
					p = root.child[0]; p.exec(this);
					// The card number, amount and description are popped in that order. No charge
					// is made, and an empty Value is returned.
					System.String cardNumber = ((Value) StackSupport.Pop(stack)).SVal;
					System.String amount = ((Value) StackSupport.Pop(stack)).SVal;
					System.String adesc = ((Value) StackSupport.Pop(stack)).SVal;
					return new Value();
				
				case Bravinix.TalroVik.WorkSpace.LOADTABLEFROMXML:
					// Throws before any argument is evaluated.
					throw new System.Exception("loadtablefromxml needs appdata now");
                    
				case Bravinix.TalroVik.WorkSpace.GETNUMBEROFSYNCHRECORDS:
					int nr = 0;
					return new Value(nr);
                
				case Bravinix.TalroVik.WorkSpace.GETGPS:
					p = root.child[0]; p.exec(this);
					fname = ((Value) StackSupport.Pop(stack)).SVal;
					return new Value();
				
				case Bravinix.TalroVik.WorkSpace.STARTGPS:
					return new Value();
                
				case Bravinix.TalroVik.WorkSpace.STOPGPS:
					return new Value();

				case Bravinix.TalroVik.WorkSpace.DELETETABLEROW:
					p = root.child[0]; p.exec(this);
					System.String fieldname = ((Value) StackSupport.Pop(stack)).SVal;
					Value vfield = ((Value) StackSupport.Pop(stack));
					return new Value();

                default:
                    // Any code without a case here, such as ACOS or LOG, fails with this
                    // exception.
                    throw new System.Exception("unknown command in script");
            }
			// Reached only by a case that breaks out of the switch instead of returning; none
			// currently does.
			throw new System.Exception("no return val in " + root.ToString());
		}
		
		/// <summary>
		/// Returns null for any name.
		/// </summary>
		public static Value openSocket(System.String fName)
		{
			return null;
		}
		
		public void  openFile(System.String fName, System.String fNumber)
		{
		}
		
		/// <summary>
		/// Every line goes to the logger and the console. It is also appended to output when that
		/// buffer exists, with no separator added.
		/// </summary>
		public  void  print(System.String s)
		{
			Logger.log("s:" + s);
            System.Console.Out.WriteLine("script:" + s);
			
			if (output != null)
			{
				output.Append(s);
			}
		}
		
		
		/// <summary>
		/// The list is created on first use as a synchronized ArrayList, and every message is
		/// appended in order. It is only logged when debugScript is on.
		/// </summary>
		public  void  error(System.String s)
		{
            if(debugScript)
			    Logger.log("e:" + s);
			System.Console.Out.WriteLine("script error:" + s);
			if (errors == null)
			{
				errors =  System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
			}
			errors.Add(s);
		}
		
		/// <summary>
		/// Unlike error, this records nothing and throws, so the caller's execution stops.
		/// </summary>
		public static void static_error(System.String s)
		{
			Logger.log("e:" + s);
			System.Console.Out.WriteLine("script error:" + s);
			throw new System.Exception(s);
		}
		
		/// <summary>
		/// Kind is Unspecified, so ToUniversalTime treats it as local time. The reference point
		/// therefore shifts by the machine's UTC offset.
		/// </summary>
		private static System.DateTime javaStart = new System.DateTime(1970, 1, 1);

		/// <summary>
		/// There are 10,000 ticks per millisecond. For example, a DateTime one second after the
		/// reference gives 10,000,000 ticks / 10,000 = 1,000.
		/// </summary>
		public static long DateTimeTojavaTicks(DateTime dt)
		{
			long dL = (dt.Ticks - javaStart.ToUniversalTime().Ticks) / 10000;
			return dL;
		}

        /// <summary>
        /// Same conversion as DateTimeTojavaTicks, but it takes raw ticks, for callers that already
        /// hold dt.Ticks.
        /// </summary>
        public static long DateTimeTicksTojavaTicks(long ticks)
        {
            long dL = (ticks - javaStart.ToUniversalTime().Ticks) / 10000;
            return dL;
        }

		/// <summary>
		/// Inverse of the conversions above: milliseconds times 10,000 added to the reference. The
		/// result's Kind is Unspecified.
		/// </summary>
		public static DateTime javaDataTicksToDateTime(long ticks)
		{
			DateTime dt = new DateTime(javaStart.ToUniversalTime().Ticks+ticks*10000);
			return dt;
		}
		
		/// <summary>
		/// Guards the one-time build of the static tables. It is shared by all instances and starts
		/// out false.
		/// </summary>
		private static bool initialized = false;
	}
}
