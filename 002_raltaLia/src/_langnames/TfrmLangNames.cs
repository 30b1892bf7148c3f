/*
 * Lets the user rename the entries of a list box of language names. FormShow saves the items as
 * CommaText in FOldList, selects the first item and loads it into edName. btnModify writes edName
 * back into the item at FItemIndex. UpdateButtons enables OK only when the list differs from that
 * snapshot and the unit's ContainsEmptyItems check is false. It enables Modify only for a
 * non-blank name that differs from the selected item.
 */
#region Imports

using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

#endregion

namespace  _langnames
{
   [TUnitName("_langnames")]
   public class TfrmLangNames : Borland.Vcl.TForm
   {
      #region Instance Fields
      public Borland.Vcl.TListBox lbLanguages;
      public Borland.Vcl.TEdit edName;
      public Borland.Vcl.TButton btnModify;
      public Borland.Vcl.TButton btnOK;
      public Borland.Vcl.TButton btnCancel;
      public Borland.Vcl.TLabel Label1;
      /// <summary>
      /// Index of the item being edited, -1 when none; btnModifyClick writes to the item chosen by
      /// the last click.
      /// </summary>
      internal int FItemIndex;
      internal string FOldList;
      #endregion
      #region Instance Methods
      public void lbLanguagesClick(System.Object Sender)
      {
         FItemIndex = lbLanguages.ItemIndex;
         if (FItemIndex != -1)
         {
          edName.Text = lbLanguages.Items.get_Strings(FItemIndex);
         }
         else
         {
            edName.Text = "";
         }
      }
      
      public void btnModifyClick(System.Object Sender)
      {
         lbLanguages.Items.set_Strings(FItemIndex, edName.Text);
         UpdateButtons();
      }
      
      public void FormShow(System.Object Sender)
      {
        var _with1 = lbLanguages;
        
        FOldList = _with1.Items.CommaText;
        _with1.ItemIndex = 0;
        // Calls the click handler directly so FItemIndex and edName reflect the first item.
        lbLanguagesClick(Sender);
        UpdateButtons();
      }
      
      public void lbLanguagesDrawItem(Borland.Vcl.TWinControl Control, int Index, Borland.Vcl.TRect Rect, Borland.Vcl.TOwnerDrawState State)
      {
         const String sNoName = "<no name>";
         Borland.Vcl.TCanvas vCanvas = ((TListBox)Control).Canvas;
         vCanvas.FillRect(Rect);
         String sName = ((TListBox)Control).Items.get_Strings(Index);
         // Empty names are drawn as <no name> in gray text, and a selected row switches to
         // clWindow to contrast with the highlight.
         if (Borland.Delphi.Units.System.DelphiStringCompare(sName, "") == 0)
         {
            sName = sNoName.ToString();
            vCanvas.Font.Color = Borland.Vcl.TColor.clGrayText;
         }
         else
         {
            vCanvas.Font.Color = Borland.Vcl.TColor.clWindowText;
         }
         if (((int)State & (int)TOwnerDrawState.odSelected) != 0)
         {
           vCanvas.Font.Color = Borland.Vcl.TColor.clWindow;
         }
         vCanvas.TextOut(Rect.Left + 1, Rect.Top + 1, sName);
      }
      
      public void edNameChange(System.Object Sender)
      {
        UpdateButtons();
      }
      
      public void lbLanguagesMeasureItem(Borland.Vcl.TWinControl Control, int Index, ref int Height)
      {
        // The row height is the text height plus 4, leaving room for the 1-pixel offset used when
        // drawing.
        Height = (Control as TListBox).Canvas.TextHeight("H") + 4;
      }
      
      internal void UpdateButtons()
      {
        var _with1 = lbLanguages;
        
        var _with2 = btnOK;

        if (_langnames.Units._langnames.ContainsEmptyItems(_with1.Items)
          || Borland.Delphi.Units.System.DelphiStringCompare(FOldList, _with1.Items.CommaText) == 0)
        {
           _with2.Enabled = false;
        }
        else
        {
          _with2.Enabled = true;
        }
        var _with3 = btnModify;
        
        string sName = Borland.Vcl.Units.SysUtils.Trim(edName.Text);
        // Uses the trimmed text, so an edit holding " English " with the item English leaves
        // Modify disabled.
        if (Borland.Delphi.Units.System.DelphiStringCompare(sName, "") == 0
          || FItemIndex == -1
          || Borland.Delphi.Units.System.DelphiStringCompare(sName, _with1.Items.get_Strings(FItemIndex)) == 0)
        {
          _with3.Enabled = false;
        }
        else
        {
          _with3.Enabled = true;
        }
      }
      #endregion
      #region Statics
      static TfrmLangNames()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_langnames.Units._langnames).TypeHandle);
      }
      #endregion
      #region Lifecycle
      public TfrmLangNames(System.ComponentModel.Component AOwner) : base(AOwner) 
      {
      }
      
      [Borland.Delphi.TIdentifier("CreateNew")]
      public TfrmLangNames(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)]int Dummy, [In, DefaultParameterValue((Borland.Vcl.FormCreateOptions)0)]Borland.Vcl.FormCreateOptions Options) : base(AOwner, Dummy, Options) 
      {
      }
      #endregion
   }
}
