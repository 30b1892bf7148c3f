// TsiFormStorage: the form-settings component that the palette registers (its class reference an.gh) and the
// widths tooltip form calls (ReadSettings); neither part declares it, so it is written from those callers
// only. Its owner form's bounds are kept in the registry below the suite's key, per form class, as the
// suite's own dialogs keep theirs.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace raltaLia
{
  [TUnitName("raltaLia")]
  public class TsiFormStorage : TComponent
  {
    public TsiFormStorage(Component AOwner) : base(AOwner) { }

    /// <summary>
    /// Restores the owner form's Left, Top, Width and Height from
    /// HKEY_CURRENT_USER\Software\LanveVel\TsiLang\&lt;form class&gt;; a missing key or value changes nothing.
    /// </summary>
    public void ReadSettings()
    {
      TCustomForm Form = TComponentHelper.get_Owner(this) as TCustomForm;
      if (Form == null)
        return;
      TRegistry Reg = new TRegistry();
      try
      {
        if (!Reg.OpenKey(siConsts.Units.siConsts.MainRootKey + "\\" + Form.GetType().Name, false))
          return;
        if (Reg.ValueExists("Left"))
          Form.Left = Reg.ReadInteger("Left");
        if (Reg.ValueExists("Top"))
          Form.Top = Reg.ReadInteger("Top");
        if (Reg.ValueExists("Width"))
          Form.Width = Reg.ReadInteger("Width");
        if (Reg.ValueExists("Height"))
          Form.Height = Reg.ReadInteger("Height");
      }
      finally
      {
        Reg.Free();
      }
    }

    [ComVisible(false), CLSCompliant(false)]
    public class an : ClassReference
    {
      public static an gh = new an();

      public an() { FInstanceTypeHandle = typeof(TsiFormStorage).TypeHandle; }

      public virtual object CreateInstance(Component AOwner) => new TsiFormStorage(AOwner);
    }
  }
}
