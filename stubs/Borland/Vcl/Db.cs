// Stand-in for VCL.NET's data-access fields (Borland.Vcl): a field with the display label that a language
// component translates. No data is accessed.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TField : TComponent
  {
    public TField(Component AOwner) : base(AOwner) { }
    public string FieldName { get; set; } = "";
    public string DisplayLabel { get; set; } = "";
  }

  public class TStringField : TField { public TStringField(Component AOwner) : base(AOwner) { } }
}
