/*
 * Shows up to six entries of a collection in fixed slots of a popup and reports which one the user
 * picks. The constructor copies logo, nickname and number from each element into its slot and
 * hides slots that have no element. If the collection is empty, it shows only a message instead.
 * Tapping a slot with a number closes the popup and then passes that slot's zero-based index to
 * the ISelectViewDialog given at construction. The close button and the hardware back button pass
 * -1 instead.
 */
using System.Collections.ObjectModel;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;



namespace ZALTETOR.SPApp.MOBILE.Views.POPUP;

public partial class SelectFromIDiListPopUpPage : Mopups.Pages.PopupPage
{
	
	/// <summary>
	/// 選択ビュー
	/// </summary>
	private ISelectViewDialog _iselectViewDialog;
	
    /// <summary>
    /// マスタ・ローカルデータストアアイテム
    /// </summary>
    public ILocalDataStore localDataStore;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="aISelectViewDialog">選択ビュー</param>
    /// <param name="selectViewDialog">表示アイテム</param>
	public SelectFromIDiListPopUpPage(ISelectViewDialog aISelectViewDialog, ObservableCollection<SelectViewDialog> selectViewDialog)
	{
		InitializeComponent();

		// Background taps are ignored, so the popup closes only through a slot tap, the close
		// button or the back button, and each of these reports a result.
		CloseWhenBackgroundIsClicked = false;

		// ICCard選択ビュー
		_iselectViewDialog = aISelectViewDialog;

		// For an empty collection no slot is filled and the constructor ends here, skipping the
		// log line. The stored dialog still lets Back report -1.
		if( selectViewDialog.Count == 0 )
		{
			content.IsVisible = false;
			msg.IsVisible = true;
			return;
		}

        content.IsVisible = true;
        msg.IsVisible = false;

        // Slot n+1 is filled from element n only when Count > n and that element is not null;
        // otherwise the slot and its separator box are hidden. For example, Count 3 fills slots 1
        // to 3 and hides 4 to 6. Elements past index 5 are never shown.
        if( selectViewDialog.Count >0 && selectViewDialog[0] != null )
		{
			// When a field is an empty string, both branches yield an empty string, so each field
			// is copied as it is, and null passes through unchanged.
			IDiLogo1.Source = ( selectViewDialog[0].IDiLogo != string.Empty ) ? selectViewDialog[0].IDiLogo : "";
			IDiNickname1.Text = ( selectViewDialog[0].IDiNickname != string.Empty ) ? selectViewDialog[0].IDiNickname : "";
			IDiNo1.Text = ( selectViewDialog[0].IDiNo != string.Empty ) ? selectViewDialog[0].IDiNo : "";
		}
		else
		{	
			IDi1.IsVisible = false;
			box1.IsVisible = false;	
		}

		if( selectViewDialog.Count >1 && selectViewDialog[1] != null )
		{
			IDiLogo2.Source = ( selectViewDialog[1].IDiLogo != string.Empty ) ? selectViewDialog[1].IDiLogo : "";
			IDiNickname2.Text = ( selectViewDialog[1].IDiNickname != string.Empty ) ? selectViewDialog[1].IDiNickname : "";
			IDiNo2.Text = ( selectViewDialog[1].IDiNo != string.Empty ) ? selectViewDialog[1].IDiNo : "";
		}
		else
		{
			IDi2.IsVisible = false;
			box2.IsVisible = false;
		}

        if( selectViewDialog.Count >2 && selectViewDialog[2] != null )
		{
            IDiLogo3.Source =( selectViewDialog[2].IDiLogo != string.Empty ) ? selectViewDialog[2].IDiLogo : "";
			IDiNickname3.Text = ( selectViewDialog[2].IDiNickname != string.Empty ) ? selectViewDialog[2].IDiNickname : "";
			IDiNo3.Text = ( selectViewDialog[2].IDiNo != string.Empty ) ? selectViewDialog[2].IDiNo : "";
		}
		else
		{
			IDi3.IsVisible = false;
			box3.IsVisible = false;
		}

		if( selectViewDialog.Count >3 && selectViewDialog[3] != null )
		{
            IDiLogo4.Source =( selectViewDialog[3].IDiLogo != string.Empty ) ? selectViewDialog[3].IDiLogo : "";
			IDiNickname4.Text = ( selectViewDialog[3].IDiNickname != string.Empty ) ? selectViewDialog[3].IDiNickname : "";
			IDiNo4.Text = ( selectViewDialog[3].IDiNo != string.Empty ) ? selectViewDialog[3].IDiNo : "";
		}
		else
		{
			IDi4.IsVisible = false;
			box4.IsVisible = false;
		}

        if( selectViewDialog.Count >4 && selectViewDialog[4] != null )
		{
            IDiLogo5.Source =( selectViewDialog[4].IDiLogo != string.Empty ) ? selectViewDialog[4].IDiLogo : "";
			IDiNickname5.Text = ( selectViewDialog[4].IDiNickname != string.Empty ) ? selectViewDialog[4].IDiNickname : "";
			IDiNo5.Text = ( selectViewDialog[4].IDiNo != string.Empty ) ? selectViewDialog[4].IDiNo : "";
		}
		else
		{
			IDi5.IsVisible = false;
			box5.IsVisible = false;
		} 

        if( selectViewDialog.Count >5 && selectViewDialog[5] != null )
		{
            IDiLogo6.Source =( selectViewDialog[5].IDiLogo != string.Empty ) ? selectViewDialog[5].IDiLogo : "";
			IDiNickname6.Text = ( selectViewDialog[5].IDiNickname != string.Empty ) ? selectViewDialog[5].IDiNickname : "";
			IDiNo6.Text = ( selectViewDialog[5].IDiNo != string.Empty ) ? selectViewDialog[5].IDiNo : "";
		}
		else
		{
			// The sixth slot has no separator box to hide, so only the slot itself is hidden.
			IDi6.IsVisible = false;
		} 

        // Records that this popup was built, under the tag passed as the first argument.
        ConsoleLog.WriteLineOsv("7-16", "SelectFromIDiListPopUpPage");

    }
	
    /// <summary>
    /// icCardList①クリック時
    /// </summary>
    private async void IDi1_Clicked(object sender, EventArgs e)
	{
		// ICCard登録がない場合は何もしない
		if(IDiNo1.Text == string.Empty )
		{
			return;
		}
		// The popup is removed, and the removal awaited, before the result callback runs. Index 0
		// matches element 0 of the constructor's collection.
		await MopupService.Instance.PopAsync(shouldAnimate: true);
		_iselectViewDialog.DialogSelectResult(0);
	}
	
    /// <summary>
    /// icCardList②クリック時
    /// </summary>
    private async void IDi2_Clicked(object sender, EventArgs e)
	{
		// An empty number means the slot has no entry, so the tap is ignored and the popup stays
		// open.
		if(IDiNo2.Text == string.Empty )
		{
			return;
		}
		await MopupService.Instance.PopAsync(shouldAnimate: true);
		// Index 1 matches the second element, the one shown in slot 2.
		_iselectViewDialog.DialogSelectResult(1);
		
	}
	
    /// <summary>
    /// icCardList③クリック時
    /// </summary>
    private async void IDi3_Clicked(object sender, EventArgs e)
	{
		if(IDiNo3.Text == string.Empty )
		{
			return;
		}
		
		await MopupService.Instance.PopAsync(shouldAnimate: true);
		// Index 2 matches the third element.
		_iselectViewDialog.DialogSelectResult(2);
	}
	
    /// <summary>
    /// icCardList④クリック時
    /// </summary>
    private async void IDi4_Clicked(object sender, EventArgs e)
	{
		if(IDiNo4.Text == string.Empty )
		{
			return;
		}
		await MopupService.Instance.PopAsync(shouldAnimate: true);
		// Index 3 matches the fourth element.
		_iselectViewDialog.DialogSelectResult(3);
	}
	
    /// <summary>
    /// icCardList⑤クリック時
    /// </summary>
    private async void IDi5_Clicked(object sender, EventArgs e)
	{
		if(IDiNo5.Text == string.Empty )
		{
			return;
		}
		await MopupService.Instance.PopAsync(shouldAnimate: true);
		// Index 4 matches the fifth element.
		_iselectViewDialog.DialogSelectResult(4);
	}
	
    /// <summary>
    /// icCardList⑥クリック時
    /// </summary>
    private async void IDi6_Clicked(object sender, EventArgs e)
	{
		if(IDiNo6.Text == string.Empty )
		{
			return;
		}
		await MopupService.Instance.PopAsync(shouldAnimate: true);
		// Index 5 matches the sixth element, the last one shown.
		_iselectViewDialog.DialogSelectResult(5);
	}

    #region ユーザーコントロール
    /// <summary>
    /// 001020 メニュー結果ページ戻るイベント ＋処理
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // 親ポップアップを閉じるためのクエリ
        MopupService.Instance.PopAsync(shouldAnimate: true);
		// The removal is not awaited here because this override is synchronous, so the -1 callback
		// can run before the popup is gone. Returning true stops the default back navigation.
		_iselectViewDialog.DialogSelectResult(-1);
        return true;
    }

    /// <summary>
    /// ポップアップ閉じる
    /// </summary>
    private async void Back_Clicked(object sender, EventArgs e)
	{
		await MopupService.Instance.PopAsync(shouldAnimate: true);
		// Here -1 means nothing was chosen, the same result the hardware back button gives.
		_iselectViewDialog.DialogSelectResult(-1);
	}

    #endregion
}
