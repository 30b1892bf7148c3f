using Borland.Delphi;
using Borland.Vcl;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace MemIni
{
  /// <summary>
  /// Программное определение типа Delphi для класса TCustomIniFile.
  /// </summary>
  [TUnitName("MemIni")]
  public abstract partial class TCustomIniFile
  {
  }
}
