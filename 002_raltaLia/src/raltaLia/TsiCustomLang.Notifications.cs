/*
 * Builds a localized VCL message dialog, prunes stored translation lines when a component is
 * removed, keeps the built-in dialog caption table, and saves and loads the string lists to and
 * from a stream. Stored lines are fields, each ended by the single-character FLangDelim: field 0
 * is the identifier and fields 1 to FNumLang hold one translation per language. The dialog builder
 * looks up button and title text in FDlgsCaptions through GetTextFrom, so that table must be
 * filled before dialogs are shown. WriteOurStrProps and ReadOurStrProps share one text format of
 * section headers followed by entry lines.
 */
#pragma warning disable 109

using System;
using Borland.Vcl.Units;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Delphi;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TsiCustomLang : Component, Borland.Vcl.IComponentNotification, Borland.Vcl.IVclComponent
	{
		
		/// <summary>
		/// Creates, lays out and returns the dialog form but does not show it. Every size comes
		/// from the average character size of the dialog font. The buttons are the set bits of
		/// Buttons from mbYes to mbHelp, each captioned by its translated name. The controls are
		/// made through the MsgDlgFormClass, MsgDlgLabelClass and MsgDlgButtonClass references.
		/// Because of this, Default, Cancel, ModalResult and WordWrap are set only when the control
		/// class publishes them.
		/// </summary>
		protected internal Borland.Vcl.TForm CreateMessageDialog([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, [In][DefaultParameterValueAttribute(TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In][DefaultParameterValueAttribute(TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
		{
			Borland.Vcl.TMsgDlgBtn TempBtn;
			// The owner form's font is copied before anything is measured, so text widths and
			// dialog units match what the form will draw.
			Borland.Vcl.TForm Result = raltaLia.Units.raltaLia.MsgDlgFormClass.CreateInstance(Borland.Vcl.Units.Forms.Application) as Borland.Vcl.TForm;
			Result.BiDiMode = Borland.Vcl.Units.Forms.Application.BiDiMode;
			Result.BorderStyle = Borland.Vcl.TFormBorderStyle.bsDialog;
			if (TComponentHelper.get_Owner(this) is Borland.Vcl.TCustomForm) {
				Result.Font.Assign((TComponentHelper.get_Owner(this) as Borland.Vcl.TCustomForm).Font);
			}
			// The canvas must use the form font before SiGetAveCharSize and DrawText measure with
			// it.
			Result.Canvas.Font = Result.Font;
			Result.Position = Borland.Vcl.TPosition.poDesigned;
			Borland.Vcl.TControl B;
			System.Reflection.MemberInfo PropInfo;
			Borland.Vcl.TPoint DialogUnits = raltaLia.Units.raltaLia.SiGetAveCharSize(Result.Canvas);
			// These are dialog units: horizontal values scale by X/4 and vertical ones by Y/8. For
			// an average character of 8 by 16 pixels, the margins are 16 and 16, the spacings 20
			// and 20, and the minimum button width is 100.
			int HorzMargin = Borland.Vcl.Units.Windows.MulDiv(8, DialogUnits.X, 4);
			int VertMargin = Borland.Vcl.Units.Windows.MulDiv(8, DialogUnits.Y, 8);
			int HorzSpacing = Borland.Vcl.Units.Windows.MulDiv(10, DialogUnits.X, 4);
			int VertSpacing = Borland.Vcl.Units.Windows.MulDiv(10, DialogUnits.Y, 8);
			int ButtonWidth_ = Borland.Vcl.Units.Windows.MulDiv(50, DialogUnits.X, 4);
			int I = 0;
			TempBtn = TMsgDlgBtn.mbYes;
			Borland.Vcl.TRect TextRect;
			string TempStr;
			do {
				// Buttons is read as a bitmask indexed by the enum ordinal. The check against 16
				// keeps the shift inside the set's range.
				if (((int) TempBtn < 16 ? ((int) Buttons & (1 << (int) TempBtn)) : 0) != 0) {
					TempStr = raltaLia.Units.raltaLia.DelphiButtonNames[(int) TempBtn];
					TempStr = raltaLia.Units.raltaLia.ReplaceStr(TempStr, "_", " ", true);
					// The button name, with underscores turned into spaces, is the key looked up
					// in FDlgsCaptions, so the translated caption is the one measured.
					TempStr = GetTextFrom(this.FDlgsCaptions, TempStr, true);
					TextRect = Borland.Vcl.Units.Types.Rect(0, 0, 0, 0);
					Borland.Vcl.Units.Windows.DrawText(Result.Canvas.Handle, TempStr, -1, ref TextRect, (uint) (((int) Borland.Vcl.Units.Windows.DT_CALCRECT) | ((int) Borland.Vcl.Units.Windows.DT_SINGLELINE) | ((int) Result.DrawTextBiDiModeFlagsReadingOnly())));
					I = TextRect.Right - TextRect.Left + 8;
				}
				if (I > ButtonWidth_) {
					ButtonWidth_ = I;
				}
				TempBtn += (int) 1;
			}
			while (!(TempBtn == TMsgDlgBtn.mbHelp + 1));
			I = ButtonWidth_;
			int ButtonHeight_ = Borland.Vcl.Units.Windows.MulDiv(14, DialogUnits.Y, 8);
			int ButtonSpacing = Borland.Vcl.Units.Windows.MulDiv(4, DialogUnits.X, 4);
			// The message rectangle is limited to half the screen width. DT_CALCRECT with word
			// break then yields the wrapped height in TextRect.
			Borland.Vcl.Units.Windows.SetRect(out TextRect, 0, 0, Borland.Vcl.Units.Forms.Screen.Width / 2, 0);
			Borland.Vcl.Units.Windows.DrawText(Result.Canvas.Handle, Msg, (Msg?.Length ?? 0) + 1, ref TextRect, (uint) (((int) Borland.Vcl.Units.Windows.DT_CALCRECT) | ((int) Borland.Vcl.Units.Windows.DT_WORDBREAK) | ((int) Borland.Vcl.Units.Windows.DT_EXPANDTABS) | ((int) Result.DrawTextBiDiModeFlagsReadingOnly())));
			int IconID = raltaLia.Units.raltaLia.IconIDs[(int) DlgType];
			// DialogUnits1 holds the content width (text, plus icon and gap) and ButtonWidth1 the
			// content height. A 32-pixel icon raises the height to at least 32.
			int DialogUnits1 = TextRect.Right;
			int ButtonWidth1 = TextRect.Bottom;
			if (IconID != 0) {
				DialogUnits1 += 32 + HorzSpacing;
				if (ButtonWidth1 < 32) {
					ButtonWidth1 = 32;
				}
			}
			int ButtonCount = 0;
			TempBtn = TMsgDlgBtn.mbYes;
			do {
				if (((int) TempBtn < 16 ? ((int) Buttons & (1 << (int) TempBtn)) : 0) != 0) {
					ButtonCount += 1;
				}
				TempBtn += (int) 1;
			}
			while (!(TempBtn == TMsgDlgBtn.mbHelp + 1));
			int ButtonHeight1 = 0;
			if (ButtonCount != 0) {
				// ButtonHeight1 is the total width of the button row. Three buttons of 100 with
				// spacing 8 give 3*100 + 8*2 = 316.
				ButtonHeight1 = I * ButtonCount + ButtonSpacing * (ButtonCount - 1);
			}
			// The client area is the wider of content and button row plus both margins. With text
			// 200, icon 32 and gap 20, the content is 252 against a row of 316, giving 316 + 32 =
			// 348.
			Result.ClientWidth = raltaLia.Units.raltaLia.Max(DialogUnits1, ButtonHeight1) + (HorzMargin << 1);
			Result.ClientHeight = ButtonWidth1 + ButtonHeight_ + VertSpacing + (VertMargin << 1);
			// Position is poDesigned, so these Left and Top values take effect and centre the form
			// on the screen.
			Result.Left = Borland.Vcl.Units.Forms.Screen.Width / 2 - Result.Width / 2;
			Result.Top = Borland.Vcl.Units.Forms.Screen.Height / 2 - Result.Height / 2;
			// The standard types get a translated title from FDlgsCaptions. mtCustom uses the
			// application title instead.
			if (((int) DlgType) != ((int) TMsgDlgType.mtCustom)) {
				switch (DlgType) {
					case TMsgDlgType.mtWarning:
					{
						this.IntSetStringProp(Result, "Caption", GetTextFrom(this.FDlgsCaptions, "Warning", true));
						break;
					}
					
					case TMsgDlgType.mtError:
					{
						this.IntSetStringProp(Result, "Caption", GetTextFrom(this.FDlgsCaptions, "Error", true));
						break;
					}
					
					case TMsgDlgType.mtInformation:
					{
						this.IntSetStringProp(Result, "Caption", GetTextFrom(this.FDlgsCaptions, "Information", true));
						break;
					}
					
					case TMsgDlgType.mtConfirmation:
					{
						this.IntSetStringProp(Result, "Caption", GetTextFrom(this.FDlgsCaptions, "Confirm", true));
						break;
					}
					
				}
			}
			else {
				this.IntSetStringProp(Result, "Caption", Borland.Vcl.Units.Forms.Application.Title);
			}
			if (IconID != 0) {
				Borland.Vcl.TImage TempImage = new Borland.Vcl.TImage(Result);
				TempImage.Name = "Image";
				TempImage.Parent = Result;
				TempImage.Picture.Icon.Handle = Borland.Vcl.Units.Windows.LoadIcon(0, IconID);
				TempImage.SetBounds(HorzMargin, VertMargin, 32, 32);
			}
			Borland.Vcl.TControl A = raltaLia.Units.raltaLia.MsgDlgLabelClass.CreateInstance(Result) as Borland.Vcl.TControl;
			A.Name = "Message";
			A.Parent = Result;
			// WordWrap is turned on through RTTI only if the label class has that property.
			PropInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(A) as Borland.Vcl.TControl.ClassReference), "WordWrap");
			if (PropInfo != null) {
				Borland.Vcl.Units.TypInfo.SetOrdProp(A, PropInfo, 1);
			}
			this.IntSetStringProp(A, "Caption", Msg);
			A.BoundsRect = TextRect;
			// The text sits right of the icon. With an icon this is 32 + HorzSpacing + HorzMargin,
			// and without one it is just HorzMargin. Right-to-left layouts mirror it inside the
			// client width.
			int ALeft = DialogUnits1 - TextRect.Right + HorzMargin;
			A.BiDiMode = Result.BiDiMode;
			if ((A.UseRightToLeftAlignment())) {
				ALeft = Result.ClientWidth - ALeft - A.Width;
			}
			A.SetBounds(ALeft, VertMargin, TextRect.Right, TextRect.Bottom);
			// The automatic default is OK if present, else Yes, else Retry. The automatic cancel
			// is Cancel, else No, else OK.
			Borland.Vcl.TMsgDlgBtn DefaultIndex;
			if (((int) Buttons & (int) (1 << (int) TMsgDlgBtn.mbOK)) != 0) {
				DefaultIndex = TMsgDlgBtn.mbOK;
			}
			else {
				if (((int) Buttons & (int) (1 << (int) TMsgDlgBtn.mbYes)) != 0) {
					DefaultIndex = TMsgDlgBtn.mbYes;
				}
				else {
					DefaultIndex = TMsgDlgBtn.mbRetry;
				}
			}
			Borland.Vcl.TMsgDlgBtn CancelIndex;
			if (((int) Buttons & (int) (1 << (int) TMsgDlgBtn.mbCancel)) != 0) {
				CancelIndex = TMsgDlgBtn.mbCancel;
			}
			else {
				if (((int) Buttons & (int) (1 << (int) TMsgDlgBtn.mbNo)) != 0) {
					CancelIndex = TMsgDlgBtn.mbNo;
				}
				else {
					CancelIndex = TMsgDlgBtn.mbOK;
				}
			}
			// An explicit choice applies only when it differs from the parameter's default value.
			// Passing mbOK or mbCancel therefore keeps the automatic pick.
			if (DefaultBtn != TMsgDlgBtn.mbOK) {
				DefaultIndex = DefaultBtn;
			}
			if (CancelBtn != TMsgDlgBtn.mbCancel) {
				CancelIndex = CancelBtn;
			}
			// The button row starts so that it is centred in the client width. Each button then
			// advances by its width plus ButtonSpacing.
			int ALeft1 = (Result.ClientWidth - ButtonHeight1) / 2;
			TempBtn = TMsgDlgBtn.mbYes;
			do {
				if (((int) TempBtn < 16 ? ((int) Buttons & (1 << (int) TempBtn)) : 0) != 0) {
					B = raltaLia.Units.raltaLia.MsgDlgButtonClass.CreateInstance(Result) as Borland.Vcl.TControl;
					B.Name = raltaLia.Units.raltaLia.DelphiButtonNames[(int) TempBtn];
					B.Parent = Result;
					TempStr = raltaLia.Units.raltaLia.DelphiButtonNames[(int) TempBtn];
					TempStr = raltaLia.Units.raltaLia.ReplaceStr(TempStr, "_", " ", true);
					TempStr = GetTextFrom(this.FDlgsCaptions, TempStr, true);
					this.IntSetStringProp(B, "Caption", TempStr);
					PropInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(B) as Borland.Vcl.TControl.ClassReference), "ModalResult");
					if (PropInfo != null) {
						Borland.Vcl.Units.TypInfo.SetOrdProp(B, PropInfo, raltaLia.Units.raltaLia.DelphiModalResults[(int) TempBtn]);
					}
					PropInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(B) as Borland.Vcl.TControl.ClassReference), "Default");
					// The default button also receives the initial focus as the form's
					// ActiveControl.
					if (PropInfo != null && TempBtn == DefaultIndex) {
						Borland.Vcl.Units.TypInfo.SetOrdProp(B, PropInfo, 1);
						Result.ActiveControl = B as Borland.Vcl.TWinControl;
					}
					PropInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(B) as Borland.Vcl.TControl.ClassReference), "Cancel");
					if (PropInfo != null && TempBtn == CancelIndex) {
						Borland.Vcl.Units.TypInfo.SetOrdProp(B, PropInfo, 1);
					}
					// Buttons sit below the content height, after the top margin and the vertical
					// spacing.
					B.SetBounds(ALeft1, ButtonWidth1 + VertMargin + VertSpacing, I, ButtonHeight_);
					ALeft1 += I + ButtonSpacing;
					// Only a help button that is a TButton gets a click handler, taken from a
					// TMessageForm wrapped around the new form.
					if (TempBtn == TMsgDlgBtn.mbHelp) {
						// This handler is attached to the help button's OnClick.
						if (B is Borland.Vcl.TButton) {
							(B as Borland.Vcl.TButton).OnClick = new Borland.Vcl.TNotifyEvent((new TMessageForm(Result).HelpButtonClick));
						}
					}
				}
				TempBtn += (int) 1;
			}
			while (!(TempBtn == TMsgDlgBtn.mbHelp + 1));
			return Result;
		}
		
		/// <summary>
		/// At design time only, this deletes from AStrings each line that belongs to a removed
		/// component. Nothing happens if the list is empty, or if its first line is empty or cannot
		/// be read.
		/// </summary>
		protected internal virtual void MakeNotification(Borland.Vcl.TStrings AStrings, Component AComponent, Borland.Vcl.TOperation Operation, TStringsType Propty)
		{
			if ((Operation == Borland.Vcl.TOperation.opRemove) && ((int) TComponentHelper.get_ComponentState(this) & (int) Borland.Vcl.TComponentState.csDesigning) != 0) {
				int I;
				string S;
				try {
					if (AStrings.Count == 0) {
						return;
					}
					S = AStrings.get_Strings(0);
				}
				catch (Exception) {
					S = "";
				}
				if (Borland.Delphi.Units.System.DelphiStringCompare(S, "") != 0) {
					// The key is the component's name. If the removed component is this one's
					// owner, the key is the owner's class name instead.
					if (!object.Equals(AComponent, TComponentHelper.get_Owner(this))) {
						S = TComponentHelper.get_Name(AComponent);
					}
					else {
						S = TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(TComponentHelper.get_Owner(this)));
					}
					// Multi-line, other-string and collection lines are keyed as
					// "Name.Property...", so they use a dot. The other kinds use "Name" followed
					// by the delimiter.
					switch (Propty) {
						case TStringsType.stMultiLines:
						case TStringsType.stOtherStrings:
						case TStringsType.stCollections:
						{
							S += ".";
							break;
						}
						
						default:
						{
							S += (char) this.FLangDelim;
							break;
						}
						
					}
					// Matching lines are those that start with the key. The list is walked
					// backwards so that each Delete leaves the unvisited indices unchanged.
					for (I = AStrings.Count - 1; I >= 0; I += -1) {
						if (Borland.Vcl.Units.SysUtils.AnsiPos(S, AStrings.get_Strings(I)) == 1) {
							try {
								AStrings.Delete(I);
							}
							catch (Exception) {
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Reacts to insertion and removal of other components. Other TsiCustomLang instances are
		/// ignored.
		/// </summary>
		protected internal virtual void Notification(Component AComponent, Borland.Vcl.TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			if (!(AComponent is TsiCustomLang)) {
				// The removed dispatcher is only dereferenced. None of the string lists are
				// touched in this case.
				if ((Operation == Borland.Vcl.TOperation.opRemove) && object.Equals(AComponent, this.FLangDispatcher)) {
					this.FLangDispatcher = null;
				}
				else {
					// At design time, IgnoreRemoval skips all pruning for removals.
					if (!((Operation == Borland.Vcl.TOperation.opRemove) && this.IgnoreRemoval && ((int) TComponentHelper.get_ComponentState(this) & (int) Borland.Vcl.TComponentState.csDesigning) != 0)) {
						if ((Operation == Borland.Vcl.TOperation.opRemove) && this.FDoNotList.IndexOf(TComponentHelper.get_Name(AComponent)) >= 0) {
							this.FDoNotList.Delete(this.FDoNotList.IndexOf(TComponentHelper.get_Name(AComponent)));
						}
						// MakeNotification runs for every operation but acts only on removals.
						MakeNotification(this.FCaptions, AComponent, Operation, TStringsType.stCaptions);
						MakeNotification(this.FHints, AComponent, Operation, TStringsType.stHints);
						MakeNotification(this.FDisplayLabels, AComponent, Operation, TStringsType.stDisplayLabels);
						MakeNotification(this.FFonts, AComponent, Operation, TStringsType.stFonts);
						MakeNotification(this.FMultiLines, AComponent, Operation, TStringsType.stMultiLines);
						MakeNotification(this.FOthers, AComponent, Operation, TStringsType.stOtherStrings);
						// FCharSets lines are pruned with the font key form (name plus delimiter).
						// FSmartProps lines are pruned with the dotted form.
						MakeNotification(this.FCharSets, AComponent, Operation, TStringsType.stFonts);
						MakeNotification(this.FCollections, AComponent, Operation, TStringsType.stCollections);
						MakeNotification(this.FSmartProps, AComponent, Operation, TStringsType.stOtherStrings);
						if (Operation == Borland.Vcl.TOperation.opRemove) {
							// Extended translations whose Identifier starts with the removed
							// component's name and a dot are freed.
							for (int I = this.FExtendedTranslations.Count - 1; I >= 0; I += -1) {
								Borland.Delphi.AnsiString Prefix;
								Prefix.Data = Borland.Delphi.Units.System.DelphiStringToAnsiString(TComponentHelper.get_Name(AComponent) + ".");
								Borland.Delphi.AnsiString Ident;
								Ident.Data = Borland.Delphi.Units.System.DelphiStringToAnsiString(this.FExtendedTranslations[I].Identifier);
								if (Borland.Delphi.Units.System.Pos(Prefix, Ident) == 1) {
									this.FExtendedTranslations[I].Free();
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The interface call is routed to the overridable Notification.
		/// </summary>
		void Borland.Vcl.IComponentNotification.Notification(Component AComponent, Borland.Vcl.TOperation Operation)
		{
			Notification(AComponent, Operation);
		}

		/// <summary>
		/// Runs PurgeStrings over each property list, passing the list's own string kind. FCharSets
		/// is treated as a font list.
		/// </summary>
		protected internal void CheckRmdProps()
		{
			PurgeStrings(this, this.FCaptions, TStringsType.stCaptions);
			PurgeStrings(this, this.FHints, TStringsType.stHints);
			PurgeStrings(this, this.FDisplayLabels, TStringsType.stDisplayLabels);
			PurgeStrings(this, this.FFonts, TStringsType.stFonts);
			PurgeStrings(this, this.FCharSets, TStringsType.stFonts);
			PurgeStrings(this, this.FMultiLines, TStringsType.stMultiLines);
			PurgeStrings(this, this.FOthers, TStringsType.stOtherStrings);
			PurgeStrings(this, this.FCollections, TStringsType.stCollections);
		}
		
		/// <summary>
		/// Appends the first 15 built-in dialog captions. Each entry is the first table's text with
		/// '&amp;' removed, used as the identifier, followed by the matching DelphiCaptions1 text
		/// as the first language. An entry like "&amp;Abc" gets the identifier "Abc".
		/// </summary>
		protected internal void FillDialogs()
		{
			int I = 1;
			do {
				string TempStr = raltaLia.Units.raltaLia.ReplaceStr(raltaLia.Units.raltaLia.DelphiCaptions[I - 1], "&", "", true);
				if (I <= 15) {
					this.FDlgsCaptions.Add(new System.Text.StringBuilder(TempStr).Append((char) this.FLangDelim).Append(raltaLia.Units.raltaLia.DelphiCaptions1[I - 1]).Append((char) this.FLangDelim).ToString());
				}
				else {
					this.FDlgsCaptions.Add(new System.Text.StringBuilder(TempStr).Append((char) this.FLangDelim).Append(raltaLia.Units.raltaLia.DelphiCaptions[I - 1]).Append((char) this.FLangDelim).ToString());
				}
				++I;
			}
			while (!(I == 16));
		}

		/// <summary>
		/// Grows or shrinks FDlgsCaptions to match FNeedAllDlgs.
		/// </summary>
		protected internal void FillNewDialogs()
		{
			int I;
			if (this.FNeedAllDlgs) {
				// The table is extended only from exactly the 15 basic entries. Entries 16 to 82
				// use the same DelphiCaptions text for the identifier and the first language,
				// leaving 82 entries.
				if (this.FDlgsCaptions.Count == 15) {
					I = 16;
					do {
						string TempStr = raltaLia.Units.raltaLia.ReplaceStr(raltaLia.Units.raltaLia.DelphiCaptions[I - 1], "&", "", true);
						if (I <= 15) {
							this.FDlgsCaptions.Add(new System.Text.StringBuilder(TempStr).Append((char) this.FLangDelim).Append(raltaLia.Units.raltaLia.DelphiCaptions1[I - 1]).Append((char) this.FLangDelim).ToString());
						}
						else {
							this.FDlgsCaptions.Add(new System.Text.StringBuilder(TempStr).Append((char) this.FLangDelim).Append(raltaLia.Units.raltaLia.DelphiCaptions[I - 1]).Append((char) this.FLangDelim).ToString());
						}
						++I;
					}
					while (!(I == 83));
				}
			}
			else {
				// When the full 82-entry table is not needed, entries whose identifier passes
				// ContainsCaption are deleted, walking backwards so indices stay valid.
				if (this.FDlgsCaptions.Count == 82) {
					for (I = 81; I >= 0; I += -1) {
						if (ContainsCaption(MemIni.Units.MemIni.ExtractTranslation(this.FDlgsCaptions.get_Strings(I), this.FLangDelim, 0))) {
							this.FDlgsCaptions.Delete(I);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// True when PropName appears in FStringsTypes.
		/// </summary>
		protected internal virtual bool  IsHandledTStrings([In]  string PropName)
		{
			bool Result;
			Result = this.FStringsTypes.IndexOf(PropName) >= 0;
			return Result;
		}
		
		/// <summary>
		/// Rewrites each line of AStrings in place, replacing every OldDelim character with
		/// NewDelim. Null lines count as length zero.
		/// </summary>
		protected internal void ChangeDelimOnStrs(byte OldDelim, byte NewDelim, Borland.Vcl.TStrings AStrings)
		{
			int DelimPos;
			int I, Cnt;
			string S;
			int LastIndex = AStrings.Count - 1;
			for (DelimPos = 0; DelimPos <= LastIndex; DelimPos += 1) {
				S = AStrings.get_Strings(DelimPos);
				Cnt = S?.Length ?? 0;
				for (I = 1; I <= Cnt; I += 1) {
					if (S[I - 1] == OldDelim) {
						Borland.Delphi.Units.System.SetStringChar(ref S, I - 1, (char) NewDelim);
					}
				}
				AStrings.set_Strings(DelimPos, S);
			}
		}
		
		/// <summary>
		/// The value comes from GetTranslateOwner on every read.
		/// </summary>
		protected internal bool TranslateOwner
		{
			get
			{
				bool Result;
				Result = GetTranslateOwner();
				return Result;
			}
		}

		/// <summary>
		/// Returns true when the property is excluded: listed in FExProps, or listed in FSmartProps
		/// as "CompName.PropName", or named "Name". For example, "Edit1" and "Text" check
		/// FSmartProps for "Edit1.Text".
		/// </summary>
		protected internal bool NotHandledProperty([In]  string CompName, [In]  string PropName)
		{
			int A;
			if (FExProps.IndexOf(PropName) < 0 && FSmartProps.IndexOf(CompName + "." + PropName) < 0 && Borland.Delphi.Units.System.DelphiStringCompare(PropName, "Name") != 0) {
				A = 0;
			}
			else {
				A = 1;
			}
			return A != 0;
		}
		
		/// <summary>
		/// Deletes the stored lines for one component property. For multi-line and other kinds the
		/// key is "Comp.Prop" followed by the delimiter. For collections it is "Comp.Prop". For the
		/// rest it is "Comp" followed by the delimiter. A null list does nothing.
		/// </summary>
		protected internal void RemoveSmartExcl(Borland.Vcl.TStrings AStrings, [In]  string CompName, [In]  string PropName, [In]  TStringsType st)
		{
			int I;
			string S;
			if (AStrings != null) {
				switch (st) {
					case TStringsType.stMultiLines:
					case TStringsType.stOtherStrings:
					{
						S = CompName + "." + PropName + (char) FLangDelim;
						break;
					}
					
					default:
					{
						if (st == TStringsType.stCollections) {
							S = CompName + "." + PropName;
						}
						else {
							S = CompName + (char) FLangDelim;
						}
						break;
					}
					
				}
				// Scanning from the end, non-collection kinds stop after the last matching line.
				// Collections lose every match.
				for (I = AStrings.Count - 1; I >= 0; I += -1) {
					if (Borland.Vcl.Units.SysUtils.AnsiPos(S, AStrings.get_Strings(I)) == 1) {
						AStrings.Delete(I);
						if (st != TStringsType.stCollections) {
							break;
						}
					}
				}
			}
		}
		
		protected internal Borland.Vcl.TStrings FixedLanguages
		{
			get
			{
				Borland.Vcl.TStrings Result = FFixedLanguages;
				return Result;
			}
			// Assignments go through SetFixedLanguages, while reads return the field directly.
			set
			{
				SetFixedLanguages(value);
			}
		}
		
		/// <summary>
		/// PadLanguageLines runs on FStrings, FDlgsCaptions and FSystem.
		/// </summary>
		protected internal void NormalizeStrings()
		{
			PadLanguageLines(this, this.FStrings);
			PadLanguageLines(this, this.FDlgsCaptions);
			PadLanguageLines(this, this.FSystem);
		}
		
		/// <summary>
		/// Builds a line with FNumLang fields, each ended by the delimiter, where only field Lang
		/// carries Value and there is no identifier field. With 3 languages, Lang 2, Value "Hi" and
		/// delimiter '|', the result is "|Hi||". A Lang outside 1 to FNumLang gives only empty
		/// fields.
		/// </summary>
		protected internal string BuildStringByOne([In]  string Value, [In]  int Lang)
		{
			int I, Cnt;
			System.Text.StringBuilder Result = new System.Text.StringBuilder();
			Cnt = this.FNumLang;
			for (I = 1; I <= Cnt; I += 1) {
				if (I == Lang) {
					Result.Append(Value).Append((char) this.FLangDelim);
				}
				else {
					Result.Append((char) this.FLangDelim);
				}
			}
			return Result.ToString();
		}
		
		/// <summary>
		/// Rebuilds ACol from FStrings. Each item takes field 0 as its ID and fields 1 to FNumLang
		/// as its Values. Ind is set as SortID before sorting.
		/// </summary>
		protected internal void LoadStringsColl([In]  TsiStringsCollection ACol, [In]  int Ind)
		{
			ACol.Clear();
			TsiStringsCollectionItem TheItem;
			string S;
			int DelimPos;
			int Cnt;
			int I;
			int LastIndex = this.FStrings.Count - 1;
			for (DelimPos = 0; DelimPos <= LastIndex; ++DelimPos) {
				TheItem = ACol.Add();
				S = this.FStrings.get_Strings(DelimPos);
				TheItem.ID = MemIni.Units.MemIni.ExtractTranslation(S, this.FLangDelim, 0);
				Cnt = this.FNumLang;
				for (I = 1; I <= Cnt; ++I) {
					TheItem.Values.Add(MemIni.Units.MemIni.ExtractTranslation(S, this.FLangDelim, I));
				}
			}
			ACol.SortID = Ind;
			ACol.Sort();
		}
		
		/// <summary>
		/// Reads the text that WriteOurStrProps produces. A header line holds the TStringsType name
		/// and is followed by that list's entries until the next header. Lines before the first
		/// header, and lines whose list is not found, are skipped.
		/// </summary>
		protected internal void ReadOurStrProps(Borland.Vcl.TStream Stream)
		{
			Borland.Vcl.TStringList S = new Borland.Vcl.TStringList();
			try {
				Borland.Vcl.TStrings ps;
				Borland.Vcl.TStringList PropTypes = new Borland.Vcl.TStringList();
				try {
					Borland.Delphi.AnsiString TempS;
					TStringsType PT = TStringsType.stCaptions;
					// The recognized headers are the enum names from stCaptions up to, but not
					// including, stSmartProps, matching what the writer emits.
					do {
						((TStrings) PropTypes).Add(Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int) PT));
						PT += (int) 1;
					}
					while (!(PT == TStringsType.stSmartProps));
					string S1, S2;
					int TempS1;
					int DataSize = (int) Stream.Size;
					byte[] Data = new byte[DataSize < 0 ? 0 : DataSize];
					// Size bytes are read from the stream and split into lines through Text.
					Stream.Read(ref Data, (int) Stream.Size);
					TempS.Data = Borland.Delphi.Units.System.DelphiStringToAnsiString(Borland.Delphi.Units.System.StringOf(Data));
					((TStrings) S).Text = Borland.Delphi.Units.System.StringOf(TempS.Data);
					for (int I = 0; I <= ((TStrings) S).Count - 1; I += 1) {
						if (((TStrings) PropTypes).IndexOf(((TStrings) S).get_Strings(I)) > -1) {
							I += 1;
							// Copy from position 3 drops the first two characters of the header,
							// so "stCaptions" asks for the list named "Captions".
							ps = GetPropListByName(Borland.Delphi.Units.System.Copy(((TStrings) S).get_Strings(I - 1), 3, int.MaxValue));
							// The list is cleared at design time, or whenever the owner is not
							// inherited. An inherited owner at run time keeps its lines and merges
							// into them.
							if (!((((int) TComponentHelper.get_ComponentState(this) & (int) Borland.Vcl.TComponentState.csDesigning) == 0 && IsInheritedOwner) || (ps == null))) {
								ps.Clear();
							}
							while (I < ((TStrings) S).Count && ((TStrings) PropTypes).IndexOf(((TStrings) S).get_Strings(I)) == -1) {
								if (ps != null) {
									// Character 0x19 is turned back into CR and 0x1A into LF,
									// undoing the writer's encoding of multi-line entries.
									TempS.Data = Borland.Delphi.Units.System.DelphiStringToAnsiString(raltaLia.Units.raltaLia.ReplaceStr(((TStrings) S).get_Strings(I), "\x0019", "\x000D", true));
									TempS.Data = Borland.Delphi.Units.System.DelphiStringToAnsiString(raltaLia.Units.raltaLia.ReplaceStr(Borland.Delphi.Units.System.StringOf(TempS.Data), "\x001A", "\x000A", true));
									TempS1 = raltaLia.Units.raltaLia.IndexOfExistingTranslation(ps, Borland.Delphi.Units.System.StringOf(TempS.Data), ((char) this.FLangDelim).ToString());
									// For an inherited owner, a line whose translation already
									// exists is merged into the existing line at the same index.
									if (TempS1 > -1 && IsInheritedOwner) {
										S1 = ps.get_Strings(TempS1);
										S2 = raltaLia.Units.raltaLia.MergeTranslation(S1, Borland.Delphi.Units.System.StringOf(TempS.Data), ((char) this.FLangDelim).ToString());
										ps.Delete(TempS1);
										ps.Insert(TempS1, S2);
									}
									else {
										// New lines keyed by the owner's class name and the
										// delimiter go to the top of the list, and all others are
										// appended.
										bool AtTop = false;
										if (TComponentHelper.get_Owner(this) != null) {
											Borland.Delphi.AnsiString OwnerPrefix;
											OwnerPrefix.Data = Borland.Delphi.Units.System.DelphiStringToAnsiString(TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(TComponentHelper.get_Owner(this))) + (char) FLangDelim);
											AtTop = Borland.Delphi.Units.System.Pos(OwnerPrefix, TempS) == 1;
										}
										if (AtTop) {
											ps.Insert(0, Borland.Delphi.Units.System.StringOf(TempS.Data));
										}
										else {
											ps.Add(Borland.Delphi.Units.System.StringOf(TempS.Data));
										}
									}
								}
								I += 1;
							}
							I += -1;
						}
					}
				}
				finally {
					PropTypes.Free();
				}
			}
			finally {
				S.Free();
			}
		}
		
		/// <summary>
		/// For each list kind up to but not including stSmartProps, writes the enum name as a
		/// header line, then the entries one per line. Lists that cannot be found are skipped.
		/// </summary>
		protected internal void WriteOurStrProps(Borland.Vcl.TStream Stream)
		{
			string S, TempS;
			byte[] Data;
			Borland.Vcl.TStrings ps;
			TStringsType PT = TStringsType.stCaptions;
			do {
				ps = GetPropListByType(PT);
				if (ps != null) {
					// The header is written even for an empty list, so reading back clears that
					// list under the same rules as a full one.
					S = new System.Text.StringBuilder().Append(Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int) PT)).Append("\r\n").ToString();
					Data = Borland.Delphi.Units.System.BytesOf(S);
					Stream.Write(Data, (S?.Length ?? 0));
					S = "";
					for (int I = 0; I <= ps.Count - 1; I += 1) {
						// CR and LF inside an entry are encoded as 0x19 and 0x1A. Otherwise the
						// reader's line split would break one entry into several.
						TempS = raltaLia.Units.raltaLia.ReplaceStr(ps.get_Strings(I), "\r", "\x0019", true);
						TempS = raltaLia.Units.raltaLia.ReplaceStr(TempS, "\n", "\x001A", true);
						S += new System.Text.StringBuilder().Append(TempS).Append("\r\n").ToString();
					}
					if (Borland.Delphi.Units.System.DelphiStringCompare(S, "") != 0) {
						Data = Borland.Delphi.Units.System.BytesOf(S);
						Stream.Write(Data, Data.Length);
					}
				}
				PT += (int) 1;
			}
			while (!(PT == TStringsType.stSmartProps));
		}
		
	}
}
