using System;

namespace MAPClient
{
	/// <summary>
	/// Summary description for SetupException.
	/// </summary>
	public class SetupException : Exception
	{
		/// <summary>
		/// Thrown when the project definition or client setup cannot be prepared.
		/// </summary>
		public SetupException()
        {
            
		}
		public SetupException(String msg) : base(msg)
        {
        }
	}
}
