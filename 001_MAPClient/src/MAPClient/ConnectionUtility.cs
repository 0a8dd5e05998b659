/*
 * Reports network coverage by checking whether the host's first resolved address is something
 * other than loopback.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace MAPClient
{
	public class ConnectionUtility
	{
		public static bool chkCoverage()
		{
			bool retValue = false;
			try
			{
				string strHostName = Dns.GetHostName();
				IPHostEntry ipEntry = Dns.GetHostEntry(strHostName);
				string strIPAdd = ipEntry.AddressList[0].ToString();

				if (strIPAdd == IPAddress.Parse("127.0.0.1").ToString())
					retValue = false;
				else 
					retValue = true;
				if(!retValue)
				{
					Logger.log("hostName: " + strHostName + " hostIPAdd: " + strIPAdd);
				}
			}
			catch(Exception ex)
			{
				// Any failure, such as a resolution error, is logged and reported as no coverage.
				Logger.log(ex.Message);
			}
			return retValue;
		}

		/// <summary>
		/// Logs when there is no coverage but returns true in every case.
		/// </summary>
		public static bool checkRadioDialog()
		{
			if(chkCoverage() == false)
			{
				Logger.log("hostIPAdd is not equle with 127.0.0.1");
			}
			return true;
		}
	}
}
