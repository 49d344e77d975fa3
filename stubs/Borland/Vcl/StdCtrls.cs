// Stand-in for Borland VCL unit StdCtrls: only the members the shipped VCL units call.
using System.ComponentModel;
using Borland.Vcl.Controls;
using WinForms = System.Windows.Forms;

namespace Borland.Vcl.StdCtrls
{
    public class TButtonControl : TWinControl
    {
        /// <summary>
        /// While set, changing Checked does not count as a click.
        /// </summary>
        protected internal bool ClicksDisabled;

        public TButtonControl(Component AOwner) : base(AOwner)
        {
        }

        public bool Checked { get; set; }
    }

    /// <summary>
    /// A push button, shown by a Windows Forms button. Clicking it gives its form the button's
    /// ModalResult; the default button is clicked by Enter, the cancel button by Escape.
    /// </summary>
    public class TButton : TButtonControl
    {
        internal bool FDefault;
        internal bool FCancel;

        public TButton(Component AOwner) : base(AOwner)
        {
        }

        protected internal override WinForms.Control CreateHost() => new WinForms.Button();

        public TModalResult ModalResult { get; set; }

        public bool Default
        {
            get { return FDefault; }
            set { FDefault = value; UpdateFormButtons(); }
        }

        public bool Cancel
        {
            get { return FCancel; }
            set { FCancel = value; UpdateFormButtons(); }
        }

        /// <summary>
        /// The form's accept (Enter) and cancel (Escape) buttons follow Default and Cancel.
        /// </summary>
        private void UpdateFormButtons()
        {
            WinForms.Form Form = FControl.FindForm();
            if (Form == null) return;
            WinForms.IButtonControl Button = (WinForms.IButtonControl)FControl;
            if (FDefault) Form.AcceptButton = Button;
            else if (Form.AcceptButton == Button) Form.AcceptButton = null;
            if (FCancel) Form.CancelButton = Button;
            else if (Form.CancelButton == Button) Form.CancelButton = null;
        }

        protected internal override void Click()
        {
            Borland.Vcl.Forms.TCustomForm Form = Borland.Vcl.Forms.Unit.GetParentForm(this, true);
            if (Form != null) Form.ModalResult = ModalResult;
            base.Click();
        }
    }

    /// <summary>
    /// A text shown by a Windows Forms label; its text wraps within the label's width.
    /// </summary>
    public class TLabel : TGraphicControl
    {
        public TLabel(Component AOwner) : base(AOwner)
        {
        }

        protected internal override WinForms.Control CreateHost() => new WinForms.Label();

        public bool WordWrap { get; set; }
    }

    public class Unit
    {
    }
}
