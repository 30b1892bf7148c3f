// Stand-in for VCL.NET's Registry unit (Borland.Vcl): TRegistry over an in-memory registry that lasts as long
// as the process. Keys are paths below the root key, compared case-insensitively; a key starting with '\' is
// absolute, any other is relative to the open key.
using System;
using System.Collections.Generic;

namespace Borland.Vcl
{
  public class ERegistryException : Exception { public ERegistryException(string Msg) : base(Msg) { } }

  public class TRegistry : MarshalByRefObject, IDisposable
  {
    public const uint HKEY_CLASSES_ROOT = 0x80000000, HKEY_CURRENT_USER = 0x80000001, HKEY_LOCAL_MACHINE = 0x80000002;
    static readonly Dictionary<string, Dictionary<string, object>> Keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
    Dictionary<string, object> FValues;

    public uint RootKey { get; set; } = HKEY_CURRENT_USER;
    public string CurrentPath { get; private set; } = "";

    /// <summary>Opens the key, creating it when CanCreate; false when it is missing and may not be created.</summary>
    public bool OpenKey(string Key, bool CanCreate)
    {
      string Path = (Key ?? "").StartsWith("\\") ? Key.Trim('\\') : (CurrentPath + "\\" + Key).Trim('\\');
      string Full = RootKey.ToString("X") + "\\" + Path;
      lock (Keys)
      {
        if (!Keys.TryGetValue(Full, out Dictionary<string, object> Values))
        {
          if (!CanCreate) return false;
          Keys[Full] = Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }
        FValues = Values;
      }
      CurrentPath = Path;
      return true;
    }

    public void CloseKey() { FValues = null; CurrentPath = ""; }

    public bool ValueExists(string Name) { lock (Keys) return FValues != null && FValues.ContainsKey(Name ?? ""); }

    public void WriteInteger(string Name, int Value)
    {
      if (FValues == null) throw new ERegistryException($"Failed to set data for '{Name}'");
      lock (Keys) FValues[Name ?? ""] = Value;
    }

    public int ReadInteger(string Name)
    {
      lock (Keys)
        if (FValues != null && FValues.TryGetValue(Name ?? "", out object V) && V is int I) return I;
      throw new ERegistryException($"Invalid data type for '{Name}'");
    }

    public void Dispose() => CloseKey();
    public void Free() => Dispose();
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Registry { }
}
