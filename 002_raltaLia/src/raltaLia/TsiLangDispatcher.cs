// New project file (no file declared it): the dispatcher that holds the application's languages and switches its
// language components, written from its callers.
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace raltaLia
{
  /// <summary>
  /// Holds the languages of an application and switches every language component linked to it.
  /// A language component joins through its LangDispatcher property (AddReference) and leaves when
  /// it is unlinked or freed (RemovePossibleReference). While a linked component loads it takes
  /// the dispatcher's NumOfLanguages, DefaultLanguage and UseDefaultLanguage; when it joins at run
  /// time it is switched to the dispatcher's active language.
  /// </summary>
  [TUnitName("raltaLia")]
  public class TsiLangDispatcher : Component, IDisposable, IVclComponent, IVclPersistent
  {
    /// <summary>
    /// The linked language components (TsiCustomLang), in the order they joined.
    /// </summary>
    internal TList FSIComponents;
    internal TTestModeInfo FTestModeInfo;
    /// <summary>
    /// The SIB file named by FileName; a language component loading the same file reads it
    /// through this manager.
    /// </summary>
    internal TSIBFileManager FSIBManager;
    internal int FActLang;
    internal int FNumLang;
    internal TStrings FLangNames;
    internal string FLanguage;
    internal int FDefaultLanguage;
    internal bool FUseDefaultLanguage;
    internal string FFileName;
    protected internal bool Disposed_;

    static TsiLangDispatcher()
    {
      RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
    }

    public TsiLangDispatcher(Component AOwner)
    {
      TComponentHelper.Create(this, AOwner);
      FSIComponents = new TList();
      FTestModeInfo = new TTestModeInfo();
      FSIBManager = null;
      FActLang = 1;
      FNumLang = 1;
      FLangNames = new TStringList();
      FLangNames.Add("Language N1");
      FLanguage = FLangNames.get_Strings(0);
      FDefaultLanguage = 1;
      FUseDefaultLanguage = false;
      FFileName = "";
    }

    /// <summary>
    /// The linked components keep their own lists; each is unlinked by the free notification it
    /// receives when the dispatcher goes.
    /// </summary>
    public virtual void Dispose()
    {
      if (this.Disposed_)
        return;
      base.Dispose();
      FSIComponents.Free();
      FTestModeInfo.Free();
      FLangNames.Free();
      if (FSIBManager != null)
      {
        FSIBManager.Free();
        FSIBManager = null;
      }
      this.Disposed_ = true;
    }

    // ---------------------------------------------------------------------------------------
    // Linked components

    /// <summary>
    /// Links a language component. At run time it is switched to the active language at once, so
    /// that a form created after a switch shows the language in use.
    /// </summary>
    public void AddReference(TsiCustomLang AComp)
    {
      if (AComp == null || FSIComponents.IndexOf(AComp) >= 0)
        return;
      FSIComponents.Add(AComp);
      AComp.FreeNotification(this);
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0
        && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0
        && AComp.ActiveLanguage != FActLang && FActLang <= AComp.NumOfLanguages)
      {
        AComp.ActiveLanguage = FActLang;
      }
    }

    /// <summary>
    /// Unlinks a language component; a component that is not linked is ignored.
    /// </summary>
    public void RemovePossibleReference(TsiCustomLang AComp)
    {
      FSIComponents.Remove(AComp);
    }

    /// <summary>
    /// The number of linked language components.
    /// </summary>
    [Browsable(false)]
    public int SiLangsCount
    {
      get
      {
        int result = FSIComponents.Count;
        return result;
      }
    }

    [Browsable(false)]
    public TsiCustomLang this[int Index]
    {
      get
      {
        TsiCustomLang result = FSIComponents.get_Items(Index) as TsiCustomLang;
        return result;
      }
    }

    protected internal virtual void Notification(Component AComponent, TOperation Operation)
    {
      TComponentHelper.Notification(this, AComponent, Operation);
      if (Operation == TOperation.opRemove && AComponent is TsiCustomLang)
      {
        RemovePossibleReference(AComponent as TsiCustomLang);
      }
    }

    void IVclComponent.Notification(Component AComponent, TOperation Operation)
    {
      this.Notification(AComponent, Operation);
    }

    protected internal virtual void Loaded()
    {
      TComponentHelper.Loaded(this);
      if (FActLang > FNumLang)
      {
        FActLang = FNumLang;
      }
      if (FActLang <= FLangNames.Count)
      {
        FLanguage = FLangNames.get_Strings(FActLang - 1);
      }
    }

    void IVclComponent.Loaded()
    {
      this.Loaded();
    }

    // ---------------------------------------------------------------------------------------
    // Settings

    /// <summary>
    /// Switches every linked component to language Value (1-based).
    /// </summary>
    internal void SetActLang(int Value)
    {
      if (Value == FActLang)
        return;
      if (Value > 0 && (Value <= FNumLang || (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0))
      {
        FActLang = Value;
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
        {
          if (FLangNames.Count >= FActLang)
          {
            FLanguage = FLangNames.get_Strings(FActLang - 1);
          }
          for (int I = 0; I <= FSIComponents.Count - 1; I++)
          {
            (FSIComponents.get_Items(I) as TsiCustomLang).ActiveLanguage = Value;
          }
        }
      }
      else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
      {
        throw new ELanguageError(Borland.Vcl.Units.SysUtils.Format("%d - is not a valid property value!\rValue must be within [1..%d]!", new object[2] { Value, FNumLang }));
      }
    }

    /// <summary>
    /// Sets the number of languages, in the dispatcher's names and in every linked component.
    /// Names are added as "Language N&lt;n&gt;" or dropped from the end.
    /// </summary>
    internal void SetNumLang(int Value)
    {
      if (Value == FNumLang)
        return;
      if (Value <= 0)
      {
        throw new ELanguageError(Borland.Vcl.Units.SysUtils.IntToStr(Value) + " - is not a valid property value !\r" + "Value must be more than ZERO !");
      }
      FNumLang = Value;
      while (FNumLang > FLangNames.Count)
      {
        FLangNames.Add("Language N" + Borland.Vcl.Units.SysUtils.IntToStr(FLangNames.Count + 1));
      }
      while (FNumLang < FLangNames.Count)
      {
        FLangNames.Delete(FLangNames.Count - 1);
      }
      if (FActLang > FNumLang)
      {
        FActLang = FNumLang;
      }
      if (FDefaultLanguage > FNumLang)
      {
        FDefaultLanguage = FNumLang;
      }
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
      {
        for (int I = 0; I <= FSIComponents.Count - 1; I++)
        {
          (FSIComponents.get_Items(I) as TsiCustomLang).NumOfLanguages = Value;
        }
      }
    }

    /// <summary>
    /// The language count follows the names list.
    /// </summary>
    internal void SetLangNames(TStrings Value)
    {
      if (object.Equals(FLangNames, Value))
        return;
      FLangNames.Assign(Value);
      if (FActLang <= FLangNames.Count)
      {
        FLanguage = FLangNames.get_Strings(FActLang - 1);
      }
      if (FLangNames.Count > 0)
      {
        FNumLang = FLangNames.Count;
      }
    }

    /// <summary>
    /// Switches to the language of that name. While loading an unknown name is added to LangNames;
    /// otherwise it is an error.
    /// </summary>
    internal void SetLanguage(string Value)
    {
      if ((FLanguage ?? "") == (Value ?? ""))
        return;
      if (FLangNames.IndexOf(Value) < 0)
      {
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
        {
          throw new ELanguageError("Language name shall be included in LangNames property!");
        }
        FLangNames.Add(Value);
      }
      FLanguage = Value;
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
      {
        SetActLang(FLangNames.IndexOf(FLanguage) + 1);
      }
    }

    /// <summary>
    /// Values outside 1..NumOfLanguages are ignored. Linked components take the new value.
    /// </summary>
    internal void SetDefaultLanguage(int Value)
    {
      if (Value < 1 || Value > FNumLang)
        return;
      FDefaultLanguage = Value;
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
      {
        for (int I = 0; I <= FSIComponents.Count - 1; I++)
        {
          (FSIComponents.get_Items(I) as TsiCustomLang).DefaultLanguage = Value;
        }
      }
    }

    internal void SetUseDefaultLanguage(bool Value)
    {
      FUseDefaultLanguage = Value;
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
      {
        for (int I = 0; I <= FSIComponents.Count - 1; I++)
        {
          (FSIComponents.get_Items(I) as TsiCustomLang).UseDefaultLanguage = Value;
        }
      }
    }

    /// <summary>
    /// The settings are copied; the dispatcher keeps its own object.
    /// </summary>
    internal void SetTestModeInfo(TTestModeInfo Value)
    {
      if (Value == null || object.Equals(Value, FTestModeInfo))
        return;
      FTestModeInfo.FActive = Value.FActive;
      FTestModeInfo.FKind = Value.FKind;
      FTestModeInfo.FExpandWidthPercent = Value.FExpandWidthPercent;
      FTestModeInfo.FExpandCharsPercent = Value.FExpandCharsPercent;
      FTestModeInfo.FPaddingChar = Value.FPaddingChar;
    }

    /// <summary>
    /// Names the SIB file of the application; an empty name drops the file manager.
    /// </summary>
    internal void SetFileName(string Value)
    {
      FFileName = Value ?? "";
      if (FFileName.Length == 0)
      {
        if (FSIBManager != null)
        {
          FSIBManager.Free();
          FSIBManager = null;
        }
      }
      else if (FSIBManager == null)
      {
        FSIBManager = new TSIBFileManager();
      }
    }

    [Browsable(true)]
    [DefaultValue(1)]
    public int NumOfLanguages
    {
      get
      {
        int result = FNumLang;
        return result;
      }
      set
      {
        SetNumLang(value);
      }
    }


    [Browsable(true)]
    public TStrings LangNames
    {
      get
      {
        TStrings result = FLangNames;
        return result;
      }
      [param: In]
      set
      {
        SetLangNames(value);
      }
    }


    [Browsable(true)]
    [DefaultValue(1)]
    public int ActiveLanguage
    {
      get
      {
        int result = FActLang;
        return result;
      }
      set
      {
        SetActLang(value);
      }
    }


    [Browsable(true)]
    public string Language
    {
      get
      {
        string result = FLanguage;
        return result;
      }
      [param: In]
      set
      {
        SetLanguage(value);
      }
    }


    [Browsable(true)]
    [DefaultValue(1)]
    public int DefaultLanguage
    {
      get
      {
        int result = FDefaultLanguage;
        return result;
      }
      set
      {
        SetDefaultLanguage(value);
      }
    }


    [Browsable(true)]
    [DefaultValue((short)0)]
    public bool UseDefaultLanguage
    {
      get
      {
        bool result = FUseDefaultLanguage;
        return result;
      }
      set
      {
        SetUseDefaultLanguage(value);
      }
    }


    [Browsable(true)]
    public TTestModeInfo TestModeInfo
    {
      get
      {
        TTestModeInfo result = FTestModeInfo;
        return result;
      }
      [param: In]
      set
      {
        SetTestModeInfo(value);
      }
    }


    [Browsable(true)]
    public string FileName
    {
      get
      {
        string result = FFileName;
        return result;
      }
      [param: In]
      set
      {
        SetFileName(value);
      }
    }

    // ---------------------------------------------------------------------------------------
    // TComponent

    public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);

    public void Free() => TObjectHelper.Free(this);

    void IVclComponent.SetName(string NewName) => TComponentHelper.SetName(this, NewName);

    void IVclComponent.GetChildren(TGetChildProc Proc, Component Root) => TComponentHelper.GetChildren(this, Proc, Root);

    Component IVclComponent.GetChildOwner() => TComponentHelper.GetChildOwner(this);

    Component IVclComponent.GetChildParent() => TComponentHelper.GetChildParent(this);

    void IVclComponent.PaletteCreated() => TComponentHelper.PaletteCreated(this);

    void IVclComponent.ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);

    void IVclComponent.SetChildOrder(Component Child, int Order) => TComponentHelper.SetChildOrder(this, Child, Order);

    void IVclComponent.Updating() => TComponentHelper.Updating(this);

    void IVclComponent.Updated() => TComponentHelper.Updated(this);

    void IVclComponent.ValidateRename(Component AComponent, string CurName, string NewName)
    {
      TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
    }

    void IVclComponent.ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);

    void IVclComponent.ValidateInsert(Component AComponent) => TComponentHelper.ValidateInsert(this, AComponent);

    void IVclComponent.WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);

    void IVclPersistent.AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);

    void IVclPersistent.DefineProperties(TFiler Filer) => TComponentHelper.DefineProperties(this, Filer);

    MarshalByRefObject IVclPersistent.GetOwner() => TComponentHelper.GetOwner(this);

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class DispatcherFactory : ClassReference
    {
      public static raltaLia.TsiLangDispatcher.DispatcherFactory Instance;

      public DispatcherFactory()
      {
        FInstanceTypeHandle = typeof(raltaLia.TsiLangDispatcher).TypeHandle;
      }

      static DispatcherFactory()
      {
        // The shared class reference exists before the dispatcher's class constructor runs.
        Instance = new raltaLia.TsiLangDispatcher.DispatcherFactory();
        RuntimeHelpers.RunClassConstructor(typeof(raltaLia.TsiLangDispatcher).TypeHandle);
      }

      public virtual object CreateInstance(Component AOwner)
      {
        object result = new raltaLia.TsiLangDispatcher(AOwner);
        return result;
      }
    }
  }
}
