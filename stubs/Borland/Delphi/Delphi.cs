// Stand-in for VCL.NET (Borland.Delphi): the compiler attributes, class references and the TObject helper,
// written from what this project calls. Not the real runtime.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace Borland.Delphi
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public sealed class TUnitNameAttribute : Attribute
  {
    public TUnitNameAttribute(string UnitName) { this.UnitName = UnitName; }
    public string UnitName { get; }
  }

  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public sealed class TMethodAttribute : Attribute
  {
    public TMethodAttribute(uint Kind) { this.Kind = Kind; }
    public uint Kind { get; }
  }

  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public sealed class TAliasTypeAttribute : Attribute
  {
    public TAliasTypeAttribute(Type AliasOf) { this.AliasOf = AliasOf; }
    public Type AliasOf { get; }
  }

  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public sealed class TIdentifierAttribute : Attribute
  {
    public TIdentifierAttribute(string Name) { this.Name = Name; }
    public string Name { get; }
  }

  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public sealed class TSetElementTypeAttribute : Attribute
  {
    public TSetElementTypeAttribute(Type ElementType) { this.ElementType = ElementType; }
    public Type ElementType { get; }
  }

  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public sealed class TClassRefAttribute : Attribute
  {
    public TClassRefAttribute(Type InstanceType) { this.InstanceType = InstanceType; }
    public Type InstanceType { get; }
  }

  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public sealed class TShortStringAttribute : Attribute
  {
    public TShortStringAttribute(int Size) { this.Size = Size; }
    public int Size { get; }
  }

  /// <summary>A Delphi class reference ("class of T"): the instance type, and the virtual creators of the
  /// nested meta classes that derive from it.</summary>
  public class ClassReference
  {
    protected RuntimeTypeHandle FInstanceTypeHandle;
    protected ClassReference FClassParent;
    static readonly ConcurrentDictionary<Type, ClassReference> Known = new ConcurrentDictionary<Type, ClassReference>();

    public ClassReference() { }
    public ClassReference(Type InstanceType) { FInstanceTypeHandle = InstanceType.TypeHandle; }

    public Type InstanceType => Type.GetTypeFromHandle(FInstanceTypeHandle);

    /// <summary>The class reference of a type: an instance of the meta class nested in it or, where it declares
    /// none, in its nearest ancestor that does, so that it is a "class of" that ancestor too.</summary>
    public static ClassReference Of(Type T)
    {
      if (T == null) return null;
      return Known.GetOrAdd(T, t =>
      {
        for (Type c = t; c != null; c = c.BaseType)
        {
          Type[] metas = c.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)
            .Where(n => typeof(ClassReference).IsAssignableFrom(n) && !n.IsAbstract && !n.ContainsGenericParameters
                        && n.GetConstructor(Type.EmptyTypes) != null).ToArray();
          Type meta = metas.FirstOrDefault(m => !metas.Any(o => o != m && m.IsAssignableFrom(o)));
          if (meta == null) continue;
          ClassReference r = (ClassReference)Activator.CreateInstance(meta);
          r.FInstanceTypeHandle = t.TypeHandle;
          return r;
        }
        return new ClassReference(t);
      });
    }

    public override string ToString() => InstanceType?.Name;
  }

  /// <summary>TObject's methods for any .NET object.</summary>
  public static class TObjectHelper
  {
    public static void Free(object Self)
    {
      (Self as IDisposable)?.Dispose();
    }

    public static ClassReference ClassType(object Self) => ClassReference.Of(Self.GetType());

    public static string ClassName(ClassReference Self) => Self.InstanceType.Name;
    public static string ClassName(object Self) => Self is ClassReference C ? ClassName(C) : Self.GetType().Name;

    public static bool ClassNameIs(ClassReference Self, string Name) =>
      string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);

    public static ClassReference ClassParent(ClassReference Self) => ClassReference.Of(Self.InstanceType.BaseType);

    public static Type ClassInfo(ClassReference Self) => Self.InstanceType;

    public static bool InheritsFrom(ClassReference Self, ClassReference AClass) =>
      AClass != null && AClass.InstanceType.IsAssignableFrom(Self.InstanceType);

    public static MemberInfo MethodAddress(ClassReference Self, string AName) =>
      Self.InstanceType.GetMethod(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);

    public static string MethodName(ClassReference Self, MemberInfo ACode) => ACode?.Name ?? "";

    public static object FieldAddress(object Self, string AName) =>
      Self.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(Self);

    /// <summary>No message handlers are declared by the project; a message goes nowhere.</summary>
    public static void Dispatch(object Self, ref object Message) { }
  }

  /// <summary>Delphi's TDateTime: days since 1899-12-30, the fraction being the time of day.</summary>
  public struct TDateTime
  {
    public double Value;
    public TDateTime(double Value) { this.Value = Value; }
    public static implicit operator TDateTime(DateTime D) => new TDateTime(D.ToOADate());
    public static implicit operator DateTime(TDateTime D) => DateTime.FromOADate(D.Value);
    /// <summary>Trunc(D): the whole days.</summary>
    public static long op_Trunc(TDateTime D) => (long)Math.Truncate(D.Value);
    public override string ToString() => ((DateTime)this).ToString();
  }
}

namespace Borland.Delphi
{
  /// <summary>The system ANSI code page that VCL.NET reads and writes text files with: Windows-1252 here.</summary>
  internal static class Ansi
  {
    internal static readonly global::System.Text.Encoding Default;
    static Ansi()
    {
      global::System.Text.Encoding.RegisterProvider(global::System.Text.CodePagesEncodingProvider.Instance);
      Default = global::System.Text.Encoding.GetEncoding(1252);
    }
  }
}

namespace Borland.Delphi
{
  /// <summary>Delphi's AnsiString: bytes in the system ANSI code page.</summary>
  public struct AnsiString
  {
    public byte[] Data;
    public AnsiString(string S) { Data = Ansi.Default.GetBytes(S ?? ""); }
    public override string ToString() => Data == null ? "" : Ansi.Default.GetString(Data);
    public static implicit operator string(AnsiString A) => A.ToString();
    public static implicit operator AnsiString(string S) => new AnsiString(S);
  }

  /// <summary>Base of the alias types that name a class reference ("TXClass = class of TX").</summary>
  public class TAliasTypeBase { }
}

namespace Borland.Delphi
{
  [AttributeUsage(AttributeTargets.All)] public sealed class IInterfaceAttribute : Attribute { }
}
