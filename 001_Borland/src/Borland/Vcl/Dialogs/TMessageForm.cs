/*
 * A form with a message label and buttons that copies all of its visible text to the clipboard and
 * takes its font from the system's message font. CustomKeyDown reacts to Ctrl with key code 67 by
 * beeping and passing the text from GetFormText to WriteToClipBoard. GetFormText reads the form
 * Caption, the Message label and each TButton the form owns, so Message must be assigned before
 * that key is handled. The parameterised constructor queries the system's non-client metrics to
 * build the form font, while the one-argument constructor does not.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Vcl.Windows;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using WinApi = Borland.Vcl.Windows.Unit;

namespace Borland.Vcl.Dialogs
{
    internal class TMessageForm : TForm
    {
        /// <summary>
        /// Win32 GlobalAlloc flags. WriteToClipBoard adds them together, which gives the same value
        /// as OR-ing them because their bits don't overlap.
        /// </summary>
        private const uint GMEM_MOVEABLE = 0x0002;
        private const uint GMEM_DDESHARE = 0x2000;
        /// <summary>
        /// CF_UNICODETEXT is used when a platform char is wider than one byte, and CF_TEXT
        /// otherwise.
        /// </summary>
        private const uint CF_TEXT = 1;
        private const uint CF_UNICODETEXT = 13;
        /// <summary>
        /// SystemParametersInfo action that fills a NONCLIENTMETRICS structure; the constructor
        /// takes its message font from it.
        /// </summary>
        private const uint SPI_GETNONCLIENTMETRICS = 0x0029;

        internal TLabel Message;

        /// <summary>
        /// Opens the application help at this form's own HelpContext value.
        /// </summary>
        internal void HelpButtonClick(object Sender) => Borland.Vcl.Forms.Unit.Application.HelpContext(HelpContext);

        protected internal void CustomKeyDown(object Sender, ref ushort Key, TShiftState Shift)
        {
            // Matches only when Shift equals ssCtrl itself, so Ctrl combined with other shift
            // states doesn't copy; Key is left unchanged.
            if (Shift == TShiftState.ssCtrl && Key == 67)
            {
                Borland.Vcl.SysUtils.Unit.Beep();
                WriteToClipBoard(GetFormText());
            }
        }

        protected internal void WriteToClipBoard(string Text)
        {
            if (WinApi.OpenClipboard(0) != 0)
            {
                try
                {
                    byte[] buffer = Borland.Delphi.System.Unit.PlatformBytesOf(Text);
                    // Adds one platform char of zero bytes, because Array.Resize zero-fills new
                    // slots, as the null terminator the text formats need; e.g. a 5-byte text
                    // becomes 7 bytes when SystemDefaultCharSize is 2.
                    var bufLength = (buffer?.Length ?? 0) + Marshal.SystemDefaultCharSize;
                    Array.Resize(ref buffer, bufLength);
                    var hglob = WinApi.GlobalAlloc(GMEM_MOVEABLE + GMEM_DDESHARE, (uint)(buffer?.Length ?? 0));
                    try
                    {
                        var lptr = WinApi.GlobalLock(hglob);
                        try
                        {
                            Marshal.Copy(buffer, 0, lptr, buffer?.Length ?? 0);
                        }
                        finally
                        {
                            WinApi.GlobalUnlock(hglob);
                        }
                        // The clipboard is emptied only after the copy into the block succeeds, so
                        // an earlier failure leaves the previous contents in place.
                        WinApi.EmptyClipboard();
                        if (Marshal.SystemDefaultCharSize > 1)
                        {
                            WinApi.SetClipboardData(CF_UNICODETEXT, hglob);
                        }
                        else
                        {
                            WinApi.SetClipboardData(CF_TEXT, hglob);
                        }
                    }
                    catch
                    {
                        // The handle is freed only on failure and the exception is rethrown; on
                        // success it is kept, because SetClipboardData hands the block to the
                        // system.
                        WinApi.GlobalFree(hglob);
                        throw;
                    }
                }
                finally
                {
                    // Runs whether or not the copy succeeded, so this method doesn't leave the
                    // clipboard open.
                    WinApi.CloseClipboard();
                }
            }
            else
            {
                throw new Exception(Borland.Vcl.Consts.Unit.SCannotOpenClipboard);
            }
        }

        protected internal string GetFormText()
        {
            int I;
            // The text is laid out as divider, caption, divider, message, divider, buttons,
            // divider, each on its own line; the divider is 27 dashes.
            string DividerLine = Borland.Delphi.System.Unit.StringOfChar('-', 27) + Environment.NewLine;
            string ButtonCaptions = "";
            var loopStart = 0;
            var loopEnd = TComponentHelper.get_ComponentCount(this) - 1;
            for (I = loopStart; I <= loopEnd; I++)
            {
                // Captions follow component order, each followed by three spaces; e.g. buttons
                // '&Yes' and '&No' give 'Yes   No   ' once ampersands are removed.
                if (TComponentHelper.get_Components(this, I) is TButton) ButtonCaptions = ButtonCaptions + ((TButton)TComponentHelper.get_Components(this, I)).Caption + Borland.Delphi.System.Unit.StringOfChar(' ', 3);
            };
            // Strips accelerator markers; a doubled '&&' in a caption is removed completely as
            // well.
            ButtonCaptions = Borland.Vcl.SysUtils.Unit.StringReplace(ButtonCaptions, "&", "", Borland.Vcl.SysUtils.TReplaceFlags.rfReplaceAll);
            return Borland.Vcl.SysUtils.Unit.Format("%s%s%s%s%s%s%s%s%s%s", new object[] { DividerLine, Caption, Environment.NewLine, DividerLine, Message.Caption, Environment.NewLine, DividerLine, ButtonCaptions, Environment.NewLine, DividerLine });
        }

        /// <summary>
        /// Unmanaged memory is sized to the structure and its first four bytes hold that size, as
        /// SystemParametersInfo requires. If the call returns zero, the form keeps its inherited
        /// font. The memory is freed in the finally block on every path.
        /// </summary>
        public TMessageForm(Component AOwner, int Dummy = 0, [In] qq Position = default(qq)) : base(AOwner, Dummy, default(qn))
        {
            tagNONCLIENTMETRICS NonClientMetrics;
            {
                var withVar = this;
                var Size = Marshal.SizeOf(typeof(tagNONCLIENTMETRICS));
                var NonClientMetricsPtr = Marshal.AllocHGlobal(Size);
                try
                {
                    Marshal.WriteInt32(NonClientMetricsPtr, Size);
                    if (WinApi.SystemParametersInfo(SPI_GETNONCLIENTMETRICS, (uint)Size, NonClientMetricsPtr, 0) != 0)
                    {
                        NonClientMetrics = (tagNONCLIENTMETRICS)Marshal.PtrToStructure(NonClientMetricsPtr, typeof(tagNONCLIENTMETRICS));
                        // The message font from the metrics becomes the form's font through a
                        // newly created font handle.
                        withVar.Font.Handle = WinApi.CreateFontIndirect(ref NonClientMetrics.lfMessageFont);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(NonClientMetricsPtr);
                }
            }
        }

        /// <summary>
        /// Skips the metrics query, so this constructor doesn't apply the system message font.
        /// </summary>
        public TMessageForm(Component AOwner) : base(AOwner)
        {
        }
    }
}
