/*
 * Keeps the component's language string lists consistent with the owner form and its components,
 * and supports renames and reverse text lookups. ValidateStrings parses each entry into a
 * component name and a property path and deletes entries whose component or property cannot be
 * resolved on the owner, or whose property kind does not fit the list type. RenameInStrings
 * rewrites entries whose leading name matches a renamed component. FindTmpStringByText searches
 * FTmpStrings for the entry whose extracted text equals a given value.
 */
using System;
using System.ComponentModel;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Delphi.Units;
namespace raltaLia
{
	[Borland.Delphi.TUnitNameAttribute("raltaLia")]
	public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, IVclComponent, IVclPersistent {
		/// <summary>
		/// Deleting an entry never advances the index: the branches either decrement before the
		/// final increment or skip it with continue, so the entry that moved into slot i is checked
		/// next.
		/// </summary>
		private static void ValidateStrings(TsiCustomLang Self, Borland.Vcl.TStrings AStrings, TStringsType Propty) {
			int i = 0;
			while (i <= (AStrings.Count - 1)) {
				string txtCName;
				string AName;
				switch (Propty) {
					case TStringsType.stMultiLines:
					case TStringsType.stOtherStrings:
						// Multi-line and other-string entries hold component, property and text,
						// e.g. with '=' as delimiter "Form1.Caption=Hi": Pos(".")=6 and
						// Pos("=")=14, so the name is "Form1" and the property is Copy(from 7,
						// length 14-6-1=7) = "Caption".
						txtCName = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i), 1, Borland.Delphi.Units.System.Pos(".", AStrings.get_Strings(i)) - 1);
						int txtPFPos = Borland.Delphi.Units.System.Pos(".", AStrings.get_Strings(i));
						int txtLMPos = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.Char((char)Self.FLangDelim), AStrings.get_Strings(i));
						AName = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i), (txtPFPos + 1), (txtLMPos - txtPFPos - 1));
						break;
					default:
						// Other list types name only the component before the delimiter (or the
						// whole entry without one); the property comes from the fixed PropNames
						// table for that list type.
						if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.Char((char)Self.FLangDelim), AStrings.get_Strings(i)) > 0) {
							txtCName = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i), 1, Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.Char((char)Self.FLangDelim), AStrings.get_Strings(i)) - 1);
						}
						else {
							txtCName = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i), 1, 2147483647);
						}
						AName = raltaLia.Units.raltaLia.PropNames[(byte)Propty];
						if (Propty == TStringsType.stCollections) {
							// Collection entries look like "ListView1.Columns[0]...": the
							// component is "ListView1" and the property is the text after the
							// first dot cut at "[", giving "Columns".
							txtCName = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i), 1, Borland.Delphi.Units.System.Pos(".", AStrings.get_Strings(i)) - 1);
							AName = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i), Borland.Delphi.Units.System.Pos(".", AStrings.get_Strings(i)) + 1, 2147483647);
							AName = Borland.Delphi.Units.System.Copy(AName, 1, Borland.Delphi.Units.System.Pos("[", AName) - 1);
						}
						break;
				}
				// Without a dot or delimiter, Pos returns 0 and the copy length becomes -1, which
				// yields an empty name, so such entries end up here and are removed.
				if (Borland.Delphi.Units.System.DelphiStringCompare(txtCName, "") == 0) {
					AStrings.Delete(i);
					i --;
				}
				else {
					System.ComponentModel.Component txtCmp;
					// The owner may be referenced by its instance name or its class name; any
					// other name is looked up among the owner's owned components.
					if ((Borland.Delphi.Units.System.DelphiStringCompare(txtCName, Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Owner(Self))) == 0) || (Borland.Delphi.Units.System.DelphiStringCompare(txtCName, Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(Self)))) == 0)) {
						txtCmp = Borland.Vcl.TComponentHelper.get_Owner(Self);
					}
					else {
						txtCmp = Borland.Vcl.TComponentHelper.FindComponent(Borland.Vcl.TComponentHelper.get_Owner(Self), txtCName);
					}
					if (txtCmp == null) {
						AStrings.Delete(i);
						continue;
					}
					// Collects the component's properties of every kind in this mask, so the
					// lookup can find them before the kind is checked against the list type.
					TsiPropInfoList txtInfo = new TsiPropInfoList(txtCmp, (Borland.Vcl.TTypeKinds)(1 << (byte)Borland.Vcl.TTypeKind.tkInteger | 1 << (byte)Borland.Vcl.TTypeKind.tkChar | 1 << (byte)Borland.Vcl.TTypeKind.tkEnumeration | 1 << (byte)Borland.Vcl.TTypeKind.tkFloat | 1 << (byte)Borland.Vcl.TTypeKind.tkString | 1 << (byte)Borland.Vcl.TTypeKind.tkSet | 1 << (byte)Borland.Vcl.TTypeKind.tkClass | 1 << (byte)Borland.Vcl.TTypeKind.tkWChar | 1 << (byte)Borland.Vcl.TTypeKind.tkLString | 1 << (byte)Borland.Vcl.TTypeKind.tkWString | 1 << (byte)Borland.Vcl.TTypeKind.tkVariant | 1 << (byte)Borland.Vcl.TTypeKind.tkArray | 1 << (byte)Borland.Vcl.TTypeKind.tkRecord | 1 << (byte)Borland.Vcl.TTypeKind.tkInterface | 1 << (byte)Borland.Vcl.TTypeKind.tkInt64 | 1 << (byte)Borland.Vcl.TTypeKind.tkDynArray));
					try {
						System.Reflection.MemberInfo txtCPropInfo;
						// A dotted property path such as "Font.Name" is resolved one level deep:
						// the first segment is read as an object property of the component, and
						// the remainder is looked up on that object.
						if (Borland.Delphi.Units.System.Pos(".", AName) > 0) {
							string txtFName = AName;
							Borland.Delphi.Units.System.Delete(ref txtFName, 1, Borland.Delphi.Units.System.Pos(".", txtFName));
							Borland.Delphi.Units.System.Delete(ref AName, Borland.Delphi.Units.System.Pos(".", AName), 2147483647);
							TsiPropInfoList txtfInfo = new TsiPropInfoList(raltaLia.Units.raltaLia.siGetObjectProp(txtCmp, txtInfo.Find(AName)), (Borland.Vcl.TTypeKinds)(1 << (byte)Borland.Vcl.TTypeKind.tkInteger | 1 << (byte)Borland.Vcl.TTypeKind.tkChar | 1 << (byte)Borland.Vcl.TTypeKind.tkEnumeration | 1 << (byte)Borland.Vcl.TTypeKind.tkFloat | 1 << (byte)Borland.Vcl.TTypeKind.tkString | 1 << (byte)Borland.Vcl.TTypeKind.tkSet | 1 << (byte)Borland.Vcl.TTypeKind.tkClass | 1 << (byte)Borland.Vcl.TTypeKind.tkWChar | 1 << (byte)Borland.Vcl.TTypeKind.tkLString | 1 << (byte)Borland.Vcl.TTypeKind.tkWString | 1 << (byte)Borland.Vcl.TTypeKind.tkVariant | 1 << (byte)Borland.Vcl.TTypeKind.tkArray | 1 << (byte)Borland.Vcl.TTypeKind.tkRecord | 1 << (byte)Borland.Vcl.TTypeKind.tkInterface | 1 << (byte)Borland.Vcl.TTypeKind.tkInt64 | 1 << (byte)Borland.Vcl.TTypeKind.tkDynArray));
							try {
								txtCPropInfo = txtfInfo.Find(txtFName);
								if (txtCPropInfo != null) {
									// The entry stays only when the property's kind bit is in
									// GetTypeKinds for this list type; collection entries are
									// accepted whatever the kind.
									if (!(((1 << (int)Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(txtCPropInfo))) & (int)GetTypeKinds(Propty)) != 0 || (Propty == TStringsType.stCollections))) {
										AStrings.Delete(i);
										i --;
									}
								}
								else {
									AStrings.Delete(i);
									i --;
								}
							}
							finally {
								if (txtfInfo != null) {
									txtfInfo.Free();
								}
							}
						}
						else {
							txtCPropInfo = txtInfo.Find(AName);
							if (txtCPropInfo != null) {
								if (!(((1 << (int)Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(txtCPropInfo))) & (int)GetTypeKinds(Propty)) != 0 || (Propty == TStringsType.stCollections))) {
									AStrings.Delete(i);
									i --;
								}
							}
							else {
								AStrings.Delete(i);
								i --;
							}
						}
					}
					finally {
						if (txtInfo != null) {
							txtInfo.Free();
						}
					}
				}
				i ++;
			}
		}

		private static void RenameInStrings(TsiCustomLang Self, ref RenameRequest Data) {
			if (Data.AStrings != null) {
				string OldN = Data.OldName;
				string NewN = Data.NewName;
				// When the owner itself is renamed, the old and new names get a "T" prefix, so
				// entries written with the owner's class-name form are matched.
				if ((Borland.Delphi.Units.System.DelphiStringCompare(Data.OldName, Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Owner(Self)))) == 0) {
					OldN = ("T" + OldN);
					NewN = ("T" + NewN);
				}
				int txtI;
				int __stop1;
				for (txtI = 0, __stop1 = (Data.AStrings.Count - 1); txtI <= __stop1; ++ txtI) {
					// Only entries whose first word, split on "." or the language delimiter,
					// equals the old name are rewritten; ReplaceStr is then applied to the whole
					// entry.
					if ((Borland.Delphi.Units.System.DelphiStringCompare(raltaLia.Units.raltaLia.ExtractWord(1, Data.AStrings.get_Strings(txtI), "." + Borland.Delphi.Units.System.Char((char)Self.FLangDelim)), OldN)) == 0) {
						Data.AStrings.set_Strings(txtI, raltaLia.Units.raltaLia.ReplaceStr(Data.AStrings.get_Strings(txtI), OldN, NewN, false));
					}
				}
			}
		}

		/// <summary>
		/// Returns the full FTmpStrings entry of the first line whose text part equals NewValue, or
		/// an empty string when none matches or the list is empty.
		/// </summary>
		private static string FindTmpStringByText(TsiCustomLang Self, string NewValue) {
			int i;
			string result;
			result = "";
			int __stop1;
			for (i = 0, __stop1 = (Self.FTmpStrings.Count - 1); i <= __stop1; ++ i) {
				if ((Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(Self.FTmpStrings, i, true), NewValue)) == 0) {
					result = Self.FTmpStrings.get_Strings(i);
					break;
				}
			}
			return result;
		}
	}
}
