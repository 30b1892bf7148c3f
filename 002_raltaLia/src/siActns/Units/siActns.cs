// The siActns unit, moved unchanged out of the design-time file siPropEditors/Units/siPropEditors.Comp.pas.cs.
namespace siActns.Units {
    /// <summary>
    ///  raltaLia Internationalization Components.<br/>
    ///  siActns Unit<br/>
    /// </summary>
    public sealed class siActns {
        static siActns() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
            InitializeSiActns();
        }
        public static void InitializeSiActns() {
            // Initialize none local typed values for unit siActns.
        }
        private class ActionReferences {
            private TsiLangAction TsiLangAction;
            private TsiLangChangeLanguage TsiLangChangeLanguage;
        }
    }
}
