namespace ZALTETOR.SPApp.MOBILE.Common.Service.Navigation
{
    /// <summary>
    /// VmLocatorKey
    /// </summary>
    public class VmLocatorKey
    {
        /// <summary>
        /// ビューID
        /// </summary>
        public string ViewID { get; set; }

        /// <summary>
        /// タブ用ビューID
        /// </summary>
        public int subId { get; set; }

        /// <summary>
        /// 親ビューID
        /// </summary>
        public string parentViewID { get; set; } = string.Empty;

        /// <summary>
        /// ページ名
        /// </summary>
        public Type PageName { get; set; }

        /// <summary>
        /// ViewModel名
        /// </summary>
        public Type ViewModelName { get; set; }
    }
}
