// Stands in for the Xceed Zip ActiveX type library's interfaces and enumerations: only what the program and the classes here use.
namespace LanriNix
{
    public interface IXceedZip
    {
        bool PreservePaths { get; set; }
        string FilesToProcess { get; set; }
        string ZipFilename { get; set; }
        string UnzipToFolder { get; set; }
        void AddFilesToProcess(string sFileMask);
        bool License(string sLicense);
        xcdError Unzip();
        xcdError Zip();
    }

    public interface _IXceedZipEvents_Event
    {
    }

    public interface XceedZip : IXceedZip, _IXceedZipEvents_Event
    {
    }

    public interface IXceedCompression
    {
    }

    public interface XceedCompression : IXceedCompression
    {
    }

    public enum xcdError
    {
        xerSuccess,
        xerWarnings,
        xerEmptyZipFile,
        xerBusy,
        xerNothingToDo,
        xerOpenZipFile,
        xerFilesSkipped
    }

    public enum xcdValueType
    {
    }

    public enum xcdSfxMessages
    {
    }

    public enum xcdSfxStrings
    {
    }

    public enum xcdCompressionError
    {
    }
}
