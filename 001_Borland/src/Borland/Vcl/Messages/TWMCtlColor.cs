/*
 * Typed view over a TMessage: ChildDC reads and writes the WParam as a device-context handle, and
 * ChildWnd does the same for the LParam as a window handle. Both are hidden from the property
 * browser.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Borland.Vcl.Messages
{
    public class TWMCtlColor : TWMNoParams
    {
        [Browsable(false)] public uint ChildDC
        {
            [return: Windows.HDC] get { return GetWParamHDC(); }
            [param: In][param: Windows.HDC] set { SetWParamHDC(value); }
        }

        [Browsable(false)] public uint ChildWnd
        {
            [return: Windows.HWND] get { return GetLParamHWND(); }
            [param: In][param: Windows.HWND] set { SetLParamHWND(value); }
        }

        public TWMCtlColor()
        {
        }

        public TWMCtlColor(TMessage Message) : base(Message)
        {
        }
    }
}
