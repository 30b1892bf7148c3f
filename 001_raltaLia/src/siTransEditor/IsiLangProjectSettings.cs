/*
 * Declares the contract for a project's language settings, identified by a fixed interface GUID: a
 * file name, loading and saving, named option values held as variants, an edit dialog and a
 * changed flag.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace siTransEditor
{
  [TUnitNameAttribute("siTransEditor")]
  [GuidAttribute("BF8C00D2-7170-485A-AC66-570F1D1BD99C")]
  public interface IsiLangProjectSettings
  {
    [BrowsableAttribute(false)]
    string FileName {get; [param: In] set;}
    void LoadFile();
    void SaveFile();
    [return: VariantAttribute]
    object GetOptionValue([In] string OptionName);
    void SetOptionValue([In] string OptionName, [VariantAttribute][In] object Value);
    void DisplayEditDialog();
    [BrowsableAttribute(false)]
    bool IsChanged {get;}
  }
}
