// Stand-in for VCL.NET's TRegistry (Borland.Vcl, Registry unit): an in-memory registry, one per process, of keys
// (paths, case-insensitive) holding named values.
using System;
using System.Collections.Generic;

namespace Borland.Vcl
{
  public class ERegistryException : Exception { public ERegistryException(string Msg) : base(Msg) { } }

  public class TRegistry : IDisposable
  {
    static readonly Dictionary<string, Dictionary<string, object>> Keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
    Dictionary<string, object> FCurrent;
    string FCurrentPath = "";

    /// <summary>Opens a key, absolute when it starts with a backslash, else below the current one.</summary>
    public bool OpenKey(string Key, bool CanCreate)
    {
      string Path = (Key.StartsWith("\\") ? Key : FCurrentPath + "\\" + Key).TrimEnd('\\');
      lock (Keys)
      {
        if (!Keys.TryGetValue(Path, out Dictionary<string, object> K))
        {
          if (!CanCreate) return false;
          Keys[Path] = K = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }
        FCurrent = K;
        FCurrentPath = Path;
        return true;
      }
    }

    public bool ValueExists(string Name) => FCurrent != null && FCurrent.ContainsKey(Name);
    public bool DeleteValue(string Name) => FCurrent != null && FCurrent.Remove(Name);

    T Read<T>(string Name) =>
      FCurrent != null && FCurrent.TryGetValue(Name, out object V) && V is T R ? R : throw new ERegistryException($"Invalid data type for '{Name}'");
    void Write(string Name, object Value)
    {
      if (FCurrent == null) throw new ERegistryException($"Failed to set data for '{Name}'");
      FCurrent[Name] = Value;
    }

    public string ReadString(string Name) => ValueExists(Name) ? Read<string>(Name) : "";
    public int ReadInteger(string Name) => Read<int>(Name);
    public bool ReadBool(string Name) => Read<int>(Name) != 0;
    public void WriteString(string Name, string Value) => Write(Name, Value ?? "");
    public void WriteInteger(string Name, int Value) => Write(Name, Value);
    public void WriteBool(string Name, bool Value) => Write(Name, Value ? 1 : 0);

    public void Dispose() { FCurrent = null; }
  }
}
