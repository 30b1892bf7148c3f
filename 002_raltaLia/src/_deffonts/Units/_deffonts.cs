// New project file (no file declared it): the _deffonts unit, with the default-font list that the translation
// editor reads and the dialog that edits it; and the class reference of TDefFontListItem, which its class
// methods take. Written from the callers.
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace _deffonts.Units
{
  public sealed class @_deffonts {
    /// <summary>The default font and charset per language, loaded from the registry when the unit starts and
    /// saved there (when changed) when it ends.</summary>
    public static TDefFontsList @DefFontsList;

    static @_deffonts() {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.@System).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Registry).TypeHandle);
      @DefFontsList = new TDefFontsList();
      Borland.Delphi.Units.System.__na72c6c8fc57917a5275fac75(new Borland.Delphi.Units._FinalizeHandler(Finalization));
    }

    static void Finalization() {
      @DefFontsList.Dispose();
    }

    /// <summary>
    /// Shows List in the default-fonts dialog. On OK the list takes the rows as edited; otherwise it
    /// stays as it was. Returns the dialog's result.
    /// </summary>
    public static TModalResult @DefFontsDlg(TDefFontsList @List) {
      TModalResult @Result;
      TfrmDefFonts @frmDefFonts = new TfrmDefFonts(Borland.Vcl.Units.Forms.@Application);
      try {
        @List.@PopulateListView(@frmDefFonts.@ListView1);
        @Result = @frmDefFonts.@ShowModal();
        if (@Result == TModalResult.@mrOk) {
          @List.@CopyFromListView(@frmDefFonts.@ListView1);
        }
      }
      finally {
        @frmDefFonts.@Free();
      }
      return @Result;
    }
  }
}

namespace _deffonts
{
  public partial class TDefFontListItem
  {
    /// <summary>"class of TDefFontListItem".</summary>
    public class DefFontListItemFactory : ClassReference
    {
      public DefFontListItemFactory() : base(typeof(TDefFontListItem)) { }
    }
  }
}
