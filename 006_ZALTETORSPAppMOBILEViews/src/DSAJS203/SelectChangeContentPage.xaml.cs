/*
 * Declares the change-content selection page, a ContentPageBase whose constructor just loads its
 * XAML layout.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS203;

/// <summary>
/// 変更内容選択画面
/// </summary>
public partial class SelectChangeContentPage : ContentPageBase
{
	#region ***** コンストラクタ *****
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SelectChangeContentPage()
	{
		// Builds the controls declared in the paired XAML markup.
		InitializeComponent();
	}
    #endregion

}
