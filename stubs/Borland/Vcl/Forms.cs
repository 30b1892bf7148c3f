// Stand-in for VCL.NET's Forms unit (Borland.Vcl): forms, the screen and the application. Nothing reaches a screen and
// nothing waits for input. A form built with TForm(AOwner) reads its view, `<FormClass>.nfm` embedded beside
// its class. ShowModal runs OnShow, makes the form Screen.ActiveForm and raises Screen.OnActiveFormChange, where
// a test or the example acts as the user; then it returns the form's ModalResult, or mrCancel when nothing set
// it, as closing the window does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
  public enum TFormBorderStyle { bsNone, bsSingle, bsSizeable, bsDialog, bsToolWindow, bsSizeToolWin }
  public enum TPosition { poDesigned, poDefault, poDefaultPosOnly, poDefaultSizeOnly, poScreenCenter, poDesktopCenter, poMainFormCenter, poOwnerFormCenter }
  public enum TCloseAction { caNone, caHide, caFree, caMinimize }
  public enum TBiDiMode { bdLeftToRight, bdRightToLeft, bdRightToLeftNoAlign, bdRightToLeftReadingOnly }
  public enum FormCreateOptions { caCopy }

  public delegate void TCloseEvent(object Sender, ref TCloseAction Action);
  public delegate void TCloseQueryEvent(object Sender, ref bool CanClose);

  public class TMonitor
  {
    public int Left => 0;
    public int Top => 0;
    public int Width => 1024;
    public int Height => 768;
    public bool Primary => true;
  }

  public class EResNotFound : Exception { public EResNotFound(string Msg) : base(Msg) { } }

  public class TCustomForm : TWinControl
  {
    public TCustomForm(Component AOwner) : base(AOwner) { }

    public TModalResult ModalResult { get; set; }
    public TWinControl ActiveControl { get; set; }
    public int BorderWidth { get; set; }
    public bool Scaled { get; set; } = true;
    public int PixelsPerInch { get; set; } = 96;
    public TWindowState WindowState { get; set; }
    public TNotifyEvent OnPaint { get; set; }
    public TNotifyEvent OnResize { get; set; }
    public void WMMenuSelect(ref TWMMenuSelect Message) { }
    public TFormBorderStyle BorderStyle { get; set; } = TFormBorderStyle.bsSizeable;
    public TPosition Position { get; set; }
    public bool KeyPreview { get; set; }
    public TBiDiMode BiDiMode { get; set; }
    [System.ComponentModel.Browsable(false)] public TCanvas Canvas { get; } = new TCanvas();
    public TMonitor Monitor => Units.Forms.Screen.get_Monitors(0);
    public string HelpFile { get; set; } = "";
    public TNotifyEvent OnCreate { get; set; }
    public TNotifyEvent OnShow { get; set; }
    public TNotifyEvent OnDestroy { get; set; }
    public TCloseEvent OnClose { get; set; }
    public TCloseQueryEvent OnCloseQuery { get; set; }

    public new void Show()
    {
      Visible = true;
      OnShow?.Invoke(this);
      PaintControls();
      UpdateActions();
      Units.Forms.Screen.Activate(this);
    }

    /// <summary>The form's actions update themselves (OnUpdate), as VCL has them do when the application is idle.</summary>
    public void UpdateActions()
    {
      for (int I = 0; I < TComponentHelper.get_ComponentCount(this); I++)
        if (TComponentHelper.get_Components(this, I) is TBasicAction A) A.Update();
    }

    bool FModal;

    public virtual int ShowModal()
    {
      ModalResult = 0;
      FModal = true;
      Visible = true;
      OnShow?.Invoke(this);
      Perform(TMessageDispatch.WM_SHOWWINDOW, 1, 0);
      PaintControls();
      UpdateActions();
      TCustomForm Previous = Units.Forms.Screen.ActiveForm;
      Units.Forms.Screen.Activate(this);
      while (ModalResult != 0 && !CloseQuery())
      {
        // the form refused to close: the user gets one more turn (also when a dialog of its CloseQuery left it active)
        ModalResult = 0;
        Units.Forms.Screen.Activate(this, true);
      }
      if (ModalResult == 0) ModalResult = TModalResult.mrCancel;
      TCloseAction Action = TCloseAction.caHide;
      OnClose?.Invoke(this, ref Action);
      Visible = false;
      FModal = false;
      Units.Forms.Screen.Activate(Previous);
      return (int)ModalResult;
    }

    /// <summary>WM_GETMINMAXINFO: the default handling leaves the sizes as they are.</summary>
    public virtual void WMGetMinMaxInfo(ref TWMGetMinMaxInfo Message) { }

    /// <summary>WM_SHOWWINDOW: the default handling (a form shown or hidden with its parent) has nothing to do here.</summary>
    public virtual void WMShowWindow(ref TWMShowWindow Message) { }

    public bool CloseQuery()
    {
      bool CanClose = true;
      OnCloseQuery?.Invoke(this, ref CanClose);
      return CanClose;
    }

    /// <summary>Close of a modal form sets mrCancel (ShowModal then asks CloseQuery); of a shown form, runs
    /// OnCloseQuery and OnClose and hides it.</summary>
    public void Close()
    {
      if (FModal) { ModalResult = TModalResult.mrCancel; return; }
      if (!CloseQuery()) return;
      TCloseAction Action = TCloseAction.caHide;
      OnClose?.Invoke(this, ref Action);
      if (Units.Forms.Screen.ActiveForm == this && ModalResult == 0) ModalResult = TModalResult.mrCancel;
      Visible = false;
      if (Action == TCloseAction.caFree) Release();
    }

    public void Release() => Free();

    /// <summary>WM_GETMINMAXINFO: the form's size limits; the stand-in keeps them as the handler sets them.</summary>

    public override void Destroy()
    {
      OnDestroy?.Invoke(this);
      if (Units.Forms.Screen.ActiveForm == this) Units.Forms.Screen.Activate(null);
      base.Destroy();
    }
  }

  public class TForm : TCustomForm
  {
    /// <summary>Creates the form from its view (the form class's embedded `.nfm`), then runs OnCreate. A plain
    /// TForm has no view.</summary>
    public TForm(Component AOwner) : base(AOwner)
    {
      if (GetType() != typeof(TForm) && !TViewReader.ReadView(this))
        throw new EResNotFound($"Resource {GetType().Name} not found");
      OnCreate?.Invoke(this);
    }

    /// <summary>CreateNew: a form without a view.</summary>
    public TForm(Component AOwner, int Dummy, FormCreateOptions Options) : base(AOwner)
    {
      OnCreate?.Invoke(this);
    }

    /// <summary>"class of TForm", with the virtual constructors.</summary>
    public class FormBase : TControl.TControlClass
    {
      public static FormBase Metadata = new FormBase();
      public override object Create(Component AOwner) => Activator.CreateInstance(InstanceType, AOwner);
      public virtual object CreateNew(Component AOwner, int Dummy = 0, FormCreateOptions Options = 0) =>
        Activator.CreateInstance(InstanceType, AOwner, Dummy, Options);
    }
  }

  public class TScreen : TComponent
  {
    /// <summary>The screen also shows the Windows stand-in's dialogs (the shell's folder browser) as forms.</summary>
    public TScreen() : base(null) { TShellDialogs.Attach(); }
    public TCustomForm ActiveForm { get; private set; }
    public TCustomForm ActiveCustomForm => ActiveForm;
    /// <summary>Raised whenever the active form changes: where the user acts on a shown dialog.</summary>
    public TNotifyEvent OnActiveFormChange { get; set; }
    public TCursor Cursor { get; set; }
    public int Width => 1024;
    public int Height => 768;
    public int MonitorCount => 1;
    static readonly TMonitor TheMonitor = new TMonitor();
    public TMonitor get_Monitors(int Index) => TheMonitor;
    public TStrings Fonts { get; } = new TStringList { Text = "MS Sans Serif\r\nArial\r\nTahoma\r\nCourier New\r\n" };

    internal void Activate(TCustomForm Form, bool Again = false)
    {
      if (ActiveForm == Form && !Again) return;
      ActiveForm = Form;
      OnActiveFormChange?.Invoke(this);
    }
  }

  public class TApplication : TComponent
  {
    public TApplication() : base(null) { }
    public string Title { get; set; } = "";
    public TForm MainForm { get; set; }
    public string Hint { get; set; } = "";
    public string HelpFile { get; set; } = "";
    public TBiDiMode BiDiMode { get; set; }
    public uint Handle => 1;
    /// <summary>Shows the help topic of the application's help file: WinHelp, which shows nothing here.</summary>
    public bool HelpContext(int Context) => Units.Windows.WinHelp(Handle, HelpFile, 1, (uint)Context) != 0;
    public void ProcessMessages() { }
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Forms
  {
    public static readonly TScreen Screen = new TScreen();
    public static readonly TApplication Application = new TApplication();
    public static object DisableTaskWindows(uint ActiveWindow) => null;
    public static void EnableTaskWindows(object WindowList) { }
    public static int SaveFocusState() => 0;
    public static void RestoreFocusState(int FocusState) { }
  }

  public sealed class Controls
  {
    public static readonly TMouse Mouse = new TMouse();
    public const int mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7,
      mrAll = 8, mrNoToAll = 9, mrYesToAll = 10;
  }
}
