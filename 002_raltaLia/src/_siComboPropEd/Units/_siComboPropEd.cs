/*
 * Opens a modal editor for a language combo's per-language font name, charset, display name and
 * flag image. EditComboSettings works on copies of each entry, so the combo changes only when the
 * dialog returns mrOk; it then copies every edited entry back by index and repaints the combo. The
 * form is released on every exit path, including exceptions.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia;
using raltaLia.Units;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using siLangCombo;
namespace _siComboPropEd.Units
{
	public sealed class _siComboPropEd
	{
		public static TfrmSiLangComboEditor frmSiLangComboEditor;
		static _siComboPropEd()
		{
			Type[] units = new Type[]
			{
				typeof(Borland.Delphi.Units.System),
				typeof(Borland.Vcl.Units.Windows),
				typeof(Borland.Vcl.Units.Messages),
				typeof(Borland.Vcl.Units.SysUtils),
				typeof(Borland.Vcl.Units.Classes),
				typeof(Borland.Vcl.Units.Graphics),
				typeof(Borland.Vcl.Units.Controls),
				typeof(Borland.Vcl.Units.Forms),
				typeof(Borland.Vcl.Units.Dialogs),
				typeof(Borland.Vcl.Units.StdCtrls),
				typeof(Borland.Vcl.Units.ExtCtrls),
				typeof(Borland.Vcl.Units.ImgList),
				typeof(siLangCombo.Units.siLangCombo),
				typeof(Borland.Vcl.Units.ExtDlgs),
				typeof(raltaLia.Units.raltaLia),
				typeof(Borland.Vcl.Units.WinUtils),
				typeof(Borland.Vcl.Units.Types)
			};
			foreach (Type unit in units)
			{
				RuntimeHelpers.RunClassConstructor(unit.TypeHandle);
			}
			InitializeComboPropEditor();
		}
		public static TModalResult EditComboSettings([In] TsiLangCombo Combo)
		{
			TModalResult Result_ = 0;
			int i = 0;
			TLanguageInfo LangInfo = null;
			// At least one source of language names is required; with neither, the method raises
			// before any form is created.
			if (Combo.siLang == null && Combo.siLangDispatcher == null)
			{
				throw new Exception("Please assign either siLang or siLangDispatcher property first!");
			}
			TfrmSiLangComboEditor frmSiLangComboEditor = new TfrmSiLangComboEditor(Borland.Vcl.Units.Forms.Application);
			try
			{
				frmSiLangComboEditor.FCombo = Combo;
				frmSiLangComboEditor.LastIndex = -1;
				for (i = 0; i <= (Combo.LanguageInfos.Count - 1); i++)
				{
					// Each entry gets a detached copy, so Cancel discards edits simply by never
					// copying them back.
					LangInfo = new TLanguageInfo(null);
					LangInfo.FontName = Combo.LanguageInfos[i].FontName;
					LangInfo.FontCharset = Combo.LanguageInfos[i].FontCharset;
					LangInfo.LanguageName = Combo.LanguageInfos[i].LanguageName;
					LangInfo.FlagImage.Assign(Combo.LanguageInfos[i].FlagImage);
					frmSiLangComboEditor.FLangsInfo.Add(LangInfo);
					// Names come from siLang when both are set; LangNames is read at index i for
					// entry i, so the two lists must line up by position.
					if (Combo.siLang != null)
					{
						frmSiLangComboEditor.lbLanguages.Items.AddObject(Combo.siLang.LangNames.get_Strings(i), LangInfo);
					}
					else
					{
						frmSiLangComboEditor.lbLanguages.Items.AddObject(Combo.siLangDispatcher.LangNames.get_Strings(i), LangInfo);
					}
				}
				// Selects the first language and runs the same handler a click would, before the
				// dialog opens.
				frmSiLangComboEditor.lbLanguages.ItemIndex = 0;
				frmSiLangComboEditor.lbLanguagesClick(frmSiLangComboEditor.lbLanguages);
				Result_ = (TModalResult)frmSiLangComboEditor.ShowModal();
				if (Result_ == TModalResult.mrOk)
				{
					for (i = 0; i <= (Combo.LanguageInfos.Count - 1); i++)
					{
						// The list box objects are the copies added above, in the same order, so
						// item i maps back to LanguageInfos[i].
						LangInfo = frmSiLangComboEditor.lbLanguages.Items.get_Objects(i) as TLanguageInfo;
						Combo.LanguageInfos[i].FontName = LangInfo.FontName;
						Combo.LanguageInfos[i].FontCharset = LangInfo.FontCharset;
						Combo.LanguageInfos[i].LanguageName = LangInfo.LanguageName;
						Combo.LanguageInfos[i].FlagImage.Assign(LangInfo.FlagImage);
					}
					Combo.Repaint();
				}
			}
			finally
			{
				frmSiLangComboEditor.Release();
			}
			return Result_;
		}
		public static void InitializeComboPropEditor()
		{
		}
	}
}
