/*
 * Holds one parsed value in a typed slot: each constructor fills only the field matching its
 * argument type, leaving the others at their defaults, and a double argument lands in fval.
 */
using System;

namespace Bravinix.TalroVik
{
    public class ParserVal
    {
        public int ival;
        public double dval;
        public String sval;
        public double fval;
        public object obj;

        public ParserVal() { }

        public ParserVal(int val) {
            ival = val;
        }

        public ParserVal(String val) {
            sval = val;
        }

        public ParserVal(object val) {
            obj = val;
        }

        public ParserVal(double val) {
            fval = val;
        }
    }
}
