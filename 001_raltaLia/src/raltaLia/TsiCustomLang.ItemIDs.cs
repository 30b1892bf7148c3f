/*
 * Filters and queries the per-type property lists of a TsiCustomLang, whose entries start with an
 * ID ended by the FLangDelim character. Entries are split into a leading word and a property path
 * so that the ones NotHandledProperty rejects can be deleted. IDs are matched against list
 * entries, and a path with an optional [index] is resolved through runtime property info to an
 * object or a collection item. DoStoreData compares each list with the streaming ancestor's to
 * decide whether data must be written.
 */
#pragma warning disable CS0219
namespace raltaLia
{
    using Borland.Delphi;
    
    [Borland.Delphi.TUnitNameAttribute("raltaLia")]
    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.IVclComponent, Borland.Vcl.IVclPersistent
    {    
        /// <summary>
        /// Walks the list for StrType from the end so that Delete(i) never shifts an entry still to
        /// be visited. The split depends on the type: collection entries split on '.', '[' and the
        /// delimiter; types below stFonts, stFonts and stCharSets take the path from PropNames by
        /// the type's ordinal; all other types split on '.' and the delimiter.
        /// </summary>
        private static void RemoveNotHandledProps([System.Runtime.InteropServices.In] TsiCustomLang Self,TStringsType StrType)
        { 
            int i;
            Borland.Vcl.TStrings APL;
            bool b;
            // A null list leaves nothing to filter.
            APL = Self.GetPropListByType(StrType);
            if (!ReferenceEquals(APL, null))
            {
                b = StrType == TStringsType.stCollections;
                for (i = APL.Count - 1; i >= 0; i--)
                {
                
                    string Path = APL[i];
                    string FN;
                    if (b)
                    {
                    {
                        { FN = raltaLia.Units.raltaLia.ExtractWord(1, Path, ".[" + ((char) Self.FLangDelim)); };
                        { Path =  raltaLia.Units.raltaLia.ExtractWord(2, Path, ".[" +  ((char) Self.FLangDelim)); };
                    }
                    }
                    else 
                    if ((int) StrType < (int) TStringsType.stFonts || StrType == TStringsType.stFonts || StrType == TStringsType.stCharSets)
                    {
                    {
                        { FN = raltaLia.Units.raltaLia.ExtractWord(1, Path, ((char) Self.FLangDelim)); };
                        { Path =  raltaLia.Units.raltaLia.PropNames[(int) StrType]; };
                    }
                    }
                    else
                    {
                    {
                        { FN = raltaLia.Units.raltaLia.ExtractWord(1, Path, "." + ((char) Self.FLangDelim)); };
                        { Path =  raltaLia.Units.raltaLia.ExtractWord(2, Path, "." + ((char) Self.FLangDelim)); };
                    }
                    }
                    if (Self.NotHandledProperty(FN, Path))
                    { 
                    {
                        APL.Delete(i);
                    }
                    }
                    else 
                    if (b)
                    {
                    {
                        { Path = raltaLia.Units.raltaLia.ExtractWord(4, APL[i], ".[" + ((char) Self.FLangDelim)); };
                        if (Self.NotHandledProperty(FN, Path))
                        { 
                        {
                            APL.Delete(i);
                        }
                        }
                    }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the text before the first delimiter; with no delimiter Pos gives 0 and Copy gets
        /// a count of -1, which yields an empty string.
        /// </summary>
        private static string GetItemID([System.Runtime.InteropServices.In] TsiCustomLang Self,string AString)
        { 
            string @Result = "";
            @Result =  Borland.Delphi.Units.System.Copy(AString, 1, Borland.Delphi.Units.System.Pos( ((char) Self.FLangDelim), AString) - 1);
            return @Result;
        }
        
        /// <summary>
        /// Linear scan that stops at the first entry whose ID gives zero from siCompareText; an
        /// empty list gives false.
        /// </summary>
        private static bool IDExists([System.Runtime.InteropServices.In] TsiCustomLang Self,string ID,Borland.Vcl.TStrings AStrings)
        { 
            bool @Result = false;
            int i;
            var _TMP1 = AStrings.Count - 1;
            for (i = 0; i <= _TMP1; i++)
            {
                if (raltaLia.Units.raltaLia.siCompareText(ID, GetItemID(Self, AStrings[i])) == 0)
                { 
                { @Result = true; break; }
                }
            }
            return @Result;
        }
        
        /// <summary>
        /// Looks up the property named before '[' and falls back to the name before '.'; when Path
        /// has no '[' the first lookup uses an empty name. The found property info is left in
        /// frame.PP for the caller. For a TCollection the text between '[' and ']' is parsed with
        /// StrToInt, so a path with [2] returns item 2, and a non-numeric index raises.
        /// </summary>
        private static object GetPathObject([System.Runtime.InteropServices.In] ref MemberHolder frame,[System.Runtime.InteropServices.In] string Path,[System.Runtime.InteropServices.In] object Obj)
        { 
            object @Result = null;
            TsiPropInfoList L = new TsiPropInfoList(Obj, (Borland.Vcl.TTypeKinds) 261886);
            try
            {
                frame.PP = L.Find(Borland.Delphi.Units.System.Copy(Path, 1, Borland.Delphi.Units.System.Pos("[", Path) - 1));
                if (ReferenceEquals(frame.PP, null))
                {
                    frame.PP = L.Find(Borland.Delphi.Units.System.Copy(Path, 1, Borland.Delphi.Units.System.Pos(".", Path) - 1));
                }
                if (ReferenceEquals(frame.PP, null))
                { 
                    @Result = null;
                }
                else
                {
                
                    @Result = raltaLia.Units.raltaLia.siGetObjectProp(Obj, frame.PP);
                    if (@Result is Borland.Vcl.TCollection)
                    {
                    {
                       // The info list is still freed by the finally block if StrToInt or
                       // get_Items raises here.
                       int Ind = Borland.Delphi.Units.System.Pos("[", Path);
                        int J;
                       int N = Borland.Delphi.Units.System.Pos("]", Path);
                        { J = Borland.Vcl.Units.SysUtils.StrToInt(Borland.Delphi.Units.System.Copy(Path, Ind + 1, N - Ind - 1)); };
                        { @Result = ((Borland.Vcl.TCollection) @Result).get_Items(J); };
                    }
                    }
                }
            }
            finally
            {
                L.Free();
            }
            return @Result;
        }
        
        /// <summary>
        /// With no ancestor the data is always written. With an ancestor it is written only when
        /// UseInheritedData is false and, for some type from stCaptions to stCollections, both
        /// lists exist and their Text differs under siCompareStr; the first difference ends the
        /// loop.
        /// </summary>
        private static bool DoStoreData([System.Runtime.InteropServices.In] TsiCustomLang Self,[System.Runtime.InteropServices.In] ref FilerContext frame)
        { 
            bool @Result = false;
            TStringsType I1;
            Borland.Vcl.TStrings AL;
            Borland.Vcl.TStrings FOwner;
            if (ReferenceEquals(frame.Filer.Ancestor, null))
            {
                @Result = true;
            }
            else
            {
            
                @Result = false;
                if (Self.UseInheritedData == false)
                {
                    for (I1 = TStringsType.stCaptions; (int) I1 <= (int) TStringsType.stCollections; I1 = ((TStringsType) (((byte)I1) + 1)))
                    {
                        AL = Self.GetPropListByType(I1);
                        // The ancestor is cast to TsiCustomLang, so it must be one.
                        FOwner = ((TsiCustomLang) frame.Filer.Ancestor).GetPropListByType(I1);
                        if (!ReferenceEquals(AL, null) && !ReferenceEquals(FOwner, null) && raltaLia.Units.raltaLia.siCompareStr(AL.Text, FOwner.Text) != 0)
                        {
                        { @Result = true; break; }
                        }
                    }
                }
            }
            return @Result;
        }
        
        /// <summary>
        /// Returns the index of the current line frame.Lst[frame.I] in STList, else in STList_U, or
        /// -1 when neither holds it.
        /// </summary>
        private static int FindStoredString([System.Runtime.InteropServices.In] ref TReadPropsFrame frame,[System.Runtime.InteropServices.In] string SText)
        { 
            int @Result = 0;
            {
                @Result = frame.STList.IndexOf( frame.Lst[ frame.I]);
                if (@Result < 0)
                {
                {
                    { @Result = frame.STList_U.IndexOf( frame.Lst[ frame.I]); };
                    // A match found only in STList_U marks the stream as Unicode through
                    // frame.UnicodeDFM.
                    if (@Result > -1)
                    { 
                    {
                        { frame.UnicodeDFM = true; };
                    }
                    }
                }
                }
            }
            return @Result;
        }
        
        /// <summary>
        /// Same rule as GetItemID: the text before the first delimiter, or empty when there is
        /// none.
        /// </summary>
        private static string ExtractItemID([System.Runtime.InteropServices.In] TsiCustomLang Self,string AString)
        { 
            string @Result = "";
            @Result =  Borland.Delphi.Units.System.Copy(AString, 1, Borland.Delphi.Units.System.Pos( ((char) Self.FLangDelim), AString) - 1);
            return @Result;
        }
        
        /// <summary>
        /// Same scan as IDExists, built on ExtractItemID.
        /// </summary>
        private static bool ItemIDExists([System.Runtime.InteropServices.In] TsiCustomLang Self,string ID,Borland.Vcl.TStrings AStrings)
        { 
            bool @Result = false;
            int i;
            var _TMP1 = AStrings.Count - 1;
            for (i = 0; i <= _TMP1; i++)
            {
                if (raltaLia.Units.raltaLia.siCompareText(ID, ExtractItemID(Self, AStrings[i])) == 0)
                {
                { @Result = true; break; }
                }
            }
            return @Result;
        }
    }
}
