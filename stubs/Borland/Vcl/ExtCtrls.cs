// Stand-in for Borland VCL unit ExtCtrls: only the members the shipped VCL units call (TImage is shipped).
namespace Borland.Vcl.ExtCtrls
{
    public class Unit
    {
    }
}
