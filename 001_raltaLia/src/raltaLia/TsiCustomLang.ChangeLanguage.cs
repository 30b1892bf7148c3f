/*
 * Loads delimiter-separated translation lists for an owner form or data module and applies the
 * active language to the owner and the components it holds. Each entry has the form "Name",
 * delimiter, then one field per language, with the delimiter being the character code in
 * FLangDelim. ChangeLanguage sets the owner's own Caption, Hint and Font from entry 0 of the
 * matching list, then passes each list to ApplyStringsTranslation, with FPropForChange limiting
 * which lists run. LoadFromStream fills one list from an INI-format stream, prunes stale entries
 * with DelOldNames and then calls ChangeLanguage unless FDontChange is set. The constructor builds
 * every list that Dispose later frees.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia.Units;

namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TsiCustomLang : Component, IDisposable, Borland.Vcl.IVclComponent, Borland.Vcl.IVclPersistent
	{
		/// <summary>
		/// Read through the component helper on each access; ChangeLanguage does nothing while this
		/// is null.
		/// </summary>
		private Component Owner
		{
			get { return TComponentHelper.get_Owner(this); }
		}

		/// <summary>
		/// Does nothing while FSIBLoading or BlockLanguageChanging is set, or while there is no
		/// owner. Extended translations run either before or after the string lists, depending on
		/// FTranslateExtendedFirst. FOnChangeLanguage fires only after every selected list has been
		/// applied.
		/// </summary>
		public virtual void ChangeLanguage()
		{
			bool isTestMode;
			int prid;
			TFont fnt;
			string str;
			string s;

			if (!FSIBLoading && ((Owner != null) && (!BlockLanguageChanging)))
			{
				// Test mode can only come from the dispatcher's TestModeInfo; without a dispatcher
				// it is off.
				if ((FLangDispatcher != null) && (FLangDispatcher.TestModeInfo.Active))
				{
					isTestMode = true;
				}
				else
				{
					isTestMode = false;
				}
				// The current charset is refreshed before any text is written to the owner or its
				// components.
				UpdateCurrentCharset();
				// Extended translations run only on a full refresh (FPropForChange is -1), here or
				// at the matching check near the end, never on both.
				if (FTranslateExtendedFirst && FPropForChange == -1)
				{
					ChangeLangForExtended();
				}

				try
				{
					// The owner's caption comes only from entry 0, and only when that entry names
					// the owner's class. It is skipped when "Class.Caption" is listed in
					// FSmartProps or when the owner has no string Caption property.
					if (FCaptions.Count > 0 && TranslateOwner && FSmartProps.IndexOf(TObjectHelper.ClassName(Owner) + ".Caption") < 0 && ObjectHasProperty(Owner, "Caption", "", (TTypeKinds)raltaLia.Units.raltaLia.tkStrings))
					{
						str = FCaptions[0];
						// The name is the text before the first delimiter, e.g. "TForm1" from
						// "TForm1", delimiter, "Hello", delimiter. If no delimiter is present, Pos
						// returns 0 and Copy returns an empty name, which fails the comparison.
						if (raltaLia.Units.raltaLia.siCompareText(Copy(str, 1, Pos(((char)FLangDelim).ToString(), str) - 1), TObjectHelper.ClassName(Owner)) == 0)
						{
							s = IntExtractTranslation(str, FLangDelim, FActLang);
							// In test mode, an empty field for any language after the first is
							// replaced by a generated test string instead of being left empty.
							if (isTestMode && string.IsNullOrEmpty(s) && FActLang > 1) s = CreateStrForTestMode(str, FLangDelim);
							// With ttGetDefault, an empty result falls back to GetTextFromByIndex
							// on entry 0. A result that is still empty leaves the owner's property
							// unchanged.
							if ((string.IsNullOrEmpty(s)) && (FTranslateType == TTranslateType.ttGetDefault))
								s = GetTextFromByIndex(FCaptions, 0, true);
							if (!string.IsNullOrEmpty(s)) SetObjectStrProperty(Owner, "Caption", s);
						}
					}
					// Same steps as the caption block above, applied to the owner's Hint from
					// entry 0 of FHints.
					if (FHints.Count > 0 && TranslateOwner && FSmartProps.IndexOf(TObjectHelper.ClassName(Owner) + ".Hint") < 0 && ObjectHasProperty(Owner, "Hint", "", (TTypeKinds)raltaLia.Units.raltaLia.tkStrings))
					{
						str = FHints[0];
						if (raltaLia.Units.raltaLia.siCompareText(Copy(str, 1, Pos(((char)FLangDelim).ToString(), str) - 1), TObjectHelper.ClassName(Owner)) == 0)
						{
							s = IntExtractTranslation(str, FLangDelim, FActLang);
							if (isTestMode && string.IsNullOrEmpty(s) && FActLang > 1) s = CreateStrForTestMode(str, FLangDelim);
							if ((string.IsNullOrEmpty(s)) && (FTranslateType == TTranslateType.ttGetDefault))
								s = GetTextFromByIndex(FHints, 0, true);
							if (!string.IsNullOrEmpty(s)) SetObjectStrProperty(Owner, "Hint", s);
						}
					}
				}
				catch(Exception e)
				{
				}
				// One frame carrying the test-mode flag is passed by ref to every
				// ApplyStringsTranslation call below, so those calls share its state.
				TestModeState frame = new TestModeState { TestMode = isTestMode };


				// FPropForChange selects a single list: 0 captions, 1 hints, 2 display labels, 3
				// or 10 fonts, 4 multi-lines, 7 other strings, 8 locales, 9 collections. -1 runs
				// them all.
				if (FPropForChange == -1 || FPropForChange == 0) ApplyStringsTranslation(ref frame, this, FCaptions, TStringsType.stCaptions);
				if (FPropForChange == -1 || FPropForChange == 1) ApplyStringsTranslation(ref frame, this, FHints, TStringsType.stHints);
				if (FPropForChange == -1 || FPropForChange == 2) ApplyStringsTranslation(ref frame, this, FDisplayLabels, TStringsType.stDisplayLabels);

				if (FPropForChange == -1 || FPropForChange == 3 || FPropForChange == 10)
				{
					// FDontHandleFonts is set by the constructor when the owner has no Font
					// property of class TFont.
					if (!FDontHandleFonts) ApplyStringsTranslation(ref frame, this, FFonts, TStringsType.stFonts);
				}

				// Unlike the lists around it, the owner's own font is not gated by FPropForChange,
				// so it runs on every call that passes the initial guard.
				if (FFonts.Count > 0 && TranslateOwner && FSmartProps.IndexOf(TObjectHelper.ClassName(Owner) + ".Font") < 0 && ObjectHasProperty(Owner, "Font", "TFont", TTypeKinds.tkClass))
				{
					str = FFonts[0];
					if (raltaLia.Units.raltaLia.siCompareText(Copy(str, 1, Pos(((char)FLangDelim).ToString(), str) - 1), TObjectHelper.ClassName(Owner)) == 0)
					{
						// Here the field is a font face name. It uses ExtractTranslation and gets
						// no test-mode placeholder, unlike captions and hints.
						s = MemIni.Units.MemIni.ExtractTranslation(str, FLangDelim, FActLang);
						if (string.IsNullOrEmpty(s) && FTranslateType == TTranslateType.ttGetDefault)
							s = GetTextFromByIndex(FFonts, 0, true);
						if (!string.IsNullOrEmpty(s))
						{
							fnt = raltaLia.Units.raltaLia.siGetObjectProp(Owner, Borland.Vcl.Units.TypInfo.GetPropInfo(Owner, "Font", default(TTypeKinds))) as TFont;
							fnt.Name = s;
						}
						// Looks up the charset name for the owner's class in the active language,
						// then compares it ordinally against CHARSETSTR entries 0 to 18. The first
						// match sets Charset from the parallel CHARSETVALS entry; no match leaves
						// the charset as it is.
						s = GetStringValue(FCharSets, TObjectHelper.ClassName(Owner), FActLang);
						for (prid = 1; prid < 20; prid++)
						{
							if (string.CompareOrdinal(raltaLia.Units.raltaLia.CHARSETSTR[prid - 1], s) == 0)
							{
								fnt = raltaLia.Units.raltaLia.siGetObjectProp(Owner, Borland.Vcl.Units.TypInfo.GetPropInfo(Owner, "Font", default(TTypeKinds))) as TFont;
								fnt.Charset = (TFontCharset)raltaLia.Units.raltaLia.CHARSETVALS[prid - 1];
								break;
							}

						}
					}
				}
				if (FPropForChange == -1 || FPropForChange == 4) ApplyStringsTranslation(ref frame, this, FMultiLines, TStringsType.stMultiLines);

				if (FPropForChange == -1 || FPropForChange == 7) ApplyStringsTranslation(ref frame, this, FOthers, TStringsType.stOtherStrings);

				if (FPropForChange == -1 || FPropForChange == 8)
				{
					// Locale strings are applied only when FSysChange is set, even on a full
					// refresh.
					if (FSysChange) ApplyStringsTranslation(ref frame, this, FSystem, TStringsType.stLocales);
				}

				if (FPropForChange == -1 || FPropForChange == 9) ApplyStringsTranslation(ref frame, this, FCollections, TStringsType.stCollections);
				if (!FTranslateExtendedFirst && FPropForChange == -1)
				{
					ChangeLangForExtended();
				}
				// Fires only when the initial guard passed, after every selected list has been
				// applied.
				if (FOnChangeLanguage != null) FOnChangeLanguage(this);
			}
		}

		/// <summary>
		/// Throws if the owner already holds a TsiCustomLang. The check runs before
		/// TComponentHelper.Create registers this instance with the owner, so the new instance
		/// never counts against itself.
		/// </summary>
		public TsiCustomLang(Component AOwner)
		{
			// Fifteen slots: 0 to 10 copy the current SysUtils formatting values, 11 to 14 hold
			// comma-joined short and long month and day names.
			MyLocales = new System.String[15];
			FSIBLoading = false;
			FDontFireChanging = false;

			int i;
			if (AOwner != null)
			{
				for (i = 0; i <= TComponentHelper.get_ComponentCount(AOwner) - 1; i++)
				{
					if (TComponentHelper.get_Components(AOwner, i) is TsiCustomLang) throw new Exception("Only one TsiCustomLang component per Form/DataModule allowed!");
				}
			}

			TComponentHelper.Create(this, AOwner);

			FLangDispatcher = null;

			// Defaults are one language (number 1), all lists on change (-1), and a delimiter of
			// character code 1.
			FActLang = 1;
			FNumLang = 1;
			FPropForChange = -1;
			FSysChange = false;
			FDontChange = false;
			FLangDelim = 1;
			FVersion = "6.4";
			FTranslateType = TTranslateType.ttNoChange;

			FCaptions = new TStringList();
			FHints = new TStringList();
			FDisplayLabels = new TStringList();
			FStrings = new TStringList();
			FFonts = new TStringList();
			FMultiLines = new TStringList();
			FOthers = new TStringList();
			FDlgsCaptions = new TStringList();
			FSystem = new TStringList();
			FCharSets = new TStringList();
			FCollections = new TStringList();
			FDoNotList = new TStringList();
			FLangNames = new TStringList();
			// A single placeholder language name gives FLanguage an entry before any data is
			// loaded.
			FLangNames.Add("Language N1");
			FLanguage = FLangNames[0];
			FillDialogs();

			MyLocales[0] = SysUtils.CurrencyString;
			MyLocales[1] = SysUtils.ThousandSeparator;
			MyLocales[2] = SysUtils.DecimalSeparator;
			MyLocales[3] = SysUtils.DateSeparator;
			MyLocales[4] = SysUtils.ShortDateFormat;
			MyLocales[5] = SysUtils.LongDateFormat;
			MyLocales[6] = SysUtils.TimeSeparator;
			MyLocales[7] = SysUtils.TimeAMString;
			MyLocales[8] = SysUtils.TimePMString;
			MyLocales[9] = SysUtils.ShortTimeFormat;
			MyLocales[10] = SysUtils.LongTimeFormat;
			MyLocales[11] = "";
			// Each name is appended with a trailing comma, then Remove drops the last comma; names
			// "A" and "B" give "A,B," and then "A,B".
			for (i = 1; i <= 12; i++)
			{
				MyLocales[11] += SysUtils.ShortMonthNames[i - 1] + ",";
			}
			MyLocales[11] = MyLocales[11].Remove(MyLocales[11].Length - 1);
			MyLocales[12] = "";
			for (i = 1; i <= 12; i++)
			{
				MyLocales[12] += SysUtils.LongMonthNames[i - 1] + ",";
			}
			MyLocales[12] = MyLocales[12].Remove(MyLocales[12].Length - 1);
			MyLocales[13] = "";
			for (i = 1; i <= 7; i++)
			{
				MyLocales[13] += SysUtils.ShortDayNames[i - 1] + ",";
			}
			MyLocales[13] = MyLocales[13].Remove(MyLocales[13].Length - 1);
			MyLocales[14] = "";
			for (i = 1; i <= 7; i++)
			{
				MyLocales[14] += SysUtils.LongDayNames[i - 1] + ",";
			}
			MyLocales[14] = MyLocales[14].Remove(MyLocales[14].Length - 1);

			FOptions = default(TsiLangOptions);
			FNeedAllDlgs = false;
			FChangingCursor = (TCursor)(-1);
			FExProps = new TStringList();
			FRaiseExc = false;
			FOverrideActionsValues = false;
			FStringsTypes = new TStringList();
			// FStringsTypes receives the first two AdditionalNames entries, each converted from
			// its Data bytes with StringOf.
			for (i = 1; i <= 2; i++)
			{
				FStringsTypes.Add(Borland.Delphi.Units.System.StringOf(raltaLia.Units.raltaLia.AdditionalNames[i - 1].Data));
			}
			FSmartProps = new TStringList();
			FOnInher = false;
			FFixedLanguages = new TStringList();
			// Both string collections and the extended items receive this component as their
			// owner, and Dispose frees them.
			FStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.Instance, this);
			FLangStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.Instance, this);
			FExtendedTranslations = new TsiExtendedItems(TsiExtendedItem.ExtendedItemFactory.Instance, this);
			FResourceLanguageIndex = 1;
			IgnoreRemoval = false;
			if (AOwner != null)
			{
				// Fonts are skipped later only when an owner exists and lacks a Font property of
				// class TFont; with no owner, fonts stay handled.
				FDontHandleFonts = !ObjectHasProperty(AOwner, "Font", "TFont", TTypeKinds.tkClass);
			}
			else FDontHandleFonts = false;

			FTranslateExtendedFirst = false;
			DoNotEmptyStream = false;
			FUseInheritedData = false;
			FUseDefaultLanguage = false;
			FDefaultLanguage = 1;
			FAutoSkipEmpties = true;
			// Assigning Text splits the block at each CR LF, giving one property name per list
			// item.
			FExProps.Text = "Category\r\n" +
			"SecondaryShortCuts\r\n" +
			"HelpKeyword\r\n" +
			"InitialDir\r\n" +
			"HelpKeyword\r\n" +
			"ActivePage\r\n" +
			"ImeName\r\n" +
			"DefaultExt\r\n" +
			"FileName\r\n" +
			"FieldName\r\n" +
			"PickList\r\n" +
			"DisplayFormat\r\n" +
			"EditMask\r\n" +
			"KeyList\r\n" +
			"LookupDisplayFields\r\n" +
			"DropDownSpecRow\r\n" +
			"TableName\r\n" +
			"DatabaseName\r\n" +
			"IndexName\r\n" +
			"MasterFields";
			CurrentCharset = TFontCharset.DEFAULT_CHARSET;
			FStoreAsUTF8 = false;
			UsedInCPP = raltaLia.Units.raltaLia.siLang_Def_UsedInCpp;
			BlockLanguageChanging = false;
			// Outside design time, and unless a global atom with this name exists, a yes/no
			// warning dialog appears; Yes opens a web page through the shell.
			if (!((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == TComponentState.csDesigning))
			{
				if ((Borland.Vcl.Units.Windows.GlobalFindAtom("@SICHECK") == 0) && (Borland.Vcl.Units.Dialogs.MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order the full version now?", TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == Borland.Vcl.Units.Controls.mrYes))
				{
					Borland.Vcl.Units.ShellAPI.ShellExecute(Borland.Vcl.Units.Windows.GetDesktopWindow(), "open", "http://www.vendor.example/order.html", "", "", Borland.Vcl.Units.Windows.SW_SHOWNORMAL);
				}
			}
		}

		/// <summary>
		/// Disposed_ makes a second call a no-op. The dispatcher reference is dropped first so it
		/// no longer points at this instance. FTmpStrings is created lazily by DelOldNames, so it
		/// may still be null here.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				if (FLangDispatcher != null)
				{
					FLangDispatcher.RemovePossibleReference(this);
				}
				FLangNames.Free();
				FCaptions.Free();
				FHints.Free();
				FDisplayLabels.Free();
				FStrings.Free();
				FFonts.Free();
				FMultiLines.Free();
				FDlgsCaptions.Free();
				FOthers.Free();
				FSystem.Free();
				FCharSets.Free();
				FCollections.Free();
				FDoNotList.Free();
				FExProps.Free();
				if (FTmpStrings != null) FTmpStrings.Free();
				FStringsTypes.Free();
				FSmartProps.Free();
				FFixedLanguages.Free();
				FStringsColl.Free();
				FLangStringsColl.Free();
				FExtendedTranslations.Free();
				base.Dispose();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Moves entries whose component, or whose collection item, no longer exists into
		/// FTmpStrings and removes them from AStrings. With FAutoSkipEmpties it also drops entries
		/// with no text in any language. The first test relies on enum order: every kind up to
		/// stMultiLines, and every kind from stOtherStrings on except stLocales.
		/// </summary>
		public void DelOldNames(TStrings AStrings, TStringsType Propty)
		{
			TsiPropInfoList PropsInfo;
			int i, pri, len;
			string s;
			string s1;
			Component comp;
			object parent;
			bool isChild;
			int index;

			if (((byte)Propty <= (byte)TStringsType.stMultiLines) ||
					(((byte)Propty >= (byte)TStringsType.stOtherStrings) && (Propty != TStringsType.stLocales)))
			{
				if (FTmpStrings == null)
				{
					FTmpStrings = new TStringList();
				}
				// Collection keys look like "Comp.Prop[n].Field" or
				// "Comp.Properties.Prop[n].Field". For "Grid1.Columns[3].Title", s1 becomes
				// "Grid1", s becomes "Columns", and arrindex becomes 3.
				if (Propty == TStringsType.stCollections)
				{
					for (i = 0; i <= AStrings.Count - 1; i++)
					{
						s = Copy(AStrings[i], 1, Pos(((char)FLangDelim).ToString(), AStrings[i]) - 1);
						s1 = Copy(s, 1, Pos(".", s) - 1);
						if (TComponentHelper.FindComponent(Owner, s1) == null)
						{
							FTmpStrings.Add(AStrings[i]);
							AStrings.Delete(i);
							// Decrementing after Delete makes the for-loop increment revisit the
							// same index, which now holds the next entry.
							i--;
							continue;
						}
						s = Copy(s, Pos(".", s) + 1, Int32.MaxValue);
						bool useProperties = false;
						if (Pos("Properties.", s) != 1)
						{
							s = Copy(s, 1, Pos(".", s) - 1);
						}
						else
						{
							useProperties = true;
							// Removes the leading "Properties." so that
							// "Properties.Items[0].Caption" continues as "Items[0].Caption".
							DeleteStr(ref s, 1, Pos(".", s));
							s = Copy(s, 1, Pos(".", s) - 1);
						}
						int arrindex = SysUtils.StrToInt(Copy(s, Pos("[", s) + 1, s.Length - Pos("[", s) - 1));
						s = Copy(s, 1, Pos("[", s) - 1);
						if (useProperties)
						{
							parent = TComponentHelper.FindComponent(Owner, s1);
							// With the Properties form, the collection is looked up on the
							// component's Properties object rather than on the component itself.
							parent = raltaLia.Units.raltaLia.siGetObjectProp(parent, Borland.Vcl.Units.TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(parent)), "Properties"));
						}
						else
						{
							parent = TComponentHelper.FindComponent(Owner, s1);
						}
						PropsInfo = new TsiPropInfoList(parent, TTypeKinds.tkInteger | TTypeKinds.tkChar |
								TTypeKinds.tkEnumeration | TTypeKinds.tkFloat | TTypeKinds.tkString | TTypeKinds.tkSet |
								TTypeKinds.tkClass | TTypeKinds.tkWChar | TTypeKinds.tkLString | TTypeKinds.tkWString |
								TTypeKinds.tkVariant | TTypeKinds.tkArray | TTypeKinds.tkRecord | TTypeKinds.tkInterface |
								TTypeKinds.tkInt64 | TTypeKinds.tkDynArray);
						try
						{
							for (pri = 0; pri <= PropsInfo.Count - 1; pri++)
							{
								if ((string.CompareOrdinal(PropsInfo[pri].Name, s) == 0) &&
										(raltaLia.Units.raltaLia.siGetObjectProp(parent, PropsInfo[pri]) is TCollection))
								{
									// An index at or past the collection's current count is stale,
									// e.g. index 3 when the collection holds 3 items.
									if (arrindex >= ((TCollection)raltaLia.Units.raltaLia.siGetObjectProp(parent, PropsInfo[pri])).Count)
									{
										FTmpStrings.Add(AStrings[i]);
										AStrings.Delete(i);
										i--;
									}
									break;
								}
							}
						}
						finally
						{
							PropsInfo.Free();
						}
					}

					// An entry is dropped when trimming removed at least FNumLang + 1 characters,
					// meaning it is only a name plus delimiters. Trim strips control characters
					// such as a delimiter of code 1. With FNumLang 2, "Btn1" plus three delimiters
					// has length 7, trims to 4, and 4 <= 7 - 3 removes it.
					if (FAutoSkipEmpties)
					{
						i = AStrings.Count - 1;
						while (i >= 0)
						{
							s = SysUtils.Trim(AStrings[i]);
							len = (s == null) ? 0 : s.Length;

							s = AStrings[i];
							if (len <= ((s == null) ? 0 : s.Length) - FNumLang - 1)
							{
								AStrings.Delete(i);
							}

							i--;
						}
					}
				}
				else
				{
					// For captions, hints, fonts and charsets, entry 0 may belong to the owner
					// itself rather than to a child component. It is kept only when the owner
					// actually has the matching property.
					if (((byte)Propty < (byte)TStringsType.stDisplayLabels) ||
							((byte)Propty == (byte)TStringsType.stFonts) ||
							((byte)Propty == (byte)TStringsType.stCharSets))
					{
						isChild = true;
					}
					else isChild = false;

					if (isChild)
					{
						switch (Propty)
						{
							case TStringsType.stCaptions:
								if (!ObjectHasProperty(Owner, "Caption", "", (TTypeKinds)raltaLia.Units.raltaLia.tkStrings)) isChild = false;
								break;
							case TStringsType.stHints:
								if (!ObjectHasProperty(Owner, "Hint", "", (TTypeKinds)raltaLia.Units.raltaLia.tkStrings)) isChild = false;
								break;
							case TStringsType.stFonts:
							case TStringsType.stCharSets:
								if (!ObjectHasProperty(Owner, "Font", "TFont", TTypeKinds.tkClass)) isChild = false;
								break;
						}
					}

					// When the owner's caption or hint is the same as its action's, its own entry
					// 0 is deleted. Clearing isChild then makes the scan below start at index 0.
					if (((byte)Propty < (byte)TStringsType.stDisplayLabels) && (isChild) && IsSameAsAction(Owner, Propty))
					{
						if (AStrings.Count > 0 && Pos(TObjectHelper.ClassName(Owner) + ((char)FLangDelim).ToString(), AStrings[0]) > 0)
						{
							AStrings.Delete(0);
							isChild = false;
						}
					}
					comp = Owner;

					// An owner entry at index 0 is skipped, because FindComponent would not find
					// the owner among its own components.
					if (isChild) index = 1;
					else index = 0;

					while (index <= AStrings.Count - 1)
					{
						s = Copy(AStrings[index], 1, Pos(((char)FLangDelim).ToString(), AStrings[index]) - 1);
						// For these kinds the key is "Comp.Prop...", so only the text before the
						// first dot is checked, and the owner's class name is accepted too.
						if ((Propty == TStringsType.stMultiLines) ||
								(Propty == TStringsType.stOtherStrings) ||
								(Propty == TStringsType.stCollections) ||
								(Propty == TStringsType.stListView_TreeView_Items))
						{
							s = Copy(s, 1, Pos(".", s) - 1);
							if (!((string.CompareOrdinal(TObjectHelper.ClassName(Owner), s) == 0) ||
									(TComponentHelper.FindComponent(Owner, s) != null)))
							{
								FTmpStrings.Add(AStrings[index]);
								AStrings.Delete(index);
								// Index is not advanced, because Delete shifts the next entry into
								// this slot.
								continue;
							}
						}
						else
						{
							if (TComponentHelper.FindComponent(Owner, s) == null)
							{
								FTmpStrings.Add(AStrings[index]);
								AStrings.Delete(index);
								continue;
							}
						}
						comp = TComponentHelper.FindComponent(Owner, s);

						// Caption and hint entries of components that match their action are
						// deleted outright, without being kept in FTmpStrings.
						if (((byte)Propty < (byte)TStringsType.stDisplayLabels) && IsSameAsAction(comp, Propty)) AStrings.Delete(index);
						else index++;
					}

					if (FAutoSkipEmpties)
					{
						i = AStrings.Count - 1;
						while (i >= 0)
						{
							// The same emptiness test as in the collections branch, measured with
							// SpecialTrim.
							s = SpecialTrim(AStrings[i]);
							len = (s == null) ? 0 : s.Length;

							s = AStrings[i];
							if (len <= ((s == null) ? 0 : s.Length) - FNumLang - 1)
							{
								AStrings.Delete(i);
							}

							i--;
						}
					}
				}
			}
		}

		/// <summary>
		/// Drops the two-letter prefix of the enum name, so stCaptions looks up the published
		/// property "Captions".
		/// </summary>
		public virtual TStrings GetPropListByType(TStringsType PropType)
		{
			TStrings Result;
			string s;
			s = Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int)PropType);
			s = Copy(s, 3, Int32.MaxValue);
			Result = GetPropListByName(s);
			return Result;
		}

		/// <summary>
		/// Returns null when no published property has this name or when its value is not a
		/// TStrings.
		/// </summary>
		public TStrings GetPropListByName(string AName)
		{
			TsiPropInfoList PropsInfo;
			System.Reflection.MemberInfo ValProp;
			TStrings Result;
			PropsInfo = new TsiPropInfoList(this, TTypeKinds.tkInteger | TTypeKinds.tkChar |
					TTypeKinds.tkEnumeration | TTypeKinds.tkFloat | TTypeKinds.tkString | TTypeKinds.tkSet |
					TTypeKinds.tkClass | TTypeKinds.tkWChar | TTypeKinds.tkLString | TTypeKinds.tkWString |
					TTypeKinds.tkVariant | TTypeKinds.tkArray | TTypeKinds.tkRecord | TTypeKinds.tkInterface |
					TTypeKinds.tkInt64 | TTypeKinds.tkDynArray);
			try
			{
				Result = null;
				ValProp = PropsInfo.Find(AName);
				if (ValProp != null)
				{
					Result = raltaLia.Units.raltaLia.siGetObjectProp(this, ValProp) as TStrings;
				}
			}
			finally
			{
				PropsInfo.Free();
			}
			return Result;
		}

		/// <summary>
		/// Uses 1-based positions and returns 0 when SubStr is absent, which the callers pass to
		/// Copy as a length of -1.
		/// </summary>
		private static int Pos(string SubStr, string S)
		{
			return Borland.Delphi.Units.System.Pos(SubStr, S);
		}

		/// <summary>
		/// Copies with 1-based indexing and clamps out-of-range values instead of throwing, e.g.
		/// Copy("abc", 2, 99) gives "bc" and a count of 0 or less gives "".
		/// </summary>
		private static string Copy(string S, int Index, int Count)
		{
			if (S == null) return "";
			if (Index < 1) Index = 1;
			if (Index > S.Length || Count <= 0) return "";
			if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
			return S.Substring(Index - 1, Count);
		}

		/// <summary>
		/// Leaves S unchanged when the index is out of range or the count is not positive, and
		/// trims an overlong count to the end of the string.
		/// </summary>
		private static void DeleteStr(ref string S, int Index, int Count)
		{
			if (S == null || Index < 1 || Index > S.Length || Count <= 0) return;
			if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
			S = S.Remove(Index - 1, Count);
		}
        /// <summary>
        /// Returns the number of keys read from the section for PropType, or -1 when no list exists
        /// for that kind or reading throws. With CanRewrite the list is cleared first; otherwise
        /// the loaded entries are appended.
        /// </summary>
        public virtual int LoadFromStream(TStringsType PropType, TStream AStream, bool CanRewrite)
        {
            int result = -1;
            // The section name is taken from IniNames by the enum's ordinal.
            string IniName = raltaLia.Units.raltaLia.IniNames[(int)PropType];
            TStrings propStrings = GetPropListByType(PropType);
            if (propStrings != null)
            {
                TStrings PropStrings = propStrings;
                if (CanRewrite)
                {
                    PropStrings.Clear();
                }
                TStringList sl = new TStringList();
                TStrings Lines = new TStringList();
                MemIni.TMemIniFile mfile = new MemIni.TMemIniFile("");
                try
                {

                    // The stream is rewound and read in full, so its current position does not
                    // matter.
                    AStream.Position = 0;
                    Lines.LoadFromStream(AStream);
                    mfile.SetStrings(Lines);
                    Lines.Clear();
                    string delim;
                    // Values in the file separate languages with this text marker, which is later
                    // replaced by the FLangDelim character.
                    delim = mfile.ReadString("OPTIONS", "DELIMITER", "~!@#");
                    int i = 1;
                    // Names are read as Language_1, Language_2 and so on until the first empty
                    // one. The existing names are cleared only when the section exists, so a
                    // stream without it keeps them.
                    if (mfile.SectionExists("Language names - for internal use only!"))
                        FLangNames.Clear();
                    while (true)
                    {
                        string str = mfile.ReadString("Language names - for internal use only!", "Language_" + SysUtils.IntToStr(i), "");
                        if (string.CompareOrdinal(str, "") != 0)
                            FLangNames.Add(str);
                        i++;
                        if (string.CompareOrdinal(str, "") == 0)
                            break;
                    }
                    // The language count follows the loaded names, and the empty-entry test in
                    // DelOldNames depends on it.
                    FNumLang = FLangNames.Count;
                    FFixedLanguages.Clear();
                    for (i = 1; i <= FNumLang; i++)
                    {
                        bool b = mfile.ReadBool("OPTIONS", "Language_Fixed" + SysUtils.IntToStr(i), false);
                        if (b == true)
                            FFixedLanguages.Add(FLangNames[i - 1]);
                    }
                    sl.Duplicates = TDuplicates.dupIgnore;
                    mfile.ReadSection(IniName, Lines);
                    string s1 = SysUtils.AnsiUpperCase(sl.Text);
                    for (i = 0; i <= Lines.Count - 1; i++)
                    {
                        if (MemIni.Units.MemIni.SearchBM(SysUtils.AnsiUpperCase(Lines[i]) + "\r\n", s1) == 0)
                        {
                            sl.Add(Lines[i]);
                        }
                    }
                    // Additional strings
                    for (i = 0; i <= sl.Count - 1; i++)
                    {
                        s1 = sl[i] + ((char)FLangDelim).ToString();
                        if (PropType == TStringsType.stCollections ||
                            PropType == TStringsType.stListView_TreeView_Items)
                        {
                            // this works because string can't contain '+' anyway
                            s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "-", "[", false);
                            s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "+", "]", false);
                        }
                        // Only keys that start, case-insensitively, with the owner's Name or type
                        // name followed by a dot are loaded; all others are ignored.
                        if (SysUtils.AnsiPos(SysUtils.UpperCase(TComponentHelper.get_Name(TComponentHelper.get_Owner(this))) + ".", SysUtils.UpperCase(s1)) == 1 || SysUtils.AnsiPos(SysUtils.UpperCase(TComponentHelper.get_Owner(this).GetType().Name) + ".", SysUtils.UpperCase(s1)) == 1)
                        {
                            // is_class is true when the key does not start with the owner's Name,
                            // case-sensitively. In that case the type-name prefix is stripped;
                            // e.g. with owner "Form1", "Form1.Button1" becomes "Button1" plus a
                            // delimiter.
                            bool is_class = (SysUtils.AnsiPos(TComponentHelper.get_Name(TComponentHelper.get_Owner(this)) + ".", s1) != 1);
                            if (is_class)
                            {
                                s1 = Copy(s1, (TComponentHelper.get_Owner(this).GetType().Name?.Length ?? 0) + 2, int.MaxValue);
                            }
                            else
                            {
                                s1 = Copy(s1, (TComponentHelper.get_Name(TComponentHelper.get_Owner(this))?.Length ?? 0) + 2, int.MaxValue);
                            }
                            // The component name checked against FDoNotList is the text before the
                            // first dot, or the whole key without its trailing delimiter when
                            // there is no dot.
                            if (SysUtils.AnsiPos(".", s1) == 0)
                            {
                                if (FDoNotList.IndexOf(Copy(s1, 1, (s1?.Length ?? 0) - 1)) > -1) continue;
                            }
                            else
                            {
                                if (FDoNotList.IndexOf(Copy(s1, 1, SysUtils.AnsiPos(".", s1) - 1)) > -1) continue;
                            }
                            // The default "ÿ" marks a missing key, so a present but empty value
                            // still produces an entry.
                            string t = mfile.ReadString(IniName, sl[i], "ÿ");
                            if (string.CompareOrdinal(t, "ÿ") != 0)
                            {
                                // A value with no marker is written twice; "Hi" gives "Button1",
                                // delimiter, "Hi", delimiter, "Hi", and then a final delimiter.
                                if (SysUtils.AnsiPos(delim, t) == 0)
                                {
                                    s1 = s1 + t + ((char)FLangDelim).ToString();
                                };
                                t = raltaLia.Units.raltaLia.ReplaceStr(t, delim, ((char)FLangDelim).ToString(), true);
                                s1 += t;
                                // Characters 0x19 and 0x1A in the file become CR and LF, which
                                // restores multi-line text.
                                s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "\x19", "\r", true);
                                s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "\x1A", "\n", true);
                                if (string.CompareOrdinal(s1, "") != 0)
                                {
                                    // Every entry ends with a delimiter, so the last language
                                    // field is closed like the others.
                                    if (s1[(s1?.Length ?? 0) - 1] != FLangDelim)
                                    {
                                        s1 = s1 + ((char)FLangDelim).ToString();
                                    }
                                }
                                // An entry naming the owner itself goes to index 0, where
                                // ChangeLanguage and DelOldNames expect it; all other entries are
                                // appended.
                                if (is_class)
                                {
                                    if (SysUtils.AnsiPos(SysUtils.AnsiUpperCase(TComponentHelper.get_Owner(this).GetType().Name) + ((char)FLangDelim).ToString(), SysUtils.AnsiUpperCase(s1)) != 1)
                                    {
                                        PropStrings.Add(s1);
                                    }
                                    else
                                    {
                                        PropStrings.Insert(0, s1);
                                    }
                                }
                                else
                                {
                                    if (SysUtils.AnsiPos(SysUtils.AnsiUpperCase(TComponentHelper.get_Name(TComponentHelper.get_Owner(this))) + ((char)FLangDelim).ToString(), SysUtils.AnsiUpperCase(s1)) != 1)
                                    {
                                        PropStrings.Add(s1);
                                    }
                                    else
                                    {
                                        PropStrings.Insert(0, s1);
                                    }
                                }
                            }
                        }
                    }
                    // The list is fetched again and pruned with DelOldNames. For stStrings,
                    // UpdateStrCollections also runs before the language is applied.
                    if (!FDontChange)
                    {
                        propStrings = GetPropListByType(PropType);
                        if (propStrings != null)
                        {
                            DelOldNames(propStrings, PropType);
                        }
                        if (PropType == TStringsType.stStrings)
                            UpdateStrCollections();
                        ChangeLanguage();
                    }
                    // Counts every key read, including keys that were skipped by the owner and
                    // FDoNotList checks.
                    result = sl.Count;
                }
                catch (Exception)
                {
                    // a stream that cannot be read leaves the result at -1
                }
                finally
                {
                    // The reader and both temporary lists are freed on success and on failure
                    // alike.
                    mfile.Free();
                    Lines.Free();
                    sl.Free();
                }
            }
            return result;
        }
	}
}
