namespace Bravinix.Utils
{
	using System;

	/// <summary>
	/// An error meant for the user: ErrorHandler shows its message in a plain box and does not log it.
	/// </summary>
	public class RuntimeException : Exception
	{
		public RuntimeException(string message) : base(message)
		{
		}
	}
}
