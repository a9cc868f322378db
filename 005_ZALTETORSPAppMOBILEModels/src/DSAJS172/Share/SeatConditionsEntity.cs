
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 座席条件を表すエンティティ
    /// </summary>
    public class SeatConditionsEntity
    {
        /// <summary>
        /// 号車のエンドアイコン
        /// GRのグリーン車などであれば、指定席、号車指定として
        /// 以降の情報を表示する
        /// </summary>
        public string FacilityIcon { get; set; }

        /// <summary>
        /// グリーン車や座席指定不可などのタイトル
        /// </summary>
        public string FacilityTitle { get; set; }

        /// <summary>
        /// グリーン車や座席指定不可などのコメント
        /// </summary>
        public string FacilityComment { get; set; }

        /// <summary>
        /// 座席条件を含むセクションのUIを表示するかどうかのフラグ
        /// 指定席、号車指定などのタイトルがなければ、座席条件を含むセクションは表示しない
        /// </summary>
        public bool IsVisibleSeatAssignCondition { get; set; } = false;

        /// <summary>
        /// 中央/端 の文言
        /// </summary>
        public string EndOrCenterText { get; set; }

        /// <summary>
        /// 座席条件のText
        /// </summary>
        public string SeatAssignConditionText { get; set; }

        /// <summary>
        /// クラスの最後のレコードでない場合は、表示する
        /// </summary>
        public bool IsVisibleBorder { get; set; } = true;
    }
}
