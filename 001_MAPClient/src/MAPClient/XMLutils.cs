/*
 * Wraps XmlSerializer to write any serializable T as XML text or to a stream, and to rebuild T
 * from a stream, a string or a file path, creating a fresh serializer per call.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	public class XmlUtils
	{
		public static string getXMLToSend<T>(T data)
		{
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // StringWriter reports UTF-16, so the XML declaration in the returned text says
            // utf-16.
            StringWriter myWriter = new StringWriter();
            serializer.Serialize(myWriter, data);
            return myWriter.GetStringBuilder().ToString();
		}
        
        public static void writeXML<T>(T data, Stream outStream)
		{
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // The stream is left open after writing.
            serializer.Serialize(outStream, data);
		}
        
		public static T loadFromXMLStream<T>(Stream strm)
		{
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				T result = (T) serializer.Deserialize(strm);
				return result;
			}
			finally
			{
				// Closes the caller's stream whether or not deserialization succeeds.
				strm.Close();
			}
		}

		public static T loadFromXML<T>(string data)
		{
			TextReader reader = new StringReader(data);
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			T result = (T) serializer.Deserialize(reader);
			return result;

		}

		public static T loadFromXmlFile<T>(string xmlDataFileName)
		{
				FileStream stream = null;
		
				try
				{
					// FileMode.Open throws if the file is missing, leaving stream null, hence the
					// check below.
					stream = new FileStream( xmlDataFileName, FileMode.Open );
					XmlSerializer serializer = new XmlSerializer(typeof(T));
					T result = (T) serializer.Deserialize(stream);
					return result;
				}
				finally
				{
					if( stream != null )
						stream.Close();
				}
		}
	}
}
