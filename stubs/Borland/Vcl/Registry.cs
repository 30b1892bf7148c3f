// Stand-in for VCL.NET's Registry unit (Borland.Vcl): an in-memory registry of this process (keys under the
// root keys, named values of strings and integers), with TRegistry and TRegIniFile over it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Borland.Vcl
{
  /// <summary>
  /// Keys and their string and integer values live in one static dictionary shared by every
  /// TRegistry and TRegIniFile in the process, not in the Windows registry that VCL's TRegistry
  /// reads and writes. Nothing written here outlives the process or is seen by other programs.
  /// </summary>
  public class ERegistryException : Exception { public ERegistryException(string Msg) : base(Msg) { } }

  public class TRegistry : MarshalByRefObject, IDisposable
  {
    public const uint HKEY_CURRENT_USER = 0x80000001, HKEY_LOCAL_MACHINE = 0x80000002;
    static readonly Dictionary<string, Dictionary<string, object>> Keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
    Dictionary<string, object> FCurrent;

    public uint RootKey { get; set; } = HKEY_CURRENT_USER;
    public string CurrentPath { get; private set; } = "";

    string FullName(string Key)
    {
      string Path = Key.StartsWith("\\") || CurrentPath == "" ? Key.Trim('\\') : CurrentPath + "\\" + Key.Trim('\\');
      return RootKey.ToString("X8") + (Path == "" ? "" : "\\" + Path);
    }

    public bool OpenKey(string Key, bool CanCreate)
    {
      string N = FullName(Key);
      lock (Keys)
      {
        if (!Keys.TryGetValue(N, out FCurrent))
        {
          if (!CanCreate) return false;
          // every key on the path exists
          for (int P = N.IndexOf('\\'); P > 0; P = N.IndexOf('\\', P + 1))
            if (!Keys.ContainsKey(N.Substring(0, P))) Keys[N.Substring(0, P)] = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
          Keys[N] = FCurrent = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }
      }
      CurrentPath = N.Substring(Math.Min(N.Length, 9));
      return true;
    }

    /// <summary>Deletes the key with its values and subkeys.</summary>
    public bool DeleteKey(string Key)
    {
      string N = FullName(Key);
      lock (Keys)
      {
        string[] Gone = Keys.Keys.Where(K => string.Equals(K, N, StringComparison.OrdinalIgnoreCase) || K.StartsWith(N + "\\", StringComparison.OrdinalIgnoreCase)).ToArray();
        foreach (string K in Gone) Keys.Remove(K);
        return Gone.Length > 0;
      }
    }

    public void GetKeyNames(TStrings Strings)
    {
      string N = FullName("\\" + CurrentPath) + "\\";
      Strings.Clear();
      lock (Keys)
        foreach (string K in Keys.Keys)
          if (K.StartsWith(N, StringComparison.OrdinalIgnoreCase) && K.IndexOf('\\', N.Length) < 0) Strings.Add(K.Substring(N.Length));
    }

    public void CloseKey() { FCurrent = null; CurrentPath = ""; }
    public bool ValueExists(string Name) { lock (Keys) return FCurrent != null && FCurrent.ContainsKey(Name); }
    public bool DeleteValue(string Name) { lock (Keys) return FCurrent != null && FCurrent.Remove(Name); }

    object Read(string Name)
    {
      lock (Keys) return FCurrent != null && FCurrent.TryGetValue(Name, out object V) ? V : null;
    }

    void Write(string Name, object Value)
    {
      if (FCurrent == null) throw new ERegistryException($"Failed to set data for '{Name}'");
      lock (Keys) FCurrent[Name] = Value;
    }

    public string ReadString(string Name)
    {
      object V = Read(Name);
      if (V != null && !(V is string)) throw new ERegistryException($"Invalid data type for '{Name}'");
      return (string)V ?? "";
    }

    public int ReadInteger(string Name) => Read(Name) is int I ? I : throw new ERegistryException($"Invalid data type for '{Name}'");
    public bool ReadBool(string Name) => ReadInteger(Name) != 0;
    public void WriteString(string Name, string Value) => Write(Name, Value ?? "");
    public void WriteInteger(string Name, int Value) => Write(Name, Value);
    public void WriteBool(string Name, bool Value) => Write(Name, Value ? 1 : 0);

    public void Dispose() => CloseKey();
    public void Free() => Dispose();
  }

  /// <summary>An "ini file" over a registry key of the current user: sections are its subkeys.</summary>
  public class TRegIniFile : TRegistry
  {
    readonly string FFileName;

    public TRegIniFile(string FileName) { FFileName = FileName; OpenKey(FileName, true); }

    TRegistry Section(string Name, bool CanCreate)
    {
      TRegistry R = new TRegistry { RootKey = RootKey };
      return R.OpenKey("\\" + FFileName.Trim('\\') + "\\" + Name, CanCreate) ? R : null;
    }

    public void ReadSections(TStrings Strings) => GetKeyNames(Strings);

    public int ReadInteger(string Section, string Ident, int Default)
    {
      TRegistry R = this.Section(Section, false);
      return R != null && R.ValueExists(Ident) ? R.ReadInteger(Ident) : Default;
    }

    public void WriteInteger(string Section, string Ident, int Value) => this.Section(Section, true).WriteInteger(Ident, Value);
    public void EraseSection(string Section) => DeleteKey("\\" + FFileName.Trim('\\') + "\\" + Section);
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Registry { }
}
