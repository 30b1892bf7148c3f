/*
 * Converts the stored translation strings between ANSI and UTF-8, finds the font charset to use
 * for a language, wraps message dialogs, and exposes published properties. Most of the remaining
 * members forward the usual VCL component, persistent and object plumbing to TComponentHelper,
 * TPersistentHelper and TObjectHelper. UTF8EncodeDecode calls InitCharsets before it reads
 * CS_Array, so there is one charset per language column for its conversions. GetCharsetForLanguage
 * reads FCharSets, then falls back to another language component, FFontsInfoHolder, which it may
 * also pick up and keep on the way. The static helpers at the end count tabs, match dialog
 * captions and choose type-kind sets by strings type.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Vcl;

namespace raltaLia
{
	[TUnitNameAttribute("raltaLia")]
	public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable
	{
		/// <summary>
		/// Rewrites every translation line in place, converting each language column with that
		/// language's charset: ANSI to UTF-8 when Encode is true, and back when it is false. With
		/// FNumLang = 2 and delimiter D, the line "key D a D b" becomes "key D a' D b' D", where
		/// each converted column ends with a delimiter, including the last.
		/// </summary>
		public void UTF8EncodeDecode([In] bool Encode)
		{
			// Bit tested against ComponentState further down to decide whether the strings
			// collection is reloaded.
			const int DesigningState = 16;
			// Must run before the loops, because they index CS_Array by language.
			InitCharsets();
			int lineIndex, languageIndex;
			Borland.Vcl.TStringList list;
			string line, translation;
			// Visits every TStringsType value and looks up the list that holds that kind of
			// string.
			foreach (TStringsType stringsType in Enum.GetValues(typeof(TStringsType)))
			{
				switch (stringsType)
				{
					// Font and charset lists are left unconverted.
					case TStringsType.stFonts:
					case TStringsType.stCharSets:
						break;
					default:
						// The cast gives null for any list that is not a TStringList, and such a
						// list is skipped.
						list = GetPropListByType(stringsType) as Borland.Vcl.TStringList;
						if (list != null)
						{
							for (lineIndex = 0; lineIndex <= list.Count - 1; lineIndex++)
							{
								line = "";
								// The bound is inclusive, so a line has FNumLang + 1 columns:
								// column 0 and one column per language.
								for (languageIndex = 0; languageIndex <= FNumLang; languageIndex++)
								{
									translation = MemIni.Units.MemIni.ExtractTranslation(list.get_Strings(lineIndex), FLangDelim, languageIndex);
									
									// Column 0 is copied as it is, and language column n uses
									// CS_Array[n - 1].
									if (languageIndex == 0)
										line = translation + (char)FLangDelim;
									else if (Encode)
										line = line + raltaLia.Units.raltaLia.siAnsiToUTF8(StringToAnsi(translation), CS_Array[languageIndex - 1]) + (char)FLangDelim;
									else
										line = line + AnsiToString(raltaLia.Units.raltaLia.siUTF8ToAnsi(translation, CS_Array[languageIndex - 1])) + (char)FLangDelim;
								}
								// The rebuilt line replaces the old one at the same index, so the
								// list's count and order stay the same.
								list.set_Strings(lineIndex, line);
							}
						}
						break;
				}
			}
			// Outside design time, FStringsColl is reloaded from the converted lists so that it
			// matches them.
			if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(this) & DesigningState) == 0)
				LoadStringsColl(FStringsColl, 0);
			// Extended translation values have no key column: language n sits at column n - 1 and,
			// as above, uses charset CS_Array[n - 1].
			for (lineIndex = 0; lineIndex <= FExtendedTranslations.Count - 1; lineIndex++)
			{
				line = "";
				for (languageIndex = 1; languageIndex <= FNumLang; languageIndex++)
				{
					translation = MemIni.Units.MemIni.ExtractTranslation(FExtendedTranslations[lineIndex].Values, FLangDelim, languageIndex - 1);
					if (Encode)
						line = line + raltaLia.Units.raltaLia.siAnsiToUTF8(StringToAnsi(translation), CS_Array[languageIndex - 1]) + (char)FLangDelim;
					else
						line = line + AnsiToString(raltaLia.Units.raltaLia.siUTF8ToAnsi(translation, CS_Array[languageIndex - 1])) + (char)FLangDelim;
				}
				FExtendedTranslations[lineIndex].Values = line;
			}
		}
		/// <summary>
		/// A null string is treated as empty, and the bytes come from the Ansi.Default encoding.
		/// </summary>
		static Borland.Delphi.AnsiString StringToAnsi(string value)
		{
			Borland.Delphi.AnsiString result = new Borland.Delphi.AnsiString();
			result.Data = Borland.Delphi.Ansi.Default.GetBytes(value == null ? "" : value);
			return result;
		}
		/// <summary>
		/// An AnsiString with null Data gives an empty string instead of reaching GetString.
		/// </summary>
		static string AnsiToString(Borland.Delphi.AnsiString value)
		{
			if (value.Data == null)
				return "";
			return Borland.Delphi.Ansi.Default.GetString(value.Data);
		}
		/// <summary>
		/// Finds the charset name stored for ALanguage and maps it to a TFontCharset. The result
		/// stays DEFAULT_CHARSET (1) when no name is found or the name is not in the table.
		/// </summary>
		public Borland.Vcl.TFontCharset GetCharsetForLanguage([In] int ALanguage)
		{
			const int DEFAULT_CHARSET = 1;
			Borland.Vcl.TFontCharset charset = (Borland.Vcl.TFontCharset)DEFAULT_CHARSET;
			int index;
			string charsetName;
			// With no owner, or while FSIBLoading is set, FActLang is switched to ALanguage for
			// the duration of the read so that GetTextFromByIndex returns that language's entry,
			// and it is then restored.
			if ((Borland.Vcl.TComponentHelper.get_Owner(this) == null) || FSIBLoading)
			{
				index = FActLang;
				FActLang = ALanguage;
				charsetName = GetTextFromByIndex(FCharSets, 0, false);
				FActLang = index;
			}
			else
				charsetName = GetStringValue(FCharSets, Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.TObjectHelper.ClassType(Borland.Vcl.TComponentHelper.get_Owner(this))), ALanguage);
			// An empty name falls back to the holder's own charset list, keyed by the class name
			// of the holder's owner. When there is no holder yet, the dispatcher is searched for a
			// different language component whose owner is a form. The search does not stop at the
			// first match, so the last match wins, and the holder found here is only consulted on
			// later calls.
			if ((charsetName == null || charsetName.Length == 0) && (FFontsInfoHolder != null))
				charsetName = FFontsInfoHolder.GetStringValue(FFontsInfoHolder.CharSets, Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.TObjectHelper.ClassType(Borland.Vcl.TComponentHelper.get_Owner(FFontsInfoHolder))), ALanguage);
			else if ((FFontsInfoHolder == null) && (FLangDispatcher != null))
				for (index = 0; index <= FLangDispatcher.SiLangsCount - 1; index++)
					if ((Borland.Vcl.TComponentHelper.get_Owner(FLangDispatcher[index]) != null) && !object.Equals(FLangDispatcher[index], this) && Borland.Vcl.TComponentHelper.get_Owner(FLangDispatcher[index]) is Borland.Vcl.TCustomForm)
					{
						FFontsInfoHolder = FLangDispatcher[index];
						// Asks for notification when the holder is freed, so this component is
						// told when it goes away.
						FLangDispatcher[index].FreeNotification(this);
					}
			// Ordinal, case-sensitive comparison against the 19 table names; the first match picks
			// the value at the same position in CHARSETVALS.
			for (index = 1; index <= 19; index++)
				if (0 == string.CompareOrdinal(raltaLia.Units.raltaLia.CHARSETSTR[index - 1], charsetName))
				{
					charset = (Borland.Vcl.TFontCharset)(raltaLia.Units.raltaLia.CHARSETVALS[index - 1]);
					break;
				}
			return charset;
		}
		/// <summary>
		/// Passes -1 for both position arguments, an empty string, mbOK as the default button and
		/// mbCancel as the cancel button.
		/// </summary>
		public int TaskMessageDlg([In] string Title, [In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx)
		{
			int result = MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, -1, -1, "", Borland.Vcl.TMsgDlgBtn.mbOK, Borland.Vcl.TMsgDlgBtn.mbCancel);
			return result;
		}
		/// <summary>
		/// Same as the overload above, but the caller chooses the default button.
		/// </summary>
		public int TaskMessageDlg([In] string Title, [In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, Borland.Vcl.TMsgDlgBtn DefaultBtn)
		{
			int result = MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, -1, -1, "", DefaultBtn, Borland.Vcl.TMsgDlgBtn.mbCancel);
			return result;
		}
		
		/// <summary>
		/// Reading returns FVersion; writing goes through SetVersion.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public string Version
		{
			get
			{
				string result = this.FVersion;
				return result;
			}
			[param: In]
			set
			{
				this.SetVersion(value);
			}
		}
		/// <summary>
		/// Unlike most properties here, the setter writes FOnInher directly, with no setter method.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((System.Int16)0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public bool IsInheritedOwner
		{
			get
			{
				bool result = this.FOnInher;
				return result;
			}
			set
			{
				this.FOnInher = value;
			}
		}
		[System.ComponentModel.BrowsableAttribute(true)]
		public Borland.Vcl.TStrings StringsTypes
		{
			get
			{
				Borland.Vcl.TStrings result = this.FStringsTypes;
				return result;
			}
			set
			{
				this.SetStringsTypes(value);
			}
		}
		/// <summary>
		/// Whether this property is stored is decided by stored_SmartExcludeProps below.
		/// </summary>
		public Borland.Vcl.TStrings SmartExcludeProps
		{
		get {
			Borland.Vcl.TStrings result = this.FSmartProps;
			return result;
		}
		set {
			this.SetSmartProps(value);
		}
		}
		/// <summary>
		/// Delegates the storage decision to DoStoreSmart.
		/// </summary>
		public bool stored_SmartExcludeProps()
		{
			bool result = this.DoStoreSmart();
			return result;
		}
		[System.ComponentModel.DefaultValueAttribute((System.Int16)0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public bool HandleResourceStrings
		{
			get
			{
				bool result = this.FHandleResourceStrings;
				return result;
			}
			[param: In]
			set
			{
				this.SetHandleResourceStrings(value);
			}
		}
		/// <summary>
		/// Writes go through SetResourceLanguageIndex, so the setter handles any checking or side
		/// effects.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((System.Int16)1)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public ushort ResourceLanguageIndex
		{
			get
			{
				ushort result = this.FResourceLanguageIndex;
				return result;
			}
			[param: In]
			set
			{
				this.SetResourceLanguageIndex(value);
			}
		}
		[System.ComponentModel.DefaultValueAttribute((System.Int16)0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public bool TranslateExtendedFirst
		{
			get
			{
				bool result = this.FTranslateExtendedFirst;
				return result;
			}
			set
			{
				this.FTranslateExtendedFirst = value;
			}
		}
		[System.ComponentModel.DefaultValueAttribute((System.Int16)0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public bool UseDefaultLanguage
		{
			get
			{
				bool result = this.FUseDefaultLanguage;
				return result;
			}
			[param: In]
			set
			{
				this.SetUseDefaultLanguage(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(1)]
		public int DefaultLanguage
		{
			get
			{
				int result = this.FDefaultLanguage;
				return result;
			}
			[param: In]
			set
			{
				this.SetDefaultLanguage(value);
			}
		}
		[System.ComponentModel.DefaultValueAttribute((System.Int16)(-1))]
		[System.ComponentModel.BrowsableAttribute(true)]
		public bool AutoSkipEmpties
		{
			get
			{
				bool result = this.FAutoSkipEmpties;
				return result;
			}
			[param: In]
			set
			{
				this.SetAutoSkipEmpties(value);
			}
		}
		[System.ComponentModel.DefaultValueAttribute((System.Int16)0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public bool StoreAsUTF8
		{
			get
			{
				bool result = this.FStoreAsUTF8;
				return result;
			}
			[param: In]
			set
			{
				this.SetStoreAsUTF8(value);
			}
		}
		/// <summary>
		/// Synchronized on an instance method locks on this object, so the accessor and setter do
		/// not interleave.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TLanguageChangingEvent get_OnLanguageChanging()
		{
			TLanguageChangingEvent result = this.FOnLanguageChanging;
			return result;
		}
		[MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_OnLanguageChanging([In] TLanguageChangingEvent Value)
		{
			this.SetOnLanguageChanging(Value);
		}
		/// <summary>
		/// The event holds one handler: add replaces the current handler instead of combining with
		/// it, and remove clears it only when the same delegate reference is current.
		/// </summary>
		public event TLanguageChangingEvent OnLanguageChanging
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnLanguageChanging(value);
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(this.get_OnLanguageChanging(), value))
					this.set_OnLanguageChanging(null);
			}
		}
		/// <summary>
		/// The name plumbing below forwards to TComponentHelper, with SetName kept virtual so
		/// subclasses can intercept renames.
		/// </summary>
		[return: Borland.Vcl.TComponentName]
		protected internal string GetName()
		{
			return Borland.Vcl.TComponentHelper.GetName(this);
		}
		[SpecialName]
		[return: Borland.Vcl.TComponentName]
		public string get_Name()
		{
			return this.GetName();
		}
		protected internal virtual void SetName([In] [Borland.Vcl.TComponentName] string NewName)
		{
			Borland.Vcl.TComponentHelper.SetName(this, NewName);
		}
        /// <summary>
        /// Explicit IVclComponent members route to the virtual methods, so overrides apply when the
        /// helper calls through the interface.
        /// </summary>
        void Borland.Vcl.IVclComponent.SetName(string NewName)
        {
            SetName(NewName);
        }
		[SpecialName]
		public void set_Name([In] [Borland.Vcl.TComponentName] string NewName)
		{
			this.SetName(NewName);
		}
		public bool stored_Name()
		{
			return Borland.Vcl.TComponentHelper.stored_Name(this);
		}
		/// <summary>
		/// Tag is stored as a variant by TComponentHelper, and the property reads and writes it
		/// through these methods.
		/// </summary>
		[return: Borland.Vcl.Variant]
		protected internal object GetTag()
		{
			return Borland.Vcl.TComponentHelper.GetTag(this);
		}
		[System.ComponentModel.BrowsableAttribute(true)]
		[Borland.Vcl.Variant]
		public object Tag
		{
			[return: Borland.Vcl.Variant]
			get
			{
				object result = this.GetTag();
				return result;
			}
			[param: Borland.Vcl.Variant]
			set
			{
				this.SetTag(value);
			}
		}
		protected internal void SetTag([Borland.Vcl.Variant] object Value)
		{
			Borland.Vcl.TComponentHelper.SetTag(this, Value);
		}
		protected internal void ChangeName([In] [Borland.Vcl.TComponentName] string NewName)
		{
			Borland.Vcl.TComponentHelper.ChangeName(this, NewName);
		}
		/// <summary>
		/// Child enumeration and ownership queries are forwarded to TComponentHelper with this
		/// component as the subject.
		/// </summary>
		protected internal virtual void GetChildren(Borland.Vcl.TGetChildProc Proc, System.ComponentModel.Component Root)
		{
			Borland.Vcl.TComponentHelper.GetChildren(this, Proc, Root);
		}
        void Borland.Vcl.IVclComponent.GetChildren(Borland.Vcl.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            GetChildren(Proc, Root);
        }
		protected internal virtual System.ComponentModel.Component GetChildOwner()
		{
			return Borland.Vcl.TComponentHelper.GetChildOwner(this);
		}
        System.ComponentModel.Component Borland.Vcl.IVclComponent.GetChildOwner()
        {
            return GetChildOwner();
        }
		protected internal virtual System.ComponentModel.Component GetChildParent()
		{
			return Borland.Vcl.TComponentHelper.GetChildParent(this);
		}
        System.ComponentModel.Component Borland.Vcl.IVclComponent.GetChildParent()
        {
            return GetChildParent();
        }
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return Borland.Vcl.TComponentHelper.GetOwner(this);
		}
        System.MarshalByRefObject Borland.Vcl.IVclPersistent.GetOwner()
        {
            return GetOwner();
        }
		protected internal Borland.Vcl.TComponentSite GetSiteObject()
		{
			return Borland.Vcl.TComponentHelper.GetSiteObject(this);
		}
		/// <summary>
		/// Handler for disposal notifications, passed on to TComponentHelper with the sender and
		/// arguments unchanged.
		/// </summary>
		protected internal void HandleDisposed(object Sender, System.EventArgs Args)
		{
			Borland.Vcl.TComponentHelper.HandleDisposed(this, Sender, Args);
		}
		protected internal virtual void PaletteCreated()
		{
			Borland.Vcl.TComponentHelper.PaletteCreated(this);
		}
        void Borland.Vcl.IVclComponent.PaletteCreated()
        {
            PaletteCreated();
        }
		/// <summary>
		/// Streaming entry points, forwarded so that TReader and TWriter go through the shared
		/// component logic.
		/// </summary>
		protected internal virtual void ReadState(Borland.Vcl.TReader Reader)
		{
			Borland.Vcl.TComponentHelper.ReadState(this, Reader);
		}
        void Borland.Vcl.IVclComponent.ReadState(Borland.Vcl.TReader Reader)
        {
            ReadState(Reader);
        }
		protected internal void SetAncestor(bool Value)
		{
			Borland.Vcl.TComponentHelper.SetAncestor(this, Value);
		}
		/// <summary>
		/// SetChildren defaults to true, so by default the designing flag is also passed to child
		/// components.
		/// </summary>
		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
		{
			Borland.Vcl.TComponentHelper.SetDesigning(this, Value, SetChildren);
		}
		protected internal void SetInline(bool Value)
		{
			Borland.Vcl.TComponentHelper.SetInline(this, Value);
		}
		protected internal void SetDesignInstance(bool Value)
		{
			Borland.Vcl.TComponentHelper.SetDesignInstance(this, Value);
		}
		protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order)
		{
			Borland.Vcl.TComponentHelper.SetChildOrder(this, Child, Order);
		}
  void Borland.Vcl.IVclComponent.SetChildOrder(Component Child, int Order)
  {
      this.SetChildOrder(Child, Order);
  }
		/// <summary>
		/// Updating and Updated wrap a change made by the helper, and each is reachable through the
		/// interface.
		/// </summary>
		protected internal virtual void Updating()
		{
			Borland.Vcl.TComponentHelper.Updating(this);
		}
  void Borland.Vcl.IVclComponent.Updating()
  {
      this.Updating();
  }
		protected internal virtual void Updated()
		{
			Borland.Vcl.TComponentHelper.Updated(this);
		}
  void Borland.Vcl.IVclComponent.Updated()
  {
      this.Updated();
  }
		protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName)
		{
			Borland.Vcl.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}
  void Borland.Vcl.IVclComponent.ValidateRename(Component AComponent, string CurName, string NewName)
  {
      this.ValidateRename(AComponent, CurName, NewName);
  }
		protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
		{
			Borland.Vcl.TComponentHelper.ValidateContainer(this, AComponent);
		}
  void Borland.Vcl.IVclComponent.ValidateContainer(Component AComponent)
  {
      this.ValidateContainer(AComponent);
  }
		protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
		{
			Borland.Vcl.TComponentHelper.ValidateInsert(this, AComponent);
		}
  void Borland.Vcl.IVclComponent.ValidateInsert(Component AComponent)
  {
      this.ValidateInsert(AComponent);
  }
		protected internal virtual void WriteState(Borland.Vcl.TWriter Writer)
		{
			Borland.Vcl.TComponentHelper.WriteState(this, Writer);
		}
  void Borland.Vcl.IVclComponent.WriteState(Borland.Vcl.TWriter Writer)
  {
      this.WriteState(Writer);
  }
		/// <summary>
		/// Public component operations from here on are single forwards to TComponentHelper, with
		/// this instance passed as the component.
		/// </summary>
		public void DestroyComponents()
		{
			Borland.Vcl.TComponentHelper.DestroyComponents(this);
		}
		public void Destroying()
		{
			Borland.Vcl.TComponentHelper.Destroying(this);
		}
		public virtual bool ExecuteAction(Borland.Vcl.TBasicAction Action)
		{
			return Borland.Vcl.TComponentHelper.ExecuteAction(this, Action);
		}
		public System.ComponentModel.Component FindComponent([In] string AName)
		{
			return Borland.Vcl.TComponentHelper.FindComponent(this, AName);
		}
		/// <summary>
		/// Registers AComponent for a notification when this component is freed;
		/// RemoveFreeNotification undoes it.
		/// </summary>
		public void FreeNotification(System.ComponentModel.Component AComponent)
		{
			Borland.Vcl.TComponentHelper.FreeNotification(this, AComponent);
		}
		public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
		{
			Borland.Vcl.TComponentHelper.RemoveFreeNotification(this, AComponent);
		}
		public Borland.Vcl.TComponentEnumerator GetEnumerator()
		{
			return Borland.Vcl.TComponentHelper.GetEnumerator(this);
		}
		public virtual System.ComponentModel.Component GetParentComponent()
		{
			return Borland.Vcl.TComponentHelper.GetParentComponent(this);
		}
		public virtual string GetNamePath()
		{
			return Borland.Vcl.TComponentHelper.GetNamePath(this);
		}
		public virtual bool HasParent()
		{
			return Borland.Vcl.TComponentHelper.HasParent(this);
		}
		public void InsertComponent(System.ComponentModel.Component AComponent)
		{
			Borland.Vcl.TComponentHelper.InsertComponent(this, AComponent);
		}
		public void RemoveComponent(System.ComponentModel.Component AComponent)
		{
			Borland.Vcl.TComponentHelper.RemoveComponent(this, AComponent);
		}
		public virtual void SetParentComponent(System.ComponentModel.Component Value)
		{
			Borland.Vcl.TComponentHelper.SetParentComponent(this, Value);
		}
		public void SetSubComponent(bool IsSubComponent)
		{
			Borland.Vcl.TComponentHelper.SetSubComponent(this, IsSubComponent);
		}
		public virtual bool UpdateAction(Borland.Vcl.TBasicAction Action)
		{
			return Borland.Vcl.TComponentHelper.UpdateAction(this, Action);
		}
		public bool IsImplementorOf([In] [Borland.Delphi.IInterface] object I)
		{
			return Borland.Vcl.TComponentHelper.IsImplementorOf(this, I);
		}
		public bool ReferenceInterface([In] [Borland.Delphi.IInterface] object I, Borland.Vcl.TOperation Operation)
		{
			return Borland.Vcl.TComponentHelper.ReferenceInterface(this, I, Operation);
		}
		public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] string NewName)
		{
			Borland.Vcl.TComponentHelper.ChangeComponentName(Instance, NewName);
		}
		public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
		{
			Borland.Vcl.TComponentHelper.SetComponentParent(Instance, Parent);
		}
		/// <summary>
		/// Assignment is forwarded to TPersistentHelper.
		/// </summary>
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
		}
  void Borland.Vcl.IVclPersistent.AssignTo(System.MarshalByRefObject Dest)
  {
      this.AssignTo(Dest);
  }
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			Borland.Vcl.TPersistentHelper.Assign(this, Source);
		}
		public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
		{
			return Borland.Vcl.TPersistentHelper.GetRootDesigner(this);
		}
		/// <summary>
		/// Free goes through TObjectHelper rather than calling Dispose directly.
		/// </summary>
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
  /// <summary>
  /// Returns the class reference that the static class methods below accept as Self.
  /// </summary>
  [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
  public Borland.Delphi.ClassReference ClassType()
  {
    return Borland.Delphi.TObjectHelper.ClassType(this);
  }
  
  /// <summary>
  /// The static class methods take the class reference explicitly as Self and forward it to
  /// TObjectHelper.
  /// </summary>
  [TMethod(0x04u)]
  public static string ClassName(ClassReference Self)
  {
    return Borland.Delphi.TObjectHelper.ClassName(Self);
  }
  
  [TMethod(0x04u)]
  public static bool ClassNameIs(ClassReference Self, [System.Runtime.InteropServices.In] string Name)
  {
    return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
  }
  
  [TMethod(0x04u)]
  [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
  public static Borland.Delphi.ClassReference ClassParent(ClassReference Self)
  {
    return Borland.Delphi.TObjectHelper.ClassParent(Self);
  }
  
  [TMethod(0x04u)]
  public static System.Type ClassInfo(ClassReference Self)
  {
    return Borland.Delphi.TObjectHelper.ClassInfo(Self);
  }
  
  [TMethod(0x04u)]
  public static bool InheritsFrom(ClassReference Self, Borland.Delphi.ClassReference AClass)
  {
    return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
  }
  
  [TMethod(0x04u)]
  public static MemberInfo MethodAddress(ClassReference Self, [System.Runtime.InteropServices.In] string AName)
  {
    return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
  }
  
  [TMethod(0x04u)]
  public static string MethodName(ClassReference Self, MemberInfo ACode)
  {
    return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
  }
		public object FieldAddress([In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		/// <summary>
		/// Runs the type initializer of raltaLia.Units.raltaLia first, so that its tables, such as
		/// CHARSETSTR and DelphiCaptions, are initialised before this class uses them.
		/// </summary>
		static TsiCustomLang()
		{
			RuntimeHelpers.RunClassConstructor(typeof (raltaLia.Units.raltaLia).TypeHandle);
		}
		/// <summary>
		/// Returns false when ID equals one of the 15 DelphiCaptions after "&amp;" is removed from
		/// the caption, and true otherwise. The comparison is ordinal, so case must match.
		/// </summary>
		static bool IsNotDelphiCaption([In] string ID)
		{
			int index;
			for (index = 1; index <= 15; index++)
			{
				if (0 == string.CompareOrdinal(raltaLia.Units.raltaLia.ReplaceStr(raltaLia.Units.raltaLia.DelphiCaptions[index - 1], "&", "", true), ID))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Counts tab characters, and a null string counts as 0; for example, "a\tb\tc" gives 2.
		/// </summary>
		static int CountTabs(string value)
		{
			int count = 0;
			if (value != null)
				for (int index = 0; index < value.Length; index++)
					if (value[index] == '\t')
						count++;
			return count;
		}
		/// <summary>
		/// Only the first line of each list is checked. Any tab in the first dialog-caption or
		/// system line is enough, but caption, system and hint lines must have exactly FNumLang + 1
		/// tabs; with FNumLang = 2, a first caption line needs 3 tabs. Empty lists do not count.
		/// </summary>
		static bool HasTabDelimitedStrings([In] TsiCustomLang Self)
		{
			if ((Self.FDlgsCaptions.Count > 0) && (CountTabs(Self.FDlgsCaptions.get_Strings(0)) > 0))
				return true;
			if ((Self.FSystem.Count > 0) && (CountTabs(Self.FSystem.get_Strings(0)) > 0))
				return true;
			if ((Self.FCaptions.Count > 0) && (CountTabs(Self.FCaptions.get_Strings(0)) == Self.FNumLang + 1))
				return true;
			if ((Self.FSystem.Count > 0) && (CountTabs(Self.FSystem.get_Strings(0)) == Self.FNumLang + 1))
				return true;
			if ((Self.FHints.Count > 0) && (CountTabs(Self.FHints.get_Strings(0)) == Self.FNumLang + 1))
				return true;
			return false;
		}
		/// <summary>
		/// Fonts and multi-line strings are matched as class properties (a set containing only
		/// tkClass), and every other strings type uses the tkStrings set.
		/// </summary>
		static Borland.Vcl.TTypeKinds GetTypeKinds([In] TStringsType StringsType)
		{
			Borland.Vcl.TTypeKinds kinds = (Borland.Vcl.TTypeKinds)raltaLia.Units.raltaLia.tkStrings;
			if (StringsType == TStringsType.stFonts || StringsType == TStringsType.stMultiLines)
				kinds = (Borland.Vcl.TTypeKinds)(1 << (int)Borland.Vcl.TTypeKind.tkClass);
			return kinds;
		}
	}
}
