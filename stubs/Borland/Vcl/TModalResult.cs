// Stand-in for VCL.NET's TModalResult (Borland.Vcl): an integer with the mrXxx constants of the Controls unit.
namespace Borland.Vcl
{
  public struct TModalResult
  {
    public const int mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7,
      mrAll = 8, mrNoToAll = 9, mrYesToAll = 10;
    int Value;
    public static implicit operator TModalResult(int V) => new TModalResult { Value = V };
    public static implicit operator int(TModalResult R) => R.Value;
  }
}
