// Stand-in for VCL.NET's unit class Borland.Delphi.Units.System: the run-time library routines this
// project calls (strings are 1-based as in Delphi; sets are byte arrays, element e at bit e % 8 of byte e / 8).
// Each member does what the project's files that call it need.
namespace Borland.Delphi.Units
{
  /// <summary>A unit's finalization.</summary>
  public delegate void _FinalizeHandler();

  public sealed class System
  {
    /// <summary>ExceptObject: the exception being handled; callers clear it.</summary>
    public static global::System.Exception ExceptObject;

    /// <summary>Pos(Substr, S): 1-based position of Substr in S, 0 when absent.</summary>
    public static int Pos(string Substr, string S) =>
      string.IsNullOrEmpty(Substr) || S == null ? 0 : S.IndexOf(Substr, global::System.StringComparison.Ordinal) + 1;
    public static int Pos(char Ch, string S) => S == null ? 0 : S.IndexOf(Ch) + 1;

    /// <summary>Delete(S, Index, Count): removes Count characters from the 1-based Index, clipped to the string.</summary>
    public static void Delete(ref string S, int Index, int Count)
    {
      int Len = S?.Length ?? 0;
      if (Index < 1 || Index > Len || Count <= 0) return;
      S = S.Remove(Index - 1, (int)global::System.Math.Min((long)Count, Len - Index + 1));
    }

    /// <summary>Ordinal string compare: below, at or above zero. A null string is the empty string.</summary>
    public static int DelphiStringCompare(string S1, string S2) => string.CompareOrdinal(S1 ?? "", S2 ?? "");

    /// <summary>A character as a one-character string.</summary>
    public static string Char(char C) => C.ToString();

    /// <summary>S[Index + 1] := C, the index being 0-based.</summary>
    public static void SetStringChar(ref string S, int Index, char C)
    {
      char[] A = S.ToCharArray();
      A[Index] = C;
      S = new string(A);
    }

    /// <summary>The class reference of an object (TObject.ClassType).</summary>
    public static global::Borland.Delphi.ClassReference GetClassReference(object Obj) => global::Borland.Delphi.TObjectHelper.ClassType(Obj);

    /// <summary>BytesOf / StringOf: a string as ANSI bytes, and ANSI bytes as a string (the system ANSI code page).</summary>
    public static byte[] BytesOf(string S) => global::Borland.Delphi.Ansi.Default.GetBytes(S ?? "");
    public static string StringOf(byte[] Data) => Data == null ? "" : global::Borland.Delphi.Ansi.Default.GetString(Data);
    public static global::Borland.Delphi.AnsiString DelphiStringToAnsiString(string S) => new global::Borland.Delphi.AnsiString(S);

    /// <summary>Short strings are byte arrays: the length, then the ANSI bytes.</summary>
    public static string ShortStringToDelphiString(byte[] Data) =>
      Data == null || Data.Length == 0 ? "" : global::Borland.Delphi.Ansi.Default.GetString(Data, 1, global::System.Math.Min(Data[0], Data.Length - 1));

    /// <summary>A short string's text formatted (IFormattable.ToString): the text itself.</summary>
    public static string FormatShortString(byte[] Data, string Format, global::System.IFormatProvider Provider) =>
      ShortStringToDelphiString(Data);

    /// <summary>A string stored into a short string of at most MaxLength characters.</summary>
    public static void DelphiStringToShortString(ref byte[] Data, int MaxLength, string S)
    {
      byte[] B = BytesOf(S);
      int N = global::System.Math.Min(B.Length, MaxLength);
      Data = new byte[MaxLength + 1];
      Data[0] = (byte)N;
      global::System.Array.Copy(B, 0, Data, 1, N);
    }

    /// <summary>A short string copied into one of at most MaxLength characters.</summary>
    public static void CopyShortString(ref byte[] Dest, byte[] Source, int MaxLength) =>
      DelphiStringToShortString(ref Dest, MaxLength, ShortStringToDelphiString(Source));

    /// <summary>A set held in an integer (up to 64 elements) converted between sizes; the low bounds are 0 in every call.</summary>
    public static ulong ResizeSmallSet(ulong Set, int SrcSize, int SrcLow, int DstSize, int DstLow) =>
      DstSize >= 8 ? Set : Set & ((1UL << (DstSize * 8)) - 1);

    /// <summary>LoadResString(UnitType, "Unit:Name"): the unit's resource string, held as the unit class's static member Name.</summary>
    public static string LoadResString(global::System.Type UnitType, string Ident)
    {
      string Name = Ident.Substring(Ident.IndexOf(':') + 1);
      const global::System.Reflection.BindingFlags F = global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Static;
      object V = UnitType.GetField(Name, F)?.GetValue(null) ?? UnitType.GetProperty(Name, F)?.GetValue(null);
      return V as string ?? Ident;
    }

    static readonly global::System.Collections.Generic.List<_FinalizeHandler> Finalizers = new global::System.Collections.Generic.List<_FinalizeHandler>();

    /// <summary>Registers a unit's finalization, run in reverse order when the process ends.</summary>
    public static void __na72c6c8fc57917a5275fac75(_FinalizeHandler Handler)
    {
      lock (Finalizers)
      {
        if (Finalizers.Count == 0)
          global::System.AppDomain.CurrentDomain.ProcessExit += (Sender, Args) => { for (int I = Finalizers.Count - 1; I >= 0; I--) Finalizers[I](); };
        Finalizers.Add(Handler);
      }
    }
    /// <summary>Copy(S, Index, Count): Count characters from the 1-based Index, clipped to the string.</summary>
    public static string Copy(string S, int Index, int Count)
    {
      int Len = S?.Length ?? 0;
      if (Index < 1) Index = 1;
      if (Index > Len || Count <= 0) return "";
      return S.Substring(Index - 1, (int)global::System.Math.Min((long)Count, Len - Index + 1));
    }

    /// <summary>Element in set: the set of Size bytes holds Element.</summary>
    public static bool ElementInSet(byte[] Set, int Element, int Size)
    {
      return Element >= 0 && Element < Size * 8 && Set != null && Element / 8 < Set.Length
        && (Set[Element / 8] & (1 << (Element % 8))) != 0;
    }

    /// <summary>A set of Size bytes that holds the one Element.</summary>
    public static byte[] SetOfElement(int Element, int Size)
    {
      byte[] Result = new byte[Size];
      if (Element >= 0 && Element < Size * 8)
        Result[Element / 8] |= (byte)(1 << (Element % 8));
      return Result;
    }

    /// <summary>A set of SrcSize bytes converted to one of DstSize bytes (the low bounds are 0 in every call).</summary>
    public static byte[] ResizeSet(byte[] Set, int SrcSize, int SrcLow, int DstSize, int DstLow)
    {
      byte[] Result = new byte[DstSize];
      global::System.Array.Copy(Set, Result, global::System.Math.Min(global::System.Math.Min(SrcSize, DstSize), Set.Length));
      return Result;
    }
  }
}

// The RTL namespaces that some project files name in a using directive; nothing in them is called.
namespace Borland.Delphi.System { }
namespace Borland.Delphi.Windows { }
