// Stand-in for the GPS Intermediate Driver (gpsapi.dll) sample's Gps and GpsPosition, and the
// client's IGPS / IGPSPosition wrapper. This device's receiver reads its fixes from a text file:
// the last line of gps-position.txt beside the program, "latitude,longitude[,heading,speed,dop]"
// in degrees, knots and dilution of precision, is the current fix, taken at the file's write time.
using System;
using System.Globalization;
using System.IO;

namespace GPSDLL
{
    public interface IGPSPosition
    {
        double dbLatitude { get; }
        double dbLongitude { get; }
        float Heading { get; }
        float Speed { get; }
        float PositionDilutionOfPrecision { get; }
        DateTime Time { get; }
        bool TimeValid { get; }
    }

    public interface IGPS
    {
        void Open();
        bool Opened { get; }
        IGPSPosition GetPositionInterface();
    }

    public class LocationChangedEventArgs : EventArgs
    {
    }

    public class DeviceStateChangedEventArgs : EventArgs
    {
    }

    // A position with no fix has latitude and longitude 0 and no other value.
    public class GpsPosition : IGPSPosition
    {
        private double latitude;
        private double longitude;
        private float heading = float.NaN;
        private float speed = float.NaN;
        private float dop = float.NaN;
        private DateTime time;
        private bool timeValid;

        public GpsPosition()
        {
        }

        internal GpsPosition(string line, DateTime time)
        {
            string[] v = line.Split(',');
            latitude = double.Parse(v[0], CultureInfo.InvariantCulture);
            longitude = double.Parse(v[1], CultureInfo.InvariantCulture);
            if (v.Length > 2) heading = float.Parse(v[2], CultureInfo.InvariantCulture);
            if (v.Length > 3) speed = float.Parse(v[3], CultureInfo.InvariantCulture);
            if (v.Length > 4) dop = float.Parse(v[4], CultureInfo.InvariantCulture);
            this.time = time;
            timeValid = true;
        }

        public double dbLatitude { get { return latitude; } }
        public double dbLongitude { get { return longitude; } }
        public float Heading { get { return heading; } }
        public float Speed { get { return speed; } }
        public float PositionDilutionOfPrecision { get { return dop; } }
        public DateTime Time { get { return time; } }
        public bool TimeValid { get { return timeValid; } }
    }

    public class Gps : IGPS
    {
        public static readonly string PositionFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gps-position.txt");

        private bool opened;

        public void Open()
        {
            opened = true;
        }

        public bool Opened
        {
            get { return opened; }
        }

        // The current fix, or null while there is none.
        public IGPSPosition GetPositionInterface()
        {
            if (!File.Exists(PositionFile)) {
                return null;
            }
            string[] lines = File.ReadAllLines(PositionFile);
            int last = Array.FindLastIndex(lines, l => l.Trim().Length > 0);
            if (last < 0) {
                return null;
            }
            return new GpsPosition(lines[last].Trim(), File.GetLastWriteTimeUtc(PositionFile));
        }
    }
}
