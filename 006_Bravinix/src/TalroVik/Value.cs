using System;

namespace Bravinix.TalroVik
{
    /// <summary>
    /// A script value: empty, int, long, double, text or any other object. Each getter converts
    /// from whatever type is held and never throws: text that is no number reads as 0, and an
    /// empty value reads as 0, "" and false. A boolean is held as the int 1 or 0.
    /// </summary>
    public class Value
    {
        public enum ObjectTypes { NUL, INT, LNG, FLT, TXT, OBJ }

        private ObjectTypes type;
        private object val;

        public Value()
        {
            type = ObjectTypes.NUL;
        }

        public Value(int val)
        {
            type = ObjectTypes.INT;
            this.val = val;
        }

        public Value(long val)
        {
            type = ObjectTypes.LNG;
            this.val = val;
        }

        public Value(double val)
        {
            type = ObjectTypes.FLT;
            this.val = val;
        }

        public Value(bool val)
            : this(val ? 1 : 0)
        {
        }

        public Value(string val)
        {
            type = ObjectTypes.TXT;
            this.val = val;
        }

        /// <summary>
        /// Field and cell contents come in as objects: strings and numbers keep their own type,
        /// null is the empty value and anything else is held as OBJ.
        /// </summary>
        public Value(object val)
        {
            this.val = val;
            if (val == null)
                type = ObjectTypes.NUL;
            else if (val is string)
                type = ObjectTypes.TXT;
            else if (val is int)
                type = ObjectTypes.INT;
            else if (val is long)
                type = ObjectTypes.LNG;
            else if (val is double)
                type = ObjectTypes.FLT;
            else if (val is bool)
            {
                type = ObjectTypes.INT;
                this.val = (bool)val ? 1 : 0;
            }
            else
                type = ObjectTypes.OBJ;
        }

        public ObjectTypes Type
        {
            get { return type; }
        }

        public bool Numeric
        {
            get { return type == ObjectTypes.INT || type == ObjectTypes.LNG || type == ObjectTypes.FLT; }
        }

        public int IVal
        {
            get
            {
                switch (type)
                {
                    case ObjectTypes.INT: return (int)val;
                    case ObjectTypes.LNG: return (int)(long)val;
                    case ObjectTypes.FLT: return (int)(double)val;
                    case ObjectTypes.TXT: return (int)LVal;
                }
                return 0;
            }
        }

        public long LVal
        {
            get
            {
                switch (type)
                {
                    case ObjectTypes.INT: return (int)val;
                    case ObjectTypes.LNG: return (long)val;
                    case ObjectTypes.FLT: return (long)(double)val;
                    case ObjectTypes.TXT:
                        long l;
                        if (Int64.TryParse((string)val, out l))
                            return l;
                        return (long)FVal;
                }
                return 0;
            }
        }

        public double FVal
        {
            get
            {
                switch (type)
                {
                    case ObjectTypes.INT: return (int)val;
                    case ObjectTypes.LNG: return (long)val;
                    case ObjectTypes.FLT: return (double)val;
                    case ObjectTypes.TXT:
                        double d;
                        if (Double.TryParse((string)val, out d))
                            return d;
                        break;
                }
                return 0;
            }
        }

        /// <summary>
        /// The text form; an empty value gives "".
        /// </summary>
        public string SVal
        {
            get
            {
                if (type == ObjectTypes.NUL)
                    return "";
                if (type == ObjectTypes.TXT)
                    return (string)val;
                return val.ToString();
            }
        }

        /// <summary>
        /// Numbers are true when not 0, text when it reads "true" in any case or a number not 0,
        /// objects when present.
        /// </summary>
        public bool BVal
        {
            get
            {
                switch (type)
                {
                    case ObjectTypes.INT:
                    case ObjectTypes.LNG:
                    case ObjectTypes.FLT: return FVal != 0;
                    case ObjectTypes.TXT: return String.Compare((string)val, "true", true) == 0 || FVal != 0;
                    case ObjectTypes.OBJ: return true;
                }
                return false;
            }
        }

        public object OVal
        {
            get { return val; }
        }

        public override string ToString()
        {
            return SVal;
        }
    }
}
