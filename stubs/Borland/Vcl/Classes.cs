// Stand-in for VCL.NET's Classes unit (Borland.Vcl): TPersistent's helper and interface, string lists and
// streams, written from what this project calls. Not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
  /// <summary>TPersistent's virtual methods, through which the helper calls a persistent's own overrides.</summary>
  public interface IVclPersistent
  {
    void AssignTo(MarshalByRefObject Dest);
    void DefineProperties(TFiler Filer);
    MarshalByRefObject GetOwner();
  }

  public interface IDesignerNotify { }

  public abstract partial class TFiler { }
  public class TReader : TFiler { }
  public partial class TWriter : TFiler { }

  /// <summary>TPersistent's methods for classes that derive from MarshalByRefObject.</summary>
  public static class TPersistentHelper
  {
    public static void Create(object Self) { }

    public static void Assign(object Self, object Source)
    {
      if (Source is IVclPersistent p) p.AssignTo((MarshalByRefObject)Self);
      else AssignTo(Source, Self);
    }

    public static void AssignTo(object Self, object Dest)
    {
      throw new EConvertError(string.Format("Cannot assign a {0} to a {1}",
        Self == null ? "nil" : Self.GetType().Name, Dest == null ? "nil" : Dest.GetType().Name));
    }

    public static void DefineProperties(object Self, TFiler Filer) { }

    public static MarshalByRefObject GetOwner(object Self) => null;

    public static string GetNamePath(object Self)
    {
      string Result = Self.GetType().Name;
      string S = (Self is IVclPersistent p && p.GetOwner() is MarshalByRefObject o) ? GetNamePath(o) : "";
      return S != "" ? S + "." + Result : Result;
    }

    public static IDesignerNotify GetRootDesigner(object Self) =>
      (Self is IVclPersistent p && p.GetOwner() is MarshalByRefObject o) ? GetRootDesigner(o) : null;
  }

  public enum TDuplicates { dupIgnore, dupAccept, dupError }

  public class EListError : Exception { public EListError(string Msg) : base(Msg) { } }
  public class EStringListError : EListError { public EStringListError(string Msg) : base(Msg) { } }

  /// <summary>A list of strings, each with an object.</summary>
  public delegate void TGetStrProc(string S);

  public abstract class TStrings : MarshalByRefObject, IVclPersistent
  {
    protected int FUpdateCount;

    public abstract int Count { get; }
    public abstract string get_Strings(int Index);
    public abstract void set_Strings(int Index, string S);
    public abstract object get_Objects(int Index);
    public abstract void set_Objects(int Index, object O);
    public abstract void InsertObject(int Index, string S, object O);
    public abstract void Delete(int Index);
    public abstract void Clear();

    public string this[int Index] { get => get_Strings(Index); set => set_Strings(Index, value); }

    public virtual int AddObject(string S, object O) { int Result = Count; InsertObject(Result, S, O); return Result; }
    public int Add(string S) => AddObject(S, null);
    public void Insert(int Index, string S) => InsertObject(Index, S, null);
    public void Append(string S) => Add(S);

    public virtual int IndexOf(string S)
    {
      for (int I = 0; I < Count; I++) if (CompareStrings(get_Strings(I), S) == 0) return I;
      return -1;
    }

    public int IndexOfObject(object O)
    {
      for (int I = 0; I < Count; I++) if (ReferenceEquals(get_Objects(I), O)) return I;
      return -1;
    }

    public virtual void Move(int CurIndex, int NewIndex)
    {
      if (CurIndex == NewIndex) return;
      string S = get_Strings(CurIndex); object O = get_Objects(CurIndex);
      Delete(CurIndex);
      InsertObject(NewIndex, S, O);
    }

    protected internal virtual int CompareStrings(string S1, string S2) => Units.SysUtils.AnsiCompareText(S1, S2);

    /// <summary>
    /// The count here is only a counter. In the VCL the first BeginUpdate and the last EndUpdate
    /// call SetUpdateState, which for TStringList holds back and then fires OnChanging and
    /// OnChange. This stub sends no such notification.
    /// </summary>
    public void BeginUpdate() { FUpdateCount++; }
    public void EndUpdate() { FUpdateCount--; }

    public virtual void Assign(MarshalByRefObject Source)
    {
      if (Source is TStrings S)
      {
        BeginUpdate();
        try
        {
          Clear();
          for (int I = 0; I < S.Count; I++) AddObject(S.get_Strings(I), S.get_Objects(I));
        }
        finally { EndUpdate(); }
      }
      else TPersistentHelper.Assign(this, Source);
    }

    /// <summary>The lines, each ended by CR LF.</summary>
    [System.ComponentModel.Browsable(false)] public string Text
    {
      get
      {
        StringBuilder B = new StringBuilder();
        for (int I = 0; I < Count; I++) B.Append(get_Strings(I)).Append("\r\n");
        return B.ToString();
      }
      set
      {
        BeginUpdate();
        try
        {
          Clear();
          string T = value ?? "";
          int P = 0;
          while (P < T.Length)
          {
            int Start = P;
            while (P < T.Length && T[P] != '\r' && T[P] != '\n') P++;
            Add(T.Substring(Start, P - Start));
            if (P < T.Length && T[P] == '\r') P++;
            if (P < T.Length && T[P] == '\n') P++;
          }
        }
        finally { EndUpdate(); }
      }
    }

    /// <summary>The lines separated by commas; a line with a space, comma or quote is quoted, its quotes doubled.
    /// Setting it splits at commas and at unquoted blanks.</summary>
    [System.ComponentModel.Browsable(false)] public string CommaText
    {
      get
      {
        StringBuilder B = new StringBuilder();
        for (int I = 0; I < Count; I++)
        {
          string S = get_Strings(I);
          if (I > 0) B.Append(',');
          bool Quote = S.Length == 0 && Count == 1;
          foreach (char C in S) if (C <= ' ' || C == ',' || C == '"') Quote = true;
          B.Append(Quote ? "\"" + S.Replace("\"", "\"\"") + "\"" : S);
        }
        return B.ToString();
      }
      set
      {
        BeginUpdate();
        try
        {
          Clear();
          string T = value ?? "";
          int P = 0;
          while (P < T.Length && T[P] <= ' ') P++;
          while (P < T.Length)
          {
            StringBuilder S = new StringBuilder();
            if (T[P] == '"')
            {
              P++;
              while (P < T.Length)
              {
                if (T[P] == '"') { if (P + 1 < T.Length && T[P + 1] == '"') { S.Append('"'); P += 2; continue; } P++; break; }
                S.Append(T[P++]);
              }
            }
            else
              while (P < T.Length && T[P] > ' ' && T[P] != ',') S.Append(T[P++]);
            Add(S.ToString());
            while (P < T.Length && T[P] <= ' ') P++;
            if (P < T.Length && T[P] == ',')
            {
              if (P + 1 == T.Length) Add("");
              do P++; while (P < T.Length && T[P] <= ' ');
            }
          }
        }
        finally { EndUpdate(); }
      }
    }

    /// <summary>Reads the rest of the stream as text: UTF-8 or UTF-16 where a byte order mark says so, else ANSI.</summary>
    public virtual void LoadFromStream(TStream Stream)
    {
      byte[] Data = Stream.ReadRest();
      Encoding E = Ansi.Default;
      int Skip = 0;
      if (Data.Length >= 3 && Data[0] == 0xEF && Data[1] == 0xBB && Data[2] == 0xBF) { E = Encoding.UTF8; Skip = 3; }
      else if (Data.Length >= 2 && Data[0] == 0xFF && Data[1] == 0xFE) { E = Encoding.Unicode; Skip = 2; }
      Text = E.GetString(Data, Skip, Data.Length - Skip);
    }

    public virtual void SaveToStream(TStream Stream)
    {
      byte[] Data = Ansi.Default.GetBytes(Text);
      Stream.Write(Data, 0, Data.Length);
    }

    public void LoadFromFile(string FileName)
    {
      TFileStream S = new TFileStream(FileName, TFileStream.fmOpenRead | TFileStream.fmShareDenyWrite);
      try { LoadFromStream(S); } finally { S.Free(); }
    }

    public void SaveToFile(string FileName)
    {
      TFileStream S = new TFileStream(FileName, TFileStream.fmCreate);
      try { SaveToStream(S); } finally { S.Free(); }
    }

    public void Free() { TObjectHelper.Free(this); }

    void IVclPersistent.AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
    void IVclPersistent.DefineProperties(TFiler Filer) { }
    MarshalByRefObject IVclPersistent.GetOwner() => null;
  }

  public class TStringList : TStrings
  {
    readonly List<(string S, object O)> FList = new List<(string S, object O)>();
    bool FSorted;

    public TDuplicates Duplicates { get; set; }
    public bool CaseSensitive { get; set; }

    public bool Sorted
    {
      get => FSorted;
      set { if (value && !FSorted) Sort(); FSorted = value; }
    }

    public override int Count => FList.Count;
    public override string get_Strings(int Index) { Check(Index); return FList[Index].S; }
    public override object get_Objects(int Index) { Check(Index); return FList[Index].O; }
    public override void set_Objects(int Index, object O) { Check(Index); FList[Index] = (FList[Index].S, O); }

    public override void set_Strings(int Index, string S)
    {
      if (FSorted) throw new EStringListError("Operation not allowed on sorted list");
      Check(Index);
      FList[Index] = (S, FList[Index].O);
    }

    public override void InsertObject(int Index, string S, object O)
    {
      if (FSorted) throw new EStringListError("Operation not allowed on sorted list");
      if (Index < 0 || Index > FList.Count) throw new EStringListError($"List index out of bounds ({Index})");
      FList.Insert(Index, (S ?? "", O));
    }

    public override int AddObject(string S, object O)
    {
      if (!FSorted) return base.AddObject(S, O);
      int Index = 0;
      if (Find(S, ref Index))
      {
        if (Duplicates == TDuplicates.dupIgnore) return Index;
        if (Duplicates == TDuplicates.dupError) throw new EStringListError("String list does not allow duplicates");
      }
      FList.Insert(Index, (S ?? "", O));
      return Index;
    }

    public override void Delete(int Index) { Check(Index); FList.RemoveAt(Index); }
    public override void Clear() { FList.Clear(); }

    public override int IndexOf(string S)
    {
      if (!FSorted) return base.IndexOf(S);
      int Index = 0;
      return Find(S, ref Index) ? Index : -1;
    }

    protected internal override int CompareStrings(string S1, string S2) =>
      CaseSensitive ? Units.SysUtils.AnsiCompareStr(S1, S2) : Units.SysUtils.AnsiCompareText(S1, S2);

    /// <summary>Binary search of a sorted list: true when S is there; Index is where it is, or where it would go.
    /// Unless duplicates are accepted, Index is the first of equal strings.</summary>
    public virtual bool Find(string S, ref int Index)
    {
      bool Result = false;
      int L = 0, H = FList.Count - 1;
      while (L <= H)
      {
        int I = (L + H) / 2;
        int C = CompareStrings(FList[I].S, S);
        if (C < 0) L = I + 1;
        else
        {
          H = I - 1;
          if (C == 0) { Result = true; if (Duplicates != TDuplicates.dupAccept) L = I; }
        }
      }
      Index = L;
      return Result;
    }

    public virtual void Sort()
    {
      // This stub sorts stably with OrderBy. The VCL's TStringList.Sort uses a quicksort, which
      // does not keep the order of equal strings.
      var Items = FList.ToArray();
      FList.Clear();
      // a stable sort, as the lists' order among equal strings is kept
      FList.AddRange(System.Linq.Enumerable.OrderBy(Items, x => x.S, Comparer<string>.Create(CompareStrings)));
    }

    void Check(int Index)
    {
      if (Index < 0 || Index >= FList.Count) throw new EStringListError($"List index out of bounds ({Index})");
    }
  }

  /// <summary>A stream of bytes over a .NET stream.</summary>
  public abstract class TStream : MarshalByRefObject, IDisposable
  {
    protected Stream FStream;

    public long Position { get => FStream.Position; set => FStream.Position = value; }
    public long Size { get => FStream.Length; set => FStream.SetLength(value); }

    public int Read(byte[] Buffer, int Offset, int Count) => FStream.Read(Buffer, Offset, Count);
    public int Read(ref byte[] Buffer, int Count) => FStream.Read(Buffer, 0, Count);
    public void Write(byte[] Buffer, int Offset, int Count) => FStream.Write(Buffer, Offset, Count);
    public void Write(byte[] Buffer, int Count) => FStream.Write(Buffer, 0, Count);

    // the value-typed overloads: Count bytes of the value, little-endian
    ulong ReadValue(int Count)
    {
      byte[] B = new byte[8];
      int N = FStream.Read(B, 0, Math.Min(Count, 8));
      if (N < Count) throw new EReadError("Stream read error");
      return BitConverter.ToUInt64(B, 0);
    }
    void WriteValue(ulong V, int Count) => FStream.Write(BitConverter.GetBytes(V), 0, Math.Min(Count, 8));
    /// <summary>
    /// These overloads always return Count, and they throw EReadError when fewer bytes arrive. A
    /// Count above 8 also ends in EReadError, because at most 8 bytes are read. The VCL's
    /// TStream.Read returns the number of bytes actually read.
    /// </summary>
    public int Read(ref char Buffer, int Count) { Buffer = (char)ReadValue(Count); return Count; }
    public int Read(ref byte Buffer, int Count) { Buffer = (byte)ReadValue(Count); return Count; }
    public int Read(ref ushort Buffer, int Count) { Buffer = (ushort)ReadValue(Count); return Count; }
    public int Read(ref uint Buffer, int Count) { Buffer = (uint)ReadValue(Count); return Count; }
    public int Read(ref int Buffer, int Count) { Buffer = (int)ReadValue(Count); return Count; }
    public void Write(char Buffer, int Count) => WriteValue(Buffer, Count);
    public void Write(byte Buffer, int Count) => WriteValue(Buffer, Count);
    public void Write(ushort Buffer, int Count) => WriteValue(Buffer, Count);
    public void Write(uint Buffer, int Count) => WriteValue(Buffer, Count);
    public void Write(int Buffer, int Count) => WriteValue((uint)Buffer, Count);

    /// <summary>
    /// In the VCL, CopyFrom reads through ReadBuffer and raises EReadError when Source holds fewer
    /// than Count bytes. This stub makes a single Read, then writes and returns however many bytes
    /// that gave.
    /// </summary>
    public long CopyFrom(TStream Source, long Count)
    {
      if (Count == 0) { Source.Position = 0; Count = Source.Size; }
      byte[] B = new byte[Count];
      int N = Source.FStream.Read(B, 0, (int)Count);
      FStream.Write(B, 0, N);
      return N;
    }

    /// <summary>Writes a component (with the components it owns) in the stand-in's component format, the text form of views.</summary>
    public void WriteComponent(System.ComponentModel.Component Instance)
    {
      byte[] B = Encoding.UTF8.GetBytes(TViewWriter.Write(Instance));
      FStream.Write(B, 0, B.Length);
    }

    /// <summary>Reads a component written by WriteComponent into Instance, or into a new one of the stored class.</summary>
    public System.ComponentModel.Component ReadComponent(System.ComponentModel.Component Instance)
    {
      long Start = Position;
      string Text = Encoding.UTF8.GetString(ReadRest());
      var (Result, Length) = TViewReader.ReadComponent(Text, Instance);
      Position = Start + Encoding.UTF8.GetByteCount(Text.Substring(0, Length));
      return Result;
    }

    internal byte[] ReadRest()
    {
      MemoryStream M = new MemoryStream();
      FStream.CopyTo(M);
      return M.ToArray();
    }

    public virtual void Dispose() { FStream?.Dispose(); FStream = null; }
    public void Free() { TObjectHelper.Free(this); }
  }

  public class TFileStream : TStream
  {
    public const ushort fmOpenRead = 0, fmOpenWrite = 1, fmOpenReadWrite = 2, fmShareDenyWrite = 0x20,
      fmShareDenyNone = 0x40, fmCreate = 0xFFFF;

    /// <summary>Mode: fmCreate, or an open mode (low bits) with a share mode.</summary>
    public TFileStream(string FileName, ushort Mode)
    {
      // If the file cannot be created, the .NET exception passes through here unchanged; the VCL
      // raises EFCreateError instead.
      if (Mode == fmCreate) FStream = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
      else
      {
        FileAccess A = (Mode & 3) == fmOpenWrite ? FileAccess.Write : (Mode & 3) == fmOpenReadWrite ? FileAccess.ReadWrite : FileAccess.Read;
        FileShare S = (Mode & 0xF0) == fmShareDenyNone ? FileShare.ReadWrite : (Mode & 0xF0) == fmShareDenyWrite ? FileShare.Read
          : (Mode & 0xF0) == 0x10 ? FileShare.None : FileShare.ReadWrite;
        try { FStream = new FileStream(FileName, FileMode.Open, A, S); }
        catch (IOException E) { throw new EFOpenError($"Cannot open file \"{FileName}\". {E.Message}"); }
      }
    }
  }

  public class EFOpenError : Exception { public EFOpenError(string Msg) : base(Msg) { } }
}

namespace Borland.Vcl.Units
{
  /// <summary>Unit classes whose initialisation the project's units run first.</summary>
  public sealed partial class Classes
  {
    static readonly Dictionary<Type, Type> Groups = new Dictionary<Type, Type>();

    /// <summary>Groups a class (and its descendants) with the group of AClassGroup, for the designer.</summary>
    public static void GroupDescendentsWith(ClassReference AClass, ClassReference AClassGroup)
    {
      lock (Groups) Groups[AClass.InstanceType] = AClassGroup.InstanceType;
    }
  }
  public sealed class IniFiles { }
}
