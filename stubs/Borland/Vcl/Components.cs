// Stand-in for VCL.NET's component model (Borland.Vcl): TComponent is System.ComponentModel.Component with its
// VCL state kept by the static TComponentHelper, which calls the component's own overrides through
// IVclComponent / IVclPersistent. Written from what this project calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Borland.Vcl
{
  [Flags]
  public enum TComponentState
  {
    csLoading = 1, csReading = 2, csWriting = 4, csDestroying = 8, csDesigning = 16, csAncestor = 32,
    csUpdating = 64, csFixups = 128, csFreeNotification = 256, csInline = 512, csDesignInstance = 1024
  }

  public enum TOperation { opInsert, opRemove }

  public delegate void TGetChildProc(Component Child);
  public delegate void TNotifyEvent(object Sender);

  /// <summary>TComponent's protected virtual methods, through which the helper reaches a component's overrides.</summary>
  public interface IVclComponent
  {
    void Notification(Component AComponent, TOperation Operation);
    void Loaded();
    void SetName(string NewName);
    void GetChildren(TGetChildProc Proc, Component Root);
    Component GetChildOwner();
    Component GetChildParent();
    void PaletteCreated();
    void ReadState(TReader Reader);
    void SetChildOrder(Component Child, int Order);
    void Updating();
    void Updated();
    void ValidateRename(Component AComponent, string CurName, string NewName);
    void ValidateContainer(Component AComponent);
    void ValidateInsert(Component AComponent);
    void WriteState(TWriter Writer);
  }

  [AttributeUsage(AttributeTargets.All)] public sealed class TComponentNameAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.All)] public sealed class VariantAttribute : Attribute { }

  /// <summary>The site a component is placed on in a designer; nothing places components here.</summary>
  public class TComponentSite { }

  public class EComponentError : Exception { public EComponentError(string Msg) : base(Msg) { } }

  public class TComponentEnumerator
  {
    readonly Component FComponent;
    int FIndex = -1;
    public TComponentEnumerator(Component AComponent) { FComponent = AComponent; }
    public Component Current => TComponentHelper.get_Components(FComponent, FIndex);
    public bool MoveNext() => ++FIndex < TComponentHelper.get_ComponentCount(FComponent);
  }

  public static class TComponentHelper
  {
    sealed class Data
    {
      public Component Owner;
      public string Name = "";
      public object Tag = 0;
      public TComponentState State;
      public bool Disposed;
      public readonly List<Component> Components = new List<Component>();
      public readonly List<Component> FreeNotifies = new List<Component>();
    }

    static readonly ConditionalWeakTable<Component, Data> Table = new ConditionalWeakTable<Component, Data>();
    static Data Of(Component C) => Table.GetValue(C, _ => new Data());

    /// <summary>The inherited constructor: joins the owner (whose designing state the component takes) and
    /// tears the component down when it is disposed.</summary>
    public static void Create(Component Self, Component AOwner)
    {
      Data D = Of(Self);
      Self.Disposed += (Sender, Args) => HandleDisposed(Self, Sender, Args);
      if (AOwner != null)
      {
        if ((Of(AOwner).State & TComponentState.csDesigning) != 0) D.State |= TComponentState.csDesigning;
        InsertComponent(AOwner, Self);
      }
    }

    /// <summary>Creates an instance of a component class with its (AOwner) constructor, as a virtual constructor does.</summary>
    public static Component CreateFromClass(ClassReference AClass, Component AOwner) =>
      (Component)Activator.CreateInstance(AClass.InstanceType, new object[] { AOwner });

    public static void HandleDisposed(Component Self, object Sender, EventArgs Args)
    {
      Data D = Of(Self);
      if (D.Disposed) return;
      D.Disposed = true;
      Destroying(Self);
      foreach (Component C in D.FreeNotifies.ToArray())
      {
        Of(C).FreeNotifies.Remove(Self);
        Notify(C, Self, TOperation.opRemove);
      }
      D.FreeNotifies.Clear();
      DestroyComponents(Self);
      if (D.Owner != null) RemoveComponent(D.Owner, Self);
    }

    static void Notify(Component Target, Component AComponent, TOperation Operation)
    {
      if (Target is IVclComponent V) V.Notification(AComponent, Operation);
      else Notification(Target, AComponent, Operation);
    }

    /// <summary>The inherited Notification: forgets a removed component and passes the news to the owned components.</summary>
    public static void Notification(Component Self, Component AComponent, TOperation Operation)
    {
      Data D = Of(Self);
      if (Operation == TOperation.opRemove && AComponent != null) RemoveFreeNotification(Self, AComponent);
      for (int I = D.Components.Count - 1; I >= 0; I--)
        if (I < D.Components.Count) Notify(D.Components[I], AComponent, Operation);
    }

    public static void Loaded(Component Self) { Of(Self).State &= ~TComponentState.csLoading; }

    /// <summary>Makes a component and the components it owns loading: the reader's part before Loaded.</summary>
    public static void BeginLoading(Component Self)
    {
      Of(Self).State |= TComponentState.csLoading | TComponentState.csReading;
      foreach (Component C in Of(Self).Components) BeginLoading(C);
    }

    /// <summary>Ends the loading of a component and the components it owns: each one's Loaded, as the reader calls it.</summary>
    public static void EndLoading(Component Self)
    {
      foreach (Component C in Of(Self).Components.ToArray()) EndLoading(C);
      Of(Self).State &= ~TComponentState.csReading;
      if (Self is IVclComponent V) V.Loaded(); else Loaded(Self);
    }

    public static TComponentState get_ComponentState(Component Self) => Of(Self).State;
    public static Component get_Owner(Component Self) => Self == null ? null : Of(Self).Owner;
    public static string get_Name(Component Self) => Of(Self).Name;
    public static int get_ComponentCount(Component Self) => Of(Self).Components.Count;
    public static Component get_Components(Component Self, int Index) => Of(Self).Components[Index];

    public static string GetName(Component Self) => Of(Self).Name;

    public static void SetName(Component Self, string NewName)
    {
      Data D = Of(Self);
      if (D.Name == NewName) return;
      if (!string.IsNullOrEmpty(NewName) && !IsValidIdent(NewName))
        throw new EComponentError($"'{NewName}' is not a valid component name");
      if (D.Owner != null) ValidateRenameOf(D.Owner, Self, D.Name, NewName);
      else ValidateRenameOf(Self, null, D.Name, NewName);
      ChangeName(Self, NewName);
    }

    static void ValidateRenameOf(Component Target, Component AComponent, string CurName, string NewName)
    {
      if (Target is IVclComponent V) V.ValidateRename(AComponent, CurName, NewName);
      else ValidateRename(Target, AComponent, CurName, NewName);
    }

    static bool IsValidIdent(string S)
    {
      if (!(char.IsLetter(S[0]) || S[0] == '_')) return false;
      foreach (char C in S) if (!(char.IsLetterOrDigit(C) || C == '_')) return false;
      return true;
    }

    public static void ChangeName(Component Self, string NewName) { Of(Self).Name = NewName ?? ""; }
    public static bool stored_Name(Component Self) => true;
    public static object GetTag(Component Self) => Of(Self).Tag;
    public static void SetTag(Component Self, object Value) { Of(Self).Tag = Value; }

    /// <summary>A name must be unique among the owner's components (case-insensitive).</summary>
    public static void ValidateRename(Component Self, Component AComponent, string CurName, string NewName)
    {
      if (AComponent != null && !string.IsNullOrEmpty(NewName)
          && !string.Equals(CurName, NewName, StringComparison.OrdinalIgnoreCase)
          && FindComponent(Self, NewName) != null)
        throw new EComponentError($"A component named {NewName} already exists");
    }

    public static void ValidateContainer(Component Self, Component AComponent)
    {
      if (AComponent is IVclComponent V) V.ValidateInsert(Self); else ValidateInsert(AComponent, Self);
    }

    public static void ValidateInsert(Component Self, Component AComponent) { }

    public static Component FindComponent(Component Self, string AName)
    {
      if (Self == null || string.IsNullOrEmpty(AName)) return null;
      foreach (Component C in Of(Self).Components)
        if (string.Equals(Of(C).Name, AName, StringComparison.OrdinalIgnoreCase)) return C;
      return null;
    }

    public static void InsertComponent(Component Self, Component AComponent)
    {
      Data D = Of(AComponent);
      if (D.Owner != null) RemoveComponent(D.Owner, AComponent);
      if (Self is IVclComponent V) V.ValidateContainer(AComponent); else ValidateContainer(AComponent, Self);
      ValidateRenameOf(Self, AComponent, null, D.Name);
      Of(Self).Components.Add(AComponent);
      D.Owner = Self;
      if ((Of(Self).State & TComponentState.csDesigning) != 0) SetDesigning(AComponent, true, true);
      Notify(Self, AComponent, TOperation.opInsert);
    }

    public static void RemoveComponent(Component Self, Component AComponent)
    {
      Notify(Self, AComponent, TOperation.opRemove);
      Of(Self).Components.Remove(AComponent);
      Of(AComponent).Owner = null;
    }

    public static void FreeNotification(Component Self, Component AComponent)
    {
      if (AComponent == null || ReferenceEquals(AComponent, Self)) return;
      if (!Of(Self).FreeNotifies.Contains(AComponent)) Of(Self).FreeNotifies.Add(AComponent);
      if (!Of(AComponent).FreeNotifies.Contains(Self)) Of(AComponent).FreeNotifies.Add(Self);
      Of(Self).State |= TComponentState.csFreeNotification;
    }

    public static void RemoveFreeNotification(Component Self, Component AComponent)
    {
      Of(Self).FreeNotifies.Remove(AComponent);
      Of(AComponent).FreeNotifies.Remove(Self);
    }

    public static void Destroying(Component Self)
    {
      Data D = Of(Self);
      if ((D.State & TComponentState.csDestroying) != 0) return;
      D.State |= TComponentState.csDestroying;
      foreach (Component C in D.Components) Destroying(C);
    }

    public static void DestroyComponents(Component Self)
    {
      Data D = Of(Self);
      while (D.Components.Count > 0)
      {
        Component C = D.Components[D.Components.Count - 1];
        RemoveComponent(Self, C);
        TObjectHelper.Free(C);
      }
    }

    public static void SetDesigning(Component Self, bool Value, bool SetChildren)
    {
      Data D = Of(Self);
      if (Value) D.State |= TComponentState.csDesigning; else D.State &= ~TComponentState.csDesigning;
      if (SetChildren) foreach (Component C in D.Components) SetDesigning(C, Value, true);
    }

    public static void SetDesigning(Component Self, bool Value) => SetDesigning(Self, Value, true);

    public static void SetAncestor(Component Self, bool Value)
    {
      Data D = Of(Self);
      if (Value) D.State |= TComponentState.csAncestor; else D.State &= ~TComponentState.csAncestor;
      foreach (Component C in D.Components) SetAncestor(C, Value);
    }

    public static void SetInline(Component Self, bool Value)
    {
      if (Value) Of(Self).State |= TComponentState.csInline; else Of(Self).State &= ~TComponentState.csInline;
    }

    public static void SetDesignInstance(Component Self, bool Value)
    {
      if (Value) Of(Self).State |= TComponentState.csDesignInstance; else Of(Self).State &= ~TComponentState.csDesignInstance;
    }

    public static void Updating(Component Self) { Of(Self).State |= TComponentState.csUpdating; }
    public static void Updated(Component Self) { Of(Self).State &= ~TComponentState.csUpdating; }

    public static void GetChildren(Component Self, TGetChildProc Proc, Component Root) { }
    public static Component GetChildOwner(Component Self) => null;
    public static Component GetChildParent(Component Self) => Self;
    /// <summary>
    /// Gives null in this stub, unlike VCL, where TComponent's GetOwner returns the component's
    /// owner.
    /// </summary>
    public static MarshalByRefObject GetOwner(Component Self) => null;
    public static TComponentSite GetSiteObject(Component Self) => null;
    public static void PaletteCreated(Component Self) { }
    public static void SetChildOrder(Component Self, Component Child, int Order) { }
    public static Component GetParentComponent(Component Self) => null;
    public static bool HasParent(Component Self) => false;
    public static void SetParentComponent(Component Self, Component Value) { }
    /// <summary>
    /// Ignores IsSubComponent in this stub, unlike VCL, which adds csSubComponent to the
    /// component's style or removes it.
    /// </summary>
    public static void SetSubComponent(Component Self, bool IsSubComponent) { }
    /// <summary>A component executes (updates) an action that handles it as its target.</summary>
    public static bool ExecuteAction(Component Self, TBasicAction Action)
    {
      if (!Action.HandlesTarget(Self)) return false;
      Action.ExecuteTarget(Self);
      return true;
    }

    public static bool UpdateAction(Component Self, TBasicAction Action)
    {
      if (!Action.HandlesTarget(Self)) return false;
      Action.UpdateTarget(Self);
      return true;
    }
    public static bool IsImplementorOf(Component Self, object I) => I != null && ReferenceEquals(I, Self);
    public static bool ReferenceInterface(Component Self, object I, TOperation Operation) => I is Component;
    public static TComponentEnumerator GetEnumerator(Component Self) => new TComponentEnumerator(Self);
    public static void ChangeComponentName(Component Instance, string NewName) => SetName(Instance, NewName);
    public static void SetComponentParent(Component Instance, Component Parent) { }
    public static void UpdateRegistry(ClassReference Self, bool Register, string ClassID, string ProgID) { }

    public static string GetNamePath(Component Self) => Of(Self).Name;

    /// <summary>
    /// Defines nothing in this stub, unlike VCL, whose TComponent defines the design-time Left and
    /// Top properties here.
    /// </summary>
    public static void DefineProperties(Component Self, TFiler Filer) { }
    /// <summary>
    /// Reads nothing in this stub, unlike VCL, whose TComponent.ReadState calls Reader.ReadData for
    /// the component.
    /// </summary>
    public static void ReadState(Component Self, TReader Reader) { }
    /// <summary>
    /// Writes nothing in this stub, unlike VCL, whose TComponent.WriteState calls Writer.WriteData
    /// for the component.
    /// </summary>
    public static void WriteState(Component Self, TWriter Writer) { }
  }

  /// <summary>The class methods of Exception: an exception of the class referred to, with the formatted message.</summary>
  public static class ExceptionHelper
  {
    public static Exception CreateFmt(ClassReference Self, string Msg, object[] Args) => Create(Self, Units.SysUtils.Format(Msg, Args), 0);
    public static Exception CreateHelp(ClassReference Self, string Msg, int AHelpContext) => Create(Self, Msg, AHelpContext);
    public static Exception CreateFmtHelp(ClassReference Self, string Msg, object[] Args, int AHelpContext) => Create(Self, Units.SysUtils.Format(Msg, Args), AHelpContext);
    public static int HResult(Exception Self) => Self.HResult;

    static Exception Create(ClassReference Self, string Msg, int AHelpContext)
    {
      Exception E = (Exception)Activator.CreateInstance(Self.InstanceType, new object[] { Msg });
      E.Data["HelpContext"] = AHelpContext;
      return E;
    }
  }
}
