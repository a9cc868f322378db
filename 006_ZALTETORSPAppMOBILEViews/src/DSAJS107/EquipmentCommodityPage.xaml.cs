/*
 * Builds the page's compiled XAML view, then subscribes the page to DSAJS107Message messages
 * carrying a DSAUC207O1Request, handing each received message to RecvMessageResult.
 */
#region (명칭 : EquipmentCommodityPage.xaml.cs / 설명 : 기기상품 상세) 2025.03.23 최초생성
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Services;
using Syncfusion.Maui.Core.Popup;
using Syncfusion.Maui.Picker;
using Syncfusion.Maui.Popup;
using ZXing.Net.Maui;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.CommonFiles;
using ZALTETOR.SPApp.MOBILE.Common.Common;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.DataRequest.Common;
using ZALTETOR.SPApp.MOBILE.Models.DataRequest.Common.CommonFiles;
using ZALTETOR.SPApp.MOBILE.Models.DataRequest.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DataRequest.DSAJS201;
using ZALTETOR.SPApp.MOBILE.Models.DataResponse.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DataResponse.DSAJS201;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS201;
using ZALTETOR.SPApp.ONPRE.Common.API.Resource;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107
{
    /// <summary>
    /// (명칭 : EquipmentCommodityPage / 설명 : 기기상품 상세) 2025.03.23 최초생성
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EquipmentCommodityPage : ContentPageBase
    {
        #region 생성자 초기화
        public EquipmentCommodityPage()
        {
            // Creates the controls declared in the XAML first, so the page is fully built before
            // any message can reach it.
            InitializeComponent();
            // The default WeakReferenceMessenger holds the page only weakly, so this subscription
            // alone does not keep the page alive. Registering the same page twice for this message
            // type throws InvalidOperationException. The lambda ignores its recipient argument and
            // calls RecvMessageResult through the captured this.
            WeakReferenceMessenger.Default.Register<DSAJS107Message<DSAUC207O1Request>>(this, (recipient, message) => RecvMessageResult(message));
        }
        #endregion
    }
}
#endregion
