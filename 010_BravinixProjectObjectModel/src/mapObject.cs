/*
 * Base for the nodes of a project tree, each linked upward through _parent and to a shared
 * mapProject. Most lookups walk that parent chain: the nearest application, grid, field, option or
 * tab, the first table name, the map control and the error handler. Property changes reach the
 * handler of every ancestor. Localized text is stored as keys beginning res_, and the resource
 * helpers move text between these keys and the project's language resources, using languages[0]
 * and the default language when keys are created. Validation runs through the abstract Check,
 * drops warnings listed in a per-object ignore list kept as a comma-separated string, and reports
 * the total to the nearest handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Bravinix.DBMetadata;

namespace Bravinix.ProjectObjectModel
{
    public abstract class mapObject
    {
        /// <summary>
        /// Receives the size of the error list after a validation run, or zero when Check reported
        /// no error.
        /// </summary>
        public delegate void ErrorNotifyHandler(int errorCount);
        private ErrorNotifyHandler _errorNotify;
        public event ErrorNotifyHandler ErrorNotify
        {
            // The Synchronized attribute locks these accessors on the instance, so concurrent
            // subscribe and unsubscribe calls do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _errorNotify = (ErrorNotifyHandler)Delegate.Combine(_errorNotify, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _errorNotify = (ErrorNotifyHandler)Delegate.Remove(_errorNotify, value); }
        }

        public delegate void PropertyChangedHandler(mapObject owner, string propertyName);
        private PropertyChangedHandler _propertyChanged;
        public event PropertyChangedHandler propertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _propertyChanged = (PropertyChangedHandler)Delegate.Combine(_propertyChanged, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _propertyChanged = (PropertyChangedHandler)Delegate.Remove(_propertyChanged, value); }
        }

        [XmlIgnore]
        private object _mapControl;

        [XmlIgnore]
        public bool dirty;

        /// <summary>
        /// Must be set before any resource method other than getResourceString(string) is called,
        /// since those read it directly.
        /// </summary>
        [XmlIgnore]
        public mapProject project;

        /// <summary>
        /// Upward link followed by every lookup that walks the tree; null marks the root.
        /// </summary>
        [XmlIgnore]
        protected mapObject _parent;

        public abstract void DeleteMe();
        internal abstract bool Check(string prefix, List<CheckError> errors, bool reset);
        public abstract void setParentReferences(mapObject p, mapProject project);
        public virtual void getResourceStrings(List<String> resourceids, bool create)
        {
        }
        public virtual void removeResourceStrings(bool remove)
        {
        }
        /// <summary>
        /// Without a project, returns the stored value with a note appended. When the project is
        /// localized, a known key is looked up in the selected language, and anything else,
        /// including plain text, comes back unchanged.
        /// </summary>
        public string getResourceString(string storedvalue)
        {
            if (project == null)
                return storedvalue + " (project lang resource not available)";
            if (project.localized)
            {
                if (storedvalue == null) return null;

                if (project.getSelectedLanguageResource().ContainsKey(storedvalue))
                    return project.getSelectedLanguageResource().getResourceString(storedvalue);
                else
                    return storedvalue;
            }
            else
                return storedvalue;
        }
        /// <summary>
        /// Returns null when the project is not localized or when no language with this id holds
        /// the key; plain text without the res_ prefix comes back as is.
        /// </summary>
        public string getResourceString(string storedvalue, string langid)
        {
            string result = null;
            if (project.localized)
            {
                if (storedvalue == null) return null;
                if (!storedvalue.StartsWith("res_")) return storedvalue;

                foreach (mapLanguageResource lr in project.languages)
                    if (lr.id == langid && storedvalue != null)
                        if (lr.ContainsKey(storedvalue))
                            return lr.getResourceString(storedvalue);
                return result;
            }
            else
                return null;
        }
        /// <summary>
        /// Produces one slot per project language, in the order of project.languages. Plain text
        /// goes only into the slot of the selected language: with languages en and de and de
        /// selected, "Name" gives [null, "Name"]. A key, or null, is looked up in each language,
        /// leaving null wherever it is missing.
        /// </summary>
        public string[] getResourceStrings(string storedvalue)
        {
            if (project.localized)
            {
                string[] res = new string[project.languages.Length];
                int i;
                if (storedvalue != null && !storedvalue.StartsWith("res_"))
                {
                    i = 0;
                    foreach (mapLanguageResource lr in project.languages)
                    {
                        if (storedvalue != null && lr.id == project.selectedLanguage)
                            res[i] = storedvalue;
                        else
                            res[i] = null;
                        i++;
                    }
                }
                else
                {
                    i = 0;
                    foreach (mapLanguageResource lr in project.languages)
                    {
                        if (storedvalue != null && lr.ContainsKey(storedvalue))
                            res[i] = lr.getResourceString(storedvalue);
                        else
                            res[i] = null;
                        i++;
                    }
                }
                return res;
            }
            else
                return null;
        }
        /// <summary>
        /// values is read in step with project.languages, so it needs an entry for each language. A
        /// null or plain name is replaced by a fresh key, which the caller must store in place of
        /// the old value.
        /// </summary>
        public string setResourceStrings(string resname, string[] values)
        {
            if (project.localized)
            {
                int i = 0;
                if (resname == null || (!resname.StartsWith("res_")))
                    resname = getFreeResId();
                i = 0;
                foreach (mapLanguageResource lr in project.languages)
                {
                    lr.setResourceString(resname, values[i]);
                    i++;
                }
                return resname;
            }
            else
                return resname;
        }
        /// <summary>
        /// Allocates a key the same way as setResourceStrings, then writes only to the language
        /// whose id matches; the new key is returned even when no language matches.
        /// </summary>
        public string setResourceString(string langid, string resname, string value)
        {
            int i;
            if (project.localized)
            {
                i = 0;
                if (resname == null || !resname.StartsWith("res_"))
                    resname = getFreeResId();
                i = 0;
                foreach (mapLanguageResource lr in project.languages)
                {
                    if (lr.id == langid)
                    {
                        lr.setResourceString(resname, value);
                        return resname;
                    }
                    i++;
                }
                return resname;
            }
            else
                return resname;
        }
        /// <summary>
        /// For an unlocalized project or a value that is not a key, only null or "" counts as
        /// empty. For a key, the result is false as soon as any language holds non-empty text for
        /// it.
        /// </summary>
        public bool IsAllResourceStringsEmpty(string resname)
        {
            if (!project.localized || resname == null || !resname.StartsWith("res_"))
                return (resname == "" || resname == null);
            string ns;
            foreach (mapLanguageResource lr in project.languages)
            {
                ns = null;
                if (lr.ContainsKey(resname))
                    ns = lr.getResourceString(resname);
                if ((ns != null) && (ns != ""))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Tries res_0, res_1 and so on against the default language and returns the first key it
        /// lacks; with res_0 and res_1 present it returns res_2. Keys that exist only in other
        /// languages are not checked.
        /// </summary>
        internal string getFreeResId()
        {
            int i = 0;
            string nsi;
            while (true)
            {
                nsi = "res_" + i;
                if (!project.getDefaultLanguage().ContainsKey(nsi))
                    break;
                i++;
            }
            return nsi;
        }
        public virtual mapObject deepcopyArray()
        {
            return null;
        }
        public virtual mapObject deepcopyArray(bool createNewId)
        {
            return null;
        }

        public mapObject getme()
        {
            return this;
        }

        public virtual void getScripts(List<mapScript> scripts)
        {
        }

        /// <summary>
        /// A warning whose code is in this object's ignore list is dropped. The return value is
        /// true only for an added Error, so callers can OR it into their result.
        /// </summary>
        public bool addError(List<CheckError> errors, CheckError error)
        {
            if (error.type == CheckError.Types.Warning && getIgnoredWarnings().Contains(error.code))
                return false;
            errors.Add(error);
            return error.type == CheckError.Types.Error;
        }

        /// <summary>
        /// Returns the nearest map control, looking at this object first and then at each ancestor.
        /// </summary>
        public object getParentMapControl()
        {
            if (mapControl != null)
                return mapControl;
            if (_parent == null)
                return null;
            return _parent.getParentMapControl();
        }
        public virtual void notifyChange(string propname)
        {
            fireParentPropertyChanged(this, propname);
        }
        /// <summary>
        /// Only the nearest handler is returned, so an ancestor's handler is skipped when a nearer
        /// object has one.
        /// </summary>
        private ErrorNotifyHandler findParentErrorNotify()
        {
            if (_errorNotify != null)
                return _errorNotify;
            else if (_parent != null)
                return _parent.findParentErrorNotify();
            else
                return null;
        }
        /// <summary>
        /// Raises the event on this object and then on every ancestor, always passing the object
        /// where the change started; the return value is always null.
        /// </summary>
        private PropertyChangedHandler fireParentPropertyChanged(mapObject obj, string propname)
        {
            if (_propertyChanged != null)
                _propertyChanged(obj, propname);
            if (_parent != null)
                _parent.fireParentPropertyChanged(obj, propname);
            return null;
        }

        /// <summary>
        /// Any exception thrown during validation is recorded as error 169 instead of escaping. The
        /// count passed to the handler is the size of the whole list, including entries that were
        /// already in it before the call.
        /// </summary>
        public bool Check(List<CheckError> errors, bool reset)
        {
            bool err = false;
            try
            {
                err = Check(null, errors, reset);
            }
            catch (DbException)
            {
                err |= addError(errors, new CheckError(169, "Database", this, "", "failed to connect to database", CheckError.Types.Error, ""));
            }
            catch (Exception e)
            {
                err |= addError(errors, new CheckError(169, "Database", this, "", e.Message, CheckError.Types.Error, ""));
            }
            ErrorNotifyHandler f = findParentErrorNotify();
            if (f != null)
                f(err ? errors.Count : 0);
            return err;
        }

        /// <summary>
        /// Runs validation without reset and joins the entries one per line, each as object, field
        /// name and message; returns null when nothing was reported.
        /// </summary>
        public string getErrorList()
        {
            List<CheckError> errors = new List<CheckError>();
            Check(null, errors, false);
            string res = null;
            foreach (CheckError e in errors)
            {
                if (res != null)
                    res += "\n" + e.obj + ": " + e.fieldname + " " + e.msg;
                else
                    res += e.obj + ": " + e.fieldname + " " + e.msg;
            }
            return res;
        }

        public virtual void setDefault()
        {
        }

        [System.Xml.Serialization.XmlIgnore]
        public object mapControl
        {
            get { return _mapControl; }
            set { _mapControl = value; }
        }

        public  virtual bool hasTableName()
        {
            return false;
        }

        /// <summary>
        /// Returns the value from the first ancestor whose hasTableName is true, even when that
        /// value is null, and "Invalid" when no ancestor qualifies. The object itself is not
        /// consulted.
        /// </summary>
        public virtual string getTableName()
        {
            for (mapObject p = _parent; p != null; p = p._parent)
                if (p.hasTableName())
                {
                    string x = p.getTableName();
                    if (x != null)
                        return x;
                    else
                        return null;
                }
            return "Invalid";
        }

        [System.Xml.Serialization.XmlIgnore]
        private PropertyInfo pinfoIgnored = null;
        /// <summary>
        /// Reads and writes a property named wng on the runtime type through reflection, caching
        /// its PropertyInfo. When the type has no such property, reads give null and writes are
        /// ignored.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string ignored
        {
            get
            {
                if (pinfoIgnored == null)
                    pinfoIgnored = GetType().GetProperty("wng");
                if (pinfoIgnored != null)
                    return (string)pinfoIgnored.GetValue(this, null);
                return null;
            }
            set
            {
                if (pinfoIgnored == null)
                    pinfoIgnored = GetType().GetProperty("wng");
                if (pinfoIgnored != null)
                    pinfoIgnored.SetValue(this, value, null);
            }
        }

        /// <summary>
        /// Parsed form of the ignore string, built lazily by getIgnoredWarnings and written back by
        /// writeWarnings.
        /// </summary>
        protected List<int> ignoredWarnings;
        /// <summary>
        /// Parses the string once and then keeps the list, so "3,17" becomes [3, 17]. int.Parse
        /// throws on any entry that is not a number, including an empty entry left by a trailing
        /// comma.
        /// </summary>
        public List<int> getIgnoredWarnings()
        {
            if (ignoredWarnings == null)
            {
                ignoredWarnings = new List<int>();
                string ignored = this.ignored;
                if (ignored != null)
                {
                    string[] codes = ignored.Split(',');
                    foreach (string v in codes)
                        ignoredWarnings.Add(int.Parse(v));
                }
            }
            return ignoredWarnings;
        }
        /// <summary>
        /// Does nothing until the list exists; [3, 17] is written back as "3,17".
        /// </summary>
        public void writeWarnings()
        {
            if (ignoredWarnings != null)
            {
                bool first = true;
                string ignored = "";
                foreach (int v in ignoredWarnings)
                {
                    if (!first)
                        ignored += ",";
                    ignored += v;
                    first = false;
                }
                this.ignored = ignored;
            }
        }
        /// <summary>
        /// Clears only the stored string; a list already parsed by getIgnoredWarnings stays in
        /// memory.
        /// </summary>
        public void resetWarnings()
        {
            ignored = null;
        }
        /// <summary>
        /// Codes are not checked for duplicates, so adding a code twice stores it twice.
        /// </summary>
        public void addWarning(int code)
        {
            if (ignoredWarnings == null)
                ignoredWarnings = new List<int>();
            ignoredWarnings.Add(code);
            writeWarnings();
        }

        /// <summary>
        /// When create is true, plain text is moved into languages[0] under a fresh key, and the
        /// key is returned in its place. Null, empty input and image fields pass through unchanged.
        /// Null is returned, and nothing is added to strings, when languages[0] holds no text for
        /// the key.
        /// </summary>
        internal string addResourceString(List<String> strings, string str, bool create)
        {
            if (str == null || str == "" || (!create))
                return str;
            mapField f = getField();
            if (f != null && f.type == mapFieldType.image)
                return str;
            if (!str.StartsWith("res_"))
            {
                string nsi = getFreeResId();
                project.languages[0].setResourceString(nsi, str);
                str = nsi;
            }
            string ns = project.languages[0].getResourceString(str);
            if (ns == null || ns == "")
                return null;
            strings.Add(str);
            return str;
        }

        /// <summary>
        /// Reverses addResourceString: a key is replaced by its text from languages[0] and that
        /// entry is removed, while any other value comes back unchanged.
        /// </summary>
        internal string deleteResourceString(string str, bool remove)
        {
            if (str == null || str == "" || !remove)
                return str;
            if (str.StartsWith("res_"))
            {
                string ns = project.languages[0].getResourceString(str);
                project.languages[0].removeResource(str);
                str = ns;
                return str;
            }
            return str;
        }

        /// <summary>
        /// The child inherits the parent's project, so parent must not be null.
        /// </summary>
        public void setParentReferences(mapObject parent)
        {
            setParentReferences(parent, parent.project);
        }

        [System.Xml.Serialization.XmlIgnore]
        public mapObject mParent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Each finder of this kind starts at this object and follows mParent, returning the first
        /// match of the wanted type, or null at the root.
        /// </summary>
        public mapApplication getApplication()
        {
            for (mapObject o = this; o != null; o = o.mParent)
                if (o is mapApplication)
                    return (mapApplication)o;
            return null;
        }

        public mapGrid getGrid()
        {
            for (mapObject o = this; o != null; o = o.mParent)
                if (o is mapGrid)
                    return (mapGrid)o;
            return null;
        }

        /// <summary>
        /// Lists the grids of the nearest enclosing option, or returns an empty array when the
        /// object is outside any option.
        /// </summary>
        public mapGrid[] getGrids()
        {
            List<mapGrid> l = new List<mapGrid>();
            mapOption op = getParentOption();
            if (op == null)
                return new mapGrid[0];
            foreach (mapGrid g in op.GridObjects)
                l.Add(g);
            return l.ToArray();
        }

        public mapField getField()
        {
            for (mapObject o = this; o != null; o = o.mParent)
                if (o is mapField)
                    return (mapField)o;
            return null;
        }

        public mapOption getOption()
        {
            for (mapObject o = this; o != null; o = o.mParent)
                if (o is mapOption)
                    return (mapOption)o;
            return null;
        }

        /// <summary>
        /// Stops at the first mapTabs or mapOption on the way up. An option answers with its own
        /// tabs, so any tabs above it are never reached.
        /// </summary>
        public mapTabs getTabs()
        {
            for (mapObject o = this; o != null; o = o.mParent)
            {
                if (o is mapTabs)
                    return (mapTabs)o;
                if (o is mapOption)
                    return ((mapOption) o).tabs;
            }
            return null;
        }

        public mapTab getTab()
        {
            for (mapObject o = this; o != null; o = o.mParent)
                if (o is mapTab)
                    return (mapTab)o;
            return null;
        }

        public string[] getScreenFieldNames()
        {
            List<string> l = new List<string>();
            mapOption op = getParentOption();
            if (op == null)
                return new string[0];
            foreach (string f in op.FieldNames)
                l.Add(f);
            return l.ToArray();
        }

        public mapField[] getScreenFields()
        {
            List<mapField> l = new List<mapField>();
            mapOption op = null;
            if (!(this is mapOption))
                op = this.getParentOption();
            else
                op = (mapOption)this;
            if (op == null)
                return new mapField[0];
            foreach (mapField f in op.FieldObjects)
                l.Add(f);
            return l.ToArray();
        }

        /// <summary>
        /// The search includes this object, so an option returns itself.
        /// </summary>
        public mapOption getParentOption()
        {
            mapObject o = this;
            for (; o != null; o = o.mParent)
                if (o is mapOption)
                    break;
            if (o == null) return null;
            return (mapOption)o;
        }

        /// <summary>
        /// Gives the 1-based position of this object in the array, compared by reference, with a
        /// trailing space, so the second element yields "2 ". Returns "" when the object is not
        /// found or the array is null.
        /// </summary>
        public string getArrayPosition(object[] parentarray)
        {
            try
            {
                int i = 1;
                foreach (object o in parentarray)
                {
                    if (this == o) return i + " ";
                    i++;
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static bool IsEmpty(string obj)
        {
            return obj == null || obj.Length == 0;
        }
        public static bool IsEmpty(string[] x)
        {
            return x == null || x.Length == 0;
        }
        public static bool IsEmpty<T>(T[] x)
        {
            return x == null || x.Length == 0;
        }

        /// <summary>
        /// Skips null scripts and scripts whose text is null or empty.
        /// </summary>
        internal static void addScript(List<mapScript> scripts, mapScript script)
        {
            if (script != null && !IsEmpty(script.script))
                scripts.Add(script);
        }
    }
}
