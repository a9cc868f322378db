/*
 * Page code-behind with no logic beyond building its XAML layout.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

public partial class QRSelectStationPage : ContentPageBase
{
	public QRSelectStationPage()
	{
		// Creates the controls declared in the matching XAML markup.
		InitializeComponent();
	}
}
