using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// 画面名：経路検索結果ページのビジネスモデルクラス<br />
    /// 画面ＩＤ：DSAJS105
    /// </summary>
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        #region 構造体
        /// <summary>
        /// 本画面の構造体
        /// </summary>
        private struct EntityStruct
        {
            /// <summary>
            /// 経路検索結果ページEntity(intput)
            /// </summary>
            public RouteSearchResultPageEntity entCondition;
            /// <summary>
            /// 経路情報エリアViewEntity(result)
            /// </summary>
            public RouteInformationAreaViewEntity entResult;
        }
        #endregion

        #region 列挙体
        /// <summary>
        /// 日切り替え区分
        /// </summary>
        public enum eReceptionCategory
        {
            /// <summary>
            /// 通常
            /// </summary>
            Nomal,
            /// <summary>
            /// 夜間
            /// </summary>
            Night
        }
        #endregion
    }
}
