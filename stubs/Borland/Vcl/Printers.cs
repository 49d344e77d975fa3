// Stand-in for Borland VCL unit Printers: only the members the shipped VCL units call.
namespace Borland.Vcl.Printers
{
    public enum TPrinterOrientation { poPortrait, poLandscape }

    public class Unit
    {
    }
}
