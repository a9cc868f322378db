/*
 * Holds the display data for the ride-change date/time screen: a formatted reservation number, a
 * ticket frame, and a QR ticket-use information area with a flag that says whether to show it.
 * Only TicketArea and QRTicketUseInformationArea call OnPropertyChanged when they are replaced.
 * The string and the flag do not, so set them before the entity is handed to a view model.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173.CommonEntity;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS173.RideChangeDatetimeView
{
    public class RideChangeDatetimePageEntity : BaseEntity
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
