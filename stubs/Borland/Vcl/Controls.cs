// Stand-in for VCL.NET's controls (Borland.Vcl): the control classes this project and its example use, as plain
// components with the published properties of the VCL names and types. No window exists and nothing reaches a
// screen; graphic controls paint on their canvases (Invalidate, and their form's Show).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
  public enum TAlign { alNone, alTop, alBottom, alLeft, alRight, alClient, alCustom }
  public enum TAlignment { taLeftJustify, taRightJustify, taCenter }
  public enum TTextLayout { tlTop, tlCenter, tlBottom }
  [Flags] public enum TAnchors { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 }

  /// <summary>TModalResult, an integer: its constants and conversions to and from int.</summary>
  public struct TModalResult
  {
    public const int mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7,
      mrAll = 8, mrNoToAll = 9, mrYesToAll = 10;
    int Value;
    public static implicit operator TModalResult(int V) => new TModalResult { Value = V };
    public static implicit operator int(TModalResult M) => M.Value;
  }

  /// <summary>TTabOrder, an integer (-1..32767).</summary>
  public struct TTabOrder
  {
    int Value;
    public static implicit operator TTabOrder(int V) => new TTabOrder { Value = V };
    public static implicit operator int(TTabOrder T) => T.Value;
  }

  public enum TCursor : short { crDefault = 0, crHourGlass = -11 }
  public struct TConstraintSize
  {
    public int Value;
    public static implicit operator TConstraintSize(int V) => new TConstraintSize { Value = V };
    public static implicit operator int(TConstraintSize C) => C.Value;
  }

  public class TSizeConstraints : MarshalByRefObject
  {
    public TConstraintSize MaxWidth { get; set; }
    public TConstraintSize MinWidth { get; set; }
    public TConstraintSize MinHeight { get; set; }
  }

  /// <summary>TComponent for the stand-in's own components: the component helper with TComponent's virtuals.</summary>
  public class TComponent : Component, IVclComponent, IVclPersistent
  {
    public TComponent(Component AOwner) { TComponentHelper.Create(this, AOwner); }

    public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }
    public object Tag { get => TComponentHelper.GetTag(this); set => TComponentHelper.SetTag(this, value); }
    public Component Owner => TComponentHelper.get_Owner(this);
    public Component FindComponent(string AName) => TComponentHelper.FindComponent(this, AName);
    /// <summary>Where a view's reader places a component read inside another (a control in its parent, a menu
    /// item in its menu, an action in its list).</summary>
    protected internal virtual void SetParentComponent(Component Value) { }

    protected internal virtual void Notification(Component AComponent, TOperation Operation) => TComponentHelper.Notification(this, AComponent, Operation);
    protected internal virtual void Loaded() => TComponentHelper.Loaded(this);
    protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
    protected internal virtual void DefineProperties(TFiler Filer) { }
    public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);
    protected internal bool Disposed_;
    public virtual void Destroy() { Disposed_ = true; }
    public void Free() { if (!Disposed_) Destroy(); Dispose(); }

    void IVclComponent.Notification(Component AComponent, TOperation Operation) => Notification(AComponent, Operation);
    void IVclComponent.Loaded() => Loaded();
    void IVclComponent.SetName(string NewName) => TComponentHelper.SetName(this, NewName);
    void IVclComponent.GetChildren(TGetChildProc Proc, Component Root) { }
    Component IVclComponent.GetChildOwner() => null;
    Component IVclComponent.GetChildParent() => this;
    void IVclComponent.PaletteCreated() { }
    void IVclComponent.ReadState(TReader Reader) { }
    void IVclComponent.SetChildOrder(Component Child, int Order) { }
    void IVclComponent.Updating() => TComponentHelper.Updating(this);
    void IVclComponent.Updated() => TComponentHelper.Updated(this);
    void IVclComponent.ValidateRename(Component AComponent, string CurName, string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
    void IVclComponent.ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);
    void IVclComponent.ValidateInsert(Component AComponent) { }
    void IVclComponent.WriteState(TWriter Writer) { }
    void IVclPersistent.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);
    void IVclPersistent.DefineProperties(TFiler Filer) => DefineProperties(Filer);
    MarshalByRefObject IVclPersistent.GetOwner() => Owner;
  }

  public class TControl : TComponent
  {
    TWinControl FParent;
    string FCaption = "";
    TFont FFont = new TFont();

    public TControl(Component AOwner) : base(AOwner) { }

    /// <summary>"class of TControl", with the virtual constructor.</summary>
    public class TControlClass : Borland.Delphi.ClassReference
    {
      public virtual object Create(Component AOwner) => Activator.CreateInstance(InstanceType, AOwner);
      public virtual object CreateInstance(Component AOwner) => Create(AOwner);
    }

    public static Type ClassInfo(TControlClass Self) => Self.InstanceType;

    public TWinControl Parent
    {
      get => FParent;
      set
      {
        if (FParent == value) return;
        FParent?.FControls.Remove(this);
        FParent = value;
        FParent?.FControls.Add(this);
      }
    }

    public string Caption { get => FCaption; set { FCaption = value ?? ""; TextChanged(); } }
    public string Hint { get; set; } = "";
    public bool ShowHint { get; set; }
    public TFont Font { get => FFont; set => FFont.Assign(value); }
    public bool ParentFont { get; set; } = true;
    public TColor Color { get; set; } = TColor.clBtnFace;
    public int Left { get; set; }
    public int Top { get; set; }
    public virtual int Width { get; set; }
    public virtual int Height { get; set; }
    public int ClientWidth { get => Width; set => Width = value; }
    public int ClientHeight { get => Height; set => Height = value; }
    public bool Visible { get; set; } = true;
    public bool Enabled { get; set; } = true;
    public TAlign Align { get; set; }
    public TCursor Cursor { get; set; }
    public int HelpContext { get; set; }
    TBasicAction FAction;
    /// <summary>The control follows its action: caption, hint, enabled and visible come from it.</summary>
    public TBasicAction Action { get => FAction; set { FAction?.UnregisterClient(this); FAction = value; FAction?.RegisterClient(this); } }
    public TNotifyEvent OnClick { get; set; }

    public TRect BoundsRect
    {
      get => new TRect { Left = Left, Top = Top, Right = Left + Width, Bottom = Top + Height };
      set => SetBounds(value.Left, value.Top, value.Right - value.Left, value.Bottom - value.Top);
    }

    public void SetBounds(int ALeft, int ATop, int AWidth, int AHeight) { Left = ALeft; Top = ATop; Width = AWidth; Height = AHeight; }
    protected virtual void TextChanged() { }
    /// <summary>A click runs OnClick, or the control's action where OnClick is the action's own handler or none.</summary>
    public virtual void Click()
    {
      if (OnClick != null && (FAction == null || OnClick != FAction.OnExecute)) OnClick(this);
      else FAction?.Execute();
    }
    /// <summary>Windows' WM_PAINT: a graphic control that shows paints on its canvas.</summary>
    public void Invalidate() { if (this is TGraphicControl G && Showing) G.Paint(); }
    public void Repaint() => Invalidate();
    public void Update() { }
    public void Show() { Visible = true; }
    public void Hide() { Visible = false; }
    public int DrawTextBiDiModeFlagsReadingOnly() => 0;
    public TBiDiMode BiDiMode { get; set; }
    public bool UseRightToLeftAlignment() => BiDiMode == TBiDiMode.bdRightToLeft;
    public TSizeConstraints Constraints { get; } = new TSizeConstraints();
    public TControlStyle ControlStyle { get; set; }
    public TRect ClientRect => new TRect { Right = ClientWidth, Bottom = ClientHeight };
    /// <summary>Visible, on parents that show, up to a form.</summary>
    internal bool Showing => Visible && (Parent != null ? Parent.Showing : this is TCustomForm);

    public TPopupMenu PopupMenu { get; set; }
    public TAnchors Anchors { get; set; } = TAnchors.akLeft | TAnchors.akTop;
    public TNotifyEvent OnDblClick { get; set; }
    public TMouseEvent OnMouseDown { get; set; }
    public TMouseEvent OnMouseUp { get; set; }
    public virtual void DblClick() => OnDblClick?.Invoke(this);
    protected internal override void SetParentComponent(Component Value) { if (Value is TWinControl W) Parent = W; }

    /// <summary>A point of this control's client area in screen coordinates: the control's position in each
    /// parent, up to the form, whose position is on the screen.</summary>
    public TPoint ClientToScreen(TPoint P)
    {
      for (TControl C = this; C != null; C = C.Parent) { P.X += C.Left; P.Y += C.Top; }
      return P;
    }

    public TPoint ScreenToClient(TPoint P)
    {
      for (TControl C = this; C != null; C = C.Parent) { P.X -= C.Left; P.Y -= C.Top; }
      return P;
    }

    /// <summary>Sends a message to the control: its [MessageMethod] handler, else its default handling.</summary>
    public int Perform(uint Msg, int WParam, int LParam) => Perform(new TMessage { Msg = Msg, WParam = WParam, LParam = LParam });
    public int Perform(uint Msg, int WParam, string LParam) => Perform(new TMessage { Msg = Msg, WParam = WParam, Text = LParam });

    int Perform(TMessage M)
    {
      if (!TMessageDispatch.Dispatch(this, ref M)) DefaultHandler(ref M);
      return M.Result;
    }

    protected internal virtual void DefaultHandler(ref TMessage Message) { }

    public override void Destroy() { Parent = null; base.Destroy(); }
  }

  public class TWinControl : TControl
  {
    internal readonly List<TControl> FControls = new List<TControl>();
    public TWinControl(Component AOwner) : base(AOwner) { }
    public int ControlCount => FControls.Count;
    public TControl get_Controls(int Index) => FControls[Index];
    public uint Handle => 1;
    /// <summary>The window shows: the graphic controls on it and inside its child windows paint.</summary>
    internal void PaintControls() { foreach (TControl C in FControls.ToArray()) if (C is TWinControl W) W.PaintControls(); else C.Invalidate(); }
    public int TabOrder { get; set; }
    public bool TabStop { get; set; }
    public bool CanFocus() => Visible && Enabled;
    public TNotifyEvent OnEnter { get; set; }
    public TNotifyEvent OnExit { get; set; }
    public TKeyEvent OnKeyDown { get; set; }
    public TKeyEvent OnKeyUp { get; set; }
    public TKeyPressEvent OnKeyPress { get; set; }

    /// <summary>Focus moves from the form's active control (its OnExit) to this one (its OnEnter).</summary>
    public virtual void SetFocus()
    {
      if (!(GetParentForm(this) is TCustomForm F) || F.ActiveControl == this) return;
      TWinControl Previous = F.ActiveControl;
      F.ActiveControl = this;
      Previous?.OnExit?.Invoke(Previous);
      OnEnter?.Invoke(this);
    }
    public bool Focused() => GetParentForm(this) is TCustomForm F && F.ActiveControl == this;

    public static TCustomForm GetParentForm(TControl Control)
    {
      while (Control != null && !(Control is TCustomForm)) Control = Control.Parent;
      return Control as TCustomForm;
    }
  }

  public class TGraphicControl : TControl
  {
    public TGraphicControl(Component AOwner) : base(AOwner) { }
    [System.ComponentModel.Browsable(false)] public TCanvas Canvas { get; } = new TCanvas();
    protected internal virtual void Paint() { }
  }

  public class TCustomLabel : TGraphicControl
  {
    public TCustomLabel(Component AOwner) : base(AOwner) { }
    public bool AutoSize { get; set; } = true;
    public bool WordWrap { get; set; }
    public TAlignment Alignment { get; set; }
    public TTextLayout Layout { get; set; }
    public bool Transparent { get; set; }
    public bool ShowAccelChar { get; set; } = true;

    /// <summary>An auto-sized label takes the size of its text in the canvas's fixed metrics.</summary>
    protected override void TextChanged()
    {
      if (!AutoSize) return;
      string[] Lines = Caption.Split('\n');
      int W = 0;
      foreach (string L in Lines) W = Math.Max(W, Canvas.TextWidth(L.TrimEnd('\r')));
      if (!WordWrap) Width = W;
      Height = Lines.Length * TCanvas.LineHeight;
    }
  }

  public class TLabel : TCustomLabel { public TLabel(Component AOwner) : base(AOwner) { } }

  public class TButtonControl : TWinControl { public TButtonControl(Component AOwner) : base(AOwner) { } }

  public class TButton : TButtonControl
  {
    public TButton(Component AOwner) : base(AOwner) { }
    public TModalResult ModalResult { get; set; }
    public bool Default { get; set; }
    public bool Cancel { get; set; }

    /// <summary>A click runs OnClick, then a button with a ModalResult gives it to its form, which closes it.</summary>
    public override void Click()
    {
      base.Click();
      if (ModalResult != 0 && GetParentForm(this) is TCustomForm F) F.ModalResult = ModalResult;
    }
  }

  public class TCustomEdit : TWinControl
  {
    string FText = "", FUndo;
    public TCustomEdit(Component AOwner) : base(AOwner) { }
    public string Text { get => FText; set { if (value != FText) FUndo = FText; FText = value ?? ""; SelStart = FText.Length; SelLength = 0; OnChange?.Invoke(this); } }
    public int SelStart { get; set; }
    public int SelLength { get; set; }
    internal void ClearUndo() { FUndo = null; }

    /// <summary>The edit control's own messages: can-undo, undo, replace the selection, paste.</summary>
    protected internal override void DefaultHandler(ref TMessage M)
    {
      switch (M.Msg)
      {
        case TMessageDispatch.EM_CANUNDO: M.Result = FUndo != null ? 1 : 0; break;
        case TMessageDispatch.WM_UNDO: if (FUndo != null) { string U = FUndo; Text = U; M.Result = 1; } break;
        case TMessageDispatch.EM_REPLACESEL:
          int Start = Math.Min(SelStart, FText.Length);
          string T = FText.Remove(Start, Math.Min(SelLength, FText.Length - Start)).Insert(Start, M.Text ?? "");
          Text = T;
          SelStart = Start + (M.Text ?? "").Length;
          break;
        case TMessageDispatch.WM_PASTE: Perform(TMessageDispatch.EM_REPLACESEL, 1, Units.Clipbrd.Clipboard().AsText); break;
      }
    }
    public int MaxLength { get; set; }
    public char PasswordChar { get; set; }
    public bool ReadOnly { get; set; }
    public TNotifyEvent OnChange { get; set; }
    public void SelectAll() { }
  }

  public class TEdit : TCustomEdit { public TEdit(Component AOwner) : base(AOwner) { } }

  public class TMemo : TCustomEdit
  {
    public TMemo(Component AOwner) : base(AOwner) { FLines = new TMemoStrings(this); }
    /// <summary>The memo's text as lines: changing them changes the text.</summary>
    public TStrings Lines { get => FLines; set => FLines.Assign(value); }
    readonly TMemoStrings FLines;
    public bool WordWrap { get; set; } = true;
  }

  /// <summary>A memo's lines: its text split at line breaks (a final line break ends the last line).</summary>
  public class TMemoStrings : TStrings
  {
    readonly TMemo FMemo;
    public TMemoStrings(TMemo Memo) { FMemo = Memo; }

    List<string> Split()
    {
      List<string> L = new List<string>(FMemo.Text.Replace("\r\n", "\n").Split('\n'));
      if (L[L.Count - 1] == "") L.RemoveAt(L.Count - 1);
      return L;
    }

    void Join(List<string> L) => FMemo.Text = L.Count == 0 ? "" : string.Join("\r\n", L) + "\r\n";

    public override int Count => Split().Count;
    public override string get_Strings(int Index) => Split()[Index];
    public override void set_Strings(int Index, string S) { List<string> L = Split(); L[Index] = S ?? ""; Join(L); }
    public override object get_Objects(int Index) => null;
    public override void set_Objects(int Index, object O) { }
    public override void InsertObject(int Index, string S, object O) { List<string> L = Split(); L.Insert(Index, S ?? ""); Join(L); }
    public override void Delete(int Index) { List<string> L = Split(); L.RemoveAt(Index); Join(L); }
    public override void Clear() => FMemo.Text = "";
  }
}

namespace Borland.Vcl
{
  public class TIcon : TGraphicsObject { public uint Handle { get; set; } }
  public class TPicture : TGraphicsObject
  {
    TBitmap FBitmap;
    public TIcon Icon { get; } = new TIcon();
    /// <summary>The picture as a bitmap: an empty one is made when it holds none; setting null empties the
    /// picture, setting a bitmap copies it.</summary>
    public TBitmap Bitmap
    {
      get => FBitmap ??= new TBitmap();
      set { if (value == null) FBitmap = null; else Bitmap.Assign(value); Changed(); }
    }
  }

  public class TImage : TGraphicControl
  {
    public TImage(Component AOwner) : base(AOwner) { }
    public TPicture Picture { get; } = new TPicture();
  }

  /// <summary>A control that shows a list of strings and selects one.</summary>
  public class TCustomListControl : TWinControl
  {
    readonly TStringList FItems = new TStringList();
    int FItemIndex = -1;
    public TCustomListControl(Component AOwner) : base(AOwner) { }
    /// <summary>A list control that keeps its items in a list of its own kind.</summary>
    protected TCustomListControl(Component AOwner, TStringList AItems) : base(AOwner) { FItems = AItems; }
    public TStrings Items { get => FItems; set => FItems.Assign(value); }
    public int ItemIndex { get => FItemIndex < FItems.Count ? FItemIndex : -1; set => FItemIndex = value >= -1 && value < FItems.Count ? value : -1; }
    public TNotifyEvent OnChange { get; set; }
    public int ItemHeight { get; set; } = 16;
    [System.ComponentModel.Browsable(false)] public TCanvas Canvas { get; } = new TCanvas();
  }

  public partial class TListBox : TCustomListBox { public TListBox(Component AOwner) : base(AOwner) { } }

  public enum TComboBoxStyle { csDropDown, csSimple, csDropDownList, csOwnerDrawFixed, csOwnerDrawVariable }

  public partial class TCustomComboBox : TCustomCombo
  {
    public TCustomComboBox(Component AOwner) : base(AOwner) { }
    public string Text { get => ItemIndex >= 0 ? Items[ItemIndex] : ""; set => ItemIndex = Items.IndexOf(value); }
    public TComboBoxStyle Style { get; set; }
  }

  public class TComboBox : TCustomComboBox { public TComboBox(Component AOwner) : base(AOwner) { } }
}

namespace Borland.Vcl.Units
{
  /// <summary>Unit classes whose initialisation the project's units run first.</summary>
  public sealed class StdCtrls { }
  public sealed partial class Messages { }
  public sealed partial class ExtCtrls { }
  public sealed partial class Menus { }
}
