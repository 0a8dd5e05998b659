/*
 * Exception that carries only a message, with no other state.
 */
using System;

namespace Bravinix.DBMetadata
{
	public class DbException : Exception
	{
		public DbException(string msg) : base(msg)
		{
		}
	}
}
