/*
 * Code-behind for a MAUI page deriving from ContentPageBase, with its XAML compiled at build time;
 * the constructor just loads that markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using Syncfusion.Maui.Inputs;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using Microsoft.Maui.Graphics;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS007;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BasicConditionSettingPage : ContentPageBase
{
	public BasicConditionSettingPage()
	{
		// Named markup elements stay unset until this call returns.
		InitializeComponent();
	}
}
