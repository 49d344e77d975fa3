/*
 * Keeps at most one graphic (bitmap, icon, metafile or any class found in the format registries)
 * and replaces it on each load from a file, stream, clipboard data or another object. Each path
 * builds the new graphic completely before freeing the old one, wires its OnChange and OnProgress
 * back to this picture, and then calls Changed, which raises FOnChange and then FNotify. The typed
 * Bitmap, Icon and Metafile getters go through ForceType, which swaps in an empty graphic of the
 * asked-for class when the current one is of another class. For streaming, DefineProperties
 * registers a "Data" property whose layout is one length byte, the graphic's class name, and then
 * the graphic's own data.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Windows;
using Borland.Vcl.Controls;
using Borland.Vcl.Types;
using Borland.Vcl.SysUtils;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Consts;

namespace Borland.Vcl.Graphics
{
public class TPicture : MarshalByRefObject, IStreamPersist, IDisposable, ac
{
	/// <summary>
	/// The owned graphic, or null when empty; it is freed when it is replaced or the picture is
	/// disposed.
	/// </summary>
	internal TGraphic FGraphic;
	internal TNotifyEvent FOnChange;
	/// <summary>
	/// Set through PictureAdapter; it is told of each change after FOnChange.
	/// </summary>
	internal IChangeNotifier FNotify;
	internal TProgressEvent FOnProgress;
	protected internal bool Disposed_;
	/// <summary>
	/// Replaces the graphic only when it is not an instance of the requested class, and a null
	/// graphic never is. For example, a picture that holds an icon and is asked for Bitmap loses
	/// the icon and gets a new empty bitmap. A picture that already holds a bitmap keeps it, and
	/// Changed is not raised.
	/// </summary>
	internal void ForceType([TAliasType(typeof(TGraphicClass))] TGraphic.fy GraphicType)
	{
		if (!GraphicType.InstanceType().IsInstanceOfType(Graphic))
		{
			FGraphic.Free();
			FGraphic = null;
			FGraphic = GraphicType.CreateInstance() as TGraphic;
			FGraphic.set_OnChange(Changed);
			FGraphic.set_OnProgress(Progress);
			Changed(this);
		}
	}
	
	internal TBitmap GetBitmap()
	{
		ForceType(TBitmap.gq.afd);
		return Graphic as TBitmap;
	}
	
	/// <summary>
	/// Returns 0 when the picture is empty.
	/// </summary>
	internal int GetHeight()
	{
		int result = 0;
		if (FGraphic != null) result = FGraphic.Height;
		return result;
	}
	
	internal TIcon GetIcon()
	{
		ForceType(TIcon.gz.afm);
		return Graphic as TIcon;
	}
	
	internal TMetafile GetMetafile()
	{
		ForceType(TMetafile.fx.aek);
		return Graphic as TMetafile;
	}
	
	internal int GetWidth()
	{
		int result = 0;
		if (FGraphic != null) result = FGraphic.Width;
		return result;
	}
	
	/// <summary>
	/// Reads the layout that WriteData writes. A class name that FindClassName does not resolve
	/// leaves the picture empty.
	/// </summary>
	internal void ReadData(TStream Stream)
	{
		TGraphic NewGraphic;
		TGraphic.fy GraphicClass;
		string LocalClassName;
		byte L = 0;
		// The name length is one byte, so the name can be at most 255 bytes.
		Stream.Read(ref L, 1);
		byte[] TempS = new byte[L];
		Stream.Read(ref TempS, L);
		LocalClassName = Borland.Delphi.System.Unit.StringOf(TempS);
		GraphicClass = Unit.FileFormats.FindClassName(LocalClassName);
		NewGraphic = null;
		if (GraphicClass != null)
		{
			NewGraphic = GraphicClass.CreateInstance() as TGraphic;
			// If the new graphic fails to read, it is freed and the exception is rethrown before
			// FGraphic is touched, so the current graphic stays in place.
			try
			{
				NewGraphic.ReadData(Stream);
			}
			catch (Exception TempException)
			{
				// A non-Exception throw arrives wrapped in RuntimeWrappedException; the wrapped
				// object is unwrapped and stored before rethrowing.
				object TempObject = TempException is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) TempException).WrappedException : TempException;
				Borland.Delphi.System.Unit.aoj = TempObject;
				NewGraphic.Free();
				throw;
			}
		}
		// The old graphic is freed only after the new one has been read in full.
		FGraphic.Free();
		FGraphic = NewGraphic;
		if (NewGraphic != null)
		{
			NewGraphic.set_OnChange(Changed);
			NewGraphic.set_OnProgress(Progress);
		}
		Changed(this);
	}

	internal void SetBitmap(TBitmap Value) => SetGraphic(Value);
	/// <summary>
	/// Copies Value into a new instance of Value's own class through Assign, so the picture never
	/// holds the caller's object and the caller still owns Value. A null Value empties the picture.
	/// </summary>
	internal void SetGraphic(TGraphic Value)
	{
		TGraphic Temp = null;
		if (Value != null)
		{
			Temp = (Value.ClassType() as TGraphic.fy).CreateInstance() as TGraphic;
			Temp.Assign(Value);
			Temp.set_OnChange(Changed);
			Temp.set_OnProgress(Progress);
		}
		try
		{
			FGraphic.Free();
			FGraphic = Temp;
			Changed(this);
		}
		catch (Exception TempException2)
		{
			object TempObject2 = TempException2 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) TempException2).WrappedException : TempException2;
			Borland.Delphi.System.Unit.aoj = TempObject2;
			Temp.Free();
			throw;
		}
	}

	internal void SetIcon(TIcon Value) => SetGraphic(Value);
	internal void SetMetafile(TMetafile Value) => SetGraphic(Value);
	/// <summary>
	/// Writes a length byte, then the class name bytes, then the graphic's data. An empty picture
	/// writes a single zero length byte and nothing more.
	/// </summary>
	internal void WriteData(TStream Stream)
	{
		int l;
		string TempEA;
		if (Graphic != null) TempEA = TGraphic.ClassName(Borland.Delphi.System.Unit.aov(Graphic) as TGraphic.fy); else TempEA = "";
		byte[] TempB = Borland.Delphi.System.Unit.BytesOf(TempEA);
		l = TempB != null ? TempB.Length : 0;
		Stream.Write(l, 1);
		Stream.Write(TempB, l);
		if (Graphic != null) Graphic.WriteData(Stream);
	}

	/// <summary>
	/// When the current graphic is an instance of Dest's class, the graphic is assigned into Dest;
	/// for example, a picture holding a bitmap copies into a TBitmap. Any other Dest goes to the
	/// default handling.
	/// </summary>
	protected internal virtual void AssignTo(MarshalByRefObject Dest)
	{
		if (TObjectHelper.ClassType(Dest).InstanceType().IsInstanceOfType(Graphic)) (Borland.Delphi.System.Unit.aos(Dest, typeof(TPersistentHelper)) as ac).Assign(Graphic); else TPersistentHelper.AssignTo(this, Dest);
	}
	void ac.AssignTo(MarshalByRefObject Dest)
	{
			this.AssignTo(Dest);
	}

	/// <summary>
	/// Always passes the picture as sender, whatever Sender is, so handlers see the picture and not
	/// the graphic that changed.
	/// </summary>
	protected internal virtual void Changed(object Sender)
	{
		if (FOnChange != null) FOnChange(this);
		if (FNotify != null) FNotify.Changed();
	}
	protected internal virtual void DefineProperties(TFiler Filer)
	{
		var TempContext = new cn();
		TempContext.Filer = Filer;
		// HasDataToWrite decides whether the filer stores "Data" at all.
		TempContext.Filer.DefineBinaryProperty("Data", ReadData, WriteData, HasDataToWrite(this, ref TempContext));
	}
	void ac.DefineProperties(TFiler Filer)
	{
			this.DefineProperties(Filer);
	}
	/// <summary>
	/// Unlike Changed, this forwards the original Sender, which is normally the graphic.
	/// </summary>
	protected internal virtual void Progress(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, [In] TRect R, [In] string Msg)
	{
		if (FOnProgress != null) FOnProgress(Sender, Stage, PercentDone, RedrawNow, R, Msg);
	}
	
	/// <summary>
	/// Goes through Bitmap, so a non-bitmap graphic is first replaced by an empty bitmap. Saving
	/// through Bitmap does the same.
	/// </summary>
	protected internal void LoadFromStream(TStream Stream) => Bitmap.LoadFromStream(Stream);
	void IStreamPersist.LoadFromStream(TStream Stream)
	{
			this.LoadFromStream(Stream);
	}
	protected internal void SaveToStream(TStream Stream) => Bitmap.SaveToStream(Stream);
	void IStreamPersist.SaveToStream(TStream Stream)
	{
			this.SaveToStream(Stream);
	}
	/// <summary>
	/// Makes sure the file and clipboard format registries exist before any lookup.
	/// </summary>
	public TPicture()
	{
		TPersistentHelper.Create(this);
		Unit.GetFileFormats();
		Unit.GetClipboardFormats();
	}
	
	/// <summary>
	/// Disposed_ makes sure the graphic is freed at most once.
	/// </summary>
	public virtual void Dispose()
	{
		if (!Disposed_)
		{
			FGraphic.Free();
			Disposed_ = true;
		}
	}

	/// <summary>
	/// Picks the graphic class from the file's extension in FileFormats. An unregistered extension
	/// throws EInvalidGraphic, and the extension is named in the message.
	/// </summary>
	public void LoadFromFile([In] string Filename)
	{
		TGraphic NewGraphic;
		TGraphic.fy GraphicClass;
		string TempEB = Borland.Vcl.SysUtils.Unit.ExtractFileExt(Filename);
		Borland.Delphi.System.Unit.apr(ref TempEB, 1, 1);
		GraphicClass = Unit.FileFormats.FindExt(TempEB);
		if (GraphicClass == null)
		{
			throw EInvalidGraphic.CreateFmt(EInvalidGraphic.gb.aeo, Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SUnknownExtension"), new object[]{TempEB});
		}
		 NewGraphic = GraphicClass.CreateInstance() as TGraphic;
		try
		{
			// Progress is wired before loading so that load progress reaches OnProgress. OnChange
			// is wired only after a successful load, so changes made while loading do not raise
			// the picture's OnChange.
			NewGraphic.set_OnProgress(Progress);
			NewGraphic.LoadFromFile(Filename);
		}
		catch (Exception TempException5)
		{
			object TempObject5 = TempException5 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) TempException5).WrappedException : TempException5;
			Borland.Delphi.System.Unit.aoj = TempObject5;
			NewGraphic.Free();
			throw;
		}
		// The old graphic is released only after the file has loaded; a failed load keeps it.
		FGraphic.Free();
		FGraphic = NewGraphic;
		FGraphic.set_OnChange(Changed);
		Changed(this);
	}
	
	/// <summary>
	/// Does nothing when the picture is empty.
	/// </summary>
	public void SaveToFile([In] string Filename)
	{
		if (FGraphic != null) FGraphic.SaveToFile(Filename);
	}
	
	/// <summary>
	/// Follows the same pattern as LoadFromFile, but the class comes from the clipboard format
	/// registry. An unknown format is reported through InvalidGraphic.
	/// </summary>
	public void LoadFromClipboardFormat(ushort AFormat, int AData, [HPALETTE] uint APalette)
	{
		TGraphic NewGraphic;
		TGraphic.fy GraphicClass = Unit.ClipboardFormats.FindFormat(AFormat);
		if (GraphicClass == null) Unit.InvalidGraphic(Borland.Delphi.System.Unit.aok(typeof(Borland.Vcl.Consts.Unit), "Borland.Vcl.Consts:SUnknownClipboardFormat"));
		NewGraphic = GraphicClass.CreateInstance() as TGraphic;
		try
		{
			NewGraphic.set_OnProgress(Progress);
			NewGraphic.LoadFromClipboardFormat(AFormat, AData, APalette);
		}
		catch (Exception TempException6)
		{
			object TempObject6 = TempException6 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) TempException6).WrappedException : TempException6;
			Borland.Delphi.System.Unit.aoj = TempObject6;
			NewGraphic.Free();
			throw;
		}
		FGraphic.Free();
		FGraphic = NewGraphic;
		FGraphic.set_OnChange(Changed);
		Changed(this);
	}
	
	/// <summary>
	/// Leaves all three ref arguments unchanged when the picture is empty.
	/// </summary>
	public void SaveToClipboardFormat(ref ushort AFormat, ref int AData, [HPALETTE] ref uint APalette)
	{
		if (FGraphic != null) FGraphic.SaveToClipboardFormat(ref AFormat, ref AData, ref APalette);
	}
	
	/// <summary>
	/// A class reference for TPicture. Its static constructor creates the shared Instance and runs
	/// TPicture's static constructor, and CreateInstance returns a new picture.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class MetaClass : Borland.Delphi.System.g
	{
		public static MetaClass Instance;
		static MetaClass()
		{
			Instance = new MetaClass();
			RuntimeHelpers.RunClassConstructor(typeof(TPicture).TypeHandle);
		}
		public MetaClass() => FInstanceTypeHandle = typeof(TPicture).TypeHandle;
		public virtual object CreateInstance() => new TPicture();
	}
	/// <summary>
	/// Uses GetClipboardFormats, so the registry is created first if needed.
	/// </summary>
	public static bool SupportsClipboardFormat(MetaClass Self, ushort AFormat) => Unit.GetClipboardFormats().FindFormat(AFormat) != null;
	public virtual void Assign(MarshalByRefObject Source)
	{
		// Every branch except the last goes through SetGraphic, so the source's graphic is copied
		// rather than shared.
		if (Source == null) SetGraphic(null); else if (Source is TPicture) SetGraphic((Source as TPicture).Graphic); else if (Source is TGraphic) SetGraphic(Source as TGraphic); else TPersistentHelper.Assign(this, Source);
	}

	/// <summary>
	/// One variant stores a plain description and the other a resource id; the unused one is stored
	/// as an empty string.
	/// </summary>
	public static void RegisterFileFormat(MetaClass Self, [In] string AExtension, [In] string ADescription, [TAliasType(typeof(TGraphicClass))] TGraphic.fy AGraphicClass) => Unit.GetFileFormats().Add(AExtension, ADescription, "", AGraphicClass);
	public static void RegisterFileFormatRes(MetaClass Self, [In] string AExtension, string ADescriptionResID, [TAliasType(typeof(TGraphicClass))] TGraphic.fy AGraphicClass) => Unit.GetFileFormats().Add(AExtension, "", ADescriptionResID, AGraphicClass);
	public static void RegisterClipboardFormat(MetaClass Self, ushort AFormat, [TAliasType(typeof(TGraphicClass))] TGraphic.fy AGraphicClass) => Unit.GetClipboardFormats().Add(AFormat, AGraphicClass);
	/// <summary>
	/// Each registry is checked for null and left alone if it does not exist yet.
	/// </summary>
	public static void UnregisterGraphicClass(MetaClass Self, [TAliasType(typeof(TGraphicClass))] TGraphic.fy AClass)
	{
		if (Unit.FileFormats != null) Unit.FileFormats.Remove(AClass);
		if (Unit.ClipboardFormats != null) Unit.ClipboardFormats.Remove(AClass);
	}

	[Browsable(false)]
	public TBitmap Bitmap { get => GetBitmap(); set => SetBitmap(value); }
	[Browsable(false)]
	public TGraphic Graphic { get => FGraphic; set => SetGraphic(value); }
	[Browsable(false)]
	public IChangeNotifier PictureAdapter { get => FNotify; set => FNotify = value; }
	[Browsable(false)]
	public int Height { get => GetHeight(); }
	[Browsable(false)]
	public TIcon Icon { get => GetIcon(); set => SetIcon(value); }
	[Browsable(false)]
	public TMetafile Metafile { get => GetMetafile(); set => SetMetafile(value); }
	[Browsable(false)]
	public int Width { get => GetWidth(); }
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TNotifyEvent get_OnChange() => FOnChange;
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnChange(TNotifyEvent Value) => FOnChange = Value;
	/// <summary>
	/// Holds a single handler: add replaces any earlier one, and remove clears it only if it is the
	/// same delegate.
	/// </summary>
	[Browsable(false)]
	public event TNotifyEvent OnChange
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add { set_OnChange(value); }
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove { if (ReferenceEquals(get_OnChange(), value)) set_OnChange(null); }
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TProgressEvent get_OnProgress() => FOnProgress;
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnProgress(TProgressEvent Value) => FOnProgress = Value;
	/// <summary>
	/// Single-handler semantics, the same as OnChange.
	/// </summary>
	[Browsable(false)]
	public event TProgressEvent OnProgress
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add { set_OnProgress(value); }
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove { if (ReferenceEquals(get_OnProgress(), value)) set_OnProgress(null); }
	}
	protected internal virtual MarshalByRefObject GetOwner() => TPersistentHelper.GetOwner(this);
	MarshalByRefObject ac.GetOwner()
	{
			return this.GetOwner();
	}
	public virtual string GetNamePath() => TPersistentHelper.GetNamePath(this);
	public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);

	public void Free() => TObjectHelper.Free(this);
	[return: TAliasType(typeof(TClass))]
	public Borland.Delphi.System.g ClassType() => TObjectHelper.ClassType(this);
	public static string ClassName(MetaClass Self) => TObjectHelper.ClassName(Self);
	public static bool ClassNameIs(MetaClass Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
	[return: TAliasType(typeof(TClass))]
	public static Borland.Delphi.System.g ClassParent(MetaClass Self) => TObjectHelper.ClassParent(Self);
	public static Type ClassInfo(MetaClass Self) => TObjectHelper.ClassInfo(Self);
	public static bool InheritsFrom(MetaClass Self, Borland.Delphi.System.g AClass) => TObjectHelper.InheritsFrom(Self, AClass);
	public static MemberInfo MethodAddress(MetaClass Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
	public static string MethodName(MetaClass Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
	public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
	public void Dispatch(ref Object Message) => TObjectHelper.Dispatch(this, ref Message);
	/// <summary>
	/// Runs the static constructor of Unit before TPicture is used.
	/// </summary>
	static TPicture() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	/// <summary>
	/// With no ancestor, data is written only when the picture holds a graphic. With an ancestor
	/// that is not a TPicture, data is always written. With a TPicture ancestor, data is written
	/// only when the graphics differ. For example, two null graphics, or graphics for which Equals
	/// returns true, give Difference 0, so nothing is written.
	/// </summary>
	private static bool HasDataToWrite([In] TPicture Self, [In] ref cn Context)
	{
		bool Result;
		if (Context.Filer.Ancestor != null)
		{
			Result = true;
			if (Context.Filer.Ancestor is TPicture)
			{
				TPicture AncestorPicture = Context.Filer.Ancestor as TPicture;
				int Difference;
				if (object.Equals(Self.Graphic, AncestorPicture.Graphic) || Self.Graphic != null && AncestorPicture.Graphic != null && Self.Graphic.Equals(AncestorPicture.Graphic)) Difference = 0; else Difference = 1;
				Result = Difference != 0;
			}
		}
		else Result = Self.Graphic != null;
		return Result;
	}
}
}
