/*
 * An owner-drawn combo box lists the languages of a linked raltaLia language component or
 * dispatcher, and draws each entry with a flag image and a font taken from a per-item info
 * collection. Assigning siLang or siLangDispatcher registers a free notification and calls
 * UpdateInfo. UpdateInfo resizes the info collection to match the linked name list and refills
 * Items. Notification drops a link when that component is removed. When both links are set, the
 * dispatcher wins, both for names and for the selection made after loading. Most remaining members
 * forward properties and events to the base combo box unchanged.
 */
namespace siLangCombo
{
  using System;
  using Borland.Delphi;
  using System.Runtime.InteropServices;
  using System.Runtime.CompilerServices;
  using Borland.Vcl;
  using System.ComponentModel;

  #region Class TLanguageInfoClass
  /// <summary>
  /// The class-reference attribute points at TLanguageInfo, but GetOriginalType reports the factory
  /// type nested inside it rather than TLanguageInfo itself.
  /// </summary>
  [TClassRefAttribute(typeof(TLanguageInfo))]
  public class TLanguageInfoClass : TAliasTypeBase
  {
    public TLanguageInfoClass()
  {
    }

    public Type GetOriginalType()
    {
      return typeof(TLanguageInfo.LanguageInfoFactory);
    }

  }
  #endregion

  #region Class TsiLangCombo
  [TUnitNameAttribute("siLangCombo")]
  public partial class TsiLangCombo : TCustomComboBox
  {
    #region Constructors and Destructors

    /// <summary>
    /// Sorted is turned off because DrawItem reads LanguageInfos by item index, so Items must stay
    /// in the same order as the info collection and the name list. The owner-draw-variable style
    /// makes the control call DrawItem and MeasureItem. The info collection is built from the
    /// factory's shared instance, with this control passed as its second argument.
    /// </summary>
    public TsiLangCombo(Component AOwner) : base(AOwner)
    {
      Sorted = false;
      FsiLang = null;
      FsiLangDispatcher = null;
      Style = Borland.Vcl.TComboBoxStyle.csOwnerDrawVariable;
      FLanguageInfos = new TLanguageInfos(TLanguageInfo.LanguageInfoFactory.Instance, this);
    }

    /// <summary>
    /// Disposed_ turns a second call into a no-op, so the owned info collection is freed exactly
    /// once, before the base teardown runs.
    /// </summary>
    public override void Destroy()
    {
      if (!Disposed_)
      {
        FLanguageInfos.Free();
        base.Destroy();
        Disposed_ = true;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Clearing the matching reference keeps UpdateInfo, DrawItem and Loaded from touching a
    /// component that is being removed. The base handler runs first.
    /// </summary>
    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove)
      {
        if (Object.Equals(AComponent, FsiLang))
        {
          FsiLang = null;
        }
        else if (Object.Equals(AComponent, FsiLangDispatcher))
        {
          FsiLangDispatcher = null;
        }
      }
    }

    /// <summary>
    /// A user OnDrawItem handler replaces all of the drawing below, including the flag. Otherwise
    /// the background is filled first, and the flag and name are drawn only for indices the info
    /// collection covers.
    /// </summary>
    protected internal override void DrawItem(Int32 Index,[In]TRect Rect,[In]TOwnerDrawState State)
    {
      Canvas.UpdateTextFlags();
      if (OnDrawItem != null)
        OnDrawItem(this, Index, Rect, State);
      else
      {
        TCanvas LCanvas = Canvas;
        LCanvas.FillRect(Rect);
        // An item index at or beyond LanguageInfos.Count gets only the filled background. This can
        // happen when Items and LanguageInfos have drifted apart, for example after
        // SetLanguageInfos.
        if (Index <= LanguageInfos.Count - 1)
        {
          TLanguageInfo LanguageInfo = LanguageInfos[Index];
          LCanvas.Font.Name = LanguageInfo.FontName;
          LCanvas.Font.Charset = LanguageInfo.FontCharset;
          // The flag goes at 1 pixel right and 2 pixels down from the item's corner, in the info's
          // chosen font context set just above.
          LCanvas.Draw(Rect.Left + 1, Rect.Top + 2, LanguageInfo.FlagImage);
          string LanguageName = LanguageInfo.LanguageName;
          // An info with an empty name falls back to the linked name list at the same index,
          // checking the dispatcher before siLang. If neither link is set, the name stays empty
          // and blank text is drawn.
          if (String.IsNullOrEmpty(LanguageName))
          {
            if (FsiLangDispatcher != null)
              LanguageName = FsiLangDispatcher.LangNames[Index];
            else if (FsiLang != null)
              LanguageName = FsiLang.LangNames[Index];
          }
          // The two state flags are combined into one mask, so either selected or focused selects
          // highlight text. Otherwise the control's own font colour is restored, because the
          // canvas colour may still hold the highlight from a previous item.
          if (((Int32)(TOwnerDrawState.odSelected | TOwnerDrawState.odFocused) & (Int32)State) != 0)
            LCanvas.Font.Color = TColor.clHighlightText;
          else
            LCanvas.Font.Color = base.Font.Color;
          // The text starts 23 pixels (19 + 4) right of the item's left edge and 1 pixel down.
          LCanvas.TextOut(Rect.Left + 19 + 4, Rect.Top + 1, LanguageName);
        }
      }
    }

    /// <summary>
    /// The default height is the canvas height of "H" plus 3, and it only ever raises the proposed
    /// height. For example, a text height of 13 gives 16, so a proposed 14 becomes 16 while a
    /// proposed 18 stays 18.
    /// </summary>
    protected internal override void MeasureItem(Int32 Index, ref Int32 Height)
    {
      if (OnMeasureItem != null)
        OnMeasureItem(this, Index, ref Height);
      else
      {
        Int32 H = Canvas.TextHeight("H") + 3;
        if (H > Height)
          Height = H;
      }
    }

    protected internal void UpdateInfo()
    {
      Items.BeginUpdate();
      // The finally block ensures EndUpdate runs even on the early return below and on exceptions,
      // so the item list is never left locked.
      try 
      {
        Items.Clear();
        TStrings LanguageNames = null;
        if (FsiLangDispatcher != null)
          LanguageNames = FsiLangDispatcher.LangNames;
        else if (FsiLang != null)
          LanguageNames = FsiLang.LangNames;
        // With no link set, Items stays cleared but LanguageInfos is left at whatever size it had.
        if (LanguageNames == null)
          return;
        // This loop only ends because freeing an info takes it out of the collection and lowers
        // Count. For example, 5 infos and 3 names free the last two, while 2 infos and 3 names add
        // one blank info.
        while (LanguageInfos.Count > LanguageNames.Count)
          LanguageInfos[LanguageInfos.Count - 1].Free();
        while (LanguageInfos.Count < LanguageNames.Count)
          LanguageInfos.Add();
        // Each item's text is the info's own LanguageName when it is non-empty, otherwise the
        // linked name at the same index. This is the same rule DrawItem uses for drawing.
        for (Int32 I = 0; I < LanguageInfos.Count; I++)
        {
          if (!String.IsNullOrEmpty(LanguageInfos[I].LanguageName))
            Items.Add(LanguageInfos[I].LanguageName);
          else
            Items.Add(LanguageNames[I]);
        }
      }
      finally {Items.EndUpdate();}
      // During streaming the repaint is skipped, and Loaded calls UpdateInfo again once loading
      // ends.
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
        Repaint();
    }

    /// <summary>
    /// Rebuilds the list after all streamed properties, including both links, are in place, then
    /// selects the active language. ActiveLanguage is read as 1-based, so ActiveLanguage 1 selects
    /// item 0. The dispatcher is preferred when both links are set.
    /// </summary>
    protected internal override void Loaded()
    {
      base.Loaded();
      UpdateInfo();
      if (FsiLangDispatcher != null)
        ItemIndex = FsiLangDispatcher.ActiveLanguage - 1;
      else if (FsiLang != null)
        ItemIndex = FsiLang.ActiveLanguage - 1;
    }

    /// <summary>
    /// FreeNotification makes the linked component call Notification on this control when it is
    /// removed. Assigning null still rebuilds, and if a dispatcher is linked, the list then keeps
    /// coming from it.
    /// </summary>
    internal void SetsiLang([In] raltaLia.TsiCustomLang Value)
    {
      FsiLang = Value;
      if (Value != null)
        TComponentHelper.FreeNotification(Value, this);
      UpdateInfo();
    }

    /// <summary>
    /// Mirrors SetsiLang. Because UpdateInfo checks the dispatcher first, setting it immediately
    /// replaces any names that came from siLang.
    /// </summary>
    internal void SetsiLangDispatcher([In]raltaLia.TsiLangDispatcher Value)
    {
      FsiLangDispatcher = Value;
      if (Value != null)
        TComponentHelper.FreeNotification(Value, this);
      UpdateInfo();
    }

    /// <summary>
    /// The entries of the given collection are copied into the owned one. The items are not rebuilt.
    /// </summary>
    internal void SetLanguageInfos([In]TLanguageInfos Value)
    {
      // Assign copies the entries into the collection this control owns, so the caller keeps
      // ownership of Value.
      FLanguageInfos.Assign(Value);
    }
    #endregion

    #region Properties

    /// <summary>
    /// This and the other attributed properties below only republish base members; the attributes
    /// control designer visibility and the default value shown.
    /// </summary>
    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public Boolean AutoComplete
    {
      get { return base.AutoComplete; }
      set { base.AutoComplete = value; }
    }

    [DefaultValue((short)0)]
    [Browsable(true)]
    public Boolean AutoDropDown
    {
      get { return base.AutoDropDown; }
      set { base.AutoDropDown = value; }
    }

    /// <summary>
    /// MethodImplOptions.Synchronized makes each of these event accessors lock on the control
    /// instance for the duration of the get or set.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnCloseUp()
    {
      return base.OnCloseUp;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnCloseUp(TNotifyEvent Value)
    {
      base.OnCloseUp = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnSelect()
    {
      return base.OnSelect;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnSelect(TNotifyEvent Value)
    {
      base.OnSelect = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TContextPopupEvent get_OnContextPopup()
    {
      return base.OnContextPopup;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnContextPopup(TContextPopupEvent Value)
    {
      base.OnContextPopup = Value;
    }

    /// <summary>
    /// These SpecialName get_/set_ pairs forward to the base property, and each stored_ method
    /// returns the base class's own stored_ result unchanged.
    /// </summary>
    [SpecialName]
    public TAnchors get_Anchors()
    {
      return base.Anchors;
    }
    [SpecialName]
    public void set_Anchors(TAnchors Value)
    {
      base.Anchors = Value;
    }
    public bool stored_Anchors()
    {
      return base.stored_Anchors();
    }

    [Browsable(true), DefaultValue((short)15)]
    public TBevelEdges BevelEdges
    {
      get {return base.BevelEdges;}
      [param: In]
      set {base.BevelEdges = value;}
    }

    [Browsable(true), DefaultValue((short)2)]
    public TBevelCut BevelInner
    {
      get {return base.BevelInner;}
      [param: In]
      set {base.BevelInner = value;}
    }

    [Browsable(true), DefaultValue((short)0)]
    public TBevelKind BevelKind
    {
      get {return base.BevelKind;}
      [param: In]
      set {base.BevelKind = value;}
    }

    [Browsable(true), DefaultValue((short)1)]
    public TBevelCut BevelOuter
    {
      get {return base.BevelOuter;}
      [param: In]
      set {base.BevelOuter = value;}
    }
    [SpecialName]
    public TBiDiMode get_BiDiMode()
    {
      return base.BiDiMode;
    }
    [SpecialName]
    public void set_BiDiMode(TBiDiMode Value)
    {
      base.BiDiMode = Value;
    }
    public bool stored_BiDiMode()
    {
      return base.stored_BiDiMode();
    }

    [Browsable(true), DefaultValue((short)0)]
    public TEditCharCase CharCase
    {
      get { return base.CharCase; }
      set { base.CharCase = value; }
    }

    [Browsable(true)]
    public TSizeConstraints Constraints
    {
      get {return base.Constraints;}
      [param: In]
      set {base.Constraints = value;}
    }

    [Browsable(true), DefaultValue((short)0)]
    public TDragKind DragKind
    {
      get { return base.DragKind; }
      set { base.DragKind = value; }
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public Boolean ParentBiDiMode
    {
      get { return base.ParentBiDiMode; }
      set { base.ParentBiDiMode = value; }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TEndDragEvent get_OnEndDock()
    {
      return base.OnEndDock;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnEndDock(TEndDragEvent Value)
    {
      base.OnEndDock = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TStartDockEvent get_OnStartDock()
    {
      return base.OnStartDock;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnStartDock(TStartDockEvent Value)
    {
      base.OnStartDock = Value;
    }
    [SpecialName]
    public TColor get_Color()
    {
      return base.Color;
    }
    [SpecialName]
    public void set_Color(TColor Value)
    {
      base.Color = Value;
    }
    public bool stored_Color()
    {
      return base.stored_Color();
    }
    [SpecialName]
    public Boolean get_Ctl3D()
    {
      return base.Ctl3D;
    }
    [SpecialName]
    public void set_Ctl3D(Boolean Value)
    {
      base.Ctl3D = Value;
    }
    public bool stored_Ctl3D()
    {
      return base.stored_Ctl3D();
    }

    /// <summary>
    /// The DragCursor default is given as a short of -12 to match the base declaration; the value
    /// is passed straight through.
    /// </summary>
    [Browsable(true), DefaultValue((short)(-12))]
    public TCursor DragCursor
    {
      get { return base.DragCursor; }
      set { base.DragCursor = value; }
    }

    [Browsable(true), DefaultValue((short)0)]
    public TDragMode DragMode
    {
      get { return base.DragMode; }
      set { base.DragMode = value; }
    }

    /// <summary>
    /// Unlike most neighbours, this default is an Int32 rather than a short.
    /// </summary>
    [Browsable(true), DefaultValue(8)]
    public Int32 DropDownCount
    {
      get {return base.DropDownCount;}
      [param: In]
      set {base.DropDownCount = value;}
    }
    [SpecialName]
    public Boolean get_Enabled()
    {
      return base.Enabled;
    }
    [SpecialName]
    public void set_Enabled(Boolean Value)
    {
      base.Enabled = Value;
    }
    public bool stored_Enabled()
    {
      return base.stored_Enabled();
    }
    [SpecialName]
    public TFont get_Font()
    {
      return base.Font;
    }
    [SpecialName]
    public void set_Font(TFont Value)
    {
      base.Font = Value;
    }
    public bool stored_Font()
    {
      return base.stored_Font();
    }

    [Browsable(true), DefaultValue((short)3)]
    public TImeMode ImeMode
    {
      get { return base.ImeMode; }
      set { base.ImeMode = value; }
    }

    /// <summary>
    /// The TImeName attribute is applied to the property, the getter's return and the setter's
    /// parameter alike.
    /// </summary>
    [Browsable(true)]
    [TImeName]
    public String ImeName
    {
      [return: TImeName]
      get { return base.ImeName; }
      [param: TImeName]
      set { base.ImeName = value; }
    }

    /// <summary>
    /// ItemHeight has no DefaultValue. Because the style is owner-draw variable, the height
    /// actually used per item comes from MeasureItem.
    /// </summary>
    [Browsable(true)]
    public Int32 ItemHeight
    {
      get { return base.ItemHeight; }
      set { base.ItemHeight = value; }
    }

    [Browsable(true), DefaultValue(0)]
    public Int32 MaxLength
    {
      get { return base.MaxLength; }
      set { base.MaxLength = value; }
    }

    [Browsable(true), DefaultValue((short)0)]
    public Boolean ParentColor
    {
      get { return base.ParentColor; }
      set { base.ParentColor = value; }
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public Boolean ParentCtl3D
    {
      get { return base.ParentCtl3D; }
      set { base.ParentCtl3D = value; }
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public Boolean ParentFont
    {
      get { return base.ParentFont; }
      set { base.ParentFont = value; }
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public Boolean ParentShowHint
    {
      get { return base.ParentShowHint; }
      set { base.ParentShowHint = value; }
    }

    [Browsable(true)]
    public TPopupMenu PopupMenu
    {
      get { return base.PopupMenu; }
      set { base.PopupMenu = value; }
    }
    [SpecialName]
    public Boolean get_ShowHint()
    {
      return base.ShowHint;
    }
    [SpecialName]
    public void set_ShowHint(Boolean Value)
    {
      base.ShowHint = Value;
    }
    public bool stored_ShowHint()
    {
      return base.stored_ShowHint();
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public TTabOrder TabOrder
    {
      get { return base.TabOrder; }
      set { base.TabOrder = value; }
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public Boolean TabStop
    {
      get { return base.TabStop; }
      set { base.TabStop = value; }
    }
    [SpecialName]
    public Boolean get_Visible()
    {
      return base.Visible;
    }
    [SpecialName]
    public void set_Visible(Boolean Value)
    {
      base.Visible = Value;
    }
    public bool stored_Visible()
    {
      return base.stored_Visible();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnChange()
    {
      return base.OnChange;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnChange(TNotifyEvent Value)
    {
      base.OnChange = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnClick()
    {
      return base.OnClick;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnClick(TNotifyEvent Value)
    {
      base.OnClick = Value;
    }
    /// <summary>
    /// stored_OnClick is synchronized like the event accessors around it and defers to the base
    /// check.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public bool stored_OnClick()
    {
      return base.stored_OnClick();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnDblClick()
    {
      return base.OnDblClick;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDblClick(TNotifyEvent Value)
    {
      base.OnDblClick = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDragDropEvent get_OnDragDrop()
    {
      return base.OnDragDrop;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDragDrop(TDragDropEvent Value)
    {
      base.OnDragDrop = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDragOverEvent get_OnDragOver()
    {
      return base.OnDragOver;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDragOver(TDragOverEvent Value)
    {
      base.OnDragOver = Value;
    }

    /// <summary>
    /// Assigning OnDrawItem bypasses the flag-and-name drawing in DrawItem entirely.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDrawItemEvent get_OnDrawItem()
    {
      return base.OnDrawItem;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDrawItem(TDrawItemEvent Value)
    {
      base.OnDrawItem = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnDropDown()
    {
      return base.OnDropDown;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDropDown(TNotifyEvent Value)
    {
      base.OnDropDown = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TEndDragEvent get_OnEndDrag()
    {
      return base.OnEndDrag;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnEndDrag(TEndDragEvent Value)
    {
      base.OnEndDrag = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnEnter()
    {
      return base.OnEnter;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnEnter(TNotifyEvent Value)
    {
      base.OnEnter = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnExit()
    {
      return base.OnExit;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnExit(TNotifyEvent Value)
    {
      base.OnExit = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TKeyEvent get_OnKeyDown()
    {
      return base.OnKeyDown;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnKeyDown(TKeyEvent Value)
    {
      base.OnKeyDown = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TKeyPressEvent get_OnKeyPress()
    {
      return base.OnKeyPress;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnKeyPress(TKeyPressEvent Value)
    {
      base.OnKeyPress = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TKeyEvent get_OnKeyUp()
    {
      return base.OnKeyUp;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnKeyUp(TKeyEvent Value)
    {
      base.OnKeyUp = Value;
    }

    /// <summary>
    /// Assigning OnMeasureItem bypasses the text-height rule in MeasureItem, so the handler alone
    /// decides the height.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TMeasureItemEvent get_OnMeasureItem()
    {
      return base.OnMeasureItem;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnMeasureItem(TMeasureItemEvent Value)
    {
      base.OnMeasureItem = Value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TStartDragEvent get_OnStartDrag()
    {
      return base.OnStartDrag;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnStartDrag(TStartDragEvent Value)
    {
      base.OnStartDrag = Value;
    }

    /// <summary>
    /// Setting this property goes through SetsiLang, so every assignment, including one from
    /// streaming, registers a free notification and rebuilds the items.
    /// </summary>
    [Browsable(true)]
    public raltaLia.TsiCustomLang siLang
    {
      get {return FsiLang;}
      [param: In]
      set {SetsiLang(value);}
    }

    /// <summary>
    /// Setting this property goes through SetsiLangDispatcher, which has the same effects as
    /// siLang. The dispatcher still takes priority whenever both are linked.
    /// </summary>
    [Browsable(true)]
    public raltaLia.TsiLangDispatcher siLangDispatcher
    {
      get {return FsiLangDispatcher;}
      [param: In]
      set {SetsiLangDispatcher(value);}
    }

    /// <summary>
    /// The getter returns the owned collection itself, so edits made through it change the drawn
    /// flags and fonts directly. The item texts only follow once UpdateInfo runs again.
    /// </summary>
    [Browsable(true)]
    public TLanguageInfos LanguageInfos
    {
      get {return FLanguageInfos;}
      [param: In]
      set {SetLanguageInfos(value);}
    }

    #endregion
  }
  #endregion
}
