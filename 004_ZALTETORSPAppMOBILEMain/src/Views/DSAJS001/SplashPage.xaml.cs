/*
 * Splash screen that lets the bound view model decide whether the back button is consumed.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS001;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001;

/// <summary>
/// スプラッシュページ
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SplashPage : ContentPageBase
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SplashPage()
	{
		InitializeComponent();
	}

	/// <summary>
	/// 戻るボタン無効化
	/// </summary>
	/// <returns></returns>
	protected override bool OnBackButtonPressed()
	{
		// With no ViewModelBase bound, this default stays true and the back press is swallowed.
		var ret = true;
		if (BindingContext is ViewModelBase vml)
		{
			ret = vml.OnBackKeyPressedHanldeError();
		}
		return ret;
	}
}
