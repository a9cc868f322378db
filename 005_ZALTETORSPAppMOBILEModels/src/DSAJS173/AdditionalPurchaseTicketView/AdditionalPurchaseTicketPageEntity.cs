/*
 * Holds the data for the additional purchase ticket completion screen: a formatted reservation
 * number, the reserved-seat ticket area, and the QR ticket usage guide area with its visibility
 * flag. Both area objects start as new instances, so they are not null until replaced. Only
 * replacing an area as a whole raises a change notification. The reservation number text and the
 * visibility flag are plain properties that notify nothing.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.AdditionalPurchaseTicketView
{
    /// <summary>
    /// 追加購入券発行完了エンティティークラス
    /// </summary>
    public class AdditionalPurchaseTicketPageEntity : BaseEntity
    {
        /// <summary>
        /// 予約番号表示用テキスト
        /// </summary>
        public string TextReservationNumber { get; set; }

        /// <summary>
        /// 指定席券発行エリア
        /// </summary>
        private TicketFrameEntity _ticketArea = new TicketFrameEntity();
        /// <summary>
        /// 指定席券発行エリア
        /// </summary>
        public TicketFrameEntity TicketArea
        {
            get { return _ticketArea; }
            set
            {
                // Replacing the area notifies bindings. Editing fields on the existing
                // TicketFrameEntity does not, because that class raises no change events.
                _ticketArea = value;
                OnPropertyChanged(nameof(TicketArea));
            }
        }

        /// <summary>
        /// QR券面利用案内エリア部分表示フラグ
        /// </summary>
        public bool IsVisibleQRTicketUseInformationArea { get; set; }

        /// <summary>
        /// QR券面利用案内エリア
        /// </summary>
        private QRTicketUseInformationAreaEntity _qRTicketUseInformationArea = new QRTicketUseInformationAreaEntity();
        /// <summary>
        /// QR券面利用案内エリア
        /// </summary>
        public QRTicketUseInformationAreaEntity QRTicketUseInformationArea
        {
            get { return _qRTicketUseInformationArea; }
            set
            {
                _qRTicketUseInformationArea = value;
                OnPropertyChanged(nameof(QRTicketUseInformationArea));
            }
        }
    }
}
