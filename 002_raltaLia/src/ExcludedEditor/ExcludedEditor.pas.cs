/*
 * Declares two byte-sized enums, TAddbyProperty with four modes and TPropertyDescription with five
 * kinds, plus NamedItem, a struct that holds a single name string.
 */
using System.Runtime.InteropServices;
namespace ExcludedEditor
{
  using Borland.Delphi;
  using Borland.Vcl;
  using System;
  using System.Runtime.InteropServices;
  using Borland.Vcl.Units;

  [Serializable]
  public enum TAddbyProperty : byte
  {
    apSelected = 0, 
    apByType = 1, 
    apByTypeName = 2, 
    apByName = 3
  }

  [Serializable]
  public enum TPropertyDescription : byte
  {
    pdOrdinal = 0, 
    pdTStrings = 1, 
    pdCollection = 2, 
    pdCollectionItem = 3, 
    pdPersistent = 4
  }

  [StructLayout(LayoutKind.Auto)]
  internal struct NamedItem
  {
    public string AName;
  }
}
