/*
 * Counts the seat map's passengers. During a seat change it adds the adult and child counts of the
 * current reservation. Otherwise it uses DtaObSokiTrList for early reservations and GetDtaTRList
 * for the rest.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel
    {
        public int GetPassengersNum()
        {
            if (IsChangeSeat())
            {
                if (GetNADtilReservation().NumOfPassengers == null)
                {
                    // Creating NumOfPassengers when it is missing lets the following sum read
                    // counts instead of failing on null.
                    GetNADtilReservation().NumOfPassengers = new NumOfPassengers();
                }

                return GetNADtilReservation().NumOfPassengers.AdultCnt + GetNADtilReservation().NumOfPassengers.ChildCnt;
            }
            else
            {
                if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == eReservationKbn.EarlyReservation.EnumToString())
                {
                    var dataList = localDataStore.GetDataStore<DtaObSokiTrList>().ObSokiTrList;
                    return dataList.Adult + dataList.Child;
                }
                else
                {
                    var dataList = GetDtaTRList();
                    // A null Adult or Child counts as 0, so Adult 2 with Child null gives 2.
                    return (dataList.Adult.HasValue ? dataList.Adult.Value : 0) + (dataList.Child.HasValue ? dataList.Child.Value : 0);
                }
            }
        }
    }
}
