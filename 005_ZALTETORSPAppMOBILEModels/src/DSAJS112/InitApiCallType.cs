namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// 画面初期表示時のAPIコール種類.
    /// </summary>
    public enum InitApiCallType
    {
        /// <summary>
        /// 画面初期表示時にAPIをコールしない
        /// </summary>
        NoCallApi,

        /// <summary>
        /// 画面初期表示時にAI400(乗車変更日時選択情報取得)をコールする.
        /// </summary>
        AI400,

        /// <summary>
        /// 画面初期表示時にAI401(乗車変更日時降車駅選択情報取得)をコールする.
        /// </summary>
        AI401,

        /// <summary>
        /// 画面初期表示時にAI401(乗車変更日時降車駅選択情報取得(福路可否チェック用取得))をコールする.
        /// </summary>
        AI402,

        /// <summary>
        /// 画面初期表示時にAI401(乗車変更日時降車駅選択情報取得(払戻不要「福」者チェック用取得))をコールする.
        /// </summary>
        AI403,

        /// <summary>
        /// 画面初期表示時にAI422(乗車変更座席選択情報取得)をコールする.
        /// </summary>
        AI422,

        /// <summary>
        /// 画面初期表示時にAI423(払戻駅選択情報取得)をコールする.
        /// </summary>
        AI423,

        /// <summary>
        /// 画面初期表示時にAI401とAI423(払戻駅選択情報取得)をコールする.
        /// </summary>
        AI401AndAI423,

        /// <summary>
        /// 画面初期表示時にAI411(払戻駅選択情報取得)をコールする.
        /// </summary>
        AI411,

        /// <summary>
        /// 画面初期表示時にAI412(払戻駅選択情報取得)をコールする.
        /// </summary>
        AI412,
    }
}
