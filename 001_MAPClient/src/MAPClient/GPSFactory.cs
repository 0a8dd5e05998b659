/*
 * Picks the GPS reader for the device: when the OEM string matches one manufacturer, a reader
 * loaded by reflection from a device-specific assembly and cached; otherwise a new Gps on each
 * call.
 */
using System;
using GPSDLL;
using System.Reflection;

namespace MAPClient
{
	public class GPSFactory
	{
		private static IGPS mentorRangerGPS;

		public static IGPS createGPSReader() 
		{
			String oemInfo = DeviceInfo.GetOemInfo();
			if (oemInfo.Contains("Mentor Engineering, Inc."))
			{
				if (mentorRangerGPS == null)
				{
					Assembly assembly = Assembly.Load("MentorRangerSpecific");
					mentorRangerGPS = (IGPS) (assembly.CreateInstance("MAPClient.MentorRanagerSpecific.MentorRangerGPS"));
				}
				return mentorRangerGPS;
			}
			else
			{
				return new Gps();
			}
		}

	}
}
