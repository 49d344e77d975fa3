/*
 * Displays a TPicture inside a lightweight graphic control, drawing it at native size, stretched
 * to fill the client area, scaled with its aspect ratio kept, or centered. The constructor
 * connects the picture's change and progress notifications to PictureChanged and Progress.
 * PictureChanged recomputes auto-size bounds, graphic transparency, the csOpaque style and the
 * palette, then requests a repaint. Paint draws the graphic into the rectangle from DestRect. The
 * FDrawing flag is shared between these paths: while Paint runs, palette messages are sent
 * synchronously and no new invalidation is requested. Most of the other members re-expose
 * inherited properties and events, and the nested pl class creates instances for a given owner.
 */
namespace Borland.Vcl.ExtCtrls {
using TNotifyEvent = Borland.Vcl.Classes.TNotifyEvent;
using TCanvas = Borland.Vcl.Graphics.TCanvas;
using TPicture = Borland.Vcl.Graphics.TPicture;
using TGraphic = Borland.Vcl.Graphics.TGraphic;
using TBitmap = Borland.Vcl.Graphics.TBitmap;
using TIcon = Borland.Vcl.Graphics.TIcon;
using TMetafile = Borland.Vcl.Graphics.TMetafile;
using TProgressEvent = Borland.Vcl.Graphics.TProgressEvent;
using TGraphicControl = Borland.Vcl.Controls.TGraphicControl;


/// <summary>
/// Graphic control that owns one TPicture; the Center, Stretch, Proportional and Transparent
/// setters all funnel into PictureChanged so layout and opacity stay consistent with the current
/// settings.
/// </summary>
public class TImage : TGraphicControl
{
  /// <summary>
  /// Created in the constructor, freed in Dispose, and never replaced, so the handlers attached to
  /// it stay valid for the control's lifetime.
  /// </summary>
  internal TPicture FPicture;
  /// <summary>
  /// A single progress handler rather than a multicast list; the OnProgress add accessor overwrites
  /// it.
  /// </summary>
  internal TProgressEvent FOnProgress;

  
  /// <summary>
  /// If the picture is empty, this first installs a bitmap sized to the control's current Width and
  /// Height, so drawing on Canvas works on a fresh image. It returns the bitmap's canvas and throws
  /// EInvalidOperation when the graphic is any other kind, such as a metafile or icon.
  /// </summary>
  internal TCanvas GetCanvas() {
    TCanvas result = default;
    if (Picture.Graphic == null)
    {
      TBitmap _w1 = new TBitmap();
      try
      {
        _w1.Width = Width;
        _w1.Height = Height;
        Picture.Graphic = _w1;
      }
      finally
      {
        // The local bitmap is freed in the finally block, so it is released even if sizing it or
        // assigning it to Picture.Graphic throws.
        _w1.Free();
      }
    }

    if (Picture.Graphic is TBitmap)
      result = (Picture.Graphic as TBitmap).Canvas;
    else
      throw new Borland.Vcl.Classes.EInvalidOperation(Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit),"Borland.Vcl.Consts:SImageCanvasNeedsBitmap"));
    return result;
  }
  
  /// <summary>
  /// Runs whenever the picture changes and whenever one of the display setters changes a value.
  /// Order matters: bounds are adjusted first, because the opacity test below compares DestRect
  /// against the possibly new Width and Height.
  /// </summary>
  internal void PictureChanged(object Sender) {
    // Example: with AutoSize on and a 32x16 picture, the control becomes 32x16 at its current
    // position; an empty picture has zero size and leaves the bounds alone.
    if (AutoSize && Picture.Width > 0 && Picture.Height > 0)
      SetBounds(Left, Top, Picture.Width, Picture.Height);
    TGraphic Graphic;
    Graphic = Picture.Graphic;
    if (Graphic != null)
    {
      // Metafiles and icons keep their own Transparent setting; every other graphic takes the
      // control's Transparent value.
      if (!(Graphic is TMetafile) && !(Graphic is TIcon))
        Graphic.Transparent = FTransparent;
      Borland.Vcl.Types.TRect Dest;
      Dest = DestRect();
      // The control is marked opaque only when the graphic is not transparent and the destination
      // covers the whole control. Example: a 32x32 centered picture in a 105x105 control gives the
      // rectangle (36,36)-(68,68), which does not cover the control, so csOpaque is cleared.
      if (!Graphic.Transparent && Dest.Left <= 0 && Dest.Top <= 0 && Dest.Right >= Width && Dest.Bottom >= Height)
        ControlStyle |= Borland.Vcl.Controls.TControlStyle.csOpaque;
      else
        ControlStyle &= ~Borland.Vcl.Controls.TControlStyle.csOpaque;
      // If a palette message went out while painting, Update forces the pending repaint to happen
      // at once.
      if (DoPaletteChange() && FDrawing)
        Update();
    }
    else
      ControlStyle &= ~Borland.Vcl.Controls.TControlStyle.csOpaque;
    // Invalidate is skipped during Paint so a change raised by drawing does not queue another
    // paint.
    if (!FDrawing)
      Invalidate();
  }
  
  internal bool FStretch;
  
  internal bool FCenter;
  
  /// <summary>
  /// Each of these setters does nothing when the value is unchanged; otherwise it stores the value
  /// and calls PictureChanged to redo layout, opacity and repaint.
  /// </summary>
  internal void SetCenter(bool Value) {
    if (FCenter != Value)
    {
      FCenter = Value;
      PictureChanged(this);
    }
  }
  
  /// <summary>
  /// Copies Value into the owned picture instead of replacing the reference, so FPicture stays the
  /// same object and keeps the OnChange and OnProgress handlers set in the constructor.
  /// </summary>
  internal void SetPicture(TPicture Value) {
    FPicture.Assign(Value);
  }
  
  internal void SetStretch(bool Value) {
    if (Value != FStretch)
    {
      FStretch = Value;
      PictureChanged(this);
    }
  }
  
  /// <summary>
  /// Read only by Progress; when set, partial images are drawn as loading reports redraw points.
  /// </summary>
  internal bool FIncrementalDisplay;
  
  internal bool FTransparent;
  
  internal void SetTransparent(bool Value) {
    if (Value != FTransparent)
    {
      FTransparent = Value;
      PictureChanged(this);
    }
  }
  
  /// <summary>
  /// True only while Paint is running. Paint saves the previous value and restores it, so nested
  /// calls leave the outer state intact.
  /// </summary>
  internal bool FDrawing;
  
  internal bool FProportional;
  
  internal void SetProportional(bool Value) {
    if (FProportional != Value)
    {
      FProportional = Value;
      PictureChanged(this);
    }
  }
  
  /// <summary>
  /// Always allows auto-sizing. At design time with an empty picture the requested size is left
  /// unchanged, so an image without a picture does not collapse to zero. Width follows the picture
  /// only for alNone, alLeft and alRight, and height only for alNone, alTop and alBottom; other
  /// alignments keep both requested values.
  /// </summary>
  protected internal override bool CanAutoSize(ref int NewWidth, ref int NewHeight) {
    bool result = default;
    result = true;
    if ((!(Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this).HasFlag(Borland.Vcl.Classes.TComponentState.csDesigning))) || (Picture.Width > 0 && Picture.Height > 0))
    {
      switch (Align)
      {
        case Borland.Vcl.Controls.TAlign.alNone:
        case Borland.Vcl.Controls.TAlign.alLeft:
        case Borland.Vcl.Controls.TAlign.alRight:
          
          NewWidth = Picture.Width;
          break;
      }
      switch (Align)
      {
        case Borland.Vcl.Controls.TAlign.alNone:
        case Borland.Vcl.Controls.TAlign.alTop:
        case Borland.Vcl.Controls.TAlign.alBottom:
          
          NewHeight = Picture.Height;
          break;
      }
    }
    return result;
  }
  
  /// <summary>
  /// Computes where the graphic is drawn in client coordinates. Stretch fills the client area.
  /// Proportional alone only shrinks a picture larger than the client; a smaller one stays at
  /// native size. Stretch and Proportional together scale up or down with the aspect ratio kept. A
  /// zero width or height with Stretch falls back to filling the client area.
  /// </summary>
  protected internal Borland.Vcl.Types.TRect DestRect() {
    Borland.Vcl.Types.TRect result = default;
    int w = Picture.Width, h = Picture.Height;
    int cw = ClientWidth, ch = ClientHeight;
    if (Stretch || (Proportional && (w > cw || h > ch)))
      if (Proportional && w > 0 && h > 0)
      {
        double aspect;
        aspect = (double)(w) / h;
        // Wide pictures are fitted to the width first and square or tall ones to the height, then
        // the other side is clamped. Example: a 400x200 picture in a 100x40 client has aspect 2,
        // so w=100 and h=50; 50 exceeds 40, so h=40 and w=80.
        if (w > h)
        {
          w = cw;
          h = (int)Borland.Delphi.System.Unit.aom(cw / aspect);
          if (h > ch)
          {
            h = ch;
            w = (int)Borland.Delphi.System.Unit.aom(ch * aspect);
          }
        }
        else
        {
          h = ch;
          w = (int)Borland.Delphi.System.Unit.aom(ch * aspect);
          if (w > cw)
          {
            w = cw;
            h = (int)Borland.Delphi.System.Unit.aom(cw / aspect);
          }
        }
      }
      else
      {
        w = cw;
        h = ch;
      }
    result.Left = 0;
    result.Top = 0;
    result.Right = w;
    result.Bottom = h;
    // Integer-division offset. Example: a 100x50 result in a 100x100 client moves to
    // (0,25)-(100,75). A 200-wide unscaled picture in a 100-wide client gets a left edge of -50,
    // so it overflows both sides equally.
    if (Center)
      Borland.Vcl.Types.Unit.OffsetRect(ref result, (cw - w) / 2, (ch - h) / 2);
    return result;
  }
  
  /// <summary>
  /// Returns true only when it has sent or posted WM_QUERYNEWPALETTE to the parent form and cleared
  /// PaletteModified. A graphic with a zero palette just has its flag cleared and returns false. If
  /// the form is not active or has no window handle, the flag stays set, so a later call can try
  /// again.
  /// </summary>
  protected internal bool DoPaletteChange() {
    const uint WM_QUERYNEWPALETTE = 0x030F;
    bool result = default;
    TGraphic Graphic;
    Borland.Vcl.Forms.TCustomForm ParentForm;
    result = false;
    Graphic = Picture.Graphic;
    if (Visible && !(Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this).HasFlag(Borland.Vcl.Classes.TComponentState.csLoading)) &&
    Graphic != null && Graphic.PaletteModified)
      if (Graphic.Palette == 0)
        Graphic.PaletteModified = false;
      else
      {
        ParentForm = Borland.Vcl.Forms.Unit.GetParentForm(this, true);
        if (ParentForm != null && ParentForm.Active && ParentForm.HandleAllocated())
        {
          // During Paint the message is dispatched at once through Perform; outside painting it is
          // queued with PostMessage, so the form handles it later.
          if (FDrawing)
            ParentForm.Perform(WM_QUERYNEWPALETTE, 0, 0);
          else
            Borland.Vcl.Windows.Unit.PostMessage(ParentForm.Handle, WM_QUERYNEWPALETTE, 0, 0);
          result = true;
          Graphic.PaletteModified = false;
        }
      }
    return result;
  }
  
  [return: Borland.Vcl.Windows.HPALETTE]
  protected internal override uint GetPalette() {
    uint result = default;
    result = 0;
    if (FPicture.Graphic != null)
      result = FPicture.Graphic.Palette;
    return result;
  }
  
  /// <summary>
  /// At design time a dashed, unfilled outline is drawn first so the control stays visible even
  /// with no picture. Then the graphic is drawn into DestRect with FDrawing raised, and the
  /// previous FDrawing value is restored even if drawing throws.
  /// </summary>
  protected internal override void Paint() {
    TCanvas Canvas;
    if (Borland.Vcl.Classes.TComponentHelper.get_ComponentState(this).HasFlag(Borland.Vcl.Classes.TComponentState.csDesigning))
    {
      Canvas = base.Canvas;
      Canvas.Pen.Style = Borland.Vcl.Graphics.TPenStyle.psDash;
      Canvas.Brush.Style = Borland.Vcl.Graphics.TBrushStyle.bsClear;
      Canvas.Rectangle(0, 0, Width, Height);
    }
    bool savedrawing;
    savedrawing = FDrawing;
    FDrawing = true;
    try
    {
      Canvas = base.Canvas;
      Canvas.StretchDraw(DestRect(), Picture.Graphic);
    }
    finally
    {
      FDrawing = savedrawing;
    }
  }
  
  /// <summary>
  /// Called through the picture's OnProgress while a graphic loads. With IncrementalDisplay on and
  /// a redraw requested, it either flushes the repaint after a palette message or paints directly.
  /// The user's OnProgress handler is called afterwards in every case, with the arguments passed
  /// through unchanged.
  /// </summary>
  protected internal virtual void Progress(object Sender, Borland.Vcl.Graphics.TProgressStage Stage, byte PercentDone, bool RedrawNow, [System.Runtime.InteropServices.In] Borland.Vcl.Types.TRect R, [System.Runtime.InteropServices.In] string Msg) {
    if (FIncrementalDisplay && RedrawNow)
      if (DoPaletteChange())
        Update();
      else
        Paint();
    if (FOnProgress != null)
      FOnProgress(Sender, Stage, PercentDone, RedrawNow, R, Msg);
  }
  
  /// <summary>
  /// Hooks the picture's notifications before the default 105x105 size is set; csReplicatable is
  /// added to the inherited control style.
  /// </summary>
  public TImage(System.ComponentModel.Component AOwner) : base(AOwner) {
    ControlStyle |= Borland.Vcl.Controls.TControlStyle.csReplicatable;
    FPicture = new TPicture();
    FPicture.set_OnChange(new TNotifyEvent(PictureChanged));
    FPicture.set_OnProgress(new TProgressEvent(Progress));
    Height = 105;
    Width = 105;
  }
  
  /// <summary>
  /// Disposed_ makes repeated calls do nothing; the owned picture is freed before base disposal
  /// runs.
  /// </summary>
  public override void Dispose() {
    if (!Disposed_)
    {
      FPicture.Free();
      base.Dispose();
      Disposed_ = true;
    }
  }
  
  
  [System.ComponentModel.Browsable(false)]
  public TCanvas Canvas {
    get {
      TCanvas result = default;
      result = GetCanvas();
      return result;
    }
  }
  
  /// <summary>
  /// Redeclares the inherited property with designer attributes; both accessors forward to base.
  /// The same pattern is used for Anchors, AutoSize, Constraints, the drag properties, Enabled,
  /// hint properties, PopupMenu and Visible.
  /// </summary>
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TAlign Align {
    get {
      Borland.Vcl.Controls.TAlign result = default;
      result = base.Align;
      return result;
    }
    set {
      base.Align = value;
    }
  }
  
  public new Borland.Vcl.Controls.TAnchors Anchors {
    get {
      Borland.Vcl.Controls.TAnchors result = default;
      result = base.Anchors;
      return result;
    }
    set {
      base.Anchors = value;
    }
  }
  
  /// <summary>
  /// Forwards the inherited decision on whether the value is stored; the other stored_ methods
  /// below do the same.
  /// </summary>
  public new bool stored_Anchors() => base.stored_Anchors();
  
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public new bool AutoSize {
    get {
      bool result = default;
      result = base.AutoSize;
      return result;
    }
    set {
      base.AutoSize = value;
    }
  }
  
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public bool Center {
    get {
      bool result = default;
      result = FCenter;
      return result;
    }
    set {
      SetCenter(value);
    }
  }
  
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TSizeConstraints Constraints {
    get {
      Borland.Vcl.Controls.TSizeConstraints result = default;
      result = base.Constraints;
      return result;
    }
    [param: System.Runtime.InteropServices.In]
    set {
      base.Constraints = value;
    }
  }
  
  [System.ComponentModel.DefaultValue((short)(-12))]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TCursor DragCursor {
    get {
      Borland.Vcl.Controls.TCursor result = default;
      result = base.DragCursor;
      return result;
    }
    set {
      base.DragCursor = value;
    }
  }
  
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TDragKind DragKind {
    get {
      Borland.Vcl.Controls.TDragKind result = default;
      result = base.DragKind;
      return result;
    }
    set {
      base.DragKind = value;
    }
  }
  
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Controls.TDragMode DragMode {
    get {
      Borland.Vcl.Controls.TDragMode result = default;
      result = base.DragMode;
      return result;
    }
    set {
      base.DragMode = value;
    }
  }
  
  public new bool Enabled {
    get {
      bool result = default;
      result = base.Enabled;
      return result;
    }
    set {
      base.Enabled = value;
    }
  }
  
  public new bool stored_Enabled() => base.stored_Enabled();
  
  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.DefaultValue((short)0)]
  public bool IncrementalDisplay {
    get {
      bool result = default;
      result = FIncrementalDisplay;
      return result;
    }
    set {
      FIncrementalDisplay = value;
    }
  }
  
  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.DefaultValue((short)(-1))]
  public new bool ParentShowHint {
    get {
      bool result = default;
      result = base.ParentShowHint;
      return result;
    }
    set {
      base.ParentShowHint = value;
    }
  }
  
  [System.ComponentModel.Browsable(true)]
  public TPicture Picture {
    get {
      TPicture result = default;
      result = FPicture;
      return result;
    }
    set {
      SetPicture(value);
    }
  }
  
  [System.ComponentModel.Browsable(true)]
  public new Borland.Vcl.Menus.TPopupMenu PopupMenu {
    get {
      Borland.Vcl.Menus.TPopupMenu result = default;
      result = base.PopupMenu;
      return result;
    }
    set {
      base.PopupMenu = value;
    }
  }
  
  [System.ComponentModel.Browsable(true)]
  [System.ComponentModel.DefaultValue((short)0)]
  public bool Proportional {
    get {
      bool result = default;
      result = FProportional;
      return result;
    }
    set {
      SetProportional(value);
    }
  }
  
  public new bool ShowHint {
    get {
      bool result = default;
      result = base.ShowHint;
      return result;
    }
    set {
      base.ShowHint = value;
    }
  }
  
  public new bool stored_ShowHint() => base.stored_ShowHint();
  
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public bool Stretch {
    get {
      bool result = default;
      result = FStretch;
      return result;
    }
    set {
      SetStretch(value);
    }
  }
  
  [System.ComponentModel.DefaultValue((short)0)]
  [System.ComponentModel.Browsable(true)]
  public bool Transparent {
    get {
      bool result = default;
      result = FTransparent;
      return result;
    }
    set {
      SetTransparent(value);
    }
  }
  
  public new bool Visible {
    get {
      bool result = default;
      result = base.Visible;
      return result;
    }
    set {
      base.Visible = value;
    }
  }
  
  public new bool stored_Visible() => base.stored_Visible();
  
  
  /// <summary>
  /// Synchronized locks on the instance, so these accessors are serialized against one another for
  /// the same control; each forwards to the inherited event storage.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public Borland.Vcl.Classes.TNotifyEvent get_OnClick() => base.get_OnClick();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void set_OnClick(Borland.Vcl.Classes.TNotifyEvent Value) => base.set_OnClick(Value);
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new bool stored_OnClick() => base.stored_OnClick();
  
  public new event TNotifyEvent OnClick { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnClick += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnClick -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Controls.TContextPopupEvent get_OnContextPopup() => base.get_OnContextPopup();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnContextPopup(Borland.Vcl.Controls.TContextPopupEvent Value) => base.set_OnContextPopup(Value);
  
  public new event Borland.Vcl.Controls.TContextPopupEvent OnContextPopup { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnContextPopup += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnContextPopup -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public Borland.Vcl.Classes.TNotifyEvent get_OnDblClick() => base.get_OnDblClick();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnDblClick(Borland.Vcl.Classes.TNotifyEvent Value) => base.set_OnDblClick(Value);
  
  public new event TNotifyEvent OnDblClick { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnDblClick += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnDblClick -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Controls.TDragDropEvent get_OnDragDrop() => base.get_OnDragDrop();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnDragDrop(Borland.Vcl.Controls.TDragDropEvent Value) => base.set_OnDragDrop(Value);
  
  public new event Borland.Vcl.Controls.TDragDropEvent OnDragDrop { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnDragDrop += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnDragDrop -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Controls.TDragOverEvent get_OnDragOver() => base.get_OnDragOver();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnDragOver(Borland.Vcl.Controls.TDragOverEvent Value) => base.set_OnDragOver(Value);
  
  public new event Borland.Vcl.Controls.TDragOverEvent OnDragOver { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnDragOver += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnDragOver -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Controls.TEndDragEvent get_OnEndDock() => base.get_OnEndDock();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnEndDock(Borland.Vcl.Controls.TEndDragEvent Value) => base.set_OnEndDock(Value);
  
  public new event Borland.Vcl.Controls.TEndDragEvent OnEndDock { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnEndDock += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnEndDock -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Controls.TEndDragEvent get_OnEndDrag() => base.get_OnEndDrag();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnEndDrag(Borland.Vcl.Controls.TEndDragEvent Value) => base.set_OnEndDrag(Value);
  
  public new event Borland.Vcl.Controls.TEndDragEvent OnEndDrag { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnEndDrag += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnEndDrag -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public Borland.Vcl.Controls.TMouseEvent get_OnMouseDown() => base.get_OnMouseDown();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnMouseDown(Borland.Vcl.Controls.TMouseEvent Value) => base.set_OnMouseDown(Value);
  
  public new event Borland.Vcl.Controls.TMouseEvent OnMouseDown { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnMouseDown += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnMouseDown -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() => base.get_OnMouseMove();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnMouseMove(Borland.Vcl.Controls.TMouseMoveEvent Value) => base.set_OnMouseMove(Value);
  
  public new event Borland.Vcl.Controls.TMouseMoveEvent OnMouseMove { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnMouseMove += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnMouseMove -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public Borland.Vcl.Controls.TMouseEvent get_OnMouseUp() => base.get_OnMouseUp();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnMouseUp(Borland.Vcl.Controls.TMouseEvent Value) => base.set_OnMouseUp(Value);
  
  public new event Borland.Vcl.Controls.TMouseEvent OnMouseUp { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnMouseUp += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnMouseUp -= value; } }
  
  
  /// <summary>
  /// OnProgress is stored in FOnProgress rather than inherited storage.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public TProgressEvent get_OnProgress() => FOnProgress;
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public void set_OnProgress(TProgressEvent Value) => FOnProgress = Value;
  
  /// <summary>
  /// Single-slot event: add replaces any existing handler, and remove clears the slot only when the
  /// given delegate equals the current one; otherwise it does nothing.
  /// </summary>
  public event TProgressEvent OnProgress { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { set_OnProgress(value); } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { if (get_OnProgress() == value) set_OnProgress(default); } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Borland.Vcl.Controls.TStartDockEvent get_OnStartDock() => base.get_OnStartDock();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnStartDock(Borland.Vcl.Controls.TStartDockEvent Value) => base.set_OnStartDock(Value);
  
  public new event Borland.Vcl.Controls.TStartDockEvent OnStartDock { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnStartDock += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnStartDock -= value; } }
  
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public Borland.Vcl.Controls.TStartDragEvent get_OnStartDrag() => base.get_OnStartDrag();
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnStartDrag(Borland.Vcl.Controls.TStartDragEvent Value) => base.set_OnStartDrag(Value);
  
  public new event Borland.Vcl.Controls.TStartDragEvent OnStartDrag { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { base.OnStartDrag += value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { base.OnStartDrag -= value; } }
  /// <summary>
  /// Forces the Unit class constructor to run before TImage is first used.
  /// </summary>
  static TImage() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }
  
  /// <summary>
  /// Class descriptor for TImage: it records TImage's type handle and its parent descriptor, and
  /// creates instances through an overridden factory method.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  [System.CLSCompliant(false)]
  public class pl : Borland.Vcl.Controls.TGraphicControl.ll
  {
    /// <summary>
    /// Single shared descriptor, created in the static constructor.
    /// </summary>
    public static TImage.pl ans;
    
    public pl() {
      FInstanceTypeHandle = typeof(TImage).TypeHandle;
      FClassParent = Borland.Vcl.Controls.TGraphicControl.ll.aju;
    }
    /// <summary>
    /// Builds the shared descriptor, then makes sure TImage's own static constructor has run.
    /// </summary>
    static pl() {
      ans = new TImage.pl();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TImage).TypeHandle);
    }
    /// <summary>
    /// Factory override that constructs a TImage with the given owner.
    /// </summary>
    public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TImage(AOwner);
  }
  
}
}
