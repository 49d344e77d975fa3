// Stands in for the Xceed Zip ActiveX: managed, doing its work on System.IO.Compression.
namespace LanriNix
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Compression;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The source-interface list is a null-separated string ending in two nulls, and it names the
    /// event interface that COM clients can connect to.
    /// </summary>
    [ComSourceInterfaces("LanriNix._IXceedZipEvents\x0000\x0000"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed), Guid("DB797690-40E0-11D2-9BD5-0060082AE372")]
    public class XceedZipClass : IXceedZip, XceedZip, _IXceedZipEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3001)]
        public virtual extern void AddFilesToExclude([In, MarshalAs(UnmanagedType.BStr)] string sFileMask);
        [DispId(3000)]
        public virtual void AddFilesToProcess([In, MarshalAs(UnmanagedType.BStr)] string sFileMask)
        {
            // Masks accumulate in one '|'-joined string: starting from empty, adding *.txt and
            // then C:\logs\*.log gives *.txt|C:\logs\*.log, which Zip and MatchesMask split again.
            FilesToProcess = FilesToProcess == "" ? sFileMask : FilesToProcess + "|" + sFileMask;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-552), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void AboutBox();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5000)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetErrorDescription([In] xcdValueType xType, [In] int lValue);
        /// <summary>
        /// No key is accepted: the work is done without one.
        /// </summary>
        [DispId(5999)]
        public virtual bool License([In, MarshalAs(UnmanagedType.BStr)] string sLicense)
        {
            // The key is ignored and false is returned for every input; no member shown here reads
            // the result, so zipping and unzipping behave the same either way.
            return false;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(515)]
        public virtual extern bool SfxLoadConfig([In, MarshalAs(UnmanagedType.BStr)] string sConfigFilename);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3201)]
        public virtual extern void SfxAddExtensionToAssociate([In, MarshalAs(UnmanagedType.BStr)] string sDescription, [In, MarshalAs(UnmanagedType.BStr)] string sExtension, [In, MarshalAs(UnmanagedType.BStr)] string sApplication);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3205)]
        public virtual extern void SfxClearButtons();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3206)]
        public virtual extern void SfxClearMessages();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(516)]
        public virtual extern bool SfxSaveConfig([In, MarshalAs(UnmanagedType.BStr)] string sConfigFilename);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3200)]
        public virtual extern void SfxAddProgramGroupItem([In, MarshalAs(UnmanagedType.BStr)] string sApplication, [In, MarshalAs(UnmanagedType.BStr)] string sDescription);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3207)]
        public virtual extern void SfxClearStrings();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3106)]
        public virtual extern xcdError TestZipFile([In] bool bCheckCompressedData = true);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3202)]
        public virtual extern void SfxResetButtons();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3105)]
        public virtual extern xcdError RemoveFiles();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3100)]
        public virtual extern xcdError PreviewFiles([In] bool bCalcCompSize = false);
        [DispId(3104)]
        public virtual xcdError Unzip()
        {
            // A missing, locked or non-zip ZipFilename makes OpenZip return null, which becomes
            // xerOpenZipFile instead of an exception.
            ZipArchive archive = OpenZip(FileMode.Open, ZipArchiveMode.Read);
            if (archive == null)
                return xcdError.xerOpenZipFile;
            using (archive)
            {
                // An archive with no entries at all is reported before any mask is applied, so
                // xerEmptyZipFile takes precedence over xerNothingToDo.
                if (archive.Entries.Count == 0)
                    return xcdError.xerEmptyZipFile;
                int extracted = 0;
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // Entries with an empty Name are folder entries whose FullName ends in '/', so
                    // nothing is extracted for them. With FilesToProcess empty every file entry is
                    // taken; otherwise only the entry's file name is tested, so a folder inside a
                    // mask plays no part here.
                    if (entry.Name == "" || (FilesToProcess != "" && !MatchesMask(entry.Name)))
                        continue;
                    // With PreservePaths the stored path is kept: entry docs/a.txt with
                    // UnzipToFolder out gives out\docs\a.txt, and without it out\a.txt.
                    string target = Path.Combine(UnzipToFolder, PreservePaths ? entry.FullName : entry.Name);
                    // ExtractToFile does not create folders, so the target's parent is made first;
                    // folders that already exist are left as they are, and the true flag below
                    // overwrites an existing file.
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                    extracted++;
                }
                return extracted == 0 ? xcdError.xerNothingToDo : xcdError.xerSuccess;
            }
        }
        [DispId(3103)]
        public virtual xcdError Zip()
        {
            var files = new System.Collections.Generic.List<string>();
            // Each mask names a folder and a file pattern: C:\data\*.csv scans C:\data for *.csv,
            // while a bare *.txt has an empty folder part and scans the current directory. Only
            // files directly in that folder are listed.
            foreach (string mask in FilesToProcess.Split('|'))
            {
                string folder = Path.GetDirectoryName(mask);
                if (folder == "")
                    folder = ".";
                // Empty masks, from an empty FilesToProcess or a stray '|', and folders that don't
                // exist add nothing rather than failing.
                if (mask != "" && Directory.Exists(folder))
                    files.AddRange(Array.FindAll(Directory.GetFiles(folder), file => Matches(Path.GetFileName(file), mask)));
            }
            // Returning before OpenZip means no zip file is created or touched when nothing
            // matches.
            if (files.Count == 0)
                return xcdError.xerNothingToDo;
            // OpenOrCreate with Update makes a new archive when ZipFilename is absent and edits
            // the existing one otherwise, keeping entries not named in this run.
            ZipArchive archive = OpenZip(FileMode.OpenOrCreate, ZipArchiveMode.Update);
            if (archive == null)
                return xcdError.xerOpenZipFile;
            // In Update mode the archive is written back to ZipFilename only when it is disposed,
            // at the end of this using block.
            using (archive)
                foreach (string file in files)
                {
                    string full = Path.GetFullPath(file);
                    // With PreservePaths the entry name is the full path minus its root, with
                    // forward slashes, so C:\data\a.csv becomes data/a.csv; without it the name is
                    // a.csv, so same-named files from different folders share one entry.
                    string name = PreservePaths ? full.Substring(Path.GetPathRoot(full).Length).Replace('\\', '/') : Path.GetFileName(full);
                    // CreateEntryFromFile would add a second entry with the same name, so an
                    // existing one is deleted first; when two files map to one name, the last one
                    // processed wins.
                    ZipArchiveEntry existing = archive.GetEntry(name);
                    if (existing != null)
                        existing.Delete();
                    archive.CreateEntryFromFile(full, name);
                }
            return xcdError.xerSuccess;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3101)]
        public virtual extern xcdError ListZipContents();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3203)]
        public virtual extern void SfxResetMessages();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3204)]
        public virtual extern void SfxResetStrings();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3208)]
        public virtual extern xcdError Convert([In, MarshalAs(UnmanagedType.BStr)] string sDestFilename);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3102)]
        public virtual extern xcdError GetZipFileInformation(out int lNbFiles, out int lCompressedSize, out int lUncompressedSize, out short nCompressionRatio, out bool bSpanned);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), DispId(503)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SfxMessages([In] xcdSfxMessages xIndex);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(503), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        public virtual extern void set_SfxMessages([In] xcdSfxMessages xIndex, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), DispId(504)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SfxStrings([In] xcdSfxStrings xIndex);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), DispId(504)]
        public virtual extern void set_SfxStrings([In] xcdSfxStrings xIndex, [In, MarshalAs(UnmanagedType.BStr)] string pVal);

        /// <summary>
        /// Paths are preserved by default and all three strings start empty, so FilesToProcess
        /// matches every file entry in Unzip but nothing in Zip until masks are added.
        /// </summary>
        public virtual bool PreservePaths { get; set; } = true;
        public virtual string FilesToProcess { get; set; } = "";
        public virtual string ZipFilename { get; set; } = "";
        public virtual string UnzipToFolder { get; set; } = "";

        /// <summary>
        /// The masks of FilesToProcess are kept apart by '|'.
        /// </summary>
        private bool MatchesMask(string fileName)
        {
            // One matching mask is enough; empty masks left by a doubled or trailing '|' are
            // skipped.
            foreach (string mask in FilesToProcess.Split('|'))
                if (mask != "" && Matches(fileName, mask))
                    return true;
            return false;
        }

        /// <summary>
        /// The wildcards of the mask's file name are matched against the whole file name, case left aside.
        /// </summary>
        private static bool Matches(string fileName, string mask)
        {
            // Only the mask's file-name part is used. After escaping, \* becomes .* and \? becomes
            // ., and the anchors force a whole-name match, so *.TXT matches notes.txt but not
            // notes.txt.bak.
            return Regex.IsMatch(fileName, "^" + Regex.Escape(Path.GetFileName(mask)).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Returns null when ZipFilename can't be opened or read as a zip.
        /// </summary>
        private ZipArchive OpenZip(FileMode fileMode, ZipArchiveMode zipMode)
        {
            FileStream stream = null;
            try
            {
                // Reading needs only read access, while Update needs read-write access on a
                // seekable stream, which a FileStream provides.
                stream = File.Open(ZipFilename, fileMode, zipMode == ZipArchiveMode.Read ? FileAccess.Read : FileAccess.ReadWrite);
                return new ZipArchive(stream, zipMode);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidDataException)
            {
                // The stream is closed here when the ZipArchive constructor rejects it. Only I/O,
                // access and bad-zip errors are turned into null, so an ArgumentException from an
                // empty ZipFilename reaches the caller.
                stream?.Dispose();
                return null;
            }
        }
    }
}
