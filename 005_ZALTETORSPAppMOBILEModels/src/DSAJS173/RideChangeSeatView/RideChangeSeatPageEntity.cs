/*
 * Holds the display data for the seat-change screen: the reservation number text, the ticket
 * frame, and the QR ticket-use information area with its visibility flag. Replacing TicketArea or
 * QRTicketUseInformationArea calls OnPropertyChanged with that property's name.
 * TextReservationNumber and IsVisibleQRTicketUseInformationArea are plain auto-properties, so the
 * view model fills them before publishing the entity.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RideChangeSeatView
{
    public class RideChangeSeatPageEntity : BaseEntity
    {
        public string TextReservationNumber { get; set; }

        private TicketFrameEntity _ticketArea = new TicketFrameEntity();
        public TicketFrameEntity TicketArea 
        { 
            get
            {
                return _ticketArea;
            }
            set
            {
                _ticketArea = value;
                OnPropertyChanged("TicketArea");
            }
        }

        public bool IsVisibleQRTicketUseInformationArea { get; set; }


        private QRTicketUseInformationAreaEntity _qRTicketUseInformationArea = new QRTicketUseInformationAreaEntity();
        public QRTicketUseInformationAreaEntity QRTicketUseInformationArea 
        { 
            get
            {
                return _qRTicketUseInformationArea;
            }
            set
            {
                _qRTicketUseInformationArea = value;
                OnPropertyChanged("QRTicketUseInformationArea");
            }
        }

    }
}
