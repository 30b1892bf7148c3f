// The siLngLnk unit, moved unchanged out of _langnames/Units/_langnames.cs (which holds the editor's dialogs).
namespace siLngLnk.Units
{
  using Borland.Delphi.Units;
  using Borland.Vcl.Units;
  using System;
  using System.Runtime.CompilerServices;
  
  public sealed class @siLngLnk {
    /// <summary>
    /// Runs the class constructors of the units this one depends on first. The raltaLia constructor
    /// calls its Initialize, which registers TsiLang and TsiLangDispatcher before InitLinks
    /// registers the linked class.
    /// </summary>
    static @siLngLnk() {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.@System).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Windows).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Messages).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Controls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@SysUtils).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Classes).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.@raltaLia).@TypeHandle);
      InitLinks();
    }
    
    public static void InitLinks() {
      // The lookup keeps the registration to one. A repeated call finds TsiLangLinked already
      // registered and registers nothing.
      if (Borland.Vcl.Units.@Classes.@GetClass("TsiLangLinked") == null) {
        Borland.Vcl.Units.@Classes.@RegisterClass(TsiLangLinked.@LinkedLangFactory.@Instance);
      }
    }
  }
}
