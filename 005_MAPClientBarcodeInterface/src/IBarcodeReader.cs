/*
 * Declares the barcode scan result type, the callback delegate that carries it, and the interface
 * that platform-specific barcode readers implement. A caller hands a BarcodeDataHandler to
 * initialize, through which a reader can deliver each scan as a BravinixBarcodeData.
 */
namespace MAPClient.BarcodeInterface
{
    using System;
    using System.Windows.Forms;

    public delegate void BarcodeDataHandler(BravinixBarcodeData data);

    /// <summary>
    /// Read-only after construction: every field is set only in the constructor and exposed through
    /// getters.
    /// </summary>
    public class BravinixBarcodeData
    {
        private bool status;
        private string errorCode;
        private DateTime timeStamp;
        private string value;

        /// <summary>
        /// The data argument is stored as Value.
        /// </summary>
        public BravinixBarcodeData(bool status, string errorCode, DateTime timeStamp, string data)
        {
            this.status = status;
            this.errorCode = errorCode;
            this.timeStamp = timeStamp;
            this.value = data;
        }
        public bool Status
        {
            get
            {
                return status;
            }
        }
        public string ErrorCode
        {
            get
            {
                return errorCode;
            }
        }
        public DateTime TimeStamp
        {
            get
            {
                return timeStamp;
            }
        }
        public string Value
        {
            get
            {
                return value;
            }
        }
    };

    //
    // Small interface so we can switch barcode library when using other platforms.
    //
    public interface IBarcodeReader
    {
        void initialize(BarcodeDataHandler barcodeDataHandler);
        void terminate();

        void startRead();
        void stopRead();
        String scannerDialogMessage();
    };
}
