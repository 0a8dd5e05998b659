/*
 * Keeps static registries of row-level and table-level change listeners, and sends a card charge
 * to a web gateway from the values of screen fields. In Listeners, row listeners live in a
 * two-level registry keyed by table name and then by primary-key value, while table listeners live
 * in a dictionary keyed by table name. A change batch fills a list of NotifyObject through
 * addNotify and notifyRowChanging, then notifyChangesComplete completes each entry and notifies
 * the affected tables. XCharge reads the screen fields, posts an XML request over HTTPS, parses
 * the reply into GatewayResponse and writes its values back into screen fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;

using MAPClient;

using Microsoft.Win32; 

using LuaInterfaceLite;

namespace MAPClient
{
    /// <summary>
    /// All members are static, so every registration is shared by the whole process until
    /// removeAllListeners clears both registries.
    /// </summary>
    public class Listeners
    {
        /// <summary>
        /// Row-level registry: table name, then primary-key value, then the listeners for that row.
        /// </summary>
        static TablesRowChangeListeners tablesRowChangeListenersHash = new TablesRowChangeListeners();

        /// <summary>
        /// Creates the table entry and the row entry when they are missing, so a listener can be
        /// added before any row of that table exists.
        /// </summary>
        public static void addRowChangeListener(String tablename, String pkvalue, RowChangeListenerInterface listener)
        {
            TableRowChangeListeners tableListeners = tablesRowChangeListenersHash.getChangeListenersForTable(tablename, true);
            
            // If the lookup still gives no table entry, a new one is built and registered under
            // the table name before the row lookup.
            if (tableListeners == null)
            {
                tableListeners = new TableRowChangeListeners();
                tablesRowChangeListenersHash.addTableListeners(tablename,tableListeners);
            }

            RowChangeListeners rowListeners = tableListeners.getRowChangeListenersForRow(pkvalue, true);
            rowListeners.addRowListener(listener);
        }

        /// <summary>
        /// Does nothing when the table or the row has no entry; lookups pass false here, unlike
        /// addRowChangeListener, which passes true.
        /// </summary>
        public static void removeRowChangeListener(String tablename, String pkvalue, RowChangeListenerInterface listener)
        {
            TableRowChangeListeners tableListeners = tablesRowChangeListenersHash.getChangeListenersForTable(tablename, false);

            if (tableListeners == null)
            {
                return;
            }

            RowChangeListeners rowListeners = tableListeners.getRowChangeListenersForRow(pkvalue, false);
            if (rowListeners == null)
            {
                return;
            }
            rowListeners.removeRowListener(listener);
        }

        /// <summary>
        /// Drops every listener of one row but keeps the table entry and the other rows' listeners.
        /// </summary>
        public static void removeAllRowChangeListenersForRow(String tablename, String pkvalue)
        {
            TableRowChangeListeners tableListeners = tablesRowChangeListenersHash.getChangeListenersForTable(tablename, false);

            if (tableListeners == null)
            {
                return;
            }

            tableListeners.removeListenersForRow(pkvalue);
        }

        /// <summary>
        /// Empties the rows of the table entry rather than removing the entry from the outer
        /// registry.
        /// </summary>
        public static void removeAllRowChangeListenersForTable(String tablename)
        {
            TableRowChangeListeners tableListeners = tablesRowChangeListenersHash.getChangeListenersForTable(tablename, false);
            if (tableListeners == null)
            {
                return;
            }

            tableListeners.removeAllRowListeners();
        }

        /// <summary>
        /// Returns quietly when nothing listens to the table or the row; otherwise hands the list
        /// to the row listeners, which may append entries for notifyChangesComplete to process
        /// later.
        /// </summary>
        public static void notifyRowChanging(List<NotifyObject> listenersNotified, String tablename, String pkvalue, String fieldChanged, BravinixDataRow changedRow, RowChangeListeners.ListenTypes type)
        {
            TableRowChangeListeners tableListeners = tablesRowChangeListenersHash.getChangeListenersForTable(tablename, false);
            if (tableListeners == null)
            {
                return;
            }
            RowChangeListeners rowListeners = tableListeners.getRowChangeListenersForRow(pkvalue, false);
            if (rowListeners == null)
            {
                return;
            }
            
            rowListeners.notifyRowChanging(listenersNotified, tablename, pkvalue, fieldChanged, changedRow, type);

            // A deleted row keeps no listeners, so a later row that reuses the same key value
            // starts with none.
            if (type == RowChangeListeners.ListenTypes.ROW_DELETED)
            {
                tableListeners.removeListenersForRow(pkvalue);
            }

        }

        /// <summary>
        /// Passes a null notify list and no changed-field name, with the ROW_DELETED type that also
        /// removes the row's listeners.
        /// </summary>
        public static void notifyRowDeleted(String tablename, String pk, BravinixDataRow changedRow)
        {
            notifyRowChanging(null, tablename, pk, null, changedRow, RowChangeListeners.ListenTypes.ROW_DELETED);
        }

        /// <summary>
        /// Calls notifyComplete on each entry, then sends one table notification for each distinct
        /// pair of table name and parent primary key, and finally one for the table that was passed
        /// in.
        /// </summary>
        public static void notifyChangesComplete(List<NotifyObject> listeners, BravinixDataTable table)
        {
            // Key is the table name joined to the parent row's key, so only the first entry seen
            // for each pair records its parent key and is kept.
            Dictionary<String, NotifyObject> parentMap = new Dictionary<String, NotifyObject>();

            for (int c = 0; c < listeners.Count; c++)
            {
                NotifyObject nobj = (NotifyObject)listeners[c];
                nobj.notifyComplete();

                String tablename = nobj.row.getParentTable().getTableName();
                
                // Rows of a table that has no parent row use an empty string, so all of them share
                // a single key per table.
                String pkvalue = "";

                if (nobj.row.getParentTable().getParentRow() != null)
                {
                    pkvalue = nobj.row.getParentTable().getParentRow().getPKValue();
                }

                // Example: entries from table "lines" under parent rows "7" and "9" give the keys
                // "lines7" and "lines9", so "lines" listeners are told twice, once with each
                // parent key.
                String key = tablename + pkvalue;
                if (!parentMap.ContainsKey(key))
                {
                    nobj.setParentPkValue(pkvalue);
                    parentMap[key] = nobj;
                }
            }
            // Entries from the passed table are skipped in the loop below; that table gets a
            // single notification afterwards with a null parent key.
            String subTable = table.getTableName();
            foreach(String key in parentMap.Keys)
            {
                NotifyObject nobj = parentMap[key];
                String tablename = nobj.row.getParentTable().getTableName();
                if (tablename != subTable)
                { 
                    TableChangeListeners changeListeners = null;

                    tableChangeListenersHash.TryGetValue(tablename, out changeListeners);
                    if (changeListeners != null)
                    {
                        changeListeners.notifyTableChanged(tablename, nobj.getParentPkValue());
                    }
                }                
            }

            {
                TableChangeListeners changeListeners = null;

                tableChangeListenersHash.TryGetValue(subTable, out changeListeners);
                if (changeListeners != null)
                {
                    changeListeners.notifyTableChanged(subTable, null);
                }
            }
        }


        /// <summary>
        /// Wraps the row and listener in a NotifyObject so notifyChangesComplete can finish it
        /// later.
        /// </summary>
        public static void addNotify(List<NotifyObject> notifyListeners, BravinixDataRow row, RowChangeListenerInterface listener)
        {
            notifyListeners.Add(new NotifyObject(row, (RowChangeListenerInterface)listener));
        }

    
        /// <summary>
        /// Table-level registry, separate from the row registry and keyed by table name.
        /// </summary>
        static Dictionary<String, TableChangeListeners> tableChangeListenersHash = new Dictionary<String, TableChangeListeners>();

        /// <summary>
        /// Creates the table's listener set on first use.
        /// </summary>
        public static void addTableChangeListener(TableChangeListenerInterface listener, String tablename)
        {
            TableChangeListeners changeListeners = null;
            
            tableChangeListenersHash.TryGetValue(tablename, out changeListeners);
            if (changeListeners == null)
            {
                changeListeners = new TableChangeListeners();
                tableChangeListenersHash[tablename] = changeListeners;
            }

            changeListeners.addTableChangeListener(listener);
        }

        public static void removeTableChangeListener(TableChangeListenerInterface listener, String tablename)
        {
            TableChangeListeners changeListeners = null;
            tableChangeListenersHash.TryGetValue(tablename, out changeListeners);
            if (changeListeners != null)
            {
                changeListeners.removeTableChangeListener(listener);
            }
        }

        public static void notifyTableChanged(String tablename, String parentPkValue)
        {
            TableChangeListeners changeListeners = null;

            
            tableChangeListenersHash.TryGetValue(tablename, out changeListeners);
            if (changeListeners != null)
            {
                changeListeners.notifyTableChanged(tablename,parentPkValue);
            }
        }

        /// <summary>
        /// Removes the whole table entry, unlike removeAllRowChangeListenersForTable, which only
        /// empties it.
        /// </summary>
        public static void removeAllTableChangeListeners(String tableName)
        {
            tableChangeListenersHash.Remove(tableName);
        }

        public static void removeAllListeners()
        {
            tableChangeListenersHash.Clear();
            tablesRowChangeListenersHash.clear();
        }

     

     }

    /// <summary>
    /// Holds the screen field list, the raw configuration XML fragment and the gateway address used
    /// by one charge.
    /// </summary>
    public class XCharge
    {
        private ScreenFieldList list;
        string configString;
        private String _httpsURL = "https://test.t3secure.net/x-chargeweb.dll";


        /// <summary>
        /// The url argument replaces the field's initial address.
        /// </summary>
        public XCharge(ScreenFieldList list, string configString, string url)
        {
            this.list = list;
            this.configString = configString;
            _httpsURL = url;


            // ServicePointManager is static, so this policy applies to every later WebRequest in
            // the process, not just this gateway.
            System.Net.ServicePointManager.CertificatePolicy = new MAPClient.CertificateAcceptor();



        }


        /// <summary>
        /// A missing field throws, which aborts the whole charge; a field that is present but empty
        /// gives null.
        /// </summary>
        string getFieldValue(string nm)
        {
            ScreenFieldInterface field = list.getField(nm);
            if (field == null)
            {
                throw new Exception(nm + " field not found");            
            }
            if (field.getValue() != null)
            {
                return field.getValue().ToString();
            }
            return null;
        }

        /// <summary>
        /// Unlike getFieldValue, a missing target field is skipped silently, so screens can show
        /// any subset of the response values.
        /// </summary>
        void loadField(string nm, string data)
        {
            ScreenFieldInterface field = list.getField(nm);
            if (field == null)
            {
                return;
            }

            field.setValue(data);
        }




        /// <summary>
        /// All failures, including missing input fields, server errors and unreadable replies, end
        /// in one message box, and nothing is rethrown to the caller.
        /// </summary>
        public void doCharge()
        {
            try
            {
                ChargeInfo info = new ChargeInfo();
                info.Amount = getFieldValue("Amount");
                info.AcctNum = getFieldValue("AcctNum");
                info.ExpDate = getFieldValue("ExpDate");
                info.CardCode = getFieldValue("CardCode");
                info.Address = getFieldValue("Address");
                info.ZipCode = getFieldValue("ZipCode");


                // Tax is optional: a missing or empty field leaves TaxAmount null, and
                // DoTransaction then omits its element.
                ScreenFieldInterface taxfield = list.getField("TaxAmount");
                if ((taxfield != null) && (taxfield.getValue() != null))
                {
                    info.TaxAmount = taxfield.getValue().ToString();
                }

                string xml = null;
                try
                {
                    // The finally block restores the default cursor even when the request throws.
                    Cursor.Current = Cursors.WaitCursor;
                    xml = DoTransaction(info);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

                Bravinix.XCharge.GatewayResponse response = null;
                // A reply that cannot be read as GatewayResponse is logged with its detail, and
                // the user sees a generic message.
                try
                {
                    response = XmlUtils.loadFromXML<Bravinix.XCharge.GatewayResponse>(xml);
                }
                catch (Exception ex)
                {
                    Logger.error("cc xcharge " + ex.Message);
                    throw new Exception("Failed to process response from server");
                }
                               
                // Response values are copied only into fields that exist; the Ret prefixes keep
                // returned amounts and dates apart from the input fields of the same meaning.
                loadField("ResponseCode", response.ResponseCode);
                loadField("ResponseDescription", response.ResponseDescription);
                loadField("TransactionID", response.TransactionID);
                loadField("RetAmount", response.Amount);
                loadField("RetTaxAmount", response.TaxAmount);
                loadField("CardType", response.CardType);
                loadField("MaskedAcctNum", response.MaskedAcctNum);
                loadField("RetExpDate", response.ExpDate);
                loadField("AcctNumSource", response.AcctNumSource);
                loadField("ProcessorResponse", response.ProcessorResponse);
                loadField("BatchNum", response.BatchNum);
                loadField("BatchAmount", response.BatchAmount);
                loadField("ApprovalCode", response.ApprovalCode);
                loadField("CommercialCardResponseCode", response.CommercialCardResponseCode);
                loadField("AVSResponseCode", response.AVSResponseCode);
                loadField("CardCodeResponse", response.CardCodeResponse);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error processing credit card data " + ex.Message);
            }
        }



        /// <summary>
        /// doCharge overwrites every preset value except TaxAmount, and a null screen value
        /// replaces its preset with null.
        /// </summary>
        private class ChargeInfo
        {

            public String Amount = "1.0";
            public String AcctNum = "4003000123456781";
            public String ExpDate = "1015";
            public String CardCode = "123";
            public String Address = "100 Example Street";
            public String ZipCode = "00000";
            public String TaxAmount;


        }


        /// <summary>
        /// Null passes through as null, which string.Format writes as an empty element.
        /// </summary>
        private static string xmlEscape(string s)
        {
            if (s == null)
            {
                return null;
            }
            return StringUtility.replaceXMLTags(s);
        }

        /// <summary>
        /// Builds the request by string concatenation; each card value is passed through xmlEscape,
        /// and the element order follows the assignments below.
        /// </summary>
        private String DoTransaction(ChargeInfo info)
        {
            string msg = "<?xml version=\"1.0\"?>";
            msg += "<GatewayRequest>";
            // configString is inserted as raw XML without escaping, so it must already be
            // well-formed child elements of GatewayRequest.
            msg += configString;
            msg += string.Format("<Amount>{0}</Amount>", xmlEscape(info.Amount));
            msg += string.Format("<AcctNum>{0}</AcctNum>", xmlEscape(info.AcctNum));
            msg += string.Format("<ExpDate>{0}</ExpDate>", xmlEscape(info.ExpDate));
            msg += string.Format("<CardCode>{0}</CardCode>", xmlEscape(info.CardCode));
            msg += string.Format("<Address>{0}</Address>", xmlEscape(info.Address));
            msg += string.Format("<ZipCode>{0}</ZipCode>", xmlEscape(info.ZipCode));

            // The TaxAmount element appears only when a tax value was read.
            if (info.TaxAmount != null)
            {
                msg += string.Format("<TaxAmount>{0}</TaxAmount>", xmlEscape(info.TaxAmount));
            }

            msg += "</GatewayRequest>";


            // send the request
            string strResp = CallPOXWebService(msg);

            return strResp;
        }


        /// <summary>
        /// Posts the request and returns the whole response body as text; any exception is logged
        /// and replaced by a "Communication Error" exception, which doCharge shows to the user.
        /// </summary>
        private String CallPOXWebService(String xmlRequest)
        {

            try
            {
                // Encode the args as bytes.
                byte[] encodedargs = null;
                // The response to the request
                String strResponse = null;

                // Create the request
                System.Net.WebRequest myRequest = null;
               myRequest = System.Net.WebRequest.Create(_httpsURL);
              myRequest.Method = "POST";
                // ContentLength is set from the UTF-8 byte count, not from the string length, so
                // multi-byte characters are counted correctly.
                encodedargs = (new System.Text.UTF8Encoding()).GetBytes(xmlRequest);
                myRequest.ContentType = "application/x-www-form-urlencoded";
                myRequest.ContentLength = encodedargs.Length;


                // Send the request.
                using (Stream dataStream = myRequest.GetRequestStream())
                {
                    dataStream.Write(encodedargs, 0, encodedargs.Length);
                    dataStream.Close();

                    // Get the response.
                    using (System.Net.WebResponse response = myRequest.GetResponse())
                    {
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            // Read the response.
                            using (var reader = new System.IO.StreamReader(responseStream))
                            {
                                strResponse = reader.ReadToEnd();
                            }
                        }
                    }
                }


                return strResponse;
            }
            catch (Exception ex)
            {
                Logger.error("cc xcharge " + ex.Message);
                throw new Exception("Communication Error");
            }

        }
       


    }

    /// <summary>
    /// Certificate policy installed by the XCharge constructor.
    /// </summary>
    internal class CertificateAcceptor : System.Net.ICertificatePolicy
    {
        public bool CheckValidationResult(System.Net.ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Net.WebRequest req, int problem)
        {
            // Accepts a certificate only when the reported problem code is zero.
            return problem == 0;
        }
    }
}
