// TsiBrowseForFolder's fields and its class reference's shared instance, which its code uses and no part
// declares.
using System;
using Borland.Vcl;
using raltaLia;

namespace siDialog
{
  public partial class TsiBrowseForFolder
  {
    internal TsiCustomLang FsiCustomLang;
    internal string FSelectedDir = "";
    internal IntPtr FSelectedPIDL;
    /// <summary>The shown dialog's window (set by the browse callback).</summary>
    internal uint FHandle;
    internal string FDialogCaption = "";
    internal string FTitle = "";
    internal TCSIDL FRootFolder;
    internal TBIFlags FFlags;
    internal bool FCanCreateSpecialFolder;
    internal TNotifyEvent FOnShow;
    internal TSelectionChangedEvent FOnSelectionChanged;
    internal TValidateFailedEvent FOnValidateFailed;
    protected internal bool Disposed_;

    public partial class BrowseForFolderClass
    {
      public static BrowseForFolderClass Instance;
    }
  }
}
