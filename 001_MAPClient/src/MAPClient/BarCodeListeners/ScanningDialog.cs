/*
 * Shows a barcode reader's message and waits for a scan. Reading starts on the form's first
 * activation and stops whenever the form closes. barcodeDataHandler stores the value of a
 * successful scan and closes the form through MapApp's InvokeLater; Barcode then returns that
 * value, or null if the form closed without a scan.
 */
namespace MAPClient.BarCodeListeners {
    using System;

    using System.Windows.Forms;
    using MAPClient.BarcodeInterface;

    class ScanningDialog : Form {
        private System.Windows.Forms.Label message;

        string barcode = null;
        BarcodeInterface.IBarcodeReader reader;

        public ScanningDialog(BarcodeInterface.IBarcodeReader reader) {
            this.InitializeComponent();
            this.Owner = (Form)MapApp.getApp();
            this.message.Text = reader.scannerDialogMessage();
            this.message.Left = (this.Width - this.message.Width) / 2;//Center Horizontal
            this.reader = reader;

            Activated += ScanningDialog_Activated;
            Closing += ScanningDialog_Closing;
        }

        void ScanningDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            this.reader.stopRead();
        }

        /// <summary>
        /// Activated fires each time the form regains focus, so this flag limits startRead to the
        /// first time.
        /// </summary>
        bool firstActivated = true;
        void ScanningDialog_Activated(object sender, EventArgs e) {
            if (firstActivated) {
                this.firstActivated = false;
                this.reader.startRead();
            }
        }

        public string Barcode {
            get { return this.barcode; }
        }

        public void barcodeDataHandler(BarcodeInterface.BravinixBarcodeData barcodeData) {
            // Reads whose Status is false are ignored and leave the dialog open.
            if (barcodeData.Status) {
                this.barcode = barcodeData.Value;
                MapApp.getApp().InvokeLater(new MAPClient.Action(delegate {
                    try {
                        // If closing fails, the error is logged rather than thrown out of the
                        // deferred action.
                        this.Close();
                    } catch (Exception e) {
                        Logger.error("Scanning Dialog form close:", e);
                    }
                }));
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent() {
            this.message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // message
            // 
            this.message.Location = new System.Drawing.Point(3, 87);
            this.message.Name = "message";
            this.message.Size = new System.Drawing.Size(234, 81);
            this.message.Text = "label1";
            this.message.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // ScanningDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.message);
            this.Name = "ScanningDialog";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
