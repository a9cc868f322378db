/*
 * Holds the display data for the used date/time ride-change screen: the reservation number text,
 * the ticket frame, and the QR ticket-use information area with a flag for showing it. Replacing
 * either object property calls OnPropertyChanged with its name. The string and the flag are plain
 * auto-properties that announce nothing when set.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.UsedRideChangeDatetimeView
{
    public class UsedRideChangeDatetimePageEntity : BaseEntity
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
