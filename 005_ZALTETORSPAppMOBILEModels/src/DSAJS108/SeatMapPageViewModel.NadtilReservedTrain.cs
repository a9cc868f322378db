/*
 * Finds the reserved section for the route section now shown. The RosenNo of DtaScrStt picks a
 * section from the first path of DtaRTRslt when RoundTripKbn is the return value, and of DtaOBRslt
 * otherwise. That section's train name and number are then matched against the sections of
 * GetNADtilReservation. Null comes back when either side is missing.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel
    {
        public NADtilSection GetNADtilSectionReservedTrain()
        {
            var nowRosenNo = localDataStore.GetDataStore<DtaScrStt>().RosenNo;
            var sections = GetNADtilReservation().Sections;
            PHRsltSection phrsltSec;
            phrsltSec = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == eRoundTripClassification.RoundTripReturn.EnumToString()
                        ?
                            localDataStore.GetDataStore<DtaRTRslt>().Rtrslt.Paths[0].Sections.FirstOrDefault(x => x.SectionNumber == nowRosenNo)
                        :
                            localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths[0].Sections.FirstOrDefault(x => x.SectionNumber == nowRosenNo);

            // phrsltSec can be null when no section number matches, and no reserved section is
            // matched then.
            if (sections == null || phrsltSec == null)
            {
                return null;
            }
            else
            {
                // 予約済の列車一覧から今現在指している路線番号より選択する
                var section = sections.FirstOrDefault(x =>
                {
                    // A match needs an equal train name and a StrainTrainNumber, converted by
                    // Functions.ToInt, that equals TrainNo. A section whose Facility is null
                    // passes the last test, because null differs from "9".
                    return phrsltSec.StrainTrainName == x.Train?.TrainName
                        && Functions.ToInt(phrsltSec.StrainTrainNumber) == x.Train?.TrainNo
                        && x.Facility?.SetsubiSbt != "9";
                });
                return section;
            }
        }
    }
}
