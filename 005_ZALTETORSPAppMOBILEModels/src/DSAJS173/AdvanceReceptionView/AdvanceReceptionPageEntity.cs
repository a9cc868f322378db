/*
 * Holds the data for the advance reservation reception screen: the formatted reservation number
 * and the reserved-seat ticket area. The area starts as an empty TicketFrameEntity and raises a
 * change notification only when the whole object is replaced. The reservation number text notifies
 * nothing, so it has to be set before the entity is bound.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.AdvanceReceptionView
{
    /// <summary>
    /// 予約受付エンティティークラス
    /// </summary>
    public class AdvanceReceptionPageEntity : BaseEntity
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
                _ticketArea = value;
                OnPropertyChanged(nameof(TicketArea));
            }
        }

    }
}
