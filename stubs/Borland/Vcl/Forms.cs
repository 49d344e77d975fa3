// Stand-in for Borland VCL unit Forms: only the members the shipped VCL units call.
using System;
using System.ComponentModel;
using System.IO;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using WinForms = System.Windows.Forms;

namespace Borland.Vcl.Forms
{
    public enum TFormBorderStyle
    {
        bsNone,
        bsSingle,
        bsSizeable,
        bsDialog
    }

    public enum TPosition
    {
        poDesigned,
        poScreenCenter
    }

    /// <summary>
    /// Tells TCustomForm's CreateNew constructor apart from Create's.
    /// </summary>
    public struct qn
    {
    }

    /// <summary>
    /// A monitor: its rectangle on the desktop.
    /// </summary>
    public class TMonitor
    {
        private readonly WinForms.Screen FScreen;

        internal TMonitor(WinForms.Screen AScreen)
        {
            FScreen = AScreen;
        }

        public int Left => FScreen.Bounds.Left;

        public int Top => FScreen.Bounds.Top;

        public int Width => FScreen.Bounds.Width;

        public int Height => FScreen.Bounds.Height;
    }

    /// <summary>
    /// A form, shown by a Windows Forms form. ShowModal shows it until its ModalResult is set (a
    /// button's click sets it) and returns that result; closing it otherwise gives mrCancel (2).
    /// </summary>
    public class TCustomForm : TWinControl
    {
        internal TModalResult FModalResult;
        internal TFormBorderStyle FBorderStyle = TFormBorderStyle.bsSizeable;
        internal TPosition FPosition;
        internal TCanvas FCanvas;

        public TCustomForm(Component AOwner) : base(AOwner)
        {
            FVisible = false;
        }

        public TCustomForm(Component AOwner, int Dummy, qn Marker) : this(AOwner)
        {
        }

        protected internal override WinForms.Control CreateHost() => new TFormHost(this);

        internal TFormHost Form => (TFormHost)FControl;

        public TFormBorderStyle BorderStyle
        {
            get { return FBorderStyle; }
            set
            {
                FBorderStyle = value;
                switch (value)
                {
                    case TFormBorderStyle.bsNone: Form.FormBorderStyle = WinForms.FormBorderStyle.None; break;
                    case TFormBorderStyle.bsSingle: Form.FormBorderStyle = WinForms.FormBorderStyle.FixedSingle; break;
                    case TFormBorderStyle.bsSizeable: Form.FormBorderStyle = WinForms.FormBorderStyle.Sizable; break;
                    case TFormBorderStyle.bsDialog: Form.FormBorderStyle = WinForms.FormBorderStyle.FixedDialog; break;
                }
                Form.MinimizeBox = value != TFormBorderStyle.bsDialog;
                Form.MaximizeBox = value != TFormBorderStyle.bsDialog;
            }
        }

        public TPosition Position
        {
            get { return FPosition; }
            set
            {
                FPosition = value;
                Form.StartPosition = value == TPosition.poScreenCenter ? WinForms.FormStartPosition.CenterScreen : WinForms.FormStartPosition.Manual;
            }
        }

        public bool KeyPreview { get { return Form.KeyPreview; } set { Form.KeyPreview = value; } }

        public THelpContext HelpContext { get; set; }

        public string HelpFile { get; set; }

        public TCanvas Canvas
        {
            get
            {
                if (FCanvas == null) FCanvas = new TCanvas();
                return FCanvas;
            }
        }

        public TMonitor Monitor => new TMonitor(WinForms.Screen.FromControl(Form));

        public bool Active => WinForms.Form.ActiveForm == Form;

        /// <summary>
        /// Setting a result other than 0 closes the form while it is shown modally.
        /// </summary>
        public TModalResult ModalResult
        {
            get { return FModalResult; }
            set
            {
                FModalResult = value;
                if (value != 0 && Form.Modal) Form.Close();
            }
        }

        public int ShowModal()
        {
            FModalResult = 0;
            Form.ShowDialog();
            return (int)FModalResult;
        }

        /// <summary>
        /// Hands a message to the form's window procedure and returns its result.
        /// </summary>
        public int Perform(uint Msg, int WParam, int LParam) => Form.Perform(Msg, WParam, LParam);

        public override void Dispose()
        {
            if (!Disposed_ && FCanvas != null) FCanvas.Dispose();
            base.Dispose();
        }
    }

    public class TForm : TCustomForm
    {
        public TForm(Component AOwner) : base(AOwner)
        {
        }

        public TForm(Component AOwner, int Dummy, qn Marker) : base(AOwner, Dummy, Marker)
        {
        }
    }

    /// <summary>
    /// The Windows Forms form of a TCustomForm.
    /// </summary>
    internal class TFormHost : WinForms.Form
    {
        internal readonly TCustomForm FOwner;

        internal TFormHost(TCustomForm AOwner)
        {
            FOwner = AOwner;
            StartPosition = WinForms.FormStartPosition.Manual;
        }

        protected override void OnFormClosing(WinForms.FormClosingEventArgs e)
        {
            if (FOwner.FModalResult == 0) FOwner.FModalResult = (TModalResult)2;
            base.OnFormClosing(e);
        }

        internal int Perform(uint Msg, int WParam, int LParam)
        {
            WinForms.Message Message = WinForms.Message.Create(Handle, (int)Msg, (IntPtr)WParam, (IntPtr)LParam);
            WndProc(ref Message);
            return (int)Message.Result;
        }
    }

    public class TApplication : Component
    {
        /// <summary>
        /// The first form the application creates as its main form; the program's forms are
        /// Windows Forms forms, so it has none.
        /// </summary>
        public TForm MainForm { get; internal set; }

        public TBiDiMode BiDiMode { get; set; }

        public string Title { get; set; } = Path.GetFileNameWithoutExtension(WinForms.Application.ExecutablePath);

        /// <summary>
        /// Shows a help topic; there is no help system here, so it always answers False.
        /// </summary>
        public bool HelpContext(THelpContext Context) => false;
    }

    public class TScreen : Component
    {
        public TCustomForm ActiveForm
        {
            get
            {
                TFormHost Form = WinForms.Form.ActiveForm as TFormHost;
                return Form == null ? null : Form.FOwner;
            }
        }

        public TMonitor get_Monitors(int Index) => new TMonitor(WinForms.Screen.AllScreens[Index]);

        public int Width => WinForms.Screen.PrimaryScreen.Bounds.Width;

        public int Height => WinForms.Screen.PrimaryScreen.Bounds.Height;
    }

    public class Unit
    {
        public static TApplication Application = new TApplication();
        public static TScreen Screen = new TScreen();

        /// <summary>
        /// The form a control is on: with TopForm the outermost parent, else the nearest form up
        /// the parents; nil when that is not a form.
        /// </summary>
        public static TCustomForm GetParentForm(TControl Control, bool TopForm)
        {
            while ((TopForm || !(Control is TCustomForm)) && Control.Parent != null) Control = Control.Parent;
            return Control as TCustomForm;
        }
    }
}
