// Stand-in for Borland VCL unit StrUtils: only the members the shipped VCL units call (its initialisation, run by Dialogs).
namespace Borland.Vcl.StrUtils
{
    public class Unit
    {
    }
}
