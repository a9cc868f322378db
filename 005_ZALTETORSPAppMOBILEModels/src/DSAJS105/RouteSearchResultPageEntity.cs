/*
 * Screen state for the route search result page, built on the search conditions in DtaPHCond. It
 * adds button texts, label texts and the flags that show, hide, enable or disable controls. Nearly
 * every member is a plain settable property; BoardingTime is the one computed value, derived from
 * the inherited JousyaTimeOfUse.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS103;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    public class RouteSearchResultPageEntity : DtaPHCond
    {
        /// <summary>
        /// 「別の駅を指定しなおす」ボタンのテキスト
        /// </summary>
        public string BtnStopSpecifyingText { get; set; }

        /// <summary>
        /// 「出発」「到着」ラジオグループの文章
        /// </summary>
        public string TimeConditionText { get; set; }

        /// <summary>
        /// 往復の条件
        /// </summary>
        public string RoundTripClassificationText { get; set; }

        /// <summary>
        /// 戻るボタン表示の切替
        /// </summary>
        public bool IsVisiableBackButton { get; set; }

        /// <summary>
        /// 「別の駅を指定しなおす」ボタン表示の切替
        /// </summary>
        public bool IsVisiableBtnStopSpecifying { get; set; }

        /// <summary>
        /// 往復ラベル表示の切替
        /// </summary>
        public bool IsShowRoundTripLable { get; set; }


        /// <summary>
        ///往復ラベルテキスト
        /// </summary>
        public string TextForRoundTripLable { get; set; }

        /// <summary>
        /// 乗車利用日数表示の切替
        /// </summary>
        public bool IsShowLableNumberOfBoardingDays { get; set; }


        /// <summary>
        /// 乗車利用日数
        /// </summary>
        public int BoardingDays { get; set; }

        /// <summary>
        /// 乗車日文言
        /// </summary>
        public string BoardingDate { get; set; }

        /// <summary>
        /// 乗車時刻文言
        /// </summary>
        public string BoardingTime
        {
            get
            {
                // When no boarding time is stored, a null or empty value gives an empty label
                // instead of a parsing attempt.
                if (string.IsNullOrEmpty(JousyaTimeOfUse))
                {
                    return string.Empty;
                }
                else
                {
                    // The backslash makes the colon a literal character rather than the culture's
                    // time separator, so 8:05 is always shown as "08:05".
                    return Functions.StringToDateTime(JousyaTimeOfUse).ToString(@"HH\:mm");
                }
            }
            // Writes are discarded, so a binding can assign to this property while the value
            // always comes from JousyaTimeOfUse.
            set
            {
            }
        }

        /// <summary>
        /// 乗車日として表示するかどうか
        /// </summary>
        public bool IsShowLableBoardingDate { get; set; }


        /// <summary>
        /// 往路・復路を表示するかどうか
        /// </summary>
        public bool IsShowLableRoundTrip { get; set; }

        /// <summary>
        /// 運賃条件の変更ボタン、日時指定ボタン表示の切替
        /// </summary>
        public bool IsActiveBtnChangeCondition { get; set; }

        /// <summary>
        /// 次の列車を調べるのボタン表示の切替
        /// </summary>
        public bool IsEnabledNextTrainButton { get; set; } = true;

        /// <summary>
        /// 前の列車を調べるのボタン表示の切替
        /// </summary>
        public bool IsEnabledPreviousTrainButton { get; set; } = true;
    }
}
