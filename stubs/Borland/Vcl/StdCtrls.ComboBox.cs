// Stand-in for VCL.NET's StdCtrls unit (Borland.Vcl), additions to Controls.cs and StdCtrls.cs: the combo box members that the project's owner-drawn language combo uses and re-publishes. Nothing is
// drawn: the owner-draw members are there to be overridden; a pick from the list is the user's act.
using System;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
  [Flags] public enum TBevelEdges { beLeft = 1, beTop = 2, beRight = 4, beBottom = 8 }
  public enum TBevelCut { bvNone, bvLowered, bvRaised, bvSpace }
  public enum TBevelKind { bkNone, bkTile, bkSoft, bkFlat }
  public enum TEditCharCase { ecNormal, ecUpperCase, ecLowerCase }
  public enum TDragKind { dkDrag, dkDock }
  public enum TDragMode { dmManual, dmAutomatic }
  public enum TImeMode { imDisable, imClose, imOpen, imDontCare, imSAlpha, imAlpha, imHira, imSKata, imKata, imChinese, imSHanguel, imHanguel }
  [Flags] public enum TShiftState { ssShift = 1, ssAlt = 2, ssCtrl = 4, ssLeft = 8, ssRight = 16, ssMiddle = 32, ssDouble = 64 }

  [AttributeUsage(AttributeTargets.All)] public sealed class TImeNameAttribute : Attribute { }

  public delegate void TContextPopupEvent(object Sender, TPoint MousePos, ref bool Handled);
  public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
  public delegate void TStartDockEvent(object Sender, ref object DragObject);
  public delegate void TStartDragEvent(object Sender, ref object DragObject);
  public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);
  public delegate void TKeyPressEvent(object Sender, ref char Key);

  /// <summary>The canvas of a control.</summary>
  public class TControlCanvas : TCanvas
  {
    /// <summary>
    /// Does nothing in this stub, unlike the VCL, where it sets the canvas's text flags for
    /// right-to-left reading from the control.
    /// </summary>
    public void UpdateTextFlags() { }
  }

  /// <summary>The base of combo boxes: the canvas their owner-drawn items are drawn on.</summary>
  public class TCustomCombo : TCustomListControl
  {
    public TCustomCombo(Component AOwner) : base(AOwner) { }
    [System.ComponentModel.Browsable(false)] public TControlCanvas Canvas { get; } = new TControlCanvas();
  }

  public partial class TCustomComboBox
  {
    public bool Sorted { get => ((TStringList)Items).Sorted; set => ((TStringList)Items).Sorted = value; }
    public bool AutoComplete { get; set; } = true;
    public bool AutoDropDown { get; set; }
    public TAnchors Anchors { get; set; } = TAnchors.akLeft | TAnchors.akTop;
    public TBevelEdges BevelEdges { get; set; } = TBevelEdges.beLeft | TBevelEdges.beTop | TBevelEdges.beRight | TBevelEdges.beBottom;
    public TBevelCut BevelInner { get; set; } = TBevelCut.bvRaised;
    public TBevelCut BevelOuter { get; set; } = TBevelCut.bvLowered;
    public TBevelKind BevelKind { get; set; }
    public TEditCharCase CharCase { get; set; }
    public new TSizeConstraints Constraints { get; set; } = new TSizeConstraints();
    public bool Ctl3D { get; set; } = true;
    public bool ParentCtl3D { get; set; } = true;
    public bool ParentColor { get; set; }
    public bool ParentShowHint { get; set; } = true;
    public bool ParentBiDiMode { get; set; } = true;
    public TCursor DragCursor { get; set; } = (TCursor)(-12);
    public TDragKind DragKind { get; set; }
    public TDragMode DragMode { get; set; }
    public int DropDownCount { get; set; } = 8;
    public TImeMode ImeMode { get; set; } = TImeMode.imDontCare;
    public string ImeName { get; set; } = "";
    public int ItemHeight { get; set; } = TCanvas.LineHeight;
    public int MaxLength { get; set; }
    public TPopupMenu PopupMenu { get; set; }
    public new TTabOrder TabOrder { get => base.TabOrder; set => base.TabOrder = value; }

    public TNotifyEvent OnCloseUp { get; set; }
    public TNotifyEvent OnSelect { get; set; }
    public TNotifyEvent OnDblClick { get; set; }
    public TNotifyEvent OnDropDown { get; set; }
    public TNotifyEvent OnEnter { get; set; }
    public TNotifyEvent OnExit { get; set; }
    public TContextPopupEvent OnContextPopup { get; set; }
    public TDragDropEvent OnDragDrop { get; set; }
    public TDragOverEvent OnDragOver { get; set; }
    public TDrawItemEvent OnDrawItem { get; set; }
    public TMeasureItemEvent OnMeasureItem { get; set; }
    public TEndDragEvent OnEndDock { get; set; }
    public TEndDragEvent OnEndDrag { get; set; }
    public TStartDockEvent OnStartDock { get; set; }
    public TStartDragEvent OnStartDrag { get; set; }
    public TKeyEvent OnKeyDown { get; set; }
    public TKeyEvent OnKeyUp { get; set; }
    public TKeyPressEvent OnKeyPress { get; set; }

    public bool stored_Anchors() => Anchors != (TAnchors.akLeft | TAnchors.akTop);
    public bool stored_BiDiMode() => !ParentBiDiMode;
    public bool stored_Color() => !ParentColor;
    public bool stored_Ctl3D() => !ParentCtl3D;
    public bool stored_Enabled() => !Enabled;
    public bool stored_Font() => !ParentFont;
    public bool stored_ShowHint() => !ParentShowHint;
    public bool stored_Visible() => !Visible;
    public bool stored_OnClick() => OnClick != null;

    /// <summary>
    /// With no OnDrawItem handler this stub draws nothing, while the VCL fills the item's rectangle
    /// and writes the item's text on Canvas; the VCL also updates the canvas's text flags before
    /// either.
    /// </summary>
    protected internal virtual void DrawItem(int Index, TRect Rect, TOwnerDrawState State) => OnDrawItem?.Invoke(this, Index, Rect, State);
    protected internal virtual void MeasureItem(int Index, ref int Height) => OnMeasureItem?.Invoke(this, Index, ref Height);
    protected internal virtual void Change() => OnChange?.Invoke(this);
    protected internal virtual void Select() { if (OnSelect != null) OnSelect(this); else Change(); }

    /// <summary>The user picks row Index in the drop-down (Windows' CBN_SELCHANGE): the row is selected, then
    /// Click and Select run.</summary>
    public void SelectItem(int Index)
    {
      ItemIndex = Index;
      Click();
      Select();
    }
  }
}

