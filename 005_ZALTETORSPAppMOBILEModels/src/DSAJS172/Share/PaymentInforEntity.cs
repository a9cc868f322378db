using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 決済詳細情報
    /// </summary>
    public class PaymentInforEntity
    {
        /// <summary>
        /// 合計文言ラベルを表示するかどうかのフラグ
        /// </summary>
        public bool TotalLabelIsVisible { get; set; } = false;

        /// <summary>
        /// 大人人数
        /// </summary>
        public int AdultCount { get; set; } = 0;

        /// <summary>
        /// 小人人数
        /// </summary>
        public int ChildCount { get; set; } = 1;

        /// <summary>
        /// 合計金額
        /// </summary>
        public int TotalAmount { get; set; } = 0;

        /// <summary>
        /// 獲得ポイント(合計)
        /// </summary>
        public int MaxPointsCanGet { get; set; } = 0;

        /// <summary>
        /// 基礎点
        /// </summary>
        public int BasicPoints { get; set; } = 0;

        /// <summary>
        /// 得点
        /// </summary>
        public int BonusPoints { get; set; } = 0;

        /// <summary>
        /// 得点ラベルの表示フラグ
        /// </summary>
        public bool BonusPointsIsVisible { get; set; } = false;

        /// <summary>
        /// ポイント計算が正しく終わらなかったかどうかのフラグ
        /// </summary>
        public bool PointErrFlg { get; set; } = false;
    }
}
