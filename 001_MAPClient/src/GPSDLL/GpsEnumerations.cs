/*
 * Declares the GPS fix enums (quality, selection and type) and delegate types for location and
 * device-state changes. It also declares two plain time structs: SystemTime as eight 16-bit
 * fields, and FileTime as low and high 32-bit halves. GpsServiceState lies outside the namespace
 * and uses -1 for Unknown.
 */
using System;

namespace GPSDLL
{
    internal enum FixQuality
    {
        Unknown = 0,
        Gps = 1,
        DGps = 2
    }

    internal enum FixSelection
    {
        Unknown = 0,
        Auto = 1,
        Manual = 2,
    }

    internal enum FixType
    {
        Unknown = 0,
        XyD = 1,
        XyzD = 2
    }

    public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs args);

    internal struct SystemTime
    {
        internal Int16 year;
        internal Int16 month;
        internal Int16 dayOfWeek;
        internal Int16 day;
        internal Int16 hour;
        internal Int16 minute;
        internal Int16 second;
        internal Int16 millisecond;
    }

    internal struct FileTime
    {
        private int dwLowDateTime;
        private int dwHighDateTime;
    }

    public delegate void DeviceStateChangedEventHandler(object sender, DeviceStateChangedEventArgs args);


}

public enum GpsServiceState
{
    Off = 0,
    On = 1,
    StartingUp = 2,
    ShuttingDown = 3,
    Unloading = 4,
    Uninitialized = 5,
    Unknown = -1
}
