/*
 * Declares a value type with a single string field, AName, and no behavior of its own.
 */
namespace ExcludedEditor
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto)]
    internal struct ExclusionEntry
    {
        public string AName;
    }
}
