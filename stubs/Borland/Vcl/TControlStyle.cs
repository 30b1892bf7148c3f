// Stand-in for VCL.NET's TControlStyle (Borland.Vcl): a set, bit = 1 << ordinal.
using System;

namespace Borland.Vcl
{
  [Flags]
  public enum TControlStyle { csAcceptsControls = 1 << 0 }
}
