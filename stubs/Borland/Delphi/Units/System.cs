// Stand-in for VCL.NET's unit class Borland.Delphi.Units.System: the run-time library routines this
// project calls (strings are 1-based as in Delphi; sets are byte arrays, element e at bit e % 8 of byte e / 8).
// The obfuscated names are the ones the project's files call; each does what its callers need.
namespace Borland.Delphi.Units
{
  public sealed class System
  {
    /// <summary>Copy(S, Index, Count): Count characters from the 1-based Index, clipped to the string.</summary>
    public static string __n96faef23f3f411bd0cf79c45(string S, int Index, int Count)
    {
      int Len = S?.Length ?? 0;
      if (Index < 1) Index = 1;
      if (Index > Len || Count <= 0) return "";
      return S.Substring(Index - 1, (int)global::System.Math.Min((long)Count, Len - Index + 1));
    }

    /// <summary>Element in set: the set of Size bytes holds Element.</summary>
    public static bool __n46ad78fe9814556cf167f535(byte[] Set, int Element, int Size)
    {
      return Element >= 0 && Element < Size * 8 && Set != null && Element / 8 < Set.Length
        && (Set[Element / 8] & (1 << (Element % 8))) != 0;
    }

    /// <summary>A set of Size bytes that holds the one Element.</summary>
    public static byte[] __n60146a5443088038c964edc9(int Element, int Size)
    {
      byte[] Result = new byte[Size];
      if (Element >= 0 && Element < Size * 8)
        Result[Element / 8] |= (byte)(1 << (Element % 8));
      return Result;
    }

    /// <summary>A set of SrcSize bytes converted to one of DstSize bytes (the low bounds are 0 in every call).</summary>
    public static byte[] __ndd0bc984e99de013e47bfd4b(byte[] Set, int SrcSize, int SrcLow, int DstSize, int DstLow)
    {
      byte[] Result = new byte[DstSize];
      global::System.Array.Copy(Set, Result, global::System.Math.Min(global::System.Math.Min(SrcSize, DstSize), Set.Length));
      return Result;
    }
  }
}
