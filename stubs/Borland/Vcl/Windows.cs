// Stand-in for Borland VCL unit Windows (the Windows API): only the members the shipped VCL units call (VCL part).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Borland.Vcl.Types;
using SD = System.Drawing;
using WinForms = System.Windows.Forms;

namespace Borland.Vcl.Windows
{
    /// <summary>
    /// Marks a uint that holds a window handle.
    /// </summary>
    public class HWNDAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a uint that holds a device-context handle.
    /// </summary>
    public class HDCAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a uint that holds a palette handle.
    /// </summary>
    public class HPALETTEAttribute : Attribute
    {
    }

    /// <summary>
    /// The fields of a font description that CreateFontIndirect reads. A negative lfHeight is the
    /// character height in pixels, a weight of 700 or more is bold, and the flag bytes are 0 or 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct tagLOGFONT
    {
        public int lfHeight;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }

    /// <summary>
    /// The part of the non-client metrics that SystemParametersInfo fills here: the message-box font.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct tagNONCLIENTMETRICS
    {
        public int cbSize;
        public tagLOGFONT lfMessageFont;
    }

    public partial class Unit
    {
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_NOACTIVATE = 0x0010;

        public const int DT_LEFT = 0x0000;
        public const int DT_WORDBREAK = 0x0010;
        public const int DT_SINGLELINE = 0x0020;
        public const int DT_EXPANDTABS = 0x0040;
        public const int DT_CALCRECT = 0x0400;
        public const int DT_RTLREADING = 0x20000;

        private const uint ClipboardText = 1;
        private const uint ClipboardUnicodeText = 13;
        private const uint SPI_GETNONCLIENTMETRICS = 0x0029;

        /// <summary>
        /// A device context of this stand-in: it has no surface, only the font selected into it,
        /// which text is measured with.
        /// </summary>
        internal class TDeviceContext
        {
            internal uint FontHandle;
            internal SD.Font Font = WinForms.Control.DefaultFont;
        }

        /// <summary>
        /// GDI objects (fonts, icons, device contexts) by handle; a handle is the key it was added under.
        /// </summary>
        private static readonly Dictionary<uint, object> GdiObjects = new Dictionary<uint, object>();
        private static uint LastGdiHandle = 0x10000;
        private static readonly Dictionary<int, uint> SystemIconHandles = new Dictionary<int, uint>();
        private static bool ClipboardOpened;

        internal static uint AddGdiObject(object Obj)
        {
            lock (GdiObjects)
            {
                LastGdiHandle++;
                GdiObjects[LastGdiHandle] = Obj;
                return LastGdiHandle;
            }
        }

        internal static object GetGdiObject(uint Handle)
        {
            lock (GdiObjects)
            {
                object Result;
                GdiObjects.TryGetValue(Handle, out Result);
                return Result;
            }
        }

        public static bool DeleteObject(uint Obj)
        {
            lock (GdiObjects) return GdiObjects.Remove(Obj);
        }

        public static uint CreateCompatibleDC(uint DC) => AddGdiObject(new TDeviceContext());

        public static bool DeleteDC(uint DC) => DeleteObject(DC);

        /// <summary>
        /// Selects a font into a device context and returns the font handle it held before.
        /// </summary>
        public static uint SelectObject(uint DC, uint Obj)
        {
            TDeviceContext Context = GetGdiObject(DC) as TDeviceContext;
            SD.Font Font = GetGdiObject(Obj) as SD.Font;
            if (Context == null || Font == null) return 0;
            uint Result = Context.FontHandle;
            Context.FontHandle = Obj;
            Context.Font = Font;
            return Result;
        }

        public static uint CreateFontIndirect(ref tagLOGFONT LogFont)
        {
            SD.FontStyle Style = SD.FontStyle.Regular;
            if (LogFont.lfWeight >= 700) Style |= SD.FontStyle.Bold;
            if (LogFont.lfItalic != 0) Style |= SD.FontStyle.Italic;
            if (LogFont.lfUnderline != 0) Style |= SD.FontStyle.Underline;
            if (LogFont.lfStrikeOut != 0) Style |= SD.FontStyle.Strikeout;
            // A height of 0 asks for the default size.
            float Height = LogFont.lfHeight != 0 ? System.Math.Abs(LogFont.lfHeight) : WinForms.Control.DefaultFont.SizeInPoints * 96 / 72;
            return AddGdiObject(new SD.Font(LogFont.lfFaceName ?? WinForms.Control.DefaultFont.Name, Height, Style, SD.GraphicsUnit.Pixel));
        }

        private static SD.Font FontOf(uint DC) => (GetGdiObject(DC) as TDeviceContext)?.Font ?? WinForms.Control.DefaultFont;

        public static bool GetTextExtentPoint(uint DC, string Str, int Count, out TSize Size)
        {
            if (Count >= 0 && Count < Str.Length) Str = Str.Substring(0, Count);
            SD.Size Extent = WinForms.TextRenderer.MeasureText(Str, FontOf(DC), SD.Size.Empty, WinForms.TextFormatFlags.SingleLine | WinForms.TextFormatFlags.NoPrefix | WinForms.TextFormatFlags.NoPadding);
            Size = new TSize();
            Size.cx = Extent.Width;
            Size.cy = Extent.Height;
            return true;
        }

        /// <summary>
        /// Measures text with the font of the device context. With DT_CALCRECT the rectangle's right
        /// and bottom grow or shrink to the text; with DT_WORDBREAK lines wrap at the rectangle's
        /// width. The device contexts here have no surface, so nothing is drawn. Returns the text height.
        /// </summary>
        public static int DrawText(uint DC, string Str, int Count, ref TRect Rect, uint Format)
        {
            Str = Str ?? "";
            // -1 takes the whole string, and so does a count past its end.
            if (Count >= 0 && Count < Str.Length) Str = Str.Substring(0, Count);
            WinForms.TextFormatFlags Flags = WinForms.TextFormatFlags.NoPadding;
            if ((Format & DT_WORDBREAK) != 0) Flags |= WinForms.TextFormatFlags.WordBreak;
            if ((Format & DT_SINGLELINE) != 0) Flags |= WinForms.TextFormatFlags.SingleLine;
            if ((Format & DT_EXPANDTABS) != 0) Flags |= WinForms.TextFormatFlags.ExpandTabs;
            if ((Format & DT_RTLREADING) != 0) Flags |= WinForms.TextFormatFlags.RightToLeft;
            SD.Size Proposed = new SD.Size((Format & DT_WORDBREAK) != 0 ? Rect.Right - Rect.Left : int.MaxValue, int.MaxValue);
            SD.Size Extent = WinForms.TextRenderer.MeasureText(Str, FontOf(DC), Proposed, Flags);
            if ((Format & DT_CALCRECT) != 0)
            {
                Rect.Right = Rect.Left + Extent.Width;
                Rect.Bottom = Rect.Top + Extent.Height;
            }
            return Extent.Height;
        }

        /// <summary>
        /// Number * Numerator / Denominator through a 64-bit product, rounded half away from zero;
        /// -1 when Denominator is 0.
        /// </summary>
        public static int MulDiv(int Number, int Numerator, int Denominator)
        {
            if (Denominator == 0) return -1;
            return (int)System.Math.Round((double)((long)Number * Numerator) / Denominator, MidpointRounding.AwayFromZero);
        }

        public static bool SetRect(out TRect Rect, int Left, int Top, int Right, int Bottom)
        {
            Rect = new TRect();
            Rect.Left = Left;
            Rect.Top = Top;
            Rect.Right = Right;
            Rect.Bottom = Bottom;
            return true;
        }

        /// <summary>
        /// The window's rectangle in screen coordinates, taken from the Windows Forms control with
        /// that handle.
        /// </summary>
        public static bool GetWindowRect(uint Wnd, out TRect Rect)
        {
            Rect = new TRect();
            WinForms.Control Control = WinForms.Control.FromHandle(new IntPtr(Wnd));
            if (Control == null) return false;
            SD.Rectangle Bounds = Control.Parent == null ? Control.Bounds : Control.Parent.RectangleToScreen(Control.Bounds);
            Rect.Left = Bounds.Left;
            Rect.Top = Bounds.Top;
            Rect.Right = Bounds.Right;
            Rect.Bottom = Bounds.Bottom;
            return true;
        }

        /// <summary>
        /// Moves (and unless SWP_NOSIZE, resizes) the Windows Forms control with that handle; unless
        /// SWP_NOZORDER it goes to the top, and unless SWP_NOACTIVATE a form is activated.
        /// </summary>
        public static bool SetWindowPos(uint Wnd, uint WndInsertAfter, int X, int Y, int CX, int CY, uint Flags)
        {
            WinForms.Control Control = WinForms.Control.FromHandle(new IntPtr(Wnd));
            if (Control == null) return false;
            Control.Location = new SD.Point(X, Y);
            if ((Flags & SWP_NOSIZE) == 0) Control.Size = new SD.Size(CX, CY);
            if ((Flags & SWP_NOZORDER) == 0) Control.BringToFront();
            if ((Flags & SWP_NOACTIVATE) == 0 && Control is WinForms.Form) ((WinForms.Form)Control).Activate();
            return true;
        }

        /// <summary>
        /// Only the system icons exist here (Instance 0): hand 32513, question 32514, exclamation
        /// 32515, asterisk 32516. Each gets one handle, kept for the process.
        /// </summary>
        public static uint LoadIcon(uint Instance, int IconName)
        {
            SD.Icon Icon;
            switch (IconName)
            {
                case 32513: Icon = SD.SystemIcons.Hand; break;
                case 32514: Icon = SD.SystemIcons.Question; break;
                case 32515: Icon = SD.SystemIcons.Exclamation; break;
                case 32516: Icon = SD.SystemIcons.Asterisk; break;
                default: return 0;
            }
            lock (SystemIconHandles)
            {
                uint Result;
                if (!SystemIconHandles.TryGetValue(IconName, out Result))
                {
                    Result = AddGdiObject(Icon);
                    SystemIconHandles[IconName] = Result;
                }
                return Result;
            }
        }

        /// <summary>
        /// Fills the message-box font of a tagNONCLIENTMETRICS whose cbSize is set; other requests
        /// are not known here and fail (0).
        /// </summary>
        public static int SystemParametersInfo(uint Action, uint Param, IntPtr PvParam, uint WinIni)
        {
            if (Action != SPI_GETNONCLIENTMETRICS || Marshal.ReadInt32(PvParam) != Marshal.SizeOf(typeof(tagNONCLIENTMETRICS))) return 0;
            SD.Font Font = SD.SystemFonts.MessageBoxFont;
            tagNONCLIENTMETRICS Metrics = new tagNONCLIENTMETRICS();
            Metrics.cbSize = Marshal.SizeOf(typeof(tagNONCLIENTMETRICS));
            Metrics.lfMessageFont.lfHeight = -(int)System.Math.Round(Font.SizeInPoints * 96 / 72);
            Metrics.lfMessageFont.lfWeight = Font.Bold ? 700 : 400;
            Metrics.lfMessageFont.lfItalic = (byte)(Font.Italic ? 1 : 0);
            Metrics.lfMessageFont.lfFaceName = Font.Name;
            Marshal.StructureToPtr(Metrics, PvParam, false);
            return 1;
        }

        // The clipboard calls reach the Windows Forms clipboard: text set between OpenClipboard and
        // CloseClipboard is put there.

        public static int OpenClipboard(uint WndNewOwner)
        {
            if (ClipboardOpened) return 0;
            ClipboardOpened = true;
            return 1;
        }

        public static int EmptyClipboard()
        {
            WinForms.Clipboard.Clear();
            return 1;
        }

        /// <summary>
        /// Puts the zero-terminated text of a global memory block on the clipboard: UTF-16 for
        /// CF_UNICODETEXT (13), the platform's default encoding for CF_TEXT (1). The block then
        /// belongs to the clipboard, which has copied the text, so it is released here.
        /// </summary>
        public static IntPtr SetClipboardData(uint Format, IntPtr Mem)
        {
            string Text;
            if (Format == ClipboardUnicodeText) Text = Marshal.PtrToStringUni(Mem);
            else if (Format == ClipboardText)
            {
                int Length = 0;
                while (Marshal.ReadByte(Mem, Length) != 0) Length++;
                byte[] Bytes = new byte[Length];
                Marshal.Copy(Mem, Bytes, 0, Length);
                Text = System.Text.Encoding.Default.GetString(Bytes);
            }
            else return IntPtr.Zero;
            if (Text.Length == 0) WinForms.Clipboard.Clear();
            else WinForms.Clipboard.SetText(Text);
            GlobalFree(Mem);
            return Mem;
        }

        public static int CloseClipboard()
        {
            ClipboardOpened = false;
            return 1;
        }

        /// <summary>
        /// Global memory blocks are unmanaged memory that never moves, so locking gives the block's
        /// own address.
        /// </summary>
        public static IntPtr GlobalAlloc(uint Flags, uint Bytes) => Marshal.AllocHGlobal((int)Bytes);

        public static IntPtr GlobalLock(IntPtr Mem) => Mem;

        public static int GlobalUnlock(IntPtr Mem) => 0;

        public static IntPtr GlobalFree(IntPtr Mem)
        {
            Marshal.FreeHGlobal(Mem);
            return IntPtr.Zero;
        }
    }
}
