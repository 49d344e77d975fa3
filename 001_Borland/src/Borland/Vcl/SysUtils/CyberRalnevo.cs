/*
 * Declares interop types for file searching: TFileName reports string as its underlying type, and
 * TSearchRec holds int Time, Size and Attr and a Name next to a raw Win32 find record. Each
 * struct's static constructor runs the Unit class constructor first, so that setup is in place
 * before either type's statics are used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Types;
using Borland.Vcl.Windows;

namespace Borland.Vcl.SysUtils
{
	public class TFileName : TUniqueTypeModifier
	{
		public static Type GetImplType() { return typeof(string); }
	}

	[StructLayout(LayoutKind.Auto)]
	public struct TSearchRec
	{
		public int Time;
		public int Size;
		public int Attr;
		public string Name;
		public int ExcludeAttr;
		public int FindHandle;
		public Borland.Vcl.Windows._WIN32_FIND_DATA FindData;
		static TSearchRec()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}

namespace Borland.Vcl.Windows
{
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct _WIN32_FIND_DATA
	{
		public uint dwFileAttributes;
		public _FILETIME ftCreationTime;
		public _FILETIME ftLastAccessTime;
		public _FILETIME ftLastWriteTime;
		public uint nFileSizeHigh;
		public uint nFileSizeLow;
		public uint dwReserved0;
		public uint dwReserved1;
		/// <summary>
		/// Inline buffer of 260 characters whose width follows CharSet.Auto; Pack = 1 lays the
		/// fields out back to back with no padding.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string cFileName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string cAlternateFileName;
		static _WIN32_FIND_DATA()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
