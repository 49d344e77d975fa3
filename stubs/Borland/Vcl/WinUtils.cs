// Stand-in for Borland VCL unit WinUtils: only the members the shipped VCL units call (its initialisation, run by Dialogs).
namespace Borland.Vcl.WinUtils
{
    public class Unit
    {
    }
}
