/*
 * Holds the display data for the used seat-change screen: the reservation number text, the ticket
 * frame, and the QR ticket-use information area with its visibility flag. Only TicketArea and
 * QRTicketUseInformationArea call OnPropertyChanged when replaced. TextReservationNumber and the
 * flag must therefore be set before the entity is published to a view model.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.UsedRideChangeSeatView
{
    public class UsedRideChangeSeatPageEntity : BaseEntity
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
