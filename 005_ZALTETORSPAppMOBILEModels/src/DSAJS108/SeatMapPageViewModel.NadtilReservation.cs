/*
 * Picks one reservation from the DtaNadtil store by the RoundTripKbn of DtaScrStt. ONE_WAY and
 * ROUND_TRIP_OUT_BOUND take the first reservation whose OfukuKbn is "1", and ROUND_TRIP_RETURN
 * takes the first whose OfukuKbn is "2".
 */
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel
    {
        public NADtilReservation GetNADtilReservation()
        {
            // With no stored reservations, or a RoundTripKbn matching no branch, this new empty
            // instance is returned. FirstOrDefault gives null when no reservation has the wanted
            // OfukuKbn.
            NADtilReservation result = new NADtilReservation();
            NADtilReservation[] reservations = new NADtilReservation[] { };

            if (localDataStore.GetDataStore<DtaNadtil>().Reservations != null)
            {
                reservations = localDataStore.GetDataStore<DtaNadtil>().Reservations;

                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY || localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                {
                    result = reservations.Where(res => res.OfukuKbn == "1").FirstOrDefault();
                }
                else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)
                {
                    result = reservations.Where(res => res.OfukuKbn == "2").FirstOrDefault();
                }
            }
            return result;
        }
    }
}
