/*
 * Progress popup that logs when it is created and swallows the hardware back button, so it stays
 * open until code pops it.
 */
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
namespace ZALTETOR.SPApp.MOBILE.Common.PopUp;

public partial class ProgressDialogPage : PopupPage
{

    public ProgressDialogPage(string aMsg = "")
    {
        InitializeComponent();

        ConsoleLog.WriteLineOsv("7-10", "PopUpHelpPage", 26);
    }
    internal bool IsExecButtonFunction { get; set; }= false;

    #region Overrides
    // 物理的な戻るボタンを有効化
    protected override bool OnBackButtonPressed() { return true; }
    #endregion

}
