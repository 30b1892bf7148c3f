/*
 * Reads and writes the component's translation tables as INI-style text in streams and files,
 * loads them from binary files through TSIBFileManager, and answers text lookups by ID. Each
 * property list line holds a key and then one value per language, each followed by the FLangDelim
 * character. On save that character becomes a caller-given delimiter string and the owner's class
 * name is put in front of each key; loading turns both back. Save methods first read what the
 * stream already holds into a TMemIniFile, so other sections survive the rewrite. The all-type
 * loaders and mergers set FDontChange so per-type refreshes are skipped, then refresh once at the
 * end.
 */
namespace raltaLia
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;


[Borland.Delphi.TUnitNameAttribute("raltaLia")]
public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.IVclComponent, Borland.Vcl.IVclPersistent
{
	#region Methods (22) 

	/// <summary>
	/// Writes one property list as the INI section named by IniNames for PropType, keeping the
	/// stream's other sections. Returns the list's entry count, or -1 when GetPropListByType gives
	/// no list for this type.
	/// </summary>
	public virtual int SaveToStream ( TStringsType PropType , Borland.Vcl.TStream AStream , [In]string Delimiter )
	{
		int Result;
		int i;
		int j;
		string lS;
		string lValue;
		TStrings lTmpStr;
		TStrings MainStrs;
		string PropName;
		MemIni.TMemIniFile OldMemIni;
		
		Result=-1;
		// IniNames is indexed by the enum's ordinal, so its entries must follow the TStringsType
		// order.
		PropName=raltaLia.Units.raltaLia.IniNames[(int)PropType];
		if ( GetPropListByType(PropType) != null )
		{
			MainStrs=GetPropListByType(PropType);
			lTmpStr=new TStringList();
			OldMemIni=new MemIni.TMemIniFile("");
			try
			{
				// The stream's current text is loaded first and edited as INI data, so sections
				// written by earlier calls, such as the other property types in SaveAllToStream,
				// are carried over.
				AStream.Position=0;
				lTmpStr.LoadFromStream(AStream);
				OldMemIni.SetStrings(lTmpStr);
				lTmpStr.Clear();
				OldMemIni.WriteString("OPTIONS","DELIMITER",Delimiter);
				OldMemIni.EraseSection("Language names - for internal use only!");
				// Rewrites one name per language, Language_1 to Language_FNumLang. A missing or
				// empty name gets a generated one: with FNumLang 3 and FLangNames holding only
				// "English", Language_2 and Language_3 become "Language N2" and "Language N3".
				for ( i=1; i <= FNumLang; i++ )
				{
					if ( FLangNames.Count >= i )
						lValue=FLangNames.get_Strings(i-1);
					else
						lValue="";
					if ( Borland.Delphi.Units.System.DelphiStringCompare(lValue,"") == 0 )
						lValue="Language N"+Borland.Vcl.Units.SysUtils.IntToStr(i);
					OldMemIni.WriteString("Language names - for internal use only!","Language_"+Borland.Vcl.Units.SysUtils.IntToStr(i),lValue);
				}
				// This heading is spelled differently from the one written just above, so this
				// call erases a second section and leaves the names just written in place.
				OldMemIni.EraseSection("Language names - for intenal use only!");
				for ( i=0; i <= MainStrs.Count-1; i++ )
				{
					lS=MainStrs.get_Strings(i);
					lValue=Borland.Delphi.Units.System.Copy(lS,1,Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.Units.System.Char((char)FLangDelim), lS)-1);
					// For collection and list or tree item keys, each '[' becomes '-' and each ']'
					// becomes '+', so the stored key has no brackets; LoadLanguageByProp turns '-'
					// and '+' back into brackets.
					if ( PropType == TStringsType.stCollections || PropType == TStringsType.stListView_TreeView_Items )
					{
						for ( j=1; j <= ( lValue == null ? 0 : lValue.Length ); j++ )
						{
							if ( lValue[j-1] == '[' )
								Borland.Delphi.Units.System.SetStringChar(ref lValue,j-1,'-');
							if ( lValue[j-1] == ']' )
								Borland.Delphi.Units.System.SetStringChar(ref lValue,j-1,'+');
						}
					}
					Borland.Delphi.Units.System.Delete(ref lS,1,Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.Units.System.Char((char)FLangDelim), lS));
					// The in-memory separator character is swapped for the caller's Delimiter
					// string, which LoadLanguageByProp and LoadExtendedFromStream later split on.
					lS=raltaLia.Units.raltaLia.ReplaceStr(lS,Borland.Delphi.Units.System.Char((char)FLangDelim),Delimiter,true);
					// Carriage returns and line feeds become the characters 0x19 and 0x1A, so a
					// multi-line value stays on one INI line.
					for ( j=1; j <= ( lS == null ? 0 : lS.Length ); j++ )
					{
						if ( lS[j-1] == '\r' )
							Borland.Delphi.Units.System.SetStringChar(ref lS,j-1,'\x19');
						else if ( lS[j-1] == '\n' )
							Borland.Delphi.Units.System.SetStringChar(ref lS,j-1,'\x1A');
					}
					// Each key is written as the owner's class name, a dot, and the item key,
					// which lets one file hold sections for several owners.
					OldMemIni.WriteString(PropName,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this)))+"."+lValue,lS);
				}
				OldMemIni.GetStrings(lTmpStr);
				i=lTmpStr.IndexOf("["+PropName+"]")+1;
				// Walks the section's lines and deletes those beginning with the owner's component
				// name and a dot, stopping at the next line that opens a section.
				while ( i < lTmpStr.Count-1 )
				{
					AnsiString OwnerPrefix;
					OwnerPrefix.Data=Borland.Delphi.Units.System.BytesOf(Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Owner(this))+".");
					AnsiString Line;
					Line.Data=Borland.Delphi.Units.System.BytesOf(lTmpStr.get_Strings(i));
					if ( Borland.Vcl.Units.SysUtils.AnsiPos(OwnerPrefix,Line) == 1 )
					{
						lTmpStr.Delete(i);
						i--;
					}
					else if ( Borland.Delphi.Units.System.DelphiStringCompare(lTmpStr.get_Strings(i),"") != 0 && lTmpStr.get_Strings(i)[0] == '[' )
						break;
					i++;
				}
				// When DoNotEmptyStream is false the stream is cut to zero and rewritten from the
				// start. Otherwise the text is written from wherever reading left the position.
				if ( ! DoNotEmptyStream )
				{
					AStream.Size=0;
					AStream.Position=0;
				}
				lTmpStr.SaveToStream(AStream);
				Result=MainStrs.Count;
			}
			finally
			{
				lTmpStr.Free();
				OldMemIni.Free();
			}
		}
		return Result;
	}

	/// <summary>
	/// Loads every property type from one stream, from stCaptions up to ordinal 11, and then the
	/// extended translations. FDontChange stays true throughout, so methods that check it skip
	/// their own refresh; collections and the active language are refreshed once at the end.
	/// </summary>
	public virtual void LoadAllFromStream ( Borland.Vcl.TStream AStream , bool CanRewrite )
	{
		TStringsType i;
		TStrings lStr;
		FDontChange=true;
		for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
		{
			LoadFromStream(i,AStream,CanRewrite);
			lStr=GetPropListByType(i);
			if ( lStr != null )
				DelOldNames(lStr,i);
		}
		LoadExtendedFromStream(AStream,CanRewrite);
		UpdateStrCollections();
		ChangeLanguage();
		FDontChange=false;
	}

	/// <summary>
	/// Builds the full file in a memory stream: each SaveToStream call reads the text the earlier
	/// calls left there and adds its section, and the extended section comes last. The result is
	/// then copied into AStream from its current position.
	/// </summary>
	public virtual void SaveAllToStream ( Borland.Vcl.TStream AStream , [In]string Delimiter )
	{
		TStringsType i;
		TMemoryStream MemoryStream;
		
		MemoryStream=new TMemoryStream();
		try
		{
			for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
				SaveToStream(i,MemoryStream,Delimiter);
			SaveExtendedToStream(MemoryStream,Delimiter);
			MemoryStream.Position=0;
			AStream.CopyFrom(MemoryStream,MemoryStream.Size);
		}
		finally
		{
			MemoryStream.Free();
		}
	}

	/// <summary>
	/// Reads the "Extended" section into FExtendedTranslations. CanRewrite clears existing items
	/// first; otherwise matching identifiers are updated and new ones added. Only keys starting
	/// with the owner's class name and a dot are used.
	/// </summary>
	public void LoadExtendedFromStream ( [In]Borland.Vcl.TStream AStream , [In]bool CanRewrite )
	{
		int i;
		TStringList Sections;
		string S;
		string S1;
		string Delim;
		TsiExtendedItem NewItem;
		MemIni.TMemIniFile Storage;
		int cb;
		
		if ( CanRewrite )
			FExtendedTranslations.Clear();
		Sections=new TStringList();
		Storage=new MemIni.TMemIniFile("");
		try
		{
			AStream.Position=0;
			Sections.LoadFromStream(AStream);
			Storage.SetStrings(Sections);
			Sections.Clear();
			// When the file names no delimiter, the string "~!@#" is assumed.
			Delim=Storage.ReadString("Options","Delimiter","~!@#");
			Storage.ReadSection("Extended",Sections);
			cb=Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this))).Length;
			for ( i=0; i <= Sections.Count-1; i++ )
			{
				if ( Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this)))+".",Sections.get_Strings(i)) == 1 )
				{
					// Skips the companion keys that end in "_TypeKind". For
					// "TForm1.Edit1.Hint_TypeKind" (26 chars) the suffix starts at 26-9+1 = 18,
					// which equals AnsiPos's result, so the key is passed over.
					if ( Borland.Vcl.Units.SysUtils.AnsiPos("_TypeKind",Sections.get_Strings(i)) != ( Sections.get_Strings(i) == null ? 0 : Sections.get_Strings(i).Length )-9+1 )
					{
						S=Borland.Delphi.Units.System.Copy(Sections.get_Strings(i),cb+2,int.MaxValue);
						NewItem=FExtendedTranslations.Find(S);
						if ( NewItem == null )
						{
							NewItem=FExtendedTranslations.Add();
							NewItem.Identifier=S;
						}
						// The file's delimiter string is replaced by the in-memory separator
						// character before the values are stored on the item.
						NewItem.Values=raltaLia.Units.raltaLia.ReplaceStr(Storage.ReadString("Extended",Sections.get_Strings(i),""),Delim,Borland.Delphi.Units.System.Char((char)FLangDelim),true);
						// The item's type kind comes from the companion "_TypeKind" key,
						// defaulting to "tkUnknown". Any delimiter and the text after it are cut
						// off before the name is turned into a TTypeKind.
						S1=Storage.ReadString("Extended",Sections.get_Strings(i)+"_TypeKind","tkUnknown");
						if ( Borland.Vcl.Units.SysUtils.AnsiPos(Delim,S1) != 0 )
							Borland.Delphi.Units.System.Delete(ref S1,Borland.Vcl.Units.SysUtils.AnsiPos(Delim,S1),65535);
						NewItem.PropertyType=(TTypeKind)Borland.Vcl.Units.TypInfo.GetEnumValue(typeof(TTypeKind),S1);
					}
				}
			}
		}
		finally
		{
			Storage.Free();
			Sections.Free();
		}
	}

	/// <summary>
	/// Writes the language names and every extended item into the stream's INI text, keeping its
	/// other sections. Each item gives two keys: class-name-prefixed identifier with its values,
	/// and the same key plus "_TypeKind" with the enum name.
	/// </summary>
	public void SaveExtendedToStream ( [In]Borland.Vcl.TStream AStream , [In]string Delimiter )
	{
		int i;
		MemIni.TMemIniFile Storage;
		string RepVal;
		TStrings Strings;
		
		Strings=new TStringList();
		Storage=new MemIni.TMemIniFile("");
		try
		{
			AStream.Position=0;
			Strings.LoadFromStream(AStream);
			Storage.SetStrings(Strings);
			Strings.Clear();
			Storage.WriteString("Options","Delimiter",Delimiter);
			Storage.EraseSection("Language names - for internal use only!");
			for ( i=1; i <= FNumLang; i++ )
			{
				if ( FLangNames.Count >= i )
					RepVal=FLangNames.get_Strings(i-1);
				else
					RepVal="";
				if ( Borland.Delphi.Units.System.DelphiStringCompare(RepVal,"") == 0 )
					RepVal="Language N"+Borland.Vcl.Units.SysUtils.IntToStr(i);
				Storage.WriteString("Language names - for internal use only!","Language_"+Borland.Vcl.Units.SysUtils.IntToStr(i),RepVal);
			}
			for ( i=0; i <= FExtendedTranslations.Count-1; i++ )
			{
				RepVal=raltaLia.Units.raltaLia.ReplaceStr(FExtendedTranslations[i].Values,Borland.Delphi.Units.System.Char((char)FLangDelim),Delimiter,true);
				Storage.WriteString("Extended",Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this)))+"."+FExtendedTranslations[i].Identifier,RepVal);
				Storage.WriteString("Extended",Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this)))+"."+FExtendedTranslations[i].Identifier+"_TypeKind",Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TTypeKind),(byte)FExtendedTranslations[i].PropertyType));
			}
			Storage.GetStrings(Strings);
			// Unlike SaveToStream, this always cuts the stream to zero before writing the full
			// text back.
			AStream.Size=0;
			Strings.SaveToStream(AStream);
		}
		finally
		{
			Storage.Free();
			Strings.Free();
		}
	}

	/// <summary>
	/// Merges one property type from a stream: entries read from the stream replace existing ones
	/// with the same key, and existing keys that the stream lacks are added back. Returns false
	/// when the type has no list or loading throws.
	/// </summary>
	public virtual bool MergeFromStream ( [In]TStringsType PropType , [In]Borland.Vcl.TStream AStream )
	{
		bool Result;
		TStringList TmpByLevel;
		int i;
		TStrings Str;
		
		Result=false;
		TmpByLevel=new TStringList();
		try
		{
			if ( GetPropListByType(PropType) != null )
			{
				// Snapshot of the list before loading, used both to re-add entries the stream
				// lacks and to restore the list on failure.
				TmpByLevel.Assign(GetPropListByType(PropType));
				try
				{
					bool OldDontChange;
					OldDontChange=FDontChange;
					// FDontChange is raised around the load and then restored, so the refresh
					// below runs only when the caller had not already suppressed it.
					FDontChange=true;
					LoadFromStream(PropType,AStream,true);
					FDontChange=OldDontChange;
					for ( i=0; i <= TmpByLevel.Count-1; i++ )
					{
						Str=GetPropListByType(PropType);
						if ( ! ContainsLangKey(this,GetLangKeyPart(this,TmpByLevel.get_Strings(i)),Str) )
							// The owner's own entry goes first, as LoadFromStream puts it.
							GetPropListByType(PropType).Insert(Borland.Vcl.Units.SysUtils.AnsiCompareText(GetLangKeyPart(this,TmpByLevel.get_Strings(i)),Borland.Delphi.TObjectHelper.ClassName(Owner)) == 0 ? 0 : Str.Count,TmpByLevel.get_Strings(i));
					}
				}
				catch ( System.Exception )
				{
					// On any exception the list is put back to its snapshot and false is returned.
					GetPropListByType(PropType).Assign(TmpByLevel);
					return Result;
				}
				if ( ! FDontChange )
				{
					Str=GetPropListByType(PropType);
					if ( Str != null )
						DelOldNames(Str,PropType);
					if ( PropType == TStringsType.stStrings )
						UpdateStrCollections();
					ChangeLanguage();
				}
				Result=true;
			}
		}
		finally
		{
			TmpByLevel.Free();
		}
		return Result;
	}

	/// <summary>
	/// Merges all types, then applies the current language. Returns true whatever
	/// MergeAllFromStreamDNC reports.
	/// </summary>
	public virtual bool MergeAllFromStream ( Borland.Vcl.TStream AStream )
	{
		bool Result;
		Result=true;
		MergeAllFromStreamDNC(AStream);
		ChangeLanguage();
		return Result;
	}

	/// <summary>
	/// Merges every type from stCaptions to ordinal 11 without applying the language.
	/// MergeFromStream returns false for a type with no list, so such a type also stops the loop
	/// here; false is returned at once, before later types and before FDontChange is reset.
	/// </summary>
	public virtual bool MergeAllFromStreamDNC ( Borland.Vcl.TStream AStream )
	{
		bool Result;
		TStringsType i;
		TStrings lStr;
		Result=true;
		FDontChange=true;
		for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
		{
			if ( ! MergeFromStream(i,AStream) )
			{
				Result=false;
				return Result;
			}
			lStr=GetPropListByType(i);
			if ( lStr != null )
				DelOldNames(lStr,i);
		}
		UpdateStrCollections();
		FDontChange=false;
		return Result;
	}

	/// <summary>
	/// Returns -1 when the file does not exist; otherwise the result of LoadFromStream on the
	/// opened file.
	/// </summary>
	public virtual int LoadFromFile ( TStringsType PropType , [In]string AFileName , bool CanRewrite )
	{
		int Result;
		TFileStream AStream;
		
		Result=-1;
		if ( Borland.Vcl.Units.SysUtils.FileExists(AFileName) )
		{
			AStream=new TFileStream(AFileName,64);
			try
			{
				Result=LoadFromStream(PropType,AStream,CanRewrite);
			}
			finally
			{
				AStream.Free();
			}
		}
		return Result;
	}

	/// <summary>
	/// An existing file is opened with mode 2 so its content can be read and kept by SaveToStream;
	/// a missing one is created with mode 65535. Returns SaveToStream's result.
	/// </summary>
	public virtual int SaveToFile ( TStringsType PropType , [In]string AFileName , [In]string Delimiter )
	{
		TFileStream AStream;
		
		if ( Borland.Vcl.Units.SysUtils.FileExists(AFileName) )
			AStream=new TFileStream(AFileName,2);
		else
			AStream=new TFileStream(AFileName,65535);
		try
		{
			return SaveToStream(PropType,AStream,Delimiter);
		}
		finally
		{
			AStream.Free();
		}
	}

	public virtual void LoadAllFromFile ( [In]string AFileName , bool CanRewrite )
	{
		TFileStream MemoryStream;
		
		if ( Borland.Vcl.Units.SysUtils.FileExists(AFileName) )
		{
			MemoryStream=new TFileStream(AFileName,64);
			try
			{
				LoadAllFromStream(MemoryStream,CanRewrite);
			}
			finally
			{
				MemoryStream.Free();
			}
		}
	}

	/// <summary>
	/// Each SaveToFile call reopens the file, reads what the earlier calls wrote and adds its own
	/// section, so all types end up in one file, with the extended section last.
	/// </summary>
	public virtual void SaveAllToFile ( [In]string AFileName , [In]string Delimiter )
	{
		TStringsType i;
		for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
			SaveToFile(i,AFileName,Delimiter);
		SaveExtendedToFile(AFileName,Delimiter);
	}

	/// <summary>
	/// Loads only the stStrings list; same -1 rule as LoadFromFile.
	/// </summary>
	public virtual int LoadStringsFromFile ( [In]string AFileName , bool CanRewrite )
	{
		int Result;
		Result=LoadFromFile(TStringsType.stStrings,AFileName,CanRewrite);
		return Result;
	}

	public virtual int SaveStringsToFile ( [In]string AFileName , [In]string Delimiter )
	{
		int Result;
		Result=SaveToFile(TStringsType.stStrings,AFileName,Delimiter);
		return Result;
	}

	/// <summary>
	/// Same merge as MergeFromStream, but reads from a file, which may be binary or INI text as
	/// siIsBinaryFile decides. Key matching uses ExtractLangKey and ContainsKey instead of the
	/// stream version's helpers.
	/// </summary>
	public virtual bool MergeFromFile ( [In]TStringsType PropType , [In]string AFileName )
	{
		bool Result;
		TStringList TmpByLevel;
		TStrings Str;
		int i;
		bool IsBin;
		
		Result=false;
		if ( Borland.Vcl.Units.SysUtils.FileExists(AFileName) )
		{
			bool OldDontChange;
			// A binary file goes through LoadPropFromBinaryFile; text goes through LoadFromFile
			// with CanRewrite set.
			IsBin=raltaLia.Units.raltaLia.siIsBinaryFile(AFileName);
			TmpByLevel=new TStringList();
			try
			{
				if ( GetPropListByType(PropType) != null )
				{
					Str=GetPropListByType(PropType);
					TmpByLevel.Assign(Str);
					try
					{
						OldDontChange=FDontChange;
						FDontChange=true;
						if ( ! IsBin )
							LoadFromFile(PropType,AFileName,true);
						else
							LoadPropFromBinaryFile(PropType,AFileName);
						FDontChange=OldDontChange;
						for ( i=0; i <= TmpByLevel.Count-1; i++ )
						{
							if ( ! ContainsKey(this,ExtractLangKey(this,TmpByLevel.get_Strings(i)),Str) )
								// The owner's own entry goes first, as LoadFromStream puts it.
								Str.Insert(Borland.Vcl.Units.SysUtils.AnsiCompareText(ExtractLangKey(this,TmpByLevel.get_Strings(i)),Borland.Delphi.TObjectHelper.ClassName(Owner)) == 0 ? 0 : Str.Count,TmpByLevel.get_Strings(i));
						}
					}
					catch ( System.Exception )
					{
						// On failure the list is restored from the snapshot and false is returned.
						Str.Assign(TmpByLevel);
						return Result;
					}
					if ( ! FDontChange )
					{
						Str=GetPropListByType(PropType);
						if ( Str != null )
							DelOldNames(Str,PropType);
						if ( PropType == TStringsType.stStrings )
							UpdateStrCollections();
						ChangeLanguage();
					}
					Result=true;
				}
			}
			finally
			{
				TmpByLevel.Free();
			}
		}
		return Result;
	}

	/// <summary>
	/// Merges all types from the file and applies the language; returns true whatever
	/// MergeAllFromFileDNC reports.
	/// </summary>
	public virtual bool MergeAllFromFile ( [In]string AFileName )
	{
		bool Result;
		Result=true;
		MergeAllFromFileDNC(AFileName);
		ChangeLanguage();
		return Result;
	}

	/// <summary>
	/// File version of LoadAllFromStream that does not call ChangeLanguage; collections are updated
	/// and FDontChange is reset to false at the end.
	/// </summary>
	public virtual void LoadAllFromFileDNC ( [In]string AFileName , bool CanRewrite )
	{
		TStringsType i;
		TStrings lStr;
		FDontChange=true;
		for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
		{
			LoadFromFile(i,AFileName,CanRewrite);
			lStr=GetPropListByType(i);
			if ( lStr != null )
				DelOldNames(lStr,i);
		}
		LoadExtendedFromFile(AFileName,CanRewrite);
		UpdateStrCollections();
		FDontChange=false;
	}

	/// <summary>
	/// Types without a list are skipped here instead of stopping the loop; the first failed merge
	/// returns false at once.
	/// </summary>
	public virtual bool MergeAllFromFileDNC ( [In]string AFileName )
	{
		bool Result;
		TStringsType i;
		TStrings lStr;
		Result=true;
		FDontChange=true;
		for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
		{
			if ( GetPropListByType(i) != null && ! MergeFromFile(i,AFileName) )
			{
				Result=false;
				return Result;
			}
			lStr=GetPropListByType(i);
			if ( lStr != null )
				DelOldNames(lStr,i);
		}
		UpdateStrCollections();
		FDontChange=false;
		return Result;
	}

	/// <summary>
	/// Delegates parsing to a temporary TSIBFileManager, keyed by the owner's class name. Only
	/// stStrings needs the string collections rebuilt afterwards.
	/// </summary>
	public void LoadPropFromBinaryFile ( TStringsType PropType , [In]string FileName )
	{
		TSIBFileManager FileManager;
		
		FileManager=new TSIBFileManager();
		try
		{
			FileManager.LoadPropFromFile(PropType,FileName,this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this))));
			if ( PropType == TStringsType.stStrings )
				UpdateStrCollections();
		}
		finally
		{
			FileManager.Free();
		}
	}

	/// <summary>
	/// Does nothing without an owner. If the dispatcher has a binary manager and its file name
	/// matches FileName, ignoring case, that manager is used; otherwise a temporary one is created
	/// and freed.
	/// </summary>
	public void LoadAllFromBinaryFile ( [In]string FileName )
	{
		TSIBFileManager FileManager;
		bool SameFile;
		
		if ( Borland.Vcl.TComponentHelper.get_Owner(this) != null )
		{
			SameFile=false;
			if ( FLangDispatcher != null && FLangDispatcher.FSIBManager != null )
			{
				AnsiString DispatcherFile;
				DispatcherFile.Data=Borland.Delphi.Units.System.BytesOf(FLangDispatcher.FileName);
				AnsiString RequestedFile;
				RequestedFile.Data=Borland.Delphi.Units.System.BytesOf(FileName);
				SameFile=Borland.Vcl.Units.SysUtils.AnsiCompareText(DispatcherFile,RequestedFile) == 0;
			}
			if ( SameFile )
				FLangDispatcher.FSIBManager.LoadFromFile(this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this))),FileName);
			else
			{
				FileManager=new TSIBFileManager();
				try
				{
					FileManager.LoadFromFile(this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this))),FileName);
				}
				finally
				{
					FileManager.Free();
				}
			}
			UpdateStrCollections();
			ChangeLanguage();
		}
	}

	/// <summary>
	/// Stream counterpart of LoadAllFromBinaryFile; it always uses a temporary manager and needs an
	/// owner.
	/// </summary>
	public void LoadAllFromBinaryStream ( Borland.Vcl.TStream AStream )
	{
		TSIBFileManager FileManager;
		
		if ( Borland.Vcl.TComponentHelper.get_Owner(this) != null )
		{
			FileManager=new TSIBFileManager();
			try
			{
				FileManager.LoadFromStream(this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this))),AStream);
			}
			finally
			{
				FileManager.Free();
			}
			UpdateStrCollections();
			ChangeLanguage();
		}
	}

	/// <summary>
	/// Loads one language column for one property type from an INI file. Existing keys get that
	/// column replaced; keys not in the list are added. Nothing happens when the file is missing,
	/// LangName is empty or the type has no list.
	/// </summary>
	public virtual void LoadLanguageByProp ( TStringsType PropType , [In]string AFileName , [In]string LangName )
	{
		if ( Borland.Vcl.Units.SysUtils.FileExists(AFileName) && Borland.Delphi.Units.System.DelphiStringCompare(LangName,"") != 0 )
		{
			int i, j, FindLang;
			string S, Str, Dlm;
			TStringList NewStr;
			string PropName;
			TStrings Source;
			TStrings Dest;
			bool Finded;
			int IniFilePos, cc;
			MemIni.TMemIniFile Storage;
			PropName=raltaLia.Units.raltaLia.IniNames[(int)PropType];
			if ( GetPropListByType(PropType) != null )
			{
				Dest=GetPropListByType(PropType);
				NewStr=new TStringList();
				Source=new TStringList();
				Storage=new MemIni.TMemIniFile(AFileName);
				try
				{
					try
					{
						Dlm=Storage.ReadString("OPTIONS","DELIMITER","~!@#");
						//search language names - equals
						IniFilePos=0;
						Finded=false;
						// Reads Language_1, Language_2 and so on until LangName matches or a name
						// comes back empty. IniFilePos ends as the language's 1-based column in
						// the file: with names "English", "Deutsch" and LangName "Deutsch" it is
						// 2.
						do
						{
							++IniFilePos;
							Str=Storage.ReadString("Language names - for internal use only!","Language_"+Borland.Vcl.Units.SysUtils.IntToStr(IniFilePos),"");
							if ( Borland.Delphi.Units.System.DelphiStringCompare(Str,LangName) == 0 )
								Finded=true;
						}
						while ( ! Finded && Borland.Delphi.Units.System.DelphiStringCompare(Str,"") != 0 );
						if ( ! Finded )
						{
							if ( FRaiseExc )
								throw new System.Exception(LangName+" not found in "+AFileName);
							else
								return;
						}
						// FindLang is a 1-based language column. A language just added is the last one,
						// FNumLang after the increment; the string collections grow to it.
						FindLang=FLangNames.IndexOf(LangName);
						// A language unknown to the component is added as a new column, and
						// UpdateStrCollections makes the string collections grow to it.
						if ( FindLang == -1 )
						{
							FNumLang=FNumLang+1;
							FLangNames.Add(LangName);
							FindLang=FNumLang;
							UpdateStrCollections();
						}
						else
							FindLang=FindLang+1;
						Storage.ReadSection(PropName,Source);
						Storage.ReadSectionValues(PropName,NewStr);
						// Entry i of NewStr is taken as the value for key i of Source, so both
						// reads of the same section must list it in the same order.
						for ( i=0; i <= Source.Count-1; i++ )
						{
							Str=Source.get_Strings(i);
							if ( Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this)))+".",Str) == 1 )
							{
								if ( PropType == TStringsType.stCollections || PropType == TStringsType.stListView_TreeView_Items )
								{
									Str=raltaLia.Units.raltaLia.ReplaceStr(Str,"-","[",false);
									Str=raltaLia.Units.raltaLia.ReplaceStr(Str,"+","]",false);
								}
								S=NewStr.get_Strings(i);
								for ( j=0; j <= IniFilePos-2; j++ )
								{
									cc=Borland.Vcl.Units.SysUtils.AnsiPos(Dlm,S);
									if ( cc > 0 )
										Borland.Delphi.Units.System.Delete(ref S,1,cc+( Dlm == null ? 0 : Dlm.Length )-1);
								}
								cc=Borland.Vcl.Units.SysUtils.AnsiPos(Dlm,S);
								if ( cc > 0 )
									Borland.Delphi.Units.System.Delete(ref S,cc,65535);
								// Removes the owner's class name and its dot, so the key matches
								// the in-memory list format.
								Borland.Delphi.Units.System.Delete(ref Str,1,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this))).Length+1);
								Finded=false;
								for ( j=0; j <= Dest.Count-1; j++ )
								{
									// A match needs the key followed directly by the separator
									// character, so "Edit1" does not match a line for "Edit10".
									if ( Borland.Vcl.Units.SysUtils.AnsiPos(Str+Borland.Delphi.Units.System.Char((char)FLangDelim),Dest.get_Strings(j)) == 1 )
									{
										Finded=true;
										break;
									}
								}
								if ( Finded )
									ReplaceStringValue(Dest,S,Str,FindLang);
								else
									Dest.Add(Str+Borland.Delphi.Units.System.Char((char)FLangDelim)+BuildStringByOne(S,FindLang));
							}
						}
						if ( ! FDontChange )
						{
							Dest=GetPropListByType(PropType);
							if ( Dest != null )
								DelOldNames(Dest,PropType);
							if ( PropType == TStringsType.stStrings )
								UpdateStrCollections();
							ChangeLanguage();
						}
					}
					catch ( System.Exception )
					{
						if ( FRaiseExc )
							throw;
					}
				}
				finally
				{
					Storage.Free();
					Source.Free();
					NewStr.Free();
				}
			}
		}
	}

    /// <summary>
    /// Extended-section counterpart of LoadLanguageByProp: reads one language column for every
    /// extended item belonging to the owner and writes it into FExtendedTranslations.
    /// </summary>
    public virtual void LoadLanguageByExt([In] string AFileName, [In] string LangName)
    {
      if (Borland.Vcl.Units.SysUtils.FileExists(AFileName) && !string.IsNullOrEmpty(LangName))
      {
        string sectionName = "Extended";
        Borland.Vcl.TStringList sectionValues = new Borland.Vcl.TStringList();
        Borland.Vcl.TStrings sectionKeys = new Borland.Vcl.TStringList();
        MemIni.TMemIniFile iniFile = new MemIni.TMemIniFile(AFileName);
        try
        {
          try
          {
            string delimiter = iniFile.ReadString("OPTIONS", "DELIMITER", "~!@#");
            int langIndex = 0;
            bool found = false;
            string value;
            do
            {
              langIndex++;
              value = iniFile.ReadString("Language names - for internal use only!", "Language_" + Borland.Vcl.Units.SysUtils.IntToStr(langIndex), "");
              if (value == LangName)
              {
                found = true;
              }
            } while (!found && !string.IsNullOrEmpty(value));
            if (!found)
            {
              if (FRaiseExc)
              {
                throw new System.Exception(LangName + " not found in " + AFileName);
              }
              return;
            }
            int langPos = FLangNames.IndexOf(LangName);
            if (langPos == (-1))
            {
              FNumLang++;
              FLangNames.Add(LangName);
              // FLangNames is zero-based, but language positions used in Values are one-based:
              // the language just added is the last one, FNumLang after it has grown.
              langPos = FNumLang;
            }
            else
            {
              langPos++;
            }
            iniFile.ReadSection(sectionName, sectionKeys);
            iniFile.ReadSectionValues(sectionName, sectionValues);
            for (int keyIndex = 0; keyIndex < sectionKeys.Count; keyIndex++)
            {
              string key = sectionKeys.get_Strings(keyIndex);
              // The prefix uses the owner's runtime type name, matched at the start of the key.
              string ownerPrefix = Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name + ".";
              if (Borland.Vcl.Units.SysUtils.AnsiPos(ownerPrefix, key) == 1)
              {
                // Same suffix test as in LoadExtendedFromStream: keys ending in "_TypeKind" hold
                // type kinds, not values.
                if (Borland.Vcl.Units.SysUtils.AnsiPos("_TypeKind", key) != ((key?.Length ?? 0) - 9) + 1)
                {
                  value = sectionValues.get_Strings(keyIndex);
                  // Drops the first langIndex-1 fields, then cuts at the next delimiter, leaving
                  // this language's value.
                  for (int skipped = 0; skipped < langIndex - 1; skipped++)
                  {
                    int position = Borland.Vcl.Units.SysUtils.AnsiPos(delimiter, value);
                    if (position > 0)
                    {
                      RemoveChars(ref value, 1, (position + (delimiter?.Length ?? 0)) - 1);
                    }
                  }
                  int endPosition = Borland.Vcl.Units.SysUtils.AnsiPos(delimiter, value);
                  if (endPosition > 0)
                  {
                    RemoveChars(ref value, endPosition, 65535);
                  }
                  RemoveChars(ref key, 1, ownerPrefix.Length);
                  TsiExtendedItem item = FExtendedTranslations.Find(key);
                  if (item == null)
                  {
                    item = FExtendedTranslations.Add();
                    item.Identifier = key;
                    item.Values = this.BuildStringByOne(value, langPos);
                    string typeKindName = iniFile.ReadString("Extended", sectionKeys.get_Strings(keyIndex) + "_TypeKind", "tkUnknown");
                    item.PropertyType = (Borland.Vcl.TTypeKind)(byte)Borland.Vcl.Units.TypInfo.GetEnumValue(typeof(Borland.Vcl.TTypeKind), typeKindName);
                  }
                  else
                  {
                    string oldValues = item.Values;
                    item.Values = "";
                    // Rebuilds Values with FNumLang fields, each followed by the separator. With
                    // FNumLang 3, langPos 2, old values "A|B|C|" (| the separator) and value "X",
                    // the result is "A|X|C|".
                    for (int lang = 1; lang <= FNumLang; lang++)
                    {
                      if (lang == langPos)
                      {
                        item.Values = item.Values + value + ((char)FLangDelim).ToString();
                      }
                      else
                      {
                        item.Values = item.Values + raltaLia.Units.raltaLia.ExtractWord(lang, oldValues, CharSetOf((char)FLangDelim)) + ((char)FLangDelim).ToString();
                      }
                    }
                  }
                }
              }
            }
            // Unlike LoadLanguageByProp, this does not call UpdateStrCollections; LoadLanguage
            // calls it after both parts.
            if (!(FDontChange))
            {
              this.ChangeLanguage();
            }
          }
          catch (System.Exception)
          {
            if (FRaiseExc)
            {
              throw;
            }
          }
        }
        finally
        {
          iniFile.Free();
          sectionKeys.Free();
          sectionValues.Free();
        }
      }
    }
    /// <summary>
    /// Loads one language for every property type, from stCaptions up to but not including
    /// ssMassEnd, then for the extended items, with FDontChange raised so the single refresh at the
    /// end does the work.
    /// </summary>
    public virtual void LoadLanguage([In] string AFileName, [In] string LangName)
    {
      FDontChange = true;
      TStringsType stringsType = TStringsType.stCaptions;
      do
      {
        this.LoadLanguageByProp(stringsType, AFileName, LangName);
        Borland.Vcl.TStrings propList = this.GetPropListByType(stringsType);
        if (!(propList == null))
        {
          this.DelOldNames(propList, stringsType);
        }
        // Steps to the next enum value through its byte ordinal; the do-while handles stCaptions
        // before the first end check.
        stringsType = (TStringsType)(byte)((byte)stringsType + 1);
      } while (!(stringsType == TStringsType.ssMassEnd));
      this.LoadLanguageByExt(AFileName, LangName);
      this.UpdateStrCollections();
      this.ChangeLanguage();
      FDontChange = false;
    }
    /// <summary>
    /// Does nothing when the file is missing; otherwise opens it with mode 0 and reads the extended
    /// section.
    /// </summary>
    public void LoadExtendedFromFile([In] string FileName, [In] bool CanRewrite)
    {
      if (Borland.Vcl.Units.SysUtils.FileExists(FileName))
      {
        Borland.Vcl.TFileStream stream = new Borland.Vcl.TFileStream(FileName, 0);
        try
        {
          this.LoadExtendedFromStream(stream, CanRewrite);
        }
        finally
        {
          stream.Free();
        }
      }
    }
    public void SaveAllToBinaryFile([In] string FileName)
    {
      // The manager gets the target file name and the default EditMode; this component is its only
      // entry before saving.
      TSIBFileManager fileManager = new TSIBFileManager(FileName, default(EditMode));
      try
      {
        fileManager.Add(this);
        fileManager.SaveToFile(FileName);
      }
      finally
      {
        fileManager.Free();
      }
    }
    /// <summary>
    /// Same open-or-create pattern as SaveToFile; SaveExtendedToStream keeps the file's other
    /// sections.
    /// </summary>
    public void SaveExtendedToFile([In] string FileName, [In] string Delimiter)
    {
      Borland.Vcl.TFileStream stream;
      if (Borland.Vcl.Units.SysUtils.FileExists(FileName))
      {
        stream = new Borland.Vcl.TFileStream(FileName, 2);
      }
      else
      {
        stream = new Borland.Vcl.TFileStream(FileName, 65535);
      }
      try
      {
        this.SaveExtendedToStream(stream, Delimiter);
      }
      finally
      {
        stream.Free();
      }
    }
    public string GetText([In] string TextID)
    {
      // The third argument is true only when FTranslateType is ttGetDefault; GetTextFrom decides
      // what that flag changes.
      string result = this.GetTextFrom(FStrings, TextID, FTranslateType == TTranslateType.ttGetDefault);
      return result;
    }
    /// <summary>
    /// When FUseDefaultLanguage is set and the active language gives an empty text, FActLang is
    /// switched to FDefaultLanguage for a second lookup, then GetTextFrom is tried with the flag
    /// set, and FActLang is restored. Otherwise only the flagged lookup runs.
    /// </summary>
    public string GetTextOrDefault([In] string TextID)
    {
      int savedLang;
      string result;
      if (FUseDefaultLanguage)
      {
        result = this.GetText(TextID);
        if (string.IsNullOrEmpty(result))
        {
          savedLang = FActLang;
          FActLang = FDefaultLanguage;
          result = this.GetText(TextID);
          if (string.IsNullOrEmpty(result))
          {
            result = this.GetTextFrom(FStrings, TextID, true);
          }
          FActLang = savedLang;
        }
      }
      else
      {
        result = this.GetTextFrom(FStrings, TextID, true);
      }
      return result;
    }
    public string GetTextW([In] string TextID)
    {
      string result;
      Borland.Delphi.AnsiString ansiText;
      // A null text becomes "". The text is encoded to bytes with the default ANSI encoding, then
      // decoded with the code page for CurrentCharset.
      ansiText.Data = Borland.Delphi.Ansi.Default.GetBytes(this.GetText(TextID) ?? "");
      result = raltaLia.Units.raltaLia.AnsiStringToWideStringCP(ansiText, this.CurrentCharset);
      return result;
    }
    public string GetTextOrDefaultW([In] string TextID)
    {
      string result;
      Borland.Delphi.AnsiString ansiText;
      ansiText.Data = Borland.Delphi.Ansi.Default.GetBytes(this.GetTextOrDefault(TextID) ?? "");
      result = raltaLia.Units.raltaLia.AnsiStringToWideStringCP(ansiText, this.CurrentCharset);
      return result;
    }
    public string GetTextOrDefined([In] string TextID, [In] int ADefined)
    {
      int savedLang;
      string result = this.GetText(TextID);
      // The fallback runs only when the first result is empty and ADefined is a valid 1-based
      // language number from 1 to FNumLang; otherwise the first result, even if empty, is
      // returned. FActLang is switched only for the second lookup.
      if ((string.IsNullOrEmpty(result) && ADefined >= 1) && ADefined <= FNumLang)
      {
        savedLang = FActLang;
        FActLang = ADefined;
        result = this.GetText(TextID);
        FActLang = savedLang;
      }
      return result;
    }
    public string GetTextOrDefinedW([In] string TextID, [In] int ADefined)
    {
      int savedLang;
      string result = this.GetTextW(TextID);
      // Same fallback as GetTextOrDefined, but both lookups return text converted by GetTextW.
      if ((string.IsNullOrEmpty(result) && ADefined >= 1) && ADefined <= FNumLang)
      {
        savedLang = FActLang;
        FActLang = ADefined;
        result = this.GetTextW(TextID);
        FActLang = savedLang;
      }
      return result;
    }
    public string GetTextbyInt(int ID)
    {
      // The number is looked up as its decimal text, so ID 42 looks up "42".
      string result = this.GetText(Borland.Vcl.Units.SysUtils.IntToStr(ID));
      return result;
    }
    /// <summary>
    /// Adds or replaces a text in FStrings and in its item in FStringsColl. Returns false if any
    /// step throws.
    /// </summary>
    public bool AddString([In] string TextID, [In] params string[] AStrings)
    {
      try
      {
        // The line search is case-sensitive and removes only the first line starting with the ID
        // and the separator.
        for (int i = 0; i < FStrings.Count; i++)
        {
          if (Borland.Vcl.Units.SysUtils.AnsiPos(TextID + ((char)FLangDelim).ToString(), FStrings.get_Strings(i)) == 1)
          {
            FStrings.Delete(i);
            break;
          }
        }
        string line = TextID + ((char)FLangDelim).ToString();
        int stringCount = AStrings?.Length ?? 0;
        // Each given string is followed by the separator, and missing languages are padded with
        // empty fields. With FNumLang 3 and strings "Yes", "Ja" the line is "ID|Yes|Ja||"; strings
        // beyond FNumLang are all kept.
        for (int i = 0; i < stringCount; i++)
        {
          line = line + AStrings[i] + ((char)FLangDelim).ToString();
        }
        for (int i = stringCount; i < FNumLang; i++)
        {
          line += ((char)FLangDelim).ToString();
        }
        FStrings.Add(line);
        for (int i = 0; i < FStringsColl.Count; i++)
        {
          // Collection items match by ID ignoring case. The ID and its separator are removed and
          // each separator becomes a line break, so Values gets one line per language.
          if (Borland.Vcl.Units.SysUtils.AnsiCompareText(FStringsColl[i].ID, TextID) == 0)
          {
            RemoveChars(ref line, 1, (TextID?.Length ?? 0) + 1);
            line = raltaLia.Units.raltaLia.ReplaceStr(line, ((char)FLangDelim).ToString(), "\r\n", true);
            FStringsColl[i].Values.Text = line;
            return true;
          }
        }
        TsiStringsCollectionItem newItem = FStringsColl.Add();
        newItem.ID = TextID;
        RemoveChars(ref line, 1, (TextID?.Length ?? 0) + 1);
        line = raltaLia.Units.raltaLia.ReplaceStr(line, ((char)FLangDelim).ToString(), "\r\n", true);
        newItem.Values.Text = line;
        // Only a newly added item leads to Sort; replacing the values of an existing item returns
        // before this line.
        FStringsColl.Sort();
      }
      catch (System.Exception)
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Removes the first FStrings line for TextID and reloads FStringsColl through LoadStringsColl.
    /// Returns false when no line matched.
    /// </summary>
    public bool DeleteString([In] string TextID)
    {
      bool deleted = false;
      for (int i = 0; i < FStrings.Count; i++)
      {
        if (Borland.Vcl.Units.SysUtils.AnsiPos(TextID + ((char)FLangDelim).ToString(), FStrings.get_Strings(i)) == 1)
        {
          FStrings.Delete(i);
          LoadStringsColl(FStringsColl, 0);
          deleted = true;
          break;
        }
      }
      return deleted;
    }
    /// <summary>
    /// Removes characters with 1-based positions. A null text, an index outside 1..Length or a
    /// count of zero or less leaves the text unchanged. A count past the end is clipped: "abcdef"
    /// with index 3 and count 10 becomes "ab".
    /// </summary>
    private static void RemoveChars(ref string text, int index, int count)
    {
      if (text == null || index < 1 || index > text.Length || count <= 0)
      {
        return;
      }
      if (count > text.Length - index + 1)
      {
        count = text.Length - index + 1;
      }
      text = text.Remove(index - 1, count);
    }
    /// <summary>
    /// Builds a 256-bit set, 32 bytes, holding one character, for ExtractWord. The low byte of the
    /// character picks the bit: for '|' (124) byte 124&gt;&gt;3 = 15 gets bit 124&amp;7 = 4, value
    /// 0x10.
    /// </summary>
    private static byte[] CharSetOf(char c)
    {
      byte[] charSet = new byte[32];
      charSet[(byte)c >> 3] |= (byte)(1 << ((byte)c & 7));
      return charSet;
    }
	#endregion Methods 
}

}
