using System.Collections.Generic;  
using System.Text.Json;   
using System.Runtime.CompilerServices;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    /// <summary>
    /// 個別機器物販特設QR読取画面
    /// </summary>
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        // データ型を定義
        private struct InnerDataType
        {
            // 承認済み決済機器一覧
            public List<ItemsSection> sections;

            // 承認済み QRコード決済一覧 電子くじ可否付加
            public List<ItemsExTicket> tickets;        
        }
    }
}
