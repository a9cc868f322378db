using System.Collections.Generic;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

/// <summary>
/// 画面クラス：お気に入りの列車（トップページ）
/// </summary>
public class HomePageFavoriteEntity
{
    /// <summary>
    /// お気に入りの列車一覧（表示件数分）
    /// </summary>
    public List<FavoriteGroupEntity> GroupEntity { get; set; } = new List<FavoriteGroupEntity>();

    /// <summary>
    /// 「お気に入りを追加する」表示（表示件数未満の時）
    /// </summary>
    public bool AddFavorite_IsVisible { get; set; }

    /// <summary>
    /// 「他のお気に入り列車を確認する」表示（表示件数以上の時）
    /// </summary>
    public bool CheckOtherFavorites_IsVisible { get; set; }

    /// <summary>
    /// お気に入り列車情報取得エラー表示
    /// </summary>
    public bool FavoriteShowError_IsVisible { get; set; }

    /// <summary>
    /// お気に入り1件分欄
    /// </summary>
    public class FavoriteGroupEntity
    {
        /// <summary>欄の表示</summary>
        public bool FavoriteGroup_IsVisible { get; set; }

        /// <summary>お気に入り名</summary>
        public string FavoriteGroup_Name { get; set; }

        /// <summary>列車名</summary>
        public string FavoriteGroup_TrainName { get; set; }

        /// <summary>号数</summary>
        public string FavoriteGroup_TrainNo { get; set; }

        /// <summary>乗車駅名</summary>
        public string FavoriteGroup_BoardingStationName { get; set; }

        /// <summary>降車駅名</summary>
        public string FavoriteGroup_ArrivalStationName { get; set; }

        /// <summary>発時刻（HHmm）</summary>
        public string FavoriteGroup_DepartureTime { get; set; }

        /// <summary>着時刻（HHmm）</summary>
        public string FavoriteGroup_ArrivalTime { get; set; }

        /// <summary>発着時刻（HH:mm→HH:mm）</summary>
        public string FavoriteGroup_DateTime { get; set; }

        /// <summary>座席種別アイコン</summary>
        public string FavoriteGroup_SeatType_Img { get; set; }

        /// <summary>座席種別</summary>
        public string FavoriteGroup_SeatType { get; set; }

        /// <summary>座席種別の補足</summary>
        public string FavoriteGroup_SeatType_Comment { get; set; }

        /// <summary>人数</summary>
        public string FavoriteGroup_NumberOfPeople { get; set; }

        /// <summary>何番目のお気に入りの列車か（ボタンの引数）</summary>
        public int ListIndex { get; set; }
    }
}
