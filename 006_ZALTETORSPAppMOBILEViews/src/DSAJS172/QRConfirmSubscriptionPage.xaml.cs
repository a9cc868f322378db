/*
 * Page code-behind whose constructor only builds the layout declared in its XAML.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172;

public partial class QRConfirmSubscriptionPage : ContentPageBase
{
	public QRConfirmSubscriptionPage()
	{
		InitializeComponent();
	}
}
