/*
 * Implements a translation component that keeps one string list per kind of translated property
 * (captions, hints, fonts, multi-line values and others) and a few shared lists such as dialog
 * captions and system strings. Each entry is a record split by the FLangDelim character: field 0
 * is the key and fields 1..FNumLang hold one value per language. DefineProperties registers
 * ReadOurStrProps and WriteOurStrProps, which move every list through the form stream as the
 * "TranslationData" property. After streaming, Loaded repairs delimiters and dialog or locale
 * entries, builds FStringsColl and registers with the dispatcher. Notification keeps the lists in
 * step when components are removed.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using raltaLia.Units;
namespace raltaLia
{
	[Borland.Delphi.TUnitNameAttribute("raltaLia")]
	public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.IVclComponent, Borland.Vcl.IVclPersistent
	{
		// The instance state of the component, used by all the partial files.
		protected internal Borland.Vcl.TStrings FCaptions, FHints, FDisplayLabels, FStrings, FFonts, FMultiLines, FOthers, FDlgsCaptions, FSystem, FCharSets, FCollections, FDoNotList, FLangNames, FExProps, FStringsTypes, FSmartProps, FFixedLanguages, FTmpStrings;
		/// <summary>
		/// FActLang is a 1-based index into the FNumLang languages: UpdateExtended compares it with
		/// fields 1..FNumLang, and UpdateCurrentCharset reads CS_Array[FActLang - 1].
		/// </summary>
		protected internal int FActLang, FNumLang, FDefaultLanguage, FPropForChange;
		/// <summary>
		/// The byte is cast to a char and placed after every field of a record; Loaded moves a
		/// value of 9 to 1.
		/// </summary>
		protected internal byte FLangDelim;
		protected internal ushort FResourceLanguageIndex;
		protected internal string FVersion, FLanguage;
		/// <summary>
		/// Set to null when the dispatcher is removed, and registered with it through AddReference
		/// in Loaded.
		/// </summary>
		protected internal TsiLangDispatcher FLangDispatcher;
		protected internal TTranslateType FTranslateType;
		protected internal Borland.Vcl.TCursor FChangingCursor;
		/// <summary>
		/// FStringsColl is rebuilt from FStrings by LoadStringsColl when Loaded runs outside design
		/// mode.
		/// </summary>
		protected internal TsiStringsCollection FStringsColl, FLangStringsColl;
		protected internal TsiExtendedItems FExtendedTranslations;
		protected internal Borland.Vcl.TNotifyEvent FOnChangeLanguage;
		protected internal bool FSysChange, FDontChange, FNeedAllDlgs, FRaiseExc, FOverrideActionsValues, FOnInher, FDontHandleFonts, FTranslateExtendedFirst, FUseInheritedData, FUseDefaultLanguage, FHandleResourceStrings, FSIBLoading;
		protected internal TsiLangOptions FOptions;
		protected internal bool FAutoSkipEmpties, FStoreAsUTF8, FDontFireChanging;
		protected internal TLanguageChangingEvent FOnLanguageChanging;
		protected internal TsiCustomLang FFontsInfoHolder;
		/// <summary>
		/// MyLocales supplies the values for locale entries 12 to 15 that Loaded appends to
		/// FSystem; CS_Array is filled by InitCharsets and indexed by FActLang - 1.
		/// </summary>
		protected internal string[] MyLocales;
		protected internal byte[] CS_Array;
		protected internal Borland.Vcl.TFontCharset CurrentCharset;
		public bool IgnoreRemoval;
		public bool UsedInCPP;
		protected internal bool DoNotEmptyStream, BlockLanguageChanging, Disposed_;
		/// <summary>
		/// Acts only on removals in design mode, and deletes every entry whose key starts with the
		/// removed component's name followed by the separator this list kind uses. For example,
		/// removing Button1 from captions deletes "Button1&lt;delim&gt;..." but keeps
		/// "Button10&lt;delim&gt;...", because the delimiter is part of the prefix.
		/// </summary>
		protected internal virtual void MakeNotification(Borland.Vcl.TStrings AStrings, System.ComponentModel.Component AComponent, Borland.Vcl.TOperation Operation, TStringsType Propty)
		{
			if ((Operation == Borland.Vcl.TOperation.opRemove) && ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) != 0))
			{
				System.String prefix;
				try
				{
					// An empty list has nothing to delete; if reading the first entry throws, the
					// prefix becomes empty and the whole cleanup is skipped, as it also is when
					// the first entry is blank.
					if (AStrings.Count == 0)
					{
						return;
					}
					prefix = AStrings.get_Strings(0);
				}
				catch (System.Exception)
				{
					prefix = "";
				}
				if (!System.String.IsNullOrEmpty(prefix))
				{
					// When the removed component is the owner form itself, its entries are keyed
					// by the owner's type name rather than by a component name.
					if (!(object.Equals(AComponent, Borland.Vcl.TComponentHelper.get_Owner(this))))
					{
						prefix = Borland.Vcl.TComponentHelper.get_Name(AComponent);
					}
					else
					{
						prefix = Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name;
					}
					// Multi-line, other-string and collection entries are keyed as "Comp.Prop", so
					// a dot ends the name; the remaining kinds put the delimiter right after the
					// name.
					switch (Propty)
					{
						case TStringsType.stMultiLines:
						case TStringsType.stOtherStrings:
						case TStringsType.stCollections:
							prefix = prefix + ".";
							break;
						default:
							prefix = prefix + (System.Char)FLangDelim;
							break;
					}
					// Runs from the last entry down, so a deletion never shifts entries that are
					// still to be checked; Pos returning 1 means the entry starts with the prefix.
					for (System.Int32 i = AStrings.Count - 1; i >= 0; i--)
					{
						if (Borland.Delphi.Units.System.Pos(prefix, AStrings.get_Strings(i)) == 1)
						{
							try
							{
								AStrings.Delete(i);
							}
							catch (System.Exception)
							{
							}
						}
					}
				}
			}
		}
		protected internal virtual void Notification(System.ComponentModel.Component AComponent, Borland.Vcl.TOperation Operation)
		{
			Borland.Vcl.TComponentHelper.Notification(this, AComponent, Operation);
			// The dispatcher and fonts holder are only referenced, so the fields are cleared when
			// those components go away; other translation components are otherwise ignored.
			if ((Operation == Borland.Vcl.TOperation.opRemove) && (object.Equals(AComponent, FLangDispatcher)))
			{
				FLangDispatcher = null;
			}
			else if ((Operation == Borland.Vcl.TOperation.opRemove) && (object.Equals(AComponent, FFontsInfoHolder)))
			{
				FFontsInfoHolder = null;
			}
			else if (!(AComponent is TsiCustomLang))
			{
				// Continues unless this is a removal in design mode while IgnoreRemoval is set.
				// Insert notifications also reach MakeNotification, which does nothing for them.
				if ((Operation != Borland.Vcl.TOperation.opRemove) || (!IgnoreRemoval) || ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0))
				{
					if ((Operation == Borland.Vcl.TOperation.opRemove) && (FDoNotList.IndexOf(Borland.Vcl.TComponentHelper.get_Name(AComponent)) >= 0))
					{
						FDoNotList.Delete(FDoNotList.IndexOf(Borland.Vcl.TComponentHelper.get_Name(AComponent)));
					}
					MakeNotification(FCaptions, AComponent, Operation, TStringsType.stCaptions);
					MakeNotification(FHints, AComponent, Operation, TStringsType.stHints);
					MakeNotification(FDisplayLabels, AComponent, Operation, TStringsType.stDisplayLabels);
					MakeNotification(FFonts, AComponent, Operation, TStringsType.stFonts);
					MakeNotification(FMultiLines, AComponent, Operation, TStringsType.stMultiLines);
					MakeNotification(FOthers, AComponent, Operation, TStringsType.stOtherStrings);
					// Charset entries use the same "Name<delim>" key layout as font entries.
					MakeNotification(FCharSets, AComponent, Operation, TStringsType.stFonts);
					MakeNotification(FCollections, AComponent, Operation, TStringsType.stCollections);
					// Smart property entries are "Comp.Prop" keys, so they take the dot separator
					// like other strings.
					MakeNotification(FSmartProps, AComponent, Operation, TStringsType.stOtherStrings);
					if (Operation == Borland.Vcl.TOperation.opRemove)
					{
						// Extended translation identifiers begin with "ComponentName.", and every
						// one tied to the removed component is freed, scanning from the end.
						for (System.Int32 i = FExtendedTranslations.Count - 1; i >= 0; i--)
						{
							if (Borland.Delphi.Units.System.Pos(Borland.Vcl.TComponentHelper.get_Name(AComponent) + ".", FExtendedTranslations[i].Identifier) == 1)
							{
								FExtendedTranslations[i].Free();
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The explicit interface members forward to the virtual methods, so overrides in derived
		/// classes also run when the VCL calls through the interface.
		/// </summary>
		void Borland.Vcl.IVclComponent.Notification(System.ComponentModel.Component AComponent, Borland.Vcl.TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}
		protected internal void CheckRmdProps()
		{
			ValidateStrings(this, FCaptions, TStringsType.stCaptions);
			ValidateStrings(this, FHints, TStringsType.stHints);
			ValidateStrings(this, FDisplayLabels, TStringsType.stDisplayLabels);
			ValidateStrings(this, FFonts, TStringsType.stFonts);
			ValidateStrings(this, FCharSets, TStringsType.stFonts);
			ValidateStrings(this, FMultiLines, TStringsType.stMultiLines);
			ValidateStrings(this, FOthers, TStringsType.stOtherStrings);
			ValidateStrings(this, FCollections, TStringsType.stCollections);
		}
		/// <summary>
		/// Adds 15 dialog entries, each keyed by a caption from DelphiCaptions with "&amp;" removed
		/// and valued with the matching DelphiCaptions1 text.
		/// </summary>
		protected internal void FillDialogs()
		{
			for (System.Int32 i = 1; i < 15 + 1; i++)
			{
				FDlgsCaptions.Add(raltaLia.Units.raltaLia.ReplaceStr(raltaLia.Units.raltaLia.DelphiCaptions[i - 1], "&", "", true) + (System.Char)FLangDelim + raltaLia.Units.raltaLia.DelphiCaptions1[i - 1] + (System.Char)FLangDelim);
			}
		}
		/// <summary>
		/// With FNeedAllDlgs set, tops FDlgsCaptions up to 86 entries, starting at table position
		/// Count + 1. Existing entries are assumed to follow the table order: with 15 present,
		/// entries 16 to 86 are added. Without the flag, a full list of 86 is trimmed back to the
		/// entries whose key is a Delphi caption.
		/// </summary>
		protected internal void FillNewDialogs()
		{
			if (FNeedAllDlgs)
			{
				if (FDlgsCaptions.Count < 86)
				{
					for (System.Int32 i = FDlgsCaptions.Count + 1; i < 87; i++)
					{
						System.String CmpName = raltaLia.Units.raltaLia.ReplaceStr(raltaLia.Units.raltaLia.DelphiCaptions[i - 1], "&", "", true);
						System.String Value;
						// Only the first 15 table positions have separate values in
						// DelphiCaptions1; later positions use the caption text itself as the
						// value.
						if (i <= 15)
						{
							Value = raltaLia.Units.raltaLia.DelphiCaptions1[i - 1];
						}
						else
						{
							Value = raltaLia.Units.raltaLia.DelphiCaptions[i - 1];
						}
						// When storing as UTF-8, the value is first encoded with the ANSI default
						// encoding and then converted using the current charset.
						if (FStoreAsUTF8)
						{
							Borland.Delphi.AnsiString valueansi = default(Borland.Delphi.AnsiString);
							valueansi.Data = Borland.Delphi.Ansi.Default.GetBytes(Value == null ? "" : Value);
							Value = raltaLia.Units.raltaLia.siAnsiToUTF8(valueansi, (System.Byte)((int)CurrentCharset));
						}
						FDlgsCaptions.Add(CmpName + (System.Char)FLangDelim + Value + (System.Char)FLangDelim);
					}
				}
			}
			else if (FDlgsCaptions.Count == 86)
			{
				// Scans from the end so deletions do not skip entries; field 0 is the key that is
				// tested.
				for (System.Int32 i = 85; i >= 0; i--)
				{
					if (IsNotDelphiCaption(MemIni.Units.MemIni.ExtractTranslation(FDlgsCaptions.get_Strings(i), FLangDelim, 0)))
					{
						FDlgsCaptions.Delete(i);
					}
				}
			}
		}
		protected internal virtual System.Boolean IsHandledTStrings([In] System.String PropName)
		{
			System.Boolean Result = System.Convert.ToBoolean(FStringsTypes.IndexOf(PropName) >= 0);
			return Result;
		}
		/// <summary>
		/// Replaces every character whose code equals OldDelim with NewDelim in each entry; a null
		/// entry is written back unchanged.
		/// </summary>
		protected internal void ChangeDelimOnStrs(System.Byte OldDelim, System.Byte NewDelim, Borland.Vcl.TStrings AStrings)
		{
			System.Int32 i = 0;
			for (System.Int32 k = 0; AStrings.Count - 1 >= k; k++)
			{
				System.String o = AStrings.get_Strings(k);
				if (o != null)
				{
					System.Char[] chars = o.ToCharArray();
					for (i = 0; i < chars.Length; i++)
					{
						if (chars[i] == OldDelim)
						{
							chars[i] = (System.Char)NewDelim;
						}
					}
					o = new System.String(chars);
				}
				AStrings.set_Strings(k, o);
			}
		}
		protected internal System.Boolean TranslateOwner
		{
			get
			{
				System.Boolean Result = System.Convert.ToBoolean(GetTranslateOwner());
				return Result;
			}
		}
		/// <summary>
		/// Returns true when a property should be left out. That happens when any dot-separated
		/// segment of PropName is listed in FExProps, when "Comp.Prop" is a smart property, or when
		/// PropName is "Name". For "Font.Name", "Font" is checked first, then "Name".
		/// </summary>
		protected internal System.Boolean NotHandledProperty([In] System.String CompName, [In] System.String PropName)
		{
			System.Int32 Index = Borland.Delphi.Units.System.Pos(".", PropName);
			System.Boolean _Result = false;
			if (Index > 0)
			{
				System.String s = PropName;
				while (Index > 0 && !(_Result))
				{
					_Result = System.Convert.ToBoolean(FExProps.IndexOf(s.Substring(0, Index - 1)) >= 0);
					if (!(_Result))
					{
						// Drops the segment just checked and its dot; when no dot is left, the
						// last segment is checked on its own, unless it is empty as after a
						// trailing dot.
						s = s.Substring(Index);
						Index = Borland.Delphi.Units.System.Pos(".", s);
						if (Index == 0 && !System.String.IsNullOrEmpty(s))
						{
							_Result = System.Convert.ToBoolean(FExProps.IndexOf(s) >= 0);
						}
					}
				}
			}
			else
			{
				_Result = System.Convert.ToBoolean(FExProps.IndexOf(PropName) >= 0);
			}
			System.Boolean b;
			if (!(_Result) && FSmartProps.IndexOf(CompName + "." + PropName) < 0 && PropName != "Name")
			{
				b = false;
			}
			else
			{
				b = true;
			}
			// Last check is a type-wide smart exclusion: "!TButton.Caption" excludes Caption for
			// every component of that class that the owner can find.
			if ((!(b)) && (Borland.Vcl.TComponentHelper.get_Owner(this) != null))
			{
				System.ComponentModel.Component cmp = Borland.Vcl.TComponentHelper.FindComponent(Borland.Vcl.TComponentHelper.get_Owner(this), CompName);
				if ((cmp != null))
				{
					b = System.Convert.ToBoolean(FSmartProps.IndexOf("!" + cmp.GetType().Name + "." + PropName) >= 0);
				}
			}
			return b;
		}
		/// <summary>
		/// Deletes the entries for one component property, keyed as in MakeNotification. Other
		/// kinds stop after the first match, while collections remove every entry starting with
		/// "Comp.Prop".
		/// </summary>
		protected internal void RemoveSmartExcl(Borland.Vcl.TStrings AStrings, [In] System.String CompName, [In] System.String PropName, [In] TStringsType st)
		{
			if (AStrings != null)
			{
				System.String s;
				switch (st)
				{
					case TStringsType.stMultiLines:
					case TStringsType.stOtherStrings:
						s = CompName + "." + PropName + (System.Char)FLangDelim;
						break;
					case TStringsType.stCollections:
						s = CompName + "." + PropName;
						break;
					default:
						s = CompName + (System.Char)FLangDelim;
						break;
				}
				for (System.Int32 i = AStrings.Count - 1; i >= 0; i--)
				{
					if (Borland.Delphi.Units.System.Pos(s, AStrings.get_Strings(i)) == 1)
					{
						AStrings.Delete(i);
						if (st != TStringsType.stCollections)
						{
							break;
						}
					}
				}
			}
		}
		protected internal void NormalizeStrings()
		{
			NormalizeList(FStrings);
			NormalizeList(FDlgsCaptions);
			NormalizeList(FSystem);
		}
		/// <summary>
		/// Builds FNumLang fields, each ending with the delimiter, with Value only at position Lang
		/// and no key field. With FNumLang = 3, Lang = 2 and the delimiter shown as |, "Hi" gives
		/// "|Hi||"; a Lang outside 1..FNumLang gives all empty fields.
		/// </summary>
		protected internal System.String BuildStringByOne([In] System.String Value, [In] System.Int32 Lang)
		{
			System.String Result = "";
			for (System.Int32 i = 1; FNumLang + 1 > i; i++)
			{
				if (i == Lang)
				{
					Result = Result + Value + (System.Char)FLangDelim;
				}
				else
				{
					Result = Result + (System.Char)FLangDelim;
				}
			}
			return Result;
		}
		/// <summary>
		/// Rebuilds the collection from FStrings, with field 0 as the item ID and fields
		/// 1..FNumLang as its values, then sorts by column Ind; Loaded passes 0.
		/// </summary>
		protected internal void LoadStringsColl([In] TsiStringsCollection ACol, [In] System.Int32 Ind)
		{
			ACol.Clear();
			for (System.Int32 i = 0; FStrings.Count - 1 >= i; i++)
			{
				TsiStringsCollectionItem item = ACol.Add();
				System.String curr = FStrings.get_Strings(i);
				item.ID = MemIni.Units.MemIni.ExtractTranslation(curr, FLangDelim, 0);
				for (System.Int32 j = 1; FNumLang + 1 > j; j++)
				{
					item.Values.Add(MemIni.Units.MemIni.ExtractTranslation(curr, FLangDelim, j));
				}
			}
			ACol.SortID = Ind;
			ACol.Sort();
		}
		/// <summary>
		/// Reads the whole stream as text lines. A line that FindStoredString matches to a
		/// TStringsType name starts a section, and the lines up to the next such match are the
		/// entries of that list.
		/// </summary>
		protected internal void ReadOurStrProps(Borland.Vcl.TStream Stream)
		{
			TReadPropsFrame frame = default(TReadPropsFrame);
			frame.Lst = new Borland.Vcl.TStringList();
			frame.STList = new Borland.Vcl.TStringList();
			frame.UnicodeDFM = false;
			Borland.Vcl.TStrings OurProps;
			System.Int32 PropInd;
			System.String S;
			frame.STList_U = new Borland.Vcl.TStringList();
			try
			{
				foreach (TStringsType key in System.Enum.GetValues(typeof(TStringsType)))
				{
					frame.STList.Add(Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int)key));
					frame.STList_U.Add(Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int)key) + "_Unicode");
				}
				System.Int32 size = (System.Int32)Stream.Size;
				// A negative size is clamped to an empty buffer.
				System.Byte[] buffer = new System.Byte[size < 0 ? 0 : size];
				Stream.Read(ref buffer, (System.Int32)Stream.Size);
				System.String Loc_Text = Borland.Delphi.Units.System.StringOf(buffer);
				frame.Lst.Text = Loc_Text;
				frame.I = 0;
				while (frame.I <= frame.Lst.Count - 1)
				{
					PropInd = FindStoredString(ref frame, frame.Lst.get_Strings(frame.I));
					// A section name on the last line has no entries after it and is skipped.
					if (PropInd > -1 && frame.I < frame.Lst.Count - 1)
					{
						frame.I++;
						// The enum names begin with "st" (stCaptions, for example), so dropping
						// two characters gives the list name used by GetPropListByName.
						OurProps = GetPropListByName(frame.STList.get_Strings(PropInd).Substring(2));
						if (OurProps == null)
						{
							// frame.I already points past the section name, so the loop goes on
							// from the next line without the outer increment.
							continue;
						}
						// The list is cleared except at run time for an inherited owner outside
						// SIB loading, where streamed entries are merged into the existing ones.
						if (!(((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0) && IsInheritedOwner && (!(FSIBLoading))))
						{
							OurProps.Clear();
						}
						while (frame.I < frame.Lst.Count && FindStoredString(ref frame, frame.Lst.get_Strings(frame.I)) <= -1)
						{
							if (OurProps != null)
							{
								// Reverses the substitution in WriteOurStrProps, turning the two
								// control characters back into CR and LF inside a value.
								S = raltaLia.Units.raltaLia.ReplaceStr(frame.Lst.get_Strings(frame.I), "\u0019", "\r", true);
								S = raltaLia.Units.raltaLia.ReplaceStr(S, "\u001A", "\n", true);
								if (IsInheritedOwner && (!(FSIBLoading)))
								{
									// An entry whose key already exists is merged in place and
									// keeps its position in the list.
									System.Int32 Idx = raltaLia.Units.raltaLia.IndexOfExistingTranslation(OurProps, S, ((System.Char)FLangDelim).ToString());
									if (Idx > -1)
									{
										System.String Existing = OurProps.get_Strings(Idx);
										System.String MergedTr = raltaLia.Units.raltaLia.MergeTranslation(Existing, S, ((System.Char)FLangDelim).ToString());
										OurProps.Delete(Idx);
										OurProps.Insert(Idx, MergedTr);
									}
									else if ((Borland.Vcl.TComponentHelper.get_Owner(this) != null) && Borland.Delphi.Units.System.Pos(Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name + (System.Char)FLangDelim, S) == 1)
									{
										OurProps.Insert(0, S);
									}
									else
									{
										OurProps.Add(S);
									}
								}
								else if ((Borland.Vcl.TComponentHelper.get_Owner(this) != null) && Borland.Delphi.Units.System.Pos(Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name + (System.Char)FLangDelim, S) == 1)
								{
									OurProps.Insert(0, S);
								}
								else
								{
									OurProps.Add(S);
								}
							}
							frame.I++;
						}
						// Steps back onto the line that ended the section, so the outer increment
						// lands on the next section name instead of skipping it.
						frame.I--;
					}
					frame.I++;
				}
				UpdateCurrentCharset();
			}
			finally
			{
				frame.STList_U.Free();
				frame.STList.Free();
				frame.Lst.Free();
			}
		}
		protected internal void WriteOurStrProps(Borland.Vcl.TStream Stream)
		{
			foreach (TStringsType key in System.Enum.GetValues(typeof(TStringsType)))
			{
				Borland.Vcl.TStrings OutProps = GetPropListByType(key);
				if (OutProps != null)
				{
					System.String LVar_Data = Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int)key) + "\r\n";
					System.Byte[] bytes = Borland.Delphi.Units.System.BytesOf(LVar_Data);
					// Each list is written as its enum name on one line, then one line per entry;
					// ReadOurStrProps finds the sections again by matching those names through
					// FindStoredString.
					Stream.Write(bytes, bytes.Length);
					LVar_Data = "";
					for (System.Int32 i = 0; OutProps.Count - 1 >= i; i++)
					{
						// CR and LF inside a value are replaced by control characters, so that
						// each entry stays on one line of the stream.
						System.String LVar_i = raltaLia.Units.raltaLia.ReplaceStr(OutProps.get_Strings(i), "\r", "\u0019", true);
						LVar_i = raltaLia.Units.raltaLia.ReplaceStr(LVar_i, "\n", "\u001A", true);
						LVar_Data = LVar_Data + LVar_i + "\r\n";
					}
					// An empty list writes only its section name line.
					if (LVar_Data != "")
					{
						bytes = Borland.Delphi.Units.System.BytesOf(LVar_Data);
						Stream.Write(bytes, bytes.Length);
					}
				}
			}
		}
		protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
		{
			FilerContext frame = default(FilerContext);
			frame.Filer = Filer;
			Borland.Vcl.TComponentHelper.DefineProperties(this, frame.Filer);
			// The last argument, computed by HasInheritedChanges, decides whether the filer writes
			// the property at all.
			frame.Filer.DefineBinaryProperty("TranslationData", new Borland.Vcl.TStreamProc(ReadOurStrProps), new Borland.Vcl.TStreamProc(WriteOurStrProps), HasInheritedChanges(this, ref frame));
		}
		void Borland.Vcl.IVclPersistent.DefineProperties(Borland.Vcl.TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		/// <summary>
		/// Runs only for an owned component outside SIB loading. Dialog entries are topped up
		/// before the option may clear them, and delimiters are fixed before any entry is parsed.
		/// </summary>
		protected internal virtual void Loaded()
		{
			Borland.Vcl.TComponentHelper.Loaded(this);
			if (!FSIBLoading && (Borland.Vcl.TComponentHelper.get_Owner(this) != null))
			{
				FillNewDialogs();
				if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0)
				{
					FDlgsCaptions.Clear();
					FSystem.Clear();
				}
				// A delimiter of 9 (tab) is replaced by 1, and the stored strings are converted to
				// match.
				if (LangDelim == 9)
				{
					LangDelim = 1;
					ChangeLangDelim(9, 1);
				}
				// The two calls turn the current delimiter into 9 and then every 9 back into the
				// current delimiter, so entries that use either character end up on LangDelim.
				if (HasTabDelimitedStrings(this))
				{
					ChangeLangDelim(LangDelim, 9);
					ChangeLangDelim(9, LangDelim);
				}
				// A system list with 11 entries is extended with locale entries 12 to 15, taken
				// from LocalesNames and MyLocales.
				if (FSystem.Count == 11)
				{
					for (System.Int32 i = 12; i < 15 + 1; i++)
					{
						FSystem.Add(raltaLia.Units.raltaLia.LocalesNames[i - 1] + (System.Char)FLangDelim + MyLocales[i - 1] + (System.Char)FLangDelim);
					}
				}
				ExcludeProperties();
				if ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) != 0)
				{
					NormalizeStrings();
				}
				if ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0)
				{
					LoadStringsColl(FStringsColl, 0);
				}
				if ((FLangDispatcher != null) && (Borland.Vcl.TComponentHelper.get_Owner(this) != null) && !FSIBLoading)
				{
					FLangDispatcher.AddReference(this);
				}
				// FOnInher applies the current language right away; otherwise only the charset of
				// the active language is refreshed.
				if (FOnInher)
				{
					ChangeLanguage();
				}
				else
				{
					UpdateCurrentCharset();
				}
				if ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) != 0)
				{
					// In design mode, each extended translation is relinked to its component,
					// found from the identifier part before the first dot. The owner's type name
					// maps to the owner, and an item whose component cannot be found is freed.
					for (System.Int32 i = FExtendedTranslations.Count - 1; i >= 0; i--)
					{
						System.String identifier = FExtendedTranslations[i].Identifier;
						System.Int32 dotPos = Borland.Delphi.Units.System.Pos(".", identifier);
						System.String cmpName = dotPos > 0 ? identifier.Substring(0, dotPos - 1) : "";
						if (cmpName == Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name)
						{
							FExtendedTranslations[i].RelComponent = Borland.Vcl.TComponentHelper.get_Owner(this);
						}
						else
						{
							System.ComponentModel.Component cmp = Borland.Vcl.TComponentHelper.FindComponent(Borland.Vcl.TComponentHelper.get_Owner(this), cmpName);
							if (cmp == null)
							{
								FExtendedTranslations[i].Free();
							}
							else
							{
								FExtendedTranslations[i].RelComponent = cmp;
							}
						}
					}
				}
			}
		}
		void Borland.Vcl.IVclComponent.Loaded()
		{
			this.Loaded();
		}
		/// <summary>
		/// Drops items whose path no longer resolves. For the rest, when the live property value
		/// differs from the stored active-language field, the value record is rebuilt with the new
		/// value at FActLang and the other fields copied. With FNumLang = 2, FActLang = 2 and
		/// "Open|Ouvrir|", a live value of "Fermer" gives "Open|Fermer|".
		/// </summary>
		protected internal void UpdateExtended()
		{
			for (System.Int32 i = FExtendedTranslations.Count - 1; i >= 0; i--)
			{
				if (GetObjByPath(FExtendedTranslations[i].Identifier) == null)
				{
					FExtendedTranslations.Delete(i);
				}
				else
				{
					System.String curr = raltaLia.Units.raltaLia.ExtractWord(FActLang, FExtendedTranslations[i].Values, ((System.Char)FLangDelim).ToString());
					System.String newVal = GetPropValueByPath(FExtendedTranslations[i].Identifier);
					// Null and empty are treated as equal, so a null live value does not force a
					// rewrite.
					if ((newVal == null ? "" : newVal) != (curr == null ? "" : curr))
					{
						curr = "";
						for (System.Int32 j = 1; FNumLang + 1 > j; j++)
						{
							if (j == FActLang)
							{
								curr = curr + newVal + (System.Char)FLangDelim;
							}
							else
							{
								curr = curr + raltaLia.Units.raltaLia.ExtractWord(j, FExtendedTranslations[i].FValues, ((System.Char)FLangDelim).ToString()) + (System.Char)FLangDelim;
							}
						}
						FExtendedTranslations[i].FValues = curr;
					}
				}
			}
		}
		/// <summary>
		/// Requires FActLang to lie between 1 and the length of CS_Array that InitCharsets fills.
		/// </summary>
		protected internal void UpdateCurrentCharset()
		{
			InitCharsets();
			CurrentCharset = (Borland.Vcl.TFontCharset)CS_Array[FActLang - 1];
		}
		/// <summary>
		/// When the flag is set and the requested field is empty, falls back to FDefaultLanguage.
		/// For example, an empty field 3 with default language 1 returns field 1; the default
		/// language itself never falls back.
		/// </summary>
		protected internal System.String IntExtractTranslation([In] System.String AStrRec, [In] System.Byte ADelim, [In] System.Int32 ALangID)
		{
			System.String Result = MemIni.Units.MemIni.ExtractTranslation(AStrRec, ADelim, ALangID);
			if (FUseDefaultLanguage && System.String.IsNullOrEmpty(Result) && ALangID != FDefaultLanguage)
			{
				Result = MemIni.Units.MemIni.ExtractTranslation(AStrRec, ADelim, FDefaultLanguage);
			}
			return Result;
		}
		/// <summary>
		/// Test mode starts from field 1, the first language's value; an empty value stays empty
		/// and is not passed to CreateTestFromString.
		/// </summary>
		protected internal System.String CreateStrForTestMode([In] System.String ATranslations, [In] System.Byte ALangDelim)
		{
			System.String Result = MemIni.Units.MemIni.ExtractTranslation(ATranslations, ALangDelim, 1);
			if (!System.String.IsNullOrEmpty(Result))
			{
				Result = CreateTestFromString(Result);
			}
			return Result;
		}
		/// <summary>
		/// True only when action values are not overridden and Prop is captions or hints. The
		/// component must also have an Action property set to a component, and its Caption or Hint
		/// must equal the action's, with null read as empty.
		/// </summary>
		protected internal System.Boolean IsSameAsAction([In] System.ComponentModel.Component Component, [In] TStringsType Prop)
		{
			System.ComponentModel.Component Action;
			System.Boolean _Result = false;
			if ((!(FOverrideActionsValues)) && (Component != null))
			{
				System.String PropName;
				switch (Prop)
				{
					case TStringsType.stCaptions:
						PropName = "Caption";
						break;
					case TStringsType.stHints:
						PropName = "Hint";
						break;
					default:
						return _Result;
				}
				if (Borland.Vcl.Units.TypInfo.GetPropInfo(Component.GetType(), "Action") != null)
				{
					Action = raltaLia.Units.raltaLia.siGetObjectProp(Component, Borland.Vcl.Units.TypInfo.GetPropInfo(Component.GetType(), "Action")) as System.ComponentModel.Component;
					if ((Action != null))
					{
						System.String ValC = siGetStrprop(Component, Borland.Vcl.Units.TypInfo.GetPropInfo(Component.GetType(), PropName));
						System.String ValA = siGetStrprop(Action, Borland.Vcl.Units.TypInfo.GetPropInfo(Action.GetType(), PropName));
						_Result = (ValC == null ? "" : ValC) == (ValA == null ? "" : ValA);
					}
				}
			}
			return _Result;
		}
	}
}
