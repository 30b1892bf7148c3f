// Stand-in for VCL.NET's Registry unit (Borland.Vcl): TRegistry over an in-memory registry, one per process.
// Keys and value names are case-insensitive; a key path starting with '\' is absolute, otherwise it is taken
// from the open key, as TRegistry does.
using System;
using System.Collections.Generic;

namespace Borland.Vcl
{
  public class ERegistryException : Exception { public ERegistryException(string Msg) : base(Msg) { } }

  public class TRegistry : IDisposable
  {
    static readonly Dictionary<string, Dictionary<string, object>> Keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
    string FCurrentPath = "";
    Dictionary<string, object> FCurrentKey;

    public TRegistry() { }
    public uint RootKey { get; set; } = 0x80000001; // HKEY_CURRENT_USER

    string FullName(string Path) => RootKey.ToString("X8") + "\\" + Path;

    public bool OpenKey(string Key, bool CanCreate)
    {
      string Path = Key.StartsWith("\\") ? Key.Trim('\\') : (FCurrentPath + "\\" + Key).Trim('\\');
      lock (Keys)
      {
        if (!Keys.TryGetValue(FullName(Path), out Dictionary<string, object> K))
        {
          if (!CanCreate) return false;
          // the parent keys come into being with it
          for (int I = Path.IndexOf('\\'); I >= 0; I = Path.IndexOf('\\', I + 1))
            if (!Keys.ContainsKey(FullName(Path.Substring(0, I)))) Keys[FullName(Path.Substring(0, I))] = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
          Keys[FullName(Path)] = K = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }
        FCurrentKey = K;
        FCurrentPath = Path;
        return true;
      }
    }

    public void CloseKey() { FCurrentKey = null; FCurrentPath = ""; }

    Dictionary<string, object> Current => FCurrentKey ?? throw new ERegistryException("No key is open");

    public bool ValueExists(string Name) { lock (Keys) return FCurrentKey != null && FCurrentKey.ContainsKey(Name); }

    public bool DeleteValue(string Name) { lock (Keys) return FCurrentKey != null && FCurrentKey.Remove(Name); }

    void Write(string Name, object Value) { lock (Keys) Current[Name] = Value; }

    public string ReadString(string Name) { lock (Keys) return FCurrentKey != null && FCurrentKey.TryGetValue(Name, out object V) ? V as string ?? throw new ERegistryException($"Invalid data type for '{Name}'") : ""; }
    public int ReadInteger(string Name) { lock (Keys) return Current.TryGetValue(Name, out object V) && V is int I ? I : throw new ERegistryException($"Invalid data type for '{Name}'"); }
    public void WriteString(string Name, string Value) => Write(Name, Value ?? "");
    public void WriteInteger(string Name, int Value) => Write(Name, Value);
    public bool ReadBool(string Name) => ReadInteger(Name) != 0;
    public void WriteBool(string Name, bool Value) => Write(Name, Value ? 1 : 0);

    public void Dispose() => CloseKey();
    public void Free() => Dispose();
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Registry { }
}
