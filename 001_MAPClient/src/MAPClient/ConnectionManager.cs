/*
 * Sends requests over HTTP for a single shared instance, either as a plain GET or as an upload of
 * XML data in blocks. getConnectionAndUpload picks the path. With data, every block except the
 * last is posted and must be answered with the exact body "chunk accepted". The request for the
 * last block is returned, and its response is read by handleResponseCode, which returns it only
 * when the status is OK. replaceXML percent-encodes a few characters for use in a URL.
 */
using System;
using System.Text;
using System.IO;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class ConnectionManager
    {

        private static ConnectionManager _manager;

        private ConnectionManager()
        {
        }

        /// <summary>
        /// The instance is created on the first call and shared after that.
        /// </summary>
        public static ConnectionManager getInstance()
        {
            if (_manager == null)
            {
                _manager = new ConnectionManager();
            }
            return _manager;
        }

        /*
         * put the dd file up to the server - control method
         */

        public System.Net.HttpWebResponse getConnectionAndUpload(string url, string dparams, string login, string password, XMLData xml)
        {
            System.Net.HttpWebRequest httpConn;

            // Without data, the parameters go on the query string of a GET request.
            if (xml == null)
            {
                httpConn = getConnectionForGet(url + "?" + dparams);
            }
            else
            {
                httpConn = connectAndSendDataChunks(url, dparams, login, password, xml);
            }
                
            // For uploads, this is where the last block's response is read and checked, since the
            // chunk loop does not read it.
            return handleResponseCode(httpConn, url, login, password, dparams, "POST");

        }

        public System.Net.HttpWebRequest getConnectionForGet(string urlplusparams)
        {
            System.Net.HttpWebRequest httpConn = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(urlplusparams);

            setupRequest(httpConn, "GET", "application/x-www-form-urlencoded");


            return httpConn;

        }

        private void addLogin(System.Net.HttpWebRequest httpConn, string login, string password)
        {
        }

        private void setupRequest(System.Net.HttpWebRequest httpConn, string method, string content_type)
        {
            httpConn.ContentType = content_type;
            httpConn.Method = method;


            // Every request from this class carries this fixed user-agent string.
            httpConn.UserAgent = "Profile/MIDP-2.0 Configuration/CLDC-1.0";
        }

        private System.Net.HttpWebRequest connectAndSendDataChunks(string url, string dparams, string login, string password, XMLData xmlchunks)
        {
            System.Net.HttpWebRequest httpConn = null;


            // Each block URL is the base URL, then "?", then the block's chunk info, then "&" and
            // the caller's parameters.
            url = url + "?";
            string urlbin;
            string dparamsbin = "&" + dparams;
            Stream os = null;
            // Loops while more than one block remains. Every accepted block is reported through
            // blockAccepted with the byte count sent, and a block that is not accepted aborts the
            // upload with HttpBlockException.
            while (xmlchunks.blockCount() > 1)
            {
                try
                {
                    urlbin = url + xmlchunks.getChunkInfo() + dparamsbin;

                    httpConn = getConnection(urlbin, login, password, "image/", "POST");

                    // Buffering lets the request stream be written before the response is
                    // requested.
                    httpConn.AllowWriteStreamBuffering = true;

                    os = httpConn.GetRequestStream();

                    int senttotal = xmlchunks.sendBlock(os);


                    // check response codes
                    System.Net.HttpWebResponse httpresp = handleResponseCode(httpConn, urlbin, login, password, dparamsbin, "POST");
                    if (didChunkSucceed(httpresp))
                    {
                        xmlchunks.blockAccepted(senttotal);
                    }
                    else
                    {
                        throw new HttpBlockException("Error in post block");
                    }
                }
                finally
                {

                    // The request stream is closed even when sending or the acceptance check
                    // throws.
                    if (os != null)
                    {
                        os.Close();
                    }
                }

            }


            // do last chunk without using offset
            urlbin = url + xmlchunks.getChunkInfo() + dparamsbin;

            try
            {
                httpConn = getConnection(urlbin, login, password, "image/", "POST");
                httpConn.AllowWriteStreamBuffering = true;
                os = httpConn.GetRequestStream();

                xmlchunks.sendBlock(os);


                // DO NOT check response codes ... not required at this moment
            }
            finally
            {

                if (os != null)
                {
                    os.Close();
                }
            }

            // This request has been sent but its response has not been read. The caller reads the
            // response.
            return httpConn;
        }

        /// <summary>
        /// Reads the whole response body, decodes it as UTF-8, and accepts only an exact match.
        /// </summary>
        private bool didChunkSucceed(System.Net.HttpWebResponse conn)
        {
            Stream hwrs = conn.GetResponseStream();
            byte[] data = DataUtils.readStreamWithProgress(hwrs);
            hwrs.Close();
            string json = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
            if (json == "chunk accepted")
            {
                return true;
            }
            return false;
        }

        /* 
         * construct a connection for the writestream to send the datachunk
         */
        private System.Net.HttpWebRequest getConnection(string url, string login,
                                            string password, string content_type, string method)
        {
            System.Net.HttpWebRequest httpConn = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);

            httpConn.Method = method;

            setupRequest(httpConn, method, content_type);

            addLogin(httpConn, login, password);

            return httpConn;
        }

        private System.Net.HttpWebResponse handleResponseCode(System.Net.HttpWebRequest httpConn, string url, string login, string password, string dparams, string method)
        {
            // Any status other than OK raises an exception carrying that status.
            System.Net.HttpWebResponse hwr = (System.Net.HttpWebResponse)httpConn.GetResponse();
            System.Net.HttpStatusCode status = (System.Net.HttpStatusCode)hwr.StatusCode;
            switch (status)
            {
                case System.Net.HttpStatusCode.OK:
                    return hwr;
                default:
                    throw new System.Exception("status=" + status);
            }
        }

        /*
         * handle conversion from strings to chars.
         * we do not apply a decode because Url should be in %nn format already.
         * uses a StringBuilder to contain the work.
         */

        public static string replaceXML(string str)
        {
            // A space, a line feed (10) and a carriage return (13) all become %20. The characters
            // <, > and " become %3C, %3E and %22, and everything else is copied unchanged, so "a
            // b<c" becomes "a%20b%3Cc".
            StringBuilder sb = new StringBuilder();
            char[] zbuf = str.ToCharArray();
            for (int i = 0; i < str.Length; i++)
            {
                char ch = zbuf[i];
                int iii = zbuf[i];

                // add NewLine console os 10, 13.
                if (ch == ' ' || iii == 10 || iii == 13)
                {
                    sb.Append("%20");
                }
                else if (ch == '<')
                {
                    sb.Append("%3C");
                }
                else if (ch == '>')
                {
                    sb.Append("%3E");
                }
                else if (ch == '\"')
                {
                    sb.Append("%22");
                }
                else
                {
                    sb.Append(ch);
                }

            }
            return sb.ToString();
        }
    }
}
