/*
 * Two design-time property editors. One opens a dialog for a property whose name is found in a
 * registry list, and marks the designer modified when the dialog reports a change. The other
 * filters a component-reference dropdown so that components of type TsiLangLinked are not offered.
 * Each has a static constructor that first runs its unit's class constructor, and a nested factory
 * that supplies the editor's type handle.
 */
namespace ExcludePropertyEditor {
    using Borland.Delphi;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Vcl;
    using Borland.Vcl.Design;
    using raltaLia;
    
    
    public class TExcludePropertyEditor : Borland.Vcl.Design.TClassProperty {
        public override Borland.Vcl.Design.TPropertyAttributes GetAttributes() {
            // Adding paDialog and clearing paSubProperties gives the property an ellipsis button
            // in place of an expandable list of sub-properties.
            return ((base.GetAttributes() | Borland.Vcl.Design.TPropertyAttributes.paDialog) 
                        & ~Borland.Vcl.Design.TPropertyAttributes.paSubProperties);
        }
        
        public override void Edit() {
            // The property name is matched against PropNames without regard to case, and an
            // unmatched name gives -1, so Edit then does nothing.
            int propIndex = Borland.Vcl.Units.StrUtils.AnsiIndexText(this.GetName(), PropertyNameRegistry.PropNames);
            // The first selected component is passed as TsiCustomLang along with the matched
            // index, and only a true result from the dialog marks the form as changed.
            if (((propIndex != -1) && (ExcludedEditor.Units.ExcludedEditor.DisplayExcludeDialog((base.GetComponent(0) as raltaLia.TsiCustomLang), propIndex) == true))) {
                this.Designer.Modified();
            }
        }
        
        static TExcludePropertyEditor() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ExcludePropertyEditor.Units.ExcludePropertyEditor).TypeHandle);
        }
        
        public TExcludePropertyEditor([In()] Borland.Vcl.Design.IDesigner ADesigner, int APropCount) : 
                base(ADesigner, APropCount) {
        }

        public class ExcludePropertyEditorFactory : Borland.Vcl.Design.TPropertyEditor.PropertyEditorClass {
            public static ExcludePropertyEditorFactory Instance = new ExcludePropertyEditorFactory(); public ExcludePropertyEditorFactory() { FInstanceTypeHandle = typeof(TExcludePropertyEditor).TypeHandle; } }
    }
}

namespace sireg {
    using Borland.Delphi;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Vcl;
    using Borland.Vcl.Design;
    using siLngLnk;
    
    
    public class TCommonContainerProperty : Borland.Vcl.Design.TComponentProperty {
        /// <summary>
        /// Holds the caller's callback from GetValues so that CheckComponent can forward to it,
        /// which means CheckComponent relies on GetValues having set it first.
        /// </summary>
        internal Borland.Vcl.TGetStrProc FCheckProc;
        
        internal void CheckComponent([In()] string Value) {
            // A name is forwarded only when the designer's component for it is not a
            // TsiLangLinked, so those components are left out of the list.
            if ((!(this.Designer.GetComponent(Value) is siLngLnk.TsiLangLinked))) {
                FCheckProc(Value);
            }
        }
        
        public override void GetValues(Borland.Vcl.TGetStrProc Proc) {
            FCheckProc = Proc;
            // The base class lists the candidate names through CheckComponent, which forwards the
            // ones that pass to the stored Proc.
            base.GetValues(CheckComponent);
        }
        
        static TCommonContainerProperty() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(sireg.Units.sireg).TypeHandle);
        }
        
        public TCommonContainerProperty([In()] Borland.Vcl.Design.IDesigner ADesigner, int APropCount) : 
                base(ADesigner, APropCount) {
        }

        public class CommonContainerPropertyFactory : Borland.Vcl.Design.TPropertyEditor.PropertyEditorClass {
            public static CommonContainerPropertyFactory Instance = new CommonContainerPropertyFactory(); public CommonContainerPropertyFactory() { FInstanceTypeHandle = typeof(TCommonContainerProperty).TypeHandle; } }
    }
}
