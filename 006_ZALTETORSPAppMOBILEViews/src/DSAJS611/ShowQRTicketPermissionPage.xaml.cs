/*
 * Code-behind for a XAML page derived from ContentPageBase; its constructor only loads the
 * compiled markup.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShowQRTicketPermissionPage : ContentPageBase
{
	public ShowQRTicketPermissionPage()
	{
		// Builds the controls declared in this page's XAML markup.
		InitializeComponent();
	}
}
