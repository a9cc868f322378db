namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS262
{
    /// <summary>
    /// ViewModel用のEntity（払戻額内訳）
    /// </summary>
    public class RefundDetailedEntity
    {
        /// <summary>
        /// 案内区分見出し表示の有無
        /// </summary>
        public bool IsVisibleTitle { get; set; }

        /// <summary>
        /// 払戻情報見出し表示の有無
        /// </summary>
        public bool IsVisibleRefundTitle { get; set; }

        /// <summary>
        /// 人員区分
        /// </summary>
        public string JininKbn { get; set; }

        /// <summary>
        /// 単価
        /// </summary>
        public int Unit { get; set; }

        /// <summary>
        /// 人数
        /// </summary>
        public int PeopleCount { get; set; }
    }
}
