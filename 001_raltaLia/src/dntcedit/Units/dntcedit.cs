/*
 * Holds a public static TfrmNotTranslate reference. Loading the class calls InitializeUnits, which
 * has an empty body and so does no setup.
 */
namespace dntcedit.Units
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Design.DesignEditors;
    using Borland.Vcl.Design.DesignIntf;
    using Borland.Vcl.Design.VCLEditors;
    using Borland.Vcl.Units;
    using raltaLia;
    using raltaLia.Units;
    using siConsts.Units;

    public sealed class dntcedit
    {
        /// <summary>
        /// Nothing here assigns this field, so it stays null until other code sets it.
        /// </summary>
        public static TfrmNotTranslate frmNotTranslate;

        static dntcedit()
        {
            InitializeUnits();
        }
        
        public static void InitializeUnits()
        {
        }

        private static class NotTranslateHolder
        {
            private static TfrmNotTranslate TfrmNotTranslate;
        }
    }
}
