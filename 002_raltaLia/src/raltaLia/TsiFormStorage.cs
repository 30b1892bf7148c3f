// TsiFormStorage: the form-settings component that the palette registers (its class reference FormStorageFactory.Instance) and the
// widths tooltip form calls (ReadSettings); neither part declares it, so it is written from those callers
// only. Its owner form's size is kept in the registry below the suite's key, per form class, as the
// suite's own dialogs keep theirs (the tooltip places itself, so its position is not kept).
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
    // the owner form, kept for the write when the form frees this component (by then it has left its owner)
    readonly TCustomForm Form;

    public TsiFormStorage(Component AOwner) : base(AOwner) { Form = AOwner as TCustomForm; }

    string Key => siConsts.Units.siConsts.MainRootKey + "\\" + Form.GetType().Name;

    /// <summary>
    /// Restores the owner form's Width and Height from
    /// HKEY_CURRENT_USER\Software\LanveVel\TsiLang\&lt;form class&gt;; a missing key or value changes nothing.
    /// </summary>
    public void ReadSettings()
    {
      if (Form == null)
        return;
      TRegistry Reg = new TRegistry();
      try
      {
        if (!Reg.OpenKey(Key, false))
          return;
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

    /// <summary>Stores the owner form's Width and Height where ReadSettings reads them, when the form frees this
    /// component (or it is freed).</summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && Form != null)
      {
        TRegistry Reg = new TRegistry();
        try
        {
          Reg.OpenKey(Key, true);
          Reg.WriteInteger("Width", Form.Width);
          Reg.WriteInteger("Height", Form.Height);
        }
        finally
        {
          Reg.Free();
        }
      }
      base.Dispose(disposing);
    }

    [ComVisible(false), CLSCompliant(false)]
    public class FormStorageFactory : ClassReference
    {
      public static FormStorageFactory Instance = new FormStorageFactory();

      public FormStorageFactory() { FInstanceTypeHandle = typeof(TsiFormStorage).TypeHandle; }

      public virtual object CreateInstance(Component AOwner) => new TsiFormStorage(AOwner);
    }
  }
}
