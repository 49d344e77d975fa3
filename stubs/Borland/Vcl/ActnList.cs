// Stand-in for Borland VCL unit ActnList: only the members the shipped VCL units call.
namespace Borland.Vcl.ActnList
{
    public class TCustomAction : Borland.Vcl.Classes.TBasicAction
    {
        public bool Checked;
    }
}
