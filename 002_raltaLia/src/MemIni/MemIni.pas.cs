/*
 * Keeps key/value pairs in memory, sorted by key, and allows duplicate keys. Each key is a line of
 * the sorted TStringList FKeys, and its value is a TMemIniValue stored as that line's object, so
 * keys, values and "key=value" entries are all read by the same sorted index. Pairs come in
 * through Add, either as a separate key and value or as one "key=value" string split at its first
 * "=". Assign loads a whole TStrings the same way. Clear and Dispose free the value objects before
 * emptying the list, and the remaining members forward persistence and class-reference calls to
 * the VCL helper classes.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
namespace MemIni
{
  using Integer = System.Int32;
  using Borland.Delphi;
  using Borland.Vcl;
  using System;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using System.Reflection;
  using Borland.Vcl.Units;
  using System.Runtime;
  using System.Runtime.CompilerServices;
  using MemIni.Units;

  [Borland.Delphi.TUnitName ( @"MemIni" )]
  public partial class TMemIniEntry : MarshalByRefObject, IDisposable, Borland.Vcl.IVclPersistent
  {
    /// <summary>
    /// Sorted list of keys whose per-line objects are the TMemIniValue holders. A line's index
    /// shifts whenever a key that sorts earlier is added or removed, so an index is only good until
    /// the next Add or Delete.
    /// </summary>
    internal TStringList FKeys;
    /// <summary>
    /// Set once Dispose has run, so a second Dispose call does nothing.
    /// </summary>
    protected internal bool Disposed_;

    public virtual void Dispose(  )
    {
      if ( !Disposed_ )
      {
        // Clear runs first so that each TMemIniValue is freed while the list still refers to it,
        // and the list itself is freed afterwards.
        if ( object.ReferenceEquals(this.FKeys, null) == false )
        {
          Clear(); 
        }

        this.FKeys.Free();
        Disposed_ = true;
      }
    }

    internal Integer GetStringCount( )
    {
      Integer Result;

      Result = FKeys.Count;

      return Result;
    }

    internal String getKey( Integer I )
    {
      String Result;

      Result = FKeys[ I];
      

      return Result;
    }

    internal String GetValue( Integer I )
    {
      String Result;

      // Reads the TMemIniValue stored with line I. Every line added through Add carries one.
      Result = (FKeys.get_Objects( I ) as TMemIniValue).Value;
      

      return Result;
    }

    internal void SetValue( Integer I, String S )
    {
      (FKeys.get_Objects( I ) as TMemIniValue).Value = S;
    }

    internal String getEntry( Integer I )
    {
      String Result;

      Result = this.getKey( I ) + "=" + this.GetValue( I );

      return Result;
    }

    /// <summary>
    /// Splits S at its first "=". For example, "a=b=c" gives Key "a" and Value "b=c", and "=x"
    /// gives an empty Key and Value "x". A string with no "=" becomes the Key, with an empty Value.
    /// </summary>
    internal void divideKeyValue(  [In] String S,
                                    ref String Key,
                                    ref String Value )
    {
      Integer EqualNo;

      // AnsiPos is 1-based and returns 0 when "=" is absent, which selects the else branch.
      EqualNo = SysUtils.AnsiPos("=", S);
      if (EqualNo > 0)
      {
      Key = Borland.Delphi.Units.System.Copy( S, 1, EqualNo - 1 );
      // Asking Copy for up to int.MaxValue characters takes the whole rest of the string after the
      // "=".
      Value = Borland.Delphi.Units.System.Copy( S, EqualNo + 1,  int.MaxValue );
      }
      else
      {
        Key = S;
        Value = "";
      }
    }

    public TMemIniEntry(  )
    : base (  )
    {
      TPersistentHelper.Create(this);
      this.FKeys = new TStringList();
      // With Sorted and dupAccept, keys stay in order, and a repeated key is added as another line
      // instead of being rejected or replacing the first one.
      this.FKeys.Sorted = true;
      this.FKeys.Duplicates = TDuplicates.dupAccept;
    }

    public Integer Add( [In] String Key,
                         [In] String Value )
    {
      Integer Result;
      TMemIniValue MemIniValue;

      MemIniValue = new TMemIniValue();
      MemIniValue.Value = Value;

      // Returns the position AddObject chose in sorted order, not the end of the list. For
      // example, adding "b" to ["a","c"] returns 1.
      Result = this.FKeys.AddObject(Key, MemIniValue);

      return Result;
    }

    /// <summary>
    /// Parses one "key=value" line with divideKeyValue and adds it through the two-argument Add.
    /// </summary>
    public Integer Add( [In] String KeyValue )
    {
      Integer Result;
      String Key = default(String), Value = default(String);

      this.divideKeyValue( KeyValue, ref Key, ref Value );
      Result = this.Add( Key, Value );

      return Result;
    }

    /// <summary>
    /// A TStrings source replaces the current content: each of its lines is parsed as "key=value"
    /// and added. Any other source is passed to the VCL persistence helper.
    /// </summary>
    public virtual void Assign( MarshalByRefObject Source )
    {
      if (Source is TStrings )
      {
        Integer I, LastIndex;

        // The try/finally around the bulk load makes EndUpdate run even if an Add throws.
        this.FKeys.BeginUpdate();
        try
        {
          this.FKeys.Clear();

          LastIndex = (Source as TStrings).Count - 1;
          for (I = 0; I <= LastIndex; I++)
          {
            this.Add( ((Source as TStrings))[ I] );
          }
        }
        finally
        {
          this.FKeys.EndUpdate();
        }
      }
      else
      {
        TPersistentHelper.Assign(this, Source);
      }
    }

    /// <summary>
    /// Frees every value holder and then empties the list. The objects must be freed first, because
    /// after FKeys.Clear the list no longer reaches them.
    /// </summary>
    public void Clear(  )
    {
      Integer I, LastIndex;

      LastIndex = this.FKeys.Count - 1;
      for (I = 0; I <= LastIndex; I++)
      {
        TObjectHelper.Free(this.FKeys.get_Objects(I));
      }

      this.FKeys.Clear();
    }

    public void Delete( Integer I )
    {
      this.FKeys.Delete( I );
    }

    /// <summary>
    /// Does a binary search on the sorted key list. On a miss, Index is set to the position where S
    /// would be inserted.
    /// </summary>
    public Boolean Find(  [In] String S, 
                           ref Integer Index )
    {
      Boolean Result;

      Result = FKeys.Find( S, ref Index );
      
      return Result;
    }

		[Browsable( false )]
    public Integer Count
    {
      get
      {
        Integer Result;

        Result = GetStringCount();

        return Result;
      }
    }

    /// <summary>
    /// Default indexer, exposed under the name Keys, that returns the key at sorted position I.
    /// </summary>
    [Browsable( false )]
    [IndexerNameAttribute( "Keys" )]
    public String this [ Integer I ]
    {
      get
      {
        String Result;

        Result = getKey( I );

        return Result;
      }
    }

    /// <summary>
    /// get_Values and set_Values together form the indexed Values property: the value paired with
    /// the key at position I.
    /// </summary>
    [SpecialName]
    public String get_Values( Integer I )
    {
      String Result;

      Result = GetValue( I );

      return Result;
    }

    [SpecialName]
    public void set_Values( Integer I, String S )
    {
      SetValue( I, S );
    }

    [SpecialName]
    public String get_Entries( Integer I )
    {
      String Result;

      Result = getEntry( I );

      return Result;
    }

    /// <summary>
    /// Hands out the internal list itself rather than a copy, so changes made through it change
    /// this entry directly.
    /// </summary>
    [Browsable( false )]
    public TStringList StringList
    {
      get
      {
        TStringList Result;

        Result = FKeys;

        return Result;
      }
    }

    #region Interface Wrappers
    protected internal virtual void AssignTo(MarshalByRefObject Dest) 
    {
      TPersistentHelper.AssignTo(this, Dest);
    }

    void IVclPersistent.AssignTo(MarshalByRefObject Dest) 
    {
      this.AssignTo(Dest);
    }

    protected internal virtual void DefineProperties(TFiler Filer) 
    {
      TPersistentHelper.DefineProperties(this, Filer);
    }

    void IVclPersistent.DefineProperties(TFiler Filer) 
    {
      this.DefineProperties(Filer);
    }

    protected internal virtual MarshalByRefObject GetOwner() 
    {
      return TPersistentHelper.GetOwner(this);
    }

    MarshalByRefObject IVclPersistent.GetOwner() 
    {
      return this.GetOwner();
    }

    public virtual string GetNamePath() 
    {
      return TPersistentHelper.GetNamePath(this);
    }

    public virtual IDesignerNotify GetRootDesigner() 
    {
      return TPersistentHelper.GetRootDesigner(this);
    }
    #endregion

    #region Static Declarations
    /// <summary>
    /// Forces the MemIni unit's class constructor to run before this class is first used.
    /// </summary>
    static TMemIniEntry()
    {
      RuntimeHelpers.RunClassConstructor(typeof(global::MemIni.Units.MemIni).TypeHandle);
    }

    [CLSCompliant( false )]
    [ComVisible( false )]
    public partial class EntryClass : ClassReference
    {
      /// <summary>
      /// Single shared class reference, created by the static constructor below.
      /// </summary>
      public static EntryClass Instance;

      public EntryClass()
      {
        this.FInstanceTypeHandle = typeof(TMemIniEntry).TypeHandle;
      }

      /// <summary>
      /// Lets code that holds only the class reference create a fresh, empty TMemIniEntry.
      /// </summary>
      virtual public Object CreateInstance()
      {
        Object Result;

        Result = new TMemIniEntry();

        return Result;
      }

      static EntryClass()
      {
        Instance = new TMemIniEntry.EntryClass();
        // After publishing Instance, it also runs TMemIniEntry's static constructor, so the unit
        // is initialized as soon as the class reference is used.
        RuntimeHelpers.RunClassConstructor(typeof(TMemIniEntry).TypeHandle);
      }
    }

    public void Free(  )
    {      
      TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof(ClassReference))]
    public ClassReference ClassType(  )
    {      
      return TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// These static methods take the class reference as Self and forward to TObjectHelper, giving
    /// class-level queries without an instance.
    /// </summary>
    [TMethod( 4U)]
    public static String ClassName(  EntryClass Self )
    {      

      return TObjectHelper.ClassName(Self);
    }

    [TMethod( 4U)]
    public static Boolean ClassNameIs(  EntryClass Self,
                                         [In] String Name )
    {      

      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethod( 4U)]
    [return: TAliasType(typeof(ClassReference))]
    public static ClassReference ClassParent(  EntryClass Self )
    {      

      return TObjectHelper.ClassParent(Self);
    }

    [TMethod( 4U)]
    public static System.Type ClassInfo(  EntryClass Self )
    {      

      return TObjectHelper.ClassInfo(Self);
    }

    [TMethod( 4U)]
    public static Boolean InheritsFrom(  EntryClass Self,
                                          ClassReference AClass )
    {      

      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethod( 4U)]
    public static System.Reflection.MemberInfo MethodAddress(  EntryClass Self,
                                                                  [In] String AName )
    {      

      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethod( 4U)]
    public static String MethodName(  EntryClass Self,
                                       System.Reflection.MemberInfo ACode )
    {      

      return TObjectHelper.MethodName(Self, ACode);
    }

    public Object FieldAddress(  [In] String AName )
    {      

      return TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch( ref Object Message )
    {      

      TObjectHelper.Dispatch(this, ref Message);
    }
    #endregion
  }
}
