// New project file (no file declared it): the word counter that the _statistics unit calls.
namespace _statistics.Units
{
  public sealed partial class @_statistics {
    /// <summary>
    /// The number of words in S: runs of characters between white space.
    /// </summary>
    internal static int WordCount(string S) {
      return (S ?? "").Split((char[])null, global::System.StringSplitOptions.RemoveEmptyEntries).Length;
    }
  }
}
