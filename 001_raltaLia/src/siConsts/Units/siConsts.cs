// The siConsts unit, moved unchanged out of _langnames/Units/_langnames.cs (which holds the editor's dialogs).
namespace siConsts.Units
{
  using Borland.Delphi.Units;
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using raltaLia.Units;
  using System;
  using System.Runtime.CompilerServices;
  
  public sealed class @siConsts {
    public const string @IntfString = "dicmngr." + "TsiLangDicMngr";
    public const string @SStrNotFound = "Search string '%s' not found.";
    /// <summary>
    /// Root of the suite's registry keys: TsiFormStorage stores each form's size under this key
    /// plus "\" and the form's class name.
    /// </summary>
    public const string @MainRootKey = "\\Software\\LanveVel\\TsiLang";
    public const string @sEditorString = "\\Software\\LanveVel\\TsiLang\\EditorForm";
    public const string @SDELIM_CAPT = "Saving to file";
    public const string @SDELIM_PROM = "Input delimeter:";
    /// <summary>
    /// Runs the Delphi System unit's class constructor before this unit's own initialization, which
    /// InitConstants performs and which is currently empty.
    /// </summary>
    static @siConsts() {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.@System).@TypeHandle);
      InitConstants();
    }
    
    public static void InitConstants() {
    }
  }
}
