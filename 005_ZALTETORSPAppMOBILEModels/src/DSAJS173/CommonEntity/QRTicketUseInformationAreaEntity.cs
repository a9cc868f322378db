/*
 * Holds the QR ticket usage guide area used by the completion screens. It carries visibility flags
 * and texts for the QR display step and the auto check-in step, plus enable flags for the auto
 * check-in and push notification buttons. Only the two enable flags raise change notifications, so
 * they are the only fields whose changes reach a bound screen after the entity is displayed.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity
{
    /// <summary>
    /// QR券面利用案内エリアエンティティークラス
    /// </summary>
    public class QRTicketUseInformationAreaEntity : ZALTETOR.SPApp.MOBILE.Common.Base.BaseEntity
    {
        /// <summary>
        /// QR券面表示案内エリア表示有無
        /// </summary>
        public bool IsVisibleQRDistributionArea { get; set; }

        /// <summary>
        /// QR券面表示案内エリア説明文
        /// </summary>
        public string TextQRDistributionAreaStep { get; set; }

        /// <summary>
        /// 乗車自動到着案内エリア表示有無
        /// </summary>
        public bool IsVisibleQRAutoCheckInArea { get; set; }

        /// <summary>
        /// 乗車自動到着案内エリアステップ番号
        /// </summary>
        public string TextQRAutoCheckInAreaStep { get; set; }

        /// <summary>
        /// 乗車自動到着案内テキスト
        /// </summary>
        public string TextQRAutoCheckInAreaGuide { get; set; }

        /// <summary>
        /// 乗車位置到着お知らせボタン活性可否
        /// </summary>
        private bool _isEnabledBtnAutoCheckIn = true;
        /// <summary>
        /// Starts true. The limited express screen sets it false once the location permission and
        /// service checks pass.
        /// </summary>
        public bool IsEnabledBtnAutoCheckIn
        {
            get { return _isEnabledBtnAutoCheckIn; }
            set
            {
                _isEnabledBtnAutoCheckIn = value;
                OnPropertyChanged(nameof(IsEnabledBtnAutoCheckIn));
            }
        }

        /// <summary>
        /// 即時通知を許可するボタン活性可否
        /// </summary>
        private bool _isEnabledBtnPushNotification = false;
        /// <summary>
        /// Starts false. While it is true, local push setup on the limited express screen is held
        /// back.
        /// </summary>
        public bool IsEnabledBtnPushNotification
        {
            get { return _isEnabledBtnPushNotification; }
            set
            {
                _isEnabledBtnPushNotification = value;
                OnPropertyChanged(nameof(IsEnabledBtnPushNotification));
            }
        }
    }
}
