// Stand-in for Borland VCL unit Menus: only the members the shipped VCL units call.
namespace Borland.Vcl.Menus
{
    public class TPopupMenu : System.ComponentModel.Component
    {
    }
}
