namespace Bravinix.Utils
{
	using System;
	using System.IO;

	/// <summary>
	/// Names the product shows and the folders it keeps its files in.
	/// </summary>
	public class WhiteLabel
	{
		public static string productName = "Bravinix App Builder";
		public static string companyName = "Bravinix";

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
