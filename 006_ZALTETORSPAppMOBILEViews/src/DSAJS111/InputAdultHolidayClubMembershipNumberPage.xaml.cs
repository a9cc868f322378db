/*
 * Code-behind for a MAUI page whose XAML layout is compiled at build time, extending
 * ContentPageBase.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS111;
/// <summary>
/// 大人ホリデークラブ会員番号入力画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class InputAdultHolidayClubMembershipNumberPage : ContentPageBase
{
	public InputAdultHolidayClubMembershipNumberPage()
	{
		// Builds the controls declared in XAML, so it must run before any code uses them.
		InitializeComponent();
	}
}
