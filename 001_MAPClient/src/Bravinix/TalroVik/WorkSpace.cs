/*
 * Keeps the runtime state of one script run and carries out its built-in library calls against the
 * client's screens, fields, grids and data tables. A WorkSpace is built either empty or from an
 * ActionData, which supplies the app instance, app data, global variable store, current row,
 * screen fields, screen, grid, field and cancel flag. Scripts read and write variables through
 * getVar and putVar: a few special names map onto workspace state, and GLOBAL-prefixed names or
 * names already held globally go to the shared global table. Other names go to a per-workspace
 * table. execLib runs library calls: it runs the argument node so values land on the shared stack,
 * pops them last-first, and turns them into field, table, screen, date, string and math
 * operations, returning a Value or throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using MAPClient;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.TalroVik
{
    /// <summary>
    /// Each instance has its own operand stack, file-handler table and local WorkSpaceData, made
    /// fresh by initialize on every construction. librarySpace, reservedKeywords and the
    /// initialized flag are static, so every instance shares them. Variable lookups check
    /// globalWSData, when one is set, before the local table, so a name present in both resolves to
    /// the global copy.
    /// </summary>
    public class WorkSpace
    {
        /// <summary>
        /// Static guard for the one-time fill of the keyword and library tables. Once it is true,
        /// later constructions skip the refill and only reset per-instance state. static_initialize
        /// refills the tables even when the flag is already set.
        /// </summary>
        private static bool initialized = false;

        /// <summary>
        /// Library function codes. libraryContains returns one of these for a registered name, and
        /// execLib switches on root.type against them. All are between 1001 and 1121, so the 0 that
        /// libraryContains returns for an unknown name never clashes with a real code.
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

        private string lastError;
        public void setLastError(String val)
        {
            lastError = val;
        }

        /// <summary>
        /// Both maps are keyed by upper-case names, matching the upper-casing in lookup and
        /// libraryContains. librarySpace gives library function codes; reservedKeywords gives
        /// parser SYMBOL codes.
        /// </summary>
        public static Dictionary<string, short> librarySpace;
        public static Dictionary<string, short> reservedKeywords;
        /// <summary>
        /// Side table written only by putArrayElement, and only under the key "SPECIAL". It is
        /// separate from the symbol table, so values placed here are not visible through getVar.
        /// </summary>
        public Hashtable hashrow = new Hashtable();
        public Hashtable fileHandlers;
        /// <summary>
        /// Operand stack shared between argument evaluation and execLib. Argument nodes push
        /// values, and execLib pops them, so the last argument written comes off first. Several
        /// cases (DATESERIAL, GETFIELD, EXECMENU, SYNCH, SHOWPROGRESSSCREEN) infer how many
        /// arguments were given from stack.Count. That count is correct only when the stack held
        /// nothing else before the call.
        /// </summary>
        public List<Value> stack;
        /// <summary>
        /// Table shared through the app data, consulted before the local one by getVar, putVar and
        /// getProc. It stays null for a workspace built with the no-argument constructor or from an
        /// ActionData without app data.
        /// </summary>
        public WorkSpaceData globalWSData = null;
        private WorkSpaceData workSpaceData;

        public WorkSpace()
        {
            initialize();
        }

        /// <summary>
        /// Wires the workspace to the context of one action. initialize runs first so the local
        /// symbol table exists before anything can store variables. The app instance always comes
        /// from the running MapApp, not from the ActionData.
        /// </summary>
        public WorkSpace(ActionData actiondata)
        {
            initialize();
            setAppInstance(MAPClient.MapApp.getApp().getAppInstance());
            setAppData(actiondata.getAppData());
            // The global table comes from the app data, so it is null whenever the action has no
            // app data. putVar and getVar then work on the local table alone.
            setGlobal((actiondata.getAppData() == null ? null : actiondata.getAppData().getGlobalWorkSpaceData()));

            setRow(actiondata.getRow());
            setFieldList(actiondata.getFields());
            // The incoming cancel state is copied into the workspace. A script can read or change
            // it as the CANCEL variable, and getCancel returns the result.
            cancel = actiondata.getCancel();
            setScreen(actiondata.getScreen());
            setGrid(actiondata.getGrid());
            setField(actiondata.getField());
        }

        /// <summary>
        /// Fills the static tables only on first use, then always rebuilds the per-instance stack,
        /// file handlers and symbol table. A second WorkSpace therefore never sees the first one's
        /// local variables or leftover stack values.
        /// </summary>
        private void initialize()
        {
            if (!initialized)
            {
                reservedKeywords = new Dictionary<string, short>();
                librarySpace = new Dictionary<string, short>();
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
        public Dictionary<string, Value> getSymTab()
        {
            return workSpaceData.getSymTab();
        }

        internal Parser parser = null;

        public Parser Parser
        {
            get { return parser; }
        }

        public void setFieldList(ScreenFieldList fieldList)
        {
            this.fieldList = fieldList;
        }

        public void setField(ScreenFieldInterface currentField)
        {
            this.currentField = currentField;
        }

        public void setScreen(ScreenInterface screen)
        {
            this.screen = screen;
        }

        public void setGrid(BravinixGrid grid)
        {
            this.grid = grid;
        }

        public void setRow(BravinixDataRow row)
        {
            this.bravinixDataRow = row;
        }

        public void setAppData(AppData app)
        {
            this.appData = app;
        }

        public void setGlobal(WorkSpaceData globalWorkSpace)
        {
            this.globalWSData = globalWorkSpace;
        }

        public void setAppInstance(AppInstance appInstance)
        {
            this.appinst = appInstance;
        }

        public void setOutput(StringBuilder output)
        {
            this.output = output;
        }

        public bool getCancel()
        {
            return cancel;
        }

        public void setReturnValue(Value ret)
        {
            retValue = ret;
        }
        public Value getReturnValue()
        {
            return retValue;
        }

        /// <summary>
        /// Publishes a received record table to the script as the variable RECORDSRECEIVED, going
        /// through putVar so the usual global and local routing applies. A null table stores an
        /// empty Value rather than removing the variable. Any failure while storing is logged and
        /// swallowed.
        /// </summary>
        public void setNewRecsRecieved(Bravinix.DataRecordModel.maptable recs)
        {
            try
            {
                if (recs != null)
                {
                    putVar("RECORDSRECEIVED", new Value(recs));
                }
                else
                {
                    putVar("RECORDSRECEIVED", new Value());
                }
            }
            catch (Exception e)
            {
                Logger.error("exception loading newrecs");
            }
        }

        public BravinixDataTable gridTable
        {
            get { return m_gridTable; }
            set { m_gridTable = value; }
        }

        public bool cancel
        {
            get { return m_cancel; }
            set { m_cancel = value; }
        }


        /// <summary>
        /// Maps onto the field list's change tracking rather than stored state. The getter reports
        /// false and the setter does nothing when the workspace has no screen fields.
        /// </summary>
        public bool fieldschanged
        {
            get
            {
                return ((fieldList != null) && fieldList.getAnyFieldChanged());
            }
            set
            {
                if (fieldList != null)
                {
                    fieldList.setFieldschanged(value);
                }
            }
        }

        //--putvar and getvar allow same tables to be used across
        //calls. This is important in maintaining state in
        //important variables. Stored objects are the same.
        public void putVar(object key, Value vval)
        {
            // Keys are case-insensitive because every key is upper-cased before comparison and
            // storage. For example, putVar("total", v) and getVar("TOTAL") reach the same entry.
            string realkey = key.ToString().ToUpper();
            // Special names are checked first and never reach a symbol table. CANCEL and DEBUG
            // take the Value's boolean, FIELDSCHANGED forwards it to the field list (ignored when
            // there is none), and APPISFOREGROUND is refused because getVar computes it on each
            // read.
            if (realkey == "CANCEL")
            {
                cancel = vval.BVal;
                return;
            }
            else if (realkey == "FIELDSCHANGED")
            {
                if (fieldList != null)
                {
                    fieldList.setFieldschanged(vval.BVal);
                }
                return;
            }
            else if (realkey == "APPISFOREGROUND")
            {
                throw new Exception("APPISFOREGROUND is an internal parameter and cannot be set.");
            }
            else if (realkey == "DEBUG")
            {
                debugScript = vval.BVal;
                return;
            }
            // Any upper-cased key beginning with GLOBAL, such as "globalCount" becoming
            // "GLOBALCOUNT", is written straight into the global table. This is how a new global
            // variable is created. The step relies on globalWSData being set.
            if (realkey.StartsWith("GLOBAL"))//added to initialize global values
            {
                globalWSData.getSymTab()[realkey] = vval;
                return;
            }
            else if (globalWSData != null)
            {
                // A non-prefixed name that already exists globally is updated in place, so
                // assigning to it from any workspace changes the shared value instead of shadowing
                // it with a local copy.
                if (globalWSData.getSymTab().ContainsKey(realkey))
                {
                    globalWSData.getSymTab()[realkey] = vval;//overwrite old value
                    return;
                }
            }
            // Only names that are neither special nor global reach the per-workspace table; an
            // existing entry is replaced.
            getSymTab()[realkey] = vval;
        }

        /// <summary>
        /// Procedures defined in the global table take precedence over the parser's procedures, so
        /// a global procedure hides a local one with the same upper-cased name. When neither source
        /// has it, or there is no parser, the result is null.
        /// </summary>
        public Node getProc(string key)
        {
            string realkey = key.ToUpper();
            //optionally get from global heap...only if there or locally
            if (globalWSData != null)
            {
                Node proc = globalWSData.getProc(realkey);
                if (proc != null)
                {
                    return proc;
                }
            }
            if (parser != null)
            {
                return parser.getProc(realkey);
            }
            return null;
        }

        /// <summary>
        /// Writes only to hashrow, never to the symbol table. It stores val under "SPECIAL" when
        /// the array name is not a known variable and the index's string form equals "SPECIAL";
        /// every other call changes nothing.
        /// </summary>
        public void putArrayElement(object key, Value index, Value val)
        {
            int iindex = index.IVal;
            if (getSymTab().ContainsKey(key.ToString().ToUpper()) == false)
            {
                if (index.SVal.Equals("SPECIAL"))
                {
                    hashrow[index.SVal] = val;
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no screen fields. getField throws for an unknown field id,
        /// so a bad id still fails loudly.
        /// </summary>
        private void setFieldForeColor(string fld, Color color)
        {
            if (fieldList != null)
            {
                getField(fld).setForeColor(mapColorConvert.colorToMapColor(color));
            }
        }

        private void setFieldBackColor(string fld, Color color)
        {
            if (fieldList != null)
            {
                getField(fld).setBackColor(mapColorConvert.colorToMapColor(color));
            }
        }

        /// <summary>
        /// The flag means read-only, so it is inverted before reaching setEditable: READONLY with
        /// true makes the field non-editable. Unlike the color helpers, this one throws when there
        /// are no screen fields.
        /// </summary>
        private void setEditable(string fld, bool bval)
        {
            if (fieldList != null)
            {
                getField(fld).setEditable((bval == false));
            }
            else
            {
                throw new Exception("no screen fields available");
            }
        }

        /// <summary>
        /// Looks the id up in the current field list and throws rather than returning null. Callers
        /// can then use the result without a null check.
        /// </summary>
        private ScreenFieldInterface getField(string id)
        {
            ScreenFieldInterface targetField = fieldList.getBravinixField(id);
            if (targetField != null)
            {
                return targetField;
            }
            else
            {
                throw new Exception("field not found " + id);
            }
        }

        /// <summary>
        /// Resolves a table name by trying the app data first; without app data the answer is
        /// always null.
        /// </summary>
        private BravinixDataTable getDataTable(string tablename)
        {
            if (appData == null)
                return null;
            BravinixDataTable tbl = appData.getDataTable(tablename);
            //if not found first try in global, and then current screen grid
            if (tbl == null)
            {
                // Fallback order is: the detail grid table, then a screen field with that name
                // (cast to a detail grid), then the field list's parent grid table, then a cell of
                // the current row holding a table. Any exception in this chain, including a failed
                // cast or a null field list at the parent-grid step, ends the search and the
                // method returns null.
                try
                {
                    if ((detailGridTable != null) && (detailGridTable.getTableName() == tablename))
                    {
                        return detailGridTable;
                    }
                    else if ((fieldList != null) && (fieldList.getField(tablename) != null))
                    {
                        MAPClient.BravinixDetailGrid gridfield = (MAPClient.BravinixDetailGrid)(ScreenFieldInterface)fieldList.getField(tablename);
                        return gridfield.getDataTable();
                    }
                    else if (fieldList.getParentGrid().dataTable.getTableName() == tablename)
                    {
                        return fieldList.getParentGrid().dataTable;
                    }
                    else if (bravinixDataRow != null)
                    {
                        // The cell content is expected to be a BravinixDataTable. The cast throws,
                        // and null results, if the cell holds anything else.
                        BravinixDataTable bravinixtbl = (BravinixDataTable)bravinixDataRow.getCellData(tablename);
                        return bravinixtbl;
                    }
                }
                catch (Exception e) { }
            }
            return tbl;
        }

        /// <summary>
        /// Returns the field's current value wrapped in a Value. It throws both when the field id
        /// is unknown and when the workspace has no screen fields; debug mode also logs the missing
        /// id.
        /// </summary>
        public Value getScreenFieldValue(string fieldid)
        {
            if (fieldList != null)
            {
                ScreenFieldInterface fieldid_t = fieldList.getBravinixField(fieldid);
                if (fieldid_t == null)
                {
                    if (debugScript) { Logger.log("Field not found "+fieldid); }
                    throw new Exception("Field not found " + fieldid);
                }
                else
                {
                    return new Value(fieldid_t.getValue());
                }
            }
            else
            {
                throw new Exception("error in getScreenField " + fieldid);
            }
        }

        /// <summary>
        /// The target can be given as a field name (text Value) or as a field object, such as one
        /// returned by GETFIELD. With a field list, either form works and an unresolved target
        /// throws. Without one, only the object form can succeed. The method always returns null on
        /// success.
        /// </summary>
        public Value setScreenFieldValue(Value fieldid, string val)
        {
            if (fieldList != null)
            {
                ScreenFieldInterface screenfield = null;
                if (fieldid.Type == Value.ObjectTypes.TXT)
                {
                    screenfield = fieldList.getBravinixField(fieldid.SVal);
                }
                else if ((fieldid.Type == Value.ObjectTypes.OBJ) && (fieldid.OVal is ScreenFieldInterface))
                {
                    screenfield = (ScreenFieldInterface)fieldid.OVal;
                }

                if (screenfield == null)
                {
                    if (debugScript) { Logger.log("Field not found " + fieldid); }
                    throw new Exception("error in setScreenField " + fieldid);
                }
                screenfield.setValue(val);
                return null;
            }
            // Only a field object can be written when the workspace has no field list, since a
            // name has nothing to be resolved against.
            if (fieldList == null)
            {
                if (fieldid.Type == Value.ObjectTypes.OBJ)
                {
                    if (fieldid.OVal is ScreenFieldInterface)
                    {
                        ScreenFieldInterface screenfield = (ScreenFieldInterface)fieldid.OVal;
                        screenfield.setValue(val);
                        return null;
                    }
                }
            }
            throw new Exception("no screen fields available ");
        }

        /// <summary>
        /// Writes into the current row and throws when the workspace has no row.
        /// </summary>
        private void setDataRowValue(string tblfld, string val)
        {
            if (bravinixDataRow == null)
            {
                throw new Exception("no current row");
            }
            bravinixDataRow.setCellData(tblfld, val, true);
        }

        private ScreenFieldInterface getField(ScreenFieldList thisFieldList, string id)
        {
            ScreenFieldInterface screenfield = thisFieldList.getBravinixField(id);
            if (screenfield != null)
            {
                return screenfield;
            }
            else
            {
                throw new Exception("field not found " + id);
            }
        }

        /// <summary>
        /// Accepts a Value that must hold a screen, and resolves the field within that screen's own
        /// field list instead of the current one. This lets scripts reach fields on other screens.
        /// </summary>
        private ScreenFieldInterface getField(Value mainscreen, string fieldid)
        {
            if (!(mainscreen.OVal is ScreenInterface))
            {
                throw new Exception("object not a gridscreen in getFieldList");
            }
            ScreenInterface screen = (ScreenInterface)mainscreen.OVal;
            return getField(screen.getFieldList(), fieldid);
        }

        /// <summary>
        /// The argument must contain a dot, in the form table-dot-column. The whole dotted string,
        /// not just the part after the dot, is passed on as the column name for the current row. A
        /// name without a dot, or no current row, throws.
        /// </summary>
        public Value getRecordValue(string paramval)
        {
            if (paramval.IndexOf(".") == -1)
            {
                throw new Exception("invalid table field");
            }
            if (bravinixDataRow != null)
            {
                return getDataRowFieldValue(bravinixDataRow, paramval);
            }
            throw new Exception("no data record available");
        }

        /// <summary>
        /// A null or empty id selects the app instance's main screen; any other id is looked up as
        /// a global form by name. The screen comes back wrapped in a Value, so scripts can pass it
        /// to the two-argument GETFIELD.
        /// </summary>
        private Value getMainScreen(string screenid)
        {
            if (appinst != null)
            {
                ScreenInterface thescreen = null;
                if ((screenid == null) || (screenid == ""))
                {
                    thescreen = appinst.getMainScreenBase();
                }
                else
                {
                    thescreen = appinst.getGlobalFormByName(screenid);
                }
                if (thescreen != null)
                {
                    return new Value(thescreen);
                }
                else
                {
                    throw new Exception("screen not found");
                }
            }
            else
            {
                throw new Exception("no screens available");
            }
        }

        /// <summary>
        /// Converts a cell to a Value according to the column's declared type. A null cell gives an
        /// empty Value. Integer, real and date/time columns give int, double and long Values,
        /// parsing the text form when the cell holds another type. Blob and jpeg cells are wrapped
        /// as objects, and any other type becomes a string.
        /// </summary>
        public Value getDataRowFieldValue(BravinixDataRow row, string colname)
        {
            try
            {
                object _datastore = row.getCellData(colname);
                Bravinix.ProjectObjectModel.mapFieldDefType thisFieldType = row.getParentTable().getDescriptor().getColumnType(colname);
                if (_datastore == null)
                {
                    return new Value();
                }
                else
                {
                    // Rows created on the client skip type conversion and always come back as the
                    // cell's string form. For example, an integer column holding 5 returns "5",
                    // not 5.
                    if (row.isNewRecord())
                    {//created on client need to return correctly formated string.
                        return new Value(_datastore.ToString());
                    }
                    // For example, an integer column whose cell holds the string "42" is parsed to
                    // the int 42. A cell holding "4.2" would make int.Parse throw, which the catch
                    // below turns into a null result.
                    if (thisFieldType == Bravinix.ProjectObjectModel.mapFieldDefType.integer)
                    {
                        if (_datastore is int)
                        {
                            return new Value((int)_datastore);
                        }
                        else
                        {
                            return new Value(int.Parse(_datastore.ToString()));
                        }
                    }
                    else if (thisFieldType == Bravinix.ProjectObjectModel.mapFieldDefType.date || thisFieldType == Bravinix.ProjectObjectModel.mapFieldDefType.datetime || thisFieldType == Bravinix.ProjectObjectModel.mapFieldDefType.time)
                    {
                        if (_datastore is long)
                        {
                            return new Value((long)_datastore);
                        }
                        else
                        {
                            return new Value(long.Parse(_datastore.ToString()));
                        }
                    }
                    else if (thisFieldType == Bravinix.ProjectObjectModel.mapFieldDefType.real)
                    {
                        if (_datastore is double)
                        {
                            return new Value((double)_datastore);
                        }
                        else
                        {
                            return new Value(double.Parse(_datastore.ToString()));
                        }
                    }
                    else if (thisFieldType == Bravinix.ProjectObjectModel.mapFieldDefType.blob)
                    {
                        return new Value(_datastore);
                    }
                    else if (thisFieldType == Bravinix.ProjectObjectModel.mapFieldDefType.jpeg)
                    {
                        return new Value(_datastore);
                    }
                    else
                    {
                        return new Value(_datastore.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a parse error or a missing column descriptor, is logged
                // with the column name and ends in a null return rather than an exception. Callers
                // pass this null straight back to the script.
                Logger.error("no row data in " + colname);
            }
            return null;
        }

        /// <summary>
        /// INT and LNG row ids look the row up by number (a LNG is read through IVal). Any other
        /// type looks it up by its string form, so "17" and 17 may select different rows. A missing
        /// row always throws.
        /// </summary>
        public BravinixDataRow getDataRow(BravinixDataTable tbl, Value rowidValue)
        {
            BravinixDataRow thisrow;
            if ((rowidValue.Type == Value.ObjectTypes.INT) || (rowidValue.Type == Value.ObjectTypes.LNG))
            {
                thisrow = tbl.getDataRow(rowidValue.IVal);
            }
            else
            {
                thisrow = tbl.getDataRow(rowidValue.SVal);
            }
            if (thisrow == null)
            {
                throw new Exception("row not found " + rowidValue.ToString());
            }
            return thisrow;
        }

        /// <summary>
        /// Resolves the grid's table through getDataTable's fallback chain, then reads one column
        /// of the chosen row. It throws if the table cannot be found.
        /// </summary>
        private Value getGridValue(string fieldname_of_grid, string fieldname_in_grid, Value rowidValue)
        {
            BravinixDataTable table = getDataTable(fieldname_of_grid);

            if (table == null)
            {
                throw new Exception("getGridValue - table not found: " + fieldname_of_grid);
            }

            BravinixDataRow row = getDataRow(table, rowidValue);

            if (row == null)
            {
                throw new Exception("getGridValue - row not found: " + rowidValue);
            }

            return getDataRowFieldValue(row, fieldname_in_grid);
        }

        /// <summary>
        /// If getDataTable finds nothing, the current field is tried when it is a detail grid whose
        /// table name matches. Any other miss counts as zero rows, not as an error.
        /// </summary>
        private int getGridRowCount(string fieldname_of_grid)
        {
            //will return count if found, else return 0
            BravinixDataTable tbl = getDataTable(fieldname_of_grid);
            if (tbl != null)
            {
                return tbl.getNumRecords();
            }
            else if (currentField is BravinixDetailGrid)
            {
                if ((((BravinixDetailGrid)currentField).getDataTable() != null) && (((BravinixDetailGrid)currentField).getTableName() == fieldname_of_grid))
                {
                    return ((BravinixDetailGrid)currentField).getDataTable().getNumRecords();
                }
            }
            return 0;
        }

        /// <summary>
        /// Special names are checked first, then globals, then locals. Any name not found yields an
        /// empty Value rather than an error, so reading an unset variable is always allowed.
        /// </summary>
        public Value getVar(object key)
        {
            Value localValue = null;
            string realkey = key.ToString().ToUpper();
            if (realkey == "CANCEL")
            {
                return new Value(cancel);
            }
            else if (realkey == "APPISFOREGROUND")
            {
                // Compares the foreground app instance's app data with this workspace's by
                // reference. After SETAPP switches appData, the result can change within one run.
                AppData fgapp = MapApp.getApp().getAppInstance().getAppData();
                return new Value(fgapp == this.appData);
            }
            else if (realkey == "FIELDSCHANGED")
            {
                // With no field list this falls through to the final empty Value, not to false.
                if (fieldList != null)
                {
                    return new Value(fieldList.getAnyFieldChanged());
                }
            }
            else if (key is Value && ((Value)key).Type == Value.ObjectTypes.NUL)
            {
                // A key that is itself a NUL Value reads as empty without consulting either table.
                return new Value();
            }
            else
            {
                // The global table is checked first, so a name present in both tables always
                // returns the global value.
                if (globalWSData != null)
                {
                    if (globalWSData.getSymTab().ContainsKey(realkey))
                    {
                        return globalWSData.getSymTab()[realkey];
                    }
                }
                if (getSymTab().ContainsKey(realkey))
                {
                    localValue = getSymTab()[realkey];
                }

                if (localValue != null)
                {
                    return localValue;
                }
            }
            return new Value();
        }

        // clear key from symtab...i.e. remove it
        public void delVar(object key)
        {
            // Removes only from the local table; a global variable with the same name is left in
            // place.
            getSymTab().Remove(key.ToString().ToUpper());
        }

        /// <summary>
        /// Rebuilds both static tables from scratch and sets the guard, even if they were already
        /// filled.
        /// </summary>
        internal static void static_initialize()
        {
            reservedKeywords = new Dictionary<string, short>();
            librarySpace = new Dictionary<string, short>();
            initializeReserved();
            initializeLibrary();
            WorkSpace.initialized = true;
        }

        /// <summary>
        /// Attaches the parser that getProc falls back to. The static tables are filled here too if
        /// no constructor has done it yet.
        /// </summary>
        public void initialize(Parser parser)
        {
            if (!initialized)
                static_initialize();
            this.parser = parser;
        }

        /// <summary>
        /// Any name that is not a reserved keyword is reported as an identifier (SYMBOL.s_ID), so
        /// the result is always a usable symbol code.
        /// </summary>
        public static short lookup(object sym)
        {
            string realsym = sym.ToString().ToUpper();
            if (!reservedKeywords.ContainsKey(realsym))
            {
                return (short)SYMBOL.s_ID;
            }
            return reservedKeywords[realsym];
        }

        /// <summary>
        /// Returns 0 for names that are not library functions; callers can test for 0 because every
        /// real code is above 1000.
        /// </summary>
        public static short libraryContains(object sym)
        {
            string realsym = sym.ToString().ToUpper();
            if (!librarySpace.ContainsKey(realsym))
            {
                return (short)0;
            }
            return librarySpace[realsym];
        }

        /// <summary>
        /// Several names share a code, and a key assigned twice keeps its last value. "INT" is set
        /// to FLOOR here, but the later INT entry replaces it, so INT(x) runs the INT case. "CLOSE"
        /// likewise ends up as CLOSESCREEN, not CLOSE. String functions are registered with a
        /// trailing $, e.g. "LEFT$".
        /// </summary>
        public static void initializeLibrary()
        {
            librarySpace["ABS"] = ABS;

            librarySpace["MAX"] = MAX;
            librarySpace["MIN"] = MIN;
            librarySpace["MOD"] = MOD;
            librarySpace["EXP"] = EXP;
            librarySpace["LOG10"] = LOG10;
            librarySpace["CEIL"] = CEIL;
            librarySpace["FLOOR"] = FLOOR;
            // FIX is registered as FLOOR, so it rounds toward negative infinity: FIX(-2.5) gives
            // -3.
            librarySpace["FIX"] = FLOOR;
            librarySpace["INT"] = FLOOR;
            librarySpace["ROUND"] = ROUND;
            librarySpace["SQRT"] = SQRT;
            librarySpace["RND"] = RND;
            librarySpace["COS"] = COS;
            librarySpace["SIN"] = SIN;
            librarySpace["TAN"] = TAN;
            librarySpace["RAD"] = RAD;
            librarySpace["DEG"] = DEG;
            librarySpace["NOW"] = NOW;
            librarySpace["DATEADD"] = DATEADD;
            librarySpace["TIMESERIAL"] = TIMESERIAL;
            librarySpace["DATESERIAL"] = DATESERIAL;
            librarySpace["FREEMEM"] = FREEMEM;
            librarySpace["TOTALMEM"] = TOTALMEM;
            librarySpace["GC"] = GC;
            librarySpace["LEFT$"] = LEFT;
            librarySpace["RIGHT$"] = RIGHT;
            librarySpace["MID$"] = MID;
            librarySpace["LEN"] = LEN;
            librarySpace["LCASE$"] = LCASE;
            librarySpace["UCASE$"] = UCASE;
            librarySpace["ASC"] = ASC;
            librarySpace["CHR$"] = CHR;
            librarySpace["INSTR"] = INSTR;
            librarySpace["VAL"] = VAL;
            librarySpace["SOCKET"] = SOCKET;
            librarySpace["SCLOSE"] = SCLOSE;
            librarySpace["SREAD"] = SREAD;
            librarySpace["SWRITE"] = SWRITE;
            librarySpace["CLOSE"] = CLOSE;
            librarySpace["SMS"] = SMS;
            librarySpace["GETFIELDVALUE"] = GETFIELDVALUE;
            librarySpace["SETFIELDVALUE"] = SETFIELDVALUE;
            librarySpace["GETDATAVALUE"] = GETDATAVALUE;
            librarySpace["SETDATAVALUE"] = SETDATAVALUE;
            librarySpace["SETTABLEVALUE"] = SETTABLEVALUE;
            librarySpace["GETTABLEVALUE"] = GETTABLEVALUE;
            librarySpace["ALERT"] = ALERT;
            librarySpace["ASK"] = ASK;
            librarySpace["LOGVARS"] = LOGVARS;
            librarySpace["TABLEROWCOUNT"] = TABLEROWCOUNT;
            librarySpace["READONLY"] = READONLY;
            librarySpace["FORECOLOR"] = FORECOLOR;
            librarySpace["BACKCOLOR"] = BACKCOLOR;
            // This later assignment overrides the FLOOR mapping for INT made above.
            librarySpace["INT"] = INT;
            librarySpace["FLOAT"] = FLOAT;
            librarySpace["STRING"] = STRING;
            librarySpace["YEAR"] = YEAR;
            librarySpace["MONTH"] = MONTH;
            librarySpace["DAY"] = DAYOFMONTH;
            librarySpace["HOUR"] = HOUR;
            librarySpace["MINUTE"] = MINUTE;
            librarySpace["SECOND"] = SECOND;
            librarySpace["MILLISECOND"] = MILLISECOND;
            librarySpace["DATEFORMAT"] = DATEFORMAT;
            librarySpace["CSTR"] = CSTR;
            librarySpace["CINT"] = CINT;
            librarySpace["CDBL"] = CDBL;
            librarySpace["CLNG"] = CLNG;
            librarySpace["GRIDROWCOUNT"] = GRIDROWCOUNT;
            librarySpace["GETGRIDVALUE"] = GETGRIDVALUE;
            librarySpace["ENABLETAB"] = ENABLETAB;
            librarySpace["SELECTTAB"] = SELECTTAB;
            librarySpace["EXECMENU"] = EXECMENU;
            librarySpace["SYNCH"] = SYNCH;
            librarySpace["SAVE"] = SAVE;
            // Replaces the earlier CLOSE entry, so the script name CLOSE runs CLOSESCREEN; DISCARD
            // is a second name for the same code.
            librarySpace["CLOSE"] = WorkSpace.CLOSESCREEN;
            librarySpace["DISCARD"] = WorkSpace.CLOSESCREEN;
            librarySpace["SETAPP"] = SETAPP;
            librarySpace["STARTCAMERA"] = STARTCAMERA;
            librarySpace["CLOSEAPP"] = CLOSEAPP;
            librarySpace["RUNFIELDITEM"] = RUNFIELDITEM;
            librarySpace["GETSCREEN"] = GETSCREEN;
            librarySpace["SHOWPROGRESSSCREEN"] = SHOWPROGRESSSCREEN;
            librarySpace["CREATENEWRECORD"] = CREATENEWRECORD;
            librarySpace["GETGRID"] = GETGRID;
            librarySpace["CHARGECREDITCARD"] = CHARGECREDITCARD;
            librarySpace["LOADTABLEFROMXML"] = LOADTABLEFROMXML;
            librarySpace["GETNUMBEROFSYNCHRECORDS"] = GETNUMBEROFSYNCHRECORDS;
            librarySpace["GETGPS"] = GETGPS;
            librarySpace["STARTGPS"] = STARTGPS;
            librarySpace["STOPGPS"] = STOPGPS;
            librarySpace["DELETETABLEROW"] = DELETETABLEROW;
        }

        /// <summary>
        /// Maps keywords onto parser symbols. FUNCTION is treated as SUB and EXIT as BREAK, so both
        /// words parse identically to their partners.
        /// </summary>
        public static void initializeReserved()
        {
            /* reserved */
            reservedKeywords["NOT"] = SYMBOL.s_NOT;
            reservedKeywords["AND"] = SYMBOL.s_AND;
            reservedKeywords["OR"] = SYMBOL.s_OR;
            reservedKeywords["XOR"] = SYMBOL.s_XOR;
            reservedKeywords["XNOR"] = SYMBOL.s_XNOR;
            reservedKeywords["IF"] = SYMBOL.s_IF;
            reservedKeywords["THEN"] = SYMBOL.s_THEN;
            reservedKeywords["ELSE"] = SYMBOL.s_ELSE;
            reservedKeywords["END"] = SYMBOL.s_END;
            reservedKeywords["WHILE"] = SYMBOL.s_WHILE;
            reservedKeywords["WEND"] = SYMBOL.s_WEND;
            reservedKeywords["DO"] = SYMBOL.s_DO;
            reservedKeywords["LOOP"] = SYMBOL.s_LOOP;
            reservedKeywords["UNTIL"] = SYMBOL.s_UNTIL;
            reservedKeywords["FOR"] = SYMBOL.s_FOR;
            reservedKeywords["TO"] = SYMBOL.s_TO;
            reservedKeywords["STEP"] = SYMBOL.s_STEP;
            reservedKeywords["CALL"] = SYMBOL.s_CALL;
            reservedKeywords["SUB"] = SYMBOL.s_SUB;
            reservedKeywords["FUNCTION"] = SYMBOL.s_SUB;
            reservedKeywords["SELECT"] = SYMBOL.s_SELECT;
            reservedKeywords["CASE"] = SYMBOL.s_CASE;
            reservedKeywords["BREAK"] = SYMBOL.s_BREAK;
            reservedKeywords["EXIT"] = SYMBOL.s_BREAK;
            reservedKeywords["CONTINUE"] = SYMBOL.s_CONTINUE;
            reservedKeywords["NEXT"] = SYMBOL.s_NEXT;
            reservedKeywords["PRINT"] = SYMBOL.s_PRINT;
            reservedKeywords["TRUE"] = SYMBOL.s_TRUE;
            reservedKeywords["FALSE"] = SYMBOL.s_FALSE;
            reservedKeywords["OPEN"] = SYMBOL.s_OPEN;
            reservedKeywords["AS"] = SYMBOL.s_AS;
        }

        /// <summary>
        /// Logs every entry as name and string form, tab-separated, under a header line. LOGVARS
        /// uses it for the local table and then the global one.
        /// </summary>
        public static void dump(Dictionary<string, Value> h)
        {
            System.Collections.IEnumerator it = h.Keys.GetEnumerator();
            Logger.log("name\t\tvalue");
            string key = null;
            while (it.MoveNext())
            {
                key = (string)it.Current;
                Logger.log(key + "\t\t" + h[key].SVal);
            }
        }

        /// <summary>
        /// Runs one library call. Argument expressions hang under root.child[0] and push their
        /// values onto the stack, so arguments are popped last-first. Every case returns a Value or
        /// throws.
        /// </summary>
        public Value execLib(Node root)
        {
            Node node = null;
            double dval = 0;
            int start;
            int len;
            // Debug mode logs each call's name before dispatch.
            if (debugScript) { Logger.log("execLib " + root.val); }
            switch (root.type)
            {
                case ABS:
                    {
                        // Single-argument numeric cases share one pattern: run the argument node,
                        // pop one Value and read it as a double. ABS(-3) pushes -3, pops it, and
                        // returns 3.0.
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Abs(dval));
                    }
                case RAD:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(SupportClass.DegreesToRadians(dval));
                    }
                case DEG:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(SupportClass.RadiansToDegrees(dval));
                    }
                case COS:
                case BIN_:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Cos(dval));
                    }
                case EXP:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Exp(dval));
                    }
                case FLOOR:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Floor((double)dval));
                    }
                case CEIL:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Ceiling((double)dval));
                    }
                // Takes two arguments. The divisor is popped first because it was pushed last, so
                // MOD(7, 3) pops 3, then 7, and returns 7 % 3 = 1. Node.getArithType picks the
                // common operand type; only float, long and int are accepted, and anything else
                // throws with both operands in the message.
                case MOD:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value mod = SupportClass.StackSupport.Pop(stack);
                        Value mod2 = SupportClass.StackSupport.Pop(stack);
                        Value.ObjectTypes otype = Node.getArithType(mod, mod2);
                        if (otype == Value.ObjectTypes.FLT)
                        {
                            return new Value((mod2.FVal % mod.FVal));
                        }
                        else if (otype == Value.ObjectTypes.LNG)
                        {
                            return new Value((mod2.LVal % mod.LVal));
                        }
                        else if (otype == Value.ObjectTypes.INT)
                        {
                            return new Value((mod2.IVal % mod.IVal));
                        }
                        else
                        {
                            throw new Exception("invalid operands MOD " + mod2.ToString() + " " + mod.ToString());
                        }
                    }
                // Math.Round without a mode rounds halves to the nearest even number, so
                // ROUND(2.5) gives 2 and ROUND(3.5) gives 4.
                case ROUND:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Round((double)dval));
                    }
                // The second argument is popped first, then the first; MAX(2, 9) returns 9.0 as a
                // double regardless of the argument types.
                case MAX:
                    {
                        node = root.child[0];
                        node.exec(this);
                        double param2 = SupportClass.StackSupport.Pop(stack).FVal;
                        double param1 = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Max(param1, param2));
                    }
                case MIN:
                    {
                        node = root.child[0];
                        node.exec(this);
                        double param2 = SupportClass.StackSupport.Pop(stack).FVal;
                        double param1 = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Min(param1, param2));
                    }
                // Takes no argument and evaluates no child node. It returns a double in [0, 1)
                // from the shared SupportClass generator.
                case RND:
                    {
                        return new Value(SupportClass.Random.NextDouble());
                    }
                case SIN:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Sin(dval));
                    }
                case SQRT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Sqrt(dval));
                    }
                case TAN:
                    {
                        node = root.child[0];
                        node.exec(this);
                        dval = SupportClass.StackSupport.Pop(stack).FVal;
                        return new Value(Math.Tan(dval));
                    }
                // The current time is produced by MAPClient.Utils.javaTimeNow, in the same
                // representation that the date cases below convert from and to.
                case NOW:
                    {
                        return new Value(MAPClient.Utils.javaTimeNow());
                    }
                // Builds a time from up to six arguments: year, month, day, hour, minute, second.
                // Missing trailing arguments default to day 1, month 1, year 1970 and zero time.
                // For example, DATESERIAL(2020, 5, 17) leaves three values, so second, minute and
                // hour become 0, then 17, 5 and 2020 are popped.
                case DATESERIAL:
                    {
                        node = root.child[0];
                        node.exec(this);
                        // The argument count is taken from the whole stack, so values left over
                        // from an outer expression would be counted and popped as extra arguments.
                        int params_count = stack.Count;
                        int tempsec;
                        int tempminute;
                        int temphour;
                        int tempday = 1;
                        int tempmonth = 1;
                        int tempyear = 1970;
                        if (params_count > 5)
                        {
                            tempsec = (int)SupportClass.StackSupport.Pop(stack).IVal;
                        }
                        else
                        {
                            tempsec = 0;
                        }
                        if (params_count > 4)
                        {
                            tempminute = (int)SupportClass.StackSupport.Pop(stack).IVal;
                        }
                        else
                        {
                            tempminute = 0;
                        }
                        if (params_count > 3)
                        {
                            temphour = (int)SupportClass.StackSupport.Pop(stack).IVal;
                        }
                        else
                        {
                            temphour = 0;
                        }
                        if (params_count > 2)
                        {
                            tempday = (int)SupportClass.StackSupport.Pop(stack).IVal;
                        }
                        if (params_count > 1)
                        {
                            tempmonth = (int)SupportClass.StackSupport.Pop(stack).IVal;
                        }
                        if (params_count > 0)
                        {
                            tempyear = (int)SupportClass.StackSupport.Pop(stack).IVal;
                        }

                        // Each part is range-checked before the DateTime is built. Year must be
                        // 1970 to 2500 and day 1 to 31. The DateTime constructor still throws for
                        // a day the month lacks, such as day 31 in April.
                        if ((tempsec < 0) || (tempsec > 59))
                        {
                            throw new Exception("invalid value sec");
                        }
                        if ((tempminute < 0) || (tempminute > 59))
                        {
                            throw new Exception("invalid value min");
                        }
                        if ((temphour < 0) || (temphour > 23))
                        {
                            throw new Exception("invalid value hour");
                        }
                        if ((tempmonth < 1) || (tempmonth > 12))
                        {
                            throw new Exception("invalid value month");
                        }
                        if ((tempyear < 1970) || (tempyear > 2500))
                        {
                            throw new Exception("invalid value year");
                        }
                        if ((tempday < 1) || (tempday > 31))
                        {
                            throw new Exception("invalid value day");
                        }
                        // The DateTime is created with unspecified kind, and its ticks are
                        // converted back to the script's time representation by MAPClient.Utils.
                        DateTime newdate = new DateTime(tempyear, tempmonth, tempday, temphour, tempminute, tempsec, 0);
                        return new Value(MAPClient.Utils.DateTimeTicksTojavaTicks(newdate.Ticks));
                    }
                // Arguments are (time, unit, amount), popped in reverse. The unit is lower-cased,
                // so "Day" and "DAY" both match, and an unknown unit throws. For example,
                // DATEADD(t, "month", 1) on a January 31 time gives the last day of February,
                // because AddMonths clamps the day.
                case DATEADD:
                    {
                        node = root.child[0];
                        node.exec(this);
                        int dval2 = SupportClass.StackSupport.Pop(stack).IVal;
                        string key = (SupportClass.StackSupport.Pop(stack).SVal).ToLower();
                        long currdte = SupportClass.StackSupport.Pop(stack).LVal;
                        DateTime dnew = MAPClient.Utils.javaDataTicksToDateTime(currdte);
                        if (key == "second")
                        {
                            dnew = dnew.AddSeconds(dval2);
                        }
                        else if (key == "minute")
                        {
                            dnew = dnew.AddMinutes(dval2);
                        }
                        else if (key == "hour")
                        {
                            dnew = dnew.AddHours(dval2);
                        }
                        else if (key == "day")
                        {
                            dnew = dnew.AddDays(dval2);
                        }
                        else if (key == "month")
                        {
                            dnew = dnew.AddMonths(dval2);
                        }
                        else if (key == "year")
                        {
                            dnew = dnew.AddYears(dval2);
                        }
                        else
                        {
                            throw new Exception("invalid key " + key);
                        }

                        return new Value(MAPClient.Utils.DateTimeTicksTojavaTicks(dnew.Ticks));
                    }
                case FREEMEM:
                    {
                        return new Value(0);
                    }
                case TOTALMEM:
                    {
                        return new Value(0);
                    }
                // Forces a full garbage collection and returns an empty Value.
                case GC:
                    {
                        System.GC.Collect();
                        return new Value();
                    }
                // LEFT$(s, n) returns the first n characters. LEFT$("HELLO", 2) gives "HE". A
                // count beyond the length, a negative count or a null string makes Substring
                // throw, which is logged, and the result is "" instead of an error.
                case LEFT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        start = SupportClass.StackSupport.Pop(stack).IVal;
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        try{
                        return new Value(val.Substring(0, start));
                        } catch {
                            Logger.log(" error in " + root.val.ToString());
                            return new Value("");
                        }
                    }
                // Starts at length minus n and takes n characters; the length expression reduces
                // to n. RIGHT$("HELLO", 3) starts at index 2 and gives "LLO". Out-of-range counts
                // are logged and give "".
                case RIGHT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        start = SupportClass.StackSupport.Pop(stack).IVal;
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        try{
                        return new Value(val.Substring(val.Length - start, val.Length - (val.Length - start)));
                        } catch {
                            Logger.log(" error in " + root.val.ToString());
                            return new Value("");
                        }
                    }
                // MID$(s, start, len) uses 1-based start positions. The length expression
                // start+len-1-(start-1) reduces to len. MID$("HELLO", 2, 3) calls Substring(1, 3)
                // and gives "ELL". Start 0 or a span past the end is logged and gives "".
                case MID:
                    {
                        node = root.child[0];
                        node.exec(this);
                        len = SupportClass.StackSupport.Pop(stack).IVal;
                        start = SupportClass.StackSupport.Pop(stack).IVal;
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        try {
                        return new Value(val.Substring(start - 1, start + len - 1 - (start - 1)));
                        } catch {
                            Logger.log(" error in " + root.val.ToString());
                            return new Value("");
                        }
                    }
                // A null string makes .Length throw inside the try, so LEN returns 0 for it as
                // well as for "".
                case LEN:
                    {
                        node = root.child[0];
                        node.exec(this);
                        try {
                            return new Value(SupportClass.StackSupport.Pop(stack).SVal.Length);
                        } catch {
                            Logger.log(" error in " + root.val.ToString());
                            return new Value(0);
                        }
                    }
                // Unlike the other string cases, a failure here calls error, sets breakFlag and
                // clears contFlag, and returns null rather than an empty string. The pop sits
                // outside the try, so only the conversion itself is caught.
                case LCASE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string strstring = SupportClass.StackSupport.Pop(stack).SVal;
                        try
                        {
                            return new Value(strstring.ToLower());
                        }
                        catch
                        {
                            error(" error in " + root.val.ToString());
                            contFlag = false;
                            breakFlag = true;
                            return null;
                        }
                    }
                case UCASE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string strstring = SupportClass.StackSupport.Pop(stack).SVal;
						try {
                        return new Value(strstring.ToUpper());
						} catch  {
                            error(" error in " + root.val.ToString());
                            contFlag = false;
                            breakFlag = true;
                            return null;
                        }
                    }
                // Returns the UTF-16 code of the first character, e.g. ASC("A") gives 65. An empty
                // string makes the index throw, and that exception is not caught here.
                case ASC:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string strstring = SupportClass.StackSupport.Pop(stack).SVal;
                        return new Value((int)strstring[0]);
                    }
                // The integer is cast straight to a char, so CHR$(65) gives "A"; values outside
                // the char range wrap through the cast.
                case CHR:
                    {
                        node = root.child[0];
                        node.exec(this);
                        int charcode = SupportClass.StackSupport.Pop(stack).IVal;
                        return new Value(Convert.ToString((char)charcode));
                    }
                // Arguments are (string, substring), with the substring popped first. IndexOf plus
                // one gives a 1-based position and 0 when absent: INSTR("HELLO", "L") returns 3,
                // and INSTR("HELLO", "Z") returns 0.
                case INSTR:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string substr = SupportClass.StackSupport.Pop(stack).SVal;
                        string str = SupportClass.StackSupport.Pop(stack).SVal;
                        return new Value(str.IndexOf(substr) + 1);
                    }
                // Parses as a whole int only, so VAL("12") gives 12 while "3.5" or "abc" makes
                // int.Parse throw out of execLib.
                case VAL:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        return new Value(int.Parse(val));
                    }
                // One argument finds the field by name in the current field list. Two arguments
                // take a screen Value (e.g. from GETSCREEN) plus a field name, with the name
                // popped first. The count comes from stack.Count, so any other stack depth throws.
                case GETFIELD:
                    {
                        node = root.child[0];
                        node.exec(this);
                        if (stack.Count == 1)
                        {
                            string val = SupportClass.StackSupport.Pop(stack).SVal;
                            return new Value(getField(fieldList, val));
                        }
                        else if (stack.Count == 2)
                        {//2 parameters
                            string val = SupportClass.StackSupport.Pop(stack).SVal;
                            Value val2 = SupportClass.StackSupport.Pop(stack);
                            return new Value(getField(val2, val));
                        }
                        else
                        {
                            throw new Exception("incorrect number of params in getfield");
                        }
                    }
                case GETGRID:
                    {
                        throw new Exception("GetGrid not implemented, see Blackberryversion");
                    }
                case GETFIELDVALUE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        return getScreenFieldValue(val);
                    }
                case GETDATAVALUE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        return getRecordValue(val);
                    }
                // Arguments are (field, value); the value is popped first and converted to its
                // string form. The field can be a name or a field object, as setScreenFieldValue
                // allows.
                case SETFIELDVALUE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        Value fieldid = SupportClass.StackSupport.Pop(stack);
                        setScreenFieldValue(fieldid, val);
                        return null;
                    }
                // Arguments are ("table.column", value). The value is written into the current row
                // through setDataRowValue, which throws when there is no row.
                case SETDATAVALUE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        string tblfld = SupportClass.StackSupport.Pop(stack).SVal;
                        setDataRowValue(tblfld, val);
                        return null;
                    }
                // Arguments are (field name, color). The color is an int read as 32-bit ARGB, so
                // an opaque color must carry the alpha byte; e.g. -65536 (0xFFFF0000) is opaque
                // red. A text color is looked up by name through mapColorConvert. Any other type
                // throws. Without screen fields nothing changes.
                case FORECOLOR:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value colorval = SupportClass.StackSupport.Pop(stack);
                        string fldid = SupportClass.StackSupport.Pop(stack).SVal;

                        Color newcolor = Color.Transparent;// default...
                        if (colorval.Type == Value.ObjectTypes.INT)
                        {
                            newcolor = Color.FromArgb(colorval.IVal);
                        }
                        else if (colorval.Type == Value.ObjectTypes.TXT)
                        {
                            newcolor = mapColorConvert.getColorFromName(colorval.SVal);
                        }
                        else
                        {
                            throw new Exception("invalid color param");
                        }
                        setFieldForeColor(fldid, newcolor);
                        return null;

                    }
                // Like FORECOLOR, but the field may also be a field object. A named field is
                // updated only when a field list exists. Any other field argument throws "no
                // screen fields available".
                case BACKCOLOR:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value colorval = SupportClass.StackSupport.Pop(stack);
                        Value fldid = SupportClass.StackSupport.Pop(stack);

                        if (fldid.Type == Value.ObjectTypes.TXT)
                        {
                            string param1 = fldid.SVal;
                            Color newcolor = Color.Transparent;// default...;
                            if (colorval.Type == Value.ObjectTypes.INT)
                            {
                                newcolor = Color.FromArgb(colorval.IVal);
                            }
                            else if (colorval.Type == Value.ObjectTypes.TXT)
                            {
                                newcolor = mapColorConvert.getColorFromName(colorval.SVal);
                            }
                            else
                            {
                                throw new Exception("invalid color param");
                            }
                            if (fieldList != null)
                            {
                                getField(fieldList, param1).setBackColor(mapColorConvert.colorToMapColor(newcolor));
                            }
                        }
                        else if ((fldid.Type == Value.ObjectTypes.OBJ) && (fldid.OVal is MAPClient.ScreenFieldInterface))
                        {
                            Color newcolor = Color.Transparent;// default...;
                            if (colorval.Type == Value.ObjectTypes.INT)
                            {
                                newcolor = Color.FromArgb(colorval.IVal);
                            }
                            else if (colorval.Type == Value.ObjectTypes.TXT)
                            {
                                newcolor = mapColorConvert.getColorFromName(colorval.SVal);
                            }
                            else
                            {
                                throw new Exception("invalid color param");
                            }
                            ((ScreenFieldInterface)fldid.OVal).setBackColor(mapColorConvert.colorToMapColor(newcolor));
                        }
                        else
                        {
                            throw new Exception("no screen fields available");
                        }
                        return null;
                    }
                // Arguments are (flag, field name); the name is popped first. A true flag makes
                // the field non-editable.
                case READONLY:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string fldid = SupportClass.StackSupport.Pop(stack).SVal;
                        bool readonlyset = SupportClass.StackSupport.Pop(stack).BVal;
                        setEditable(fldid, readonlyset);
                        return null;
                    }
                // Arguments are (table, column, row id), popped in reverse. The table may be a
                // name, resolved through getDataTable's fallback chain, or a table object. A table
                // that cannot be found throws, and so does a missing row through getDataRow.
                case GETTABLEVALUE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value rowidv = SupportClass.StackSupport.Pop(stack);
                        string tblfld = SupportClass.StackSupport.Pop(stack).SVal;
                        Value tablev = SupportClass.StackSupport.Pop(stack);
                        BravinixDataTable mydatatable;
                        string tablename;
                        if (tablev.Type == Value.ObjectTypes.TXT)
                        {
                            tablename = tablev.SVal;
                            mydatatable = getDataTable(tablename);
                        }
                        else
                        {
                            mydatatable = (BravinixDataTable)tablev.OVal;
                        }
                        if (mydatatable == null)
                        {
                            throw new Exception("table not found " + tablev.ToString());
                        }
                        BravinixDataRow mydatarow = getDataRow(mydatatable, rowidv);
                        if (mydatarow == null)
                        {
                            throw new Exception("row not found in " + tablev.ToString() + " " + rowidv.ToString());
                        }
                        return getDataRowFieldValue(mydatarow, tblfld);
                    }
                // Arguments are (table, column, value, row id). After the cell is written, the
                // row's timestamp is updated. If a field on the current screen shares the table's
                // name, that field is cast to a grid and re-bound so the change shows.
                case SETTABLEVALUE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value rowidv = SupportClass.StackSupport.Pop(stack);
                        string newval = SupportClass.StackSupport.Pop(stack).SVal;
                        string tblfld = SupportClass.StackSupport.Pop(stack).SVal;
                        Value tablev = SupportClass.StackSupport.Pop(stack);
                        BravinixDataTable mydatatable;
                        if (tablev.Type == Value.ObjectTypes.TXT)
                        {
                            mydatatable = getDataTable(tablev.SVal);
                        }
                        else
                        {
                            mydatatable = (BravinixDataTable)tablev.OVal;
                        }
                        if (mydatatable == null)
                        {
                            throw new Exception("table not found " + tablev.ToString());
                        }
                        BravinixDataRow mydatarow = getDataRow(mydatatable, rowidv);
                        if (mydatarow == null)
                        {
                            throw new Exception("row not found in " + tablev.ToString() + " " + rowidv.ToString());
                        }
                        mydatarow.setCellData(tblfld, newval, true);
                        mydatarow.updateTimeStamp();
                        if (fieldList != null)
                        {
                            // A field with the table's name is cast to BravinixGrid, so the cast
                            // throws if a non-grid field has the same name.
                            BravinixGrid grid = (BravinixGrid)fieldList.getField(mydatatable.tableName);
                            if (grid != null)
                            {
                                grid.dataBind_grid();
                            }
                        }

                        return new Value();
                    }
                // Shows the text through MapApp's threaded message box and returns an empty Value.
                case ALERT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string alrtstr = SupportClass.StackSupport.Pop(stack).SVal;
                        MapApp.getApp().MessageBoxShowThreaded(alrtstr);
                        return new Value();
                    }
                // Asks a yes/no question through the main form and returns the string "YES" for
                // Yes and "NO" for every other result.
                case ASK:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string asktext = SupportClass.StackSupport.Pop(stack).SVal;
                        string returnstr;
                        DialogResult dlgrslt = BaseMainForm.getInstance().MessageBoxAskThreaded(asktext, MessageBoxButtons.YesNo);
                        if (dlgrslt == DialogResult.Yes)
                        {
                            returnstr = "YES";
                        }
                        else
                        {
                            returnstr = "NO";
                        }
                        return new Value(returnstr);
                    }
                // The table may be a name or a table object. An unresolved name throws instead of
                // returning 0, unlike GRIDROWCOUNT.
                case TABLEROWCOUNT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        BravinixDataTable mytable;
                        Value tablev = SupportClass.StackSupport.Pop(stack);
                        string tablename;
                        if (tablev.Type == Value.ObjectTypes.TXT)
                        {
                            tablename = tablev.SVal;
                            mytable = getDataTable(tablename);
                        }
                        else
                        {
                            mytable = (BravinixDataTable)tablev.OVal;
                        }
                        if (mytable == null)
                        {
                            throw new Exception("table not found " + tablev.ToString());
                        }
                        return new Value(mytable.getNumRecords());
                    }
                // Numeric values are converted through IVal, so the conversion rule for fractions
                // is Value's own. Text is parsed as a whole int, and "7" gives 7. Any parse
                // failure is re-thrown as "invalid number".
                case CINT:
                case INT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value param = SupportClass.StackSupport.Pop(stack);
                        if (param.Numeric)
                        {
                            return new Value(param.IVal);
                        }
                        int retval;
                        try
                        {
                            retval = int.Parse(param.SVal);
                            return new Value(retval);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("invalid number");
                        }
                    }
                // As CINT, but through LVal and long.Parse, so text such as "3000000000" that
                // would overflow an int still converts.
                case CLNG:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value param = SupportClass.StackSupport.Pop(stack);
                        if (param.Numeric)
                        {
                            return new Value(param.LVal);
                        }
                        long retval;
                        try
                        {
                            retval = long.Parse(param.SVal);
                            return new Value(retval);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("invalid number");
                        }
                    }
                // Numeric values go through FVal. Text is parsed with double.Parse, which uses the
                // current culture's decimal separator.
                case CDBL:
                case FLOAT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value param = SupportClass.StackSupport.Pop(stack);
                        if (param.Numeric)
                        {
                            return new Value(param.FVal);
                        }
                        double retval;
                        try
                        {
                            retval = double.Parse(param.SVal);
                            return new Value(retval);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("invalid number");
                        }
                    }
                case CSTR:
                case STRING:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string param = SupportClass.StackSupport.Pop(stack).SVal;
                        return new Value(param);
                    }
                // Each date-part case reads the argument as a long time, converts it with
                // MAPClient.Utils.javaDataTicksToDateTime, and returns one component as an int.
                case YEAR:
                    {
                        node = root.child[0];
                        node.exec(this);
                        long milliseconds = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(milliseconds).Year);
                    }
                case MONTH:
                    {
                        node = root.child[0];
                        node.exec(this);
                        long milliseconds = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(milliseconds).Month);
                    }
                case DAYOFMONTH:
                    {
                        node = root.child[0];
                        node.exec(this);
                        long milliseconds = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(milliseconds).Day);
                    }
                case HOUR:
                    {
                        node = root.child[0];
                        node.exec(this);
                        long milliseconds = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(milliseconds).Hour);
                    }
                case MINUTE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        long milliseconds = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(milliseconds).Minute);
                    }
                case SECOND:
                    {
                        node = root.child[0];
                        node.exec(this);
                        long milliseconds = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(milliseconds).Second);
                    }
                case MILLISECOND:
                    {
                        node = root.child[0];
                        node.exec(this);
                        long milliseconds = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(milliseconds).Millisecond);
                    }
                // Arguments are (time, format), with the format popped first. The format is a .NET
                // DateTime format string, so "yyyy-MM-dd" gives text such as "2020-05-17".
                case DATEFORMAT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string val = SupportClass.StackSupport.Pop(stack).SVal;
                        long val2 = SupportClass.StackSupport.Pop(stack).LVal;
                        return new Value(MAPClient.Utils.javaDataTicksToDateTime(val2).ToString(val));
                    }
                // Arguments are (grid, column, row id). A grid name goes through getGridValue and
                // its table lookup. Otherwise the first argument must hold a table object, read
                // without a null check.
                case GETGRIDVALUE:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value rowidv = SupportClass.StackSupport.Pop(stack);
                        string tblfld = SupportClass.StackSupport.Pop(stack).SVal;
                        Value tablev = SupportClass.StackSupport.Pop(stack);
                        if (tablev.Type == Value.ObjectTypes.TXT)
                        {
                            return getGridValue(tablev.SVal, tblfld, rowidv);
                        }
                        else
                        {
                            BravinixDataRow mydatarow = getDataRow((BravinixDataTable)tablev.OVal, rowidv);
                            return getDataRowFieldValue(mydatarow, tblfld);
                        }
                    }
                // A name goes through getGridRowCount, which gives 0 for an unknown grid. An
                // object argument gives 0 when it is null and otherwise must be a table.
                case GRIDROWCOUNT:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value tablev = SupportClass.StackSupport.Pop(stack);
                        int rowcount = 0;
                        if (tablev.Type == Value.ObjectTypes.TXT)
                        {
                            string gridname = tablev.SVal;
                            rowcount = getGridRowCount(gridname);
                        }
                        else
                        {
                            object tbl = tablev.OVal;
                            if (tbl == null)
                                rowcount = 0;
                            else
                                rowcount = ((BravinixDataTable)tbl).getNumRecords();
                        }
                        return new Value(rowcount);
                    }
                // Arguments are (tab id, flag). Both tab cases act on the current screen and
                // return 0.
                case ENABLETAB:
                    {
                        node = root.child[0];
                        node.exec(this);
                        bool onoff = SupportClass.StackSupport.Pop(stack).BVal;
                        int tabid = SupportClass.StackSupport.Pop(stack).IVal;
                        screen.enableTab(tabid, onoff);
                        return new Value(0);
                    }
                case SELECTTAB:
                    {
                        node = root.child[0];
                        node.exec(this);
                        int tabid = SupportClass.StackSupport.Pop(stack).IVal;
                        screen.selectTab(tabid);
                        return new Value(0);
                    }
                // Takes two or three arguments, (action, event type[, menu id]). With exactly
                // three values on the stack, the menu id comes off first; otherwise it stays null.
                // The call does nothing when there is no current screen.
                case EXECMENU:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string eventtype = null;
                        string menuAction = null;
                        string menuId = null;
                        if (stack.Count == 3)
                        {
                            menuId = (SupportClass.StackSupport.Pop(stack).SVal);
                        }
                        eventtype = (SupportClass.StackSupport.Pop(stack).SVal);
                        menuAction = (SupportClass.StackSupport.Pop(stack)).SVal;
                        if (screen != null)
                        {
                            screen.runMenuItem(menuAction, eventtype, menuId);
                        }
                        return new Value(0);
                    }
                // Requires two arguments, (sync type, table name). A single argument leaves
                // tablename null and throws "table name missing". The sync itself runs on the
                // workspace's app data with only the type.
                case SYNCH:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string synchtype = null;
                        string tablename = null;
                        if (stack.Count >= 2)//new style has second param as table identifier
                        {
                            tablename = (SupportClass.StackSupport.Pop(stack).SVal);
                        }
                        synchtype = (SupportClass.StackSupport.Pop(stack).SVal);
                        if (tablename != null)
                        {
                            BravinixDataTable tblnm = appData.getDataTable(tablename);
                        }
                        else
                        {
                            throw new Exception("table name missing");
                        }
                        appData.runSynch(synchtype);
                        return new Value(0);
                    }
                // Must run on the UI thread; from a background thread it throws. The screen is
                // cast to a Form. If it is the active window it is hidden; otherwise its pending
                // show is interrupted.
                case CLOSESCREEN:
                    {
                        if (BaseMainForm.getInstance().InvokeRequired)
                        {
                            throw new Exception("Not available in background thread");
                        }
                        IntPtr forewindow = BaseMainForm.getInstance().getActiveWindowHandle();
                        Form ctlform = (Form)screen;
                        if (ctlform.Handle == forewindow)
                        {
                            ctlform.Hide();
                        }
                        else
                        {
                            screen.interruptShowScreen(true);
                        }

                        return new Value(0);
                    }
                // Saves the current record through the field list, then interrupts the screen's
                // show when the screen is not the active window. A foreground screen stays open.
                case SAVE:
                    {
                        IntPtr forewindow = BaseMainForm.getInstance().getActiveWindowHandle();
                        Form ctlform = (Form)screen;
                        fieldList.saveRecord();
                        if (ctlform.Handle != forewindow)
                        {
                            screen.interruptShowScreen(true);
                        }
                        return new Value(0);
                    }
                // Replaces this workspace's app data with the named app, so later table lookups
                // and the APPISFOREGROUND check use it. An unknown name throws.
                case SETAPP:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string appname = SupportClass.StackSupport.Pop(stack).SVal;
                        appData = MapApp.getApp().getProject().getAppData(appname);
                        if (appData == null){
                            throw new Exception("SetAPP:" + appname + " not found");
                        }
                        return new Value(0);
                    }
                // Needs a current grid whose table has a column with the given name; the camera is
                // then activated for that column. A missing grid or column throws.
                case STARTCAMERA:
                    {
                        if (root.child == null)
                        {
                            throw new Exception("camera missing param");
                        }
                        node = root.child[0];
                        node.exec(this);
                        string fieldname = SupportClass.StackSupport.Pop(stack).SVal;
                        if (grid == null)
                        {
                            throw new Exception("no grid");
                        }
                        if (!grid.dataTable.getDescriptor().getColumnNames().Contains(fieldname))
                        {
                            throw new Exception("field not found");
                        }
                        grid.setCameraActive(fieldname);
                        return new Value(0);
                    }
                // Destination is compared case-insensitively. "html" requires a start-screen HTML
                // page and closes the application. "close" requests background mode when the
                // project has background syncs, and otherwise exits. "exit" always exits. Any
                // other value does nothing and returns 0.
                case CLOSEAPP:
                    {
                        if (root.child == null)
                        {
                            throw new Exception("Missing close destination");
                        }
                        node = root.child[0];
                        node.exec(this);
                        string destination = SupportClass.StackSupport.Pop(stack).SVal;
                        if (destination.ToLower() == "html")
                        {
                            if (MapApp.project.getStartScreenHtml() == null)
                            {
                                throw new Exception("Invalid paramter \"HTML\", there is no start screen HTML page");
                            }
                            MapApp.getApp().closeApplication();
                        }
                        if (destination.ToLower() == "close")
                        {
                            if ((MapApp.project != null) && MapApp.project.hasBGSynchs())
                            {
                                MapApp.getApp().requestBackground();
                            }
                            else
                            {
                                MapApp.exit(0);
                            }
                        }
                        if (destination.ToLower() == "exit")
                        {
                            MapApp.exit(0);
                        }
                        return new Value(0);
                    }
                // Arguments are (field name, item name). The field must exist in the current field
                // list, and getField throws if it does not.
                case RUNFIELDITEM:
                    {
                        node = root.child[0];
                        node.exec(this);
                        Value itemname = SupportClass.StackSupport.Pop(stack);
                        Value fieldid = SupportClass.StackSupport.Pop(stack);
                        ScreenFieldInterface targetField = getField(fieldid.SVal);
                        targetField.runItem(itemname.SVal);
                        return new Value(0);
                    }
                case LOGVARS:
                    {
                        dump(getSymTab());
                        if (globalWSData != null)
                        {
                            dump(globalWSData.getSymTab());
                        }
                        return new Value();
                    }
                // An empty id selects the main screen; the screen is returned as a Value for use
                // with GETFIELD.
                case GETSCREEN:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string screenid = SupportClass.StackSupport.Pop(stack).SVal;
                        return getMainScreen(screenid);
                    }
                // The screen id argument is optional and defaults to "". ShowDialog is modal, so
                // execLib waits until the progress screen closes.
                case SHOWPROGRESSSCREEN:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string screenid;
                        if (stack.Count > 0)
                        {
                            screenid = SupportClass.StackSupport.Pop(stack).SVal;
                        }
                        else
                        {
                            screenid = "";
                        }
                        ProgressScreen.getProgressScreen(screenid, ProgressScreen.PROGRESS_ALLOWBACKGROUND_PROMPT).ShowDialog();
                        return new Value(0);
                    }
                // The table may be a name or a table object. The next id comes from the table, a
                // row is created with that key and added under it, and the key is returned as a
                // string so the script can address the new row with SETTABLEVALUE.
                case CREATENEWRECORD:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string newid = "";
                        BravinixDataTable mydatatable;
                        Value tablev = SupportClass.StackSupport.Pop(stack);
                        string tablename;
                        if (tablev.Type == Value.ObjectTypes.TXT)
                        {
                            tablename = tablev.SVal;
                            mydatatable = getDataTable(tablename);
                        }
                        else
                        {
                            mydatatable = (BravinixDataTable)tablev.OVal;
                        }
                        string pk = mydatatable.findNextID();
                        BravinixDataRow newrow = mydatatable.makeNewDataRow(null, pk, null);
                        mydatatable.addRowWithPk(newrow, pk);
                        newid = pk;
                        return new Value(newid);
                    }
                // Arguments are (gateway, charge id, billing table). Only the gateway name
                // "XCHARGE" (exact case) starts a charge; any other name returns an empty Value
                // without doing anything.
                case CHARGECREDITCARD:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string billingtable = (SupportClass.StackSupport.Pop(stack).SVal);
                        string chargeid = (SupportClass.StackSupport.Pop(stack).SVal);
                        string gatewayname = (SupportClass.StackSupport.Pop(stack).SVal);
                        if (gatewayname == "XCHARGE")
                        {
                            MAPClient.XCharge xc = new MAPClient.XCharge(fieldList, chargeid, billingtable);
                            xc.doCharge();
                        }
                        return new Value();
                    }
                case LOADTABLEFROMXML:
                    {
                        throw new Exception("loadtablefromxml needs appdata now");
                    }
                case GETNUMBEROFSYNCHRECORDS:
                    {
                        return new Value(0);
                    }
                case GETGPS:
                    {
                        node = root.child[0];
                        node.exec(this);
                        string retvalstr = SupportClass.StackSupport.Pop(stack).SVal;
                        return new Value();
                    }
                // The global flag is set before the GPS thread starts; STOPGPS clears it before
                // stopping.
                case STARTGPS:
                    {
                        MapApp.gpsActive = true;
                        GpsThread.getInstance().startGPS();
                        return new Value();
                    }
                case STOPGPS:
                    {
                        MapApp.gpsActive = false;
                        GpsThread.stopGPS();
                        return new Value();
                    }
                // Arguments are (table, row id), with the id popped first. The table may be a name
                // or an object, and the id is passed to deleteRecords as a one-item list.
                case DELETETABLEROW:
                    {
                        //pass parameters, then delete a row
                        node = root.child[0];
                        node.exec(this);
                        string channelID = (SupportClass.StackSupport.Pop(stack).SVal);
                        Value tablev = SupportClass.StackSupport.Pop(stack);
                        BravinixDataTable mydatatable;
                        string tablename;
                        if (tablev.Type == Value.ObjectTypes.TXT)
                        {
                            tablename = tablev.SVal;
                            mydatatable = getDataTable(tablename);
                        }
                        else
                        {
                            mydatatable = (BravinixDataTable)tablev.OVal;
                        }
                        List<string> idlist = new List<string>();
                        idlist.Add(channelID);
                        BravinixDataTable targetTable = mydatatable;
                        targetTable.deleteRecords(idlist, true);
                        return new Value();
                    }
                // Any code not handled above, including a valid constant with no case, throws.
                default:
                    {
                        throw new Exception("unknown command in script");
                    }
            }
            // Reached only by a case that breaks out of the switch instead of returning; none
            // currently does.
            throw new Exception("no return val in " + root.ToString());
        }

        public static Value openSocket(string fName)
        {
            return null;
        }

        public void openFile(string fName, string fNumber)
        {
        }

        /// <summary>
        /// Script PRINT output goes to the log and the console, and is appended to the output
        /// buffer only when setOutput supplied one.
        /// </summary>
        public void print(string s)
        {
            Logger.log("s:" + s);
            Console.Out.WriteLine("script:" + s);
            if (output != null)
            {
                output.Append(s);
            }
        }

        /// <summary>
        /// Errors are collected rather than thrown. The list is created on first use as a
        /// synchronized ArrayList and grows with each call, and debug mode also logs the message.
        /// </summary>
        public void error(string s)
        {
            if (debugScript) { Logger.log("e:" + s); }
            Console.Out.WriteLine("script error:" + s);
            if (errors == null)
            {
                errors = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
            }
            errors.Add(s);
        }

        /// <summary>
        /// Unlike error, this logs unconditionally and then throws, so the caller's execution
        /// stops.
        /// </summary>
        public static void static_error(string s)
        {
            Logger.log("e:" + s);
            Console.Out.WriteLine("script error:" + s);
            throw new Exception(s);
        }

        internal int u0;
        internal int v0, paramNumber;
        //fields for io
        public System.IO.BinaryWriter dos;
        public System.IO.BinaryReader dis;
        public System.Collections.ArrayList errors;
        private StringBuilder output = null;
        /// <summary>
        /// Null means the workspace has no screen fields. Field operations then throw, or do
        /// nothing for the color helpers and FIELDSCHANGED.
        /// </summary>
        private ScreenFieldList fieldList;
        private ScreenFieldInterface currentField;
        public bool fill = false;
        private BravinixDataTable detailGridTable = null;
        /// <summary>
        /// The current record; GETDATAVALUE and SETDATAVALUE work only when this is set.
        /// </summary>
        private BravinixDataRow bravinixDataRow;
        /// <summary>
        /// Data source for table lookups and SYNCH. SETAPP can replace it during a run.
        /// </summary>
        private AppData appData;
        private AppInstance appinst;
        private ScreenInterface screen;
        private BravinixGrid grid;
        /// <summary>
        /// Set by LCASE and UCASE failures, together with clearing contFlag.
        /// </summary>
        public bool breakFlag = false;
        public bool contFlag = false;
        private Value retValue = null;
        private BravinixDataTable m_gridTable = null;
        public bool inReady = false;
        private bool m_cancel = false;
        /// <summary>
        /// Set through the DEBUG variable. It turns on extra logging for library calls, missing
        /// fields and errors.
        /// </summary>
        public bool debugScript = false;
    }
}
