using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

using Mopups.Pages;
using Mopups.Services;

using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Converters;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Comm;
using ZALTETOR.SPApp.MOBILE.Common.Constant;
using ZALTETOR.SPApp.MOBILE.Common.Constant.Common;
using ZALTETOR.SPApp.MOBILE.Common.Constant.MLJCEJ;
using ZALTETOR.SPApp.MOBILE.Common.Constant.MobileAppScreenId;
using ZALTETOR.SPApp.MOBILE.Common.Constant.MobileAppViewModelProperty;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Common;
using ZALTETOR.SPApp.MOBILE.Common.Constant.Message;
using ZALTETOR.SPApp.MOBILE.Common.Constant.Speech;
using ZALTETOR.SPApp.MOBILE.Common.Constant.Season;
using ZALTETOR.SPApp.MOBILE.Common.Constant.TrainRoute;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Communication;
using ZALTETOR.SPApp.MOBILE.Model.ScreenProperty.TrainRoute;
using ZALTETOR.SPApp.MOBILE.Model.MessageModel;
using ZALTETOR.SPApp.MOBILE.Model.ScreenProperty.Season;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Season;
using Parts = ZALTETOR.SPApp.MOBILE.Views.Common.Parts;
using ZALTETOR.SPApp.MOBILE.Model.ScreenProperty.MLJCEJ;
using ZALTETOR.SPApp.MOBILE.Common.Constant.MLJCEJ.ESAJ;
using ZALTETOR.SPApp.MOBILE.Model.ScreenProperty.MLJCEJ.LESASA;
using ZALTETOR.SPApp.MOBILE.Common.DataUtils;
using ZALTETOR.SPApp.MOBILE.Common.Constant.MLJCEJ.Common;
using ZALTETOR.SPApp.MOBILE.Common.Constant.MLJCEJ.LESASA;
using ZALTETOR.SPApp.MOBILE.Model.ScreenProperty.ReceiptGuidance;
using ZALTETOR.SPApp.MOBILE.Common.Constant.DSA;
using ZALTETOR.SPApp.MOBILE.Common.Constant.ReceiptGuidance;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS106;

/// <summary>
/// 在来線チケットレス複数日事前申込のご案内コンテンツビュー
/// </summary>
public partial class TicketlessMultipleDatesAdvanceReceptionPage : ContentView
{
	/// <summary>
	/// This constructor sets no BindingContext, so PageIsVisible and ExecuteCommand bind to
	/// whatever context is inherited or assigned to the view. Without one, IsVisible keeps its
	/// default of true and the back, continue and start-over taps do nothing.
	/// </summary>
	public TicketlessMultipleDatesAdvanceReceptionPage()
	{
		// This builds the tree declared in the XAML and resolves its StaticResource styles and
		// colours, so those resources must be reachable from this view or loading fails. Any code
		// that touches the view's children must come after this call.
		InitializeComponent();
	}
}
