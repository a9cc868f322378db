namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar
{
    /// <summary>
    /// カレンダーの選択モード
    /// </summary>
    public enum SelectionMode
    {
        /// <summary>
        /// 単一選択
        /// </summary>
        Single,

        /// <summary>
        /// 複数選択
        /// </summary>
        Multi,
    }
}
