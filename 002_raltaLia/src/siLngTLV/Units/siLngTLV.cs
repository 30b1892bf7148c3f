// The siLngTLV unit, moved unchanged out of the design-time file siPropEditors/Units/siPropEditors.Comp.pas.cs.
namespace siLngTLV.Units {
    /// <summary>
    /// raltaLia Internationalization Components.<br/>
    ///  siLngTLV Unit<br/>
    /// <br/>
    /// Language Component for TreeView and ListView Controls.<br/>
    /// </summary>
    public sealed class siLngTLV {
        static siLngTLV() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
            // Registration happens in the static constructor, so the class is only known by name
            // after something has triggered this type's initialization.
            RegisterLangTLV();
        }
        public static void RegisterLangTLV() {
            // Initialize none local typed values for unit siLngTLV.
            // Invoke Register of units defined here
            if (Borland.Vcl.Units.Classes.GetClass("TsiLangTLV") == null)
                Borland.Vcl.Units.Classes.RegisterClass(TsiLangTLV.TranslatorFactory.Instance);
        }
    }
}
