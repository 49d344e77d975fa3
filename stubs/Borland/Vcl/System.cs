// Stand-in for Borland Delphi unit System: only the members the shipped VCL units call (VCL part).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Borland.Delphi.System
{
    public partial class Unit
    {
        /// <summary>
        /// A resource string: "Namespace:Name" names the static field Name of the unit class AUnit.
        /// </summary>
        public static string aok(Type AUnit, string AName)
        {
            string Name = AName.Substring(AName.IndexOf(':') + 1);
            FieldInfo Field = AUnit.GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (Field == null) throw new MissingFieldException(AUnit.FullName, Name);
            return (string)Field.GetValue(null);
        }

        /// <summary>
        /// The class (metaclass) of an object.
        /// </summary>
        public static g aov(object Obj) => TObjectHelper.ClassType(Obj);

        /// <summary>
        /// The checked cast "Obj as AType": nil and instances of AType pass, anything else raises.
        /// A class helper (a static class, which has no instances) lets the object through as it is.
        /// </summary>
        public static object aos(object Obj, Type AType)
        {
            if (Obj == null || AType.IsInstanceOfType(Obj) || (AType.IsAbstract && AType.IsSealed)) return Obj;
            throw new InvalidCastException(Obj.GetType().Name + " -> " + AType.Name);
        }
    }

    /// <summary>
    /// Names the Delphi type (an alias such as TClass) of the parameter or result it marks.
    /// </summary>
    public class TAliasTypeAttribute : Attribute
    {
        public readonly Type AliasType;

        public TAliasTypeAttribute(Type AAliasType)
        {
            AliasType = AAliasType;
        }
    }

    public partial class g
    {
        /// <summary>
        /// The metaclass of the parent class, when the metaclass names it.
        /// </summary>
        public g FClassParent;

        public Type InstanceType() => Type.GetTypeFromHandle(FInstanceTypeHandle);

        /// <summary>
        /// A plain metaclass for a class that has none of its own.
        /// </summary>
        internal static g Of(Type AType)
        {
            g Result = new g();
            Result.FInstanceTypeHandle = AType.TypeHandle;
            return Result;
        }
    }

    public static partial class TObjectHelper
    {
        private static readonly Dictionary<Type, g> Metaclasses = new Dictionary<Type, g>();

        public static g ClassType(object Self) => ClassOf(Self.GetType());

        /// <summary>
        /// A class's metaclass is the instance held in a static field of its nested descendant of g;
        /// a class without one gets a plain g.
        /// </summary>
        internal static g ClassOf(Type AType)
        {
            lock (Metaclasses)
            {
                g Result;
                if (!Metaclasses.TryGetValue(AType, out Result))
                {
                    foreach (Type Nested in AType.GetNestedTypes())
                    {
                        if (!typeof(g).IsAssignableFrom(Nested)) continue;
                        RuntimeHelpers.RunClassConstructor(Nested.TypeHandle);
                        foreach (FieldInfo Field in Nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            g Meta = Field.GetValue(null) as g;
                            if (Meta != null && Meta.InstanceType() == AType) Result = Meta;
                        }
                    }
                    if (Result == null) Result = g.Of(AType);
                    Metaclasses[AType] = Result;
                }
                return Result;
            }
        }

        public static string ClassName(g Self) => Self.InstanceType().Name;

        public static bool ClassNameIs(g Self, string Name) => string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);

        public static g ClassParent(g Self)
        {
            if (Self.FClassParent != null) return Self.FClassParent;
            Type Parent = Self.InstanceType().BaseType;
            return Parent == null ? null : ClassOf(Parent);
        }

        public static Type ClassInfo(g Self) => Self.InstanceType();

        public static bool InheritsFrom(g Self, g AClass) => AClass != null && AClass.InstanceType().IsAssignableFrom(Self.InstanceType());

        /// <summary>
        /// The first method of that name, or nil.
        /// </summary>
        public static MemberInfo MethodAddress(g Self, string AName)
        {
            MemberInfo[] Methods = Self.InstanceType().GetMember(AName, MemberTypes.Method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return Methods.Length > 0 ? Methods[0] : null;
        }

        public static string MethodName(g Self, MemberInfo ACode) => ACode == null ? "" : ACode.Name;

        /// <summary>
        /// The value of the object's field of that name, or nil.
        /// </summary>
        public static object FieldAddress(object Self, string AName)
        {
            FieldInfo Field = Self.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return Field == null ? null : Field.GetValue(Self);
        }

        /// <summary>
        /// No class here declares message handlers, so a message has nowhere to go.
        /// </summary>
        public static void Dispatch(object Self, ref object Message)
        {
        }
    }
}
