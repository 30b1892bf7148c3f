/*
 * Keeps language string lists whose lines have the form key, delimiter, then one value per
 * language, where the key is a dotted property path such as Grid.Properties.Items.
 * SyncLanguageProperties walks the owner's components, reads the TStrings members of each one's
 * Properties object, and adds or refreshes their lines in FMultiLines. The other helpers split
 * keys off lines, look keys up, pad lines with delimiters and resolve indexed property paths.
 * HasInheritedChanges compares each list with an ancestor's to decide whether the lists differ,
 * and the nested ClassReference creates instances for a given owner.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TsiCustomLang : Component, IVclComponent, IVclPersistent
	{
		private const int DesigningStateFlag = 16;

		/// <summary>
		/// Type-kind set holding only tkClass, so property scans see only object-valued properties.
		/// </summary>
		private static readonly TTypeKinds ClassTypeKinds = (TTypeKinds)(1 << (int)TTypeKind.tkClass);

		/// <summary>
		/// Every kind from ordinal 0 up to tkDynArray, minus tkUnknown and tkMethod.
		/// </summary>
		private static readonly TTypeKinds PropertyTypeKinds = (TTypeKinds)(((1 << ((int)TTypeKind.tkDynArray + 1)) - 1) & ~((1 << (int)TTypeKind.tkUnknown) | (1 << (int)TTypeKind.tkMethod)));

		/// <summary>
		/// One-based substring with clamping: CopyString("abc", 2, 10) trims count to 2 and returns
		/// "bc", an index below 1 becomes 1, and a null source, count of 0 or less, or index past
		/// the end gives "".
		/// </summary>
		private static string CopyString(string source, int index, int count)
		{
			if (source == null || count <= 0)
			{
				return "";
			}
			if (index < 1)
			{
				index = 1;
			}
			if (index > source.Length)
			{
				return "";
			}
			if (count > source.Length - index + 1)
			{
				count = source.Length - index + 1;
			}
			return source.Substring(index - 1, count);
		}

		/// <summary>
		/// Walks the owner's components, skipping language components, dispatchers and names listed
		/// in FDoNotList.
		/// </summary>
		private static void SyncLanguageProperties([In] TsiCustomLang Self)
		{
			Component owner = TComponentHelper.get_Owner(Self);
			int componentCount = TComponentHelper.get_ComponentCount(owner);
			for (int componentIndex = 0; componentIndex < componentCount; componentIndex++)
			{
				Component component = TComponentHelper.get_Components(owner, componentIndex);
				string componentName = TComponentHelper.get_Name(component);
				if (component is TsiCustomLang || component is TsiLangDispatcher || Self.FDoNotList.IndexOf(componentName) >= 0)
				{
					continue;
				}
				TsiPropInfoList componentProps = new TsiPropInfoList(component, ClassTypeKinds);
				try
				{
					MemberInfo propertiesInfo = componentProps.Find("Properties");
					// Listing "Properties" itself in FExProps excludes the whole Properties object
					// of every component.
					if (propertiesInfo == null || Self.FExProps.IndexOf("Properties") > -1)
					{
						continue;
					}
					MarshalByRefObject properties = raltaLia.Units.raltaLia.siGetObjectProp(component, propertiesInfo) as MarshalByRefObject;
					if (properties == null)
					{
						continue;
					}
					TsiPropInfoList subProps = new TsiPropInfoList(properties, ClassTypeKinds);
					try
					{
						int propCount = subProps.Count;
						for (int propIndex = 0; propIndex < propCount; propIndex++)
						{
							object value = raltaLia.Units.raltaLia.siGetObjectProp(properties, subProps[propIndex]);
							if (!(value is TStrings))
							{
								continue;
							}
							string propName = subProps[propIndex].Name;
							// An excluded sub-property is removed through RemoveSmartExcl instead
							// of being added.
							if (Self.FExProps.IndexOf("Properties." + propName) > -1)
							{
								Self.RemoveSmartExcl(Self.FMultiLines, componentName, "Properties." + propName, TStringsType.stMultiLines);
							}
							else if (Self.FSmartProps.IndexOf(componentName + ".Properties." + propName) <= -1)
							{
								string text = (value as TStrings).CommaText;
								string fullName = componentName + "." + propertiesInfo.Name + "." + propName;
								string delim = Convert.ToString((char)Self.FLangDelim);
								int foundIndex = -1;
								int lineCount = Self.FMultiLines.Count;
								for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
								{
									// Matches any line that starts with fullName, and stops at the
									// first one.
									if (SysUtils.AnsiPos(fullName, Self.FMultiLines.get_Strings(lineIndex)) == 1)
									{
										foundIndex = lineIndex;
										// Stored text is only overwritten with the current
										// CommaText for FActLang while the component-state bit 16
										// is set, and not when the stored value is empty and
										// FActLang is not 1.
										if (((int)TComponentHelper.get_ComponentState(Self) & DesigningStateFlag) != 0)
										{
											string storedText = Self.GetTextFromByIndex(Self.FMultiLines, foundIndex, false);
											if (storedText != text && !(string.IsNullOrEmpty(storedText) && Self.FActLang != 1))
											{
												Self.ReplaceStringValue(Self.FMultiLines, text, fullName, Self.FActLang);
											}
										}
										break;
									}
								}
								// No line for this key, so one is added, reusing the values after
								// the first delimiter of any matching temporary entry.
								if (foundIndex <= -1)
								{
									string tempValue = FindTmpStringByText(Self, text);
									if (!string.IsNullOrEmpty(tempValue))
									{
										Self.FMultiLines.Add(fullName + delim + CopyString(tempValue, SysUtils.AnsiPos(delim, tempValue) + 1, int.MaxValue));
									}
									else
									{
										// With FNumLang 2 and delimiter '|', a value of a,b yields
										// the line Grid.Properties.Items|a,b||.
										for (int lang = 1; lang <= Self.FNumLang; lang++)
										{
											text += delim;
										}
										Self.FMultiLines.Add(fullName + delim + text);
									}
								}
							}
						}
					}
					finally
					{
						subProps.Free();
					}
				}
				finally
				{
					componentProps.Free();
				}
			}
		}
		
		/// <summary>
		/// Text before the first delimiter: with '|', "Btn.Caption|OK" gives "Btn.Caption", and a
		/// line with no delimiter gives "" because AnsiPos returns 0.
		/// </summary>
		private static string ExtractLangKey([In] TsiCustomLang Self, [In] string AString)
		{
			return CopyString(AString, 1, SysUtils.AnsiPos(Convert.ToString((char)Self.FLangDelim), AString) - 1);
		}
		
		/// <summary>
		/// Case-insensitive search for a line whose key equals ID.
		/// </summary>
		private static bool ContainsKey([In] TsiCustomLang Self, [In] string ID, [In] TStrings AStrings)
		{
			int count = AStrings.Count;
			for (int index = 0; index < count; index++)
			{
				if (SysUtils.AnsiCompareText(ID, ExtractLangKey(Self, AStrings.get_Strings(index))) == 0)
				{
					return true;
				}
			}
			return false;
		}
		
		private static void PadLanguageLines([In] TsiCustomLang Self, [In] TStrings AList)
		{
			string delim = Convert.ToString((char)Self.FLangDelim);
			int delimCode = Self.FLangDelim;
			// A 256-bit set with only the delimiter's bit set, the form CharCount takes.
			byte[] delimSet = new byte[32];
			delimSet[delimCode >> 3] |= (byte)(1 << (delimCode & 7));
			int count = AList.Count;
			for (int index = 0; index < count; index++)
			{
				string line = AList.get_Strings(index);
				int delimCount = raltaLia.Units.raltaLia.CharCount(line, delimSet);
				// Adds FNumLang minus delimCount plus one delimiters, so with FNumLang 2 the line
				// "K|a" becomes "K|a||", and a line already holding more than FNumLang delimiters
				// is left as it is.
				for (int lang = delimCount; lang <= Self.FNumLang; lang++)
				{
					line += delim;
				}
				AList.set_Strings(index, line);
			}
		}
		
		/// <summary>
		/// Resolves the first segment of Path on Obj and stores the found property in holder.PP for
		/// the caller.
		/// </summary>
		private static object FindPropertyByPath([In] ref MemberHolder holder, [In] string Path, [In] object Obj)
		{
			object result = null;
			TsiPropInfoList props = new TsiPropInfoList(Obj, PropertyTypeKinds);
			try
			{
				// The name before "[" is tried first, then the name before ".", so
				// "Columns[2].Caption" finds Columns.
				holder.PP = props.Find(CopyString(Path, 1, SysUtils.AnsiPos("[", Path) - 1));
				if (holder.PP == null)
				{
					holder.PP = props.Find(CopyString(Path, 1, SysUtils.AnsiPos(".", Path) - 1));
				}
				if (holder.PP != null)
				{
					result = raltaLia.Units.raltaLia.siGetObjectProp(Obj, holder.PP);
					if (result is TCollection)
					{
						int openPos = SysUtils.AnsiPos("[", Path);
						int closePos = SysUtils.AnsiPos("]", Path);
						// For a collection, the number between the brackets picks the item, so
						// "Columns[2]" returns item 2.
						int itemIndex = SysUtils.StrToInt(CopyString(Path, openPos + 1, closePos - openPos - 1));
						result = (result as TCollection).get_Items(itemIndex);
					}
				}
			}
			finally
			{
				props.Free();
			}
			return result;
		}
		
		/// <summary>
		/// True when there is no ancestor, false when UseInheritedData is set, otherwise true only
		/// if some list type has text that differs case-sensitively from the ancestor's.
		/// </summary>
		private static bool HasInheritedChanges([In] TsiCustomLang Self, [In] ref FilerContext context)
		{
			if (context.Filer.Ancestor == null)
			{
				return true;
			}
			if (Self.UseInheritedData)
			{
				return false;
			}
			TsiCustomLang ancestor = context.Filer.Ancestor as TsiCustomLang;
			foreach (TStringsType stringsType in Enum.GetValues(typeof(TStringsType)))
			{
				TStrings ownList = Self.GetPropListByType(stringsType);
				TStrings ancestorList = ancestor.GetPropListByType(stringsType);
				// A list type that is null on either side is skipped.
				if (ownList != null && ancestorList != null && SysUtils.AnsiCompareStr(ownList.Text, ancestorList.Text) != 0)
				{
					return true;
				}
			}
			return false;
		}
		
		private static string GetLangKeyPart([In] TsiCustomLang Self, [In] string AString)
		{
			return CopyString(AString, 1, SysUtils.AnsiPos(Convert.ToString((char)Self.FLangDelim), AString) - 1);
		}
		
		private static bool ContainsLangKey([In] TsiCustomLang Self, [In] string ID, [In] TStrings AStrings)
		{
			int count = AStrings.Count;
			for (int index = 0; index < count; index++)
			{
				if (SysUtils.AnsiCompareText(ID, GetLangKeyPart(Self, AStrings.get_Strings(index))) == 0)
				{
					return true;
				}
			}
			return false;
		}
		
		[CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public partial class ClassReference : Borland.Delphi.ClassReference
		{
			public static ClassReference Instance;
			public ClassReference()
			{
				FInstanceTypeHandle = typeof(TsiCustomLang).TypeHandle;
			}

			/// <summary>
			/// Creates the shared Instance and runs TsiCustomLang's static constructor before the
			/// reference is used.
			/// </summary>
			static ClassReference()
			{
				Instance = new ClassReference();
				RuntimeHelpers.RunClassConstructor(typeof(TsiCustomLang).TypeHandle);
			}
			
			/// <summary>
			/// Constructs a TsiCustomLang owned by AOwner.
			/// </summary>
			public virtual object CreateInstance(System.ComponentModel.Component AOwner)
			{
				object instance = new TsiCustomLang(AOwner);
				return instance;
			}
			
			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}
	}
}
