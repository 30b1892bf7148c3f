/*
 * Supplies the class reference object for TsiCustomLang, which creates instances for a given owner
 * and passes registry updates to TComponentHelper.
 */
namespace raltaLia
{
    public partial class TsiCustomLang
    {
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class MetaClass : Borland.Delphi.ClassReference
        {
            public MetaClass()
            {
                FInstanceTypeHandle = typeof(TsiCustomLang).TypeHandle;
            }
            /// <summary>
            /// Creates the shared Instance once and forces TsiCustomLang's own static constructor
            /// to run before the class reference is used.
            /// </summary>
            static MetaClass()
            {
                Instance = new TsiCustomLang.MetaClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiCustomLang).TypeHandle);
            }
            /// <summary>
            /// Each call builds a new component owned by AOwner.
            /// </summary>
            public virtual object CreateInstance(System.ComponentModel.Component AOwner)
            {
                object @Result = new TsiCustomLang(AOwner);
                return @Result;
            }
            protected internal virtual void UpdateRegistry(bool Register,[System.Runtime.InteropServices.In] string ClassID,[System.Runtime.InteropServices.In] string ProgID)
            {
                Borland.Vcl.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
