/*
 * Exposes a COM compression object to .NET. Every member is an extern call that the runtime
 * forwards to the COM object registered under the class GUID, and each method is reached through
 * the dispatch ID given on it.
 */
namespace LanriNix
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because of ComImport, creating this class with new asks COM for the object registered under
    /// this GUID, so it fails at run time if no such object is registered.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed), ClassInterface(ClassInterfaceType.None), Guid("4C836512-BB70-11D2-A5A7-00105A9C91C6")]
    public class XceedCompressionClass : IXceedCompression, XceedCompression
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5000)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetErrorDescription([In] int lValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5999)]
        public virtual extern bool License([In, MarshalAs(UnmanagedType.BStr)] string sLicense);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3002)]
        public virtual extern int CalculateCrc([In, MarshalAs(UnmanagedType.Struct)] ref object vaData, [In] int lPreviousCrc);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3001)]
        public virtual extern xcdCompressionError Uncompress([In, MarshalAs(UnmanagedType.Struct)] ref object vaSource, [Out, MarshalAs(UnmanagedType.Struct)] out object vaUncompressed, [In] bool bEndOfData);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3000)]
        public virtual extern xcdCompressionError Compress([In, MarshalAs(UnmanagedType.Struct)] ref object vaSource, [Out, MarshalAs(UnmanagedType.Struct)] out object vaCompressed, [In] bool bEndOfData);
    }
}
