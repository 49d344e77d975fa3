// Stand-in for Borland VCL unit Dlgs: only the members the shipped VCL units call (its initialisation, run by Dialogs).
namespace Borland.Vcl.Dlgs
{
    public class Unit
    {
    }
}
