using System;

namespace ZALTETOR.SPApp.ONPRE.Common.Const
{
    /// <summary>
    /// 通知種別
    /// </summary>
    public enum PushInfoType : Byte
    {
        /// <summary>
        /// 通知
        /// </summary>
        Notification = 0,

        /// <summary>
        /// 受付結果連絡
        /// </summary>
        ReceptionResults = 1,

        /// <summary>
        /// 既定 (通知)
        /// </summary>
        Default = Notification,

    }
}
