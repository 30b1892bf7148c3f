/*
 * Provides the translation editor's grid and paste support, plus the language entries of a
 * language combo. FillGridFromText spreads tab- and line-separated text across the grid's selected
 * cells, one row per line, and then resizes each row it filled. TInputMemo takes over pasting: it
 * converts Unicode clipboard text with the charset that suits the grid's current cell. THackGrid
 * republishes protected TStringGrid members, and THideRec pairs a row ID with row text.
 * TLanguageInfo items hold font, charset, flag and name settings and repaint their owning
 * TsiLangCombo when a visible setting changes.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia;
using raltaLia.Units;

namespace siTransEditor
{
	public partial class TsiTransEditFrm : TForm
	{
		//=============================================================================
		// Spread multi-line text over the selected cells of the grid
		//=============================================================================
		static void FillGridFromText([In] TsiTransEditFrm Self, [In] string Text)
		{
			TStringGrid
			Grid = Self.Grid1;
			int I; int ColCount;
			TStringList
				Content;
			string H;
			// A single selected cell takes the whole text unsplit, line breaks included; tabs and
			// line splitting apply only to a range selection.
			if (Grid.Selection.Left == Grid.Selection.Right && Grid.Selection.Top == Grid.Selection.Bottom)
			{
				Grid.set_Cells(Grid.Col, Grid.Row, Text);
				Self.AdjustRowHeight(Grid.Row);
			}
			else
			{
				Content = new TStringList();
				try
				{
					// Assigning Text splits the input into lines, so Content.Count is the number
					// of rows left to place.
					Content.Text = Text;
					I = Grid.Selection.Top;
					// Stops at whichever runs out first: a shorter text leaves the lower selected
					// rows untouched, and lines past Selection.Bottom are dropped.
					while (Content.Count > 0 && I <= Grid.Selection.Bottom)
					{
						// The trailing tab makes every field, including the last, end in a tab, so
						// the loop can cut fields the same way.
						H = ((TStrings)Content)[0] + "\t";
						for (ColCount = Grid.Selection.Left; ColCount <= Grid.Selection.Right; ColCount++)
						{
							// Example: with two selected columns and the line "a\tb", H is
							// "a\tb\t"; the first cell gets "a" and H becomes "b\t", then the
							// second gets "b". If the line has fewer fields than columns, AnsiPos
							// returns 0, so the remaining cells get empty text. Extra fields
							// beyond Selection.Right are ignored.
							Grid.set_Cells(ColCount, I, Borland.Delphi.Units.System.Copy(H, 1, SysUtils.AnsiPos("\t", H) - 1));
							Borland.Delphi.Units.System.Delete(ref H, 1, SysUtils.AnsiPos("\t", H));
							// Character \x1e inside a field becomes CR LF, which lets one cell
							// receive several lines.
							Grid.set_Cells(ColCount, I, raltaLia.Units.raltaLia.ReplaceStr(Grid.get_Cells(ColCount, I), "\x1e", "\r\n", true));
						}
						Self.AdjustRowHeight(I);
						I++;
						Content.Delete(0);
					}
				}
				finally
				{
					Content.Free();
				}
			}
		}
	}//TsiTransEditFrm
	

	/// <summary>
	/// Exposes the protected InplaceEditor, DeleteRow and MoveRow of TStringGrid so the editor can
	/// call them on its grid.
	/// </summary>
	internal class THackGrid : TStringGrid
	{
		
		[Browsable(false)]
		public new TInplaceEdit InplaceEditor
		{
			get
			{
				TInplaceEdit Result = base.InplaceEditor;
				return Result;
			}
		}

	public override void DeleteRow(int ARow)
		{
			base.DeleteRow(ARow);
		}

		public void MoveRow(int FromIndex, int ToIndex)
		{
			base.MoveRow(FromIndex, ToIndex);
		}

		/// <summary>
		/// Makes sure the siTransEditor unit's class constructor has run before this type is first
		/// used.
		/// </summary>
		static THackGrid() { RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle); }
		
		public THackGrid(System.ComponentModel.Component AOwner) : base(AOwner) {
}
	}//THackGrid

	internal class TInputMemo : TMemo
	{
		/// <summary>
		/// Handles the paste message, and because the inherited handler is not called, it replaces
		/// the memo's default paste.
		/// </summary>
		[MessageMethod(770)]
		public virtual void WMPaste(ref object Message)
		{
			TStringGrid Grid;
			bool U;
			byte CP;
			string S;
			//------------
			U = siTransEditor.Units.siTransEditor.ClipbrdHasUnicode();
			// The editor form is taken from the Tag of the input memo form, so that Tag must hold
			// a TsiTransEditFrm for this cast to yield the grid.
			Grid = (siTransEditor.Units.siTransEditor.frmInputMemo.Tag as TsiTransEditFrm/*FI:ANW*/).Grid1;
			if (U)
			{
				// The charset chosen for the grid's current cell decides how Unicode clipboard
				// text is turned into ANSI text.
				CP = (siTransEditor.Units.siTransEditor.frmInputMemo.Tag as TsiTransEditFrm/*FI:ANW*/).GetAppropriateCharset(Grid.Col, Grid.Row);
				S = Borland.Delphi.Units.System.StringOf(raltaLia.Units.raltaLia.WideStringToAnsiStringCP(siTransEditor.Units.siTransEditor.GetClipboardWideText(), CP).Data);
			}
			else
			{
				S = Borland.Vcl.Units.Clipbrd.Clipboard().AsText;
			}
			if (Borland.Delphi.Units.System.DelphiStringCompare(S, "") != 0)
			{
				// EM_REPLACESEL with wParam 1 inserts at the caret or over the selection and keeps
				// the change undoable. Nothing is inserted when the clipboard text is empty.
				Perform(/*EM_REPLACESEL*/0x0C2, 1, S);
			}
		}

		static TInputMemo() { RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle); }

		public TInputMemo(System.ComponentModel.Component AOwner) : base(AOwner) {
		}
	}//TInputMemo
	
	[TSetElementType(typeof(AnsiChar))]
	internal class AnsiCharSet : TUniqueTypeModifier
	{
	}
	
	[TUnitName("siTransEditor")]
	public partial class THideRec
	{
		/// <summary>
		/// Pairs a grid row identifier with that row's text.
		/// </summary>
		internal int RowID; 
		internal string RowText;

		static THideRec() { RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle); }
		/// <summary>
		/// Frees the record through the shared TObject helper; the other members likewise forward
		/// to TObjectHelper.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			ClassReference Result = TObjectHelper.ClassType(this);
			return Result;
		}
		
		[TMethod(4u)]
		public static string ClassName(THideRec.HideRecFactory Self/*Class*/)
		{
			string Result = TObjectHelper.ClassName(Self);
			return Result;
		}
		[TMethod(4u)]
		public static bool ClassNameIs(THideRec.HideRecFactory Self/*Class*/, [In] string Name)
		{
			bool Result = TObjectHelper.ClassNameIs(Self, Name);
			return Result;
		}
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(THideRec.HideRecFactory Self/*Class*/)
		{
			ClassReference Result = TObjectHelper.ClassParent(Self);
			return Result;
		}
		
		[TMethod(4u)]
		public static Type ClassInfo(THideRec.HideRecFactory Self/*Class*/)
		{
			Type Result = TObjectHelper.ClassInfo(Self);
			return Result;
		}
		[TMethod(4u)]
		public static bool InheritsFrom(THideRec.HideRecFactory Self/*Class*/, ClassReference AClass)
		{
			bool Result = TObjectHelper.InheritsFrom(Self, AClass);
			return Result;
		}
		
		[TMethod(4u)]
		public static MemberInfo MethodAddress(THideRec.HideRecFactory Self/*Class*/, [In] string AName)
		{
			MemberInfo Result = TObjectHelper.MethodAddress(Self, AName);
			return Result;
		}
		[TMethod(4u)]
		public static string MethodName(THideRec.HideRecFactory Self/*Class*/, MemberInfo ACode)
		{
			string Result = TObjectHelper.MethodName(Self, ACode);
			return Result;
		}
		
		public object FieldAddress([In] string AName)
		{
			object Result = TObjectHelper.FieldAddress(this, AName);
			return Result;
		}
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}//THideRec
	
}//unit siTransEditor


namespace siLangCombo
{
	[TUnitName("siLangCombo")]
	public partial class TLanguageInfo : TCollectionItem
	{
		internal TFontCharset FFontCharset;
		internal string FFontName;
		internal TBitmap FFlagImage;
		internal string FLanguageName;
		/// <summary>
		/// The owning combo, or null when the item has no collection; setters repaint it only when
		/// it is set.
		/// </summary>
		public object siLangCombo;

		internal void SetFlagImage([In] TBitmap Value)
		{
			// The bitmap's contents are copied into the item's own bitmap, so the caller keeps
			// ownership of Value. Unlike the other setters, this one repaints even when the image
			// is the same.
			FFlagImage.Assign(Value);
			if (siLangCombo != null) {
				(siLangCombo as TsiLangCombo/*FI:ANW*/).Repaint();
			}
		}
		internal void SetFontCharset([In] TFontCharset Value)
		{
			if (FFontCharset != Value) {
				FFontCharset = Value;
				if (siLangCombo != null) {
					(siLangCombo as TsiLangCombo/*FI:ANW*/).Repaint();
				}
			}
		}
		internal void SetFontName([In] string Value)
		{
			if (Borland.Delphi.Units.System.DelphiStringCompare(FFontName, Value) != 0) {
				FFontName = Value;
				if (siLangCombo != null) {
					(siLangCombo as TsiLangCombo/*FI:ANW*/).Repaint();
				}
			}
		}
		internal void SetLanguageName([In] string Value)
		{
			// Only stores the name; no repaint is triggered.
			FLanguageName = Value;
		}

		static TLanguageInfo() { RuntimeHelpers.RunClassConstructor(typeof(global::siLangCombo.Units.siLangCombo).TypeHandle); }
		public TLanguageInfo(TCollection Collection) : base(Collection)
		{
			if (Collection != null) {
				// The owner comes from the collection's FOwner, so a collection must be a
				// TLanguageInfos for this cast to succeed.
				siLangCombo = (Collection as TLanguageInfos/*FI:ANW*/).FOwner as TsiLangCombo;
			} else {
				siLangCombo = null;
			}
			FFlagImage = new TBitmap();
			// New items start with DEFAULT_CHARSET and the Tahoma font until they are set
			// otherwise.
			FFontCharset = (TFontCharset)Windows.DEFAULT_CHARSET;
			FFontName = "Tahoma";
		}
		public override void Destroy()
		{
			// The Disposed_ flag means a second Destroy call does not free the bitmap again.
			if (!Disposed_) {
				FFlagImage.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Copies another TLanguageInfo's settings; the flag picture is copied, not shared.
		/// </summary>
		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TLanguageInfo) {
				TLanguageInfo Info = Source as TLanguageInfo;
				// Copying through the properties runs the setters, so the combo is repainted and
				// the flag bitmap is copied rather than shared.
				FontName = Info.FontName;
				FontCharset = Info.FontCharset;
				FlagImage = Info.FlagImage;
				LanguageName = Info.LanguageName;
			} else {
				base.Assign(Source);
			}
		}
		
		[Browsable(true)]
		public string FontName { get {
			string Result = FFontName;
			return Result;
		} [param: In]set {
			SetFontName(value);
		} }
		
		[Browsable(true)]
		public TFontCharset FontCharset { get {
			TFontCharset Result = FFontCharset;
			return Result;
		} [param: In]set {
			SetFontCharset(value);
		} }
		
		[Browsable(true)]
		public TBitmap FlagImage { get {
			TBitmap Result = FFlagImage;
			return Result;
		} [param: In]set {
			SetFlagImage(value);
		} }
		
		[Browsable(true)]
		public string LanguageName { get {
			string Result = FLanguageName;
			return Result;
		} [param: In]set {
			SetLanguageName(value);
		} }

		/// <summary>
		/// "class of TLanguageInfo": the item class of the combo's LanguageInfos.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class LanguageInfoFactory : TCollectionItem.TCollectionItemClass
		{
			public static LanguageInfoFactory Instance = new LanguageInfoFactory();

			public LanguageInfoFactory() : base(typeof(TLanguageInfo)) { }

			/// <summary>
			/// Each item the collection adds through this factory is built with that collection, so
			/// it picks up the owning combo.
			/// </summary>
			public override object CreateInstance(TCollection Collection)
			{
				object Result = new TLanguageInfo(Collection);
				return Result;
			}
		}
	}//TLanguageInfo

	
}//unit siLangCombo
