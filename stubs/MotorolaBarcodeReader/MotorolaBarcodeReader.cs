// Stand-in for the vendor barcode reader (assembly MotorolaBarcodeReader, class
// MAPClient.MotorolaBarcodeReader) that BarcodeReaderFactory loads on a "MOTOROLA MC75".
// This device's scanner reads from a text file: each line written to barcode-scans.txt
// beside the program is one scan, handed to the handler while the reader is armed, on the
// thread that armed it (the UI thread), as the device's reader raises its reads.
using System;
using System.IO;
using System.Windows.Forms;
using MAPClient.BarcodeInterface;

namespace MAPClient
{
    public class MotorolaBarcodeReader : IBarcodeReader
    {
        public static readonly string ScanFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "barcode-scans.txt");

        private BarcodeDataHandler handler;
        private Timer timer;

        public void initialize(BarcodeDataHandler barcodeDataHandler)
        {
            handler = barcodeDataHandler;
            startRead();
        }

        public void terminate()
        {
            stopRead();
            handler = null;
        }

        public void startRead()
        {
            lock (this) {
                if (timer == null) {
                    timer = new Timer();
                    timer.Interval = 200;
                    timer.Tick += poll;
                    timer.Start();
                }
            }
        }

        public void stopRead()
        {
            lock (this) {
                if (timer != null) {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        public String scannerDialogMessage()
        {
            return "Scan a barcode (write it as a line to " + ScanFile + ")";
        }

        // Takes the first waiting line off the file and hands it on as one good scan.
        private void poll(object sender, EventArgs e)
        {
            string scan;
            lock (this) {
                if (timer == null || !File.Exists(ScanFile)) {
                    return;
                }
                string[] lines = File.ReadAllLines(ScanFile);
                int first = Array.FindIndex(lines, l => l.Trim().Length > 0);
                if (first < 0) {
                    return;
                }
                scan = lines[first].Trim();
                File.WriteAllLines(ScanFile, new ArraySegment<string>(lines, first + 1, lines.Length - first - 1));
            }
            BarcodeDataHandler h = handler;
            if (h != null) {
                h(new BravinixBarcodeData(true, null, DateTime.Now, scan));
            }
        }
    }
}
