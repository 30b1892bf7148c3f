/*
 * Runs a modal editor for choosing what a TsiCustomLang component leaves out. AddComponent builds
 * a tree of the owner's components, and selecting a node fills a second tree with that component's
 * string-kind and object properties. Actions then move components, property names or
 * "Component.Property" pairs into the list boxes behind the three tabs. Every edit sets the shared
 * WasChanged flag, and FormCloseQuery uses it together with ModalResult to decide whether the
 * lists are copied into FSiLang's DoNotTranslate, ExcludedProperties and SmartExcludeProps. A
 * sorted default list of property names and the two panel sizes are kept in the registry between
 * sessions. The components tree must hold at least one node before the form is shown, because
 * FormShow and FindComponentNode start from Items[0].
 */
using raltaLia;
using Borland.Vcl;
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace ExcludedEditor
{
    [TUnitName("ExcludedEditor")]
    public partial class TfrmExcludeFromTranslation : Borland.Vcl.TForm
    {
        public TPanel Panel1;
        
        public TPanel pnLeftPanel;
        
        public TLabel Label1;
        
        public TSplitter Splitter1;
        
        public TPanel Panel3;
        
        public TLabel Label2;
        
        public TImageList ImageList1;
        
        public TImageList ComponentsImages;
        
        public TPanel pnPropertiesPanel;
        
        public TSplitter Splitter2;
        
        public TLabel Label3;
        
        public TButton btOK;
        
        public TButton btCancel;
        
        public TButton btHelp;
        
        public TImageList ListItemImages;
        
        public TActionList ActionList1;
        
        public TAction acAddComponent;
        
        public TAction acDeleteFromList;
        
        public TAction acClearList;
        
        public TAction acClearAll;
        
        public TAction acAddAllByComponent;
        
        public TAction acAddCompChilds;
        
        public TAction acDefaults;
        
        public TPopupMenu pmComponentsTree;
        
        public TMenuItem AddAll1;
        
        public TMenuItem AddAll2;
        
        public TAction acAddAllWithProperty;
        
        public TMenuItem Addallhaving1;
        
        public TAction acAddProperty;
        
        public TAction acAddPropertyByType;
        
        public TAction acAddPropertyAsSelectedType;
        
        public TAction acAddPropertyByName;
        
        public TPopupMenu pmDropDownComponents;
        
        public TMenuItem MenuItem1;
        
        public TMenuItem MenuItem2;
        
        public TMenuItem MenuItem3;
        
        public TPopupMenu pmDropDownProperties;
        
        public TMenuItem acAddProperty1;
        
        public TMenuItem acAddPropertyAsSelectedType1;
        
        public TMenuItem acAddPropertyByType1;
        
        public TMenuItem acAddPropertyByName1;
        
        /// <summary>
        /// Each node's Data holds a TPropertyData created by FillPropertyTree, and FillProperties
        /// frees it before the tree is cleared. Collection-item rows carry " - " in their text,
        /// which the "All having" actions use to step up to the collection property.
        /// </summary>
        public TTreeView tvProperties;
        
        public TMenuItem N1;
        
        public TMenuItem Add1;
        
        public TToolBar ToolBar2;
        
        public TToolButton ToolButton4;
        
        public TToolButton ToolButton10;
        
        public TToolBar ToolBar1;
        
        public TToolButton ToolButton1;
        
        public TToolButton tbDropDownMenu;
        
        public TToolBar ToolBar3;
        
        public TToolButton ToolButton14;
        
        public TToolButton ToolButton15;
        
        public TToolButton ToolButton16;
        
        public TToolButton ToolButton17;
        
        public TToolButton ToolButton18;
        
        public TToolButton ToolButton2;
        
        public TToolButton ToolButton3;
        
        public TToolButton ToolButton5;
        
        public TToolButton ToolButton6;
        
        public TAction acSortList;
        
        public TToolButton ToolButton7;
        
        public TToolButton ToolButton8;
        
        public TToolButton ToolButton9;
        
        public TAction acAddToDefaults;
        
        public TAction acClearDefaults;
        
        public TPopupMenu pmDefaults;
        
        public TMenuItem AddtoDefaultList1;
        
        public TMenuItem N2;
        
        public TMenuItem InsertfromDefaultList1;
        
        public TMenuItem N3;
        
        public TMenuItem DeletefromDefaultList1;
        
        public TMenuItem N4;
        
        public TAction acAutoSaveDefaults;
        
        public TMenuItem AutosaveDefaultList1;
        
        public TAction acSaveDefaults;
        
        public TMenuItem SaveDefaultList1;
        
        public TMenuItem N5;
        
        public TAction acInsertAllDefaults;
        
        public TMenuItem InsertAllfromDefaultList1;
        
        public TMenuItem N6;
        
        public TMenuItem Clear1;
        
        public TMenuItem N7;
        
        public TPopupMenu pmLists;
        
        public TMenuItem Delete1;
        
        public TMenuItem Clear2;
        
        public TMenuItem N8;
        
        public TMenuItem ClearAll1;
        
        public TMenuItem N9;
        
        public TMenuItem Default1;
        
        public TMenuItem N10;
        
        public TMenuItem Sort1;
        
        public TPanel Panel2;
        
        /// <summary>
        /// Node Data is the component itself, which is how the combo box, property filling and the
        /// class-wide action find it. ImageIndex encodes the kind (0 owner, 1 non-visual component,
        /// 2 control, 3 windowed control, 4 control accepting child controls). It is raised by 7
        /// while the component is in the exclusion list, so a windowed control shows 3 normally and
        /// 10 once excluded.
        /// </summary>
        public TTreeView tvComponents;
        
        public TPanel pnComponents;
        
        /// <summary>
        /// Gets one entry per node added to the tree, with the same component as its object.
        /// cbComponentsChange and tvComponentsChange keep the two selections in step by that object
        /// identity.
        /// </summary>
        public TComboBox cbComponents;
        
        /// <summary>
        /// The active tab chooses the target list everywhere. As GetActiveList resolves it,
        /// TabSheet1 maps to lbExclComponents, TabSheet2 to lbExclProperties and any other page to
        /// lbExclCompProps.
        /// </summary>
        public TPageControl pcExcluded;
        
        public TTabSheet TabSheet1;
        
        public TTabSheet TabSheet2;
        
        public TTabSheet TabSheet3;
        
        public TListBox lbExclComponents;
        
        public TListBox lbExclProperties;
        
        /// <summary>
        /// Entries have the form "ComponentName.PropertyName". AddPropertyToList builds them this
        /// way and CanAddProperty looks them up the same way.
        /// </summary>
        public TListBox lbExclCompProps;
        
        public TBevel Bevel1;
        
        #region 'Internal declarations'
        
        /// <summary>
        /// Sorted, case-insensitive and ignoring duplicates, so adding "Caption" when "caption" is
        /// present does nothing and IndexOf finds either spelling. Created in FormCreate and freed
        /// in FormDestroy.
        /// </summary>
        internal TStringList DefaultList;
        
        /// <summary>
        /// The component whose exclusion lists are edited. AddComponent reads it and its owner, and
        /// FormCloseQuery writes the lists into it, so it has to be assigned before either runs.
        /// </summary>
        internal TsiCustomLang FSiLang;
        
        /// <summary>
        /// Set by every edit of the three lists and cleared at the end of FormCreate.
        /// FormCloseQuery reads it to choose between discarding, writing silently or asking.
        /// </summary>
        internal bool WasChanged;
        
        /// <summary>
        /// Together with FPropertiesPanelHeight, starts from the designed panel size and is
        /// replaced by the registry value in FormCreate. The splitter handlers update it through
        /// the properties, which also write it back at once.
        /// </summary>
        internal int FLeftPanelWidth;
        
        internal int FPropertiesPanelHeight;
        
        /// <summary>
        /// VCL sets are bit masks over the enum ordinals. With mbYes at 0 and mbNo at 1, this gives
        /// 1 | 2 = 3; the three-button set adds mbCancel at ordinal 3, giving 1 | 2 | 8 = 11.
        /// </summary>
        private static readonly TMsgDlgButtons YesNoButtons = (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbYes) | (1 << (int)TMsgDlgBtn.mbNo));
        
        private static readonly TMsgDlgButtons YesNoCancelButtons = (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbYes) | (1 << (int)TMsgDlgBtn.mbNo) | (1 << (int)TMsgDlgBtn.mbCancel));
        #endregion;
        
        #region 'Methods'
        
        /// <summary>
        /// Only the root node, which has no parent, is kept from collapsing.
        /// </summary>
        public void tvComponentsCollapsing(object Sender, Borland.Vcl.TTreeNode Node, ref bool AllowCollapse)
        {
            AllowCollapse = Node.Parent != null;
        }
        
        public void btHelpClick(object Sender)
        {
            raltaLia.Units.raltaLia.DisplayHelpTopic(Handle, HelpContext);
        }
        
        /// <summary>
        /// Rebuilds the property tree for the newly selected component, preselects its first row
        /// and moves the combo box to the entry holding the same object. The search loops in
        /// AddPropertyToList rely on this refill happening every time they change
        /// tvComponents.Selected.
        /// </summary>
        public void tvComponentsChange(object Sender, Borland.Vcl.TTreeNode Node)
        {
            if (tvComponents.Selected != null)
            {
                FillProperties((tvComponents.Selected.Data as System.ComponentModel.Component), tvComponents.Selected.Text);
                if (tvProperties.Items.Count > 0)
                {
                    tvProperties.Selected = tvProperties.Items[0];
                }
                cbComponents.ItemIndex = cbComponents.Items.IndexOfObject(tvComponents.Selected.Data);
            }
        }
        
        /// <summary>
        /// The value under the older registry key is read first and then deleted there, so it is
        /// taken over only once. A value under the editor's own key, read afterwards, overrides it.
        /// OpenKey is called with false, so missing keys are not created and the designed defaults
        /// remain.
        /// </summary>
        public void FormCreate(object Sender)
        {
            Splitter1.AutoSnap = true;
            Splitter2.AutoSnap = true;
            pmDefaults.AutoHotkeys = TMenuAutoFlag.maManual;
            pcExcluded.ActivePage = TabSheet1;
            DefaultList = new TStringList();
            DefaultList.Duplicates = TDuplicates.dupIgnore;
            DefaultList.CaseSensitive = false;
            DefaultList.Sorted = true;
            FLeftPanelWidth = pnLeftPanel.Width;
            FPropertiesPanelHeight = pnPropertiesPanel.Height;
            using (TRegistry Reg = new TRegistry())
            {
                if (Reg.OpenKey("\\Software\\Borland\\TsiLang", false))
                {
                    if (Reg.ValueExists("DefaultExclProps"))
                    {
                        DefaultList.CommaText = Reg.ReadString("DefaultExclProps");
                    }
                    Reg.DeleteValue("DefaultExclProps");
                }
                if (Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeEditor", false))
                {
                    if (Reg.ValueExists("DefaultExclProps"))
                    {
                        DefaultList.CommaText = Reg.ReadString("DefaultExclProps");
                    }
                    if (Reg.ValueExists("AutoSaveDefaults"))
                    {
                        acAutoSaveDefaults.Checked = Reg.ReadBool("AutoSaveDefaults");
                    }
                    if (Reg.ValueExists("LeftPanelWidth"))
                    {
                        FLeftPanelWidth = Reg.ReadInteger("LeftPanelWidth");
                    }
                    if (Reg.ValueExists("PropertiesPanelHeight"))
                    {
                        FPropertiesPanelHeight = Reg.ReadInteger("PropertiesPanelHeight");
                    }
                }
            }
            // Loading settings must not count as an edit, so the flag is cleared last.
            WasChanged = false;
        }
        
        /// <summary>
        /// Copies the selected property row's name into the global property list, skipping names
        /// already there. Freeing the tree node then removes that row from the property tree.
        /// </summary>
        public void lbExclPropertiesDragDrop(object Sender, object Source, int X, int Y)
        {
            if (tvProperties.Selected != null && lbExclProperties.Items.IndexOf(tvProperties.Selected.Text) == -1)
            {
                lbExclProperties.Items.Add(tvProperties.Selected.Text);
                tvProperties.Selected.Free();
                WasChanged = true;
            }
        }
        
        public void lbExclPropertiesDragOver(object Sender, object Source, int X, int Y, TDragState @State, ref bool Accept)
        {
            Accept = Source == tvProperties;
        }
        
        /// <summary>
        /// Accepts only a drag from the components tree whose selected node's text is not already
        /// listed, so a drop cannot add a duplicate name.
        /// </summary>
        public void lbExclComponentsDragOver(object Sender, object Source, int X, int Y, TDragState @State, ref bool Accept)
        {
            Accept = (Source == tvComponents) && (tvComponents.Selected != null) && (lbExclComponents.Items.IndexOf(tvComponents.Selected.Text) == -1);
        }
        
        public void lbExclComponentsDragDrop(object Sender, object Source, int X, int Y)
        {
            if (tvComponents.Selected != null)
            {
                ExcludeSelectedComponent(tvComponents.Selected) ;
            }
        }
        
        /// <summary>
        /// Image indexes below 7 mean the node is not yet excluded, so double-clicking an excluded
        /// node does nothing. Re-running the change handler refills the property tree, which comes
        /// out empty because CanAddProperty rejects every property of an excluded component.
        /// </summary>
        public void tvComponentsDblClick(object Sender)
        {
            if (tvComponents.Selected != null && tvComponents.Selected.ImageIndex < 7)
            {
                ExcludeSelectedComponent(tvComponents.Selected);
                tvComponentsChange(tvComponents, tvComponents.Selected);
            }
        }
        
        /// <summary>
        /// Enabled only while the page at index 1 is active.
        /// </summary>
        public void acDefaultsUpdate(object Sender)
        {
            TAction tmpSender = Sender as TAction;
            tmpSender.Enabled = pcExcluded.ActivePage == pcExcluded.get_Pages(1) ;
        }
        
        /// <summary>
        /// The caption names the class of the selected component, for example "All TButton
        /// Components", and falls back to the empty placeholder when nothing is selected. The hint
        /// copies the caption so tool buttons show the same text.
        /// </summary>
        public void acAddAllByComponentUpdate(object Sender)
        {
            (Sender as TAction).Enabled = tvComponents.Selected != null ;
            if ((Sender as TAction).Enabled )
            {
                TAction tmpSender = Sender as TAction;
                tmpSender.Caption = Borland.Vcl.Units.SysUtils.Format("All %s Components", new object[] {Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.TObjectHelper.ClassType(tvComponents.Selected.Data as System.ComponentModel.Component))}) ;
            }
            else
            {(Sender as TAction).Caption = "All <> Components" ;}
            (Sender as TAction).Hint = (Sender as TAction).Caption ;
        }
        
        /// <summary>
        /// Compares exact class references, so components of a descendant class are not included.
        /// Needs a selected node, which the update handler ensures by disabling the action
        /// otherwise.
        /// </summary>
        public void acAddAllByComponentExecute(object Sender)
        {
            ClassReference TmpComponentType = Borland.Delphi.TObjectHelper.ClassType(tvComponents.Selected.Data as System.ComponentModel.Component);
            var stop__1 = tvComponents.Items.Count - 1;
            for (int i = 0; i <= stop__1; i ++ )
            {
                if (object.Equals(Borland.Delphi.TObjectHelper.ClassType(tvComponents.Items[i].Data as System.ComponentModel.Component), TmpComponentType))
                {
                    ExcludeSelectedComponent(tvComponents.Items[i]) ;
                }
            }
        }
        
        /// <summary>
        /// Enabled only when the selected node has children for ExcludeChildComponents to walk.
        /// </summary>
        public void acAddCompChildsUpdate(object Sender)
        {
            TAction tmpSender = Sender as TAction;
            tmpSender.Enabled = ((tvComponents.Selected != null) && tvComponents.Selected.HasChildren);
        }
        
        public void acAddCompChildsExecute(object Sender)
        {
            ExcludeChildComponents(this, tvComponents.Selected);
        }
        
        /// <summary>
        /// Enabled for any selected component, except when it is already excluded (image index 7 or
        /// above) and no property row is selected.
        /// </summary>
        public void acAddComponentUpdate(object Sender)
        {
            TAction tmpSender = Sender as TAction;
            tmpSender.Enabled = ((tvComponents.Selected != null) && !((tvComponents.Selected.ImageIndex >= 7) && (tvProperties.Selected == null)));
        }
        
        /// <summary>
        /// Adds what is selected to the list of the active page: the component on the components
        /// page, else the selected property.
        /// </summary>
        public void acAddComponentExecute(object Sender)
        {
            if (pcExcluded.ActivePage == TabSheet1)
            {
                // Reuses the double-click path, so the exclusion and the property refill happen
                // exactly as for a double-click.
                tvComponentsDblClick(tvComponents);
            }
            else
            {
                acAddProperty.Execute();
            }
        }
        
        /// <summary>
        /// A row text containing " - " is a collection item, named "index - item class" by
        /// FillPropertyTree. Its parent, the collection property, supplies the name shown in the
        /// caption instead.
        /// </summary>
        public void acAddAllWithPropertyUpdate(object Sender)
        {
            (Sender as TAction).Enabled = (tvProperties.Items.Count > 0) && (tvProperties.Selected != null) ;
            if ((Sender as TAction).Enabled )
            {
                string TS = tvProperties.Selected.Text;
                if (Borland.Delphi.Units.System.Pos(" - ", TS) > 0)
                {
                    TS = tvProperties.Selected.Parent.Text;
                }
                TAction tmpSender = Sender as TAction;
                tmpSender.Caption = Borland.Vcl.Units.SysUtils.Format("All having <%s>", new object[] {TS}) ;
            }
            else
            {(Sender as TAction).Caption = "All having <>" ;}
            (Sender as TAction).Hint = (Sender as TAction).Caption ;
        }
        
        /// <summary>
        /// Excludes every component in the tree that publishes a property of the chosen name, after
        /// mapping collection-item rows to their collection property. For a selected "Caption" row,
        /// each node whose component publishes Caption is added to lbExclComponents.
        /// </summary>
        public void acAddAllWithPropertyExecute(object Sender)
        {
            if (tvProperties.Selected != null)
            {
                string TS = tvProperties.Selected.Text;
                TS = tvProperties.Selected.Text;
                if (Borland.Delphi.Units.System.Pos(" - ", TS) > 0)
                {
                    TS = tvProperties.Selected.Parent.Text;
                }
                var stop__2 = tvComponents.Items.Count - 1;
                for (int i = 0; i <= stop__2; i ++ )
                {
                    if (CompHasProperty((tvComponents.Items[i].Data as System.ComponentModel.Component), TS))
                    {
                        ExcludeSelectedComponent(tvComponents.Items[i]) ;
                    }
                }
            }
        }
        
        /// <summary>
        /// UpdateActions runs first so each action's Enabled state and caption reflect the current
        /// selection. Item 0 keeps its own caption and becomes the bold default entry, and
        /// separators are left alone.
        /// </summary>
        public void pmComponentsTreePopup(object Sender)
        {
            UpdateActions() ;
            var stop__3 = pmComponentsTree.Items.Count - 1;
            for (int i = 0; i <= stop__3; i ++ )
            {
                if (i != 0 && pmComponentsTree.Items[i].Caption != "-")
                {
                    pmComponentsTree.Items[i].Action.Update() ;
                    // Reassigning the same action copies its current caption back onto the menu
                    // item. The "Add " prefix below is therefore applied to a fresh caption each
                    // time instead of piling up on every popup.
                    pmComponentsTree.Items[i].Action = pmComponentsTree.Items[i].Action ;
                    pmComponentsTree.Items[i].Caption = "Add " + (pmComponentsTree.Items[i].Action as TAction).Caption ;
                }
                pmComponentsTree.Items[i].Default = i == 0 ;
            }
        }
        
        /// <summary>
        /// The caption starts as the placeholder and names the selected row's type only when
        /// enabled, for example "Add all &lt;TStrings&gt; properties". The action is disabled on
        /// the components page, for rows without data and for collection-item rows.
        /// </summary>
        public void acAddPropertyAsSelectedTypeUpdate(object Sender)
        {
            (Sender as TAction).Caption = "Add all <> properties" ;
            TAction tmpSender = Sender as TAction;
            tmpSender.Enabled = (pcExcluded.ActivePage != TabSheet1) && (tvProperties.Selected != null) && (tvProperties.Selected.Data != null) && ((tvProperties.Selected.Data as TPropertyData).PropertyDescription != TPropertyDescription.pdCollectionItem);
            (Sender as TAction).Hint = (Sender as TAction).Caption ;
            if ((Sender as TAction).Enabled )
            {
                tmpSender.Caption = Borland.Vcl.Units.SysUtils.Format("Add all <%s> properties", new object[] {(tvProperties.Selected.Data as TPropertyData).TypeName}) ;
                (Sender as TAction).Hint = (Sender as TAction).Caption ;
            }
        }
        
        public void pmDropDownComponentsPopup(object Sender)
        {
            UpdateActions() ;
        }
        
        /// <summary>
        /// Passes the property row text and the selected component's name to CanAddProperty. The
        /// action is therefore off for "Name" and for anything already in one of the three lists.
        /// </summary>
        public void acAddPropertyUpdate(object Sender)
        {
            TAction tmpSender = Sender as TAction;
            tmpSender.Enabled = ((tvProperties.Selected != null) && (pcExcluded.ActivePage != TabSheet1) && CanAddProperty(tvProperties.Selected.Text, tvComponents.Selected.Text));
        }
        
        /// <summary>
        /// On the property-names page, a name found in RedArray (compared case-insensitively) first
        /// needs a Yes to a warning quoting the RedArrayNames entry at the same index. Every other
        /// case adds directly.
        /// </summary>
        public void acAddPropertyExecute(object Sender)
        {
            if (CanAddProperty(tvProperties.Selected.Text, tvComponents.Selected.Text))
            {
                int tmpPropArrPos = Borland.Vcl.Units.StrUtils.AnsiIndexText(tvProperties.Selected.Text, ExcludedEditor.Units.ExcludedEditor.RedArray);
                if (pcExcluded.ActivePage == TabSheet2 && tmpPropArrPos > -1)
                {
                    string tmpParam__0 = ExcludedEditor.Units.ExcludedEditor.RedArrayNames[tmpPropArrPos];
                    if (Borland.Vcl.Units.Dialogs.MessageDlg(Borland.Vcl.Units.SysUtils.Format("Adding this property will clear \"%s\" property! Continue?", new object[] {tmpParam__0}), TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
                    {
                        AddPropertyToList(TAddbyProperty.apSelected, null, "") ;
                    }
                }
                else
                {
                    AddPropertyToList(TAddbyProperty.apSelected, null, "") ;
                }
            }
        }
        
        public void tvPropertiesDblClick(object Sender)
        {
            acAddProperty.Execute() ;
        }
        
        /// <summary>
        /// Row height is the font's text height plus 4, leaving the 2-pixel top offset used by
        /// TextOut in the draw handler and 2 pixels below.
        /// </summary>
        public void lbExclPropertiesMeasureItem(TWinControl Control, int Index, ref int Height)
        {
            Height = ((Control as TListBox).Canvas.TextHeight("H") + 4) ;
        }
        
        /// <summary>
        /// Each row is painted by hand: the background is filled first, then names found in
        /// RedArray are drawn bold. They are also drawn red unless the row is selected, where the
        /// listbox's highlight font colour is kept.
        /// </summary>
        public void lbExclPropertiesDrawItem(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State)
        {
            (Control as TListBox).Canvas.FillRect(Rect) ;
            if (Borland.Vcl.Units.StrUtils.AnsiIndexText((Control as TListBox).Items[Index], ExcludedEditor.Units.ExcludedEditor.RedArray) > -1)
            {
                (Control as TListBox).Canvas.Font.Style = (TFontStyles)(1 << (int)TFontStyle.fsBold);
                if (((int)State & Borland.Vcl.Units.Windows.ODS_SELECTED) == 0)
                {
                    (Control as TListBox).Canvas.Font.Color = TColor.clRed ;
                }
            }
            else
            {
                (Control as TListBox).Canvas.Font.Style = default(TFontStyles);
            }
            (Control as TListBox).Canvas.TextOut(Rect.Left + 2, Rect.Top + 2, (Control as TListBox).Items[Index]) ;
        }
        
        /// <summary>
        /// The single-property entry is shown only when the menu pops up over the property tree
        /// itself.
        /// </summary>
        public void pmDropDownPropertiesPopup(object Sender)
        {
            acAddProperty1.Visible = pmDropDownProperties.PopupComponent == tvProperties;
        }
        
        /// <summary>
        /// The typed text is upper-cased here and each candidate type name is upper-cased in
        /// AddPropertyToList, so the match is a case-insensitive substring test. For example, "str"
        /// finds rows typed "String" and "TStrings". An empty or cancelled entry stops before the
        /// confirmation.
        /// </summary>
        public void acAddPropertyByTypeExecute(object Sender)
        {
            string TS = "";
            TS = Borland.Vcl.Units.Dialogs.InputBox("Exclude properties by type name", "Type the full or partial property type name to exclude:", TS);
            if (!string.IsNullOrEmpty(TS) && Borland.Vcl.Units.Dialogs.MessageDlg("This will iterate through all components and add properties that apply to specified criterion and might take some time! Continue?", TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
            {
                // LockWindowUpdate suspends drawing of the form while the scan reselects every
                // component. The finally block unlocks it even if the scan throws.
                Borland.Vcl.Units.Windows.LockWindowUpdate(Handle);
                try
                {
                    AddPropertyToList(TAddbyProperty.apByTypeName, null, Borland.Vcl.Units.SysUtils.AnsiUpperCase(TS)) ;
                }
                finally
                {
                    Borland.Vcl.Units.Windows.LockWindowUpdate(0);
                }
            }
        }
        
        /// <summary>
        /// Uses the selected row's TPropertyData, whose TypeName AddPropertyToList compares for
        /// exact equality with every row's TypeName.
        /// </summary>
        public void acAddPropertyAsSelectedTypeExecute(object Sender)
        {
            if (Borland.Vcl.Units.Dialogs.MessageDlg("This will iterate through all components and add properties with type equal as selected and might take some time! Continue?", TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
            {
                Borland.Vcl.Units.Windows.LockWindowUpdate(Handle);
                try
                {
                    AddPropertyToList(TAddbyProperty.apByType, tvProperties.Selected.Data as TPropertyData, "") ;
                }
                finally
                {
                    Borland.Vcl.Units.Windows.LockWindowUpdate(0);
                }
            }
        }
        
        /// <summary>
        /// Works like the type-name search but matches the property row text. For example, "col"
        /// finds both "Color" and "ParentColor".
        /// </summary>
        public void acAddPropertyByNameExecute(object Sender)
        {
            string TS = "";
            TS = Borland.Vcl.Units.Dialogs.InputBox("Exclude properties by name", "Type the full or partial property name to exclude:", TS);
            if (!string.IsNullOrEmpty(TS) && Borland.Vcl.Units.Dialogs.MessageDlg("This will iterate through all components and add properties that apply to specified criterion and might take some time! Continue?", TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
            {
                Borland.Vcl.Units.Windows.LockWindowUpdate(Handle);
                try
                {
                    AddPropertyToList(TAddbyProperty.apByName, null, Borland.Vcl.Units.SysUtils.AnsiUpperCase(TS)) ;
                }
                finally
                {
                    Borland.Vcl.Units.Windows.LockWindowUpdate(0);
                }
            }
        }
        
        public void acAddPropertyByTypeUpdate(object Sender)
        {
            (Sender as TAction).Enabled = pcExcluded.ActivePage != TabSheet1 ;
        }
        
        public void acDeleteFromListUpdate(object Sender)
        {
            (Sender as TAction).Enabled = GetActiveList().SelCount > 0 ;
        }
        
        public void acDeleteFromListExecute(object Sender)
        {
            if (Borland.Vcl.Units.Dialogs.MessageDlg("Delete selected item(s) from list?", TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
            {
                DeleteSelectedFromList() ;
            }
        }
        
        public void lbExclComponentsDblClick(object Sender)
        {
            acDeleteFromList.Execute() ;
        }
        
        /// <summary>
        /// Clears the list by selecting every row and reusing DeleteSelectedFromList, so component
        /// icons are restored and the property tree is refilled exactly as for a partial delete.
        /// </summary>
        public void acClearListExecute(object Sender)
        {
            if (Borland.Vcl.Units.Dialogs.MessageDlg("Delete all items from list?", TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
            {
                var stop__4 = GetActiveList().Items.Count - 1;
                for (int i = 0; i <= stop__4; i ++ )
                {
                    GetActiveList().set_Selected(i, true) ;
                }
                DeleteSelectedFromList() ;
            }
        }
        
        public void acClearListUpdate(object Sender)
        {
            (Sender as TAction).Enabled = GetActiveList().Items.Count > 0 ;
        }
        
        public void acClearAllUpdate(object Sender)
        {
            TAction tmpSender = Sender as TAction;
            tmpSender.Enabled = (lbExclComponents.Items.Count > 0 || lbExclProperties.Items.Count > 0 || lbExclCompProps.Items.Count > 0);
        }
        
        /// <summary>
        /// GetActiveList and DeleteSelectedFromList act on the active page, so the loop switches
        /// through the pages one by one. Afterwards it restores the page the user was on.
        /// </summary>
        public void acClearAllExecute(object Sender)
        {
            if (Borland.Vcl.Units.Dialogs.MessageDlg("Delete all items from all lists?", TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
            {
                TTabSheet TmpTabSheet = pcExcluded.ActivePage;
                var stop__5 = pcExcluded.PageCount - 1;
                for (int j = 0; j <= stop__5; j ++ )
                {
                    pcExcluded.ActivePage = pcExcluded.get_Pages(j);
                    var stop__6 = GetActiveList().Items.Count - 1;
                    for (int i = 0; i <= stop__6; i ++ )
                    {
                        GetActiveList().set_Selected(i, true) ;
                    }
                    DeleteSelectedFromList() ;
                }
                pcExcluded.ActivePage = TmpTabSheet ;
            }
        }
        
        public void acSortListUpdate(object Sender)
        {
            (Sender as TAction).Checked = GetActiveList().Sorted ;
        }
        
        /// <summary>
        /// Toggles sorting of the active list and counts it as an edit, since the list order is
        /// what gets written back.
        /// </summary>
        public void acSortListExecute(object Sender)
        {
            GetActiveList().Sorted = !GetActiveList().Sorted ;
            WasChanged = true;
        }
        
        public void acClearDefaultsUpdate(object Sender)
        {
            (Sender as TAction).Enabled = DefaultList.Count > 0 ;
        }
        
        public void FormDestroy(object Sender)
        {
            DefaultList.Free() ;
        }
        
        public void acAddToDefaultsUpdate(object Sender)
        {
            (Sender as TAction).Enabled = GetActiveList().SelCount > 0 ;
        }
        
        /// <summary>
        /// The action toggles its own check mark, and the flag is stored at once. Turning it on
        /// also saves the current default list immediately.
        /// </summary>
        public void acAutoSaveDefaultsExecute(object Sender)
        {
            acAutoSaveDefaults.Checked = !acAutoSaveDefaults.Checked;
            using (TRegistry Reg = new TRegistry())
            {
                if (Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeEditor", true))
                {
                    Reg.WriteBool("AutoSaveDefaults", acAutoSaveDefaults.Checked) ;
                }
            }
            if (acAutoSaveDefaults.Checked)
            {
                SaveDefaults() ;
            }
        }
        
        /// <summary>
        /// Adds the selected rows of the property-name list to the default list. Because of
        /// dupIgnore, names already present are skipped without notice.
        /// </summary>
        public void acAddToDefaultsExecute(object Sender)
        {
            var stop__7 = lbExclProperties.Items.Count - 1;
            for (int i = 0; i <= stop__7; i ++ )
            {
                if (lbExclProperties.get_Selected(i))
                {
                    DefaultList.Add(lbExclProperties.Items[i]) ;
                }
            }
            if (acAutoSaveDefaults.Checked)
            {
                SaveDefaults() ;
            }
        }
        
        /// <summary>
        /// The first two entries of each submenu are fixed and kept. Everything from index 2 onward
        /// is rebuilt from DefaultList on every popup, as one insert item and one delete item per
        /// name, both owned by the form.
        /// </summary>
        public void pmDefaultsPopup(object Sender)
        {
            while (InsertfromDefaultList1.Count > 2)
            {
                InsertfromDefaultList1.Delete(2) ;
            }
            while (DeletefromDefaultList1.Count > 2)
            {
                DeletefromDefaultList1.Delete(2) ;
            }
            var stop__8 = DefaultList.Count - 1;
            for (int i = 0; i <= stop__8; i ++ )
            {
                TMenuItem tmpMIIns = new Borland.Vcl.TMenuItem(this);
                TMenuItem tmpMIDel = new Borland.Vcl.TMenuItem(this);
                tmpMIIns.Caption = DefaultList[i];
                tmpMIDel.Caption = DefaultList[i];
                tmpMIIns.OnClick = miInsertDefaultClick;
                tmpMIDel.OnClick = miDeleteDefaultClick;
                InsertfromDefaultList1.Add(tmpMIIns) ;
                DeletefromDefaultList1.Add(tmpMIDel) ;
            }
        }
        
        /// <summary>
        /// Adds the clicked name to the active list unless it is already there. WasChanged is set
        /// in either case.
        /// </summary>
        public void miInsertDefaultClick(object Sender)
        {
            if (GetActiveList().Items.IndexOf((Sender as TMenuItem).Caption) == -1)
            {
                GetActiveList().Items.Add((Sender as TMenuItem).Caption) ;
            }
            WasChanged = true;
        }
        
        /// <summary>
        /// Looks the caption up case-insensitively in the default list and removes it if found. The
        /// registry is updated only when auto-save is on.
        /// </summary>
        public void miDeleteDefaultClick(object Sender)
        {
            int TmpIndexOf = DefaultList.IndexOf((Sender as TMenuItem).Caption);
            if (TmpIndexOf > -1)
            {
                DefaultList.Delete(TmpIndexOf) ;
            }
            if (acAutoSaveDefaults.Checked)
            {
                SaveDefaults() ;
            }
        }
        
        public void acSaveDefaultsExecute(object Sender)
        {
            SaveDefaults() ;
        }
        
        /// <summary>
        /// Clicks every generated insert item from index 2 onward, so it inserts the names as of
        /// the last rebuild done by pmDefaultsPopup.
        /// </summary>
        public void acInsertAllDefaultsExecute(object Sender)
        {
            var stop__9 = InsertfromDefaultList1.Count - 1;
            for (int i = 2; i <= stop__9; i ++ )
            {
                InsertfromDefaultList1.get_Items(i).Click() ;
            }
        }
        
        /// <summary>
        /// Empties only the default list; the three exclusion lists are left as they are.
        /// </summary>
        public void acClearDefaultsExecute(object Sender)
        {
            if (Borland.Vcl.Units.Dialogs.MessageDlg("This will clear default list of properties! Continue?", TMsgDlgType.mtWarning, YesNoButtons, 0) == TModalResult.mrYes)
            {
                DefaultList.Clear() ;
                if (acAutoSaveDefaults.Checked)
                {
                    SaveDefaults() ;
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the Default1 submenu as a copy of pmDefaults. Old copies are freed first, then
        /// pmDefaultsPopup refreshes the source items, and CopyMenuItems duplicates each one
        /// together with its children, click handler and action.
        /// </summary>
        public void pmListsPopup(object Sender)
        {
            Default1.Enabled = acDefaults.Enabled ;
            while (Default1.Count > 0)
            {
                Default1.get_Items(0).Free() ;
            }
            pmDefaultsPopup(pmDefaults) ;
            var stop__10 = pmDefaults.Items.Count - 1;
            for (int i = 0; i <= stop__10; i ++ )
            {
                CopyMenuItems(this, Default1, pmDefaults.Items[i]);
            }
        }
        
        /// <summary>
        /// There are four cases. Unchanged with OK becomes Cancel, so the caller sees no edit.
        /// Changed with OK writes the lists into FSiLang. Changed with any other result asks the
        /// user. Unchanged without OK closes as it is.
        /// </summary>
        public void FormCloseQuery(object Sender, ref bool CanClose)
        {
            if (!WasChanged && ModalResult == TModalResult.mrOk)
            {
                ModalResult = TModalResult.mrCancel ;
            }
            else if (WasChanged)
            {
                if (ModalResult != TModalResult.mrOk)
                {
                // Yes writes the lists and turns the result into OK, No closes without writing
                // anything, and Cancel (or closing the dialog) keeps the form open.
                switch (Borland.Vcl.Units.Dialogs.MessageDlg("Properties data was changed! Save changes?", TMsgDlgType.mtWarning, YesNoCancelButtons, 0))
                {
                case TModalResult.mrNo:
                    {
                        break;
                    }
                
                case TModalResult.mrYes:
                    {
                        FSiLang.DoNotTranslate = lbExclComponents.Items;
                        FSiLang.ExcludedProperties = lbExclProperties.Items;
                        FSiLang.SmartExcludeProps = lbExclCompProps.Items;
                        ModalResult = TModalResult.mrOk;
                        break;
                    }
                
                default:
                    {
                        CanClose = false;
                        break;
                    }
                }
                }
                else
                {
                    FSiLang.DoNotTranslate = lbExclComponents.Items;
                    FSiLang.ExcludedProperties = lbExclProperties.Items;
                    FSiLang.SmartExcludeProps = lbExclCompProps.Items;
                }
            }
        }
        
        /// <summary>
        /// Goes through the property setter, so each splitter move is written to the registry
        /// immediately.
        /// </summary>
        public void Splitter2Moved(object Sender)
        {
            PropertiesPanelHeight = pnPropertiesPanel.Height ;
        }
        
        public void Splitter1Moved(object Sender)
        {
            LeftPanelWidth = pnLeftPanel.Width ;
        }
        
        /// <summary>
        /// Shrinks the combo panel to the combo's height and selects the root node, which fills the
        /// property tree. The tree must already hold at least one node here.
        /// </summary>
        public void FormShow(object Sender)
        {
            pnComponents.Height = cbComponents.Height ;
            tvComponents.Selected = tvComponents.Items[0] ;
            tvComponents.SetFocus() ;
        }
        
        /// <summary>
        /// Finds the node whose Data is the same object as the chosen combo entry. The resulting
        /// selection change refills the properties and points the combo back at the same entry.
        /// </summary>
        public void cbComponentsChange(object Sender)
        {
            var stop__11 = tvComponents.Items.Count - 1;
            for (int i = 0; i <= stop__11; i ++ )
            {
                if (tvComponents.Items[i].Data == cbComponents.Items.get_Objects(cbComponents.ItemIndex))
                {
                    tvComponents.Selected = tvComponents.Items[i];
                    tvComponents.SetFocus();
                    break;
                }
            }
        }
        
        public void pcExcludedChange(object Sender)
        {
            // Builds the label from the active tab's caption with a leading space; a tab captioned
            // "Properties" gives " Properties to Exclude:".
            Label2.Caption = Borland.Vcl.Units.SysUtils.Format(" %s to Exclude:", new object[] {pcExcluded.ActivePage.Caption}) ;
        }
        
        public void cbComponentsMeasureItem(TWinControl Control, int Index, ref int Height)
        {
        }
        
        public void cbComponentsDrawItem(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State)
        {
        }
        
        /// <summary>
        /// Keeps the combo box filling the panel whenever the panel is resized.
        /// </summary>
        public void pnComponentsResize(object Sender)
        {
            cbComponents.Width = pnComponents.Width ;
            cbComponents.Height = pnComponents.Height ;
        }
        
        /// <summary>
        /// Recursively fills the components tree and the combo box, skipping FSiLang and any
        /// TsiLangDispatcher together with their children. FSiLang's owner and components sharing
        /// that owner get a node under ANode. Any other component gets no node of its own, and its
        /// children are attached to the root.
        /// </summary>
        internal void AddComponent([In]Borland.Vcl.TTreeNode ANode, [In]System.ComponentModel.Component AComponent)
        {
            // The value 1 tests bit 0 of ControlStyle, the first member of the style set.
            const int AcceptsControlsStyle = 1;
            if (AComponent != FSiLang && !(AComponent is raltaLia.TsiLangDispatcher))
            {
                string TmpComponentName;
                // The owner is listed by its class name, and every other component by its Name.
                if (AComponent == Borland.Vcl.TComponentHelper.get_Owner(FSiLang))
                {
                    TmpComponentName = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.TObjectHelper.ClassType(AComponent));
                }
                else
                {
                    TmpComponentName = Borland.Vcl.TComponentHelper.get_Name(AComponent);
                }
                Borland.Vcl.TTreeNode TmpNode;
                if ((Borland.Vcl.TComponentHelper.get_Owner(AComponent) == Borland.Vcl.TComponentHelper.get_Owner(FSiLang)) || (AComponent == Borland.Vcl.TComponentHelper.get_Owner(FSiLang)))
                {
                    // If Component is Owner of FSiLang don't prepend CompName to ClassName
                    if (AComponent == Borland.Vcl.TComponentHelper.get_Owner(FSiLang))
                    {
                        cbComponents.Items.AddObject(TmpComponentName, AComponent);
                    }
                    else
                    {
                        cbComponents.Items.AddObject(Borland.Vcl.Units.SysUtils.Format("%s: %s", new object[] {TmpComponentName, Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.TObjectHelper.ClassType(AComponent))}), AComponent);
                    }
                    TmpNode = ExcludedEditor.Units.ExcludedEditor.frmExcludeFromTranslation.tvComponents.Items.AddChildObject(ANode, TmpComponentName, AComponent);
                    // We have to examine classes from top to bottom
                    if (AComponent == Borland.Vcl.TComponentHelper.get_Owner(FSiLang))
                    {
                        TmpNode.ImageIndex = 0;
                    }
                    else if (AComponent is Borland.Vcl.TControl && (((int)(AComponent as Borland.Vcl.TControl).ControlStyle & AcceptsControlsStyle) != 0))
                    {
                        TmpNode.ImageIndex = 4;
                    }
                    else if (AComponent is Borland.Vcl.TWinControl)
                    {
                        TmpNode.ImageIndex = 3;
                    }
                    else if (AComponent is Borland.Vcl.TControl)
                    {
                        TmpNode.ImageIndex = 2;
                    }
                    else
                    {
                        TmpNode.ImageIndex = 1;
                    }
                    TmpNode.StateIndex = -1;
                    TmpNode.SelectedIndex = TmpNode.ImageIndex;
                }
                else
                {
                    TmpNode = tvComponents.Items[0];
                }
                // From the owner, non-controls are always visited, but controls only when their
                // Parent is the owner. Nested controls are reached later through their parent's
                // Controls list, so no control is added twice.
                if (AComponent == Borland.Vcl.TComponentHelper.get_Owner(FSiLang))
                {
                    var stop__12 = Borland.Vcl.TComponentHelper.get_ComponentCount(AComponent) - 1;
                    for (int i = 0; i <= stop__12; i ++ )
                    {
                        if (!(Borland.Vcl.TComponentHelper.get_Components(AComponent, i) is Borland.Vcl.TControl))
                        {
                            AddComponent(TmpNode, Borland.Vcl.TComponentHelper.get_Components(AComponent, i));
                        }
                        else if ((((Borland.Vcl.TComponentHelper.get_Components(AComponent, i) as Borland.Vcl.TControl).Parent == AComponent)))
                        {
                            AddComponent(TmpNode, Borland.Vcl.TComponentHelper.get_Components(AComponent, i));
                        }
                    }
                }
                else if ((AComponent is Borland.Vcl.TControl) && (AComponent is Borland.Vcl.TWinControl))
                {
                    var stop__13 = (AComponent as Borland.Vcl.TWinControl).ControlCount - 1;
                    for (int i = 0; i <= stop__13; i ++ )
                    {
                        AddComponent(TmpNode, (AComponent as Borland.Vcl.TWinControl).get_Controls(i));
                    }
                }
            }
        }
        
        /// <summary>
        /// Marks the tree node of each name already in lbExclComponents. The &lt; 7 guard keeps a
        /// node from being shifted twice if this runs again.
        /// </summary>
        internal void SyncExcluded()
        {
            var stop__14 = lbExclComponents.Items.Count - 1;
            for (int i = 0; i <= stop__14; i ++ )
            {
                Borland.Vcl.TTreeNode TmpNodeToSync = FindComponentNode(lbExclComponents.Items[i]);
                if (TmpNodeToSync != null && TmpNodeToSync.ImageIndex < 7)
                {
                    TmpNodeToSync.ImageIndex = TmpNodeToSync.ImageIndex + 7;
                    TmpNodeToSync.SelectedIndex = TmpNodeToSync.ImageIndex;
                }
            }
        }
        
        /// <summary>
        /// True only when the property is not "Name", the component is not excluded as a whole, the
        /// name is not in the global list, and "Component.Property" is not in the per-component
        /// list. For example, once "Button1" is excluded, every call for Button1 returns false.
        /// </summary>
        internal bool CanAddProperty([In]string PropertyName, [In]string ComponentName)
        {
            bool result = ((PropertyName != "Name") && (lbExclComponents.Items.IndexOf(ComponentName) == -1) && (lbExclProperties.Items.IndexOf(PropertyName) == -1) && (lbExclCompProps.Items.IndexOf(ComponentName + "." + PropertyName) == -1));
            return result;
        }
        
        /// <summary>
        /// Walks the tree depth-first from the first node with GetNext, comparing texts
        /// case-insensitively. Returns the first match, or null when the walk runs off the end, so
        /// with duplicate names the earlier node wins.
        /// </summary>
        internal Borland.Vcl.TTreeNode FindComponentNode([In]string S)
        {
            Borland.Vcl.TTreeNode result = tvComponents.Items[0];
            while (Borland.Vcl.Units.SysUtils.AnsiCompareText(result.Text, S) != 0) 
            {
                result = result.GetNext();
                if (result == null)
                {
                    break;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Frees the TPropertyData of every current row, because clearing tree nodes does not free
        /// their Data. It then rebuilds rows for AComponent, with AName as the name CanAddProperty
        /// checks against.
        /// </summary>
        internal void FillProperties([In]System.ComponentModel.Component AComponent, [In]string AName)
        {
            NamedItem NamedItemVar = new NamedItem();
            NamedItemVar.AName = AName;
            var stop__15 = tvProperties.Items.Count - 1;
            for (int i = 0; i <= stop__15; i ++ )
            {
                if (tvProperties.Items[i].Data != null)
                {
                    Borland.Delphi.TObjectHelper.Free(tvProperties.Items[i].Data);
                }
            }
            tvProperties.Items.Clear();
            FillPropertyTree(ref NamedItemVar, this, AComponent, null);
        }
        
        /// <summary>
        /// Adds the node text to lbExclComponents only once and moves its icon into the excluded
        /// range only once. Calling it again for the same node changes nothing but WasChanged,
        /// which the class-wide and property-wide loops depend on.
        /// </summary>
        internal void ExcludeSelectedComponent([In]Borland.Vcl.TTreeNode Node)
        {
            if (lbExclComponents.Items.IndexOf(Node.Text) == -1)
            {
                lbExclComponents.Items.Add(Node.Text);
            }
            if (Node.ImageIndex < 7)
            {
                Node.ImageIndex = Node.ImageIndex + 7 ;
                Node.SelectedIndex = Node.ImageIndex ;
            }
            WasChanged = true;
        }
        
        internal bool CompHasProperty([In]System.ComponentModel.Component AComponent, [In]string PropertyName)
        {
            bool result = Borland.Vcl.Units.TypInfo.IsPublishedProp(AComponent, PropertyName);
            return result;
        }
        
        /// <summary>
        /// Appends entries to the list of the active property page and does nothing on the
        /// components page. apSelected adds one entry and refills the tree so that property drops
        /// out of it. The three search modes walk every component node, reselecting each so
        /// tvComponentsChange refills tvProperties. They collect matching rows with duplicates
        /// skipped, then restore the original selection. Every mode returns early, leaving
        /// WasChanged untouched, when no property row is selected.
        /// </summary>
        internal void AddPropertyToList([In]TAddbyProperty AddType, [In]TPropertyData PropData, [In]string TypeOrPropName)
        {
            TListBox TmpList = null;
            if (pcExcluded.ActivePage != TabSheet1)
            {
                if (pcExcluded.ActivePage == TabSheet2)
                {
                    TmpList = lbExclProperties;
                }
                else if (pcExcluded.ActivePage == TabSheet3)
                {
                    TmpList = lbExclCompProps;
                }
                string TmpS;
                Borland.Vcl.TTreeNode TmpSelNode;
                Borland.Vcl.TTreeNode TmpComponentNode;
                switch (AddType)
                {
                case TAddbyProperty.apSelected:
                    if (tvProperties.Selected == null)
                    {
                        return;
                    }
                    TmpS = "";
                    if (pcExcluded.ActivePage == TabSheet2)
                    {
                        TmpS = tvProperties.Selected.Text;
                    }
                    else if (pcExcluded.ActivePage == TabSheet3)
                    {
                        // On the per-component page, entries take the "Component.Property" form,
                        // for example "Button1.Caption".
                        TmpS = tvComponents.Selected.Text + "." + tvProperties.Selected.Text;
                    }
                    TmpList.Items.Add(TmpS);
                    FillProperties(tvComponents.Selected.Data as System.ComponentModel.Component, tvComponents.Selected.Text);
                    break;
                
                case TAddbyProperty.apByType:
                    TmpSelNode = tvProperties.Selected;
                    if (TmpSelNode == null)
                    {
                        return;
                    }
                    TmpComponentNode = tvComponents.Selected;
                    TmpS = "";
                    var stop__16 = tvComponents.Items.Count - 1;
                    for (int i = 0; i <= stop__16; i ++ )
                    {
                        tvComponents.Selected = tvComponents.Items[i];
                        var stop__17 = tvProperties.Items.Count - 1;
                        for (int j = 0; j <= stop__17; j ++ )
                        {
                            // Every row of the refilled tree is tested, including nested rows and
                            // collection-item rows, since all of them carry a TPropertyData.
                            if (PropData.TypeName == (tvProperties.Items[j].Data as TPropertyData).TypeName)
                            {
                                if (pcExcluded.ActivePage == TabSheet2)
                                {
                                    TmpS = tvProperties.Items[j].Text;
                                }
                                else if (pcExcluded.ActivePage == TabSheet3)
                                {
                                    TmpS = tvComponents.Selected.Text + "." + tvProperties.Items[j].Text;
                                }
                                if (TmpList.Items.IndexOf(TmpS) == -1)
                                {
                                    TmpList.Items.Add(TmpS) ;
                                }
                            }
                        }
                    }
                    // Restoring the selection also refills the property tree for the component the
                    // user had chosen.
                    tvComponents.Selected = TmpComponentNode ;
                    break;
                
                case TAddbyProperty.apByTypeName:
                    TmpSelNode = tvProperties.Selected;
                    if (TmpSelNode == null)
                    {
                        return;
                    }
                    TmpComponentNode = tvComponents.Selected;
                    TmpS = "";
                    var stop__18 = tvComponents.Items.Count - 1;
                    for (int i = 0; i <= stop__18; i ++ )
                    {
                        tvComponents.Selected = tvComponents.Items[i];
                        var stop__19 = tvProperties.Items.Count - 1;
                        for (int j = 0; j <= stop__19; j ++ )
                        {
                            // Pos is 1-based and returns 0 when the text is absent, so > 0 means
                            // the upper-cased input occurs somewhere in the upper-cased type name.
                            if (Borland.Delphi.Units.System.Pos(TypeOrPropName, Borland.Vcl.Units.SysUtils.AnsiUpperCase((tvProperties.Items[j].Data as TPropertyData).TypeName)) > 0)
                            {
                                if (pcExcluded.ActivePage == TabSheet2)
                                {
                                    TmpS = tvProperties.Items[j].Text;
                                }
                                else if (pcExcluded.ActivePage == TabSheet3)
                                {
                                    TmpS = tvComponents.Selected.Text + "." + tvProperties.Items[j].Text;
                                }
                                if (TmpList.Items.IndexOf(TmpS) == -1)
                                {
                                    TmpList.Items.Add(TmpS) ;
                                }
                            }
                        }
                    }
                    tvComponents.Selected = TmpComponentNode ;
                    break;
                
                case TAddbyProperty.apByName:
                    TmpSelNode = tvProperties.Selected;
                    if (TmpSelNode == null)
                    {
                        return;
                    }
                    TmpComponentNode = tvComponents.Selected;
                    TmpS = "";
                    var stop__20 = tvComponents.Items.Count - 1;
                    for (int i = 0; i <= stop__20; i ++ )
                    {
                        tvComponents.Selected = tvComponents.Items[i];
                        var stop__21 = tvProperties.Items.Count - 1;
                        for (int j = 0; j <= stop__21; j ++ )
                        {
                            // This is the same substring test as the type-name search, applied to
                            // the upper-cased row text.
                            if (Borland.Delphi.Units.System.Pos(TypeOrPropName, Borland.Vcl.Units.SysUtils.AnsiUpperCase(tvProperties.Items[j].Text)) > 0)
                            {
                                if (pcExcluded.ActivePage == TabSheet2)
                                {
                                    TmpS = tvProperties.Items[j].Text;
                                }
                                else if (pcExcluded.ActivePage == TabSheet3)
                                {
                                    TmpS = tvComponents.Selected.Text + "." + tvProperties.Items[j].Text;
                                }
                                if (TmpList.Items.IndexOf(TmpS) == -1)
                                {
                                    TmpList.Items.Add(TmpS) ;
                                }
                            }
                        }
                    }
                    tvComponents.Selected = TmpComponentNode ;
                    break;
                }
                WasChanged = true;
            }
        }
        
        /// <summary>
        /// Any page other than the first two maps to lbExclCompProps.
        /// </summary>
        internal TListBox GetActiveList()
        {
            TListBox result;
            if (pcExcluded.ActivePage == TabSheet1)
            {
                result = lbExclComponents;
            }
            else if (pcExcluded.ActivePage == TabSheet2)
            {
                result = lbExclProperties;
            }
            else
            {
                result = lbExclCompProps;
            }
            return result;
        }
        
        /// <summary>
        /// Deletes from the last index down, so removing a row does not shift rows still to be
        /// checked. On a property page the tree is then refilled, so removed names reappear as
        /// rows. On the components page the icons of the selected names are shifted back below 7
        /// first, while the names are still in the list to be looked up.
        /// </summary>
        internal void DeleteSelectedFromList()
        {
            int i;
            if (pcExcluded.ActivePage != TabSheet1)
            {
                var stop__22 = GetActiveList().Items.Count - 1;
                for (i = stop__22; i >= 0; i -= 1)
                {
                    if (GetActiveList().get_Selected(i))
                    {
                        GetActiveList().Items.Delete(i) ;
                    }
                }
                if (tvComponents.Selected != null)
                {
                    FillProperties(tvComponents.Selected.Data as System.ComponentModel.Component, tvComponents.Selected.Text);
                }
            }
            else
            {
                var stop__23 = lbExclComponents.Items.Count - 1;
                for (i = 0; i <= stop__23; i ++ )
                {
                    if (lbExclComponents.get_Selected(i))
                    {
                        Borland.Vcl.TTreeNode Node = FindComponentNode(lbExclComponents.Items[i]);
                        if (Node != null && Node.ImageIndex >= 7)
                        {
                            Node.ImageIndex = Node.ImageIndex - 7 ;
                            Node.SelectedIndex = Node.ImageIndex ;
                        }
                    }
                }
                var stop__24 = GetActiveList().Items.Count - 1;
                for (i = stop__24; i >= 0; i -= 1)
                {
                    if (GetActiveList().get_Selected(i))
                    {
                        GetActiveList().Items.Delete(i) ;
                    }
                }
            }
            WasChanged = true;
        }
        
        /// <summary>
        /// Stores the default list as comma text, the format FormCreate reads back. OpenKey with
        /// true creates the key when it is missing.
        /// </summary>
        internal void SaveDefaults()
        {
            using (TRegistry Reg = new TRegistry())
            {
                if (Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeEditor", true))
                {
                    Reg.WriteString("DefaultExclProps", DefaultList.CommaText) ;
                }
            }
        }
        
        /// <summary>
        /// Updates the field and writes it to the registry at once; nothing here resizes the panel.
        /// </summary>
        internal void SetLeftPanelWidth([In]int Value)
        {
            FLeftPanelWidth = Value;
            using (TRegistry Reg = new TRegistry())
            {
                if (Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeEditor", true))
                {
                    Reg.WriteInteger("LeftPanelWidth", FLeftPanelWidth) ;
                }
            }
        }
        
        /// <summary>
        /// Like SetLeftPanelWidth, this stores the value and writes it under its own registry value
        /// name.
        /// </summary>
        internal void SetPropertiesPanelHeight([In]int Value)
        {
            FPropertiesPanelHeight = Value;
            using (TRegistry Reg = new TRegistry())
            {
                if (Reg.OpenKey("\\Software\\LanveVel\\TsiLang\\ExcludeEditor", true))
                {
                    Reg.WriteInteger("PropertiesPanelHeight", FPropertiesPanelHeight) ;
                }
            }
        }
        #endregion;
        
        #region 'Properties'
        [Browsable(false)]
        public int LeftPanelWidth
        {
            get { int result = FLeftPanelWidth; return result; }
            
            [param: In]set { SetLeftPanelWidth(value); }
        }
        
        [Browsable(false)]
        public int PropertiesPanelHeight
        {
            get { int result = FPropertiesPanelHeight; return result; }
            
            [param: In]set { SetPropertiesPanelHeight(value); }
        }
        #endregion;
        
        #region 'Constructors'
        static TfrmExcludeFromTranslation()
        {
            // Forces inclusion of referenced units.
            RuntimeHelpers.RunClassConstructor(typeof(ExcludedEditor.Units.ExcludedEditor).TypeHandle);
        }
        
        public TfrmExcludeFromTranslation(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }
        
        [TIdentifier("CreateNew")]
        public TfrmExcludeFromTranslation(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)]int Dummy, [In][DefaultParameterValue(default(Borland.Vcl.FormCreateOptions))]Borland.Vcl.FormCreateOptions ACreateParams) : base(AOwner, Dummy, ACreateParams)
        {
        }
        #endregion;
        
        #region 'Nested'
        
        /// <summary>
        /// Adds one row per property of AObject whose kind is among raltaLia's string kinds or is a
        /// class, skipping any that CanAddProperty rejects for NamedItemVar.AName. Non-class rows
        /// get image 1 and their kind name as type. Class-valued properties recurse into the
        /// sub-object, and collections also get one row per item. Node is null for top-level rows.
        /// </summary>
        private static void FillPropertyTree([In]ref NamedItem NamedItemVar, [In]TfrmExcludeFromTranslation Self, [In]object AObject, [In]Borland.Vcl.TTreeNode Node)
        {
            int i;
            if (AObject != null)
            {
                var ClassInfo = Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.TObjectHelper.ClassType(AObject));
                var PropList = Borland.Vcl.Units.TypInfo.GetPropList(ClassInfo, Borland.Vcl.Units.TypInfo.tkProperties, true);
                // A null property list is treated as empty, so the loop runs zero times.
                int Count = PropList != null ? PropList.Length : 0;
                try
                {
                    var stop__25 = Count - 1;
                    for (i = 0; i <= stop__25; i ++ )
                    {
                        TTypeKind TmpKind = Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PropList[i]));
                        // raltaLia.tkStrings is used as a set mask and the tkClass bit is ORed in,
                        // so a property passes only if its kind falls in either group.
                        if (((((int)raltaLia.Units.raltaLia.tkStrings | (1 << (int)TTypeKind.tkClass)) & (1 << (int)TmpKind)) != 0) && Self.CanAddProperty(PropList[i].Name, NamedItemVar.AName))
                        {
                            if (TmpKind != TTypeKind.tkClass)
                            {
                                Borland.Vcl.TTreeNode TmpItem = Self.tvProperties.Items.AddChild(Node, PropList[i].Name);
                                TmpItem.ImageIndex = 1;
                                TmpItem.SelectedIndex = 1;
                                TmpItem.Data = new TPropertyData(Self);
                                (TmpItem.Data as TPropertyData).TypeKind = TmpKind;
                                (TmpItem.Data as TPropertyData).PropertyDescription = TPropertyDescription.pdOrdinal;
                                (TmpItem.Data as TPropertyData).TypeName = Borland.Delphi.Units.System.Copy(Borland.Vcl.Units.TypInfo.GetEnumName(typeof(Borland.Vcl.TTypeKind), (int)TmpKind), 3, int.MaxValue);
                            }
                            else
                            {
                                var ASubComp = raltaLia.Units.raltaLia.siGetObjectProp(AObject, PropList[i]);
                                if (ASubComp != null)
                                {
                                    // A sub-object is listed only if it is not a Component or if
                                    // it is owned by AObject. Other sub-components are reached
                                    // through the components tree instead.
                                    if (!((ASubComp is System.ComponentModel.Component)) || object.Equals(Borland.Vcl.TComponentHelper.get_Owner(ASubComp as System.ComponentModel.Component), AObject))
                                    {
                                        Borland.Vcl.TTreeNode TmpItem = Self.tvProperties.Items.AddChild(Node, PropList[i].Name);
                                        TmpItem.ImageIndex = 6;
                                        TmpItem.SelectedIndex = 6;
                                        TmpItem.Data = new TPropertyData(Self);
                                        (TmpItem.Data as TPropertyData).TypeKind = TTypeKind.tkClass;
                                        if (ASubComp is Borland.Vcl.TStrings)
                                        {
                                            (TmpItem.Data as TPropertyData).PropertyDescription = TPropertyDescription.pdTStrings;
                                            (TmpItem.Data as TPropertyData).TypeName = "TStrings";
                                        }
                                        else if (ASubComp is Borland.Vcl.TCollection)
                                        {
                                            (TmpItem.Data as TPropertyData).PropertyDescription = TPropertyDescription.pdCollection;
                                            (TmpItem.Data as TPropertyData).TypeName = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.TObjectHelper.ClassType(ASubComp));
                                        }
                                        else
                                        {
                                            (TmpItem.Data as TPropertyData).PropertyDescription = TPropertyDescription.pdPersistent;
                                            (TmpItem.Data as TPropertyData).TypeName = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.TObjectHelper.ClassType(ASubComp));
                                        }
                                        // The recursion passes the same NamedItemVar, so nested
                                        // properties are also checked against the top component's
                                        // name, as in "Button1.Color" for a font's Color.
                                        FillPropertyTree(ref NamedItemVar, Self, ASubComp, TmpItem);
                                        // Handle TCollection class here
                                        if (ASubComp is Borland.Vcl.TCollection)
                                        {
                                            var stop__26 = (ASubComp as Borland.Vcl.TCollection).Count - 1;
                                            for (int j = 0; j <= stop__26; j ++ )
                                            {
                                                // Item rows are titled with the zero-based index and
                                                // the collection's item class, for example "0 - "
                                                // followed by that class name.
                                                Borland.Vcl.TTreeNode TmpItem2 = Self.tvProperties.Items.AddChild(TmpItem, Borland.Vcl.Units.SysUtils.Format("%d - %s", new object[] {j, Borland.Vcl.TCollectionItem.ClassName((ASubComp as Borland.Vcl.TCollection).ItemClass)}));
                                                TmpItem2.ImageIndex = 6;
                                                TmpItem2.SelectedIndex = 6;
                                                TmpItem2.Data = new TPropertyData(Self);
                                                (TmpItem2.Data as TPropertyData).TypeKind = TTypeKind.tkClass;
                                                (TmpItem2.Data as TPropertyData).PropertyDescription = TPropertyDescription.pdCollectionItem;
                                                (TmpItem2.Data as TPropertyData).TypeName = Borland.Vcl.TCollectionItem.ClassName((ASubComp as Borland.Vcl.TCollection).ItemClass);
                                                // Each collection item's own properties become
                                                // children of its row.
                                                FillPropertyTree(ref NamedItemVar, Self, (ASubComp as Borland.Vcl.TCollection).get_Items(j), TmpItem2);
                                            }
                                        }
                                        // A class row that ended up with no children is removed,
                                        // except for fonts and string lists, which stay even when
                                        // empty.
                                        if (TmpItem.Count == 0 && !(ASubComp is Borland.Vcl.TFont) && (TmpItem.Data as TPropertyData).PropertyDescription != TPropertyDescription.pdTStrings)
                                        {
                                            TmpItem.Free();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Visits children in order, excluding each one and recursing where it has children. The
        /// whole subtree below Node ends up excluded, while Node itself is not.
        /// </summary>
        private static void ExcludeChildComponents([In]TfrmExcludeFromTranslation Self, [In]Borland.Vcl.TTreeNode Node)
        {
            var stop__2 = Node.Count - 1;
            for (int i = 0; i <= stop__2; i ++ )
            {
                Self.ExcludeSelectedComponent(Node[i]);
                if (Node[i].HasChildren)
                {
                    ExcludeChildComponents(Self, Node[i]);
                }
            }
        }

        /// <summary>
        /// Creates a copy of Item (caption, click handler and action) under ToItem, owned by the
        /// form, then recurses. The copy just added is the last item of ToItem, so Item's children
        /// land beneath that copy.
        /// </summary>
        private static void CopyMenuItems([In]TfrmExcludeFromTranslation Self, [In]Borland.Vcl.TMenuItem ToItem, [In]Borland.Vcl.TMenuItem Item)
        {
            Borland.Vcl.TMenuItem TMP = new Borland.Vcl.TMenuItem(Self);
            TMP.Caption = Item.Caption;
            TMP.OnClick = Item.OnClick;
            TMP.Action = Item.Action;
            ToItem.Add(TMP) ;
            var stop__1 = Item.Count - 1;
            for (int i = 0; i <= stop__1; i ++ )
            {
                CopyMenuItems(Self, ToItem.get_Items(ToItem.Count - 1), Item.get_Items(i));
            }
        }
        #endregion;
    }
}
