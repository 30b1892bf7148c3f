/*
 * Declares TRTEditorOption with its flag set TRTEditorOptions, and the dntcedit unit class. The
 * static constructor of dntcedit runs the class constructors of the units it depends on and then
 * calls the empty InitializeModule. frmNotTranslate is a shared static slot for one
 * TfrmNotTranslate form, and nothing here assigns it.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using siLangRT;

namespace siLangRT
{
  public enum TRTEditorOption : byte
  {
    eoDisableLoad = 0,
    eoDisableSave = 1,
    eoSaveWorksAsClose = 2
  }

  /// <summary>
  /// One bit per TRTEditorOption ordinal: eoDisableLoad is 1, eoDisableSave is 2 and
  /// eoSaveWorksAsClose is 4, so all three together are 7.
  /// </summary>
  [Serializable]
  [Borland.Delphi.TSetElementType(typeof(TRTEditorOption))]
  [Flags]
  public enum TRTEditorOptions : byte
  {
    eoDisableLoad = 1,
    eoDisableSave = 2,
    eoSaveWorksAsClose = 4
  }
}

namespace dntcedit.Units
{
  public sealed class dntcedit
  {
    /// <summary>
    /// Public and static, so one form reference is shared by all code that uses this unit. It stays
    /// null until code outside this class assigns it.
    /// </summary>
    public static TfrmNotTranslate frmNotTranslate;

    private sealed class NotTranslateHolder
    {
      private TfrmNotTranslate TfrmNotTranslate;
    }

    /// <summary>
    /// Empty, so the static constructor's last step does nothing beyond the unit initialization
    /// that comes before it.
    /// </summary>
    public static void InitializeModule(  )
    {
    }

    /// <summary>
    /// Runs the unit class constructors in this fixed order before InitializeModule, so raltaLia,
    /// siConsts and the VCL units are initialized by the time this class is first used.
    /// </summary>
    static dntcedit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(siConsts.Units.siConsts).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
      InitializeModule();
    }
  }
}
