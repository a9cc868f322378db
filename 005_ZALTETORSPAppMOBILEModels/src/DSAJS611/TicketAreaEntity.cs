/*
 * Holds one row of the ticket list kept in a reservation's TicketAreaEntityList: route, passenger
 * counts, train and seat details, and visibility flags. Every member is a plain auto-property that
 * raises no change notification, so a value changed after binding is not announced to bound views.
 * GsWebOpMessageText is the only string that starts empty. The other strings start null, and
 * HatsuTime starts at DateTime.MinValue.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    public class TicketAreaEntity : BaseEntity
    {
        public bool IsVisibleMessage { get; set; }
        public  bool IsVisibleGsWebOpMessage { get; set; }
        public bool IsVisibleTrain { get; set; }
        public string DepartureDate { get; set; }
        public string TermOfValidity { get; set; }
        public string BoardingStation { get; set; }
        public string ArrivalStation { get; set; }
        public string AdultNum { get; set; }
        public string ChildNum { get; set; }
        public string TransferNum { get; set; }
        public string QrTicketNum { get; set; }

        public string GsWebOpMessageText { get; set; } = string.Empty;


        public bool IsVisibleQrTicketNum { get; set; }
        public bool IsVisibleExpress { get; set; }
        public string TicketType { get; set; }
        public string TicketHatuEkiNm { get; set; }
        public string TicketChakuEkiNm { get; set; }
        public string HatsuDate { get; set; }
        public DateTime HatsuTime { get; set; }
        public string TrainNm { get; set; }
        public string FacilityIconType { get; set; }
        public string FacilityName { get; set; }
        public bool GranClassSeatIsVisible { get; set; }
        public string GranClassSeatFacility { get; set; }
        public string Gosha { get; set; }
        public string Bango { get; set; }
        public string Seki { get; set; }
    }
}
