// Stand-in for Borland VCL unit Classes: only the members the shipped VCL units call (VCL part).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi.System;

namespace Borland.Vcl.Classes
{
    public delegate void TNotifyEvent(object Sender);

    public delegate void TStreamProc(TStream Stream);

    [Flags]
    public enum TShiftState
    {
        ssShift = 1,
        ssAlt = 2,
        ssCtrl = 4
    }

    [Flags]
    public enum TComponentState
    {
        csLoading = 1,
        csDesigning = 2
    }

    public enum TBiDiMode
    {
        bdLeftToRight,
        bdRightToLeft
    }

    /// <summary>
    /// A help topic number.
    /// </summary>
    public enum THelpContext
    {
    }

    /// <summary>
    /// What a persistent object (TPersistent) can be asked for.
    /// </summary>
    public interface ac
    {
        void Assign(MarshalByRefObject Source);
        void AssignTo(MarshalByRefObject Dest);
        void DefineProperties(TFiler Filer);
        MarshalByRefObject GetOwner();
    }

    public interface IStreamPersist
    {
        void LoadFromStream(TStream Stream);
        void SaveToStream(TStream Stream);
    }

    public interface IChangeNotifier
    {
        void Changed();
    }

    public interface IDesignerNotify
    {
    }

    /// <summary>
    /// A stream of bytes, read and written through the .NET stream it wraps.
    /// </summary>
    public class TStream
    {
        internal readonly System.IO.Stream FStream;

        internal TStream(System.IO.Stream AStream)
        {
            FStream = AStream;
        }

        /// <summary>
        /// Reads Count bytes, of which Buffer keeps the first; returns how many were read.
        /// </summary>
        public int Read(ref byte Buffer, int Count)
        {
            byte[] Bytes = new byte[Count];
            int Result = FStream.Read(Bytes, 0, Count);
            if (Result > 0) Buffer = Bytes[0];
            return Result;
        }

        public int Read(ref byte[] Buffer, int Count) => FStream.Read(Buffer, 0, Count);

        /// <summary>
        /// Writes the Count low bytes of Buffer, lowest first.
        /// </summary>
        public int Write(int Buffer, int Count)
        {
            FStream.Write(BitConverter.GetBytes(Buffer), 0, Count);
            return Count;
        }

        public int Write(byte[] Buffer, int Count)
        {
            if (Count > 0) FStream.Write(Buffer, 0, Count);
            return Count;
        }
    }

    /// <summary>
    /// Reads or writes the properties of components (the readers and writers derive from it).
    /// </summary>
    public abstract class TFiler
    {
        public MarshalByRefObject Ancestor;

        public abstract void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData);
    }

    /// <summary>
    /// TPersistent's methods for any MarshalByRefObject: a persistent object copies itself into
    /// another (AssignTo) when that one asks for it (Assign).
    /// </summary>
    public static class TPersistentHelper
    {
        /// <summary>
        /// A persistent object has nothing to set up.
        /// </summary>
        public static void Create(MarshalByRefObject Self)
        {
        }

        public static void Assign(MarshalByRefObject Self, MarshalByRefObject Source)
        {
            if (Source is ac) ((ac)Source).AssignTo(Self);
            else AssignError(Source, Self);
        }

        public static void AssignTo(MarshalByRefObject Self, MarshalByRefObject Dest) => AssignError(Self, Dest);

        private static void AssignError(MarshalByRefObject Source, MarshalByRefObject Dest)
        {
            string SourceName = Source == null ? "nil" : Source.GetType().Name;
            throw new InvalidCastException(Borland.Vcl.SysUtils.Unit.Format(Borland.Vcl.Consts.Unit.SAssignError, new object[] { SourceName, Dest.GetType().Name }));
        }

        public static MarshalByRefObject GetOwner(MarshalByRefObject Self) => null;

        /// <summary>
        /// The class name, after the owner's name path and a dot when there is an owner.
        /// </summary>
        public static string GetNamePath(MarshalByRefObject Self)
        {
            string Result = Self.GetType().Name;
            MarshalByRefObject Owner = (Self as ac)?.GetOwner();
            if (Owner != null)
            {
                string OwnerPath = GetNamePath(Owner);
                if (OwnerPath != "") Result = OwnerPath + "." + Result;
            }
            return Result;
        }

        /// <summary>
        /// There are no designers at run time.
        /// </summary>
        public static IDesignerNotify GetRootDesigner(MarshalByRefObject Self) => null;
    }

    /// <summary>
    /// TComponent's ownership for any System.ComponentModel.Component: an owner keeps the list of
    /// the components it owns and frees them when it is freed.
    /// </summary>
    public static class TComponentHelper
    {
        private class TComponentData
        {
            internal Component Owner;
            internal readonly List<Component> Components = new List<Component>();
            internal TComponentState State;
        }

        private static readonly ConditionalWeakTable<Component, TComponentData> Data = new ConditionalWeakTable<Component, TComponentData>();

        private static TComponentData DataOf(Component Self) => Data.GetOrCreateValue(Self);

        public static int get_ComponentCount(Component Self) => DataOf(Self).Components.Count;

        public static Component get_Components(Component Self, int Index) => DataOf(Self).Components[Index];

        public static TComponentState get_ComponentState(Component Self) => DataOf(Self).State;

        /// <summary>
        /// Makes AOwner (when there is one) the owner of AComponent.
        /// </summary>
        internal static void InsertComponent(Component AOwner, Component AComponent)
        {
            if (AOwner == null) return;
            DataOf(AOwner).Components.Add(AComponent);
            DataOf(AComponent).Owner = AOwner;
        }

        /// <summary>
        /// Run when a component is freed: it frees the components it owns and leaves its owner's list.
        /// </summary>
        internal static void Destroying(Component Self)
        {
            TComponentData SelfData = DataOf(Self);
            foreach (Component Owned in SelfData.Components.ToArray()) TObjectHelper.Free(Owned);
            if (SelfData.Owner != null) DataOf(SelfData.Owner).Components.Remove(Self);
            SelfData.Owner = null;
        }
    }

    /// <summary>
    /// Something a control can be linked to and run.
    /// </summary>
    public class TBasicAction : Component
    {
    }

    public class EInvalidOperation : Exception
    {
        public EInvalidOperation(string Message) : base(Message)
        {
        }
    }

    /// <summary>
    /// Error reading or writing stored component data.
    /// </summary>
    public class EFilerError : Exception
    {
        public EFilerError()
        {
        }

        public EFilerError(string message) : base(message)
        {
        }

        public EFilerError(string message, Exception innerException) : base(message, innerException)
        {
        }

        public class dr : g
        {
            public static dr acg = new dr();

            public dr()
            {
                FInstanceTypeHandle = typeof(EFilerError).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307() => new EFilerError();

            public virtual object __n44d8890f883820620ec58307(string message) => new EFilerError(message);

            public virtual object __n44d8890f883820620ec58307(string message, Exception innerException) => new EFilerError(message, innerException);
        }
    }

    public partial class Unit
    {
        /// <summary>
        /// Class groups, each known by its first class; GroupDescendentsWith puts the descendants of
        /// a class into a group, and ActivateClassGroup picks the group classes are registered in.
        /// </summary>
        internal static readonly List<g> ClassGroups = new List<g>();
        internal static readonly Dictionary<g, g> GroupedClasses = new Dictionary<g, g>();
        internal static g ActiveClassGroup;

        public static void StartClassGroup(g AClass)
        {
            if (!ClassGroups.Contains(AClass)) ClassGroups.Add(AClass);
        }

        /// <summary>
        /// Makes the group of AClass the active one (it must have been started) and returns the one
        /// active before.
        /// </summary>
        public static g ActivateClassGroup(g AClass)
        {
            if (!ClassGroups.Contains(AClass)) throw new ArgumentException(AClass.InstanceType().Name);
            g Result = ActiveClassGroup;
            ActiveClassGroup = AClass;
            return Result;
        }

        public static void GroupDescendentsWith(g AClass, g AClassGroup) => GroupedClasses[AClass] = AClassGroup;
    }
}
