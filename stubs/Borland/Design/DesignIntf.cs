// Stand-in for the Delphi IDE's design-time API (DesignIntf, DesignEditors, DesignMenus: one namespace,
// Borland.Vcl.Design, which the project also names DesignIntf/DesignEditors/DsgnIntf): the registries that a
// design package's Register procedure fills (palette pages, component, property and selection editors,
// actions) and the look-ups through which the IDE finds the editor of a component, a property or a
// selection. Written from the project's callers; the IDE itself is played by the example's `ide` mode.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Borland.Delphi;

namespace Borland.Vcl.Design
{
  /// <summary>How the Object Inspector shows a property (a set: bit = 1 &lt;&lt; ordinal).</summary>
  [Flags]
  public enum TPropertyAttributes
  {
    paValueList = 1 << 0, paSubProperties = 1 << 1, paDialog = 1 << 2, paMultiSelect = 1 << 3,
    paSortList = 1 << 5, paReadOnly = 1 << 6, paRevertable = 1 << 7
  }

  /// <summary>The designer of one form, as the editors see it.</summary>
  public interface IDesigner60
  {
    void Modified();
    object GetComponent(string Name);
    void GetSelections(IDesignerSelections List);
    void GetComponentNames(Type TypeInfo, TGetStrProc Proc);
  }

  public interface IDesigner : IDesigner60 { }

  /// <summary>One property of the selected components, with its editor.</summary>
  public interface IProperty
  {
    string GetName();
    void Edit();
  }

  public delegate void TGetPropProc(IProperty Prop);

  public interface IDesignerSelections
  {
    int GetCount();
    object Get(int Index);
    int Add(object Item);
  }

  /// <summary>A list of selected components.</summary>
  public class TDesignerSelections : IDesignerSelections
  {
    readonly List<object> FList = new List<object>();
    public int GetCount() => FList.Count;
    public object Get(int Index) => FList[Index];
    public int Add(object Item) { FList.Add(Item); return FList.Count - 1; }
  }
}

namespace Borland.Vcl.Design.Units
{
  /// <summary>The IDE's registries and the look-ups it makes in them.</summary>
  public sealed class DesignIntf
  {
    public sealed class TPropertyEditorEntry
    {
      public Type PropertyType; public ClassReference ComponentClass; public string PropertyName; public ClassReference EditorClass;
    }

    /// <summary>Palette pages in the order they were first named, each with its components.</summary>
    public static readonly List<(string Page, List<ClassReference> Classes)> Palette = new List<(string, List<ClassReference>)>();
    public static readonly List<(ClassReference ComponentClass, ClassReference EditorClass)> ComponentEditors = new List<(ClassReference, ClassReference)>();
    public static readonly List<TPropertyEditorEntry> PropertyEditors = new List<TPropertyEditorEntry>();
    public static readonly List<(ClassReference ComponentClass, ClassReference EditorClass)> SelectionEditors = new List<(ClassReference, ClassReference)>();
    public static readonly List<(string Category, ClassReference[] Classes)> Actions = new List<(string, ClassReference[])>();

    internal static void RegisterComponents(string Page, ClassReference[] ComponentClasses)
    {
      int I = Palette.FindIndex(P => P.Page == Page);
      if (I < 0) { Palette.Add((Page, new List<ClassReference>())); I = Palette.Count - 1; }
      foreach (ClassReference C in ComponentClasses)
      {
        Palette[I].Classes.Add(C);
        Borland.Vcl.Units.Classes.RegisterClass(C);
      }
    }

    public static void RegisterComponentEditor(ClassReference ComponentClass, ClassReference ComponentEditor) =>
      ComponentEditors.Add((ComponentClass, ComponentEditor));

    /// <summary>An editor for the properties of that type (or a descendant class), of components of that class
    /// (or a descendant; null: any), of that name (empty: any).</summary>
    public static void RegisterPropertyEditor(Type PropertyType, ClassReference ComponentClass, string PropertyName, ClassReference EditorClass) =>
      PropertyEditors.Add(new TPropertyEditorEntry { PropertyType = PropertyType, ComponentClass = ComponentClass, PropertyName = PropertyName ?? "", EditorClass = EditorClass });

    public static void RegisterSelectionEditor(ClassReference AClass, ClassReference AEditor) => SelectionEditors.Add((AClass, AEditor));

    static bool Is(ClassReference C, object Instance) => C == null || C.InstanceType.IsInstanceOfType(Instance);

    /// <summary>The editor of a component: the one registered for its nearest class, the last registered among
    /// equals; else the default editor.</summary>
    public static TComponentEditor GetComponentEditor(Component Component, IDesigner Designer)
    {
      Type Best = null, Editor = typeof(TDefaultEditor);
      foreach (var (C, E) in ComponentEditors)
        if (Is(C, Component) && (Best == null || Best.IsAssignableFrom(C.InstanceType))) { Best = C.InstanceType; Editor = E.InstanceType; }
      return (TComponentEditor)Activator.CreateInstance(Editor, Component, Designer);
    }

    /// <summary>The editor class of a property: the last matching registration, else the IDE's default by type.</summary>
    public static Type GetEditorClass(object Instance, PropertyInfo Prop)
    {
      for (int I = PropertyEditors.Count - 1; I >= 0; I--)
      {
        TPropertyEditorEntry E = PropertyEditors[I];
        if (E.PropertyType.IsAssignableFrom(Prop.PropertyType) && Is(E.ComponentClass, Instance)
            && (E.PropertyName == "" || string.Equals(E.PropertyName, Prop.Name, StringComparison.OrdinalIgnoreCase)))
          return E.EditorClass.InstanceType;
      }
      Type T = Prop.PropertyType;
      return typeof(Component).IsAssignableFrom(T) ? typeof(TComponentProperty) : typeof(TStrings).IsAssignableFrom(T) ? typeof(TStringListProperty)
        : T == typeof(string) ? typeof(TStringProperty) : T.IsClass ? typeof(TClassProperty) : typeof(TPropertyEditor);
    }

    /// <summary>The property editor the Object Inspector shows for one property of one component.</summary>
    public static TPropertyEditor GetPropertyEditor(IDesigner Designer, object Instance, string PropName)
    {
      PropertyInfo P = (PropertyInfo)Borland.Vcl.Units.TypInfo.GetPropInfo(Instance, PropName);
      if (P == null) return null;
      TPropertyEditor Result = (TPropertyEditor)Activator.CreateInstance(GetEditorClass(Instance, P), Designer, 1);
      Result.SetPropEntry(0, Instance, P);
      return Result;
    }

    /// <summary>The properties of the first selected component with their editors, sorted by name as the Object
    /// Inspector lists them.</summary>
    public static void GetComponentProperties(IDesignerSelections Components, TTypeKinds Filter, IDesigner Designer, TGetPropProc Proc)
    {
      if (Components.GetCount() == 0) return;
      object C = Components.Get(0);
      foreach (MemberInfo P in Borland.Vcl.Units.TypInfo.GetPropList(C.GetType(), Filter, true))
        Proc(GetPropertyEditor(Designer, C, P.Name));
    }

    /// <summary>The selection editors registered for a class that every selected component is of.</summary>
    public static List<ISelectionEditor> GetSelectionEditors(IDesigner Designer, IDesignerSelections Selections)
    {
      List<ISelectionEditor> Result = new List<ISelectionEditor>();
      foreach (var (C, E) in SelectionEditors)
        if (Selections.GetCount() > 0 && Enumerable.Range(0, Selections.GetCount()).All(I => Is(C, Selections.Get(I))))
          Result.Add((ISelectionEditor)Activator.CreateInstance(E.InstanceType, Designer));
      return Result;
    }
  }

  /// <summary>Unit classes that the design units initialise first.</summary>
  public sealed class DesignEditors { }
  public sealed class DesignMenus { }
  public sealed class ComponentDesigner { }
}

namespace Borland.Vcl.Units
{
  public sealed partial class Classes
  {
    /// <summary>Puts component classes on a palette page of the IDE (and registers them for streaming).</summary>
    public static void RegisterComponents(string Page, ClassReference[] ComponentClasses) =>
      Borland.Vcl.Design.Units.DesignIntf.RegisterComponents(Page, ComponentClasses);
  }

  public sealed partial class ActnList
  {
    /// <summary>Lists action classes under a category of the IDE's action list editor.</summary>
    public static void RegisterActions(string CategoryName, Borland.Delphi.ClassReference[] AClasses, Borland.Delphi.ClassReference Resource) =>
      Borland.Vcl.Design.Units.DesignIntf.Actions.Add((CategoryName, AClasses));
  }
}
