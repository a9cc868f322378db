/*
 * Progress animation popup whose back-button override returns true without popping, so the
 * hardware back button cannot dismiss it.
 */
using Mopups.Pages;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Common.PopUp;

public partial class ProgressAnimeDialogPage : PopupPage
{
    public ProgressAnimeDialogPage()
    {
        InitializeComponent();
    }
    internal bool IsExecButtonFunction { get; set; } = false;

    #region Overrides
    // 物理的な戻るボタンを有効化
    protected override bool OnBackButtonPressed() { return true; }
    #endregion

}
