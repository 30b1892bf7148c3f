// Stand-in for the Delphi IDE's editor base classes (DesignEditors, DesignMenus, the default TStrings editor) and
// for the IDE's form designer: what a component, property or selection editor derives from and is handed.
// Nothing is drawn: the IDE's dialogs are plain forms shown with the stand-in's modal rule.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Borland.Delphi;

namespace Borland.Vcl.Design
{
  /// <summary>An item of the designer's context menu, as an editor prepares it.</summary>
  public interface IMenuItem
  {
    void SetChecked(bool Value);
    void SetEnabled(bool Value);
  }

  public class TDesignMenuItem : IMenuItem
  {
    public TDesignMenuItem(string Caption) { this.Caption = Caption; }
    public string Caption { get; }
    public bool Checked { get; private set; }
    public bool Enabled { get; private set; } = true;
    public void SetChecked(bool Value) { Checked = Value; }
    public void SetEnabled(bool Value) { Enabled = Value; }
  }

  /// <summary>The editor the IDE creates for a component: its verbs are the context menu, Edit the double-click.</summary>
  public class TComponentEditor
  {
    public TComponentEditor(Component AComponent, IDesigner ADesigner) { Component = AComponent; Designer = ADesigner; }

    public Component Component { get; }
    public IDesigner Designer { get; }

    /// <summary>The double-click: the first verb, where there is one.</summary>
    public virtual void Edit() { if (GetVerbCount() > 0) ExecuteVerb(0); }
    public virtual void ExecuteVerb(int Index) { }
    public virtual string GetVerb(int Index) => "";
    public virtual int GetVerbCount() => 0;
    public virtual void PrepareItem(int Index, IMenuItem AItem) { }

    /// <summary>"class of TComponentEditor".</summary>
    public class ComponentEditorClass : ClassReference { }
  }

  /// <summary>The editor of components without one of their own: the double-click offers each property to
  /// EditProperty until one stops the walk.</summary>
  public class TDefaultEditor : TComponentEditor
  {
    public TDefaultEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    public override void Edit()
    {
      bool Continue = true;
      TDesignerSelections Components = new TDesignerSelections();
      Components.Add(Component);
      Units.DesignIntf.GetComponentProperties(Components, Borland.Vcl.Units.TypInfo.tkProperties, Designer, Prop =>
      {
        if (Continue) EditProperty(Prop, ref Continue);
      });
    }

    /// <summary>The IDE would open the code editor on an event handler here; there is no code editor.</summary>
    protected virtual void EditProperty(IProperty Prop, ref bool Continue) { }
  }

  /// <summary>The editor of one property of the selected components (the Object Inspector's row).</summary>
  public class TPropertyEditor : IProperty
  {
    readonly (object Instance, PropertyInfo Prop)[] FPropList;

    public TPropertyEditor(IDesigner ADesigner, int APropCount)
    {
      Designer = ADesigner;
      FPropList = new (object, PropertyInfo)[APropCount];
    }

    public IDesigner Designer { get; }

    public void SetPropEntry(int Index, object AInstance, MemberInfo APropInfo) => FPropList[Index] = (AInstance, (PropertyInfo)APropInfo);
    public object GetComponent(int Index) => FPropList[Index].Instance;
    public string GetName() => FPropList[0].Prop.Name;
    protected Type GetPropType() => FPropList[0].Prop.PropertyType;
    protected object GetObjectValue() => FPropList[0].Prop.GetValue(FPropList[0].Instance);

    public virtual TPropertyAttributes GetAttributes() => TPropertyAttributes.paRevertable;
    public virtual void Edit() { }
    public virtual string GetValue() => Convert.ToString(GetObjectValue());
    public virtual void GetValues(TGetStrProc Proc) { }

    /// <summary>"class of TPropertyEditor".</summary>
    public class PropertyEditorClass : ClassReference { }
  }

  public class TStringProperty : TPropertyEditor
  {
    public TStringProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
    public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paMultiSelect | TPropertyAttributes.paRevertable;
  }

  public class TClassProperty : TPropertyEditor
  {
    public TClassProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
    public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paMultiSelect | TPropertyAttributes.paSubProperties | TPropertyAttributes.paReadOnly;
    public override string GetValue() => "(" + GetPropType().Name + ")";
  }

  /// <summary>A property that refers to a component: its value list is the names of the form's components of
  /// the property's type.</summary>
  public class TComponentProperty : TPropertyEditor
  {
    public TComponentProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
    public override TPropertyAttributes GetAttributes() =>
      TPropertyAttributes.paMultiSelect | TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paRevertable;
    public override void GetValues(TGetStrProc Proc) => Designer.GetComponentNames(GetPropType(), Proc);
  }

  /// <summary>The IDE's default editor of TStrings properties: the String List Editor, a memo ("Memo") with the
  /// buttons "OK" and "Cancel"; OK puts the memo's lines into the property.</summary>
  public class TStringListProperty : TClassProperty
  {
    public TStringListProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
    public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paMultiSelect | TPropertyAttributes.paDialog | TPropertyAttributes.paRevertable;

    public override void Edit()
    {
      TForm F = new TForm(Borland.Vcl.Units.Forms.Application, 0, 0) { Caption = "String List Editor", BorderStyle = TFormBorderStyle.bsDialog };
      try
      {
        TMemo M = new TMemo(F) { Name = "Memo", Parent = F };
        M.Lines.Assign((TStrings)GetObjectValue());
        new TButton(F) { Name = "OK", Caption = "OK", ModalResult = Borland.Vcl.Units.Controls.mrOk, Default = true, Parent = F };
        new TButton(F) { Name = "Cancel", Caption = "Cancel", ModalResult = Borland.Vcl.Units.Controls.mrCancel, Cancel = true, Parent = F };
        if (F.ShowModal() != Borland.Vcl.Units.Controls.mrOk) return;
        ((TStrings)GetObjectValue()).Assign(M.Lines);
        Designer.Modified();
      }
      finally { F.Free(); }
    }
  }

  /// <summary>What a selection editor implements: verbs for the context menu of a selection.</summary>
  public interface ISelectionEditor
  {
    void ExecuteVerb(int Index, IDesignerSelections List);
    string GetVerb(int Index);
    int GetVerbCount();
    void PrepareItem(int Index, IMenuItem AItem);
    void RequiresUnits(TGetStrProc Proc);
  }

  public class TBaseSelectionEditor
  {
    public TBaseSelectionEditor(IDesigner ADesigner) { }
  }

  /// <summary>The IDE's designer of one form (the root): the form is created with the designer as its owner, so
  /// that it and its components are designing (csDesigning) from the start; an unnamed root is named after its
  /// class, as the IDE names a new form. It holds the selection and counts the modifications the editors report.
  /// Components of the other open forms are reached as "Form.Component".</summary>
  public class TDesigner : TComponent, IDesigner
  {
    static readonly List<TDesigner> Open = new List<TDesigner>();

    public TDesigner() : base(null) { TComponentHelper.SetDesigning(this, true); Open.Add(this); }

    public Component Root { get; private set; }
    public int ModifiedCount { get; private set; }
    public readonly List<object> Selection = new List<object>();

    public Component CreateRoot(Type RootClass)
    {
      Root = (Component)Activator.CreateInstance(RootClass, this);
      if (TComponentHelper.get_Name(Root) == "") TComponentHelper.SetName(Root, RootClass.Name.Substring(1));
      return Root;
    }

    public void Modified() { ModifiedCount++; }

    public object GetComponent(string Name)
    {
      int Dot = Name.IndexOf('.');
      if (Dot >= 0) return Open.Find(D => D.GetComponent(Name.Substring(0, Dot)) == D.Root)?.GetComponent(Name.Substring(Dot + 1));
      return string.Equals(TComponentHelper.get_Name(Root), Name, StringComparison.OrdinalIgnoreCase) ? Root : TComponentHelper.FindComponent(Root, Name);
    }

    public void GetSelections(IDesignerSelections List) { foreach (object O in Selection) List.Add(O); }

    public void GetComponentNames(Type TypeInfo, TGetStrProc Proc)
    {
      foreach (TDesigner D in Open.FindAll(D => D.Root != null))
        for (int I = 0; I < TComponentHelper.get_ComponentCount(D.Root); I++)
        {
          Component C = TComponentHelper.get_Components(D.Root, I);
          if (TypeInfo.IsInstanceOfType(C)) Proc((D == this ? "" : TComponentHelper.get_Name(D.Root) + ".") + TComponentHelper.get_Name(C));
        }
    }

    public override void Destroy() { Open.Remove(this); base.Destroy(); }
  }
}
