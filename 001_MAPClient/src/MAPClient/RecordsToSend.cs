/*
 * Holds the XML payload and primary keys of one batch of records for a session, with static
 * helpers to detect pending batches and to build the XML that acknowledges received keys.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class RecordsToSend
    {
        public XMLData xmlData;
        public String[] pks;

        private int sessionId;
        public RecordsToSend(int sessionId)
        {
            this.sessionId = sessionId;
        }

        public int getSessionId()
        {
            return sessionId;
        }

        /// <summary>
        /// A non-null xmlData marks a batch as still pending. An empty array returns false.
        /// </summary>
        public static bool getNeedsRetry(RecordsToSend[] records)
	    {
		    for (int i=0; i<records.Length; ++i)
		    {
			    if (records[i].xmlData != null)
			    {
				    return true;
			    }
		    }
		    return false;
	    }

        /// <summary>
        /// For example, keys {"a","b"} produce &lt;pks&gt;&lt;received&gt;&lt;pk
        /// value="a"/&gt;&lt;pk value="b"/&gt;&lt;/received&gt;&lt;/pks&gt; after the XML
        /// declaration. An empty array returns null.
        /// </summary>
        public static String getAllPKsToSendDataDeleter(String[] pks)
	    {
		    StringBuilder res = new StringBuilder(); 
		    foreach (String pk in pks)
		    {
			    res.Append("<pk value=\"").Append(pk).Append("\"/>");
		    }
		    if (res.Length>0)
		    {
			    return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><pks><received>" + res.ToString() + "</received></pks>";
		    }
		    else
		    {
			    return null;
		    }
	    }
    }
}
