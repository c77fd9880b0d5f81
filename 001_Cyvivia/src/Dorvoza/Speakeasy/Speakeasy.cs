using System.Runtime.InteropServices;

namespace Dorvoza.Speakeasy
{
	/// <summary>
	/// Values are implicit and sequential from zero, so inserting or reordering members changes the
	/// codes native functions return; append new codes at the end only.
	/// </summary>
	public enum PH_ERROR : int
	{
		PH_OK,          // all OK
		PH_E_RESOURCE,  // PH supervisor resource error
		PH_E_STATE,     // PH resource state error
		PH_E_ARG,       // wrong function argument
		PH_E_NOSUPPORT  // feature not supported
	}

	/// <summary>
	/// Sequential layout keeps field order matching the native struct; reordering fields corrupts
	/// data shared with native code.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct STP_MEMORY_STREAM_INST
	{
		public LH_HEAP_INTERFACE heapInterface;
		public void* pHeapInst;
		public void* pBaseAddr;
		public int offset;
		public int offsetMax;
		public int offsetEOF;
		public int* pRequiredSize;
		public int errorStatus;
	}

	public enum ST_ERROR : int
	{
		ST_OK,          // all OK
		ST_E_RESOURCE,  // ST supervisor resource error
		ST_E_ARG        // wrong function argument
	}
}
