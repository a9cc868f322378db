namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 割引券情報の個々の値段を表すモデル
    /// </summary>
    public class IndividualDetailEntity
    {
        /// <summary>
        /// 人員区分
        /// </summary>
        public string JininKbn { get; set; }

        /// <summary>
        /// 個数
        /// </summary>
        public int Count { get; set; } = 0;

        /// <summary>
        /// 個々の単価
        /// </summary>
        public int UnitPrice { get; set; } = 0;

        /// <summary>
        /// 単位(円、ポイント)
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 小計(" * "の部分)
        /// </summary>
        public int Quarntity { get; set; } = 0;

        /// <summary>
        /// 小計の値
        /// </summary>
        public int Total { get; set; } = 0;

        /// <summary>
        /// 獲得ポイント
        /// "123pトクトクポイント予定 "部分
        /// </summary>
        public int? AcquisitionPoint { get; set; } = null;

        /// <summary>
        /// ポイント計算が正しく終わらなかったかどうかのフラグ
        /// </summary>
        public bool PointErrorFlg { get; set; } = false;
    }
}
