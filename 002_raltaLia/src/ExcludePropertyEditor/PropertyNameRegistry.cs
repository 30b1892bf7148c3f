// New project file, written from its caller (TExcludePropertyEditor.Edit): the names of the three exclusion
// properties, in the order of the exclusion dialog's pages.
namespace ExcludePropertyEditor
{
    internal static class PropertyNameRegistry
    {
        /// <summary>DoNotTranslate (page 0, components), ExcludedProperties (1), SmartExcludeProps (2).</summary>
        public static readonly string[] PropNames = { "DoNotTranslate", "ExcludedProperties", "SmartExcludeProps" };
    }
}
