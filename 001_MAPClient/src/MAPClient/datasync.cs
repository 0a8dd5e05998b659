/*
 * Decides whether menu entries are shown, reads response streams into memory, and runs the
 * per-rule data sync with the server. For each rule, processMainTable uploads pending records in
 * batches to /DataReceiver, downloads changes since the table's last sync from /DataSender, and
 * posts notification keys to /DataNotifier. synchCompleted must come after it, because it reads
 * the rule, table and results that call left in fields; it then raises alerts and queues the
 * new-records script. Every request goes through sendData, which adds device, user and find
 * parameters and retries after login prompts, and then through sendDataWithLogin, which retries
 * failed connections and handles the reply by content type.
 */
using System;
using System.Data;
using System.Net;
using System.Text;
using Bravinix.ProjectObjectModel;
using Bravinix.TalroVik;
using System.IO;
using System.Collections.Generic;


namespace MAPClient
{
    public class BravinixOptionRules
    {

        /// <summary>
        /// Bit set in shouldEnableDisplay's result when the entry should be shown; it is the only
        /// bit that method sets.
        /// </summary>
        public static int SHOULD_DISPLAY = 1;

        /// <summary>
        /// Without a script, every rule is checked in order and each matching rule overwrites the
        /// answer, so the last match wins and no match leaves the entry shown. For example, if rule
        /// A (visible=false) and then rule B (visible=true) both match, the answer is true and 1 is
        /// returned. With a script, the rules are ignored and the script's cancelled result
        /// decides.
        /// </summary>
        public static int shouldEnableDisplay(mapMenuRule[] menurules, TalroVik fss, ActionData action)
        {
            
            bool enableIt = true;
            if (fss == null)
            {
                if (menurules != null)
                    for (int i = 0; i < menurules.Length; i++)
                    {
                        mapMenuRule rule = menurules[i];
                        if (isConditionTrue(action.getRow(), action.getFields(), rule))
                        {
                            enableIt = rule.visible;
                        }
                    }
            }
            else
            {
                // enableIt is still true at this point, so the action starts uncancelled and only
                // the script's answer counts.
                action.setCancel(!enableIt);
                bool cancelled = fss.runScriptMenu(action);
                enableIt = !cancelled;
            }
            int ret = 0;
            if (enableIt)
            {
                ret |= SHOULD_DISPLAY;
            }


            return ret;

        }
        /// <summary>
        /// A screen field's value takes priority, and the row's data source is read only when no
        /// field value was found. Any failure reading the field is swallowed so the row can still
        /// supply the value. A null cell, or no value at all, compares as the empty string.
        /// </summary>
        public static bool evaluateRule(mapMenuCondition mapcondition, BravinixDataRow bravinixDataRow, ScreenFieldList fieldList)
        {
            mapOperators mapop = mapcondition.@operator;
            // The two fixed operators are settled without reading any value.
            if (mapop == mapOperators.always)
                return true;
            if (mapop == mapOperators.zNone)
                return false;
            String val = null;
            if (fieldList != null && mapcondition.field != null)
            {
                try
                {
                    val = fieldList.getBravinixField(mapcondition.field).getValue().ToString();
                }
                catch (Exception)
                {
                }
            }
            if (val == null && mapcondition.datasource != null && bravinixDataRow != null)
            {
                try
                {
                    Object obj = bravinixDataRow.getCellData(mapcondition.datasource);
                    if (obj != null)
                        val=obj.ToString();
                    else
                        val="";

                } catch(NullReferenceException) {
                    val="";
                }


            }
            if (val == null)
            {
                val = "";
            }

            return BravinixTrigger.evaluateRule(mapop, val, mapcondition.value);

        }
        /// <summary>
        /// Conditions are ORed, and the first true one ends the loop. A rule with a null or empty
        /// condition list never matches, so it cannot change the outcome in shouldEnableDisplay.
        /// </summary>
        public static bool isConditionTrue(BravinixDataRow sdr, ScreenFieldList fieldList, mapMenuRule rule)
        {
            if (rule.menuconditions == null)
                return false;
            
            foreach (mapMenuCondition cond in rule.menuconditions)
            {
                if (evaluateRule(cond, sdr, fieldList))
                    return true;
            }


            return false;
        }

    }

    class DataUtils
    {
        public static string MIME_TYPE_IMAGE = "image/";
        /// <summary>
        /// Reads the stream to its end into memory in chunks of up to 1024 bytes, moving the
        /// progress bar now and then.
        /// </summary>
        public static byte[] readStreamWithProgress(Stream is_)
        {
            MemoryStream sb = new MemoryStream();

            int updateCounter = 0;
            
            int progressCounter = 0;
            int BUFFSIZE = 1024;
            byte[] buff = new byte[BUFFSIZE];
                int numRead;

                do
                {
                    numRead = is_.Read(buff, 0, BUFFSIZE);
                    if (numRead > 0)
                    {
                        // The post-increment compares the old value, so the 12th chunk sees 11 and
                        // resets; the bar therefore moves once every 12 chunks.
                        if (updateCounter++ > 10)
                        {
                            updateCounter = 0;
                            // progressCounter runs 1 to 30 and then wraps to 0, so the bar value
                            // stays between 0 and 30.
                            if (++progressCounter > 30)
                                progressCounter = 0;

                            ProgressScreen.setValue(progressCounter);


                        }
                        sb.Write(buff, 0, numRead);
                    }

                } while (numRead > 0);


                return sb.ToArray();
        }
        /// <summary>
        /// Same loop without progress updates. A Read that returns 0 ends it, and the whole stream
        /// is held in memory before the array is returned.
        /// </summary>
        public static byte[] readStream(Stream is_)
        {
            MemoryStream sb = new MemoryStream();
            int BUFFSIZE = 1024;
            byte[] buff = new byte[BUFFSIZE];
            int numRead; 

            do
            {
                numRead = is_.Read(buff, 0, BUFFSIZE);
                if (numRead > 0)
                {
                    sb.Write(buff, 0, numRead);
                }

            } while (numRead > 0);


            return sb.ToArray();
        }
    }
    /// <summary>
    /// The fields set by processMainTable (rule, table, results, pending batches) are later read by
    /// synchCompleted and handleChunk, so they always describe the rule processed last on this
    /// instance.
    /// </summary>
    public class DataSync:XMLData.ChunkHandler
    {
        /// <summary>
        /// When true, synchCompleted skips sound, vibration and popups for received records.
        /// </summary>
        protected bool noAlerts;
        protected AppData appData;

        /// <summary>
        /// Sent as FIND. When set, the table's last-sync time is left alone, the table isn't added
        /// to the caller's update list, and uploaded records aren't deleted after sending.
        /// </summary>
        protected string findData;
        /// <summary>
        /// Built lazily in synchCompleted from the rule's new-record script, then reused on later
        /// calls on this instance.
        /// </summary>
        private TalroVik newRecordsTalroVik;
        protected SynchResults synchResult;
        protected SynchRule synchRule;
        protected BravinixDataTable dataTable;
        /// <summary>
        /// Re-read from the project at the start of each sendData, and replaced after a bad-login
        /// prompt so that later attempts in that call send the new password.
        /// </summary>
        private string encryptedPassword;
        private RecordsToSend[] rcs;
        /// <summary>
        /// Set only when no findData is given; sendData then sends it as FIND in its place.
        /// </summary>
        private string loginFind;
        /// <summary>
        /// Caller-owned lists, passed through to loadFromXml so the tables and rows changed by this
        /// sync are collected.
        /// </summary>
        private List<BravinixDataTable> tablesToUpdate;
        private List<BravinixDataRow> rowsToUpdate;
        /// <summary>
        /// Filled while loading and handed to Listeners.notifyChangesComplete in synchCompleted.
        /// </summary>
        protected List<NotifyObject> listenersNotified = new List<NotifyObject>();

        private bool alert_pushed;

        /// <summary>
        /// Captured before the upload and download, so the stored last-sync time is when this sync
        /// began.
        /// </summary>
        long currentSynchTime;

        /// <summary>
        /// Batch size passed to getRecordsForUpdate for each upload post.
        /// </summary>
        int MAXRECORDSPERPOST = 100;
        /// <summary>
        /// Number of connection passes in sendDataWithLogin before it gives up with
        /// HttpReaderException.
        /// </summary>
        private static int MAXTRIES = 3;

        /// <summary>
        /// Static, so it is set at most once per process, on the first sync that receives records
        /// without raising an alert. The message appears only if the app is in the background at
        /// that moment.
        /// </summary>
        private static Boolean powerUpBgStarted=false;

        private delegate void MyInvoker();

        /// <summary>
        /// Without a find string, a default from createFindString(null) is prepared, which sendData
        /// sends as FIND instead.
        /// </summary>
        public DataSync(AppData appData, String findData, bool noAlerts)
        {
            this.noAlerts = noAlerts;
            this.appData = appData;
            this.findData = findData;
            encryptedPassword = MapApp.project.getPassword();
            if (findData == null)
            {
                loginFind = BravinixDataTable.createFindString(null);
            }

        }


        /// <summary>
        /// Returns false when the caller should retry or stop: a write still needing retry, a
        /// failed read, or a sync error. rcs is kept across calls, so when a retry is needed the
        /// next call sends the same batches again instead of collecting new records.
        /// </summary>
        public virtual bool processMainTable(AppData appdata, BravinixDataTable tbl, SynchRule synchRule,List<BravinixDataTable> tablesToUpdateIn,List<BravinixDataRow> rowsToUpdateIn)
        {
            tablesToUpdate = tablesToUpdateIn;
            rowsToUpdate = rowsToUpdateIn;
            String tablename = synchRule.getTableName();
            String synchError = null;
            this.synchRule = synchRule;
            // Fresh results on each call; read fills them only when the server returned data.
            this.synchResult = new SynchResults();

            ProgressScreen.setString(tablename.ToLower()+ " ");
            dataTable = tbl;

            try
            {
                currentSynchTime = Utils.javaTimeNow();
                // Read-only tables never upload; only their download runs.
                if (!dataTable.getDescriptor().getReadOnly())
                {
                    // New batches are collected only when none are pending, with up to
                    // MAXRECORDSPERPOST records per post.
                    if (rcs == null)
                        rcs = synchRule.getRecordsForUpdate(appdata, true, MAXRECORDSPERPOST);
                    if (rcs != null && rcs.Length > 0)
                    {
                        write(rcs, synchRule);
                        if (RecordsToSend.getNeedsRetry(rcs))
                            return false;
                    }
                    rcs = null; //clear for next read
                }

                if (!read(synchRule, dataTable))
                    return false;

                // The caller's list collects each table once, however many rules touch it. A find
                // gets only the records that match it, so the table keeps the time of its last
                // full download.
                if (findData == null && !tablesToUpdate.Contains(tbl))
                {
                    tablesToUpdate.Add(tbl);
                }

                if (findData == null)
                    dataTable.setLastSynch(currentSynchTime); // set the time on the datatable, in case we crash before writing descriptor
                // Saved whether or not this was a find.
                dataTable.saveDataToFile(appdata);
                
                ProgressScreen.appendProgressChar("l");

            }
            catch (HttpReaderException e)
            {
                // Only HttpReaderException becomes an error result here; other exceptions, such as
                // UserMessageException, pass to the caller.
                Logger.log("processTable " + e.ToString());
                synchError = "Sync failed " + e.Message;
            }
            
            if (synchError != null)
            {
                ProgressScreen.setErrorString("Error synching data:" + tablename + " " + synchError);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Listeners are told of the changes first. Alerts follow only when records arrived, and
        /// the new-records script is queued whenever a result exists.
        /// </summary>
        public void synchCompleted()
        {
            Listeners.notifyChangesComplete(listenersNotified, dataTable);


            if (synchResult!=null && synchResult.getRecordsReceived() != null && synchResult.getRecordsReceived().Count > 0)
            {
                int tableType = synchRule.getTableType();
                
                // Only table types 4 and 5 raise alerts.
                Boolean alert = (tableType == 4 || tableType == 5);
                
                
                // Deleted records count toward the total, but the popup shows only the received
                // count: 3 received and 2 deleted give newrecords 5 and sz "3".
                int newrecords = synchResult.getRecordsReceived().Count+ (synchResult.getDeletedRecords() != null? synchResult.getDeletedRecords().Length : 0);


                if (alert && newrecords > 0 && !noAlerts)
                {
                    String sz = synchResult.getRecordsReceived().Count.ToString();
                    String appname = appData.getName();
                    appData.setNewRecords(newrecords);
                    
                    // Foreground and background each have their own sound, vibrate and popup
                    // settings on the rule.
                    if (MapApp.getApp().isForeground())
                        doAlerts(synchRule.getFG_AlertSound(), synchRule.getFG_Vibrate(), synchRule.getFG_Popup(), sz, appname, synchRule);
                    else
                        doAlerts(synchRule.getAlertSound(), synchRule.getVibrate(), synchRule.getPopup(), sz, appname, synchRule);

                } else
                {
                    if(!powerUpBgStarted)
                    {
                        powerUpBgStarted=true;
                        if (!MapApp.getApp().isForeground())
                        {
                            MapApp.getApp().MessageBoxShowThreaded(WhiteLabel.getAppName() + " Monitoring started");
                        }
                    }
                }

            }
            if (synchResult != null )
            {
                // The script object is created once per instance, and only when the rule has
                // script text.
                if (newRecordsTalroVik == null && synchRule.getNewRecordScript()!=null && synchRule.getNewRecordScript().script != null)
                {
                    newRecordsTalroVik=new TalroVik(synchRule.getNewRecordScript(),"newRecords");
                }
                if (newRecordsTalroVik != null)
                {
                    ActionData action = new ActionData(null, null, MapApp.getApp().getAppInstance(), null, null);
                    action.setRecsReceived(synchResult);
                    action.setDataTable(dataTable);
                    action.setRuleName(synchRule.getName());
                    // The script runs later on the app's UI queue, with this call's results, table
                    // and rule name captured in action.
                    MapApp.getApp().InvokeLater(new Action(delegate { newRecordsTalroVik.runNewRecordsScript(action); }));
                }

            }


        }


        /// <summary>
        /// Asks /DataSender for changes since the table's last sync time, adding the table's keys
        /// when the rule needs a key list. A failed request returns false and marks the rule fatal
        /// if the server said so. A reply that fails to load is rethrown as HttpReaderException,
        /// which processMainTable turns into an error result.
        /// </summary>
        private Boolean read(SynchRule synchRule, BravinixDataTable dataTable)
        {
            ProgressScreen.appendProgressChar("r");
            String server = MapApp.project.getServer();
            StringBuilder paramsb = new StringBuilder();
            paramsb.Append("TABLENAME=" + StringUtility.replaceForHTTPPost(synchRule.getTableName()));

            paramsb.Append("&RULE=" + StringUtility.replaceForHTTPPost(synchRule.getName()));

            paramsb.Append("&TIMESTAMP=");
            paramsb.Append(StringUtility.replaceForHTTPPost(dataTable.getLastSynch().ToString()));
            // Stays null for the download request, which carries only parameters.
            XMLData xmlToSend = null;
           
            if (synchRule.needsKeyList())
            {
                paramsb.Append("&PKS=");
                // Every primary key currently in the table is sent as one string.
                String pknames = RecordsToSend.getAllPKsToSendDataDeleter(dataTable.getAllPKs());
                paramsb.Append(StringUtility.replaceForHTTPPost(pknames));
            }

            HttpReturnData hrd = sendData(server + "/DataSender", xmlToSend, paramsb.ToString());
            if (hrd.error)
            {

                if (hrd.fatalerror)
                    synchRule.setFatalError(true);
                return false;
            } else
                ProgressScreen.appendProgressChar("p");




            // loadFromXml fills this with keys for the notification step below.
            StringBuilder notifyBuffer = new StringBuilder();
            try
            {
                ProgressScreen.appendProgressChar("l");

                if (hrd.xmlData != null && hrd.xmlData.Count > 0)
                {
                    SynchResults theseresults = dataTable.loadFromXml(
                                      appData,
                                        listenersNotified, hrd.xmlData, notifyBuffer, true, synchRule.getDeleteAll(), tablesToUpdate, rowsToUpdate);

                    // Results are copied into the existing synchResult rather than replacing it.
                    this.synchResult.setRecordsReceived(theseresults.getRecordsReceived());
                    this.synchResult.setDeletedRecords(theseresults.getDeletedRecords());
                    this.synchResult.setUpdatedRecords(theseresults.getUpdatedRecords());
                    this.synchResult.setNewRecords(theseresults.getNewRecords());
                    ProgressScreen.setResultsReceived(false);

                }
            }
            catch (Exception e)
            {

                Logger.log("error in document in read " + e.Message);
                throw new HttpReaderException("no document in sync " + e.Message);

            }

            //send notification
            if (synchRule.getDoNotify() || synchRule.getNotifyDelete())
            {

                // The notify post reuses the read's parameters and its reply is not checked, so a
                // failed notify does not fail the read.
                if (notifyBuffer.Length > 0)
                {
                    ProgressScreen.appendProgressChar("n");
                    xmlToSend = new XMLData();
                    xmlToSend.setXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><pks>" + notifyBuffer.ToString() + "</pks>");
                    sendData(server + "/DataNotifier", xmlToSend, paramsb.ToString());

                }
            }
            int tableType = synchRule.getTableType();


           


            return true;
        }





        /// <summary>
        /// With a popup and no alert already pushed for the rule, a non-zero repeatsecs starts a
        /// thread that repeats sound and vibration until the popup call returns. Without a popup,
        /// sound and vibration play once. With a popup while an alert is already pushed, nothing
        /// happens.
        /// </summary>
        private void doAlerts(bool playSound, bool vibrate, bool popUp, String sz, String appname, SynchRule rule)
        {
            if (popUp && !rule.getAlertPushed())
            {
                Alerter alerter = null;
                System.Threading.Thread alertThread=null;
                int repeatsecs = rule.getRepeatSecs();
                if (repeatsecs != 0)
                {
                    alerter = new Alerter(playSound, vibrate, rule, repeatsecs);
                    alertThread = new System.Threading.Thread(new System.Threading.ThreadStart(alerter.alerterThreadStart));
                    // Set before Start so the thread's loop condition is true on its first check.
                    rule.setAlertPushed(true);
                    alertThread.Start();
                
                }
                String popupstring = rule.getPopupString();
                if (String.IsNullOrEmpty(popupstring))
                {
                    BaseMainForm.getInstance().MessageBoxShowThreaded(sz + " records received for " + appname);
                }
                else
                {
                    // The marker is replaced by the count: "New :#: jobs" with sz "3" shows "New 3
                    // jobs".
                    if (popupstring.IndexOf(":#:") != -1)
                    {
                        popupstring = popupstring.Replace(":#:", sz);

                    }
                    BaseMainForm.getInstance().MessageBoxShowThreaded(popupstring);

                }
                // Clearing the flag ends the repeat loop at its next check. Abort below also cuts
                // its sleep short, and any exception from Abort is ignored.
                rule.setAlertPushed(false);
 
                if(alerter!=null)
                {
                    try
                    {
                        alertThread.Abort();
                    }
                    catch (Exception)
                    {
                    }

                }
                
            }
            else if (!popUp)
            {
                if (playSound)
                    BravinixAlert.alertSound();

                if (vibrate)
                    BravinixAlert.alertVibrate();
            }
        }

        /// <summary>
        /// Posts each batch that still holds XML to /DataReceiver and loads the server's reply into
        /// the table. After a full sync, it deletes the records returned in the reply as the rule's
        /// delete-after setting directs. A fatal error stops the remaining batches.
        /// </summary>
        private void write(RecordsToSend[] rcs, SynchRule synchRule)
        {
            Logger.monitor(" write");
            StringBuilder paramsb = new StringBuilder();
            paramsb.Append("TABLENAME=" + StringUtility.replaceForHTTPPost(synchRule.getTableName()));
            paramsb.Append("&RULE=" + StringUtility.replaceForHTTPPost(synchRule.getName()));
            String server = MapApp.project.getServer();

            // The table is looked up by the rule's table name, not taken from the dataTable field.
            BravinixDataTable dataTable = appData.getDataTable(synchRule.getTableName());
            paramsb.Append("&SESS=");
            for (int i = 0; i < rcs.Length ; i++)
            {
                
                XMLData thisxml = rcs[i].xmlData;
                if (thisxml != null && thisxml.xmlDataExists)
                {
                    // For session id 42 this gives TABLENAME=...&RULE=...&SESS=42.
                    String sesstr = paramsb.ToString() + rcs[i].getSessionId().ToString();
                    ProgressScreen.appendProgressChar("w");
                    HttpReturnData hrd = sendData(server + "/DataReceiver", thisxml, sesstr);
                    if (!hrd.error && hrd.xmlData != null && hrd.xmlData.xmlDataExists)
                    {
                        try
                        {

                            SynchResults results = dataTable.loadFromXml(appData,
                                                    listenersNotified, hrd.xmlData, true, tablesToUpdate, rowsToUpdate);
                            
                            // A later pass over the same array, when processMainTable retries,
                            // skips this batch, because the loop sends only batches that still
                            // have XML.
                            rcs[i].xmlData = null; // release memory
                            ProgressScreen.appendProgressChar("d");
                            if (findData == null) // this was a selecton of records
                                dataTable.deleteRecords(results.getRecordsReceived(), synchRule.getDeleteAfter());
                        }
                        catch (Exception e)
                        {
                            hrd.error = true;
                            hrd.errStr = "error in xml parse " + e.Message;
                        }
                        
                    } else
                        if (hrd.fatalerror)
                        {
                            synchRule.setFatalError(true);
                            return;
                        }
                }
            }


        }


        /// <summary>
        /// Adds PIN, app name, device type, version and time to the caller's parameters, then makes
        /// up to four attempts. Each attempt rebuilds USER, PASS, the logged-on user's columns and
        /// FIND, so a password entered at a bad-login prompt goes out on the next try. Returns the
        /// first non-error reply, otherwise the last one obtained.
        /// </summary>
        private HttpReturnData sendData(String server, XMLData xmlToSend, String paramstr)
        {

           
            
            StringBuilder paramsb = new StringBuilder();
            paramsb.Append(paramstr);
            if (paramsb.Length == 0)
                paramsb.Append("?");
            else
                paramsb.Append("&");


            paramsb.Append("PIN="); paramsb.Append(MapApp.project.getPIN());
            if (paramstr != null)
            {
                paramsb.Append("&");
                paramsb.Append(paramstr);
            }


            if (appData != null)
            {
                paramsb.Append("&APP="); paramsb.Append(StringUtility.replaceForHTTPPost(appData.getName()));
            }
            paramsb.Append("&DEV="); paramsb.Append(MapApp.getDeviceType());
            paramsb.Append("&VER="); paramsb.Append(MapApp.appVersion);
            paramsb.Append("&TIME="); paramsb.Append(Utils.javaTimeNow().ToString());




            // Re-read on every call, so a value set by the login prompt lasts only for the
            // remaining attempts of this call.
            encryptedPassword = MapApp.project.getPassword();

            HttpReturnData hrd = null;
            int loginAttempts = 0;


            // The post-increment runs the body with 0, 1, 2 and 3, which makes four attempts.
            while (loginAttempts++ < 4)
            {
                try
                {
                    String pstr = paramsb.ToString();
                    String user = MapApp.project.getUserName();
                    BravinixDataRow loggedonUser = MapApp.getApp().getLoggedOnUserDataRow();
                    if (user != null)
                    {
                        pstr += ("&USER=");
                        pstr += StringUtility.replaceForHTTPPost(user);
                    }
                    if (encryptedPassword != null)
                    {
                        pstr += ("&PASS=");
                        pstr += StringUtility.replaceForHTTPPost(encryptedPassword);
                    }
                    if (loggedonUser != null)
                    {
                        pstr += loggedonUser.getColumnsAsParameters();


                    }
                    // An explicit find wins over the login find; with neither, no FIND is sent.
                    if (findData != null)
                    {
                        pstr += ("&FIND=");
                        pstr += StringUtility.replaceForHTTPPost(findData);
                    }
                    else if (loginFind != null)
                    {
                        pstr += ("&FIND=");
                        pstr += StringUtility.replaceForHTTPPost(loginFind);
                    }

                    hrd = sendDataWithLogin(server, xmlToSend, pstr);
                    if (hrd != null && !hrd.error)
                        return hrd;
                }
                catch (UserUnauthorizedException e)
                {
                    // If the handler throws UserMessageException the loop ends; otherwise the next
                    // attempt runs.
                    handleUnauthorized(e);
                }
            }



            return hrd;
        }

        /// <summary>
        /// Makes up to MAXTRIES connection passes, and only exceptions cause another pass; every
        /// reply with a status returns or leaves the loop on the first pass. XML replies are
        /// decoded as UTF-8, image-type replies go through XMLData.receive, and plain-text replies
        /// carry server errors or commands.
        /// </summary>
        public HttpReturnData sendDataWithLogin(String server, XMLData xmlToSend, String paramstr)
        {

            HttpWebResponse conn = null;
            HttpReturnData hrd = new HttpReturnData();
            int pass = 0;
            // Starts as an error, so a non-OK status, which returns at once, reports failure.
            hrd.error = true;
            while(true)
            {
                Stream stream = null;
                try
                {
                    pass++;
                    conn = ConnectionManager.getInstance().getConnectionAndUpload(server, paramstr,
                        MapApp.project.httpuser,
                        MapApp.project.httppassword,
                        xmlToSend);
                    ProgressScreen.appendProgressChar("+");

                    String contentType = conn.GetResponseHeader("Content-Type");
                    HttpStatusCode code = (conn).StatusCode;
                    if (code == HttpStatusCode.OK)
                    {

                        // Content-Type is matched by substring, so "text/xml; charset=utf-8" also
                        // counts.
                        if (contentType.IndexOf("text/xml") != -1)
                        {
                            stream = conn.GetResponseStream();
                            byte[] b = DataUtils.readStreamWithProgress(stream);
                            stream.Close();
                            XMLData xd=new XMLData();
                            xd.setXml(Encoding.UTF8.GetString(b, 0, b.Length));
                            hrd.xmlData=xd;
                            hrd.setType(HttpReturnData.XMLTYPE);
                            hrd.error = false;
                        }
                        else
                            if (contentType.IndexOf("text/plain") != -1)
                            {
                                stream = conn.GetResponseStream();
                                byte[] b = DataUtils.readStreamWithProgress(stream);
                                stream.Close();
                                hrd.error = true;
                                String str=Encoding.UTF8.GetString(b,0,b.Length);
                                // A reply starting with '*' is fatal: "*LOCKOUT" is fatal, while
                                // "bad row" is not.
                                hrd.fatalerror = str.Length > 0 && str[0] == '*';
                                hrd.addError(str);
                                // Leaves the loop so the code after it throws
                                // UserUnauthorizedException for sendData to handle.
                                if (hrd.errStr.StartsWith("*unauthorized"))
                                {
                                    break;
                                }
                                else if (hrd.errStr.StartsWith("message:"))
                                {
                                    // Substring(8) strips the 8-character "message:" prefix, so
                                    // "message:Try later" becomes "Try later".
                                    throw new UserMessageException(hrd.errStr.Substring(8));
                                }

                                ProgressScreen.setErrorString(str);
                                // A fatal reply leaves the loop and is returned as an error, after
                                // acting on the two commands checked here.
                                if (hrd.fatalerror)
                                {
                                    String str2 = hrd.errStr;
                                    if (str2.Equals("*WIPE"))
                                    {

                                        MapApp.project.deleteAllAppData();

                                    } else if (str2.Equals("*LOCKOUT"))
                                    {
                                        MapApp.project.passwordLockout = true;
                                    }
                                    break;
                                }

                            }
                            else
                                if (contentType.IndexOf(DataUtils.MIME_TYPE_IMAGE) != -1)
                                {
                                    XMLData xs= new XMLData();
                                    stream = conn.GetResponseStream();
                                    XMLData.ChunkHandler chunkHandler =null;
                                    // Passes this object as the chunk handler only for oversized
                                    // tables; otherwise null is passed.
                                    if(this.dataTable !=null && this.dataTable.isOverSizedTable())
                                    {
                                        chunkHandler=this;
                                    }
                                    xs.receive(stream, chunkHandler);
                                    stream.Close();
                                    hrd.xmlData=xs;
                                    hrd.error = false;

                                }
                                else
                                {
                                    // Any other content type is treated as fatal and is not
                                    // retried.
                                    hrd.fatalerror = true;
                                    hrd.error = true;
                                    hrd.addError("unexpected content type");
                                    break;

                                }

                        

                        // Version headers are checked on every OK reply that gets this far,
                        // including non-fatal plain-text errors.
                        String pver=((WebHeaderCollection)conn.Headers)["projver"];
                        if(pver!=null)
                        {
                             try
                            {
                                if(!pver.Equals(MapApp.project.getVersion()))
                                {
                                    MapApp.project.setNeedsUpdatedProject(true);
                                }
                                
                            } catch (Exception){
                                //ignored safely
                                Logger.error("exception parsing proj ver");
                            }
                        }

                        String mdsver=((WebHeaderCollection)conn.Headers)["mds_ver"];
                        // A header that reports a debug version never triggers the runtime update
                        // message.
                        if(mdsver!=null && !mdsver.Contains("debug version") && mdsver!=MapApp.appVersion)
                        {
                            MapApp.project.setNeedsUpdatedRuntime("Runtime version " + mdsver +
                                    " is available, " + MapApp.appVersion);
                        }

                        
                        String sd = ((WebHeaderCollection)conn.Headers)["scriptdebug"];
                        if (sd != null && sd=="true")
                        {
                            hrd.setScriptDebug(true);
                        }
                        return hrd;
                        
                       


                    }
                    else
                    {
                        return hrd;
                    }


                }
                catch (System.IO.IOException e)
                {

                    // Connection errors are logged, and the loop tries again until MAXTRIES is
                    // reached.
                    hrd.addError("Senddata: Could not connect to : " + server + ". Msg is : " + e.Message);
                    Logger.log("datasync:run2:" + hrd.lastError);


                }
                catch (CrcException e)
                {
                    hrd.addError("Senddata: CrcException " + server + "\n Msg is: " + e.Message + " " + e.GetType().Name);
                    Logger.log("datasync:run2:" + hrd.lastError);
                }
                catch (HttpBlockException e)
                {
                    hrd.addError("Sync Block Upload Error: " + server + "\n Msg is: " + e.Message + " " + e.GetType().Name);
                    Logger.log("datasync:run2:" + hrd.lastError);
                }
                catch (UserMessageException)
                {
                    // User messages skip the retries and go straight to the caller.
                    throw;
                }
                catch (Exception e)
                {
                    hrd.addError("Sync Error: " + server + "\n Msg is: " + e.Message + " " + e.GetType().Name);
                    Logger.log("datasync:run2:" + hrd.lastError);
                }
                finally
                {
                    // The connection and stream are closed after every pass, including returns and
                    // throws; failures to close are ignored.
                    try
                    {
                        if (conn != null)
                            conn.Close();

                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        if (stream != null)
                            stream.Close();

                    }
                    catch (Exception)
                    {
                    }



                }

                
                // Three IOExceptions give passes 1, 2 and 3. After the third, the error is shown,
                // progress is completed, and HttpReaderException ends the request.
                if (pass >= MAXTRIES)
                {
                    ProgressScreen.setErrorString(hrd.lastError);

                    ProgressScreen.setAllComplete();
            
                    throw new HttpReaderException(hrd.errStr);
                }
                ProgressScreen.appendProgressChar("E");

            }


            // Reached only through a break: an unauthorized reply becomes
            // UserUnauthorizedException, and any other reply is returned as it is.
            if (hrd.errStr.StartsWith("*unauthorized"))
            {
                UserUnauthorizedException x = new UserUnauthorizedException(hrd.errStr);
                ProgressScreen.setErrorString(x.Message);
                throw x;
            }

            if (hrd.errStr.StartsWith("message:"))
            {
                throw new UserMessageException(hrd.errStr.Substring(8));
            }

            return hrd;
        }



        /// <summary>
        /// When in the foreground, the prompt runs on the UI thread and InvokeLater waits for it, so
        /// its error text is thrown here as in the background.
        /// </summary>
        private void handleUnauthorized(UserUnauthorizedException e)
        {
            StringBuilder error = new StringBuilder();
            if (MapApp.getApp().isForeground())
            {
                BaseMainForm.getInstance().InvokeLater(new Action(delegate { handleUnauthorizedMainThread(error,e); }));
            }
            else
            {
                handleUnauthorizedMainThread(error,e);

            }
            // Any error text ends sendData's loop as a UserMessageException. An empty buffer, as
            // after a new password is entered, lets the next attempt run.
            if (error.Length != 0)
                throw new UserMessageException(error.ToString());
        }
        
        /// <summary>
        /// Turns the rejection reason into a message. A bad login instead asks for the password
        /// again and keeps it for the next attempt.
        /// </summary>
        private void handleUnauthorizedMainThread(StringBuilder error, UserUnauthorizedException e)
        {
            // Counts each failure.
            MapApp.project.loginTries++;
            try
            {
                if (e.isUnknownPIN())
                    error.Append("Logon failed, unknown PIN");
                else if (e.isUnknownUser())
                    error.Append("Logon failed, unknown username");
                else if (e.isBadLogin())
                {

                    PasswordPopupScreen pps = new PasswordPopupScreen(MapApp.getApp(), false, true, false, null);

                    pps.ShowDialog();

                    // Cancelling leaves error text, which stops further attempts.
                    if (pps.cancelled)
                    {
                        error.Append( "Operation cancelled");
                        return;
                    }
                    encryptedPassword = pps.getEncryptedPassword();

                }
                else if (e.isNoUserName())
                {
                    error.Append("Please reload the project");
                }
                else if (e.isUserPendingAuth())
                {
                    error.Append("You have not yet been authorized to connect to this system");
                }
                else
                    error.Append(e.Message);

            }
            catch (Exception e2)
            {
                // Failures here are only logged and leave error empty, so sendData tries again.
                Logger.error("error in user unauth ",e2);
            }
        }
        /// <summary>
        /// Same settings but none of the per-sync state: no pending batches, cached script, rule,
        /// table or results.
        /// </summary>
        public DataSync copy()
        {
            return new DataSync(appData, findData, noAlerts);
        }

        /// <summary>
        /// Each chunk is unzipped to XML and loaded into the current table. Delete-all applies only
        /// to chunk 1, so later chunks load without it. synchResult is replaced each time and ends
        /// up holding only the last chunk's results.
        /// </summary>
        public void handleChunk(byte[] blob, int chunkNum, int totalChunks)
        {
            ProgressScreen.setString(dataTable.getTableName() + " " + chunkNum + " " + totalChunks);
            XMLData xd = new XMLData();
            xd.setXMLFromZip(blob);

            // Chunks with missing or empty XML are skipped.
            if(xd!=null && xd.getXml()!=null && xd.getXml()!="")

            synchResult = dataTable.loadFromXml(appData,
                                        listenersNotified, xd, null, true, synchRule.getDeleteAll() && chunkNum==1, tablesToUpdate, rowsToUpdate);
        }

        /// <summary>
        /// Runs on its own thread and stops when the rule's alert-pushed flag is cleared or when
        /// its sleep throws.
        /// </summary>
        private class Alerter
        {
            bool playSound;
            bool vibrate;
            bool popUp;
            SynchRule rule;
            int repeatsecs;
            public Alerter(bool playSound,bool vibrate,SynchRule rule,int repeatsecs)
            {
                this.playSound=playSound;
                this.vibrate=vibrate;
                this.rule=rule;
                this.repeatsecs=repeatsecs;
            }
            public void alerterThreadStart()
            {

                while (rule.getAlertPushed())
                {
                    if (playSound)
                        BravinixAlert.alertSound();

                    if (vibrate)
                        BravinixAlert.alertVibrate();

                    try {
                        // repeatsecs is in seconds, so 5 gives a 5000 ms pause between repeats.
                        System.Threading.Thread.Sleep(repeatsecs * 1000);

                    } catch (Exception)
                    {
                        // An interrupted or aborted sleep stops the vibration and ends the loop.
                        BravinixAlert.stopVibrate();
                        break;
                    }


                }

            }


        }


    }

}
