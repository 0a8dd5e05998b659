/*
 * Carries the result of an HTTP request. It holds a content type code (one of the XMLTYPE,
 * TEXTTYPE or HTMLTYPE values), parsed XML data, error flags and accumulated error text, plus a
 * script-debug flag.
 */
using System;

namespace MAPClient
{
    public class HttpReturnData
    {        
        public static int XMLTYPE = 0;
        public static int TEXTTYPE = 1;
        public static int HTMLTYPE = 2;
        public bool fatalerror;
        public int type;
        public XMLData xmlData;

        public bool error;
        public String errStr = "";
        public String lastError;
        bool scriptDebug = false;
        public HttpReturnData()
        {

        }

        /// <summary>
        /// Each error is appended to errStr with no separator, so "a" then "b" gives "ab".
        /// lastError keeps only the latest error. The null check covers errStr having been set to
        /// null.
        /// </summary>
        public void addError(String err)
        {
            this.lastError = err;
            if (errStr == null)
            {
                errStr = err;
            }
            else
            {
                errStr += err;
            }
        }

        public void setType(int type)
        {
            this.type = type;
        }


        public bool getScriptDebug()
        {
            return scriptDebug;
        }


        internal void setScriptDebug(bool p)
        {
            this.scriptDebug = p;
        }
    }
}
