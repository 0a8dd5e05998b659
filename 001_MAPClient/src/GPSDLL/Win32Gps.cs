/*
 * Wraps native local-heap allocation and release from coredll.dll and turns failure results into
 * managed exceptions; each block from Utils.LocalAlloc is zero-filled and is released through
 * Utils.LocalFree.
 */
using System;
using System.Runtime.InteropServices;

namespace GPSDLL
{
	public class Utils {
		public Utils() {}

		public static IntPtr LocalAlloc(int byteCount) {
			IntPtr ptr = Win32.LocalAlloc(Win32.LMEM_ZEROINIT, byteCount);
			if (ptr == IntPtr.Zero)
				throw new OutOfMemoryException();
			return ptr;
		}

		public static void LocalFree(IntPtr hMem) {
			IntPtr result			= Win32.LocalFree(hMem);
			// LocalFree returns a null handle on success, so any non-zero result means the block
			// was not freed.
			if (result != IntPtr.Zero) {
				throw new ArgumentException();
			}
		}

	}
	public class Win32 {
		[DllImport("coredll.dll",EntryPoint="#33",SetLastError=true)]
		public extern static IntPtr LocalAlloc(int flags, int byteCount);
		[DllImport("coredll.dll",EntryPoint="#36",SetLastError=true)]
		public extern static IntPtr LocalFree(IntPtr hMem);
		
		public const int LMEM_ZEROINIT = 0x0040;
	}
}
