// Stand-in for VCL.NET's TypInfo unit (Borland.Vcl.Units.TypInfo) and its helpers: run-time type information by
// reflection. Published properties are the public instance properties; a PropInfo is their PropertyInfo.
// Strings are wide strings (tkWString), AnsiString is tkLString, sets are [Flags] enums with bit = 1 << ordinal.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Borland.Delphi;

namespace Borland.Vcl
{
  public enum TTypeKind
  {
    tkUnknown, tkInteger, tkChar, tkEnumeration, tkFloat, tkString, tkSet, tkClass, tkMethod, tkWChar,
    tkLString, tkWString, tkVariant, tkArray, tkRecord, tkInterface, tkInt64, tkDynArray
  }

  [Flags]
  public enum TTypeKinds
  {
    tkUnknown = 1 << 0, tkInteger = 1 << 1, tkChar = 1 << 2, tkEnumeration = 1 << 3, tkFloat = 1 << 4,
    tkString = 1 << 5, tkSet = 1 << 6, tkClass = 1 << 7, tkMethod = 1 << 8, tkWChar = 1 << 9, tkLString = 1 << 10,
    tkWString = 1 << 11, tkVariant = 1 << 12, tkArray = 1 << 13, tkRecord = 1 << 14, tkInterface = 1 << 15,
    tkInt64 = 1 << 16, tkDynArray = 1 << 17,
    /// <summary>The kinds of the properties that are not methods (TypInfo.tkProperties).</summary>
    tkProperties = 0x3FEFE
  }

  public static class TTypeInfoHelper
  {
    public static TTypeKind Kind(Type T)
    {
      if (T == null) return TTypeKind.tkUnknown;
      if (T == typeof(string)) return TTypeKind.tkWString;
      if (T == typeof(AnsiString)) return TTypeKind.tkLString;
      if (T == typeof(char)) return TTypeKind.tkWChar;
      if (T == typeof(TColor) || T == typeof(TCursor)) return TTypeKind.tkInteger;  // integer types with named values
      if (T.IsEnum) return T.IsDefined(typeof(FlagsAttribute), false) ? TTypeKind.tkSet : TTypeKind.tkEnumeration;
      if (T == typeof(bool)) return TTypeKind.tkEnumeration;
      if (T == typeof(long) || T == typeof(ulong)) return TTypeKind.tkInt64;
      if (T == typeof(int) || T == typeof(uint) || T == typeof(short) || T == typeof(ushort) || T == typeof(byte) || T == typeof(sbyte))
        return TTypeKind.tkInteger;
      if (T == typeof(double) || T == typeof(float) || T == typeof(decimal) || T == typeof(TDateTime)) return TTypeKind.tkFloat;
      if (typeof(Delegate).IsAssignableFrom(T)) return TTypeKind.tkMethod;
      if (T == typeof(object)) return TTypeKind.tkVariant;
      if (T.IsArray) return TTypeKind.tkDynArray;
      if (T.IsInterface) return TTypeKind.tkInterface;
      if (T.IsValueType) return TTypeKind.tkRecord;
      return TTypeKind.tkClass;
    }
  }

  public static class TPropInfoHelper
  {
    public static Type PropType(MemberInfo PropInfo) => (PropInfo as PropertyInfo)?.PropertyType;
    public static TTypeKind TypeKind(MemberInfo PropInfo) => TTypeInfoHelper.Kind(PropType(PropInfo));
  }
}

namespace Borland.Vcl.Units
{
  public sealed class TypInfo
  {
    public static readonly TTypeKinds tkProperties = (TTypeKinds)0x3FEFE;
    public static readonly TTypeKinds tkMethods = TTypeKinds.tkMethod;

    /// <summary>Public, not indexed, and not marked [Browsable(false)] (VCL.NET's mark of public, unpublished properties).</summary>
    static bool Published(PropertyInfo P) => P.GetIndexParameters().Length == 0 && P.GetMethod != null && P.GetMethod.IsPublic
      && P.GetCustomAttribute<System.ComponentModel.BrowsableAttribute>()?.Browsable != false;

    /// <summary>The published property of that name (case-insensitive), the most derived one where a class hides another.</summary>
    static PropertyInfo Find(Type T, string Name)
    {
      for (Type C = T; C != null; C = C.BaseType)
        foreach (PropertyInfo P in C.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
          if (string.Equals(P.Name, Name, StringComparison.OrdinalIgnoreCase) && Published(P)) return P;
      return null;
    }

    static bool InKinds(PropertyInfo P, TTypeKinds Kinds) =>
      Kinds == 0 || ((int)Kinds & (1 << (int)TTypeInfoHelper.Kind(P.PropertyType))) != 0;

    public static MemberInfo GetPropInfo(Type TypeInfo, string PropName) => TypeInfo == null ? null : Find(TypeInfo, PropName);

    public static MemberInfo GetPropInfo(Type TypeInfo, string PropName, TTypeKinds AKinds)
    {
      PropertyInfo P = TypeInfo == null ? null : Find(TypeInfo, PropName);
      return P != null && InKinds(P, AKinds) ? P : null;
    }

    public static MemberInfo GetPropInfo(object Instance, string PropName, TTypeKinds AKinds) =>
      Instance == null ? null : GetPropInfo(Instance.GetType(), PropName, AKinds);

    public static MemberInfo GetPropInfo(object Instance, string PropName) => GetPropInfo(Instance, PropName, 0);

    /// <summary>The published properties of the kinds asked for, one per name, sorted by name when asked.</summary>
    public static MemberInfo[] GetPropList(Type TypeInfo, TTypeKinds TypeKinds, bool SortList)
    {
      List<PropertyInfo> L = new List<PropertyInfo>();
      HashSet<string> Seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      for (Type C = TypeInfo; C != null; C = C.BaseType)
        foreach (PropertyInfo P in C.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
          if (Published(P) && Seen.Add(P.Name) && InKinds(P, TypeKinds)) L.Add(P);
      if (SortList) L.Sort((A, B) => string.Compare(A.Name, B.Name, StringComparison.OrdinalIgnoreCase));
      return L.ToArray();
    }

    public static bool IsPublishedProp(object Instance, string PropName) => Instance != null && Find(Instance.GetType(), PropName) != null;

    static PropertyInfo P(object Instance, string PropName) =>
      Find(Instance.GetType(), PropName) ?? throw new EPropertyError($"Property {PropName} does not exist");

    static object Get(object Instance, MemberInfo PropInfo) => ((PropertyInfo)PropInfo).GetValue(Instance);
    static void Set(object Instance, MemberInfo PropInfo, object Value)
    {
      PropertyInfo Prop = (PropertyInfo)PropInfo;
      if (Prop.SetMethod == null || !Prop.SetMethod.IsPublic) throw new EPropertyError($"Property {Prop.Name} is read-only");
      Prop.SetValue(Instance, Value);
    }

    public static int GetOrdProp(object Instance, MemberInfo PropInfo)
    {
      object V = Get(Instance, PropInfo);
      return V switch
      {
        null => 0, bool B => B ? 1 : 0, char C => C, Enum E => Convert.ToInt32(E),
        // an integer type of its own (a modal result, a tab order): its conversion to int
        _ when V.GetType().GetMethod("op_Implicit", new[] { V.GetType() }) is MethodInfo M && M.ReturnType == typeof(int) => (int)M.Invoke(null, new[] { V }),
        _ => Convert.ToInt32(V)
      };
    }

    public static void SetOrdProp(object Instance, MemberInfo PropInfo, int Value)
    {
      Type T = TPropInfoHelper.PropType(PropInfo);
      object V = T == typeof(bool) ? Value != 0 : T == typeof(char) ? (char)Value
        : T.IsEnum ? Enum.ToObject(T, Value)
        : T.GetMethod("op_Implicit", new[] { typeof(int) }) is MethodInfo M && M.ReturnType == T ? M.Invoke(null, new object[] { Value }) : Convert.ChangeType(Value, T);
      Set(Instance, PropInfo, V);
    }

    public static long GetInt64Prop(object Instance, MemberInfo PropInfo) => Convert.ToInt64(Get(Instance, PropInfo));
    public static void SetInt64Prop(object Instance, MemberInfo PropInfo, long Value) =>
      Set(Instance, PropInfo, Convert.ChangeType(Value, TPropInfoHelper.PropType(PropInfo)));

    public static string GetStrProp(object Instance, MemberInfo PropInfo)
    {
      object V = Get(Instance, PropInfo);
      return V is AnsiString A ? A.ToString() : (string)V ?? "";
    }

    public static void SetStrProp(object Instance, MemberInfo PropInfo, string Value) =>
      Set(Instance, PropInfo, TPropInfoHelper.PropType(PropInfo) == typeof(AnsiString) ? new AnsiString(Value) : Value);

    public static void SetStrProp(object Instance, string PropName, string Value) => SetStrProp(Instance, P(Instance, PropName), Value);
    public static void SetWideStrProp(object Instance, string PropName, string Value) => SetStrProp(Instance, P(Instance, PropName), Value);
    public static void SetOrdProp(object Instance, string PropName, int Value) => SetOrdProp(Instance, P(Instance, PropName), Value);
    public static string GetWideStrProp(object Instance, MemberInfo PropInfo) => GetStrProp(Instance, PropInfo);
    public static void SetWideStrProp(object Instance, MemberInfo PropInfo, string Value) => SetStrProp(Instance, PropInfo, Value);

    public static double GetFloatProp(object Instance, MemberInfo PropInfo)
    {
      object V = Get(Instance, PropInfo);
      return V is TDateTime D ? D.Value : Convert.ToDouble(V);
    }

    public static void SetFloatProp(object Instance, MemberInfo PropInfo, double Value)
    {
      Type T = TPropInfoHelper.PropType(PropInfo);
      Set(Instance, PropInfo, T == typeof(TDateTime) ? new TDateTime(Value) : Convert.ChangeType(Value, T));
    }

    public static object GetObjectProp(object Instance, MemberInfo PropInfo, Type MinClass)
    {
      object V = Get(Instance, PropInfo);
      return MinClass == null || MinClass.IsInstanceOfType(V) ? V : null;
    }

    public static void SetObjectProp(object Instance, string PropName, object Value) => Set(Instance, P(Instance, PropName), Value);
    public static void SetObjectProp(object Instance, MemberInfo PropInfo, object Value) => Set(Instance, PropInfo, Value);

    public static Delegate GetMethodProp(object Instance, MemberInfo PropInfo) => (Delegate)Get(Instance, PropInfo);
    public static void SetMethodProp(object Instance, string PropName, Delegate Value) => Set(Instance, P(Instance, PropName), Value);

    public static string GetEnumName(Type TypeInfo, int Value)
    {
      if (TypeInfo == typeof(bool)) return Value != 0 ? "True" : "False";
      return Enum.GetName(TypeInfo, Enum.ToObject(TypeInfo, Value)) ?? Value.ToString();
    }

    /// <summary>The ordinal of the named value (case-insensitive), -1 when there is none.</summary>
    public static int GetEnumValue(Type TypeInfo, string Name)
    {
      if (TypeInfo == typeof(bool))
        return string.Equals(Name, "True", StringComparison.OrdinalIgnoreCase) ? 1 : string.Equals(Name, "False", StringComparison.OrdinalIgnoreCase) ? 0 : -1;
      foreach (string N in Enum.GetNames(TypeInfo))
        if (string.Equals(N, Name, StringComparison.OrdinalIgnoreCase)) return Convert.ToInt32(Enum.Parse(TypeInfo, N));
      return -1;
    }

    public static string GetEnumProp(object Instance, MemberInfo PropInfo) =>
      GetEnumName(TPropInfoHelper.PropType(PropInfo), GetOrdProp(Instance, PropInfo));

    public static void SetEnumProp(object Instance, string PropName, string Value)
    {
      PropertyInfo Prop = P(Instance, PropName);
      int V = GetEnumValue(Prop.PropertyType, Value);
      if (V < 0) throw new EPropertyConvertError($"Invalid enumeration name '{Value}'");
      SetOrdProp(Instance, Prop, V);
    }

    /// <summary>A set property as its element names joined by commas, in brackets when asked.</summary>
    public static string GetSetProp(object Instance, MemberInfo PropInfo, bool Brackets)
    {
      Type T = TPropInfoHelper.PropType(PropInfo);
      long V = Convert.ToInt64(Get(Instance, PropInfo));
      string S = string.Join(",", Enum.GetValues(T).Cast<object>()
        .Where(E => Convert.ToInt64(E) != 0 && (V & Convert.ToInt64(E)) == Convert.ToInt64(E)).Select(E => Enum.GetName(T, E)));
      return Brackets ? "[" + S + "]" : S;
    }

    public static void SetSetProp(object Instance, MemberInfo PropInfo, string Value)
    {
      Type T = TPropInfoHelper.PropType(PropInfo);
      long V = 0;
      foreach (string N in (Value ?? "").Trim('[', ']').Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
      {
        string Name = Enum.GetNames(T).FirstOrDefault(E => string.Equals(E, N, StringComparison.OrdinalIgnoreCase))
          ?? throw new EPropertyConvertError($"Invalid set element name '{N}'");
        V |= Convert.ToInt64(Enum.Parse(T, Name));
      }
      Set(Instance, PropInfo, Enum.ToObject(T, V));
    }

    public static void SetSetProp(object Instance, string PropName, string Value) => SetSetProp(Instance, P(Instance, PropName), Value);
  }
}

namespace Borland.Vcl
{
  public class EPropertyError : Exception { public EPropertyError(string Msg) : base(Msg) { } }
  public class EPropertyConvertError : Exception { public EPropertyConvertError(string Msg) : base(Msg) { } }
}
