/*
 * Holds the display state of one reservation on the QR ticket screen: visibility flags, message
 * texts, the QR payload with its ZXing encoding settings, and the list of ticket rows. Properties
 * backed by private fields raise change notifications through OnPropertyChanged, so bound views
 * refresh when those properties are reassigned. The { get; set; } auto-properties raise none, so a
 * later change to one of them is not announced to bound views. IsEnableReload drives
 * ReloadBtnIcon, so setting the icon through the flag keeps the two in step.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZXing.Common;
using ZXing.QrCode.Internal;
using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// Derives from BaseEntity, which supplies the OnPropertyChanged used by every field-backed
    /// property below.
    /// </summary>
    public class ReservationInfo : BaseEntity
    {
        public string OfukuKbn { get; set; }
        /// <summary>
        /// 改札口画面期間外文言欄表示制御フラグ
        /// </summary>
        public bool IsVisibleOutsidePeriod { get; set; }

        /// <summary>
        /// 改札口画面期間外文言欄の文言
        /// </summary> 
        public string OutsidePeriodText { get; set; }

        /// <summary>
        /// 使用済QRチケット用の文言欄表示制御フラグ
        /// </summary>
        public bool IsVisibleUsedQRTicket { get; set; }

        /// <summary>
        /// GsWeb設定操作用の文言欄表示制御フラグ
        /// </summary>
        public bool IsVisibleGsWebOpQRTicket { get; set; }

        /// <summary>
        /// 取り消しの文言欄の文言(未発券)
        /// </summary>
        public string UnpublishedQRTicketText { get; set; }

        /// <summary>
        /// 取り消しの文言欄表示制御フラグ
        /// </summary>
        public bool IsVisibleUnpublishedQRTicket { get; set; }

        /// <summary>
        /// 往路期限切れの文言欄表示制御フラグ
        /// </summary>
        public bool IsVisibleOutboundExpired { get; set; }

        /// <summary>
        /// Payload that is encoded with the character set fixed in BarcodeOptions.
        /// </summary>
        public string QrCode { get; set; }

        public EncodingOptions BarcodeOptions
        {
            get
            {
                // Each read builds a new EncodingOptions, so changing the hints on a returned
                // object affects only that copy. The hints ask for a 144 by 144 image, QR version
                // 6, no margin and error-correction level Q. Because the version is fixed, the
                // capacity is fixed too: a QrCode too long for version 6 at level Q cannot be
                // encoded with these options.
                return new EncodingOptions()
                {
                    Hints =
                    {
                    { ZXing.EncodeHintType.WIDTH, 144 },
                    { ZXing.EncodeHintType.HEIGHT, 144 },
                    { ZXing.EncodeHintType.QR_VERSION, 6 },
                    { ZXing.EncodeHintType.MARGIN, 0 },
                    { ZXing.EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.Q },
                    { ZXing.EncodeHintType.CHARACTER_SET, "ISO-8859-1" }
                    },
                };
            }

        }

        /// <summary>
        /// QRTicket情報表示制御フラグ
        /// </summary>
        public bool IsVisibleQRTicket { get; set; }
        /// <summary>
        /// 有効期限文言欄表示制御フラグ
        /// </summary>
        public bool IsVisibleExpirationDate { get; set; }

        /// <summary>
        /// 有効期限日時
        /// </summary>
        private string _expirationDateTime;

        /// <summary>
        /// Like the other field-backed string setters in this class, this one raises a notification
        /// on every assignment, even when the value is unchanged. The notification comes after the
        /// field is stored, so handlers that read the property see the new value.
        /// </summary>
        public string ExpirationDateTime
        {
            get
            {
                return _expirationDateTime;
            }
            set
            {
                _expirationDateTime = value;
                OnPropertyChanged(nameof(ExpirationDateTime));
            }
        }
        /// <summary>
        /// 経過時間
        /// </summary>
        private string _elapsedTime;

        public string ElapsedTime
        {
            get
            {
                return _elapsedTime;
            }
            set
            {
                _elapsedTime = value;
                OnPropertyChanged(nameof(ElapsedTime));
            }
        }
        /// <summary>
        /// 再読込可能フラグ
        /// </summary>
        private bool _isEnableReload;

        /// <summary>
        /// The setter does nothing more when the value is unchanged. On a real change it swaps the
        /// icon, using ts_resulttkduse_icon.png for true and circle_arrow_black_icon.png for false,
        /// and announces both properties. The field starts false, so assigning false to a new
        /// instance changes nothing. ReloadBtnIcon then stays null until true is assigned or the
        /// icon is set directly.
        /// </summary>
        public bool IsEnableReload
        {
            get
            {
                return _isEnableReload;
            }
            set
            {
                if (_isEnableReload != value)
                {
                    _isEnableReload = value;
                    if (_isEnableReload)
                    {
                        ReloadBtnIcon = "ts_resulttkduse_icon.png";
                    }
                    else
                    {
                        ReloadBtnIcon = "circle_arrow_black_icon.png";
                    }
                    OnPropertyChanged(nameof(IsEnableReload));
                    OnPropertyChanged(nameof(ReloadBtnIcon));

                }
            }
        }
        /// <summary>
        /// 再読込ボタンアイコン
        /// </summary>
        private string _reloadBtnIcon;


        public string ReloadBtnIcon
        {
            get
            {
                return _reloadBtnIcon;
            }
            set
            {
                _reloadBtnIcon = value;
                OnPropertyChanged(nameof(ReloadBtnIcon));
            }
        }
        /// <summary>
        /// ステータス
        /// </summary>
        private string _statusText;

        public string StatusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }
        /// <summary>
        /// ステータス枠表示フラグ
        /// </summary>
        private bool _isVisableStatusStamp;

        public bool IsVisableStatusStamp
        {
            get
            {
                return _isVisableStatusStamp;
            }
            set
            {
                _isVisableStatusStamp = value;
                OnPropertyChanged(nameof(IsVisableStatusStamp));
            }
        }

        /// <summary>
        /// 駅名
        /// </summary>
        private string _stationName;

        public string StationName
        {
            get
            {
                return _stationName;
            }
            set
            {
                _stationName = value;
                OnPropertyChanged(nameof(StationName));
            }
        }

        private bool _isVisableRefund;

        /// <summary>
        /// 返金フォーム表示フラグ
        /// </summary>
        public bool IsVisableRefund
        {
            get
            {
                return _isVisableRefund;
            }
            set
            {
                _isVisableRefund = value;
                OnPropertyChanged(nameof(IsVisableRefund));
            }
        }

        /// <summary>
        /// QRチケット番号
        /// </summary>
        public string QrTicketNum { get; set; }


        private bool _isVisibleCheckInOutBtn;

        /// <summary>
        /// 改札フォーム発着時刻ボタン表示フラグ
        /// </summary>
        public bool IsVisibleCheckInOutBtn
        {
            get
            {
                return _isVisibleCheckInOutBtn;
            }
            set
            {
                _isVisibleCheckInOutBtn = value;
                OnPropertyChanged(nameof(IsVisibleCheckInOutBtn));
            }
        }

        public bool _isVisibleCheckInOutRideBtn;

        /// <summary>
        /// 改札フォーム乗車ボタン表示フラグ
        /// </summary>
        public bool IsVisibleCheckInOutRideBtn
        {
            get
            {
                return _isVisibleCheckInOutRideBtn;
            }
            set
            {
                _isVisibleCheckInOutRideBtn = value;
                OnPropertyChanged(nameof(IsVisibleCheckInOutRideBtn));
            }
        }

        /// <summary>
        /// QR乗車券一覧欄表示制御フラグ
        /// </summary>
        public bool IsVisibleTicketArea { get; set; } = false;

        /// <summary>
        /// QR乗車券情報
        /// </summary>
        private ObservableCollection<TicketAreaEntity> _ticketAreaEntityList = new ObservableCollection<TicketAreaEntity>();
        /// <summary>
        /// The setter compares references, so assigning the same collection instance raises
        /// nothing. Items added to or removed from the current collection are reported by the
        /// ObservableCollection itself, not by this property.
        /// </summary>
        public ObservableCollection<TicketAreaEntity> TicketAreaEntityList
        {
            get
            {
                return _ticketAreaEntityList;
            }
            set
            {
                if (value != _ticketAreaEntityList)
                {
                    _ticketAreaEntityList = value;
                    OnPropertyChanged(nameof(TicketAreaEntityList));
                }
            }
        }

        /// <summary>
        /// 交通系IC乗車券表示制御フラグ
        /// </summary>
        public bool IsVisibleTrainTicket { get; set; } = true;


        /// <summary>
        /// 再使用防止表示制御フラグ
        /// </summary>
        public bool IsVisibleReusePrevention { get; set; } = false;



    }
}
