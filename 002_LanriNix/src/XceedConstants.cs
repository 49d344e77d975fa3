/*
 * Collects named constants for use alongside the Xceed types: one integer and eight two-character
 * strings, each a percent sign followed by a letter.
 */
namespace LanriNix
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declared abstract so it can't be instantiated; the constants are read through the class name
    /// and are compiled into their callers.
    /// </summary>
    [Guid("F603B300-DBD5-11D2-A5C2-00105A9C91C6")]
    public abstract class XceedConstants
    {
        public const int xcdLastDisk = 0;
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaProgramFilesFolder = "%p";
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaRandomSubfolder = "%r";
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaSfxFolder = "%e";
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaSystemDrive = "%v";
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaSystemFolder = "%s";
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaTempFolder = "%t";
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaUnzipFolder = "%d";
        [MarshalAs(UnmanagedType.LPStr)]
        public const string xmaWindowsFolder = "%w";
    }
}
