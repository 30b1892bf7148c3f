/*
 * Opens the modal translation editor for one component and string property, and offers clipboard
 * helpers for it. TransEditorDlg configures a new TsiTransEditFrm from the show flags and the
 * run-time settings in siLangRT, loads the component's properties, writes them back only when the
 * dialog closes with result 1, and frees the form and its FComp in a finally block.
 * ClipbrdHasUnicode decides whether Unicode clipboard text should be used, looking at the order of
 * formats as well as their presence.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia;
using raltaLia.Units;
using siConsts.Units;
using siLangRT.Units;
using siLngLnk.Units;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MemIni.Units;
namespace siTransEditor.Units
{
	public sealed class siTransEditor
	{
		public static TNavigateToSource NavigateToSource = null;
		public static TNotifyEvent ShowAboutBox = null;
		internal static int CellCol = 0;
		internal static int CellRow = 0;
		internal static TStrings MyList1;
		internal static TComboBox pCombos;
		internal static TComboBox ExtComboBox = null;
		internal static TButton ExtButton;
		internal static TForm frmInputMemo;
		internal static TInputMemo InputMemo;
		internal static TPanel InputPanel;
		internal static TPanel TopPanel;
		internal static TLabel CountLabel;
		internal static TButton btOK;
		internal static TButton btCancel;
		internal static int SortOrder = 1;
		internal static TStrings TmpList;
		/// <summary>
		/// siLangRT lists this type too; the CLR returns at once from RunClassConstructor for a
		/// type whose static constructor is already running on the same thread, so the cycle ends.
		/// </summary>
		static siTransEditor()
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
				typeof(Borland.Vcl.Units.Grids),
				typeof(Borland.Vcl.Units.CommCtrl),
				typeof(Borland.Vcl.Units.ComCtrls),
				typeof(Borland.Vcl.Units.CommDlg),
				typeof(Borland.Vcl.Units.ExtCtrls),
				typeof(Borland.Vcl.Units.Buttons),
				typeof(Borland.Vcl.Units.Menus),
				typeof(Borland.Vcl.Units.Registry),
				typeof(Borland.Vcl.Units.ShellAPI),
				typeof(Borland.Vcl.Units.Clipbrd),
				typeof(Borland.Vcl.Units.TypInfo),
				typeof(raltaLia.Units.raltaLia),
				typeof(Borland.Vcl.Units.Variants),
				typeof(Borland.Vcl.Units.StrUtils),
				typeof(Borland.Vcl.Units.ImgList),
				typeof(Borland.Vcl.Units.StdCtrls),
				typeof(siLangRT.Units.siLangRT),
				typeof(Borland.Vcl.Units.ActnList),
				typeof(Borland.Vcl.Units.CheckLst),
				typeof(Borland.Vcl.Units.ToolWin),
				typeof(Borland.Vcl.Units.ComObj),
				typeof(_langnames.Units._langnames),
				typeof(_deffonts.Units._deffonts),
				typeof(siConsts.Units.siConsts),
				typeof(MemIni.Units.MemIni),
				typeof(Borland.Vcl.Units.Types),
				typeof(_statistics.Units._statistics),
				typeof(_WidthsTooltip.Units._WidthsTooltip)
			};
			foreach (Type unit in units)
			{
				RuntimeHelpers.RunClassConstructor(unit.TypeHandle);
			}
			InitializeTransEditor();
		}
		internal static bool ClipbrdHasUnicode()
		{
			bool Result_ = false;
			uint ClipFormat = 0;
			int i = 0;
			bool SynEdit = false;
			// Format 13 is CF_UNICODETEXT; if it is absent, or the clipboard cannot be opened with
			// the main form's handle, this result is returned unchanged.
			Result_ = Borland.Vcl.Units.Clipbrd.Clipboard().HasFormat(13);
			if (Result_ && Borland.Vcl.Units.Windows.OpenClipboard(Borland.Vcl.Units.Forms.Application.MainForm.Handle) != 0)
			{
				try
				{
					i = 0;
					ClipFormat = Borland.Vcl.Units.Windows.EnumClipboardFormats(0);
					// Format 1 is CF_TEXT; this records whether plain text is listed first.
					SynEdit = ClipFormat == 1;
					uint TempFormat_ = 0;
					// Walks at most four further formats, and TempFormat_ keeps the one reached on
					// the third step, the fourth format overall. E.g. the order CF_TEXT, A, B,
					// CF_UNICODETEXT leaves TempFormat_ at 13, so the method returns false.
					while (ClipFormat != 0 && i < 4)
					{
						ClipFormat = Borland.Vcl.Units.Windows.EnumClipboardFormats(ClipFormat);
						i++;
						if (i == 3)
						{
							TempFormat_ = ClipFormat;
						}
					}
					if (SynEdit == true && TempFormat_ == 13)
					{
						Result_ = false;
					}
				}
				finally
				{
					// Runs only after a successful OpenClipboard, so the clipboard is released
					// even if enumeration throws.
					Borland.Vcl.Units.Windows.CloseClipboard();
				}
			}
			return Result_;
		}
		internal static void SetClipboardWideText([In] string Value)
		{
			Borland.Vcl.Units.Clipbrd.Clipboard().SetTextBuf(Value);
		}
		internal static string GetClipboardWideText()
		{
			string Result_ = null;
			Result_ = Borland.Vcl.Units.Clipbrd.Clipboard().AsText;
			return Result_;
		}
		public static bool TransEditorDlg([In] TsiCustomLang AComp, [In] TStringsType AProperty, [In] int ARow, [In] TShowFlags AFlags, [In] TChangeStrIDEvent AOnChangeStrID)
		{
			bool Result_ = false;
			TsiTransEditFrm TransEditFrm = new TsiTransEditFrm(Borland.Vcl.Units.Forms.Application);
			try
			{
				// With the run-time flag, the editor's own strings are loaded from RT_SILFile when
				// that file exists and switched to RT_ActiveLanguage.
				if ((AFlags & TShowFlags.sfRunTime) != 0 && Borland.Vcl.Units.SysUtils.FileExists(siLangRT.Units.siLangRT.RT_SILFile))
				{
					TransEditFrm.siLangRT1.LoadAllFromFile(siLangRT.Units.siLangRT.RT_SILFile, true);
					TransEditFrm.siLangRT1.ActiveLanguage = siLangRT.Units.siLangRT.RT_ActiveLanguage;
				}
				if ((AFlags & TShowFlags.sfRunTime) != 0)
				{
					// The About entries are hidden for every run-time call, whether or not the
					// file was found.
					TransEditFrm.SeparatorBeforeAbout.Visible = false;
					TransEditFrm.About1.Visible = false;
				}
				TransEditFrm.Flags = AFlags;
				TransEditFrm.FCurrentProperty = AProperty;
				TransEditFrm.FOnChangeStrID = AOnChangeStrID;
				// Extended mode needs sfExtended set and sfHideExtended clear.
				TransEditFrm.NeedExtended = ((TransEditFrm.Flags & TShowFlags.sfExtended) != 0 && (TransEditFrm.Flags & TShowFlags.sfHideExtended) == 0);
				TransEditFrm.GetProperties(AComp, ARow);
				TransEditFrm.CompOwnerName = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(AComp)));
				if ((AFlags & TShowFlags.sfSaveAsClose) != 0)
				{
					// With sfSaveAsClose the save action runs the close handler, and the separate
					// Close item is hidden.
					TransEditFrm.acGeneralSave.OnExecute = TransEditFrm.miClose.OnClick;
					TransEditFrm.miClose.Visible = false;
					TransEditFrm.SeparatorBeforeClose.Visible = false;
				}
				// 1 is mrOk; properties are copied back to AComp only in that case.
				Result_ = TransEditFrm.ShowModal() == 1;
				if (Result_)
				{
					TransEditFrm.SetProperties(AComp);
				}
			}
			finally
			{
				// FComp is freed and cleared before the form itself.
				if (TransEditFrm.FComp != null)
				{
					TransEditFrm.FComp.Free();
					TransEditFrm.FComp = null;
				}
				TransEditFrm.Free();
			}
			return Result_;
		}
		public static void InitializeTransEditor()
		{
		}
	}
}
