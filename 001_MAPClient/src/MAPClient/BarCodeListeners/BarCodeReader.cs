/*
 * Runs one modal barcode scan. The reader's data is routed into the dialog, and any captured
 * barcode is passed to the client. If the factory returns no reader, nothing happens.
 */
using System.Windows.Forms;
using MAPClient.BarcodeInterface;

namespace MAPClient.BarCodeListeners
{
	class BarCodeReader
	{
		public static void start(BarCodeClientInterface client)
		{
			IBarcodeReader reader = BarcodeReaderFactory.createBarcodeReader();
			if (reader != null) 
			{
				ScanningDialog dlg = new ScanningDialog( reader ); 
			
				reader.initialize( new BarcodeDataHandler(dlg.barcodeDataHandler) );

				dlg.ShowDialog();

				
				// Closing the dialog without a scan leaves Barcode null, so the client is not
				// called.
				if (dlg.Barcode != null) 
				{
					client.setBarcode( dlg.Barcode );
				}
				dlg.Dispose();
			} 
		}
	}
}
