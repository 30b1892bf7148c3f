// Stand-in for VCL.NET's TCollection, TCollectionItem and TList (Borland.Vcl), written from what this project
// calls; not the real library.
using System;
using System.Collections.Generic;
using Borland.Delphi;

namespace Borland.Vcl
{
  /// <summary>An item of a TCollection: created into its collection, which it can move within by Index.</summary>
  public class TCollectionItem : MarshalByRefObject, IVclPersistent, IDisposable
  {
    internal TCollection FCollection;
    protected internal bool Disposed_;
    static int NextID;

    /// <summary>The item class reference ("class of TCollectionItem") with the virtual constructor.</summary>
    public class TCollectionItemClass : ClassReference
    {
      public TCollectionItemClass() { }
      public TCollectionItemClass(Type InstanceType) : base(InstanceType) { }
      public virtual object CreateInstance(TCollection Collection) => Activator.CreateInstance(InstanceType, Collection);
    }

    public TCollectionItem(TCollection Collection)
    {
      // IDs come from one process-wide counter set when the item is created. VCL differs: each
      // collection numbers the items it takes in with a next-ID counter of its own.
      ID = NextID++;
      Collection?.InsertItem(this);
    }

    [System.ComponentModel.Browsable(false)] public int ID { get; }
    public static string ClassName(TCollectionItemClass Self) => Self.InstanceType.Name;

    [System.ComponentModel.Browsable(false)]
    public TCollection Collection
    {
      get => FCollection;
      set
      {
        if (FCollection == value) return;
        FCollection?.RemoveItem(this);
        value?.InsertItem(this);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public int Index
    {
      get => FCollection == null ? -1 : FCollection.FItems.IndexOf(this);
      set
      {
        int Cur = Index;
        if (Cur < 0 || Cur == value) return;
        FCollection.FItems.RemoveAt(Cur);
        FCollection.FItems.Insert(value, this);
        FCollection.Changed();
      }
    }

    protected internal virtual string GetDisplayName() => GetType().Name;

    public virtual void Destroy()
    {
      Disposed_ = true;
      Collection = null;
    }

    public void Dispose() { if (!Disposed_) Destroy(); }
    public void Free() { TObjectHelper.Free(this); }

    protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
    protected internal virtual void DefineProperties(TFiler Filer) { }
    protected internal virtual MarshalByRefObject GetOwner() => FCollection;
    public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);
    void IVclPersistent.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);
    void IVclPersistent.DefineProperties(TFiler Filer) => DefineProperties(Filer);
    MarshalByRefObject IVclPersistent.GetOwner() => GetOwner();
  }

  /// <summary>A list of items of one item class.</summary>
  public class TCollection : MarshalByRefObject, IVclPersistent, IDisposable
  {
    internal readonly List<TCollectionItem> FItems = new List<TCollectionItem>();
    protected int FUpdateCount;
    readonly TCollectionItem.TCollectionItemClass FItemClass;

    /// <summary>The collection class reference with the virtual constructor.</summary>
    public class TMetaClass : ClassReference
    {
      public static TMetaClass Metadata = new TMetaClass(typeof(TCollection));
      public TMetaClass() { }
      public TMetaClass(Type InstanceType) : base(InstanceType) { }
      public virtual object CreateInstance(TCollectionItem.TCollectionItemClass ItemClass) =>
        Activator.CreateInstance(InstanceType, ItemClass);
    }

    public TCollection(TCollectionItem.TCollectionItemClass ItemClass) { FItemClass = ItemClass; }

    [System.ComponentModel.Browsable(false)]
    public TCollectionItem.TCollectionItemClass ItemClass => FItemClass;
    public int Count => FItems.Count;

    public TCollectionItem get_Items(int Index)
    {
      // An index out of range throws ArgumentOutOfRangeException here, where VCL raises EListError
      // with this message.
      if (Index < 0 || Index >= FItems.Count) throw new ArgumentOutOfRangeException(nameof(Index), $"List index out of bounds ({Index})");
      return FItems[Index];
    }

    public void set_Items(int Index, TCollectionItem Value) => get_Items(Index).Assign(Value);

    public TCollectionItem Add() => (TCollectionItem)FItemClass.CreateInstance(this);

    public TCollectionItem Insert(int Index)
    {
      TCollectionItem Result = Add();
      Result.Index = Index;
      return Result;
    }

    public void Delete(int Index) => get_Items(Index).Free();

    public void Clear()
    {
      if (FItems.Count == 0) return;
      BeginUpdate();
      try { while (FItems.Count > 0) FItems[FItems.Count - 1].Free(); }
      finally { EndUpdate(); }
    }


    internal void InsertItem(TCollectionItem Item)
    {
      FItems.Add(Item);
      Item.FCollection = this;
      Changed();
    }

    internal void RemoveItem(TCollectionItem Item)
    {
      FItems.Remove(Item);
      Item.FCollection = null;
      Changed();
    }

    public virtual void BeginUpdate() { FUpdateCount++; }
    public virtual void EndUpdate() { if (--FUpdateCount == 0) Changed(); }
    internal void Changed() { if (FUpdateCount == 0) Update(null); }
    protected internal virtual void Update(TCollectionItem Item) { }

    public virtual void Assign(MarshalByRefObject Source)
    {
      if (Source is TCollection C)
      {
        BeginUpdate();
        try
        {
          Clear();
          foreach (TCollectionItem I in C.FItems) Add().Assign(I);
        }
        finally { EndUpdate(); }
      }
      else TPersistentHelper.Assign(this, Source);
    }

    public void Dispose() { Clear(); }
    public void Free() { TObjectHelper.Free(this); }

    protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
    protected internal virtual void DefineProperties(TFiler Filer) { }
    protected internal virtual MarshalByRefObject GetOwner() => null;
    void IVclPersistent.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);
    void IVclPersistent.DefineProperties(TFiler Filer) => DefineProperties(Filer);
    MarshalByRefObject IVclPersistent.GetOwner() => GetOwner();
  }

  /// <summary>A list of objects.</summary>
  public class TList : MarshalByRefObject, IDisposable
  {
    readonly List<object> FList = new List<object>();
    public int Count => FList.Count;
    /// <summary>
    /// A bad index throws the .NET list's ArgumentOutOfRangeException in this stub, unlike VCL's
    /// TList, which raises EListError.
    /// </summary>
    public object get_Items(int Index) => FList[Index];
    public void set_Items(int Index, object Item) { FList[Index] = Item; }
    public object this[int Index] { get => FList[Index]; set => FList[Index] = value; }
    public int Add(object Item) { FList.Add(Item); return FList.Count - 1; }
    public void Insert(int Index, object Item) => FList.Insert(Index, Item);
    public void Delete(int Index) => FList.RemoveAt(Index);
    public int Remove(object Item) { int I = IndexOf(Item); if (I >= 0) FList.RemoveAt(I); return I; }
    public int IndexOf(object Item) => FList.FindIndex(O => ReferenceEquals(O, Item));
    public void Move(int CurIndex, int NewIndex) { object O = FList[CurIndex]; FList.RemoveAt(CurIndex); FList.Insert(NewIndex, O); }
    public virtual void Clear() => FList.Clear();
    public virtual void Dispose() => Clear();
    public void Free() { TObjectHelper.Free(this); }
  }
}
