namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS203
{
    /// <summary>
    /// 変更内容選択ページのEntity
    /// </summary>
    public class SelectChangeContentPageEntity
    {
        /// <summary>
        /// 案内メッセージ
        /// </summary>
        public string strChangesSelectGuide { get; set; }
        /// <summary>
        /// 機能メニュー①：(座席位置指定のみ)
        /// </summary>
        public bool IsVisbleChangeSeatPosition { get; set; }
        /// <summary>
        /// 日時列車番号
        /// </summary>
        public string DateTimeAndTrainNumber { get; set; }
        /// <summary>
        /// ブラウザ連携案内文言
        /// </summary>
        public string BrowserCooperationText { get; set; }
        /// <summary>
        /// 機能メニュー②：（変更できる場合）
        /// </summary>
        public bool IsVisbleChangeDateAndTime { get; set; }
        /// <summary>
        /// 機能メニュー③：（変更できる場合）
        /// </summary>
        public bool IsVisbleChangeTrain { get; set; }
        /// <summary>
        ///  表示制御フラグ
        /// </summary>
        public bool IsVisbleLabel { get; set; }
        /// <summary>
        /// 機能メニュー④：(WEBサイトへ)
        /// </summary>
        public bool IsVisbleToWEBSite { get; set; }
    }

}
