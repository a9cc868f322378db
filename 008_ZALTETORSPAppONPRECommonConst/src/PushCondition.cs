using System;

namespace ZALTETOR.SPApp.ONPRE.Common.Const
{
    /// <summary>
    /// プッシュ状態
    /// </summary>
    public enum PushCondition : Byte
    {
        /// <summary>
        /// 送信待ち
        /// </summary>
        Wait = 0,

        /// <summary>
        /// 送信中
        /// </summary>
        Sending = 1,

        /// <summary>
        /// 送信完了
        /// </summary>
        Completed = 2,

        /// <summary>
        /// 送信中止
        /// </summary>
        Canceled = 3,

        /// <summary>
        /// 送信エラー
        /// </summary>
        Error = 4,

        /// <summary>
        /// 送信中止中
        /// </summary>
        Canceling = 5,

        /// <summary>
        /// 中止エラー
        /// </summary>
        CancelError = 6,

        /// <summary>
        /// API取得中
        /// </summary>
        CsvGetting = 7,

        /// <summary>
        /// API取得エラー
        /// </summary>
        CsvGetError = 8,

        /// <summary>
        /// CSV内容不正
        /// </summary>
        CsvInvalid = 9,

        /// <summary>
        /// APIの送信者登録でエラー
        /// </summary>
        RegError = 10,

        /// <summary>
        /// 配信対象無し
        /// </summary>
        NoTargetFound = 11,

        /// <summary>
        /// プッシュ用CSVファイル登録中
        /// </summary>
        Registing = 12,

        /// <summary>
        /// 255 is the largest Byte value, kept apart from the real states 0–12 so new states can be
        /// added below it without a clash.
        /// </summary>
        None = 255,
    }
}
