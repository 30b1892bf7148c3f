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
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class IniFileClass : ClassReference
    {
      static IniFileClass()
      {
        // Creates the shared class-reference instance first, then runs the TCustomIniFile class
        // constructor, so that type's static state is ready before the reference is used.
        TCustomIniFile.IniFileClass.fs = new TCustomIniFile.IniFileClass();
        RuntimeHelpers.RunClassConstructor(typeof (TCustomIniFile).TypeHandle);
      }

      public IniFileClass()
      {
        // Binds this class reference to TCustomIniFile.
        this.FInstanceTypeHandle = typeof (TCustomIniFile).TypeHandle;
      }

      public virtual object CreateIniFile([In] string FileName)
      {
        object obj = Activator.CreateInstance(typeof (TCustomIniFile), FileName);
        return obj;
      }
    }
  }
}
