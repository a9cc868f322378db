namespace ZALTETOR.SPApp.MOBILE.Common.PopUp
{
    /// <summary>
    /// 共通エラーダイアログの結果を受け取るインタフェース
    /// </summary>
    public interface ICommonErrorDialog
    {
        /// <summary>
        /// 押下されたボタンの結果コードを通知する
        /// </summary>
        /// <param name="pos">結果コード</param>
        void DialogResult(int pos);
    }

    /// <summary>
    /// 運転見合わせ・遅延注意ダイアログの結果を受け取るインタフェース
    /// </summary>
    public interface ISuspendOrDelayCautionInfoDialog
    {
        /// <summary>
        /// 押下されたボタンの結果コードを通知する
        /// </summary>
        /// <param name="pos">結果コード</param>
        Task SuspendOrDelayCautionDialogResult(int pos);
    }

    /// <summary>
    /// 選択ダイアログの結果を受け取るインタフェース
    /// </summary>
    public interface ISelectViewDialog
    {
        /// <summary>
        /// 選択された行番号を通知する
        /// </summary>
        /// <param name="index">行番号</param>
        void DialogSelectResult(int index);
    }

    /// <summary>
    /// 障がい者割引案内ダイアログの結果を受け取るインタフェース
    /// </summary>
    public interface IShogaishaInfoDialog
    {
        /// <summary>
        /// 押下されたボタンの結果コードとチェック状態を通知する
        /// </summary>
        /// <param name="pos">結果コード</param>
        /// <param name="isChecked">「今後表示しない」のチェック状態</param>
        void ShogaishaDialogResult(int pos, bool isChecked);
    }

    /// <summary>
    /// 日付選択ダイアログの結果を受け取るインタフェース
    /// </summary>
    public interface IDateSettingDialog
    {
        /// <summary>
        /// 選択された日付を通知する
        /// </summary>
        /// <param name="aListDays">選択日付</param>
        /// <param name="aIdentifier">識別子</param>
        void SelectDays(List<DateTime> aListDays, string aIdentifier);
    }
}
