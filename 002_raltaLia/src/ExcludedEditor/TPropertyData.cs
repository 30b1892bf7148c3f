// New project file, written from its callers in TfrmExcludeFromTranslation: what the exclusion editor keeps on
// each node of its property tree.
namespace ExcludedEditor
{
    /// <summary>
    /// The kind, description and type name of a property listed in the exclusion editor. Owned by the
    /// editor form, freed when the property tree is refilled.
    /// </summary>
    public class TPropertyData : Borland.Vcl.TComponent
    {
        public Borland.Vcl.TTypeKind TypeKind;
        public TPropertyDescription PropertyDescription;
        public string TypeName;

        public TPropertyData(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }
    }
}
