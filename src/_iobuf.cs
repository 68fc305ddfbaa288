using System.Runtime.InteropServices;

namespace WMIAutoTest
{
	/// <summary>
	/// The C runtime's FILE, which the log files are written through. Its fields are the C
	/// runtime's own, so the struct is opaque here; the functions beside it come from msvcrt.dll.
	/// </summary>
	public struct _iobuf
	{
		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe _iobuf* fopen(string filename, string mode);

		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int fputs(string str, _iobuf* file);

		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int fclose(_iobuf* file);
	}
}
