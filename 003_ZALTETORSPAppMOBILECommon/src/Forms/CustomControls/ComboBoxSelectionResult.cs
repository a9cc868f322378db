namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls
{
    /// <summary>
    /// コンボボックスの選択結果（選択時のコマンドのパラメータ）
    /// </summary>
    public class ComboBoxSelectionResult
    {
        /// <summary>
        /// コンボボックスを識別するパラメータ
        /// </summary>
        public object SelectedParam { get; set; }

        /// <summary>
        /// 選択された項目
        /// </summary>
        public object SelectedItem { get; set; }
    }
}
