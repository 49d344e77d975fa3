// Stand-in for Borland VCL unit Controls: only the members the shipped VCL units call.
using System;
using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;
using SD = System.Drawing;
using WinForms = System.Windows.Forms;

namespace Borland.Vcl.Controls
{
    /// <summary>
    /// Only five alignments are declared here, so no control can be docked to fill its parent.
    /// VCL's TAlign goes on after alRight with alClient and alCustom.
    /// </summary>
    public enum TAlign
    {
        alNone,
        alTop,
        alBottom,
        alLeft,
        alRight
    }

    [Flags]
    public enum TAnchors
    {
        akLeft = 1,
        akTop = 2,
        akRight = 4,
        akBottom = 8
    }

    [Flags]
    public enum TControlStyle
    {
        csOpaque = 1,
        csReplicatable = 2
    }

    public enum TCursor : short
    {
        crDrag = -12
    }

    public enum TDragKind
    {
        dkDrag,
        dkDock
    }

    public enum TDragMode
    {
        dmManual,
        dmAutomatic
    }

    public enum TMouseButton
    {
        mbLeft,
        mbRight,
        mbMiddle
    }

    public enum TDragState
    {
        dsDragEnter,
        dsDragLeave,
        dsDragMove
    }

    /// <summary>
    /// An integer: the result a modal form closes with (0 while it stays open).
    /// </summary>
    public enum TModalResult
    {
    }

    public class TDragObject
    {
    }

    public class TDragDockObject : TDragObject
    {
    }

    public class TSizeConstraints
    {
    }

    public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);

    public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);

    public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);

    public delegate void TContextPopupEvent(object Sender, TPoint MousePos, ref bool Handled);

    public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);

    public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);

    public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);

    public delegate void TStartDockEvent(object Sender, ref TDragDockObject DragObject);

    public delegate void TStartDragEvent(object Sender, ref TDragObject DragObject);

    /// <summary>
    /// A control, shown by the Windows Forms control it creates (FControl): position, size, caption,
    /// visibility and font are those of that control. Of the events, OnClick is raised; the others
    /// are kept for whoever reads them.
    /// </summary>
    public class TControl : Component, IDisposable
    {
        internal readonly WinForms.Control FControl;
        internal TWinControl FParent;
        internal string FName = "";
        internal bool FVisible = true;
        internal TAlign FAlign;
        internal TAnchors FAnchors = TAnchors.akLeft | TAnchors.akTop;
        internal bool FAutoSize;
        internal TSizeConstraints FConstraints = new TSizeConstraints();
        internal TCursor FDragCursor = TCursor.crDrag;
        internal TDragKind FDragKind;
        internal TDragMode FDragMode;
        internal bool FShowHint;
        internal bool FParentShowHint = true;
        internal Borland.Vcl.Menus.TPopupMenu FPopupMenu;
        internal TBiDiMode FBiDiMode;
        internal TFont FFont;
        protected internal bool Disposed_;

        private static readonly WinForms.DockStyle[] Docks = new WinForms.DockStyle[] { WinForms.DockStyle.None, WinForms.DockStyle.Top, WinForms.DockStyle.Bottom, WinForms.DockStyle.Left, WinForms.DockStyle.Right };

        public TControl(Component AOwner)
        {
            FControl = CreateHost();
            FControl.Click += (Sender, e) => Click();
            TComponentHelper.InsertComponent(AOwner, this);
        }

        /// <summary>
        /// Creates the Windows Forms control that shows this one.
        /// </summary>
        protected internal virtual WinForms.Control CreateHost() => new WinForms.Control();

        public string Name
        {
            get { return FName; }
            set { FName = value; FControl.Name = value; }
        }

        public TWinControl Parent
        {
            get { return FParent; }
            set { FParent = value; FControl.Parent = value == null ? null : value.FControl; }
        }

        public int Left { get { return FControl.Left; } set { FControl.Left = value; } }

        public int Top { get { return FControl.Top; } set { FControl.Top = value; } }

        public int Width { get { return FControl.Width; } set { FControl.Width = value; } }

        public int Height { get { return FControl.Height; } set { FControl.Height = value; } }

        public int ClientWidth
        {
            get { return FControl.ClientSize.Width; }
            set { FControl.ClientSize = new SD.Size(value, FControl.ClientSize.Height); }
        }

        public int ClientHeight
        {
            get { return FControl.ClientSize.Height; }
            set { FControl.ClientSize = new SD.Size(FControl.ClientSize.Width, value); }
        }

        public TRect BoundsRect
        {
            get
            {
                TRect Result = new TRect();
                Result.Left = Left;
                Result.Top = Top;
                Result.Right = Left + Width;
                Result.Bottom = Top + Height;
                return Result;
            }
            set { SetBounds(value.Left, value.Top, value.Right - value.Left, value.Bottom - value.Top); }
        }

        public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight) => FControl.SetBounds(ALeft, ATop, AWidth, AHeight);

        public string Caption { get { return FControl.Text; } set { FControl.Text = value; } }

        public bool Visible
        {
            get { return FVisible; }
            set { FVisible = value; FControl.Visible = value; }
        }

        public bool Enabled { get { return FControl.Enabled; } set { FControl.Enabled = value; } }

        public TAlign Align
        {
            get { return FAlign; }
            set { FAlign = value; FControl.Dock = Docks[(int)value]; }
        }

        /// <summary>
        /// Anchors are only stored and never passed to the Windows Forms control, so they do not
        /// move or stretch anything. In VCL, anchors keep the control's anchored edges at fixed
        /// distances when its parent is resized.
        /// </summary>
        public TAnchors Anchors { get { return FAnchors; } set { FAnchors = value; } }

        /// <summary>
        /// Turning AutoSize on sizes the control as CanAutoSize says at once.
        /// </summary>
        public bool AutoSize
        {
            get { return FAutoSize; }
            set
            {
                FAutoSize = value;
                int NewWidth = Width, NewHeight = Height;
                // The size is fitted once, at the moment AutoSize is turned on, and later changes
                // do not resize the control again. VCL re-adjusts an auto-sized control whenever
                // its content or font changes.
                if (value && CanAutoSize(ref NewWidth, ref NewHeight)) SetBounds(Left, Top, NewWidth, NewHeight);
            }
        }

        /// <summary>
        /// The style is only stored, and nothing in this stub reads it. VCL consults these flags
        /// when it paints and handles a control.
        /// </summary>
        public TControlStyle ControlStyle { get; set; }

        public TSizeConstraints Constraints { get { return FConstraints; } set { FConstraints = value; } }

        public TCursor DragCursor { get { return FDragCursor; } set { FDragCursor = value; } }

        public TDragKind DragKind { get { return FDragKind; } set { FDragKind = value; } }

        public TDragMode DragMode { get { return FDragMode; } set { FDragMode = value; } }

        public bool ShowHint { get { return FShowHint; } set { FShowHint = value; } }

        public bool ParentShowHint { get { return FParentShowHint; } set { FParentShowHint = value; } }

        public Borland.Vcl.Menus.TPopupMenu PopupMenu { get { return FPopupMenu; } set { FPopupMenu = value; } }

        // No control here is linked to an action, so its own values are always the ones stored.
        public bool stored_Anchors() => true;

        public bool stored_Enabled() => true;

        public bool stored_ShowHint() => true;

        public bool stored_Visible() => true;

        public TBiDiMode BiDiMode
        {
            get { return FBiDiMode; }
            set
            {
                FBiDiMode = value;
                FControl.RightToLeft = value == TBiDiMode.bdRightToLeft ? WinForms.RightToLeft.Yes : WinForms.RightToLeft.No;
            }
        }

        public bool UseRightToLeftAlignment() => FBiDiMode == TBiDiMode.bdRightToLeft;

        /// <summary>
        /// The DrawText flag for right-to-left reading when the control reads right to left, else 0.
        /// </summary>
        public int DrawTextBiDiModeFlagsReadingOnly() => FBiDiMode == TBiDiMode.bdRightToLeft ? Borland.Vcl.Windows.Unit.DT_RTLREADING : 0;

        /// <summary>
        /// The control's font; changing it changes the font the control shows its text with.
        /// </summary>
        public TFont Font
        {
            get
            {
                if (FFont == null)
                {
                    FFont = new TFont(FControl.Font);
                    FFont.FOnChange = Sender => FControl.Font = FFont.FFont;
                }
                return FFont;
            }
        }

        public void Update() => FControl.Update();

        public void Invalidate() => FControl.Invalidate();

        protected internal virtual bool CanAutoSize(ref int NewWidth, ref int NewHeight) => true;

        [return: Borland.Vcl.Windows.HPALETTE]
        protected internal virtual uint GetPalette() => 0;

        /// <summary>
        /// Only OnClick is called. VCL's Click runs the linked action's Execute when the control
        /// has an action link, but no control here has one.
        /// </summary>
        protected internal virtual void Click()
        {
            if (FOnClick != null) FOnClick(this);
        }

        public void Free() => TObjectHelper.Free(this);

        /// <summary>
        /// Frees the components the control owns, leaves its owner and destroys its Windows Forms
        /// control.
        /// </summary>
        public new virtual void Dispose()
        {
            if (!Disposed_)
            {
                Disposed_ = true;
                TComponentHelper.Destroying(this);
                if (FFont != null) FFont.Dispose();
                FControl.Dispose();
                base.Dispose();
            }
        }

        internal TNotifyEvent FOnClick;
        public TNotifyEvent get_OnClick() => FOnClick;
        public void set_OnClick(TNotifyEvent Value) => FOnClick = Value;
        public bool stored_OnClick() => true;
        public event TNotifyEvent OnClick { add { set_OnClick(value); } remove { if (get_OnClick() == value) set_OnClick(null); } }

        internal TContextPopupEvent FOnContextPopup;
        public TContextPopupEvent get_OnContextPopup() => FOnContextPopup;
        public void set_OnContextPopup(TContextPopupEvent Value) => FOnContextPopup = Value;
        public event TContextPopupEvent OnContextPopup { add { set_OnContextPopup(value); } remove { if (get_OnContextPopup() == value) set_OnContextPopup(null); } }

        internal TNotifyEvent FOnDblClick;
        public TNotifyEvent get_OnDblClick() => FOnDblClick;
        public void set_OnDblClick(TNotifyEvent Value) => FOnDblClick = Value;
        public event TNotifyEvent OnDblClick { add { set_OnDblClick(value); } remove { if (get_OnDblClick() == value) set_OnDblClick(null); } }

        internal TDragDropEvent FOnDragDrop;
        public TDragDropEvent get_OnDragDrop() => FOnDragDrop;
        public void set_OnDragDrop(TDragDropEvent Value) => FOnDragDrop = Value;
        public event TDragDropEvent OnDragDrop { add { set_OnDragDrop(value); } remove { if (get_OnDragDrop() == value) set_OnDragDrop(null); } }

        internal TDragOverEvent FOnDragOver;
        public TDragOverEvent get_OnDragOver() => FOnDragOver;
        public void set_OnDragOver(TDragOverEvent Value) => FOnDragOver = Value;
        public event TDragOverEvent OnDragOver { add { set_OnDragOver(value); } remove { if (get_OnDragOver() == value) set_OnDragOver(null); } }

        internal TEndDragEvent FOnEndDock;
        public TEndDragEvent get_OnEndDock() => FOnEndDock;
        public void set_OnEndDock(TEndDragEvent Value) => FOnEndDock = Value;
        public event TEndDragEvent OnEndDock { add { set_OnEndDock(value); } remove { if (get_OnEndDock() == value) set_OnEndDock(null); } }

        internal TEndDragEvent FOnEndDrag;
        public TEndDragEvent get_OnEndDrag() => FOnEndDrag;
        public void set_OnEndDrag(TEndDragEvent Value) => FOnEndDrag = Value;
        public event TEndDragEvent OnEndDrag { add { set_OnEndDrag(value); } remove { if (get_OnEndDrag() == value) set_OnEndDrag(null); } }

        internal TMouseEvent FOnMouseDown;
        public TMouseEvent get_OnMouseDown() => FOnMouseDown;
        public void set_OnMouseDown(TMouseEvent Value) => FOnMouseDown = Value;
        public event TMouseEvent OnMouseDown { add { set_OnMouseDown(value); } remove { if (get_OnMouseDown() == value) set_OnMouseDown(null); } }

        internal TMouseMoveEvent FOnMouseMove;
        public TMouseMoveEvent get_OnMouseMove() => FOnMouseMove;
        public void set_OnMouseMove(TMouseMoveEvent Value) => FOnMouseMove = Value;
        public event TMouseMoveEvent OnMouseMove { add { set_OnMouseMove(value); } remove { if (get_OnMouseMove() == value) set_OnMouseMove(null); } }

        internal TMouseEvent FOnMouseUp;
        public TMouseEvent get_OnMouseUp() => FOnMouseUp;
        public void set_OnMouseUp(TMouseEvent Value) => FOnMouseUp = Value;
        public event TMouseEvent OnMouseUp { add { set_OnMouseUp(value); } remove { if (get_OnMouseUp() == value) set_OnMouseUp(null); } }

        internal TStartDockEvent FOnStartDock;
        public TStartDockEvent get_OnStartDock() => FOnStartDock;
        public void set_OnStartDock(TStartDockEvent Value) => FOnStartDock = Value;
        public event TStartDockEvent OnStartDock { add { set_OnStartDock(value); } remove { if (get_OnStartDock() == value) set_OnStartDock(null); } }

        internal TStartDragEvent FOnStartDrag;
        public TStartDragEvent get_OnStartDrag() => FOnStartDrag;
        public void set_OnStartDrag(TStartDragEvent Value) => FOnStartDrag = Value;
        public event TStartDragEvent OnStartDrag { add { set_OnStartDrag(value); } remove { if (get_OnStartDrag() == value) set_OnStartDrag(null); } }

        public class hq : g
        {
            public static hq agc = new hq();

            public hq()
            {
                FInstanceTypeHandle = typeof(TControl).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307(Component AOwner) => new TControl(AOwner);
        }
    }

    /// <summary>
    /// A control with a window of its own: it has a handle and receives keys.
    /// </summary>
    public class TWinControl : TControl
    {
        internal TKeyEvent FOnKeyDown;

        public TWinControl(Component AOwner) : base(AOwner)
        {
            FControl.KeyDown += (Sender, e) =>
            {
                ushort Key = (ushort)e.KeyCode;
                TShiftState Shift = 0;
                if (e.Shift) Shift |= TShiftState.ssShift;
                if (e.Alt) Shift |= TShiftState.ssAlt;
                if (e.Control) Shift |= TShiftState.ssCtrl;
                KeyDown(ref Key, Shift);
                // A handler that clears the key has taken it.
                if (Key == 0) e.Handled = true;
            };
        }

        [Borland.Vcl.Windows.HWND]
        public uint Handle => (uint)FControl.Handle.ToInt64();

        public bool HandleAllocated() => FControl.IsHandleCreated;

        public void set_OnKeyDown(TKeyEvent Value) => FOnKeyDown = Value;

        protected internal virtual void KeyDown(ref ushort Key, TShiftState Shift)
        {
            if (FOnKeyDown != null) FOnKeyDown(this, ref Key, Shift);
        }
    }

    /// <summary>
    /// A control without a window of its own that draws itself on its Canvas in Paint.
    /// </summary>
    public class TGraphicControl : TControl
    {
        internal readonly TCanvas FCanvas = new TCanvas();

        public TGraphicControl(Component AOwner) : base(AOwner)
        {
        }

        protected internal override WinForms.Control CreateHost() => new TGraphicControlHost(this);

        protected internal TCanvas Canvas => FCanvas;

        protected internal virtual void Paint()
        {
        }

        public override void Dispose()
        {
            if (!Disposed_) FCanvas.Dispose();
            base.Dispose();
        }

        public class ll : hq
        {
            public static ll aju = new ll();

            public ll()
            {
                FInstanceTypeHandle = typeof(TGraphicControl).TypeHandle;
                FClassParent = hq.agc;
            }
        }
    }

    /// <summary>
    /// The Windows Forms control of a graphic control: its painting goes through the control's
    /// Paint, drawing on the control's Canvas.
    /// </summary>
    internal class TGraphicControlHost : WinForms.Control
    {
        private readonly TGraphicControl FOwner;

        internal TGraphicControlHost(TGraphicControl AOwner)
        {
            FOwner = AOwner;
        }

        protected override void OnPaint(WinForms.PaintEventArgs e)
        {
            base.OnPaint(e);
            FOwner.FCanvas.FGraphics = e.Graphics;
            try
            {
                FOwner.Paint();
            }
            finally
            {
                FOwner.FCanvas.FGraphics = null;
            }
        }
    }

    /// <summary>
    /// Links a windowed control to an action.
    /// </summary>
    public class TWinControlActionLink
    {
        public TBasicAction Action;

        public TWinControlActionLink(object AClient)
        {
            AssignClient(AClient);
        }

        /// <summary>
        /// The client is dropped, so a link never refers back to its control. VCL's control action
        /// links store the client in FClient and read and set its properties through it.
        /// </summary>
        protected internal virtual void AssignClient(object AClient)
        {
        }

        protected internal virtual bool IsCheckedLinked() => Action is Borland.Vcl.ActnList.TCustomAction;

        protected internal virtual void SetChecked(bool Value)
        {
        }
    }

    public class Unit
    {
    }
}
