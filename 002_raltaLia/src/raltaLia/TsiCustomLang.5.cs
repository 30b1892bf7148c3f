namespace raltaLia
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;


[Borland.Delphi.TUnitNameAttribute("raltaLia")]
public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.__nee4b568280f14116b953c323, Borland.Vcl.__n529e580687b6b2426e710764
{
	#region Methods (22) 

	/// <summary>
	/// Merges one property list into an INI-style text already held in AStream and writes the
	/// result back. Other sections already in the stream are kept. Returns the number of entries
	/// written, or -1 when this property type has no list.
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
		PropName=raltaLia.Units.raltaLia.IniNames[(int)PropType];
		if ( GetPropListByType(PropType) != null )
		{
			MainStrs=GetPropListByType(PropType);
			lTmpStr=new TStringList();
			OldMemIni=new MemIni.TMemIniFile("");
			try
			{
				lTmpStr.LoadFromStream(AStream);
				OldMemIni.SetStrings(lTmpStr);
				lTmpStr.Clear();
				OldMemIni.WriteString("OPTIONS","DELIMITER",Delimiter);
				OldMemIni.EraseSection("Language names - for internal use only!");
				// Writes one name for each of FNumLang languages. A missing or empty name gets a
				// placeholder, so language 3 with no name becomes "Language N3".
				for ( i=1; i <= FNumLang; i++ )
				{
					if ( FLangNames.Count >= i )
						lValue=FLangNames.get_Strings(i-1);
					else
						lValue="";
					if ( Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(lValue,"") == 0 )
						lValue="Language N"+Borland.Vcl.Units.SysUtils.IntToStr(i);
					OldMemIni.WriteString("Language names - for internal use only!","Language_"+Borland.Vcl.Units.SysUtils.IntToStr(i),lValue);
				}
				OldMemIni.EraseSection("Language names - for intenal use only!");
				for ( i=0; i <= MainStrs.Count-1; i++ )
				{
					lS=MainStrs.get_Strings(i);
					// The key is the text before the first FLangDelim. If the delimiter is
					// missing, AnsiPos returns 0, so the length is -1 and the key comes out empty.
					lValue=Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(lS,1,Borland.Vcl.Units.SysUtils.AnsiPos((string)Borland.Delphi.Units.System.__n52585a4b315c98648166f32b((char)FLangDelim),lS)-1);
					// Collection and item keys contain brackets, which would be read as section
					// headers in the INI text. They are stored as '-' and '+', and
					// LoadLanguageByProp maps them back.
					if ( PropType == TStringsType.stCollections || PropType == TStringsType.stListView_TreeView_Items )
					{
						for ( j=1; j <= ( lValue == null ? 0 : lValue.Length ); j++ )
						{
							if ( lValue[j-1] == '[' )
								Borland.Delphi.Units.System.__ncafe2d68e7e29d260da0ace1(ref lValue,j-1,'-');
							if ( lValue[j-1] == ']' )
								Borland.Delphi.Units.System.__ncafe2d68e7e29d260da0ace1(ref lValue,j-1,'+');
						}
					}
					// Drops the key and the first delimiter, leaving only the per-language values.
					// Those values are then rejoined with the caller's Delimiter.
					Borland.Delphi.Units.System.__n69a0037439630d3c9fbaef53(ref lS,1,Borland.Vcl.Units.SysUtils.AnsiPos((string)Borland.Delphi.Units.System.__n52585a4b315c98648166f32b((char)FLangDelim),lS));
					lS=raltaLia.Units.raltaLia.ReplaceStr(lS,Borland.Delphi.Units.System.__n52585a4b315c98648166f32b((char)FLangDelim),Delimiter,true);
					// Each CR or LF is swapped for a control character, so one value stays on one
					// INI line.
					for ( j=1; j <= ( lS == null ? 0 : lS.Length ); j++ )
					{
						if ( lS[j-1] == '\r' )
							Borland.Delphi.Units.System.__ncafe2d68e7e29d260da0ace1(ref lS,j-1,'\x19');
						else if ( lS[j-1] == '\n' )
							Borland.Delphi.Units.System.__ncafe2d68e7e29d260da0ace1(ref lS,j-1,'\x1A');
					}
					// Keys are the owner's class name plus "." plus the item key. Example:
					// "TForm1.Button1.Caption".
					OldMemIni.WriteString(PropName,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this)))+"."+lValue,lS);
				}
				OldMemIni.GetStrings(lTmpStr);
				// Index of the first line after this property's section header. When the header is
				// missing, IndexOf gives -1, so the scan starts at line 0.
				i=lTmpStr.IndexOf("["+PropName+"]")+1;
				// Lines in this section that start with the owner's Name plus "." are deleted, and
				// the scan stops at the next "[" header. The i-- before i++ keeps the same index
				// after a delete. The final line is never checked because of the Count-1 bound.
				while ( i < lTmpStr.Count-1 )
				{
					AnsiString OwnerPrefix;
					OwnerPrefix.Data=Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499(Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this))+".");
					AnsiString Line;
					Line.Data=Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499(lTmpStr.get_Strings(i));
					if ( Borland.Vcl.Units.SysUtils.AnsiPos(OwnerPrefix,Line) == 1 )
					{
						lTmpStr.Delete(i);
						i--;
					}
					else if ( Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(lTmpStr.get_Strings(i),"") != 0 && lTmpStr.get_Strings(i)[0] == '[' )
						break;
					i++;
				}
				// With DoNotEmptyStream set, the merged text is written from the current stream
				// position and the old bytes are not truncated first.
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
	/// Loads every property list, then the extended items, and then refreshes the shown language
	/// once. FDontChange stays true during the loop so per-type loads do not switch the language
	/// each time.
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
	/// All sections are built up in a memory stream first, and then the result is appended to
	/// AStream at its current position.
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
	/// Reads the "Extended" section. Only keys that begin with the owner's class name plus "." are
	/// used, and the "_TypeKind" companion keys are skipped.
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
		
		// With CanRewrite, existing extended items are discarded. Otherwise items with a matching
		// identifier are updated in place.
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
			Delim=Storage.ReadString("Options","Delimiter","~!@#");
			Storage.ReadSection("Extended",Sections);
			cb=Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this))).Length;
			for ( i=0; i <= Sections.Count-1; i++ )
			{
				if ( Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this)))+".",Sections.get_Strings(i)) == 1 )
				{
					// This skips keys that end in "_TypeKind". The 9 is the length of that suffix.
					if ( Borland.Vcl.Units.SysUtils.AnsiPos("_TypeKind",Sections.get_Strings(i)) != ( Sections.get_Strings(i) == null ? 0 : Sections.get_Strings(i).Length )-9+1 )
					{
						// Starts after the class name and the "." to get the identifier. Example:
						// with a class name of length 6, copying starts at position 8.
						S=Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(Sections.get_Strings(i),cb+2,int.MaxValue);
						NewItem=FExtendedTranslations.Find(S);
						if ( NewItem == null )
						{
							NewItem=FExtendedTranslations.Add();
							NewItem.Identifier=S;
						}
						NewItem.Values=raltaLia.Units.raltaLia.ReplaceStr(Storage.ReadString("Extended",Sections.get_Strings(i),""),Delim,Borland.Delphi.Units.System.__n52585a4b315c98648166f32b((char)FLangDelim),true);
						S1=Storage.ReadString("Extended",Sections.get_Strings(i)+"_TypeKind","tkUnknown");
						// Only the text before the first delimiter is kept as the type-kind name.
						if ( Borland.Vcl.Units.SysUtils.AnsiPos(Delim,S1) != 0 )
							Borland.Delphi.Units.System.__n69a0037439630d3c9fbaef53(ref S1,Borland.Vcl.Units.SysUtils.AnsiPos(Delim,S1),65535);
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
	/// Rewrites the whole stream with the extended items and the language names. Unlike
	/// SaveToStream, it always truncates the stream first.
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
				if ( Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(RepVal,"") == 0 )
					RepVal="Language N"+Borland.Vcl.Units.SysUtils.IntToStr(i);
				Storage.WriteString("Language names - for internal use only!","Language_"+Borland.Vcl.Units.SysUtils.IntToStr(i),RepVal);
			}
			for ( i=0; i <= FExtendedTranslations.Count-1; i++ )
			{
				RepVal=raltaLia.Units.raltaLia.ReplaceStr(FExtendedTranslations[i].Values,Borland.Delphi.Units.System.__n52585a4b315c98648166f32b((char)FLangDelim),Delimiter,true);
				Storage.WriteString("Extended",Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this)))+"."+FExtendedTranslations[i].Identifier,RepVal);
				Storage.WriteString("Extended",Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this)))+"."+FExtendedTranslations[i].Identifier+"_TypeKind",Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TTypeKind),(byte)FExtendedTranslations[i].PropertyType));
			}
			Storage.GetStrings(Strings);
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
	/// Merges one property list from a stream. Entries read from the stream win, and old entries
	/// whose key is not in the new list are appended back. On an exception the old list is restored
	/// and false is returned.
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
				TmpByLevel.Assign(GetPropListByType(PropType));
				try
				{
					bool OldDontChange;
					// FDontChange is saved and restored so a batch merge started by a caller is
					// not ended here.
					OldDontChange=FDontChange;
					FDontChange=true;
					LoadFromStream(PropType,AStream,true);
					FDontChange=OldDontChange;
					for ( i=0; i <= TmpByLevel.Count-1; i++ )
					{
						Str=GetPropListByType(PropType);
						if ( ! ContainsLangKey(this,GetLangKeyPart(this,TmpByLevel.get_Strings(i)),Str) )
							GetPropListByType(PropType).Add(TmpByLevel.get_Strings(i));
					}
				}
				catch ( System.Exception )
				{
					GetPropListByType(PropType).Assign(TmpByLevel);
					return Result;
				}
				// The display is refreshed only when no batch operation is in progress.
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

	public virtual bool MergeAllFromStream ( Borland.Vcl.TStream AStream )
	{
		bool Result;
		Result=true;
		MergeAllFromStreamDNC(AStream);
		ChangeLanguage();
		return Result;
	}

	/// <summary>
	/// Merges every property type without switching the shown language. It stops at the first type
	/// that fails and returns false, and in that case FDontChange is left true.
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

	public virtual int LoadFromFile ( TStringsType PropType , [In]string AFileName , bool CanRewrite )
	{
		int Result;
		TFileStream AStream;
		
		Result=-1;
		if ( Borland.Vcl.Units.SysUtils.FileExists(AFileName) )
		{
			// The mode 64 opens the file for reading, as used by the other load methods here.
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

	public virtual int SaveToFile ( TStringsType PropType , [In]string AFileName , [In]string Delimiter )
	{
		TFileStream AStream;
		
		// An existing file is opened with mode 2 so its content can be merged. The other mode is
		// used only when the file does not exist.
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
	/// Each property type reopens and merges into the same file in turn, so earlier sections are
	/// kept.
	/// </summary>
	public virtual void SaveAllToFile ( [In]string AFileName , [In]string Delimiter )
	{
		TStringsType i;
		for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
			SaveToFile(i,AFileName,Delimiter);
		SaveExtendedToFile(AFileName,Delimiter);
	}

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
	/// Works like MergeFromStream but reads a file, either text or binary. The binary format is
	/// detected from the file itself.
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
							// Uses ContainsKey and ExtractLangKey, whereas the stream merge uses
							// ContainsLangKey and GetLangKeyPart.
							if ( ! ContainsKey(this,ExtractLangKey(this,TmpByLevel.get_Strings(i)),Str) )
								Str.Add(TmpByLevel.get_Strings(i));
						}
					}
					catch ( System.Exception )
					{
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
	/// Always returns true, even when the inner merge fails.
	/// </summary>
	public virtual bool MergeAllFromFile ( [In]string AFileName )
	{
		bool Result;
		Result=true;
		MergeAllFromFileDNC(AFileName);
		ChangeLanguage();
		return Result;
	}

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

	public virtual bool MergeAllFromFileDNC ( [In]string AFileName )
	{
		bool Result;
		TStringsType i;
		TStrings lStr;
		Result=true;
		FDontChange=true;
		for ( i=TStringsType.stCaptions; (int)i <= 11; i++ )
		{
			if ( ! MergeFromFile(i,AFileName) )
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

	public void LoadPropFromBinaryFile ( TStringsType PropType , [In]string FileName )
	{
		TSIBFileManager FileManager;
		
		FileManager=new TSIBFileManager();
		try
		{
			FileManager.LoadPropFromFile(PropType,FileName,this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this))));
			if ( PropType == TStringsType.stStrings )
				UpdateStrCollections();
		}
		finally
		{
			FileManager.Free();
		}
	}

	/// <summary>
	/// When the dispatcher already manages the same file, compared without regard to case, its
	/// manager is reused instead of a new one. Nothing happens without an owner.
	/// </summary>
	public void LoadAllFromBinaryFile ( [In]string FileName )
	{
		TSIBFileManager FileManager;
		bool SameFile;
		
		if ( Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this) != null )
		{
			SameFile=false;
			if ( FLangDispatcher != null && FLangDispatcher.FSIBManager != null )
			{
				AnsiString DispatcherFile;
				DispatcherFile.Data=Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499(FLangDispatcher.FileName);
				AnsiString RequestedFile;
				RequestedFile.Data=Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499(FileName);
				SameFile=Borland.Vcl.Units.SysUtils.AnsiCompareText(DispatcherFile,RequestedFile) == 0;
			}
			if ( SameFile )
				FLangDispatcher.FSIBManager.LoadFromFile(this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this))),FileName);
			else
			{
				FileManager=new TSIBFileManager();
				try
				{
					FileManager.LoadFromFile(this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this))),FileName);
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

	public void LoadAllFromBinaryStream ( Borland.Vcl.TStream AStream )
	{
		TSIBFileManager FileManager;
		
		if ( Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this) != null )
		{
			FileManager=new TSIBFileManager();
			try
			{
				FileManager.LoadFromStream(this,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this))),AStream);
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
	/// Imports the single language LangName from an INI file into one property list. It adds the
	/// language when it is not yet known.
	/// </summary>
	public virtual void LoadLanguageByProp ( TStringsType PropType , [In]string AFileName , [In]string LangName )
	{
		if ( Borland.Vcl.Units.SysUtils.FileExists(AFileName) && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(LangName,"") != 0 )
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
						// Language slots are numbered from 1, and the search stops at the first
						// empty name. IniFilePos ends up as the slot number of the match.
						do
						{
							++IniFilePos;
							Str=Storage.ReadString("Language names - for internal use only!","Language_"+Borland.Vcl.Units.SysUtils.IntToStr(IniFilePos),"");
							if ( Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(Str,LangName) == 0 )
								Finded=true;
						}
						while ( ! Finded && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(Str,"") != 0 );
						if ( ! Finded )
						{
							if ( FRaiseExc )
								throw new System.Exception(LangName+" not found in "+AFileName);
							else
								return;
						}
						// FindLang is a 1-based language column. For a language just added, it is
						// set to FNumLang+1 after the increment.
						FindLang=FLangNames.IndexOf(LangName);
						if ( FindLang == -1 )
						{
							FNumLang=FNumLang+1;
							FLangNames.Add(LangName);
							FindLang=FNumLang+1;
						}
						else
							FindLang=FindLang+1;
						Storage.ReadSection(PropName,Source);
						Storage.ReadSectionValues(PropName,NewStr);
						for ( i=0; i <= Source.Count-1; i++ )
						{
							Str=Source.get_Strings(i);
							if ( Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this)))+".",Str) == 1 )
							{
								if ( PropType == TStringsType.stCollections || PropType == TStringsType.stListView_TreeView_Items )
								{
									Str=raltaLia.Units.raltaLia.ReplaceStr(Str,"-","[",false);
									Str=raltaLia.Units.raltaLia.ReplaceStr(Str,"+","]",false);
								}
								S=NewStr.get_Strings(i);
								// Skips the values of the languages before the matched slot, then
								// cuts off the values after it. Example: for slot 3, two delimited
								// values are removed from the front.
								for ( j=0; j <= IniFilePos-2; j++ )
								{
									cc=Borland.Vcl.Units.SysUtils.AnsiPos(Dlm,S);
									if ( cc > 0 )
										Borland.Delphi.Units.System.__n69a0037439630d3c9fbaef53(ref S,1,cc+( Dlm == null ? 0 : Dlm.Length )-1);
								}
								cc=Borland.Vcl.Units.SysUtils.AnsiPos(Dlm,S);
								if ( cc > 0 )
									Borland.Delphi.Units.System.__n69a0037439630d3c9fbaef53(ref S,cc,65535);
								// Removes the class name and the "." so the key matches the format
								// of the in-memory list.
								Borland.Delphi.Units.System.__n69a0037439630d3c9fbaef53(ref Str,1,Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc((object)Borland.Vcl.TComponentHelper.get_Owner((System.ComponentModel.Component)this))).Length+1);
								Finded=false;
								for ( j=0; j <= Dest.Count-1; j++ )
								{
									if ( Borland.Vcl.Units.SysUtils.AnsiPos(Str+Borland.Delphi.Units.System.__n52585a4b315c98648166f32b((char)FLangDelim),Dest.get_Strings(j)) == 1 )
									{
										Finded=true;
										break;
									}
								}
								if ( Finded )
									ReplaceStringValue(Dest,S,Str,FindLang);
								else
									Dest.Add(Str+Borland.Delphi.Units.System.__n52585a4b315c98648166f32b((char)FLangDelim)+BuildStringByOne(S,FindLang));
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

	#endregion Methods 
}

}
