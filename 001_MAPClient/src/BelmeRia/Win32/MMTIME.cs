namespace BelmeRia.Win32
{
	/// <summary>
	/// Specifies type of timing
	/// </summary>
	public struct MMTIME 
	{
		/// <summary>
		/// Sequential value type. wType comes before cb.
		/// </summary>
		public uint wType;
		public uint cb;
	}
	
}
