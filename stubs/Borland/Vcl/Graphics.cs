// Stand-in for Borland VCL unit Graphics: only the members the shipped VCL units call.
using System;
using System.Collections.Generic;
using System.IO;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Types;
using SD = System.Drawing;
using WinApi = Borland.Vcl.Windows.Unit;

namespace Borland.Vcl.Graphics
{
    /// <summary>
    /// Only two pen styles are declared, and they keep VCL's ordinals 0 and 1. VCL's TPenStyle goes
    /// on with psDot, psDashDot, psDashDotDot, psClear and psInsideFrame.
    /// </summary>
    public enum TPenStyle
    {
        psSolid,
        psDash
    }

    public enum TBrushStyle
    {
        bsSolid,
        bsClear
    }

    public enum TProgressStage
    {
        psStarting,
        psRunning,
        psEnding
    }

    public delegate void TProgressEvent(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, TRect R, string Msg);

    /// <summary>
    /// The alias "class of TGraphic": a graphic metaclass, passed as TGraphic.fy.
    /// </summary>
    public class TGraphicClass : TUniqueTypeModifier
    {
    }

    /// <summary>
    /// What TPicture.DefineProperties hands to its HasDataToWrite.
    /// </summary>
    internal struct cn
    {
        public TFiler Filer;
    }

    /// <summary>
    /// A font, kept as a System.Drawing font; its handle (made on first use) is the GDI handle of
    /// that font, and setting a handle takes the font behind it.
    /// </summary>
    public class TFont : IDisposable
    {
        internal SD.Font FFont;
        internal uint FHandle;
        internal TNotifyEvent FOnChange;

        internal TFont(SD.Font AFont)
        {
            FFont = AFont;
        }

        public uint Handle
        {
            get
            {
                if (FHandle == 0) FHandle = WinApi.AddGdiObject(FFont);
                return FHandle;
            }
            set
            {
                SD.Font Font = WinApi.GetGdiObject(value) as SD.Font;
                if (Font == null || value == FHandle) return;
                SetFont(Font);
                FHandle = value;
                Changed();
            }
        }

        internal void Assign(TFont Source)
        {
            SetFont(Source.FFont);
            Changed();
        }

        private void SetFont(SD.Font AFont)
        {
            if (FHandle != 0) WinApi.DeleteObject(FHandle);
            FHandle = 0;
            FFont = AFont;
        }

        private void Changed()
        {
            if (FOnChange != null) FOnChange(this);
        }

        public void Dispose()
        {
            if (FHandle != 0) WinApi.DeleteObject(FHandle);
            FHandle = 0;
        }
    }

    public class TPen
    {
        public TPenStyle Style;
    }

    public class TBrush
    {
        public TBrushStyle Style;
    }

    /// <summary>
    /// A drawing surface: while a control paints or for a bitmap, FGraphics is the System.Drawing
    /// surface drawn on. Its handle is a device context with the canvas font selected, which text
    /// is measured with. The pen draws black and the brush fills white.
    /// </summary>
    public class TCanvas : IDisposable
    {
        internal SD.Graphics FGraphics;
        internal uint FHandle;
        private readonly TFont FFont = new TFont(System.Windows.Forms.Control.DefaultFont);
        private readonly TPen FPen = new TPen();
        private readonly TBrush FBrush = new TBrush();

        [Borland.Vcl.Windows.HDC]
        public uint Handle
        {
            get
            {
                if (FHandle == 0) FHandle = WinApi.CreateCompatibleDC(0);
                WinApi.SelectObject(FHandle, FFont.Handle);
                return FHandle;
            }
        }

        /// <summary>
        /// Setting the font copies the given one.
        /// </summary>
        public TFont Font
        {
            get { return FFont; }
            set { FFont.Assign(value); }
        }

        public TPen Pen => FPen;

        public TBrush Brush => FBrush;

        public void Rectangle(int X1, int Y1, int X2, int Y2)
        {
            // With no drawing surface the call draws nothing and raises nothing. VCL's TCanvas
            // raises EInvalidOperation when it has no handle to draw on.
            if (FGraphics == null) return;
            if (FBrush.Style != TBrushStyle.bsClear) FGraphics.FillRectangle(SD.Brushes.White, X1, Y1, X2 - X1, Y2 - Y1);
            using (SD.Pen Pen = new SD.Pen(SD.Color.Black))
            {
                if (FPen.Style == TPenStyle.psDash) Pen.DashStyle = SD.Drawing2D.DashStyle.Dash;
                FGraphics.DrawRectangle(Pen, X1, Y1, X2 - X1 - 1, Y2 - Y1 - 1);
            }
        }

        /// <summary>
        /// Draws the graphic stretched into the rectangle; no graphic draws nothing.
        /// </summary>
        public void StretchDraw(TRect Rect, TGraphic Graphic)
        {
            if (Graphic != null && FGraphics != null) Graphic.Draw(this, Rect);
        }

        public void Dispose()
        {
            if (FHandle != 0) WinApi.DeleteDC(FHandle);
            FHandle = 0;
            FFont.Dispose();
        }
    }

    /// <summary>
    /// A picture of some kind (bitmap, icon, metafile), drawn with Draw and stored with
    /// LoadFromStream and SaveToStream. None of them has a palette here.
    /// </summary>
    public abstract class TGraphic : MarshalByRefObject, IDisposable
    {
        internal TNotifyEvent FOnChange;
        internal TProgressEvent FOnProgress;
        internal bool FTransparent;

        public void set_OnChange(TNotifyEvent Value) => FOnChange = Value;

        public void set_OnProgress(TProgressEvent Value) => FOnProgress = Value;

        protected internal virtual void Changed(object Sender)
        {
            if (FOnChange != null) FOnChange(this);
        }

        public int Width { get { return GetWidth(); } set { SetWidth(value); } }

        public int Height { get { return GetHeight(); } set { SetHeight(value); } }

        protected internal abstract int GetWidth();

        protected internal abstract int GetHeight();

        protected internal abstract void SetWidth(int Value);

        protected internal abstract void SetHeight(int Value);

        public bool Transparent
        {
            get { return GetTransparent(); }
            set
            {
                if (value == FTransparent) return;
                FTransparent = value;
                Changed(this);
            }
        }

        protected internal virtual bool GetTransparent() => FTransparent;

        public bool PaletteModified { get; set; }

        public uint Palette => 0;

        public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

        protected internal abstract void Draw(TCanvas ACanvas, TRect Rect);

        public abstract void LoadFromStream(TStream Stream);

        public abstract void SaveToStream(TStream Stream);

        protected internal void ReadData(TStream Stream) => LoadFromStream(Stream);

        protected internal void WriteData(TStream Stream) => SaveToStream(Stream);

        public void LoadFromFile(string FileName)
        {
            using (FileStream Stream = File.OpenRead(FileName)) LoadFromStream(new TStream(Stream));
        }

        public void SaveToFile(string FileName)
        {
            using (FileStream Stream = File.Create(FileName)) SaveToStream(new TStream(Stream));
        }

        /// <summary>
        /// No graphic here has a clipboard format (Unit.ClipboardFormats starts empty).
        /// </summary>
        public void LoadFromClipboardFormat(ushort AFormat, int AData, uint APalette) => Unit.InvalidGraphic(Borland.Vcl.Consts.Unit.SUnknownClipboardFormat);

        public void SaveToClipboardFormat(ref ushort AFormat, ref int AData, ref uint APalette) => Unit.InvalidGraphic(Borland.Vcl.Consts.Unit.SUnknownClipboardFormat);

        public g ClassType() => TObjectHelper.ClassType(this);

        public static string ClassName(fy Self) => TObjectHelper.ClassName(Self);

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// A graphic metaclass: CreateInstance makes a new, empty graphic of its class.
        /// </summary>
        public class fy : g
        {
            public virtual object CreateInstance() => Activator.CreateInstance(InstanceType());
        }
    }

    public class TBitmap : TGraphic
    {
        internal SD.Bitmap FImage;
        internal int FWidth;
        internal int FHeight;
        internal TCanvas FCanvas;

        protected internal override int GetWidth() => FWidth;

        protected internal override int GetHeight() => FHeight;

        protected internal override void SetWidth(int Value) => SetSize(Value, FHeight);

        protected internal override void SetHeight(int Value) => SetSize(FWidth, Value);

        /// <summary>
        /// A new size gives a new, blank image; while the size has no area there is no image.
        /// </summary>
        private void SetSize(int AWidth, int AHeight)
        {
            // Resizing throws away the old pixels and starts from a blank image. Example: a 10 by
            // 10 bitmap set to width 20 becomes an empty 20 by 10 one. VCL's TBitmap keeps the
            // existing picture in the part that still fits.
            SetImage(AWidth > 0 && AHeight > 0 ? new SD.Bitmap(AWidth, AHeight) : null);
            FWidth = AWidth;
            FHeight = AHeight;
            Changed(this);
        }

        /// <summary>
        /// Takes the image (or none), with its size.
        /// </summary>
        private void SetImage(SD.Bitmap AImage)
        {
            if (FCanvas != null && FCanvas.FGraphics != null)
            {
                FCanvas.FGraphics.Dispose();
                FCanvas.FGraphics = null;
            }
            if (FImage != null) FImage.Dispose();
            FImage = AImage;
            FWidth = AImage == null ? 0 : AImage.Width;
            FHeight = AImage == null ? 0 : AImage.Height;
        }

        /// <summary>
        /// Draws on the image.
        /// </summary>
        public TCanvas Canvas
        {
            get
            {
                if (FCanvas == null) FCanvas = new TCanvas();
                if (FCanvas.FGraphics == null && FImage != null) FCanvas.FGraphics = SD.Graphics.FromImage(FImage);
                return FCanvas;
            }
        }

        protected internal override void Draw(TCanvas ACanvas, TRect Rect)
        {
            // The Transparent flag is not consulted, so every pixel is drawn. VCL's TBitmap.Draw
            // leaves out pixels of the transparent colour when Transparent is set.
            if (FImage != null) ACanvas.FGraphics.DrawImage(FImage, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top);
        }

        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TBitmap)
            {
                SD.Bitmap Image = ((TBitmap)Source).FImage;
                SetImage(Image == null ? null : new SD.Bitmap(Image));
                Changed(this);
            }
            else base.Assign(Source);
        }

        public override void LoadFromStream(TStream Stream)
        {
            // System.Drawing's Bitmap decodes any image format GDI+ can read, such as PNG or JPEG,
            // so those load here too. VCL's TBitmap reads only the Windows bitmap format and
            // rejects others.
            using (SD.Bitmap Loaded = new SD.Bitmap(Stream.FStream)) SetImage(new SD.Bitmap(Loaded));
            Changed(this);
        }

        public override void SaveToStream(TStream Stream)
        {
            if (FImage != null) FImage.Save(Stream.FStream, SD.Imaging.ImageFormat.Bmp);
        }

        public override void Dispose()
        {
            SetImage(null);
            if (FCanvas != null) FCanvas.Dispose();
        }

        public class gq : fy
        {
            public static gq afd = new gq();

            public gq()
            {
                FInstanceTypeHandle = typeof(TBitmap).TypeHandle;
            }
        }
    }

    /// <summary>
    /// An icon: its handle is the GDI handle of a System.Drawing icon (from LoadIcon or a load).
    /// Icons are always drawn through their own mask, and their size is fixed.
    /// </summary>
    public class TIcon : TGraphic
    {
        internal SD.Icon FIcon;
        internal uint FHandle;

        public uint Handle
        {
            get { return FHandle; }
            set
            {
                FHandle = value;
                FIcon = WinApi.GetGdiObject(value) as SD.Icon;
                Changed(this);
            }
        }

        protected internal override int GetWidth() => FIcon == null ? 0 : FIcon.Width;

        protected internal override int GetHeight() => FIcon == null ? 0 : FIcon.Height;

        protected internal override void SetWidth(int Value) => Unit.InvalidGraphic(Borland.Vcl.Consts.Unit.SChangeIconSize);

        protected internal override void SetHeight(int Value) => Unit.InvalidGraphic(Borland.Vcl.Consts.Unit.SChangeIconSize);

        protected internal override bool GetTransparent() => true;

        protected internal override void Draw(TCanvas ACanvas, TRect Rect)
        {
            if (FIcon != null) ACanvas.FGraphics.DrawIcon(FIcon, new SD.Rectangle(Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top));
        }

        /// <summary>
        /// Icons share the image they are assigned.
        /// </summary>
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TIcon)
            {
                FIcon = ((TIcon)Source).FIcon;
                FHandle = ((TIcon)Source).FHandle;
                Changed(this);
            }
            else base.Assign(Source);
        }

        public override void LoadFromStream(TStream Stream)
        {
            FIcon = new SD.Icon(Stream.FStream);
            FHandle = WinApi.AddGdiObject(FIcon);
            Changed(this);
        }

        public override void SaveToStream(TStream Stream)
        {
            if (FIcon != null) FIcon.Save(Stream.FStream);
        }

        public class gz : fy
        {
            public static gz afm = new gz();

            public gz()
            {
                FInstanceTypeHandle = typeof(TIcon).TypeHandle;
            }
        }
    }

    /// <summary>
    /// A metafile, kept as the bytes it was loaded from; its size is the size it is shown at.
    /// </summary>
    public class TMetafile : TGraphic
    {
        internal byte[] FData;
        internal int FWidth;
        internal int FHeight;

        protected internal override int GetWidth() => FWidth;

        protected internal override int GetHeight() => FHeight;

        protected internal override void SetWidth(int Value)
        {
            FWidth = Value;
            Changed(this);
        }

        protected internal override void SetHeight(int Value)
        {
            FHeight = Value;
            Changed(this);
        }

        protected internal override void Draw(TCanvas ACanvas, TRect Rect)
        {
            if (FData == null) return;
            using (MemoryStream Stream = new MemoryStream(FData))
            using (SD.Imaging.Metafile Metafile = new SD.Imaging.Metafile(Stream))
                ACanvas.FGraphics.DrawImage(Metafile, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top);
        }

        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TMetafile)
            {
                TMetafile Metafile = (TMetafile)Source;
                FData = Metafile.FData;
                FWidth = Metafile.FWidth;
                FHeight = Metafile.FHeight;
                Changed(this);
            }
            else base.Assign(Source);
        }

        public override void LoadFromStream(TStream Stream)
        {
            MemoryStream Data = new MemoryStream();
            Stream.FStream.CopyTo(Data);
            using (MemoryStream Copy = new MemoryStream(Data.ToArray()))
            using (SD.Imaging.Metafile Metafile = new SD.Imaging.Metafile(Copy))
            {
                FWidth = Metafile.Width;
                FHeight = Metafile.Height;
            }
            FData = Data.ToArray();
            Changed(this);
        }

        public override void SaveToStream(TStream Stream)
        {
            if (FData != null) Stream.FStream.Write(FData, 0, FData.Length);
        }

        public class fx : fy
        {
            public static fx aek = new fx();

            public fx()
            {
                FInstanceTypeHandle = typeof(TMetafile).TypeHandle;
            }
        }
    }

    /// <summary>
    /// The graphic classes registered for file extensions (TPicture.RegisterFileFormat).
    /// </summary>
    public class TFileFormatsList
    {
        private class TFileFormat
        {
            internal string Extension;
            internal string Description;
            internal string DescriptionResID;
            internal TGraphic.fy GraphicClass;
        }

        /// <summary>
        /// The list starts empty and holds only what is added to it. VCL's TFileFormatsList
        /// constructor registers its own classes for wmf, emf, ico and bmp first.
        /// </summary>
        private readonly List<TFileFormat> FFormats = new List<TFileFormat>();

        public void Add(string Ext, string Desc, string DescResID, TGraphic.fy AClass)
        {
            TFileFormat Format = new TFileFormat();
            Format.Extension = Ext;
            Format.Description = Desc;
            Format.DescriptionResID = DescResID;
            Format.GraphicClass = AClass;
            FFormats.Add(Format);
        }

        public TGraphic.fy FindExt(string Ext)
        {
            foreach (TFileFormat Format in FFormats)
                if (string.Equals(Format.Extension, Ext, StringComparison.OrdinalIgnoreCase)) return Format.GraphicClass;
            return null;
        }

        public TGraphic.fy FindClassName(string ClassName)
        {
            foreach (TFileFormat Format in FFormats)
                if (string.Equals(TGraphic.ClassName(Format.GraphicClass), ClassName, StringComparison.OrdinalIgnoreCase)) return Format.GraphicClass;
            return null;
        }

        /// <summary>
        /// Removes the entries of the class and of its descendants.
        /// </summary>
        public void Remove(TGraphic.fy AClass) => FFormats.RemoveAll(Format => TObjectHelper.InheritsFrom(Format.GraphicClass, AClass));
    }

    /// <summary>
    /// The graphic classes registered for clipboard formats (TPicture.RegisterClipboardFormat).
    /// </summary>
    public class TClipboardFormats
    {
        private readonly List<KeyValuePair<ushort, TGraphic.fy>> FFormats = new List<KeyValuePair<ushort, TGraphic.fy>>();

        public void Add(ushort AFormat, TGraphic.fy AClass) => FFormats.Add(new KeyValuePair<ushort, TGraphic.fy>(AFormat, AClass));

        public TGraphic.fy FindFormat(ushort AFormat)
        {
            foreach (KeyValuePair<ushort, TGraphic.fy> Format in FFormats)
                if (Format.Key == AFormat) return Format.Value;
            return null;
        }

        public void Remove(TGraphic.fy AClass) => FFormats.RemoveAll(Format => TObjectHelper.InheritsFrom(Format.Value, AClass));
    }

    public class EInvalidGraphic : Exception
    {
        public EInvalidGraphic(string Message) : base(Message)
        {
        }

        /// <summary>
        /// A new exception of the class Self, with Msg formatted with Args.
        /// </summary>
        public static EInvalidGraphic CreateFmt(gb Self, string Msg, object[] Args) => (EInvalidGraphic)Activator.CreateInstance(Self.InstanceType(), Borland.Vcl.SysUtils.Unit.Format(Msg, Args));

        public class gb : g
        {
            public static gb aeo = new gb();

            public gb()
            {
                FInstanceTypeHandle = typeof(EInvalidGraphic).TypeHandle;
            }
        }
    }

    public class Unit
    {
        internal static TFileFormatsList FileFormats;
        internal static TClipboardFormats ClipboardFormats;

        internal static TFileFormatsList GetFileFormats()
        {
            if (FileFormats == null) FileFormats = new TFileFormatsList();
            return FileFormats;
        }

        internal static TClipboardFormats GetClipboardFormats()
        {
            if (ClipboardFormats == null) ClipboardFormats = new TClipboardFormats();
            return ClipboardFormats;
        }

        internal static void InvalidGraphic(string Str)
        {
            throw new EInvalidGraphic(Str);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// Free for a graphic that may be nil, as TObject.Free allows (the shipped units call it so).
    /// </summary>
    public static class TGraphicHelper
    {
        public static void Free(this Borland.Vcl.Graphics.TGraphic Self) => Borland.Delphi.System.TObjectHelper.Free(Self);
    }
}
