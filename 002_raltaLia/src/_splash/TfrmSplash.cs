/*
 * Declares the controls of a splash form: two images, a text label, a bevel and a progress bar. It
 * defines no event handlers of its own, only construction.
 */
#region Imports

using Borland.Delphi;
using Borland.Vcl;
using System.ComponentModel;
using System.Runtime.InteropServices;

#endregion

namespace  _splash
{
   [ TUnitName("_splash") ]
   public class TfrmSplash : Borland.Vcl.TForm
   {
      #region Instance Fields
      public Borland.Vcl.TImage imScan;
      public Borland.Vcl.TLabel lbText;
      public Borland.Vcl.TImage imWrite;
      public Borland.Vcl.TBevel Bevel1;
      public Borland.Vcl.TProgressBar ProgressBar1;
      #endregion
      #region Statics
      /// <summary>
      /// Makes the unit's class constructor run before this form class is used.
      /// </summary>
      static TfrmSplash()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_splash.Units._splash).TypeHandle);
      }
      #endregion
      #region Lifecycle
      public TfrmSplash(System.ComponentModel.Component AOwner) : base(AOwner) 
      {
      }
      
      /// <summary>
      /// CreateNew overload that passes Dummy and Options through to TForm.
      /// </summary>
      [Borland.Delphi.TIdentifier("CreateNew")]
      public TfrmSplash(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)]int Dummy, [In, DefaultParameterValue((Borland.Vcl.FormCreateOptions)0)]Borland.Vcl.FormCreateOptions Options) : base(AOwner, Dummy, Options) 
      {
      }
      #endregion
   }
}
