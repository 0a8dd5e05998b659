namespace Bravinix.Utils
{
	using System;
	using System.Drawing;
	using System.IO;

	/// <summary>
	/// Names the product shows and the folders it keeps its files in.
	/// </summary>
	public class WhiteLabel
	{
		public static string productName = "Bravinix App Builder";
		public static string companyName = "Bravinix";
		public static string hostProductName = "Bravinix Data Server";
		/// <summary>
		/// The server's application name, the last part of its default URL.
		/// </summary>
		public static string hostInstanceName = "bravinix";
		/// <summary>
		/// The client program copied to a device, without ".exe".
		/// </summary>
		public static string runtimeName = "MAPClient";
		/// <summary>
		/// The start page and Help > Online page; points at this machine.
		/// </summary>
		public static string newsfeed = "http://127.0.0.1/newsfeed";

		/// <summary>
		/// The windows' icon: the system's application icon stands in for the product's.
		/// </summary>
		public static Icon icon
		{
			get { return SystemIcons.Application; }
		}

		/// <summary>
		/// The start page background: a blank placeholder, the product's picture is not in the tree.
		/// </summary>
		public static Image mainScreenImage
		{
			get { return new Bitmap(640, 480); }
		}

		/// <summary>
		/// Log folder under the roaming application data folder; created when missing.
		/// </summary>
		public static string getDefaultLogPath()
		{
			string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), companyName), "logs");
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			return path;
		}
	}
}
