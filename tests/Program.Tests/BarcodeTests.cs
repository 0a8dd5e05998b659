/*
 * Checks that the barcode reader factory chooses its reader from the CE_OEMINFO environment
 * variable. A scan written to the reader's scan file must reach the handler given to initialize,
 * and an unrecognised platform value must give no reader.
 */
using System;
using System.IO;
using System.Threading;
using MAPClient;
using MAPClient.BarcodeInterface;
using Xunit;

namespace Program.Tests
{
    public class BarcodeTests
    {
        [Fact]
        public void FactoryPicksTheDevicesReaderAndAScanReachesTheHandler()
        {
            // Clearing CE_OEMINFO makes the factory choose the reader type asserted below.
            Environment.SetEnvironmentVariable("CE_OEMINFO", null);
            IBarcodeReader reader = BarcodeReaderFactory.createBarcodeReader();
            Assert.IsType<MotorolaBarcodeReader>(reader);

            string scanned = null;
            ManualResetEvent got = new ManualResetEvent(false);
            // The line is written before initialize, so the scan is already waiting when the
            // reader starts.
            File.WriteAllText(MotorolaBarcodeReader.ScanFile, "4006381333931\n");
            reader.initialize(data => { scanned = data.Value; got.Set(); });
            // The scan reaches the handler on this thread, as its messages are handled.
            for (int i = 0; i < 50 && !got.WaitOne(100); i++)
                System.Windows.Forms.Application.DoEvents();
            reader.terminate();
            Assert.Equal("4006381333931", scanned);
        }

        [Fact]
        public void UnknownPlatformHasNoReader()
        {
            Environment.SetEnvironmentVariable("CE_OEMINFO", "HTC Touch");
            try {
                Assert.Null(BarcodeReaderFactory.createBarcodeReader());
            } finally {
                Environment.SetEnvironmentVariable("CE_OEMINFO", null);
            }
        }
    }
}
