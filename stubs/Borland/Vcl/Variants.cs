// Stand-in for Borland VCL unit Variants: only the members the shipped VCL units call (its initialisation, run by Dialogs).
namespace Borland.Vcl.Variants
{
    public class Unit
    {
    }
}
