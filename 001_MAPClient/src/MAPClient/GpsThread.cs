using System; 
using GPSDLL; 
using System.Threading; 
using Bravinix.ProjectObjectModel; 

namespace MAPClient 
{ 
	/// <summary>
	/// Process-wide singleton that owns the GPS reader and the polling thread. It writes readings
	/// into a waiting text field and the project's GPS table.
	/// </summary>
	public class GpsThread 
	{ 
		private static int MAXTIMEOUT = 30; 
		private static int retryInterval = 1; 
		private int readinterval; 
		private double GPSLat; 
		private double GPSLong; 
		private TextBoxField field; 
		private IGPS gps; 
		private IGPSPosition lastLocation; 
		private static GpsThread theInstance = null; 
		private Thread gpsThread; 
		private int updatePeriodSecs; 
		private bool runningThread; 
		private bool m_isAlive; 
		/** Gets the instance of the GpsThread */ 
		public static GpsThread getInstance() 
		{ 
			// Created on first use. stopThread clears the instance, so the next call builds a new
			// one and takes or opens a reader again.
			if (theInstance == null) 
			{ 
				theInstance = new GpsThread(); 
			} 
			return theInstance; 
		} 

		// stop gps 
		public static void stopGPS() 
		{ 
			if (theInstance != null) 
			{ 
				theInstance.stopThread(); 
			} 
		} 
		/** Private constructor */ 
		private GpsThread() 
		{ 
			try 
			{ 
				if (MapApp.globalGPS == null) 
				{ 
					// A reader is opened here only when no shared one exists. If creating or
					// opening it throws, the error is only logged and gps may stay null or closed.
					gps = GPSFactory.createGPSReader(); 
					gps.Open(); 
				} 
				else 
				{ 
					gps = MapApp.globalGPS; 
				} 
			} 
			catch (Exception ex) 
			{ 
				Logger.log("start gps " + ex.Message); 
			} 
			gpsThread = new Thread(new ThreadStart(run)); 
		} 
		private bool isAlive() 
		{ 
			return m_isAlive; 
		} 
		public bool isRunning() 
		{ 
			return runningThread; 
		} 
		private void start() 
		{ 
			gpsThread = new Thread(new ThreadStart(run)); 
			runningThread = true; 
			gpsThread.Start(); 
		} 
		public void startGPS() 
		{ 
			runningThread = true; 
			if (MapApp.project.getMapProject().gpsmode == 0) 
			{ 
				MapApp.gpsActive = true; 
			} 
			if (!theInstance.isAlive()) 
			{ 
				theInstance.start(); 
				MapApp.project.setGpsRunning(true); 
			} 
		} 
		/** Stops the thread */ 
		public void stopThread() 
		{ 
			runningThread = false; 
			try 
			{ 
				if (theInstance != null) 
				{ 
					theInstance.interrupt(); 
				} 
			} 
			catch (Exception e) 
			{ 
				Logger.error("Error in gps thread.", e); 
			} 
			finally 
			{ 
				// Runs even if Abort throws, so the singleton and the project's running flag are
				// always cleared.
				theInstance = null; 
				MapApp.project.setGpsRunning(false); 
			} 
		} 
		private void interrupt() 
		{ 
			if (gpsThread != null) 
			{ 
				gpsThread.Abort(); 
			} 
		} 
		/** Gets the UpdateField */ 
		public TextBoxField UpdateField 
		{ 
			get 
			{ 
				return field; 
			} 
			set 
			{ 
				field = value; 
				// Shows the wait prompt when there is no fix, the fix time is invalid, or the fix
				// is older than 300000 ms (5 minutes).
				if (lastLocation == null || !lastLocation.TimeValid || Utils.DateTimeTojavaTicks(lastLocation.Time) + 300000L < Utils.javaTimeNow()) 
				{ 
					// ask to wait 
					BaseMainForm.AskWait askWait = new BaseMainForm.AskWait(); 
					// updateField writes the placeholder and clears field. It then signals
					// askWait, which lets InvokeAndWait return.
					Action action = new Action(new Action.ParameterizedActionDelegate(updateField), new object[] { "0.0,0.0", "Last Location is null. Please wait for new location.", askWait }); 
					MapApp.getApp().InvokeAndWait(action, askWait); 
				} 
			} 
		} 
		/** Runs the thread */ 
		private void run() 
		{ 
			try 
			{ 
				m_isAlive = true; 
				long tstart = 0; 
				while (runningThread) 
				{ 
					// The interval is re-read on each pass, so a changed project setting applies
					// from the next cycle.
					readinterval = MapApp.project.getMapProject().gpsreadinterval; 
					tstart = Utils.javaTimeNow();

					IGPSPosition loc = new GpsPosition(); 
					if (MapApp.gpsActive) 
					{ 
						IGPSPosition res; 
						string gpsresult; 
						res = null; 
						gpsresult = "Location not available"; 

						if (gps.Opened) 
						{ 
							// this function always returns success even if the device is not opened, 
							// so need to be sure its opened (done above) 
							res = gps.GetPositionInterface(); 
							if (res != null) 
							{ 
								// A null result leaves loc as an empty GpsPosition, and
								// lastLocation keeps the previous fix.
								loc = res; 
								lastLocation = loc; 
							} 

							if (field != null) 
							{ 
								updateGpsField(loc, gpsresult); 
							} 
							if (MapApp.project.getGPSTable() != null) 
							{ 
								updateGpsTable(loc, MapApp.project.getGPSTable()); 
							} 
						} 
						else 
						{ 
							updateGpsField(loc, "Failed to find GPS provider"); 
							// This ends the thread. The finally block clears m_isAlive, so
							// startGPS can start a new thread later.
							return; 
						} 

					} 
					else 
					{ 
						if (field != null) 
						{ 
							updateGpsField(loc, "GPS not activated"); 
						} 
					} 
					if (!runningThread) 
					{ 
						break; 
					} 
					long tdiff = Utils.javaTimeNow() - tstart; 
					// Sleeps for the rest of the interval. Example: 5 s interval, pass took 1200
					// ms, so tnext = 3800 ms. A pass longer than the interval gives tnext <= 0 and
					// no sleep.
					int tnext = (int) (tdiff - (readinterval * 1000)) * (-1); 
					if (tnext > 0) 
					{ 
						Thread.Sleep(tnext); 
					} 
				} 
			} 
			catch (Exception e) 
			{ 
				Logger.log("gps run " + e.Message); 
			} 
			finally 
			{ 
				m_isAlive = false; 
			} 
		} 

		private void updateGpsField(IGPSPosition loc, string gpsresult) 
		{ 
			if (loc != null && field != null) 
			{ 
				String locStr = getPositionString(loc); 
				String gpsMsg = gpsresult; 

				BaseMainForm.AskWait askWait = new BaseMainForm.AskWait(); 
				Action action = new Action(new Action.ParameterizedActionDelegate(updateField), new object[] { locStr, gpsMsg, askWait }); 
				MapApp.getApp().InvokeAndWait(action, askWait); 
				// gpsmode 0 is one-shot: the loop stops after the first reading is delivered to a
				// field.
				if (MapApp.project.getMapProject().gpsmode == 0) 
				{ 
					MapApp.gpsActive = false; 
					runningThread = false; 
				} 
			} 
		} 

		/** 
		 * Gets the String representation of the GPS position. 
		 * 
		 * @param position the position to convert 
		 * @return String representation 
		 */ 
		private String getPositionString(IGPSPosition position) 
		{ 
			double lat = position.dbLatitude; 

			// Six decimals, e.g. "12.345678,-98.765432", always with a decimal point so that the
			// comma only separates the two values.
			return lat.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "," + position.dbLongitude.ToString("F6", System.Globalization.CultureInfo.InvariantCulture); 
		} 

		/** 
		 * Update the UpdateField. NOTE: MUST be called through the event queue, 
		 * not on a separate thread. 
		 * 
		 * @param items array of items originally stored in the Action. 
		 */ 
		private void updateField(object[] items) 
		{ 
			if (items.Length >= 2 && items[0] is String && items[1] is String) 
			{ 
				field.setGpsValue((String)items[0], (String)items[1]); 
				// One value per UpdateField assignment. Later readings go only to the table until
				// a field is set again.
				field = null; 
			} 
			// Signalled even when the text items are missing, so the waiting worker is always
			// released.
			if (items.Length == 3 && items[2] is BaseMainForm.AskWait) 
			{ 
				((BaseMainForm.AskWait)items[2])._event.Set(); 
			} 
		} 
		/** 
		 * Update the gps TableControl. 
		 * 
		 * @param loc the GPS location info. 
		 */ 
		private void updateGpsTable(IGPSPosition loc, BravinixDataTable gpsTable) 
		{ 
			try 
			{ 
				String tableName = gpsTable.getTableName(); 
				String pk = gpsTable.findNextID(); 
				BravinixDataRow row = gpsTable.makeNewDataRow(null, pk, null); 
				// The row is added before its cells are filled. Listeners are notified only after
				// all cells are set.
				gpsTable.addRowWithPk(row, pk); 

				long now = Utils.javaTimeNow(); 
				// Uses the receiver's time when valid, else the device clock, both in Java-style
				// milliseconds.
				if (loc.TimeValid) 
				{ 
					now = Utils.DateTimeTojavaTicks(loc.Time); 
				} 
				 row.setCellData(tableName + ".GpsTime", now.ToString(), true); 
				 // NaN values are skipped, so those cells stay unset rather than holding "NaN".
				 if (!double.IsNaN(loc.dbLatitude)) 
				 { 
					 row.setCellData(tableName + ".Lat", loc.dbLatitude.ToString(), true); 
				 } 
				 if (!double.IsNaN(loc.dbLongitude)) 
				 { 
					 row.setCellData(tableName + ".Lng", loc.dbLongitude.ToString(), true); 
				 } 
				 if (!double.IsNaN(loc.PositionDilutionOfPrecision)) 
				 { 
					 row.setCellData(tableName + ".Accuracy", loc.PositionDilutionOfPrecision.ToString(), true); 
				 } 
				 if (!float.IsNaN(loc.Heading)) 
				 { 
					 row.setCellData(tableName + ".Course", loc.Heading.ToString(), true); 
				 } 
				 if (!float.IsNaN(loc.Speed)) 
				 { 
					 row.setCellData(tableName + ".Speed", loc.Speed.ToString(), true); 
				 } 
				Listeners.notifyTableChanged(gpsTable.getTableName(), row.getPKValue()); 
			} 
 catch (Exception ex) 
 { 
	 Logger.error("error updating gps table " + ex.Message); 
 } 
		} 

		/* 
		 * Parses a location string to get doubles. 
		 * 
		 * @param gpsLoc the location string (comma separated). 
		 * @return a double[] with the lat/lon locations. 
		 */ 
		public static double[] parseLocationStringDouble(String gpsLoc) 
		{ 
			String[] tokens = gpsLoc.Split(new char[]{','}); 
			double[] loc = { 0.0, 0.0 }; 
			// Anything other than exactly two tokens gives {0,0}. Each token that fails to parse
			// stays 0 on its own.
			if (tokens.Length == 2) 
			{ 
				try 
				{ 
					loc[0] = double.Parse(tokens[0], System.Globalization.CultureInfo.InvariantCulture); 
				} 
				catch (Exception) 
				{ 
				} 
				try 
				{ 
					loc[1] = double.Parse(tokens[1], System.Globalization.CultureInfo.InvariantCulture); 
				} 
				catch (Exception) 
				{ 
				} 
			} 
			return loc; 
		} 

		/* 
		 * Parses a location string to get ints. 
		 * 
		 * @param gpsLoc the location string (comma separated). 
		 * @return a int[] * 100,000 with the lat/lon locations. 
		 */ 
		public static int[] parseLocationStringInt(String gpsLoc) 
		{ 
			String[] tokens = gpsLoc.Split(new char[]{','}); 
			int[] loc = { 0, 0 }; 
			if (tokens.Length == 2) 
			{ 
				try 
				{ 
					// Scaled by 100000 and truncated, e.g. "45.123456" gives 4512345.
					loc[0] = (int)(double.Parse(tokens[0], System.Globalization.CultureInfo.InvariantCulture) * 100000); 
				} 
				catch (Exception) 
				{ 
				} 
				try 
				{ 
					loc[1] = (int)(double.Parse(tokens[1], System.Globalization.CultureInfo.InvariantCulture) * 100000); 
				} 
				catch (Exception) 
				{ 
				} 
			} 
			return loc; 
		} 

	}

} 
