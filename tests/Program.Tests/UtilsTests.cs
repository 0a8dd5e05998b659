/*
 * Checks three utilities: how a license that failed activation decides which projects may be
 * opened, the round trip of `encrypt2`/`decrypt2`, and whether `ErrorHandler` writes a handled
 * exception to its log file.
 */
using System;
using System.IO;
using Bravinix.Utils;
using Xunit;

namespace Program.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void UnactivatedLicenseOpensExamplesAndOwnFreeProjectsOnly()
        {
            // A license built in memory from a key that does not validate: free, no e-mail.
            LicenseActivation lic = new LicenseActivation("not a key");
            Assert.Equal("The activation key was not validated", lic.Error);
            Assert.True(lic.isFreeLicense());
            Assert.Equal("free:", lic.getProjectLicenseString());

            string error = null;
            Assert.True(lic.checkOkToOpen("examples:someone", ref error));
            // This license's own "free:" string is refused as well; only the "examples:" project
            // opens.
            Assert.False(lic.checkOkToOpen(lic.getProjectLicenseString(), ref error));
            Assert.False(lic.checkOkToOpen("free:other@example.com", ref error));
            Assert.Contains("different free license", error);
            // A string without a colon is "Invalid license", and null is "project not licensed".
            Assert.False(lic.checkOkToOpen("nocolon", ref error));
            Assert.Equal("Invalid license", error);
            Assert.False(lic.checkOkToOpen(null, ref error));
            Assert.Equal("project not licensed", error);
        }

        [Fact]
        public void Encrypt2ReadsWhatItWritesAndRejectsOtherText()
        {
            string enc = AESEncryption.EncryptDecrypt.encrypt2("<?xml version=\"1.0\"?><a>é</a>");
            Assert.NotEqual("<?xml version=\"1.0\"?><a>é</a>", enc);
            Assert.Equal("<?xml version=\"1.0\"?><a>é</a>", AESEncryption.EncryptDecrypt.decrypt2(enc));
            // `decrypt2` returns empty text for input it did not produce.
            Assert.Equal("", AESEncryption.EncryptDecrypt.decrypt2("plain text"));
        }

        [Fact]
        public void ErrorHandlerWritesToItsLog()
        {
            // log4net.xml is loaded by LogSetup when the tests load.
            ErrorHandler.setParams("", false);
            string marker = "marker " + Guid.NewGuid();
            ErrorHandler.handleError(new Exception(marker));
            // `Shutdown` flushes and closes the log4net appenders, so the file holds the entry
            // before it is read.
            log4net.LogManager.Shutdown();
            string log = File.ReadAllText(Path.Combine(ErrorHandler.getLogPath(), "log.txt"));
            Assert.Contains(marker, log);
        }
    }
}
