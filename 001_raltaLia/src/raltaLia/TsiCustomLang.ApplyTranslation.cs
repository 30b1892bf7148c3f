/*
 * Applies stored translations to the owner's live components by walking a list of translation
 * lines of one kind. ApplyStringsTranslation splits each line into a component name, a property
 * path and the text for the active language. It resolves them through run-time type information
 * and writes a value only when it differs from the current one. Collection items go through
 * TranslateCollectionItem, and string-list properties through ReplaceLines. Locale lines go
 * through ApplyLocaleSetting and FillNames, which change the global SysUtils formatting settings.
 * Lines whose target cannot be found are skipped or, for collections, removed from the list, and
 * caught exceptions are cleared with ClearExceptObject.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using DelphiSystem = Borland.Delphi.Units.System;

namespace raltaLia
{
	public partial class TsiCustomLang : Component, IDisposable, IVclComponent, IVclPersistent 
	{
		/// <summary>
		/// Processes each line of AStrings for the kind Propty after DelOldNames has run, and frame
		/// supplies the test-mode flag. In test mode, an empty translation with FActLang above 1 is
		/// replaced by a generated test string. With ttGetDefault, a translation that is still
		/// empty falls back to GetTextFromByIndex.
		/// </summary>
		private static void ApplyStringsTranslation([In] ref TestModeState frame, [In] TsiCustomLang Self, TStrings AStrings, TStringsType Propty)
		{
			Self.DelOldNames(AStrings, Propty);
			if (AStrings.Count == 0)
				return;
			// Collection lines have the form Component.Property[Index].ItemProperty followed by
			// the language texts. For example, with '~' as the delimiter,
			// "Grid1.Columns[2].Title.Caption~..." gives component "Grid1", property "Columns",
			// index 2 and item path "Title.Caption".
			if (Propty == TStringsType.stCollections)
			{
				int index = 0;
				// The bound is re-read on every pass because failing lines are deleted. A deletion
				// leaves index unchanged, so the next line, which shifts into this slot, is not
				// skipped.
				while (index <= AStrings.Count - 1)
				{
					string line;
					try
					{
						line = AStrings.get_Strings(index);
					}
					catch (EListError)
					{
						line = "";
						// A line that cannot be read becomes an empty string, and the raised
						// exception object is cleared.
						ClearExceptObject();
					}
					// Pos returns 0 when the line has no dot, so the count becomes -1 and Copy
					// yields an empty name.
					string componentName = CopyStr(line, 1, DelphiSystem.Pos(".", line) - 1);
					if (Self.FDoNotList.IndexOf(componentName) >= 0)
					{
						index++;
						continue;
					}
					// The property name runs from just after "Component." up to '['. A dotted name
					// such as "Owner.Items" is split below into propName "Owner" and subPropName
					// "Items", which means the collection sits on an object-valued property.
					string propName = CopyStr(line, StrLength(componentName) + 2, DelphiSystem.Pos("[", line) - StrLength(componentName) - 2);
					string subPropName = "";
					if (DelphiSystem.Pos(".", propName) > 0)
					{
						subPropName = propName;
						DeleteStr(ref subPropName, 1, DelphiSystem.Pos(".", subPropName));
						DeleteStr(ref propName, DelphiSystem.Pos(".", propName), int.MaxValue);
					}
					string current = line;
					// The +2 skips the "]." between the index and the item property, and the
					// result is then cut at the language delimiter.
					string itemPropName = CopyStr(current, DelphiSystem.Pos("]", current) + 2, int.MaxValue);
					itemPropName = CopyStr(itemPropName, 1, DelphiSystem.Pos(DelimStr(Self), itemPropName) - 1);
					// The text between '[' and ']' is parsed with StrToInt and selects the item
					// from the collection.
					int itemIndex = SysUtils.StrToInt(CopyStr(current, DelphiSystem.Pos("[", current) + 1, DelphiSystem.Pos("]", current) - DelphiSystem.Pos("[", current) - 1));
					string translation = Self.IntExtractTranslation(line, Self.FLangDelim, Self.FActLang);
					if (frame.TestMode && IsEmptyStr(translation) && Self.FActLang > 1)
						translation = Self.CreateStrForTestMode(line, Self.FLangDelim);
					if (IsEmptyStr(translation) && Self.FTranslateType == TTranslateType.ttGetDefault)
						translation = Self.GetTextFromByIndex(AStrings, index, true);
					// Components are looked up by name among those owned by Self's owner.
					Component component = TComponentHelper.FindComponent(TComponentHelper.get_Owner(Self), componentName);
					MemberInfo propInfo = FindPropInfo(component, propName);
					if (propInfo == null)
					{
						// An unknown property removes the line from AStrings instead of advancing,
						// so the list drops entries that no longer match a property.
						AStrings.Delete(index);
						continue;
					}
					if (!IsEmptyStr(subPropName))
					{
						// With a sub-property, the collection is reached in two steps: first the
						// object property on the component, then the named collection property on
						// that object's class.
						object collectionOwner = raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo);
						if (collectionOwner == null)
						{
							// A null object only skips the line, which stays in the list.
							index++;
							continue;
						}
						MarshalByRefObject ownedItem = (raltaLia.Units.raltaLia.siGetObjectProp(collectionOwner, TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(collectionOwner)), subPropName)) as TCollection).get_Items(itemIndex);
						if (!TranslateCollectionItem(Self, ownedItem, itemPropName, component, translation, current))
						{
							AStrings.Delete(index);
							continue;
						}
						index++;
						continue;
					}
					MarshalByRefObject item = (raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo) as TCollection).get_Items(itemIndex);
					// A plain item property is translated directly. A dotted one such as
					// "Title.Caption" names an object property of the item and then a string
					// property of that object, taken as words 1 and 2 by ExtractWord.
					if (DelphiSystem.Pos(".", itemPropName) == 0)
					{
						if (!TranslateCollectionItem(Self, item, itemPropName, component, translation, current))
						{
							AStrings.Delete(index);
							continue;
						}
					}
					else
					{
						MemberInfo objectProp = FindPropInfo(item, raltaLia.Units.raltaLia.ExtractWord(1, itemPropName, "."));
						if (objectProp == null)
						{
							AStrings.Delete(index);
							continue;
						}
						MarshalByRefObject subObject = raltaLia.Units.raltaLia.siGetObjectProp(item, objectProp) as MarshalByRefObject;
						if (subObject == null)
						{
							AStrings.Delete(index);
							continue;
						}
						MemberInfo stringProp = FindPropInfo(subObject, raltaLia.Units.raltaLia.ExtractWord(2, itemPropName, "."));
						if (stringProp == null)
						{
							AStrings.Delete(index);
							continue;
						}
						// If the read fails, current keeps the whole line, and the comparison
						// below then uses that text instead of the property value.
						try
						{
							current = Self.siGetStrprop(subObject, stringProp);
						}
						catch (Exception)
						{
							ClearExceptObject();
						}
						if (!IsEmptyStr(translation) && !StrEquals(translation, current))
							Self.siSetStrProp(subObject, stringProp, translation);
					}
					index++;
				}
			}
			else
			{
				int firstLine;
				// Kinds before stFonts (captions, hints, display labels) and the font kind may keep a
				// header line for the owner form at index 0; firstLine is one-based, so 2 starts past it.
				if (Propty < TStringsType.stFonts || Propty == TStringsType.stFonts)
					firstLine = 2;
				else
					firstLine = 1;
				Component owner = TComponentHelper.get_Owner(Self);
				if (firstLine == 2)
				{
					if (!(owner is TForm) || !Self.TranslateOwner || DelphiSystem.Pos(TObjectHelper.ClassName(DelphiSystem.GetClassReference(owner)) + DelimStr(Self), AStrings.get_Strings(0)) == 0)
						firstLine--;
				}
				// lineNo is one-based and reads index lineNo - 1. This branch never deletes lines,
				// so a count taken once stays valid.
				int lastLine = AStrings.Count;
				for (int lineNo = firstLine; lineNo <= lastLine; lineNo++)
				{
					string line;
					try
					{
						line = AStrings.get_Strings(lineNo - 1);
					}
					catch (EListError)
					{
						line = "";
						ClearExceptObject();
					}
					int delimPos = DelphiSystem.Pos(DelimStr(Self), line);
					string componentName;
					string propName;
					string subPropName = "";
					// For single-value kinds, the component name runs up to the delimiter and the
					// property name comes from PropNames indexed by the kind. A line without a
					// delimiter uses 32767, so Copy takes the whole line as the name.
					if (Propty != TStringsType.stMultiLines && Propty != TStringsType.stOtherStrings)
					{
						if (delimPos == 0)
							delimPos = 32767;
						componentName = CopyStr(line, 1, delimPos - 1);
						propName = raltaLia.Units.raltaLia.PropNames[(int) Propty];
					}
					else
					{
						// These kinds spell out the property in the line. For "Memo1.Lines~..."
						// with '~' as the delimiter, the dot is at 6 and the delimiter at 12, so
						// propName is Copy(line, 7, 5) = "Lines".
						componentName = CopyStr(line, 1, DelphiSystem.Pos(".", line) - 1);
						propName = CopyStr(line, StrLength(componentName) + 2, delimPos - 1 - DelphiSystem.Pos(".", line));
						if (DelphiSystem.Pos(".", propName) > 0)
						{
							subPropName = propName;
							DeleteStr(ref subPropName, 1, DelphiSystem.Pos(".", subPropName));
							DeleteStr(ref propName, DelphiSystem.Pos(".", propName), int.MaxValue);
						}
					}
					if (Self.FDoNotList.IndexOf(componentName) >= 0)
						continue;
					string translation = Self.IntExtractTranslation(line, Self.FLangDelim, Self.FActLang);
					// Fonts, locales and charsets hold names or settings rather than display text,
					// so they never get a test-mode string.
					if (frame.TestMode && Propty != TStringsType.stFonts && Propty != TStringsType.stLocales && Propty != TStringsType.stCharSets && IsEmptyStr(translation) && Self.FActLang > 1)
						translation = Self.CreateStrForTestMode(line, Self.FLangDelim);
					if (IsEmptyStr(translation) && Self.FTranslateType == TTranslateType.ttGetDefault)
						translation = Self.GetTextFromByIndex(AStrings, lineNo - 1, true);
					// Locale lines name a SysUtils setting rather than a component, so they are
					// applied globally and never reach the component lookup.
					if (Propty == TStringsType.stLocales)
					{
						if (!IsEmptyStr(translation))
							ApplyLocaleSetting(componentName, translation);
						continue;
					}
					Component component = TComponentHelper.FindComponent(owner, componentName);
					if (component == null)
					{
						// A name that matches no owned component may stand for the owner itself,
						// given by its class name or its Name.
						if (StrEquals(componentName, TObjectHelper.ClassName(DelphiSystem.GetClassReference(owner))) || StrEquals(componentName, TComponentHelper.get_Name(owner)))
							component = owner;
					}
					if (component == null)
						continue;
					MemberInfo propInfo = TypInfo.GetPropInfo(component, propName, 0);
					if (propInfo == null)
						continue;
					try
					{
						if (Propty == TStringsType.stFonts)
						{
							// A font line's translation is a font name. The charset comes
							// separately from FCharSets for this component and the active
							// language, matched against the 19 entries of CHARSETSTR.
							object fontValue = raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo);
							if (!(fontValue is TFont))
							{
								ClearExceptObject();
								continue;
							}
							TFont font = fontValue as TFont;
							string charsetName = Self.GetStringValue(Self.FCharSets, componentName, Self.FActLang);
							for (int i = 0; i <= 18; i++)
							{
								if (raltaLia.Units.raltaLia.siCompareText(raltaLia.Units.raltaLia.CHARSETSTR[i], charsetName) == 0)
								{
									// Controls with ParentFont set keep the parent's font, so
									// neither their charset nor their font name is changed.
									if (!UsesParentFont(component))
										font.Charset = (TFontCharset) (int) (raltaLia.Units.raltaLia.CHARSETVALS[i]);
									break;
								}
							}
							if (!IsEmptyStr(translation))
							{
								if (UsesParentFont(component))
								{
									ClearExceptObject();
									continue;
								}
								font.Name = translation;
								// The changed font object is assigned back through the property so
								// that the component's property setter runs.
								TypInfo.SetObjectProp(component, propInfo, font);
							}
						}
						// A dotted multi-line path reaches a string list on an object property, as
						// in Comp.Obj.Lines. Its translation is comma text, compared against the
						// list's CommaText.
						if (Propty == TStringsType.stMultiLines && !IsEmptyStr(subPropName) && !IsEmptyStr(translation))
						{
							object subOwner = raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo);
							if (subOwner == null)
							{
								ClearExceptObject();
								continue;
							}
							MemberInfo linesProp = TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(subOwner)), subPropName);
							TStrings target = raltaLia.Units.raltaLia.siGetObjectProp(raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo), linesProp) as TStrings;
							if (!IsEmptyStr(translation) && !StrEquals(translation, target.CommaText))
							{
								TStrings lines = new TStringList();
								try
								{
									lines.CommaText = translation;
									ReplaceLines(target, lines, component, linesProp);
								}
								finally
								{
									lines.Free();
								}
							}
							ClearExceptObject();
							continue;
						}
						object stringsValue = null;
						// If reading the strings property fails, stringsValue stays null and the
						// replacement below is skipped.
						if (Propty == TStringsType.stMultiLines)
						{
							try
							{
								stringsValue = raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo);
							}
							catch (Exception)
							{
								ClearExceptObject();
							}
						}
						if (Propty == TStringsType.stMultiLines && !IsEmptyStr(translation) && stringsValue is TStrings && !StrEquals(translation, (stringsValue as TStrings).CommaText))
						{
							TStrings lines = new TStringList();
							try
							{
								lines.CommaText = translation;
								// ItemIndex of a list control is saved before the replacement and
								// restored after it. A memo's WordWrap is switched off during the
								// update and turned back on only if it was on before.
								int selectedIndex = 0;
								if (component is TCustomListControl)
									selectedIndex = ((TCustomListControl) component).ItemIndex;
								bool wordWrap = false;
								if (component is TMemo)
								{
									wordWrap = ((TMemo) component).WordWrap;
									((TMemo) component).WordWrap = false;
								}
								ReplaceLines(stringsValue as TStrings, lines, component, propInfo);
								if (component is TCustomListControl)
									((TCustomListControl) component).ItemIndex = selectedIndex;
								if (component is TMemo && wordWrap)
									((TMemo) component).WordWrap = true;
							}
							finally
							{
								lines.Free();
							}
						}
						// Only kinds before stFonts and stOtherStrings reach the plain string
						// write.
						if (Propty < TStringsType.stFonts || Propty == TStringsType.stOtherStrings)
						{
							try
							{
								// A dotted other-string path sets a string property on the object
								// held by the named property.
								if (Propty == TStringsType.stOtherStrings && !IsEmptyStr(subPropName))
								{
									object subOwner = raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo);
									if (subOwner == null)
									{
										ClearExceptObject();
										continue;
									}
									MemberInfo subProp = TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(subOwner)), subPropName);
									if (!IsEmptyStr(translation) && !StrEquals(translation, Self.siGetStrprop(subOwner, subProp)))
										Self.siSetStrProp(raltaLia.Units.raltaLia.siGetObjectProp(component, propInfo), subProp, translation);
									ClearExceptObject();
									continue;
								}
								if (!IsEmptyStr(translation))
								{
									TTypeKind kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(propInfo));
									// Only properties of a string type, as tested by IsStringKind,
									// are written, and only when the value would change.
									if (IsStringKind(kind) && !StrEquals(translation, Self.siGetStrprop(component, propInfo)))
									{
										if (Propty < TStringsType.stFonts)
											Self.siSetStrProp(component, propInfo, translation);
										else
										{
											// A relative path such as "..\Help\app.chm" is left
											// alone when its expansion against the current
											// directory equals the property value. This keeps an
											// already resolved absolute path from being replaced
											// by its relative form.
											if (DelphiSystem.Pos("..", translation) > 0 || DelphiSystem.Pos(".\\", translation) > 0)
											{
												if (StrEquals(SysUtils.ExpandFileName(translation), Self.siGetStrprop(component, propInfo)))
												{
													ClearExceptObject();
													continue;
												}
											}
											Self.siSetStrProp(component, propInfo, translation);
										}
									}
								}
							}
							catch (Exception)
							{
								ClearExceptObject();
							}
						}
					}
					catch (EListError)
					{
						ClearExceptObject();
					}
				}
			}
		}

		/// <summary>
		/// Writes translation to one property of a collection item. It returns false only when the
		/// property is unknown or is an object property holding null, and the caller then deletes
		/// the line. True means the item was handled, whether or not a value changed. String-list
		/// properties are compared and filled through Text, one entry per text line, while all
		/// other properties are read and written as strings.
		/// </summary>
		private static bool TranslateCollectionItem(TsiCustomLang Self, MarshalByRefObject item, string propName, Component component, string translation, string current)
		{
			MemberInfo prop = FindPropInfo(item, propName);
			if (prop == null)
				return false;
			MarshalByRefObject value = null;
			if (IsClassProp(prop))
				value = raltaLia.Units.raltaLia.siGetObjectProp(item, prop) as MarshalByRefObject;
			if (IsClassProp(prop) && value == null)
				return false;
			if (IsClassProp(prop) && value is TStrings)
			{
				TStrings target = value as TStrings;
				current = target.Text;
				if (!IsEmptyStr(translation) && !StrEquals(translation, current))
				{
					TStrings lines = new TStringList();
					try
					{
						lines.Text = translation;
						ReplaceLines(target, lines, component, prop);
					}
					finally
					{
						lines.Free();
					}
				}
			}
			else
			{
				try
				{
					// If the read fails, current keeps the caller's line text for the comparison.
					current = Self.siGetStrprop(item, prop);
				}
				catch (Exception)
				{
					ClearExceptObject();
				}
				if (!IsEmptyStr(translation) && !StrEquals(translation, current))
					Self.siSetStrProp(item, prop, translation);
			}
			return true;
		}

		/// <summary>
		/// Makes target hold the entries of lines, updating it in place so the same list object is
		/// kept. Sorting on a TStringList is suspended because a sorted list rejects assignment by
		/// index, and it is restored at the end. siInterceptStringChange may rewrite each text
		/// first. For example, 5 target lines and 3 new ones overwrite indexes 0 to 2 and delete
		/// the last two.
		/// </summary>
		private static void ReplaceLines(TStrings target, TStrings lines, Component component, MemberInfo prop)
		{
			bool wasSorted = false;
			if (target is TStringList)
			{
				wasSorted = ((TStringList) target).Sorted;
				((TStringList) target).Sorted = false;
			}
			int lastIndex = lines.Count - 1;
			for (int i = 0; i <= lastIndex; i++)
			{
				string text = lines.get_Strings(i);
				if (raltaLia.Units.raltaLia.siInterceptStringChange != null)
					raltaLia.Units.raltaLia.siInterceptStringChange.Invoke(component, prop, ref text);
				if (i <= target.Count - 1)
					target.set_Strings(i, text);
				else
					target.Add(text);
			}
			if (target.Count > lines.Count)
			{
				int extra = target.Count - lines.Count;
				for (int i = 1; i <= extra; i++)
					target.Delete(target.Count - 1);
			}
			if (target is TStringList)
				((TStringList) target).Sorted = wasSorted;
		}

		/// <summary>
		/// Sets the SysUtils formatting global whose position among the 15 LocalesNames entries
		/// matches name, and a name not in the table changes nothing. Single-character settings
		/// take only the first character of value, which the caller has checked is non-empty. Month
		/// and day names arrive as comma text and are spread by FillNames.
		/// </summary>
		private static void ApplyLocaleSetting(string name, string value)
		{
			for (int i = 0; i <= 14; i++)
			{
				if (!StrEquals(name, raltaLia.Units.raltaLia.LocalesNames[i]))
					continue;
				switch (i)
				{
					case 0:
						SysUtils.CurrencyString = value;
						break;
					case 1:
						SysUtils.ThousandSeparator = DelphiSystem.Char(value[0]);
						break;
					case 2:
						SysUtils.DecimalSeparator = DelphiSystem.Char(value[0]);
						break;
					case 3:
						SysUtils.DateSeparator = DelphiSystem.Char(value[0]);
						break;
					case 4:
						SysUtils.ShortDateFormat = value;
						break;
					case 5:
						SysUtils.LongDateFormat = value;
						break;
					case 6:
						SysUtils.TimeSeparator = DelphiSystem.Char(value[0]);
						break;
					case 7:
						SysUtils.TimeAMString = value;
						break;
					case 8:
						SysUtils.TimePMString = value;
						break;
					case 9:
						SysUtils.ShortTimeFormat = value;
						break;
					case 10:
						SysUtils.LongTimeFormat = value;
						break;
					case 11:
						FillNames(SysUtils.ShortMonthNames, value, 12);
						break;
					case 12:
						FillNames(SysUtils.LongMonthNames, value, 12);
						break;
					case 13:
						FillNames(SysUtils.ShortDayNames, value, 7);
						break;
					case 14:
						FillNames(SysUtils.LongDayNames, value, 7);
						break;
				}
				// The first matching name ends the search.
				return;
			}
		}

		/// <summary>
		/// Copies the entries of commaText into target from index 0, at most limit of them, and
		/// entries not supplied leave the rest of target unchanged. For example, "Jan,Feb" with
		/// limit 12 sets target[0] and target[1] only.
		/// </summary>
		private static void FillNames(string[] target, string commaText, int limit)
		{
			TStringList names = new TStringList();
			try
			{
				names.CommaText = commaText;
				int lastIndex = names.Count - 1;
				for (int i = 0; i <= lastIndex && i < limit; i++)
					target[i] = names.get_Strings(i);
			}
			finally
			{
				names.Free();
			}
		}

		/// <summary>
		/// A non-control is never treated as using a parent font. A control counts as using one
		/// when it has a ParentFont property whose ordinal value is non-zero.
		/// </summary>
		private static bool UsesParentFont(Component component)
		{
			if (!(component is TControl))
				return false;
			MemberInfo parentFont = FindPropInfo(component, "ParentFont");
			return parentFont != null && TypInfo.GetOrdProp(component, parentFont) != 0;
		}

		/// <summary>
		/// Looks the property up on the run-time class of instance, so properties published by
		/// descendant classes are found.
		/// </summary>
		private static MemberInfo FindPropInfo(object instance, string name)
		{
			return TypInfo.GetPropInfo(TObjectHelper.ClassInfo(DelphiSystem.GetClassReference(instance)), name);
		}

		private static bool IsClassProp(MemberInfo prop)
		{
			return TTypeInfoHelper.Kind(TPropInfoHelper.PropType(prop)) == TTypeKind.tkClass;
		}

		private static bool IsStringKind(TTypeKind kind)
		{
			// tkStrings is a bit set over type kinds. The kind < 32 guard keeps the shift in
			// range, because C# masks the shift count of a 32-bit value, so 1u << 33 would test
			// bit 1.
			return (int) kind < 32 && ((uint) raltaLia.Units.raltaLia.tkStrings & (1u << (int) kind)) != 0;
		}

		private static string DelimStr(TsiCustomLang Self)
		{
			// Returns the language delimiter as a one-character string for use with Pos and Copy.
			return DelphiSystem.Char((char) Self.FLangDelim);
		}

		private static int StrLength(string value)
		{
			// A null string counts as length 0.
			return value == null ? 0 : value.Length;
		}

		private static bool IsEmptyStr(string value)
		{
			return DelphiSystem.DelphiStringCompare(value, "") == 0;
		}

		private static bool StrEquals(string left, string right)
		{
			return DelphiSystem.DelphiStringCompare(left, right) == 0;
		}

		private static string CopyStr(string value, int index, int count)
		{
			// Delphi's Copy is one-based and clamps to the string, so a count of int.MaxValue
			// takes the rest of it and a non-positive count gives an empty string.
			return DelphiSystem.Copy(value, index, count);
		}

		private static void ClearExceptObject()
		{
			// Clears the pending exception object after an exception has been handled or a line
			// has been abandoned.
			DelphiSystem.ExceptObject = null;
		}
	}
}
