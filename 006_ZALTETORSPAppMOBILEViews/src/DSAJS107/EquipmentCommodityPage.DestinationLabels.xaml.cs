using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Storage;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Services;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS107;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

public partial class EquipmentCommodityPage : ContentPageBase
{
    /// <summary>表示モード。</summary>
    private string mode = null;

    /// <summary>宛先区分を取得または設定します。</summary>
    public string DestinationType { get; set; } = DestinationTypeDetails.Details.Value;

    /// <summary>宛先区分名称を取得または設定します。</summary>
    public string DestinationTypeName { get; set; } = EdoCommodityResources.EdoCommodityDestinationTypeDetails;

    /// <summary>宛先名を取得または設定します。</summary>
    public string DestinationSeaName { get; set; } = "";

    /// <summary>詳細ラベルを取得または設定します。</summary>
    public string DetailLabel {  get; set; }

    /// <summary>到着月（年）ラベルを取得または設定します。</summary>
    public string ArrivalLabel { get; set; }

    /// <summary>積替港ラベルを取得または設定します。</summary>
    public string TransitPortLabel { get; set; }

    /// <summary>背景色を取得または設定します。</summary>
    public Color BackgroundColor { get; set; } = (Color)Application.Current.Resources["HeaderBackgroundColor"];
}
