/*
 * Design-time selection editor that adds one menu verb, "Exclude from translation…". PrepareItem
 * enables the verb only when exactly one component is selected and it is neither a TsiCustomLang
 * nor a TsiLangDispatcher. ExecuteVerb finds the first TsiCustomLang owned by the selected
 * component's owner and shows a confirmation dialog. Depending on the answer, it adds either the
 * component name or "!" plus its class name to that component's DoNotTranslate list and marks the
 * designer as modified.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design;
using raltaLia;
using System.ComponentModel.Design;
using IDesigner = Borland.Vcl.Design.IDesigner;
using System.Drawing.Design;
using MemIni;
namespace siPropEditors
{
  [TUnitNameAttribute("siPropEditors")]
  public class TExcludeComponentEditor : TBaseSelectionEditor, ISelectionEditor
  {
    public IDesigner Designer;
    public void ExecuteVerb(int Index, [In] IDesignerSelections List)
    {
      string CompClassName;
      string CompName;
      raltaLia.TsiCustomLang BaseComp;
      int I;
      int __stop;
      if ((List.GetCount() == 1) && (List.Get(0) is global::System.ComponentModel.Component))
      {
        // Type.Name gives the short class name without its namespace.
        CompClassName = List.Get(0).GetType().Name;
        CompName = TComponentHelper.get_Name(List.Get(0) as global::System.ComponentModel.Component);
        global::System.ComponentModel.Component aComp;
        aComp = TComponentHelper.get_Owner(List.Get(0) as global::System.ComponentModel.Component);
        int dlgRes;
        BaseComp = null;
        I = 0;
        // Scans the components of the selected component's owner; the first TsiCustomLang found is
        // used.
        __stop = TComponentHelper.get_ComponentCount(aComp) - 1;
        if (__stop >= I)
          do
          {
            if (TComponentHelper.get_Components(aComp, I) is raltaLia.TsiCustomLang)
            {
              BaseComp = TComponentHelper.get_Components(aComp, I) as raltaLia.TsiCustomLang;
              break;
            }
          } while (I++ != __stop);
        if (BaseComp == null)
          Dialogs.MessageDlg("Unable to locate TsiLang component!", TMsgDlgType.mtError, (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 0);
        else
        {
          dlgRes = Dialogs.MessageDlg(SysUtils.Format("Click \"Yes\" to exclude " + "%s" + " from translations." + global::System.Environment.NewLine + "Click \"Yes to All\" to exsclude all " + "%s" + " components from translations." + global::System.Environment.NewLine + "Click \"Cancel\" to cancel this action.", new object[]{CompName, CompClassName}), TMsgDlgType.mtWarning, (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbYes) | (1 << (int)TMsgDlgBtn.mbCancel) | (1 << (int)TMsgDlgBtn.mbYesToAll)), 0);
          // Result 6 adds the component's own name; the IndexOf check keeps the list free of
          // duplicates.
          if (dlgRes == 6)
          {
            if (BaseComp.DoNotTranslate.IndexOf(CompName) == -1)
              BaseComp.DoNotTranslate.Add(CompName);
          }
          else
          {
            // Result 10 adds "!" plus the class name, covering all components of that class. Any
            // other result returns without marking the designer modified.
            if (dlgRes == 10)
            {
              if (BaseComp.DoNotTranslate.IndexOf("!" + CompClassName) == -1)
                BaseComp.DoNotTranslate.Add("!" + CompClassName);
            }
            else
              return;
          }
          Designer.Modified();
        }
      }
    } // ExecuteVerb
    /// <summary>
    /// Index is ignored because GetVerbCount reports a single verb.
    /// </summary>
    public string GetVerb(int Index)
    {
      string result;
      result = "Exclude from translation...";
      return result;
    } // GetVerb
    public int GetVerbCount()
    {
      int result;
      result = 1;
      return result;
    } // GetVerbCount
    public void RequiresUnits(TGetStrProc Proc)
    {
    } // RequiresUnits
    public void PrepareItem(int Index, [In] IMenuItem AItem)
    {
      IDesignerSelections Selections;
      IMenuItem Item;
      Selections = new TDesignerSelections();
      // Reads the designer's current selection rather than a passed list, and applies the same
      // single-component test that ExecuteVerb applies.
      Designer.GetSelections(Selections);
      Item = AItem;
      Item.SetEnabled((Selections.GetCount() == 1) && (Selections.Get(0) is global::System.ComponentModel.Component) && !(Selections.Get(0) is raltaLia.TsiCustomLang) && !(Selections.Get(0) is raltaLia.TsiLangDispatcher));
    } // PrepareItem
    public TExcludeComponentEditor([In] IDesigner ADesigner) : base(ADesigner)
    {
      Designer = ADesigner;
    } // Create
    static TExcludeComponentEditor()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(System.Reflection.Assembly.GetExecutingAssembly().GetType("siPropEditors.Units.siPropEditors").TypeHandle);
    }
  } // TExcludeComponentEditor
} // siPropEditors
