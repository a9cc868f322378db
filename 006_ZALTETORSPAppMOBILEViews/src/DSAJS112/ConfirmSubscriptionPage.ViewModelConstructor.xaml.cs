/*
 * Builds the page from an injected view model, passing it to the base page constructor before
 * InitializeComponent loads the XAML-declared controls.
 */
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS112;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

/// <summary>
/// AJS112_契約確認
/// </summary>
public partial class ConfirmSubscriptionPage : Common.Base.ContentPageBase<ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS112.ConfirmSubscriptionPageViewModel>
{
	public ConfirmSubscriptionPage(ConfirmSubscriptionPageViewModel viewmodel) : base(viewmodel)
	{
		InitializeComponent();
	}
}
