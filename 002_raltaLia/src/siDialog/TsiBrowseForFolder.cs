/*
 * Wraps the Windows shell folder-browse dialog as a VCL-style component. Execute builds a
 * browse-info record from Title, RootFolder, Flags and CanCreateSpecialFolder, shows the dialog,
 * and stores the chosen item list in SelectedPIDL and its file-system path in SelectedDir. The
 * setters for SelectedDir and SelectedPIDL keep the two in step. The component owns the item list
 * and releases it through the shell allocator whenever it is replaced and on Dispose. DoShow,
 * DoSelectionChanged and DoValidateFailed work on the dialog window held in FHandle, apply
 * captions from an optional siLang component and raise the matching events. The remaining members
 * forward standard component, persistence and class-reference behaviour to the VCL helper classes.
 */
using Borland.Delphi;
using Borland.Vcl;
using raltaLia;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Units = siDialog.Units;

namespace siDialog
{
  [TUnitName("siDialog")]
  public partial class TsiBrowseForFolder : Component, IDisposable, IVclComponent, IVclPersistent
  {
    /// <summary>
    /// Forces the siDialog unit's type initializer to run before any instance exists, so the
    /// unit-level tables read by Execute and DoShow are ready on first use.
    /// </summary>
    static TsiBrowseForFolder()
    {
      RuntimeHelpers.RunClassConstructor(typeof (Units.siDialog).TypeHandle);
    }

    /// <summary>
    /// A null Value simply detaches the language component. A non-null Value is also flagged with
    /// NeedAllDlgs before it is used by DoShow.
    /// </summary>
    internal void SetsiCustomLang([In] TsiCustomLang Value)
    {
      this.FsiCustomLang = Value;
      if (Value != null)
        this.FsiCustomLang.NeedAllDlgs = true;
    }

    /// <summary>
    /// Assigning the current path again returns early, so the existing item list is neither freed
    /// nor rebuilt.
    /// </summary>
    internal void SetSelectedDir([In] string Value)
    {
      IMalloc ppMalloc = null;
      if (Borland.Delphi.Units.System.DelphiStringCompare(Value, this.FSelectedDir) == 0)
        return;
      this.FSelectedDir = Value;
      // The old item list is released through the shell allocator before PathToPIDL writes a new
      // pointer straight into FSelectedPIDL.
      if (this.FSelectedPIDL != IntPtr.Zero && Borland.Vcl.Units.ActiveX.Succeeded(Borland.Vcl.Units.ShlObj.SHGetMalloc(ref ppMalloc)))
        ppMalloc.Free(this.FSelectedPIDL);
      // If parsing fails, or the desktop folder cannot be obtained, the field could still hold the
      // pointer that was just freed or a partial result. Resetting it to zero keeps Dispose and
      // later setters from freeing it a second time.
      if (this.PathToPIDL(this.FSelectedDir, ref this.FSelectedPIDL))
        return;
      this.FSelectedPIDL = IntPtr.Zero;
    }

    /// <summary>
    /// The component takes ownership of Value: it will later be freed by SetSelectedDir, by the
    /// next SetSelectedPIDL, or by Dispose. Any previously held list is freed first.
    /// </summary>
    internal void SetSelectedPIDL([In] IntPtr Value)
    {
      IMalloc ppMalloc = null;
      if (this.FSelectedPIDL != IntPtr.Zero && Borland.Vcl.Units.ActiveX.Succeeded(Borland.Vcl.Units.ShlObj.SHGetMalloc(ref ppMalloc)))
        ppMalloc.Free(this.FSelectedPIDL);
      // A 260-byte unmanaged buffer receives the path text. The finally block frees it on every
      // path, including the early return.
      IntPtr hglobal = Marshal.AllocHGlobal(260);
      try
      {
        this.FSelectedPIDL = Value;
        // When the item list has no file-system path, FSelectedDir keeps its previous value and
        // only the PIDL changes.
        if (Borland.Vcl.Units.ShlObj.SHGetPathFromIDList(this.FSelectedPIDL, hglobal) == (LongBool) 0)
          return;
        this.FSelectedDir = Marshal.PtrToStringAuto(hglobal);
      }
      finally
      {
        Marshal.FreeHGlobal(hglobal);
      }
    }

    /// <summary>
    /// Base handling runs first. Then, if the component being removed is the attached language
    /// component, the reference is dropped so DoShow no longer uses a destroyed object.
    /// </summary>
    protected internal virtual void Notification(Component AComponent, TOperation Operation)
    {
      TComponentHelper.Notification(this, AComponent, Operation);
      if (Operation != TOperation.opRemove || !object.Equals(AComponent, FsiCustomLang))
        return;
      this.FsiCustomLang = null;
    }

    /// <summary>
    /// The interface entry point calls the virtual method, so overrides in subclasses still receive
    /// VCL notifications.
    /// </summary>
    void IVclComponent.Notification(
      global::System.ComponentModel.Component AComponent,
      TOperation Operation)
    {
      this.Notification(AComponent, Operation);
    }

    /// <summary>
    /// The event holds only one handler. Adding a handler replaces any existing one, and removing
    /// clears the slot only when the same delegate is passed. Both accessors are synchronized on
    /// the instance.
    /// </summary>
    public event TNotifyEvent OnShow
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        this.set_OnShow(value);
      }

      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        if (this.get_OnShow() != (object) value)
          return;
        this.set_OnShow(null);
      }
    }

    /// <summary>
    /// Each step runs only when its setting is non-empty: the caption goes out as message 12, and
    /// SelectedDir goes out as message 1127 with wParam 1. An empty SelectedDir leaves the dialog's
    /// initial selection untouched.
    /// </summary>
    protected internal void DoShow()
    {
      if (Borland.Delphi.Units.System.DelphiStringCompare(this.FDialogCaption, "") != 0)
        Borland.Vcl.Units.Messages.SendTextMessage(this.FHandle, 12U, 0, this.FDialogCaption);
      if (Borland.Delphi.Units.System.DelphiStringCompare(this.FSelectedDir, "") != 0)
        Borland.Vcl.Units.Messages.SendTextMessage(this.FHandle, 1127U, 1, this.FSelectedDir);
      // Every caption is looked up in the language component's DlgsCaptions under its English
      // text. The result is written to dialog items 1, 2, 14150 and 14152.
      if (this.FsiCustomLang != null)
      {
        Borland.Vcl.Units.Windows.SetDlgItemText(this.FHandle, 1, this.FsiCustomLang.GetTextFrom(this.FsiCustomLang.DlgsCaptions, "OK", true));
        Borland.Vcl.Units.Windows.SetDlgItemText(this.FHandle, 2, this.FsiCustomLang.GetTextFrom(this.FsiCustomLang.DlgsCaptions, "Cancel", true));
        Borland.Vcl.Units.Windows.SetDlgItemText(this.FHandle, 14150, this.FsiCustomLang.GetTextFrom(this.FsiCustomLang.DlgsCaptions, "New Folder", true));
        Borland.Vcl.Units.Windows.SetDlgItemText(this.FHandle, 14152, this.FsiCustomLang.GetTextFrom(this.FsiCustomLang.DlgsCaptions, "Folder:", true));
        // The font is applied only when the language component is owned by a form. Message 48 is
        // sent with that form's font handle to exactly the first four entries of
        // FolderControlsArray (indices 0 to 3).
        if (TComponentHelper.get_Owner(FsiCustomLang) is TForm owner)
        {
          int index = 0;
          do
          {
            Borland.Vcl.Units.Windows.SendDlgItemMessage(this.FHandle, Units.siDialog.FolderControlsArray[index], 48U, owner.Font.Handle, 1);
            ++index;
          }
          while (index != 4);
        }
      }
      // OnShow fires after the captions and fonts have been applied, so a handler sees the final
      // texts.
      if (this.FOnShow == null)
        return;
      this.FOnShow(this);
    }

    /// <summary>
    /// Does nothing unless a handler is assigned, which avoids allocating a buffer for every
    /// selection change. Otherwise the PIDL is converted to a path and both are passed to the
    /// handler.
    /// </summary>
    protected internal void DoSelectionChanged(IntPtr PIDL)
    {
      if (this.FOnSelectionChanged == null)
        return;
      IntPtr hglobal = Marshal.AllocHGlobal(260);
      try
      {
        Borland.Vcl.Units.ShlObj.SHGetPathFromIDList(PIDL, hglobal);
        this.FOnSelectionChanged(this, Marshal.PtrToStringAuto(hglobal), PIDL);
      }
      finally
      {
        Marshal.FreeHGlobal(hglobal);
      }
    }

    /// <summary>
    /// Forwards the rejected path unchanged, and only when a handler is assigned.
    /// </summary>
    protected internal void DoValidateFailed(string Path)
    {
      if (this.FOnValidateFailed == null)
        return;
      this.FOnValidateFailed(this, Path);
    }

    /// <summary>
    /// Returns true only when the desktop folder is obtained and parsing Path succeeds. The parsed
    /// item list is written directly into the caller's PIDL variable. pdwAttributes is 0, so no
    /// attributes are requested, and the consumed character count is ignored.
    /// </summary>
    protected internal bool PathToPIDL([In] string Path, ref IntPtr PIDL)
    {
      bool flag = false;
      IShellFolder ppshf = null;
      if (Borland.Vcl.Units.ActiveX.Succeeded(Borland.Vcl.Units.ShlObj.SHGetDesktopFolder(ref ppshf)))
      {
        uint pchEaten;
        uint pdwAttributes = 0;
        flag = Borland.Vcl.Units.ActiveX.Succeeded(ppshf.ParseDisplayName(0U, IntPtr.Zero, Path, out pchEaten, out PIDL, ref pdwAttributes));
      }
      return flag;
    }

    /// <summary>
    /// Defaults: no selected item list, the desktop as root, and the ReturnFSAncestors and
    /// ReturnOnlyFSDirs flags.
    /// </summary>
    public TsiBrowseForFolder(Component AOwner)
    {
      TComponentHelper.Create(this, AOwner);
      this.FSelectedPIDL = IntPtr.Zero;
      this.FRootFolder = TCSIDL.csDesktop;
      this.FFlags = TBIFlags.ReturnFSAncestors | TBIFlags.ReturnOnlyFSDirs;
    }

    /// <summary>
    /// Disposed_ makes repeated calls harmless. The owned item list is freed before the base
    /// component is disposed.
    /// </summary>
    public virtual void Dispose()
    {
      IMalloc ppMalloc = null;
      if (this.Disposed_)
        return;
      if (this.FSelectedPIDL != IntPtr.Zero && Borland.Vcl.Units.ActiveX.Succeeded(Borland.Vcl.Units.ShlObj.SHGetMalloc(ref ppMalloc)))
        ppMalloc.Free(this.FSelectedPIDL);
      base.Dispose();
      this.Disposed_ = true;
    }

    /// <summary>
    /// The window active before the call is recorded so it can be reactivated however the dialog
    /// ends.
    /// </summary>
    public bool Execute()
    {
      uint activeWindow = Borland.Vcl.Units.Windows.GetActiveWindow();
      bool result;
      _browseinfo browseInfo = new _browseinfo();
      IntPtr displayName = Marshal.AllocHGlobal(260);
      // Starts empty: a cancelled dialog writes no display name.
      Marshal.WriteInt16(displayName, 0);
      // Passes a handle to this instance through lParam. The handle is freed only after the dialog
      // has returned, so it stays valid for as long as the dialog can use lParam.
      GCHandle self = GCHandle.Alloc(this);
      try
      {
        browseInfo.hwndOwner = Borland.Vcl.Units.Forms.Application.Handle;
        browseInfo.lParam = GCHandle.ToIntPtr(self);
        if (Borland.Delphi.Units.System.DelphiStringCompare(this.FTitle, "") != 0)
          browseInfo.lpszTitle = this.FTitle;
        browseInfo.pszDisplayName = displayName;
        // RootFolder is an ordinal into CSIDLArray. The looked-up value is resolved into the root
        // item list passed to the dialog.
        Borland.Vcl.Units.ShlObj.SHGetSpecialFolderLocation(browseInfo.hwndOwner, Units.siDialog.CSIDLArray[(int) this.FRootFolder], ref browseInfo.pidlRoot);
        // CanCreateSpecialFolder sets the base flag value to 32768 or 0, and the loop below ORs
        // further bits into it.
        if (this.FCanCreateSpecialFolder)
          browseInfo.ulFlags = 32768U;
        else
          browseInfo.ulFlags = 0U;
        // Each set bit of Flags, from the ordinal of BrowseForComputer up to 11, is mapped through
        // BIFlagsArray. For example, if bit 3 of FFlags is set, BIFlagsArray[3] is added to
        // ulFlags. Bits outside this range are ignored.
        for (int flag = (int) TBIFlag.BrowseForComputer; flag < 12; ++flag)
        {
          if (((int) this.FFlags & (1 << flag)) != 0)
            browseInfo.ulFlags |= Units.siDialog.BIFlagsArray[flag];
        }
        browseInfo.lpfn = new BFFCALLBACK(Units.siDialog.BrowseCallbackProc);
        // Other task windows are disabled and the focus state is saved. The inner finally restores
        // both even if the dialog call throws.
        object taskWindows = Borland.Vcl.Units.Forms.DisableTaskWindows(0U);
        int focusState = Borland.Vcl.Units.Forms.SaveFocusState();
        try
        {
          // Assigning through the property routes the result through SetSelectedPIDL. That frees
          // the previous list and fills FSelectedDir when the result has a file-system path.
          this.SelectedPIDL = Borland.Vcl.Units.ShlObj.SHBrowseForFolder(ref browseInfo);
          // If no path could be derived, the display name written by the dialog is used instead.
          // The zero written earlier makes this an empty string when nothing was written.
          if (Borland.Delphi.Units.System.DelphiStringCompare(this.FSelectedDir, "") == 0)
            this.FSelectedDir = Marshal.PtrToStringAuto(displayName);
        }
        finally
        {
          // Success means only that a non-zero item list was returned. FSelectedDir may still hold
          // an earlier path when the result has no file-system path.
          result = this.SelectedPIDL != IntPtr.Zero;
          Borland.Vcl.Units.Forms.EnableTaskWindows(taskWindows);
          Borland.Vcl.Units.Windows.SetActiveWindow(activeWindow);
          Borland.Vcl.Units.Forms.RestoreFocusState(focusState);
        }
      }
      finally
      {
        Marshal.FreeHGlobal(displayName);
        self.Free();
      }
      return result;
    }

    /// <summary>
    /// Hidden from the designer because the value is a raw pointer that the component owns and
    /// frees.
    /// </summary>
    [Browsable(false)]
    public IntPtr SelectedPIDL
    {
      get => this.FSelectedPIDL;
      [param: In] set => this.SetSelectedPIDL(value);
    }

    [Browsable(true)]
    public bool CanCreateSpecialFolder
    {
      get => this.FCanCreateSpecialFolder;
      set => this.FCanCreateSpecialFolder = value;
    }

    [Browsable(true)]
    public string DialogCaption
    {
      get => this.FDialogCaption;
      set => this.FDialogCaption = value;
    }

    [Browsable(true)]
    public TBIFlags Flags
    {
      get => this.FFlags;
      set => this.FFlags = value;
    }

    [Browsable(true)]
    public TCSIDL RootFolder
    {
      get => this.FRootFolder;
      set => this.FRootFolder = value;
    }

    /// <summary>
    /// Setting this goes through SetsiCustomLang, which also flags the new language component.
    /// </summary>
    [Browsable(true)]
    public TsiCustomLang siLang
    {
      get => this.FsiCustomLang;
      [param: In] set => this.SetsiCustomLang(value);
    }

    /// <summary>
    /// Setting this goes through SetSelectedDir, which also rebuilds SelectedPIDL from the path, or
    /// sets it to zero if parsing fails.
    /// </summary>
    [Browsable(true)]
    public string SelectedDir
    {
      get => this.FSelectedDir;
      [param: In] set => this.SetSelectedDir(value);
    }

    [Browsable(true)]
    public string Title
    {
      get => this.FTitle;
      set => this.FTitle = value;
    }

    /// <summary>
    /// These synchronized accessors back the single-slot OnShow event; the pairs below do the same
    /// for OnSelectionChanged and OnValidateFailed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnShow() => this.FOnShow;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnShow(TNotifyEvent Value) => this.FOnShow = Value;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TSelectionChangedEvent get_OnSelectionChanged()
    {
      return this.FOnSelectionChanged;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnSelectionChanged(TSelectionChangedEvent Value)
    {
      this.FOnSelectionChanged = Value;
    }

    /// <summary>
    /// Like OnShow, this holds one handler: adding replaces it, and removing clears it only when
    /// the delegate matches.
    /// </summary>
    public event TSelectionChangedEvent OnSelectionChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        this.set_OnSelectionChanged(value);
      }

      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        if (this.get_OnSelectionChanged() != (object) value)
          return;
        this.set_OnSelectionChanged(null);
      }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TValidateFailedEvent get_OnValidateFailed() => this.FOnValidateFailed;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnValidateFailed(TValidateFailedEvent Value)
    {
      this.FOnValidateFailed = Value;
    }

    /// <summary>
    /// Like OnShow, this holds one handler: adding replaces it, and removing clears it only when
    /// the delegate matches.
    /// </summary>
    public event TValidateFailedEvent OnValidateFailed
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        this.set_OnValidateFailed(value);
      }

      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        if (this.get_OnValidateFailed() != (object) value)
          return;
        this.set_OnValidateFailed(null);
      }
    }

    /// <summary>
    /// The name, tag, streaming, ownership and validation members from here on delegate to
    /// TComponentHelper. Each explicit interface member calls the virtual protected method, so a
    /// subclass override is what the VCL framework reaches.
    /// </summary>
    [return: TComponentName]
    protected internal string GetName() => TComponentHelper.GetName(this);

    [SpecialName]
    [return: TComponentName]
    public string get_Name()
    {
      string name = this.GetName();
      return name;
    }

    /// <summary>
    /// Renaming goes through TComponentHelper, and both the interface member and set_Name call this
    /// virtual method.
    /// </summary>
    protected internal virtual void SetName([In] [TComponentName] string NewName)
    {
      TComponentHelper.SetName(this, NewName);
    }

    void IVclComponent.SetName(string NewName)
    {
      this.SetName(NewName);
    }

    [SpecialName]
    public void set_Name([In] [TComponentName] string NewName) => this.SetName(NewName);

    public bool stored_Name() => TComponentHelper.stored_Name(this);

    /// <summary>
    /// The tag is stored by TComponentHelper rather than in a field of this class.
    /// </summary>
    [return: Variant]
    protected internal object GetTag() => TComponentHelper.GetTag(this);

    [Browsable(true)]
    [Variant]
    public object Tag
    {
      [return: Variant] get
      {
        object tag = this.GetTag();
        return tag;
      }

      [param: Variant] set => this.SetTag(value);
    }

    protected internal void SetTag([Variant] object Value) => TComponentHelper.SetTag(this, Value);

    protected internal void ChangeName([In] [TComponentName] string NewName)
    {
      TComponentHelper.ChangeName(this, NewName);
    }

    /// <summary>
    /// Streaming hooks pass this component and the filer, reader or writer straight to
    /// TComponentHelper.
    /// </summary>
    protected internal virtual void DefineProperties(TFiler Filer)
    {
      TComponentHelper.DefineProperties(this, Filer);
    }

    void IVclPersistent.DefineProperties(TFiler Filer)
    {
      this.DefineProperties(Filer);
    }

    protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
    {
      TComponentHelper.GetChildren(this, Proc, Root);
    }

    void IVclComponent.GetChildren(TGetChildProc Proc, Component Root)
    {
      this.GetChildren(Proc, Root);
    }

    protected internal virtual Component GetChildOwner() => TComponentHelper.GetChildOwner(this);

    Component IVclComponent.GetChildOwner() => this.GetChildOwner();

    protected internal virtual Component GetChildParent() => TComponentHelper.GetChildParent(this);

    Component IVclComponent.GetChildParent() => this.GetChildParent();

    protected internal virtual MarshalByRefObject GetOwner() => TComponentHelper.GetOwner(this);

    MarshalByRefObject IVclPersistent.GetOwner() => this.GetOwner();

    protected internal TComponentSite GetSiteObject() => TComponentHelper.GetSiteObject(this);

    /// <summary>
    /// Handles disposal events raised by other objects by passing them to TComponentHelper.
    /// </summary>
    protected internal void HandleDisposed(object Sender, EventArgs Args)
    {
      TComponentHelper.HandleDisposed(this, Sender, Args);
    }

    protected internal virtual void Loaded() => TComponentHelper.Loaded(this);

    void IVclComponent.Loaded() => this.Loaded();

    protected internal virtual void PaletteCreated() => TComponentHelper.PaletteCreated(this);

    void IVclComponent.PaletteCreated() => this.PaletteCreated();

    protected internal virtual void ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);

    void IVclComponent.ReadState(TReader Reader) => this.ReadState(Reader);

    protected internal void SetAncestor(bool Value) => TComponentHelper.SetAncestor(this, Value);

    protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
    {
      TComponentHelper.SetDesigning(this, Value, SetChildren);
    }

    protected internal void SetInline(bool Value) => TComponentHelper.SetInline(this, Value);

    protected internal void SetDesignInstance(bool Value) => TComponentHelper.SetDesignInstance(this, Value);

    protected internal virtual void SetChildOrder(Component Child, int Order)
    {
      TComponentHelper.SetChildOrder(this, Child, Order);
    }

    void IVclComponent.SetChildOrder(Component Child, int Order)
    {
      this.SetChildOrder(Child, Order);
    }

    protected internal virtual void Updating() => TComponentHelper.Updating(this);

    void IVclComponent.Updating() => this.Updating();

    protected internal virtual void Updated() => TComponentHelper.Updated(this);

    void IVclComponent.Updated() => this.Updated();

    protected internal virtual void ValidateRename(
      Component AComponent,
      [In] string CurName,
      [In] string NewName)
    {
      TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
    }

    void IVclComponent.ValidateRename(
      Component AComponent,
      string CurName,
      string NewName)
    {
      this.ValidateRename(AComponent, CurName, NewName);
    }

    protected internal virtual void ValidateContainer(Component AComponent)
    {
      TComponentHelper.ValidateContainer(this, AComponent);
    }

    void IVclComponent.ValidateContainer(Component AComponent)
    {
      this.ValidateContainer(AComponent);
    }

    protected internal virtual void ValidateInsert(Component AComponent)
    {
      TComponentHelper.ValidateInsert(this, AComponent);
    }

    void IVclComponent.ValidateInsert(Component AComponent)
    {
      this.ValidateInsert(AComponent);
    }

    protected internal virtual void WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);

    void IVclComponent.WriteState(TWriter Writer) => this.WriteState(Writer);

    /// <summary>
    /// Public ownership, lookup and action members are thin wrappers that pass this instance to
    /// TComponentHelper and return its result unchanged.
    /// </summary>
    public void DestroyComponents() => TComponentHelper.DestroyComponents(this);

    public void Destroying() => TComponentHelper.Destroying(this);

    public virtual bool ExecuteAction(TBasicAction Action) => TComponentHelper.ExecuteAction(this, Action);

    public Component FindComponent([In] string AName) => TComponentHelper.FindComponent(this, AName);

    public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);

    public void RemoveFreeNotification(Component AComponent)
    {
      TComponentHelper.RemoveFreeNotification(this, AComponent);
    }

    public TComponentEnumerator GetEnumerator() => TComponentHelper.GetEnumerator(this);

    public virtual Component GetParentComponent() => TComponentHelper.GetParentComponent(this);

    public virtual string GetNamePath() => TComponentHelper.GetNamePath(this);

    public virtual bool HasParent() => TComponentHelper.HasParent(this);

    public void InsertComponent(Component AComponent) => TComponentHelper.InsertComponent(this, AComponent);

    public void RemoveComponent(Component AComponent) => TComponentHelper.RemoveComponent(this, AComponent);

    public virtual void SetParentComponent(Component Value) => TComponentHelper.SetParentComponent(this, Value);

    public void SetSubComponent(bool IsSubComponent) => TComponentHelper.SetSubComponent(this, IsSubComponent);

    public virtual bool UpdateAction(TBasicAction Action) => TComponentHelper.UpdateAction(this, Action);

    /// <summary>
    /// Both interface-reference checks are answered by TComponentHelper for this component.
    /// </summary>
    public bool IsImplementorOf([In] [IInterface] object I) => TComponentHelper.IsImplementorOf(this, I);

    public bool ReferenceInterface([In] [IInterface] object I, TOperation Operation)
    {
      return TComponentHelper.ReferenceInterface(this, I, Operation);
    }

    public static void ChangeComponentName(Component Instance, [In] string NewName)
    {
      TComponentHelper.ChangeComponentName(Instance, NewName);
    }

    public static void SetComponentParent(Component Instance, Component Parent)
    {
      TComponentHelper.SetComponentParent(Instance, Parent);
    }

    /// <summary>
    /// Assignment and designer lookup delegate to TPersistentHelper, and the interface form calls
    /// the virtual AssignTo.
    /// </summary>
    protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);

    void IVclPersistent.AssignTo(MarshalByRefObject Dest) => this.AssignTo(Dest);

    public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

    public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);

    /// <summary>
    /// Object-level members delegate to TObjectHelper.
    /// </summary>
    public void Free() => TObjectHelper.Free(this);

    [return: TAliasType(typeof (ClassReference))]
    public ClassReference ClassType() => TObjectHelper.ClassType(this);

    /// <summary>
    /// Class-level queries take a BrowseForFolderClass reference as Self in place of an instance
    /// and forward it to TObjectHelper.
    /// </summary>
    [TMethod(4U)]
    public static string ClassName(TsiBrowseForFolder.BrowseForFolderClass Self)
    {
      string str = TObjectHelper.ClassName(Self);
      return str;
    }

    [TMethod(4U)]
    public static bool ClassNameIs(TsiBrowseForFolder.BrowseForFolderClass Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [return: TAliasType(typeof (ClassReference))]
    [TMethod(4U)]
    public static ClassReference ClassParent(TsiBrowseForFolder.BrowseForFolderClass Self)
    {
      ClassReference classReference = TObjectHelper.ClassParent(Self);
      return classReference;
    }

    [TMethod(4U)]
    public static Type ClassInfo(TsiBrowseForFolder.BrowseForFolderClass Self)
    {
      Type type = TObjectHelper.ClassInfo(Self);
      return type;
    }

    [TMethod(4U)]
    public static bool InheritsFrom(TsiBrowseForFolder.BrowseForFolderClass Self, ClassReference AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethod(4U)]
    public static MemberInfo MethodAddress(TsiBrowseForFolder.BrowseForFolderClass Self, [In] string AName)
    {
      MemberInfo memberInfo = TObjectHelper.MethodAddress(Self, AName);
      return memberInfo;
    }

    [TMethod(4U)]
    public static string MethodName(TsiBrowseForFolder.BrowseForFolderClass Self, MemberInfo ACode)
    {
      string str = TObjectHelper.MethodName(Self, ACode);
      return str;
    }

    public object FieldAddress([In] string AName)
    {
      object obj = TObjectHelper.FieldAddress(this, AName);
      return obj;
    }

    /// <summary>
    /// Message dispatch is handed to TObjectHelper together with the message passed by reference.
    /// </summary>
    public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class BrowseForFolderClass : ClassReference
    {
      /// <summary>
      /// Each class reference records the type handle of TsiBrowseForFolder, which the class-level
      /// queries above resolve through.
      /// </summary>
      public BrowseForFolderClass() => this.FInstanceTypeHandle = typeof (TsiBrowseForFolder).TypeHandle;

      /// <summary>
      /// Creates the shared Instance, then makes sure TsiBrowseForFolder's own static constructor,
      /// and with it the siDialog unit's initializer, has run.
      /// </summary>
      static BrowseForFolderClass()
      {
        TsiBrowseForFolder.BrowseForFolderClass.Instance = new TsiBrowseForFolder.BrowseForFolderClass();
        RuntimeHelpers.RunClassConstructor(typeof (TsiBrowseForFolder).TypeHandle);
      }

      /// <summary>
      /// Virtual construction lets a derived class reference build a subclass. The result is
      /// returned as object.
      /// </summary>
      public virtual object CreateFolderBrowser(Component AOwner)
      {
        object obj = new TsiBrowseForFolder(AOwner);
        return obj;
      }

      /// <summary>
      /// Registry registration is passed unchanged to TComponentHelper with this class reference.
      /// </summary>
      protected internal virtual void UpdateRegistry(
        bool Register,
        [In] string ClassID,
        [In] string ProgID)
      {
        TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
      }
    }
  }
}
