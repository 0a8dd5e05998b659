using System;
using System.IO;

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Program.Tests
{
    static class LogSetup
    {
        // The test host is not the program's exe: load the log4net.xml shipped beside the tests
        // when they load, before any test makes ErrorHandler look for its appender.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Configure()
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.xml")));
        }
    }
}
