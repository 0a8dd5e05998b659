/*
 * Records one validation finding about a project object: a numeric code, a severity, a short
 * message, the field and value at fault, and the object involved. The static helpers CheckInt and
 * CheckReal try to parse a text value, and on failure build a finding and pass it to the object's
 * addError along with the caller's error list. getWarningColor reduces a whole list of findings to
 * one status colour. help turns a finding's code into a longer explanation, and ToString renders a
 * finding as one line of text.
 */
namespace Bravinix.ProjectObjectModel
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using Bravinix.Utils;

    public class CheckError
    {
        /// <summary>
        /// Severity of a finding. ToString prints "Error: " only for Error; Warning and DEFECT both
        /// print "Warn: ". getWarningColor treats only Error as red.
        /// </summary>
        public enum Types { Warning, Error, DEFECT };
        public string msg;
        public string fieldname;
        public string value;
        /// <summary>
        /// The object the finding is about. The constructor also copies it into parent, so ToString
        /// prints that object once.
        /// </summary>
        public mapObject obj;
        public Types type;
        /// <summary>
        /// Always equals obj after construction. Because of this, the obj part of ToString is
        /// skipped unless parent is reassigned later.
        /// </summary>
        public mapObject parent;
        /// <summary>
        /// Either empty or the caller's prefix followed by one space, so ToString can concatenate
        /// it directly.
        /// </summary>
        string prefix;
        /// <summary>
        /// Numeric id that help() maps to explanatory text; for example, 101 comes from CheckInt
        /// and 102 from CheckReal.
        /// </summary>
        public int code;


        /// <summary>
        /// Returns true only when a finding was added. An empty value is accepted, returning false
        /// and adding nothing, so optional integer fields pass. For example, "12a" fails
        /// int.TryParse and adds code 101 with "12a" as the value, while "42" returns false.
        /// </summary>
        internal static bool CheckInt(string prefix, mapObject obj, string val, string fldname, List<CheckError> errors)
        {
            int count = 0;
            // Misc.IsEmpty decides what counts as empty; that case leaves the method before any
            // parse is tried.
            if (Misc.IsEmpty(val))
                return false;
            if (!int.TryParse(val, out count))
            {
                obj.addError(errors, new CheckError(101, prefix, obj, fldname, "invalid number", CheckError.Types.Error, val));
                return true;
            }
            else
               return false;
        }
        /// <summary>
        /// Same shape as CheckInt but parses with float.TryParse and reports code 102. For an empty
        /// value this method returns true without adding any finding, unlike CheckInt, which
        /// returns false in that case.
        /// </summary>
        internal static bool CheckReal(string prefix, mapObject obj, string val, string fldname, List<CheckError> errors)
        {
            if (Misc.IsEmpty(val))
                return true;
            float count = 0;
            // float.TryParse uses the current culture, so whether "1.5" or "1,5" parses depends on
            // the machine's number format.
            if (!float.TryParse(val, out count))
            {
                obj.addError(errors, new CheckError(102, prefix, obj, fldname, "invalid number", CheckError.Types.Error, val));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Picks a status colour for a list. An empty list gives DarkGray. If any finding has type
        /// Error, the result is Red at the first match. Otherwise the list holds only Warning or
        /// DEFECT findings and the result is Yellow. For example, [Warning, Error] gives Red and
        /// [Warning] gives Yellow. The list must not be null, because Count is read first.
        /// </summary>
        public static Color getWarningColor(List<CheckError> errors)
        {
            if (errors.Count == 0)
                return Color.DarkGray;

            foreach (CheckError err in errors)
            {
                if (err.type == Types.Error)
                    return Color.Red;
            }
            return Color.Yellow;
        }



        /// <summary>
        /// Maps code to a fixed explanation. Codes with no case, such as 104, 142 or anything above
        /// 206, fall through to "unknown error type". Some codes share identical text, for example
        /// 101 and 102, or 159 and 162.
        /// </summary>
        public string help()
        {
            switch (code)
            {
                case 101: return "A number contained invalid characters";
                case 102: return "A number contained invalid characters";
                case 103: return "Label width might be larger than Field width";
                case 105: return "no synch rule set";
                case 106: return "A synch rule was specified, but there is no synch rule with that name";
                case 107: return "An application must have at least one form";
                case 108: return "An application must have at least one table defined";
                case 109: return "2 forms in the same context have the same id";
                case 110: return "An action has an operator set that requires a field but no field to operate on";
                case 111: return "A startscreen link references an application id that does not exist.";
                case 112: return "A grid column does not have a datafield linked to it (the label will still be displayed";
                case 113: return "A grid column references a table field that does not exist";
                case 114: return "A project must have at least one application";
                case 115: return "A listbox constraint references a field id that does not exist";
                case 116: return "A listbox constraint does not reference a lookupfield";
                case 117: return "A listbox constraint references a constraintfield id that does not exist";
                case 118: return "A listbox constraint references a lookupfield id that does not exist";
                case 119: return "A pk field can only be linked to the listed field types";
                case 120: return "One of List Values or lookuptable & lookupfield must be set in a listbox field";
                case 121: return "Only one of List Values and Lookuptable  must be set in a listbox field";
                case 122: return "The specified lookuptable in a listbox field was not found in the table list";
                case 123: return "The specified lookup field in a listbox field was not found in the table";
                case 124: return "An project can only have one gps table defined";
                case 125: return "A field has a table defined but the table was not found in the metadata";
                case 126: return "A field has a datatable defined but the datafield is not defined";
                case 127: return "A field has a datafield defined but the datafield is no found in the specified table";
                case 128: return "A field does not reference a datatable";
                case 129: return "A pk value is not updateable and should only be linked to a readonly field";
                case 130: return "A data trigger does not have any actions";
                case 131: return "An action has an operator that requires a compare value but there is no value";
                case 132: return "A menu condition references a datatable but the table is not in the table list";
                case 133: return "A menu condition requires a datafield but it is not set";
                case 134: return "A menu condition has not set a datatable";
                case 135: return "A grid has no columns defined";
                case 136: return "The layout of a column overlaps another";
                case 137: return "A grid does not reference a table";
                case 138: return "A grid has no forms";
                case 139: return "Grid column is sortable but no priority is set";
                case 140: return "Grid column is sortable, priorities are not unique";
                case 141: return "Fields are overlapping with others";
                case 143: return "Search Url must be set for a list of type 'online'";
                case 144: return "A Menu item has no label";
                case 146: return "A form has no screen or tab defined";
                case 147: return "A menu condition references a datafield but the field is not in the field list";
                case 148: return "A project has no applications";
                case 149: return "A Synch condition requires a field for data comparison";
                case 150: return "A Synch condition requires a value for data comparison";
                case 151: return "A Synch rule does not have any sql";
                case 152: return "A form has no fields";
                case 153: return "A join table does not have its joinedfield set";
                case 154: return "A join table does not have its joinparentfield set";
                case 155: return "A table has no name";
                case 156: return "There are no synch rules";
                case 157: return "There is not a 'Get All' synch rule";
                case 158: return "A Table has no fields defined";
                case 159: return "A table field does not have a field name";
                case 160: return "A Table does not have a primary key set";
                case 161: return "A table has 2 fields with the same name";
                case 162: return "A table field does not have a field name";
                case 163: return "The field is not in the database table and no query sql exists to retrieve its value";
                case 164: return "The field is not in the database table, it is updateable but no update sql exists to update its value";
                case 165: return "A form has no tab or screens defined";
                case 166: return "A form has no escape menu";                
                case 168: return "There are 2 fields with duplicate field ids";                
                case 169: return "Error occurred while connecting to the database to retrieve table and field data";
                case 170: return "The field is not in the database table, it is updateable but no insert sql exists to update its value";
                case 171: return "Designer is retrieving database information in the background. Please wait until this completes";
                case 172: return "A project must have one application set to 'logonapp' when other apps are set as reqlogon and if a login is required.";
                case 174: return "A project can only have one application set to 'logonapp' which specified the application to run if a login is required.";
                case 175: return "A field specified in sql but is not marked as updateable";
                case 176: return "Lookup list type = linked list but referenced Lookup list field not found";
                case 177: return "Lookup table display field not found in table";
                case 178: return "Lookup list type = linked list and Lookup list field not set";
                case 179: return "Android C2DM is enabled, but no Android Sender is specified";
                // This entry spans several lines: it embeds CR/LF pairs, so any caller that shows
                // the text on one line will show the break characters.
                case 200: return "Database connection Error. \r\nTo fix issue, click \"Database Connection\" property under Project and check the connection settings. \r\nTo retry, click \"Reload Db Metadata\" menu items.";
                case 201: return "Field Id is missing in Action";
                case 202: return "A Form Id configured in Action can not be found";
                case 203: return "A Grid Id configured in Action can not be found";
                case 204: return "A Application Id configured in Action can not be found";
                case 205: return "Field with certain type can not apply with certain Action type";
                case 206: return "Invalid repeat interval for Vibrate or Ring action";
                default: return "unknown error type";
            }
        }


        /// <summary>
        /// type defaults to Error and value to null when they are omitted. A null or empty prefix
        /// is stored as an empty string; any other prefix gets a trailing space.
        /// </summary>
        public CheckError( int code, string prefix, mapObject obj, string fieldname,
            string msg, Types type = Types.Error, string value = null)
        {
            this.code = code;
            this.msg = msg;                         // error message
            this.obj = obj;
            this.fieldname = fieldname;             // name of field causing error
            this.type = type;                       // warning or error
            this.value = value;
            this.parent = obj;

            if (prefix == null || prefix.Length == 0)
                this.prefix = "";
            else
                this.prefix = prefix + " ";
        }

        /// <summary>
        /// Builds the text as: severity tag, code, prefix, a space, field name, ": ", message, " in
        /// ", then the parent's text. The obj text is added only when obj differs from parent, and
        /// " ." plus the value only when value is non-null. For example, code 101 with prefix
        /// "Form1", field "width" and value "12a" gives "Error: 101 Form1  width: invalid number in
        /// " followed by the object's text and " .12a"; the double space comes from the stored
        /// prefix's trailing space.
        /// </summary>
        public override string ToString()
        {
            return (type == Types.Error ? "Error: " : "Warn: ") + this.code + " " + this.prefix + " " + this.fieldname + ": " + this.msg + " in " + (this.parent == null ? "" : this.parent.ToString()) + (this.obj == null || this.obj == this.parent ? "" : this.obj.ToString()) + (this.value == null ? "" : " ." + this.value);
        }
    }
}
