using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS264
{
    /// <summary>
    /// 列車変更画面に関するデータを管理するクラス
    /// </summary>
    public class QrTrainChangePageEntity : BaseEntity
    {
        /// <summary>
        /// 検車アイコン
        /// </summary>
        public string KenshuIcon { get; set; }

        /// <summary>
        /// 検車の文字列
        /// </summary>
        public string KenshuName { get; set; }

        /// <summary>
        /// ボーダー色
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        public string TrainMei { get; set; }

        /// <summary>
        /// 線区名
        /// </summary>
        public string SenkuName { get; set; }

        /// <summary>
        /// 出発駅名
        /// </summary>
        public string HatsuekiName { get; set; }

        /// <summary>
        ///  到着駅名
        /// </summary>
        public string ChakuekiName { get; set; }

        /// <summary>
        /// 発時刻
        /// </summary>
        public DateTime HatsujikokuDateTime { get; set; }

        /// <summary>
        /// 着時刻
        /// </summary>
        public DateTime ChakujikokuDateTime { get; set; }

        /// <summary>
        ///  列車変更ラベル文字色
        /// </summary>
        public Color TimeChangeTextColor { get; set; } = (Color)Application.Current.Resources["colorCustom#222222"];

        /// <summary>
        /// 列車変更ラベル表示フラグ
        /// </summary>
        public bool IsVisibleTimeChange { get; set; } = true;

        /// <summary>
        ///  変更不可メッセージ表示フラグ
        /// </summary>
        public bool IsVisibleNotChangeMessage { get; set; }

        /// <summary>
        ///  変更不可メッセージ
        /// </summary>
        public string NotChangeMessageText { get; set; }

        /// <summary>
        /// 路線番号
        /// </summary>
        public int RosenNo { get; set; }

        /// <summary>
        /// 列車アイコン
        /// </summary>
        public string TrainIcon { get; set; }

        /// <summary>
        /// 選択ボタン表示フラグ
        /// </summary>
        public bool IsVisibleSelectButton { get; set; } = true;

        /// <summary>
        /// 設備情報一覧表示データ格納用
        /// </summary>
        public ObservableCollection<SetsubiInfomationEntity> SetsubiInfoEntScreenData { get; set; } = new();

        /// <summary>
        /// 装備情報格納用
        /// </summary>
        public NADtilFacility Facility { get; set; } = new();

        /// <summary>
        /// 列車情報格納用
        /// </summary>
        public NADtilTrain Train { get; set; } = new();

        /// <summary>
        /// JK駅コード
        /// </summary>
        public string JekiCd { get; set; }

        /// <summary>
        /// KK駅コード
        /// </summary>
        public string KekiCd { get; set; }
    }
}
