/*
 * Keeps a string list of translation lines for tree-view node texts and list-view item captions
 * found among the owner's components, and writes the entry for the chosen language back onto those
 * items. BuildList walks the owner's components and adds a line for each item not yet listed; for
 * an item already listed it hands the current text to ReplaceStringValue. ChangeLanguage reads
 * each listed item's line through GetTextFrom and assigns any non-empty result. Notification and
 * DeleteLine remove lines, and IsCompIncluded is the prefix test all of these share. Most other
 * members re-expose base-class members unchanged.
 */
using raltaLia;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace siLngTLV
{
	[Borland.Delphi.TUnitName("siLngTLV")]
	public partial class TsiLangTLV : TsiCustomLang {
		
		/// <summary>
		/// Copies Value's lines into the list this object already owns through Assign, so the field
		/// keeps pointing at its own list. It then re-applies translations at once. Nothing happens
		/// when Value equals the current list.
		/// </summary>
		internal void SetLVTVItems(Borland.Vcl.TStrings Value)
		{
			if (!object.Equals(Value, FLVTVItems)) {
				FLVTVItems.Assign(Value);
				ChangeLanguage();
			}
		}

		protected internal override void Notification(Component AComponent, Borland.Vcl.TOperation Operation)
		{
			// The base handler runs first; the item lines are cleaned up only afterwards.
			base.Notification(AComponent, Operation);
			
			// Acts only when another component is being removed and at least one line starts with
			// that component's name plus a dot.
			if (Operation == Borland.Vcl.TOperation.opRemove && !object.Equals(AComponent, this) && IsCompIncluded(Borland.Vcl.TComponentHelper.get_Name(AComponent)))
			{
				// Walks from the last index down to 0, so deleting a line never shifts an index
				// that has not been visited yet. With lines ["TV1.Items[0].Text…",
				// "LV1.Items[0].Caption…"], removing TV1 deletes only index 0.
				var tempLoop187 = FLVTVItems.Count - 1;
				int I = tempLoop187;
				int stop_temp188 = 0;
				if (I >= stop_temp188)
				{
					do
					{
						var IName_ = Borland.Vcl.TComponentHelper.get_Name(AComponent) + ".";
						
						var IStringsI_ = FLVTVItems[I];
						// Pos is 1-based, so a result of 1 means the line begins with the prefix.
						// The trailing dot keeps "TV1" from matching lines of "TV10".
						if ((Borland.Delphi.Units.System.Pos(IName_, IStringsI_)) == (1))
						{
							FLVTVItems.Delete(I);
						}
						
						I--;
					}
					while (I >= stop_temp188);
				}
			}
			
		}
		
		/// <summary>
		/// Returns true at the first line that begins with AName + "." and false for an empty list.
		/// BuildList passes "TV1.Items[0]", so the prefix "TV1.Items[0]." cannot match
		/// "TV1.Items[10]." because of the closing bracket.
		/// </summary>
		protected internal bool IsCompIncluded(string AName)
		{
			
			bool I = false;
			var tempLoop189 = FLVTVItems.Count - 1;
			int K = 0;
			int stop_temp190 = tempLoop189;
			if (K <= stop_temp190)
			{
				var stop_temp191 = FLVTVItems.Count;
				for (; K < stop_temp191; K++)
				{
					// A 1-based position of 1 means the line starts with the prefix; a match
					// anywhere else in the line does not count.
					if ((Borland.Delphi.Units.System.Pos(AName + ".", FLVTVItems[K])) == (1))
					{
						I = true;
						break;
					}
				}
			}
			
			return I;
		}
		
		/// <summary>
		/// Removes only the first line that begins with AName + ".", unlike Notification, which
		/// removes every matching line.
		/// </summary>
		protected internal void DeleteLine(string AName)
		{
			
			var tempLoop192 = FLVTVItems.Count - 1;
			int I = 0;
			int stop_temp193 = tempLoop192;
			if (I <= stop_temp193)
			{
				var stop_temp194 = FLVTVItems.Count;
				for (; I < stop_temp194; I++)
				{
					if ((Borland.Delphi.Units.System.Pos(AName + ".", FLVTVItems[I])) == (1))
					{
						FLVTVItems.Delete(I);
						// The break also stops indices from going stale after Delete, since the
						// loop bound was captured before the deletion.
						break;
					}
				}
			}
			
		}
		
		public TsiLangTLV(Component AOwner) : base(AOwner)
		{
			// The list is created before any other member can read or assign it.
			FLVTVItems = new Borland.Vcl.TStringList() ;
		}
		
		public override void Dispose()
		{
			// The Disposed_ flag makes repeated Dispose calls free the list only once.
			if (!Disposed_)
			{
				FLVTVItems.Free() ;
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		public override void BuildList()
		{
			
			// Base entries are built first; tree-view and list-view item lines are added
			// afterwards.
			base.BuildList();
			
			// Only components held by the owner are scanned. Components owned elsewhere get no
			// lines.
			var OwnerComp = Borland.Vcl.TComponentHelper.get_Owner(this);
			var tempLoop195 = Borland.Vcl.TComponentHelper.get_ComponentCount(OwnerComp) - 1;
			int i = 0;
			int stop_temp196 = tempLoop195;
			
			while (i <= stop_temp196)
			{
				var Comp = Borland.Vcl.TComponentHelper.get_Components(OwnerComp, i);
				
				if (Comp is Borland.Vcl.TTreeView)
				{
					
					var tempLoop197 = (Comp as Borland.Vcl.TTreeView).Items.Count - 1;
					int j = 0;
					int stop_temp198 = tempLoop197;
					
					while (j <= stop_temp198)
					{
						
						// The key has the form "Name.Items[j]"; ".Text" or ".Caption" is appended
						// to it to form the property key.
						var CName = Borland.Vcl.TComponentHelper.get_Name(Comp) + ".Items[" + Borland.Vcl.Units.SysUtils.IntToStr(j) + "]";
						if (!IsCompIncluded(CName))
						{
							
							// Builds the key, the current text, and one empty slot for each
							// language, with LangDelim between fields. For NumOfLanguages = 2 and
							// node 0 of TV1 with text "Root", the line is
							// "TV1.Items[0].Text<d>Root<d><d><d>".
							string CSList = CName + ".Text" + ((char)LangDelim).ToString() + (Comp as Borland.Vcl.TTreeView).Items[j].Text + ((char)LangDelim).ToString();
							var stop_temp199 = NumOfLanguages;
							for (var CN = 1; CN <= stop_temp199; CN++)
							{
								CSList += ((char)LangDelim).ToString();
							}
							FLVTVItems.Add(CSList);
						}
						else
						{
							
							// For an item that is already listed, passes the current text, the key
							// and ActiveLanguage to ReplaceStringValue, so running BuildList again
							// updates the line instead of adding a duplicate.
							ReplaceStringValue(FLVTVItems, (Comp as Borland.Vcl.TTreeView).Items[j].Text, CName + ".Text", ActiveLanguage);
						}
						j++;
					}
				}
				
				// This is a separate check, not an else, so each component is tested against both
				// view types.
				if (Comp is Borland.Vcl.TListView)
				{
					
					var tempLoop200 = (Comp as Borland.Vcl.TListView).Items.Count - 1;
					int j = 0;
					int stop_temp201 = tempLoop200;
					
					while (j <= stop_temp201)
					{
						
						
						var CName = Borland.Vcl.TComponentHelper.get_Name(Comp) + ".Items[" + Borland.Vcl.Units.SysUtils.IntToStr(j) + "]";
						if (!IsCompIncluded(CName))
						{
							
							// Same layout as the tree-view line, but keyed on ".Caption" and
							// filled from the item's Caption.
							string CSList = CName + ".Caption" + ((char)LangDelim).ToString() + (Comp as Borland.Vcl.TListView).Items[j].Caption + ((char)LangDelim).ToString();
							var stop_temp202 = NumOfLanguages;
							for (var CN = 1; CN <= stop_temp202; CN++)
							{
								CSList += ((char)LangDelim).ToString();
							}
							FLVTVItems.Add(CSList);
						}
						else
						{
							ReplaceStringValue(FLVTVItems, (Comp as Borland.Vcl.TListView).Items[j].Caption, CName + ".Caption", ActiveLanguage);
						}
						j++;
					}
				}
				i++;
			}
		}
		
		public override void ChangeLanguage()
		{
			
			// The base translation runs before the item texts are overwritten.
			base.ChangeLanguage();
			
			var OwnerComp = Borland.Vcl.TComponentHelper.get_Owner(this);
			var tempLoop203 = Borland.Vcl.TComponentHelper.get_ComponentCount(OwnerComp) - 1;
			int i = 0;
			int stop_temp204 = tempLoop203;
			
			while (i <= stop_temp204)
			{
				var Comp = Borland.Vcl.TComponentHelper.get_Components(OwnerComp, i);
				
				if (Comp is Borland.Vcl.TTreeView)
				{
					
					var tempLoop205 = (Comp as Borland.Vcl.TTreeView).Items.Count - 1;
					int j = 0;
					int stop_temp206 = tempLoop205;
					
					while (j <= stop_temp206)
					{
						
						
						// Items that have no line in the list are skipped and keep their text.
						if (IsCompIncluded(Borland.Vcl.TComponentHelper.get_Name(Comp) + ".Items[" + Borland.Vcl.Units.SysUtils.IntToStr(j) + "]"))
						{
							
							string CName = Borland.Vcl.TComponentHelper.get_Name(Comp) + ".Items[" + Borland.Vcl.Units.SysUtils.IntToStr(j) + "].Text";
							// The third argument is true only when TranslateType is ttGetDefault.
							CName = GetTextFrom(FLVTVItems, CName, TranslateType == TTranslateType.ttGetDefault);
							// An empty lookup result leaves the node's text unchanged instead of
							// blanking it.
							if (!string.IsNullOrEmpty(CName))
							{
								(Comp as Borland.Vcl.TTreeView).Items[j].Text = CName;
							}
						}
						j++;
					}
				}
				
				if (Comp is Borland.Vcl.TListView)
				{
					
					var tempLoop207 = (Comp as Borland.Vcl.TListView).Items.Count - 1;
					int j = 0;
					int stop_temp208 = tempLoop207;
					
					while (j <= stop_temp208)
					{
						
						
						if (IsCompIncluded(Borland.Vcl.TComponentHelper.get_Name(Comp) + ".Items[" + Borland.Vcl.Units.SysUtils.IntToStr(j) + "]"))
						{
							
							string CName = Borland.Vcl.TComponentHelper.get_Name(Comp) + ".Items[" + Borland.Vcl.Units.SysUtils.IntToStr(j) + "].Caption";
							// Same lookup as for tree nodes, keyed on ".Caption".
							CName = GetTextFrom(FLVTVItems, CName, TranslateType == TTranslateType.ttGetDefault);
							// An empty result keeps the current caption.
							if (!string.IsNullOrEmpty(CName))
							{
								(Comp as Borland.Vcl.TListView).Items[j].Caption = CName;
							}
						}
						j++;
					}
				}
				i++;
			}
		}
		
		/// <summary>
		/// This property and the ones below it are redeclared with new and forward straight to the
		/// base class. The matching stored_ methods return whatever the base methods return.
		/// </summary>
		public new Borland.Vcl.TStrings Captions
		{
			get
			{
				Borland.Vcl.TStrings result = base.Captions;
				
				return result;
			}
			set
			{
				base.Captions = value;
			}
		}
		
		public new bool stored_Captions()
		{
			bool result = base.stored_Captions();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings Hints
		{
			get
			{
				Borland.Vcl.TStrings result = base.Hints;
				
				return result;
			}
			set
			{
				base.Hints = value;
			}
		}
		
		public new bool stored_Hints()
		{
			bool result = base.stored_Hints();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings DisplayLabels
		{
			get
			{
				Borland.Vcl.TStrings result = base.DisplayLabels;
				
				return result;
			}
			set
			{
				base.DisplayLabels = value;
			}
		}
		
		public new bool stored_DisplayLabels()
		{
			bool result = base.stored_DisplayLabels();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings Strings
		{
			get
			{
				Borland.Vcl.TStrings result = base.Strings;
				
				return result;
			}
			set
			{
				base.Strings = value;
			}
		}
		
		public new bool stored_Strings()
		{
			bool result = base.stored_Strings();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings Fonts
		{
			get
			{
				Borland.Vcl.TStrings result = base.Fonts;
				
				return result;
			}
			set
			{
				base.Fonts = value;
			}
		}
		
		public new bool stored_Fonts()
		{
			bool result = base.stored_Fonts();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings MultiLines
		{
			get
			{
				Borland.Vcl.TStrings result = base.MultiLines;
				
				return result;
			}
			set
			{
				base.MultiLines = value;
			}
		}
		
		public new bool stored_MultiLines()
		{
			bool result = base.stored_MultiLines();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings OtherStrings
		{
			get
			{
				Borland.Vcl.TStrings result = base.OtherStrings;
				
				return result;
			}
			set
			{
				base.OtherStrings = value;
			}
		}
		
		public new bool stored_OtherStrings()
		{
			bool result = base.stored_OtherStrings();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings CharSets
		{
			get
			{
				Borland.Vcl.TStrings result = base.CharSets;
				
				return result;
			}
			set
			{
				base.CharSets = value;
			}
		}
		
		public new bool stored_CharSets()
		{
			bool result = base.stored_CharSets();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings Collections
		{
			get
			{
				Borland.Vcl.TStrings result = base.Collections;
				
				return result;
			}
			set
			{
				base.Collections = value;
			}
		}
		
		public new bool stored_Collections()
		{
			bool result = base.stored_Collections();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings DlgsCaptions
		{
			get
			{
				Borland.Vcl.TStrings result = base.DlgsCaptions;
				
				return result;
			}
			set
			{
				base.DlgsCaptions = value;
			}
		}
		
		public new bool stored_DlgsCaptions()
		{
			bool result = base.stored_DlgsCaptions();
			
			return result;
		}
		
		public new Borland.Vcl.TStrings Locales
		{
			get
			{
				Borland.Vcl.TStrings result = base.Locales;
				
				return result;
			}
			set
			{
				base.Locales = value;
			}
		}
		
		public new bool stored_Locales()
		{
			bool result = base.stored_Locales();
			
			return result;
		}
		/// <summary>
		/// Sets how many empty language slots BuildList appends to each new item line.
		/// </summary>
		[DefaultValue(1)]
		[Browsable(true)]
		public new int NumOfLanguages { get=> base.NumOfLanguages;
			
			set => base.NumOfLanguages = value;
		}
		
		[DefaultValue(1)]
		[Browsable(true)]
		public new int ActiveLanguage { get=> base.ActiveLanguage;
			
			// Sets which language slot ReplaceStringValue receives in BuildList.
			set => base.ActiveLanguage = value;
		}
		
		[DefaultValue((short)0)]
		[Browsable(true)]
		public new bool ChangeLocales { get=> base.ChangeLocales;
			
			set => base.ChangeLocales = value;
		}
		
		[Browsable(true)]
		public new TsiLangDispatcher LangDispatcher { get=> base.LangDispatcher;
			set => base.LangDispatcher = value;
		}
		
		/// <summary>
		/// Synchronized locks the instance for the duration of the call; the result is the base
		/// handler unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnChangeLanguage()
		{
			Borland.Vcl.TNotifyEvent result = base.get_OnChangeLanguage();
			
			return result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnChangeLanguage(Borland.Vcl.TNotifyEvent Value)
		{
			base.set_OnChangeLanguage(Value);
		}
		
		/// <summary>
		/// Adding and removing handlers forward to the base event, each under the instance lock.
		/// </summary>
		public new event Borland.Vcl.TNotifyEvent OnChangeLanguage
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnChangeLanguage += value;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnChangeLanguage -= value;
			}
		}
		/// <summary>
		/// Separator byte placed between the fields of each line that BuildList writes.
		/// </summary>
		[DefaultValue((short)9)]
		[Browsable(true)]
		public new byte LangDelim { get=> base.LangDelim;
			
			set => base.LangDelim = value;
		}
		
		public new Borland.Vcl.TStrings DoNotTranslate
		{
			get
			{
				Borland.Vcl.TStrings result = base.DoNotTranslate;
				
				return result;
			}
			set
			{
				base.DoNotTranslate = value;
			}
		}
		
		public new bool stored_DoNotTranslate()
		{
			bool result = base.stored_DoNotTranslate();
			
			return result;
		}
		
		[Browsable(true)]
		public new Borland.Vcl.TStrings LangNames { get=> base.LangNames;
			set => base.LangNames = value;
		}
		
		[Browsable(true)]
		public new string Language { get=> base.Language;
			set => base.Language = value;
		}
		
		[DefaultValue((short)0)]
		[Browsable(true)]
		public new TTranslateType TranslateType { get=> base.TranslateType;
			set => base.TranslateType = value;
		}
		
		/// <summary>
		/// The getter returns the live list, so edits made through it change the stored lines
		/// directly. The setter copies lines in through SetLVTVItems, which also triggers
		/// ChangeLanguage.
		/// </summary>
		public Borland.Vcl.TStrings ListView_TreeView_Items
		{
			get
			{
				Borland.Vcl.TStrings result = FLVTVItems;
				
				return result;
			}
			set
			{
				SetLVTVItems(value);
			}
		}
		
		/// <summary>
		/// Always returns false.
		/// </summary>
		public bool stored_ListView_TreeView_Items()
		{
			bool result = false;
			
			return result;
		}
		[DefaultValue((short)0)]
		[Browsable(true)]
		public new TsiLangOptions Options { get=> base.Options;
			set => base.Options = value;
		}
		
		[DefaultValue((short)0)]
		[Browsable(true)]
		public new bool NeedAllDlgs { get=> base.NeedAllDlgs;
			
			set => base.NeedAllDlgs = value;
		}
		
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public new Borland.Vcl.TCursor ChangingCursor { get=> base.ChangingCursor;
			
			set => base.ChangingCursor = value;
		}
		
		public new Borland.Vcl.TStrings ExcludedProperties
		{
			get
			{
				Borland.Vcl.TStrings result = base.ExcludedProperties;
				
				return result;
			}
			set
			{
				base.ExcludedProperties = value;
			}
		}
		
		public new bool stored_ExcludedProperties()
		{
			bool result = base.stored_ExcludedProperties();
			
			return result;
		}
		[DefaultValue((short)0)]
		[Browsable(true)]
		public new bool DoRaiseExceptions { get=> base.DoRaiseExceptions;
			
			set => base.DoRaiseExceptions = value;
		}
		
		public new TsiExtendedItems ExtendedTranslations
		{
			get
			{
				TsiExtendedItems result = base.ExtendedTranslations;
				
				return result;
			}
			set
			{
				base.ExtendedTranslations = value;
			}
		}
		
		public new bool stored_ExtendedTranslations()
		{
			bool result = base.stored_ExtendedTranslations();
			
			return result;
		}
		
		/// <summary>
		/// The factory creates TsiLangTLV instances for a given owner. Its parent reference is
		/// TsiCustomLang.ClassReference.Instance.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TranslatorFactory : TsiCustomLang.ClassReference
		{
			/// <summary>
			/// Assigned once by the static constructor below.
			/// </summary>
			public static new TranslatorFactory Instance;
			
			public TranslatorFactory() : base()
			{
				// Records TsiLangTLV as the type this factory produces.
				FInstanceTypeHandle = typeof(TsiLangTLV).TypeHandle;
				// Links this factory to the base class's factory as its parent.
				FClassParent = TsiCustomLang.ClassReference.Instance;
			}
			
			/// <summary>
			/// Each call builds a new TsiLangTLV for the given owner.
			/// </summary>
			public override object CreateInstance(Component AOwner)
			{
				object result = new TsiLangTLV(AOwner);
				
				return result;
			}
			/// <summary>
			/// The static constructor stores one factory in Instance and then forces TsiLangTLV's class
			/// constructor to run.
			/// </summary>
			static TranslatorFactory()
			{
				Instance = new TsiLangTLV.TranslatorFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiLangTLV).TypeHandle);
			}
		}
	}
}
