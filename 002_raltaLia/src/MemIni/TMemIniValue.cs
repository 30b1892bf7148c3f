// New project file (no file declared it): the value of an INI key, which the MemIni entry code uses.
namespace MemIni
{
  /// <summary>
  /// The value of one key of a TMemIniEntry, held as the key's object in the entry's sorted list.
  /// </summary>
  [Borland.Delphi.TUnitName("MemIni")]
  public class TMemIniValue
  {
    public string Value;
  }
}
