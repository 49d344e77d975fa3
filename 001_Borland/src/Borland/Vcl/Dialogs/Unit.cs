/*
 * Builds and shows message dialogs. CreateMessageDialog measures the average character size of the
 * form's font and derives margins, spacing and button sizes from it. It then sizes a TMessageForm
 * and adds an optional icon, a word-wrapped label and one button for each member of the button
 * set. MessageDlg forwards to MessageDlgPosHelp, which sets the help context and position, shows
 * the form modally and frees it. The Captions, IconIDs, ButtonNames, ButtonCaptions, ModalResults
 * and ButtonWidths tables are read by the ordinal of TMsgDlgType or TMsgDlgBtn, and ButtonWidths
 * is a static cache shared across calls.
 */
using Borland.Vcl.Dlgs;
using Borland.Vcl.Graphics;
using Borland.Vcl.Printers;
using Borland.Vcl.SysUtils;
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using System.Runtime.CompilerServices;

namespace Borland.Vcl.Dialogs
{
    public class Unit
    {
        public static bool ForceCurrentDirectory;

        /// <summary>
        /// Runs each listed unit's class constructor first, in this order, so their static state
        /// exists before Initialize reaches TControl and TCommonDialog members.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.WinUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.CommDlg.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Printers.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StdCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Variants.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Types.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Dlgs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Math.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ExtCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StrUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Consts.Unit).TypeHandle);
            Borland.Vcl.Dialogs.Unit.Initialize();
        }

        /// <summary>
        /// Set once in InitGlobals from RegisterWindowMessage, which gives the same number for the
        /// same name system-wide and 0 on failure.
        /// </summary>
        internal static uint FindMsg;

        internal static readonly uint[] OpenOptions = new uint[] {1,2,4,8,16,256,512,1024,2048,4096,8192,16384,32768,65536,131072,262144,524288,1048576,4194304,8388608,33554432,268435456};

        internal static readonly uint[] OpenOptionsEx = new uint[] {1};

        internal static readonly uint[] DialogOptions = new uint[] {2,4,8,128,256};

        internal static readonly uint[] FontOptions = new uint[] {1024,262144,256,16384,65536,524288,2048,4096,2097152,1048576,2048,4,163843,8192,131072,512};

        internal static readonly uint[] Devices = new uint[] {1,2,3};

        internal static readonly TPageType[] PageType = new TPageType[] {TPageType.ptEnvelope,TPageType.ptPaper};

        internal static readonly TPrinterOrientation[] Orientation = new TPrinterOrientation[] {TPrinterOrientation.poPortrait,TPrinterOrientation.poLandscape};

        internal static readonly uint[] FindOptions = new uint[] {1,8,32768,65536,16384,4,2048,1024,4096,16,32,2,128};

        /// <summary>
        /// Uses the monitor of the active form, else the main form's monitor; with no main form it
        /// uses monitor 0 whatever form is active. The window is centred horizontally, with one
        /// third of the free height above it: a 400x300 window on a 1920x1080 monitor at the origin
        /// lands at 760, 260. The flags keep size, z-order and activation unchanged.
        /// </summary>
        internal static void CenterWindow([Borland.Vcl.Windows.HWND] uint Wnd)
        {
            Borland.Vcl.Types.TRect Rect = new Borland.Vcl.Types.TRect();
            Borland.Vcl.Forms.TMonitor Mon;
            Borland.Vcl.Windows.Unit.GetWindowRect(Wnd, out Rect);
            if ((Borland.Vcl.Forms.Unit.Application.MainForm != null))
            {
                if ((Borland.Vcl.Forms.Unit.Screen.ActiveForm != null)) Mon = Borland.Vcl.Forms.Unit.Screen.ActiveForm.Monitor;
                else Mon = Borland.Vcl.Forms.Unit.Application.MainForm.Monitor;
            }
            else Mon = Borland.Vcl.Forms.Unit.Screen.get_Monitors(0);
            Borland.Vcl.Windows.Unit.SetWindowPos(Wnd, 0, Mon.Left + (Mon.Width - Rect.Right + Rect.Left) / 2, Mon.Top + (Mon.Height - Rect.Bottom + Rect.Top) / 3, 0, 0, Borland.Vcl.Windows.Unit.SWP_NOSIZE | Borland.Vcl.Windows.Unit.SWP_NOZORDER | Borland.Vcl.Windows.Unit.SWP_NOACTIVATE);
        }

        /// <summary>
        /// Returns the mean width of the 52 letters and the line height of the canvas's current
        /// font, the unit CreateMessageDialog scales its layout from. If the text measures 312 by
        /// 13 pixels, the result is X 6 and Y 13, and integer division drops any remainder.
        /// </summary>
        internal static Borland.Vcl.Types.TPoint GetAveCharSize(TCanvas Canvas)
        {
            int I;
            string S = default;
            Borland.Vcl.Types.TSize Size = new Borland.Vcl.Types.TSize();
            Borland.Vcl.Types.TPoint Result = new Borland.Vcl.Types.TPoint();
            // S starts empty and is padded with spaces to exactly 52 characters so the loops can
            // overwrite every position.
            if ((S == default)) S = String.Empty;
            if (((int)52) > S.Length) S = S.PadRight(((int)52));
            else S = S.Substring(0, ((int)52));
            I = 0;
            do {
                // The two loops hand apt the letters A–Z for positions 0–25 and a–z for 26–51.
                Borland.Delphi.System.Unit.apt(ref S, (I + 1) - 1, (char)(I + (int)'A'));
                I++;
            } while (!(I == ((int)26)));
            I = 0;
            do {
                Borland.Delphi.System.Unit.apt(ref S, (I + 27) - 1, (char)(I + (int)'a'));
                I++;
            } while (!(I == ((int)26)));
            Borland.Vcl.Windows.Unit.GetTextExtentPoint(Canvas.Handle, S, 52, out Size);
            Result.X = Size.cx / ((int)52);
            Result.Y = Size.cy;
            return Result;
        }

        /// <summary>
        /// Builds the dialog without showing it. Horizontal sizes are MulDiv(n, average width, 4)
        /// and vertical ones MulDiv(n, height, 8). MessageDlgPosHelp frees the form after showing
        /// it.
        /// </summary>
        public static Borland.Vcl.Forms.TForm CreateMessageDialog([System.Runtime.InteropServices.In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons)
        {
            TMsgDlgBtn B = default;
            Borland.Vcl.Forms.TForm Result = new TMessageForm(Borland.Vcl.Forms.Unit.Application);
            Result.BiDiMode = Borland.Vcl.Forms.Unit.Application.BiDiMode;
            Result.BorderStyle = Borland.Vcl.Forms.TFormBorderStyle.bsDialog;
            Result.Canvas.Font = Result.Font;
            Result.KeyPreview = true;
            // poDesigned keeps the Left and Top computed below, and MessageDlgPosHelp may switch
            // it to poScreenCenter.
            Result.Position = Borland.Vcl.Forms.TPosition.poDesigned;
            // KeyPreview lets CustomKeyDown see keys before the focused button does.
            Result.set_OnKeyDown(new Borland.Vcl.Controls.TKeyEvent((Result as TMessageForm).CustomKeyDown));
            Borland.Vcl.StdCtrls.TButton TheButton;
            Borland.Vcl.ExtCtrls.TImage Image;
            Borland.Vcl.StdCtrls.TLabel Label;
            Borland.Vcl.Types.TPoint TextExtent;
            int HorzMargin;
            int ButtonTop;
            int HorzSpacing;
            int VertSpacing;
            int ButtonWidth;
            int ButtonSpacing;
            int ButtonHeight;
            int ButtonCount;
            int ButtonGroupWidth;
            int IconID;
            int TextWidth;
            int TextHeight;
            int X;
            Borland.Vcl.Types.TRect TextRect;
            int ButtonLeft;
            TMsgDlgBtn DefaultButton;
            TMsgDlgBtn CancelButton;
            TextExtent = Unit.GetAveCharSize(Result.Canvas);
            // With average width 6 and height 13, this gives HorzMargin 12, ButtonTop 13,
            // HorzSpacing 15, VertSpacing 16 and a minimum ButtonWidth of 75.
            HorzMargin = Borland.Vcl.Windows.Unit.MulDiv(8, TextExtent.X, ((int)4));
            ButtonTop = Borland.Vcl.Windows.Unit.MulDiv(8, TextExtent.Y, ((int)8));
            HorzSpacing = Borland.Vcl.Windows.Unit.MulDiv(10, TextExtent.X, ((int)4));
            VertSpacing = Borland.Vcl.Windows.Unit.MulDiv(10, TextExtent.Y, ((int)8));
            ButtonWidth = Borland.Vcl.Windows.Unit.MulDiv(50, TextExtent.X, ((int)4));
            B = TMsgDlgBtn.mbYes;
            do {
                // B is in the set when bit (1 << ordinal of B) is set in Buttons, and each loop
                // visits mbYes through mbHelp in ordinal order.
                if (((ushort)Buttons & (1 << (byte)B)) != 0)
                {
                    // A caption is measured only while its ButtonWidths slot is still 0, and later
                    // dialogs reuse the cached width. The widest present caption plus 8 pixels can
                    // raise ButtonWidth above its minimum.
                    if ((ButtonWidths[((byte)(B))] == 0))
                    {
                        TextRect = Borland.Vcl.Types.Unit.EmptyRect;
                        Borland.Vcl.Windows.Unit.DrawText(Result.Canvas.Handle, ButtonCaptions[((byte)(B))], -1, ref TextRect, (uint)(Borland.Vcl.Windows.Unit.DT_CALCRECT | Borland.Vcl.Windows.Unit.DT_LEFT | Borland.Vcl.Windows.Unit.DT_SINGLELINE | Result.DrawTextBiDiModeFlagsReadingOnly()));
                        ButtonWidths[((byte)(B))] = TextRect.Right - TextRect.Left + ((int)8);
                    }
                    if ((ButtonWidths[((byte)(B))] > ButtonWidth)) ButtonWidth = ButtonWidths[((byte)(B))];
                }
                B = (TMsgDlgBtn)(B + ((int)1));
            } while (!(B == TMsgDlgBtn.mbHelp + ((int)1)));
            ButtonHeight = Borland.Vcl.Windows.Unit.MulDiv(14, TextExtent.Y, ((int)8));
            ButtonSpacing = Borland.Vcl.Windows.Unit.MulDiv(4, TextExtent.X, ((int)4));
            // The message is measured with word wrap against half the screen width. DT_CALCRECT
            // only fills TextRect with the wrapped size and draws nothing.
            Borland.Vcl.Windows.Unit.SetRect(out TextRect, 0, 0, Borland.Vcl.Forms.Unit.Screen.Width / 2, ((int)0));
            Borland.Vcl.Windows.Unit.DrawText(Result.Canvas.Handle, Msg, (Msg?.Length ?? 0) + ((int)1), ref TextRect, (uint)(Borland.Vcl.Windows.Unit.DT_EXPANDTABS | Borland.Vcl.Windows.Unit.DT_CALCRECT | Borland.Vcl.Windows.Unit.DT_WORDBREAK | Result.DrawTextBiDiModeFlagsReadingOnly()));
            IconID = IconIDs[((byte)(DlgType))];
            TextWidth = TextRect.Right;
            TextHeight = TextRect.Bottom;
            // Every type but mtCustom reserves a 32-pixel icon plus HorzSpacing left of the text,
            // and gets a text area at least 32 high.
            if (DlgType != TMsgDlgType.mtCustom)
            {
                TextWidth = TextWidth + ((int)(32 + HorzSpacing));
                if (TextHeight < ((int)32)) TextHeight = ((int)32);
            }
            ButtonCount = ((int)0);
            B = TMsgDlgBtn.mbYes;
            do {
                if (((ushort)Buttons & (1 << (byte)B)) != 0)
                {
                    ButtonCount = ButtonCount + ((int)1);
                }
                B = (TMsgDlgBtn)(B + ((int)1));
            } while (!(B == TMsgDlgBtn.mbHelp + ((int)1)));
            ButtonGroupWidth = 0;
            // Three buttons of 75 with ButtonSpacing 6 give 3*75 + 2*6 = 237; with no buttons the
            // width stays 0.
            if ((ButtonCount != ((int)0))) ButtonGroupWidth = ButtonWidth * ButtonCount + ButtonSpacing * (ButtonCount - 1);
            // The width fits the wider of the text and the button row plus a margin on each side.
            // The height stacks the text, the spacing and the buttons, with ButtonTop above and
            // below.
            Result.ClientWidth = Borland.Vcl.Math.Unit.Max(TextWidth, ButtonGroupWidth) + (HorzMargin << ((int)1));
            Result.ClientHeight = TextHeight + ButtonHeight + VertSpacing + (ButtonTop << ((int)1));
            Result.Left = Borland.Vcl.Forms.Unit.Screen.Width / 2 - Result.Width / 2;
            Result.Top = Borland.Vcl.Forms.Unit.Screen.Height / 2 - Result.Height / 2;
            if ((DlgType != TMsgDlgType.mtCustom)) Result.Caption = Captions[((byte)(DlgType))];
            else Result.Caption = Borland.Vcl.Forms.Unit.Application.Title;
            if (DlgType != TMsgDlgType.mtCustom)
            {
                Image = new Borland.Vcl.ExtCtrls.TImage(Result);
                Image.Name = "Image";
                Image.Parent = Result;
                // LoadIcon with instance 0 takes the id that IconIDs holds for this type.
                Image.Picture.Icon.Handle = Borland.Vcl.Windows.Unit.LoadIcon(0, IconID);
                Image.SetBounds(HorzMargin, ButtonTop, 32, 32);
            }
            (Result as TMessageForm).Message = new Borland.Vcl.StdCtrls.TLabel(Result);
            Label = (Result as TMessageForm).Message;
            Label.Name = "Message";
            Label.Parent = Result;
            Label.WordWrap = true;
            Label.Caption = Msg;
            Label.BoundsRect = TextRect;
            Label.BiDiMode = Result.BiDiMode;
            // X places the label past the icon area: 32 + HorzSpacing + HorzMargin for an icon
            // type, or just HorzMargin for mtCustom. Right-to-left alignment mirrors it across the
            // client width.
            X = TextWidth - TextRect.Right + HorzMargin;
            if ((Label.UseRightToLeftAlignment())) X = Result.ClientWidth - X - Label.Width;
            Label.SetBounds(X, ButtonTop, TextRect.Right, TextRect.Bottom);
            // The Default button is OK, else Yes, else Retry, and the Cancel button is Cancel,
            // else No, else OK. A fallback that is not in the set marks no button.
            if ((Buttons & TMsgDlgButtons.mbOK) != 0) DefaultButton = TMsgDlgBtn.mbOK;
            else if ((Buttons & TMsgDlgButtons.mbYes) != 0) DefaultButton = TMsgDlgBtn.mbYes;
            else DefaultButton = TMsgDlgBtn.mbRetry;
            if ((Buttons & TMsgDlgButtons.mbCancel) != 0) CancelButton = TMsgDlgBtn.mbCancel;
            else if ((Buttons & TMsgDlgButtons.mbNo) != 0) CancelButton = TMsgDlgBtn.mbNo;
            else CancelButton = TMsgDlgBtn.mbOK;
            // Buttons start at the left edge of the centred group and advance by ButtonWidth +
            // ButtonSpacing along one row below the text.
            ButtonLeft = (Result.ClientWidth - ButtonGroupWidth) / 2;
            B = TMsgDlgBtn.mbYes;
            do {
                if (((ushort)Buttons & (1 << (byte)B)) != 0)
                {
                    TheButton = new Borland.Vcl.StdCtrls.TButton(Result);
                    TheButton.Name = ButtonNames[((byte)(B))];
                    TheButton.Parent = Result;
                    TheButton.Caption = ButtonCaptions[((byte)(B))];
                    // ShowModal returns this ModalResults entry when the button is clicked.
                    TheButton.ModalResult = (Borland.Vcl.Controls.TModalResult)ModalResults[((byte)(B))];
                    if (B == DefaultButton) TheButton.Default = true;
                    if (B == CancelButton) TheButton.Cancel = true;
                    TheButton.SetBounds(ButtonLeft, TextHeight + ButtonTop + VertSpacing, ButtonWidth, ButtonHeight);
                    ButtonLeft = ButtonLeft + ButtonWidth + ButtonSpacing;
                    // Only Help gets a click handler; its ModalResults entry is 0, while every
                    // other button has a nonzero one.
                    if (TMsgDlgBtn.mbHelp == B) TheButton.set_OnClick(new Borland.Vcl.Classes.TNotifyEvent((Result as TMessageForm).HelpButtonClick));
                }
                B = (TMsgDlgBtn)(B + ((int)1));
            } while (!(B == TMsgDlgBtn.mbHelp + ((int)1)));
            return Result;
        }

        /// <summary>
        /// Passing -1 for both X and Y makes MessageDlgPosHelp centre the dialog, with no help
        /// file.
        /// </summary>
        public static int MessageDlg([System.Runtime.InteropServices.In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
        {
            return Unit.MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, -1, -1, "");
        }

        /// <summary>
        /// Returns the modal result of the button that closed the dialog. A non-negative X or Y
        /// overrides Left or Top on its own, and only when both are negative is poScreenCenter
        /// used. The form is freed in finally, even when ShowModal raises.
        /// </summary>
        public static int MessageDlgPosHelp([System.Runtime.InteropServices.In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [System.Runtime.InteropServices.In] string HelpFileName)
        {
            Borland.Vcl.Forms.TForm Result = CreateMessageDialog(Msg, DlgType, Buttons);
            try
            {
                Result.HelpContext = ((Borland.Vcl.Classes.THelpContext)HelpCtx);
                Result.HelpFile = HelpFileName;
                if (X >= 0) Result.Left = X;
                if (Y >= 0) Result.Top = Y;
                if (Y < 0 && X < 0) Result.Position = Borland.Vcl.Forms.TPosition.poScreenCenter;
                return Result.ShowModal();
            }
            finally
            {
                Result.Free();
            }
        }

        /// <summary>
        /// Read by TMsgDlgType ordinal; each entry is the result of aok for a Borland.Vcl.Consts
        /// key, evaluated when the class is initialised.
        /// </summary>
        internal static string[] Captions = new string[] {Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgWarning"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgError"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgInformation"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgConfirm"),""};

        internal static int[] IconIDs = new int[] {32515,32513,32516,32514,-1};

        /// <summary>
        /// ButtonNames, ButtonCaptions, ModalResults and ButtonWidths are parallel tables of 11
        /// entries each, read by TMsgDlgBtn ordinal. Reordering one without the others mismatches
        /// names, captions and results.
        /// </summary>
        internal static string[] ButtonNames = new string[] {"Yes","No","OK","Cancel","Abort","Retry","Ignore","All","NoToAll","YesToAll","Help"};

        internal static string[] ButtonCaptions = new string[] {Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgYes"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgNo"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgOK"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgCancel"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgAbort"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgRetry"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgIgnore"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgAll"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgNoToAll"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgYesToAll"),Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SMsgDlgHelp")};

        internal static int[] ModalResults = new int[] {6,7,1,2,3,4,5,8,9,10,0};

        /// <summary>
        /// Cached pixel width for each button kind, where 0 means not yet measured. The first
        /// measurement is kept, taken with the font of the first dialog that showed that button.
        /// </summary>
        internal static int[] ButtonWidths = new int[11];

        /// <summary>
        /// HelpMsg and FindMsg receive the numbers registered for these two names.
        /// </summary>
        internal static void InitGlobals()
        {
            Borland.Vcl.Dialogs.TCommonDialog.HelpMsg = Borland.Vcl.Windows.Unit.RegisterWindowMessage("commdlg_help");
            FindMsg = Borland.Vcl.Windows.Unit.RegisterWindowMessage("commdlg_FindReplace");
        }

        /// <summary>
        /// Called from the static constructor. After registering the messages it starts and
        /// activates the class group of TControl.hq.agc and groups TCommonDialog.oi.amq with it.
        /// </summary>
        public static void Initialize()
        {
            Borland.Vcl.Dialogs.Unit.InitGlobals();
            Borland.Vcl.Classes.Unit.StartClassGroup(Borland.Vcl.Controls.TControl.hq.agc);
            Borland.Vcl.Classes.Unit.ActivateClassGroup(Borland.Vcl.Controls.TControl.hq.agc);
            Borland.Vcl.Classes.Unit.GroupDescendentsWith(Borland.Vcl.Dialogs.TCommonDialog.oi.amq, Borland.Vcl.Controls.TControl.hq.agc);
        }
    }
}
