/*
 * Sets up the equipment commodity search page by creating its XAML controls, resolving a page-data
 * object, handing it references to those controls, and making it the page's binding context.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Cmn;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Dsajs107;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Common;
using ZALTETOR.SPApp.MOBILE.Common.Infra.DAO;
using ZALTETOR.SPApp.MOBILE.Common.Util;
using ZALTETOR.SPApp.MOBILE.Component;
using ZALTETOR.SPApp.MOBILE.Models;
using CommunityToolkit.Maui.Core;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EquipmentCommodityPage : ContentPageBase
{

  /// <summary>
  /// 機器品目検索画面のページを初期化します。
  /// </summary>
  public EquipmentCommodityPage()
  {
    // Must run first because it creates the named controls read below, which are null before this
    // call.
    InitializeComponent();

    //循環参照を避けるためにサービスに登録しない
    var pageData = DIUtil.ResolveForce<EquipmentCommodityPageData>();
    pageData.Master = this.masterContentPage;
    pageData.Detail = this.detailContentPage;
    pageData.ODate = this.oDate;
    pageData.ODateBelow = this.oDateBelow;
    pageData.FlightNo = this.flightNo;
    pageData.ATime = this.aTime;
    pageData.ATimeBelow = this.aTimeBelow;
    pageData.DepartureToArrivalText = this.departureToArrivalText;
    pageData.DepartureArrivalKbn = this.departureArrivalKbn;
    pageData.EqRequestKbn = this.eqRequestKbn;
    pageData.MenuButton = this.btnMenu;
    pageData.Branch = this.branch;
    pageData.Homebase = this.homebase;

    // Set last, so the page data already holds every control when bindings begin reading it.
    this.BindingContext = pageData;

  }
}
