/*
 * Keeps an ordered set of translation components, each paired by index with an owner class name,
 * and reads and writes them in a binary SIB layout. The layout has five parts in order: the
 * null-terminated header, a UInt16 entry count, a UInt16 length followed by the fixed-language
 * text, then one record per entry, then the serialized components. Each record holds a UInt16 name
 * length, the ANSI name and a UInt32 offset to that entry's component. SaveToStream first writes
 * the offsets as zeros and patches them once each component's position is known; ReadStreamContent
 * and LoadFromStream seek through those offsets. Add, Remove, Move, Clear and ReadStreamContent
 * change Owners and siList together, so one index names the same entry in both.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;

namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TSIBFileManager : System.MarshalByRefObject, IDisposable, IVclPersistent
	{
		/// <summary>
		/// Share mode for whole-file reads: other processes may read but not write while the
		/// manager loads.
		/// </summary>
		private const ushort FileModeOpenReadDenyWrite = 0x0020;
		private const ushort FileModeOpenReadDenyNone = 0x0040;
		/// <summary>
		/// Passed to TFileStream by SaveToFile so the target is created, or overwritten if it
		/// exists.
		/// </summary>
		private const ushort FileModeCreate = 0xFFFF;
		/// <summary>
		/// Owner class names, parallel to siList: entry i holds the class name of component i's
		/// owner, or an empty string for an unowned component.
		/// </summary>
		internal TStringList Owners;
		/// <summary>
		/// Translation components in entry order; unowned ones are freed by this manager when
		/// removed or cleared.
		/// </summary>
		internal Borland.Vcl.TList siList;
		/// <summary>
		/// Created in the constructor as a sorted TStringList that ignores duplicates, and owned
		/// and freed by this manager.
		/// </summary>
		internal TStrings FFixedLanguages;
		/// <summary>
		/// Ends with a null character, and the readers compare against it including that character.
		/// </summary>
		internal string FSibHeader;
		/// <summary>
		/// Set by Dispose so the lists are freed only once.
		/// </summary>
		protected internal bool Disposed_;

		internal string GetOwnerNames(int Index)
		{
			string Result = this.Owners.get_Strings(Index);
			return Result;
		}
		
		internal TsiCustomLang GetlanveVel(int Index)
		{
			TsiCustomLang Result = (this.siList.get_Items(Index) as TsiCustomLang);
			return Result;
		}
		
		internal void SetOwnerNames(int Index, [In]string Value)
		{
			this.Owners.set_Strings(Index, Value);
		}
		
		internal void SetlanveVel(int Index, [In]TsiCustomLang Value)
		{
			this.siList.set_Items(Index, Value);
		}
		
		internal int GetCompCount()
		{
			int Result = this.siList.Count;
			return Result;
		}
		
		internal void SetFixedLanguages([In]TStrings Value)
		{
			this.FFixedLanguages.Assign(Value);
		}
		
		/// <summary>
		/// Frees only components with no owner, because an owned component is freed by its owner.
		/// Then it empties siList but leaves Owners alone, so callers that need both emptied use
		/// Clear.
		/// </summary>
		protected internal void ClearList()
		{
			for (System.Int32 i = 0, _ref = (this.siList.Count - 1); i <= _ref; i++)
			{
				if (TComponentHelper.get_Owner(this.siList.get_Items(i) as System.ComponentModel.Component) == null)
				{
					TObjectHelper.Free(this.siList.get_Items(i) as System.ComponentModel.Component);
				}
			}
			this.siList.Clear();
		}
		
		/// <summary>
		/// Measures a component by serializing it into a scratch memory stream and returning the
		/// byte count WriteComponent produced for it in its current state.
		/// </summary>
		protected internal System.UInt32 GetComponentSize([In]int Index)
		{
			System.UInt32 Result = 0;
			TMemoryStream MemStream = null;
			MemStream = new TMemoryStream();
			
			try
			{
				MemStream.WriteComponent(this.siList.get_Items(Index) as TsiCustomLang);
				Result = (uint)(MemStream.Size);
			}
			finally
			{
				MemStream.Free();
			}
			return Result;
		}
		
		/// <summary>
		/// Replaces the whole content from a stream in SIB layout, starting at the stream's current
		/// position; throws if the text up to the first null character differs from FSibHeader.
		/// </summary>
		protected internal void ReadStreamContent(TStream AStream)
		{
			string s = "";
			System.UInt16 CCount = 0, LCount = 0;
			System.UInt32 PosStore = 0, CompPos = 0;
			byte[] ba = null;
			
			this.Clear();
			s = "";
			
			// Reads one character at a time, including the null terminator, so s can equal
			// FSibHeader exactly; the Size-2 bound ends the loop on a stream with no terminator.
			while (AStream.Position < (AStream.Size - 2))
			{
				System.Char ch = default(System.Char);
				AStream.Read(ref ch, 1);
				s += ch;
				if (ch == '\0')
				{
					break;
				}
			}
			
			if (string.CompareOrdinal(s, this.FSibHeader) != 0)
			{
				throw new Exception("Unrecognized stream format!");
			}
			
			AStream.Read(ref CCount, 2);
			AStream.Read(ref LCount, 2);
			
			// A zero length empties the fixed languages instead of reading a block.
			if (LCount > 0)
			{
				ba = System.Array.CreateInstance(typeof(System.Byte), LCount) as byte[];
				AStream.Read(ref ba, LCount);
				s = Borland.Delphi.Ansi.Default.GetString(ba);
				this.FFixedLanguages.Text = s;
			}
			else
			{
				this.FFixedLanguages.Clear();
			}
			
			// PosStore holds where the record table continues; it is zero only for the first
			// record, which directly follows the fixed-language text.
			PosStore = 0;
			for (System.Int32 i = 1, _ref = CCount; i <= _ref; i++)
			{
				s = "";
				if (PosStore != 0)
				{
					AStream.Position = PosStore;
				}
				
				AStream.Read(ref LCount, 2);
				
				ba = System.Array.CreateInstance(typeof(System.Byte), LCount) as byte[];
				AStream.Read(ref ba, LCount);
				s = Borland.Delphi.Ansi.Default.GetString(ba);
				this.Owners.Add(s);
				AStream.Read(ref CompPos, 4);
				// Save the table position, jump to the component, and return to PosStore on the
				// next pass. Example: a record at offset 100 named 'TForm1' spans 2+6+4 bytes, so
				// PosStore becomes 112.
				PosStore = (uint)(AStream.Position);
				
				AStream.Position = CompPos;
				TsiCustomLang si = default(TsiCustomLang);
				// With a null argument ReadComponent builds a new instance of the stored class, so
				// that class must be registered.
				si = AStream.ReadComponent(null) as TsiCustomLang;
				this.siList.Add(si);
			}
		}
		
		/// <summary>
		/// The stream is freed even when parsing throws.
		/// </summary>
		protected internal void ReadFileContent([In]string FileName)
		{
			TFileStream AFile = null;
			AFile = new TFileStream(FileName, FileModeOpenReadDenyWrite);
			
			try
			{
				this.ReadStreamContent(AFile);
			}
			finally
			{
				AFile.Free();
			}
		}
		
		/// <summary>
		/// Deep-copies into another manager: header, fixed languages and owner names are assigned,
		/// then each component is cloned by writing it to a scratch memory stream and reading it
		/// back, so the destination gets separate instances. Any other destination type is ignored.
		/// </summary>
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			if (Dest is TSIBFileManager)
			{
				TSIBFileManager lDest = (TSIBFileManager)Dest;
				TMemoryStream AStream = null;
				AStream = new TMemoryStream();
				
				try
				{
					lDest.FSibHeader = this.FSibHeader;
					lDest.FFixedLanguages.Assign(this.FFixedLanguages);
					lDest.Owners.Assign(this.Owners);
					// Frees the destination's existing unowned components before the clones are
					// appended.
					lDest.ClearList();
					for (System.Int32 i = 0, _ref = (this.siList.Count - 1); i <= _ref; i++)
					{
						AStream.WriteComponent(this.siList.get_Items(i) as TsiCustomLang);
						AStream.Position = 0;
						TsiCustomLang si = default(TsiCustomLang);
						si = AStream.ReadComponent(null) as TsiCustomLang;
						lDest.siList.Add(si);
						// Empty the scratch stream so the next component is written from position
						// 0 and read back alone.
						AStream.Clear();
					}
				}
				finally
				{
					AStream.Free();
				}
			}
		}
		void Borland.Vcl.IVclPersistent.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		/// <summary>
		/// <para>
		/// Number of stored translation components.
		/// </para>
		/// </summary>
		[Browsable(false)]
		public int CompCount
		{
			get
			{
				int Result = this.GetCompCount();
				return Result;
			}
		}
		
		/// <summary>
		/// <para>
		/// Stores TsiCustomLang components, containing the translatable content.
		/// </para>
		/// </summary>
		[IndexerName("lanveVel")]
		[Browsable(false)]
		public TsiCustomLang this[int Index]
		{
			get
			{
				TsiCustomLang Result = this.GetlanveVel(Index);
				return Result;
			}
			[param: In]
			set
			{
				this.SetlanveVel(Index, value);
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string get_OwnerNames(int Index)
		{
			string Result = this.GetOwnerNames(Index);
			return Result;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_OwnerNames(int Index, [In]string Value)
		{
			this.SetOwnerNames(Index, Value);
		}
		
		/// <summary>
		/// <para>
		/// Signature of the SIB file.
		/// </para>
		/// </summary>
		[Browsable(false)]
		public string SIBHeader
		{
			get
			{
				string Result = this.FSibHeader;
				return Result;
			}
		}
		
		/// <summary>
		/// <para>
		/// List of the languages, which must be accepted.
		/// </para>
		/// </summary>
		[Browsable(false)]
		public Borland.Vcl.TStrings FixedLanguages
		{
			get
			{
				Borland.Vcl.TStrings Result = this.FFixedLanguages;
				return Result;
			}
			[param: In]
			set
			{
				this.SetFixedLanguages(value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Clear all from SIB file.
		/// </para>
		/// </summary>
		public void Clear()
		{
			this.Owners.Clear();
			this.ClearList();
		}
		
		/// <summary>
		/// Removes entry Index from both lists; the component is freed first unless it has an owner
		/// to free it.
		/// </summary>
		public void Remove([In]int Index)
		{
			if (TComponentHelper.get_Owner(this.siList.get_Items(Index) as TsiCustomLang) == null)
			{
				(this.siList.get_Items(Index) as TsiCustomLang).Free();
			}
			this.siList.Delete(Index);
			this.Owners.Delete(Index);
		}
		
		/// <summary>
		/// Keys a component by its owner's class name. An unowned component is always appended with
		/// an empty name; an owned one replaces the existing component for the same owner class
		/// name if there is one, so Add keeps at most one entry per owner class name.
		/// </summary>
		public int Add([In]TsiCustomLang AComp)
		{
			int Result = 0;
			int i = 0;
			System.ComponentModel.Component owner = null;
			owner = TComponentHelper.get_Owner(AComp);
			
			if (owner == null)
			{
				this.siList.Add(AComp);
				this.Owners.Add("");
				Result = (this.siList.Count - 1);
			}
			else
			{
				i = this.Owners.IndexOf(TObjectHelper.ClassName(TObjectHelper.ClassType(owner)));
				if (i < 0)
				{
					this.siList.Add(AComp);
					this.Owners.Add(TObjectHelper.ClassName(TObjectHelper.ClassType(owner)));
				}
				else
				{
					this.siList.set_Items(i, AComp);
				}
				Result = (this.siList.Count - 1);
			}
			return Result;
		}
		
		/// <summary>
		/// Moves the same positions in both lists so names stay paired with their components.
		/// </summary>
		public void Move([In]int FromIndex, [In]int ToIndex)
		{
			this.siList.Move(FromIndex, ToIndex);
			this.Owners.Move(FromIndex, ToIndex);
		}
		
		// Create TSIBFileManager instance
		public TSIBFileManager() : base()
		{
			TPersistentHelper.Create(this);
			this.Owners = new TStringList();
			this.siList = new Borland.Vcl.TList();
			this.FFixedLanguages = new TStringList();
			(this.FFixedLanguages as TStringList).Sorted = true;
			(this.FFixedLanguages as TStringList).Duplicates = TDuplicates.dupIgnore;
			this.FSibHeader = "SIB file: TsiLang binary translation data\x00";
		}
		/// <summary>
		/// Reads the file only if it exists; otherwise the manager starts empty.
		/// </summary>
		[TIdentifier("CreateByName")]
		public TSIBFileManager([In]string AFileName, [In][DefaultParameterValue(default(EditMode))] EditMode Dummy) : this()
		{
			if (Borland.Vcl.Units.SysUtils.FileExists(AFileName))
			{
				this.ReadFileContent(AFileName);
			}
		}
		/// <summary>
		/// Unowned components are freed before the lists that hold them; Disposed_ turns repeat
		/// calls into no-ops.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				this.ClearList();
				this.siList.Free();
				this.Owners.Free();
				this.FFixedLanguages.Free();
				this.Disposed_ = true;
			}
		}
		
		/// <summary>
		/// <para>
		/// Saves the SIB file data to the given stream.
		/// </para>
		/// </summary>
		/// <param name="AStream">
		/// The destination stream.
		/// </param>
		public void SaveToStream(TStream AStream)
		{
			int i = 0;
			System.UInt16 lenU = 0, lenF = 0;
			System.UInt32 zero = 0;
			string lname = "";
			string ftext = "";
			byte[] ba = null;
			System.UInt32[] ItemTableRef = null, compPoss = null;
			TsiLangDispatcher ld = null;
			// One slot per component: compPoss records where each record's offset placeholder
			// sits, ItemTableRef where each component actually starts.
			ItemTableRef = System.Array.CreateInstance(typeof(System.UInt32), this.CompCount) as uint[];
			compPoss = System.Array.CreateInstance(typeof(System.UInt32), this.CompCount) as uint[];
			
			try
			{
				ba = Borland.Delphi.Ansi.Default.GetBytes(this.FSibHeader);
				// Writes FSibHeader.Length bytes, one per character: the ANSI code page maps each
				// character to one byte.
				AStream.Write(ba, this.FSibHeader.Length);
				// The count is stored in two bytes; the cast truncates values above 65535.
				lenU = (ushort)(this.CompCount);
				AStream.Write(lenU, 2);
				ftext = this.FFixedLanguages.Text;
				// The length written is the character count of Text; the readers take it as the
				// byte length of the block that follows.
				lenF = (ushort)(ftext == null ? 0 : ftext.Length);
				AStream.Write(lenF, 2);
				this.FFixedLanguages.SaveToStream(AStream);
				
				// First pass writes the record table with zero offsets, since component positions
				// are not yet known.
				for (i = 0; i <= (this.siList.Count - 1); i++)
				{
					lname = this.get_OwnerNames(i);
					lenU = (ushort)(lname == null ? 0 : lname.Length);
					AStream.Write(lenU, 2);
					if (!string.IsNullOrEmpty(lname))
					{
						ba = Borland.Delphi.Ansi.Default.GetBytes(lname);
						AStream.Write(ba, lenU);
					}
					
					compPoss[i] = (uint)(AStream.Position);
					zero = 0;
					AStream.Write(zero, 4);
				}
				
				// Second pass writes the components back to back after the table.
				for (i = 0; i <= (this.siList.Count - 1); i++)
				{
					ItemTableRef[i] = (uint)(AStream.Position);
					// Detach the dispatcher so it is not streamed with the component, then restore
					// it after writing.
					ld = (this.siList.get_Items(i) as TsiCustomLang).FLangDispatcher;
					(this.siList.get_Items(i) as TsiCustomLang).FLangDispatcher = null;
					AStream.WriteComponent(this.siList.get_Items(i) as TsiCustomLang);
					(this.siList.get_Items(i) as TsiCustomLang).FLangDispatcher = ld;
				}
				
				// Third pass patches each placeholder. Example: with one record at offset E named
				// 'TForm1', the slot is at E+8 and the component starts at E+12, so E+12 is
				// written at E+8.
				for (i = 0; i <= (this.siList.Count - 1); i++)
				{
					AStream.Position = compPoss[i];
					AStream.Write(ItemTableRef[i], 4);
				}
				AStream.Position = AStream.Size - 1;
				
			}
			finally
			{
			}
		}
		
		/// <summary>
		/// <para>
		/// Saves the SIB file data to a file.
		/// </para>
		/// </summary>
		/// <param name="AFileName">
		/// The destination file name.
		/// </param>
		public void SaveToFile([In]string AFileName)
		{
			TFileStream AFile = null;
			AFile = new TFileStream(AFileName, FileModeCreate);
			
			try
			{
				this.SaveToStream(AFile);
			}
			finally
			{
				AFile.Free();
			}
		}
		
		/// <summary>
		/// <para>
		/// Loads data from given content to the destination AComp.
		/// </para>
		/// </summary>
		/// <param name="AComp">
		/// Destination, to store translatable content.
		/// </param>
		/// <param name="AStream">
		/// Stream containing source SIB data.
		/// </param>
		public void LoadFromStream([In]TsiCustomLang AComp, [In]string AOwnerClassName, TStream AStream)
		{
			// Number of TStringsType values, walked by index below to copy every list kind.
			const int StringsTypeCount = 12;
			string s = "";
			TForm f = null;
			char ch = '\0';
			TsiCustomLang si = null;
			TStrings src = null, dest = null;
			ClassReference RefClass = null;
			int i = 0, j = 0;
			System.UInt16 NameLen = 0, PropLen = 0;
			byte[] ba = null;
			System.UInt32 PosStore = 0;
			TsiExtendedItem ei = null;
			
			s = "";
			// Same header check as ReadStreamContent.
			while (AStream.Position < (AStream.Size - 2))
			{
				AStream.Read(ref ch, 1);
				s += ch;
				if (ch == '\0')
				{
					break;
				}
			}
			
			if (string.CompareOrdinal(s, this.FSibHeader) != 0)
			{
				throw new Exception("Unrecognized stream format!");
			}
			
			// NameLen receives the entry count; PropLen first holds the fixed-language length and
			// later each name length.
			AStream.Read(ref NameLen, 2);
			AStream.Read(ref PropLen, 2);
			
			// The manager's own FixedLanguages is also replaced, whether or not an entry matches.
			if (PropLen > 0)
			{
				ba = System.Array.CreateInstance(typeof(System.Byte), PropLen) as byte[];
				AStream.Read(ref ba, PropLen);
				s = Borland.Delphi.Ansi.Default.GetString(ba);
				this.FFixedLanguages.Text = s;
			}
			else
			{
				this.FFixedLanguages.Clear();
			}
			
			// Walks the records in order. For a name that does not match, the four-byte offset is
			// read and discarded to reach the next record. If no name matches, AComp is left
			// unchanged.
			for (i = 1; i <= NameLen; i++)
			{
				s = "";
				
				AStream.Read(ref PropLen, 2);
				
				ba = System.Array.CreateInstance(typeof(System.Byte), PropLen) as byte[];
				AStream.Read(ref ba, PropLen);
				s = Borland.Delphi.Ansi.Default.GetString(ba);
				// A null AOwnerClassName matches the empty name stored for an unowned component.
				if (string.CompareOrdinal(s, AOwnerClassName ?? "") == 0)
				{
					AStream.Read(ref PosStore, 4);
					
					// A temporary form owned by AComp becomes the owner of the loaded copy si, so
					// si is tied to AComp's lifetime and is not freed here.
					f = new TForm(AComp);
					// The class is looked up by AComp's class name in the class registry; if it is
					// not registered, a formatted resource message is thrown.
					RefClass = Borland.Vcl.Units.Classes.GetClass(TsiCustomLang.ClassName(AComp.ClassType() as TsiCustomLang.ClassReference));
					if (RefClass == null)
					{
						throw new Exception(Borland.Vcl.Units.SysUtils.Format(Borland.Delphi.Units.System.LoadResString(typeof(raltaLia.Units.raltaLia), "raltaLia:SUnableToFindClass"), new object[]{TsiCustomLang.ClassName(AComp.ClassType() as TsiCustomLang.ClassReference)}));
					}
					si = TComponentHelper.CreateFromClass(RefClass, f) as TsiCustomLang;
					
					try
					{
						AStream.Position = PosStore;
						// The flag is set on both components for the read and the copy, and the
						// finally block clears it even if either step throws.
						si.FSIBLoading = true;
						AComp.FSIBLoading = true;
						si = AStream.ReadComponent(si) as TsiCustomLang;
						for (j = 0; j < StringsTypeCount; j++)
						{
							src = si.GetPropListByType((TStringsType)(j));
							dest = AComp.GetPropListByType((TStringsType)(j));
							if (dest != null && src != null)
							{
								dest.Assign(src);
							}
							
							// For these kinds, the first line from index 1 on that starts with
							// AComp's owner class name plus LangDelim is moved to index 0.
							// Example: owner class TForm1 and delimiter d; a line 'TForm1'+d+...
							// at index 3 moves to the top.
							if (j <= (int)(TStringsType.stHints) || j == (int)(TStringsType.stFonts) || j == (int)(TStringsType.stCharSets))
							{
								for (System.Int32 k = 1, _ref = (dest.Count - 1); k <= _ref; k++)
								{
									if (Borland.Vcl.Units.SysUtils.AnsiPos(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(AComp))) + ((char)(AComp.LangDelim)).ToString(), dest.get_Strings(k)) == 1)
									{
										dest.Move(k, 0);
										break;
									}
								}
							}
						}
						
						// Extended translations are rebuilt one item at a time, copying
						// identifier, type and values.
						AComp.LangNames = si.LangNames;
						AComp.ExtendedTranslations.Clear();
						for (System.Int32 k = 0, _ref = (si.ExtendedTranslations.Count - 1); k <= _ref; k++)
						{
							ei = AComp.ExtendedTranslations.Add();
							ei.Identifier = si.ExtendedTranslations[k].Identifier;
							ei.PropertyType = si.ExtendedTranslations[k].PropertyType;
							ei.Values = si.ExtendedTranslations[k].Values;
						}
						
					}
					finally
					{
						si.FSIBLoading = false;
						AComp.FSIBLoading = false;
					}
					// Only the first matching record is loaded.
					break;
				}
				
				AStream.Read(ref PosStore, 4);
				
			}
		}
		
		/// <summary>
		/// <para>
		/// Loads data from given file to the destination AComp.
		/// </para>
		/// </summary>
		/// <param name="AComp">
		/// Destination, to store translatable content.
		/// </param>
		/// <param name="AFileName">
		/// Source file in SIB format.
		/// </param>
		public void LoadFromFile([In]TsiCustomLang AComp, [In]string AOwnerClassName, [In]string AFileName)
		{
			TFileStream AFile = null;
			AFile = new TFileStream(AFileName, FileModeOpenReadDenyNone);
			
			try
			{
				this.LoadFromStream(AComp, AOwnerClassName, AFile);
			}
			finally
			{
				AFile.Free();
			}
		}
		
		/// <summary>
		/// <para>
		/// Clears the manager and loads the whole SIB file.
		/// </para>
		/// </summary>
		/// <param name="AFileName">
		/// Source file SIB format.
		/// </param>
		public void LoadAllFromFile([In]string AFileName)
		{
			this.Clear();
			this.ReadFileContent(AFileName);
		}
		
		/// <summary>
		/// <para>
		/// Loads only the given PropType property list into the AComp.
		/// </para>
		/// </summary>
		/// <param name="PropType">
		/// TStringsType typed variable, for specify the property required.
		/// </param>
		/// <param name="FileName">
		/// Source file SIB format.
		/// </param>
		/// <param name="AComp">
		/// the destination component, stores the translatable contents.
		/// </param>
		public void LoadPropFromFile(TStringsType PropType, [In]string FileName, [In]TsiCustomLang AComp, [In]string AOwnerClassName)
		{
			// Loads a full entry into a throwaway instance of AComp's class, then copies only the
			// PropType list into AComp. The storage is inserted into AComp's owner so
			// LoadFromStream can read an owner class name from it. It is freed afterwards, even on
			// failure.
			TsiCustomLang AStorage = null;
			TStrings Source = null, Dest = null;
			AStorage = TComponentHelper.CreateFromClass(AComp.ClassType(), null) as TsiCustomLang;
			
			try
			{
				AStorage.FSIBLoading = true;
				TComponentHelper.InsertComponent(TComponentHelper.get_Owner(AComp), AStorage);
				this.LoadFromFile(AStorage, AOwnerClassName, FileName);
				Source = AStorage.GetPropListByType(PropType);
				Dest = AComp.GetPropListByType(PropType);
				if (Dest != null && Source != null)
				{
					Dest.Assign(Source);
				}
			}
			finally
			{
				AStorage.Free();
			}
		}
		/// <summary>
		/// This member and the ones after it forward persistence and class-identity calls to the
		/// shared helper classes.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}
		void Borland.Vcl.IVclPersistent.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}
		System.MarshalByRefObject Borland.Vcl.IVclPersistent.GetOwner()
		{
			return this.GetOwner();
		}
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}
		public virtual string GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}
		public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		[TMethod(4u)]
		public static string ClassName(FileManagerClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(4u)]
		public static bool ClassNameIs(FileManagerClass Self, [In]string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(FileManagerClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(4u)]
		public static System.Type ClassInfo(FileManagerClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(4u)]
		public static bool InheritsFrom(FileManagerClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(FileManagerClass Self, [In]string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(4u)]
		public static string MethodName(FileManagerClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In]string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		/// <summary>
		/// Makes sure the unit's class constructor has run before this type is used.
		/// </summary>
		static TSIBFileManager()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
		}
		
		[ComVisibleAttribute(false)]
		[CLSCompliant(false)]
		public partial class FileManagerClass : ClassReference
		{
			/// <summary>
			/// Shared metaclass instance, created by the static constructor.
			/// </summary>
			public static FileManagerClass Metadata;
			public FileManagerClass() : base()
			{
				this.FInstanceTypeHandle = typeof(TSIBFileManager).TypeHandle;
			}
			
			static FileManagerClass()
			{
				Metadata = new TSIBFileManager.FileManagerClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSIBFileManager).TypeHandle);
			}
			/// <summary>
			/// Virtual constructors let code that holds only the metaclass create managers;
			/// CreateInstanceByName loads the file if it exists.
			/// </summary>
			public virtual object CreateInstance() // virtual constructor
			{
				object Result = new TSIBFileManager();
				return Result;
			}
			public virtual object CreateInstanceByName([In]string AFileName, [In][DefaultParameterValue(default(EditMode))] EditMode Dummy) // virtual constructor
			{
				object Result = new TSIBFileManager(AFileName, Dummy);
				return Result;
			}
		}
	}
}
