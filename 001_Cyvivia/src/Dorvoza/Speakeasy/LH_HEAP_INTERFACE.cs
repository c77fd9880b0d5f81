using System;
using System.Runtime.InteropServices;

namespace Dorvoza.Speakeasy
{
	/// <summary>
	/// The heap a native speech library allocates from, as pointers to its allocation functions;
	/// sequential like the native struct it mirrors.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct LH_HEAP_INTERFACE
	{
		public IntPtr pmalloc;
		public IntPtr pcalloc;
		public IntPtr pfree;
		public IntPtr prealloc;
	}
}
