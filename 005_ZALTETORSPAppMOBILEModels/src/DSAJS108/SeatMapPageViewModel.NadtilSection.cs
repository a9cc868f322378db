/*
 * Returns the first section of GetNADtilReservation whose RosenNo equals the current RosenNo of
 * DtaScrStt and whose SetsubiSbt isn't "9". It returns null when Sections is null or nothing
 * matches.
 */
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel
    {
        public NADtilSection GetNADtilSection()
        {
            NADtilSection section = null;
            if (GetNADtilReservation().Sections != null)
            {
                section = GetNADtilReservation().Sections.Where(sec => sec.RosenNo == localDataStore.GetDataStore<DtaScrStt>().RosenNo &&
                                                                       sec.Facility.SetsubiSbt != "9").FirstOrDefault();
            }

            return section;
        }
    }
}
