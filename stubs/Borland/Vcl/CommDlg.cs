// Stand-in for Borland VCL unit CommDlg: only the members the shipped VCL units call (its initialisation, run by Dialogs).
namespace Borland.Vcl.CommDlg
{
    public class Unit
    {
    }
}
