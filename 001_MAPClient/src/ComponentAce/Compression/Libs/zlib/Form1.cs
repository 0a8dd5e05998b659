/*
 * Copies data between streams in 2000-byte chunks and uses that to write a file through a zlib
 * ZOutputStream, either compressing it at the default level or, with the level-less constructor,
 * inflating it.
 */
using ComponentAce.Compression.Libs.zlib;
using System.IO;

namespace ComponentAce.Compression.Libs.zlib
{
	public class Form1 
	{
		/// <summary>
		/// Reads until Read returns 0 and writes only the bytes actually read; output is flushed
		/// but left open for the caller to close.
		/// </summary>
		public static void CopyStream(System.IO.Stream input, System.IO.Stream output)
		{
			byte[] buffer = new byte[2000];
			int len;
			while ((len = input.Read(buffer, 0, 2000)) > 0)
			{
				output.Write(buffer, 0, len);
			}
			output.Flush();
		}

		private void compressFile(string inFile, string outFile)
		{

            FileStream fileOut = new FileStream(outFile, FileMode.Create);

            ZOutputStream outZStream = new ZOutputStream(fileOut, zlibConst.Z_DEFAULT_COMPRESSION);
			FileStream fileIn = new FileStream(inFile, FileMode.Open);

			try 
			{ 
				CopyStream(fileIn, outZStream);
			}
			finally 
			{
				outZStream.Close();
				fileOut.Close();
				fileIn.Close();
			}
		}

		private void decompressFile(string inFile, string outFile)
		{
            FileStream fileOut = new FileStream(outFile, FileMode.Create);

			ZOutputStream outZStream = new ZOutputStream(fileOut);
			FileStream fileIn = new FileStream(inFile, FileMode.Open);

			try 
			{ 
				CopyStream(fileIn, outZStream);
			}
			finally 
			{
				outZStream.Close();
				fileOut.Close();
				fileIn.Close();
			}
		}
	}
}
