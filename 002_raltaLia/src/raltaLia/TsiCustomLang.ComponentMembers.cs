/*
 * Gives TsiCustomLang the component, persistence and object members of a VCL component by handing
 * each call to Borland.Vcl.TComponentHelper, TPersistentHelper or Borland.Delphi.TObjectHelper. It
 * also holds private static helpers that work on the instance's string lists.
 * HasTabbedTranslations checks only the first line of FDlgsCaptions, FSystem, FCaptions and FHints
 * for tab characters. RemoveInvalidEntries splits each entry of a list into a component name and a
 * property path, resolves them against the Owner's components with TsiPropInfoList, and deletes
 * entries that cannot be matched. FindTmpStringByText searches FTmpStrings for an entry whose text
 * matches a given value.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl;
using raltaLia.Units;

namespace raltaLia
{
[Borland.Delphi.TUnitName("raltaLia")]
public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.IVclComponent, Borland.Vcl.IVclPersistent
{
  /// <summary>
  /// Type-kind mask that GetStringTypeKinds returns for property strings and multi-line lists.
  /// </summary>
  private static readonly Borland.Vcl.TTypeKinds ClassTypeKinds = (Borland.Vcl.TTypeKinds)128;
  /// <summary>
  /// Passed as the type-kind argument to every TsiPropInfoList that RemoveInvalidEntries builds.
  /// </summary>
  private static readonly Borland.Vcl.TTypeKinds PropertyTypeKinds = (Borland.Vcl.TTypeKinds)261886;

  /// <summary>
  /// Every instance member from here down to Dispatch forwards to the matching helper method and
  /// passes this as the component, so its behaviour is entirely the helper's. The virtual ones let
  /// subclasses override without reimplementing the helper call.
  /// </summary>
  protected internal virtual void SetChildOrder(Component Child, int Order)
  {
    Borland.Vcl.TComponentHelper.SetChildOrder(this, Child, Order);
  }
  
  protected internal virtual void Updating()
  {
    Borland.Vcl.TComponentHelper.Updating(this);
  }
  
  protected internal virtual void Updated()
  {
    Borland.Vcl.TComponentHelper.Updated(this);
  }
  
  protected internal virtual void ValidateRename(Component AComponent, [System.Runtime.InteropServices.In] string CurName, [System.Runtime.InteropServices.In] string NewName)
  {
    Borland.Vcl.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
  }
  
  protected internal virtual void ValidateContainer(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.ValidateContainer(this, AComponent);
  }
  
  protected internal virtual void ValidateInsert(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.ValidateInsert(this, AComponent);
  }
  
  protected internal virtual void WriteState(Borland.Vcl.TWriter Writer)
  {
    Borland.Vcl.TComponentHelper.WriteState(this, Writer);
  }
  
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
  
  public Component FindComponent([System.Runtime.InteropServices.In] string AName)
  {
    return Borland.Vcl.TComponentHelper.FindComponent(this, AName);
  }
  
  public void FreeNotification(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.FreeNotification(this, AComponent);
  }
  
  public void RemoveFreeNotification(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.RemoveFreeNotification(this, AComponent);
  }
  
  public Borland.Vcl.TComponentEnumerator GetEnumerator()
  {
    return Borland.Vcl.TComponentHelper.GetEnumerator(this);
  }
  
  public virtual Component GetParentComponent()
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
  
  public void InsertComponent(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.InsertComponent(this, AComponent);
  }
  
  public void RemoveComponent(Component AComponent)
  {
    Borland.Vcl.TComponentHelper.RemoveComponent(this, AComponent);
  }
  
  public virtual void SetParentComponent(Component Value)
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
  
  public bool IsImplementorOf([System.Runtime.InteropServices.In][Borland.Delphi.IInterface] object I)
  {
    return Borland.Vcl.TComponentHelper.IsImplementorOf(this, I);
  }
  
  public bool ReferenceInterface([System.Runtime.InteropServices.In][Borland.Delphi.IInterface] object I, Borland.Vcl.TOperation Operation)
  {
    return Borland.Vcl.TComponentHelper.ReferenceInterface(this, I, Operation);
  }
  
  /// <summary>
  /// The two static members pass the given Instance rather than this.
  /// </summary>
  public static void ChangeComponentName(Component Instance, [System.Runtime.InteropServices.In] string NewName)
  {
    Borland.Vcl.TComponentHelper.ChangeComponentName(Instance, NewName);
  }
  
  public static void SetComponentParent(Component Instance, Component Parent)
  {
    Borland.Vcl.TComponentHelper.SetComponentParent(Instance, Parent);
  }
  
  /// <summary>
  /// The persistence members go through TPersistentHelper instead of TComponentHelper.
  /// </summary>
  protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
  {
    Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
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
  /// Free, FieldAddress and Dispatch go through TObjectHelper.
  /// </summary>
  public void Free()
  {
    Borland.Delphi.TObjectHelper.Free(this);
  }
  
  public object FieldAddress([System.Runtime.InteropServices.In] string AName)
  {
    return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
  }
  
  public void Dispatch(ref object Message)
  {
    Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
  }
  
  /// <summary>
  /// Returns false as soon as ID matches one of the first 15 DelphiCaptions entries after
  /// ReplaceStr replaces '&amp;' with an empty string. It returns true when none match.
  /// </summary>
  private static bool IsNotDelphiCaption([System.Runtime.InteropServices.In] string ID)
  {
    int iRec;
    // iRec runs from 1 to 15, so the array is read at indexes 0 to 14.
    for (iRec = 1; iRec < 16; iRec++)
    {
      if (Borland.Delphi.Units.System.DelphiStringCompare(raltaLia.Units.raltaLia.ReplaceStr(raltaLia.Units.raltaLia.DelphiCaptions[iRec-1],"&","",true),ID)==0)
      {
        return false;
      }
    }
    return true;
  }
  
  /// <summary>
  /// Only the first line (index 0) of each list is examined, and an empty list is skipped. A null
  /// first line is treated as having length 0. The checks run in order and stop at the first one
  /// that succeeds.
  /// </summary>
  private static bool HasTabbedTranslations([System.Runtime.InteropServices.In] TsiCustomLang Self)
  {
    int k;
    int Length;
    int index;
    int length_;
    int len;
    int length__;
    int num;
    if (Self.FDlgsCaptions.Count>0)
    {
      Length = Self.FDlgsCaptions.get_Strings(0)!=null?Self.FDlgsCaptions.get_Strings(0).Length:0;
      // Any single tab in the first line of FDlgsCaptions is enough here. The FSystem check below
      // works the same way.
      for (index = 1; index <= Length; index++)
      {
        if (Self.FDlgsCaptions.get_Strings(0)[index-1]=='\t')
        {
          return true;
        }
      }
    }
    if (Self.FSystem.Count>0)
    {
      length_ = Self.FSystem.get_Strings(0)!=null?Self.FSystem.get_Strings(0).Length:0;
      for (index = 1; index <= length_; index++)
      {
        if (Self.FSystem.get_Strings(0)[index-1]=='\t')
        {
          return true;
        }
      }
    }
    // For captions the tab count must equal FNumLang+1 exactly. For example, with FNumLang = 2 a
    // first line holding three tabs returns true, while two or four tabs fall through.
    if (Self.FCaptions.Count>0)
    {
      k = 0;
      len = Self.FCaptions.get_Strings(0)!=null?Self.FCaptions.get_Strings(0).Length:0;
      for (index = 1; index <= len; index++)
      {
        if (Self.FCaptions.get_Strings(0)[index-1]=='\t')
        {
          k = k+1;
        }
      }
      if (k==Self.FNumLang+1)
      {
        return true;
      }
    }
    if (Self.FSystem.Count>0)
    {
      k = 0;
      length__ = Self.FSystem.get_Strings(0)!=null?Self.FSystem.get_Strings(0).Length:0;
      for (index = 1; index <= length__; index++)
      {
        if (Self.FSystem.get_Strings(0)[index-1]=='\t')
        {
          k = k+1;
        }
      }
      if (k==Self.FNumLang+1)
      {
        return true;
      }
    }
    // Same exact-count test applied to the first hint line.
    if (Self.FHints.Count>0)
    {
      k = 0;
      num = Self.FHints.get_Strings(0)!=null?Self.FHints.get_Strings(0).Length:0;
      for (index = 1; index <= num; index++)
      {
        if (Self.FHints.get_Strings(0)[index-1]=='\t')
        {
          k = k+1;
        }
      }
      if (k==Self.FNumLang+1)
      {
        return true;
      }
    }
    return false;
  }
  
  /// <summary>
  /// Produces the mask that RemoveInvalidEntries tests with 1 &lt;&lt; Kind. Collections, other
  /// strings and any unlisted value get tkStrings, while property strings and multi-line lists get
  /// ClassTypeKinds.
  /// </summary>
  private static Borland.Vcl.TTypeKinds GetStringTypeKinds([System.Runtime.InteropServices.In] TStringsType StringsType)
  {
    Borland.Vcl.TTypeKinds Result = default;
    
    Result = (Borland.Vcl.TTypeKinds)(uint)raltaLia.Units.raltaLia.tkStrings;
    switch (StringsType)
    {
      case TStringsType.stCollections:
      case TStringsType.stOtherStrings:
      {
        Result = (Borland.Vcl.TTypeKinds)(uint)raltaLia.Units.raltaLia.tkStrings;
        break;
        
      }
      case TStringsType.stPropertyStrings:
      case TStringsType.stMultiLines:
      {
        Result = ClassTypeKinds;
        break;
        
      }
    }
    return Result;
  }
  
  /// <summary>
  /// Each entry is parsed into r, the component name, and s, the property path. An entry is deleted
  /// when r is empty, or when the property cannot be found or fails the type-kind check.
  /// </summary>
  private static void RemoveInvalidEntries([System.Runtime.InteropServices.In] TsiCustomLang Self, Borland.Vcl.TStrings AStrings, TStringsType Propty)
  {
    int i;
    MemberInfo p;
    TsiPropInfoList f;
    int j;
    int q;
    TsiPropInfoList c;
    string s;
    Component o;
    string r;
    // The loop bound is re-read on each pass, so it follows the shrinking Count. After each
    // Delete, i-- makes the loop revisit the index the next entry shifted into.
    for (i = 0; i <= AStrings.Count-1; i++)
    {
      switch (Propty)
      {
        case TStringsType.stMultiLines:
        case TStringsType.stOtherStrings:
        {
          // r is the text before the first '.', and s is the text between that '.' and the first
          // FLangDelim character. For example, with delimiter '|' the entry "Label1.Caption|Hello"
          // gives j = 7, q = 15, r = "Label1" and s = Copy(8, 7) = "Caption". With no '.', the
          // count passed to Copy is -1, so r is empty.
          r = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i),1,Borland.Vcl.Units.SysUtils.AnsiPos(".",AStrings.get_Strings(i))-1);
          j = Borland.Vcl.Units.SysUtils.AnsiPos(".",AStrings.get_Strings(i));
          q = Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.Units.System.Char((char)(int)Self.FLangDelim),AStrings.get_Strings(i));
          s = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i),j+1,q-j-1);
          break;
          
        }
        default:
        {
          // r is the text before the delimiter, or the whole entry when there is none. s is the
          // fixed property name that PropNames stores for this strings type.
          if (Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.Units.System.Char((char)(int)Self.FLangDelim),AStrings.get_Strings(i))>0)
          {
            r = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i),1,Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.Units.System.Char((char)(int)Self.FLangDelim),AStrings.get_Strings(i))-1);
          }
          else
          {
            r = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i),1,int.MaxValue);
          };
          s = raltaLia.Units.raltaLia.PropNames[(int)Propty];
          // Collection entries use the form "Name.Prop[...]". For example, "ListView1.Columns[0]"
          // gives r = "ListView1" and s = "Columns".
          if (Propty==TStringsType.stCollections)
          {
            r = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i),1,Borland.Vcl.Units.SysUtils.AnsiPos(".",AStrings.get_Strings(i))-1);
            s = Borland.Delphi.Units.System.Copy(AStrings.get_Strings(i),Borland.Vcl.Units.SysUtils.AnsiPos(".",AStrings.get_Strings(i))+1,int.MaxValue);
            s = Borland.Delphi.Units.System.Copy(s,1,Borland.Vcl.Units.SysUtils.AnsiPos("[",s)-1);
          };
          break;
          
        }
      }
      if (Borland.Delphi.Units.System.DelphiStringCompare(r,"")==0)
      {
        AStrings.Delete(i);
        i--;
        continue;
      };
      // An entry may name the Owner itself, by its Name or its class name. Any other name is
      // looked up among the Owner's components.
      if (((Borland.Delphi.Units.System.DelphiStringCompare(r,Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Owner((Component)Self))))==0)||(Borland.Delphi.Units.System.DelphiStringCompare(r,Borland.Delphi.TObjectHelper.ClassName
      (Borland.Delphi.TObjectHelper.ClassType(Borland.Vcl.TComponentHelper.get_Owner((Component)Self))))==0))
      {
        c = new TsiPropInfoList(Borland.Vcl.TComponentHelper.get_Owner((Component)Self),PropertyTypeKinds);
      }
      else
      {
        c = new TsiPropInfoList(Borland.Vcl.TComponentHelper.FindComponent(Borland.Vcl.TComponentHelper.get_Owner((Component)Self),r),PropertyTypeKinds);
      };
      try
      {
        // Repeats the same name test to pick the object o that the nested-property branch reads
        // from.
        if (((Borland.Delphi.Units.System.DelphiStringCompare(r,Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Owner((Component)Self))))==0)||(Borland.Delphi.Units.System.DelphiStringCompare(r,Borland.Delphi.TObjectHelper
        .ClassName(Borland.Delphi.TObjectHelper.ClassType(Borland.Vcl.TComponentHelper.get_Owner((Component)Self))))==0))
        {
          o = Borland.Vcl.TComponentHelper.get_Owner((Component)Self);
        }
        else
        {
          o = Borland.Vcl.TComponentHelper.FindComponent(Borland.Vcl.TComponentHelper.get_Owner((Component)Self),r);
        };
        // A dotted path such as "Font.Name" is split into s = "Font" and r = "Name". The object
        // held in the Font property of o is then searched for Name.
        if (Borland.Delphi.Units.System.Pos(".",s)>0)
        {
          r = s;
          Borland.Delphi.Units.System.Delete(ref r,1,Borland.Delphi.Units.System.Pos(".",r));
          Borland.Delphi.Units.System.Delete(ref s,Borland.Delphi.Units.System.Pos(".",s),int.MaxValue);
          f = new TsiPropInfoList(raltaLia.Units.raltaLia.siGetObjectProp(o,c.Find(s)),PropertyTypeKinds);
          try
          {
            p = f.Find(r);
            // The entry is kept only if the property exists and either its kind's bit is set in
            // the mask or the list holds collections. For collections, existence alone is enough.
            if (!((p!=null)&&(((((int)GetStringTypeKinds(Propty))&(1<<(int)Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(p))))!=0)||(Propty==TStringsType.stCollections))))
            {
              AStrings.Delete(i);
              i--;
            }
          }
          finally
          {
            // The try/finally blocks free f and c even when a lookup throws.
            if (f!=null)
              f.Free();
          }
        }
        else
        {
          p=c.Find(s);
          if (!((p!=null)&&(((((int)GetStringTypeKinds(Propty))&(1<<(int)Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(p))))!=0)||(Propty==TStringsType.stCollections))))
          {
            AStrings.Delete(i);
            i--;
          }
        }
      }
      finally
      {
        if (c!=null)
          c.Free();
      }
    }
  }
  
  /// <summary>
  /// Returns the raw FTmpStrings entry at the first index whose GetTextFromByIndex text equals
  /// NewValue, so with duplicates the earliest one wins. Returns "" when nothing matches or the
  /// list is empty.
  /// </summary>
  private static string FindTmpStringByText([System.Runtime.InteropServices.In] TsiCustomLang Self, string NewValue)
  {
    string Result = default;
    int i;
    
    Result = "";
    for (i = 0; i <= Self.FTmpStrings.Count-1; i++)
    {
      if (Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(Self.FTmpStrings,i,true),NewValue)==0)
      {
        Result = Self.FTmpStrings.get_Strings(i);
        break;
      };
    }
    return Result;
  }
}
}
