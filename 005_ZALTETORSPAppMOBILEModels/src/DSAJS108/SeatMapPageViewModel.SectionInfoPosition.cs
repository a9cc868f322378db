/*
 * Decides where the current section sits among the train's sections. JudgeSectionInfoPosition
 * picks the data source. Ride changes with JOSHA_HENKO_KBN_2, and seat changes that
 * GetNADtilSection can match, go to JudgeNadtilSectionPosition; other unchanged or changed seats
 * go to JudgeItemSectionPosition. That method counts sections of GetDtaItems, DtaFRTItm and
 * DtaFOBItm whose first facility has a non-empty SeShubetu other than ITEMS_SESHUBETU_FREE. It
 * then compares the RosenNo of GetDtaItemsSection with the first and last such section.
 */
using System;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel
    {
        public string JudgeSectionInfoPosition()
        {
            // If no branch matches, for example a SeetChangeKbn equal to neither NO_SEAT_CHANGED
            // nor SEAT_CHANGED outside a ride change, TRAIN_NEITHER_FIRST_NOR_LAST is returned.
            string result = TRAIN_NEITHER_FIRST_NOR_LAST;

            // The ride-change test is checked first, so it wins over SeetChangeKbn. In either
            // ride-change operation mode with JoshahenkoKbn JOSHA_HENKO_KBN_2, the reservation
            // section is judged whatever the seat-change flag says.
            if ((localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE || localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY) && localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2)
            {
                result = JudgeNadtilSectionPosition();
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == NO_SEAT_CHANGED)
            {
                result = JudgeItemSectionPosition();
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)
            {
                // A changed seat falls back to item data when no reservation section matches the
                // current RosenNo, so JudgeNadtilSectionPosition is reached here only with a
                // section present.
                if (GetNADtilSection() == null)
                {
                    result = JudgeItemSectionPosition();
                }
                else
                {
                    result = JudgeNadtilSectionPosition();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns TRAIN_ONLY_ONE, TRAIN_FIRST or TRAIN_LAST by the RoundTripKbn rules below; every
        /// other case keeps TRAIN_NEITHER_FIRST_NOR_LAST.
        /// </summary>
        private string JudgeItemSectionPosition()
        {
            string result = TRAIN_NEITHER_FIRST_NOR_LAST;

            if (GetDtaItems().Sections != null && GetDtaItems().Sections.Length > 0)
            {
                #region 1 and 2 Common
                // The first and last qualifying sections give the RosenNo bounds used by every
                // branch below, and -1 stands in when no section qualifies.
                var firstSectionSearched = GetDtaItems().Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && i.Facilities[0] != null && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).FirstOrDefault();
                var firstRosenNoSearched = firstSectionSearched is null ? -1 : firstSectionSearched.RosenNo;
                var lastSectionSearched = GetDtaItems().Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && i.Facilities[0] != null && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).LastOrDefault();
                var lastRosenNoSearched = lastSectionSearched is null ? -1 : lastSectionSearched.RosenNo;
                #endregion
                // Only a current section whose first facility isn't ITEMS_SESHUBETU_FREE is
                // judged. A free current section, or one without facilities, stays
                // TRAIN_NEITHER_FIRST_NOR_LAST.
                if (GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length > 0 && GetDtaItemsSection().Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE)
                {
                    if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY)
                    {
                        // For ONE_WAY, take qualifying sections with RosenNo 1, 2 and 3. Current 1
                        // gives TRAIN_FIRST, 3 gives TRAIN_LAST, and 2 stays neither. A single
                        // qualifying section gives TRAIN_ONLY_ONE before any RosenNo check.
                        var sectionCount = GetDtaItems().Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).Count();
                        if (sectionCount == 1)
                        {
                            result = TRAIN_ONLY_ONE;
                        }
                        else if (GetDtaItemsSection().RosenNo == firstRosenNoSearched)
                        {
                            result = TRAIN_FIRST;
                        }
                        else if (GetDtaItemsSection().RosenNo == lastRosenNoSearched)
                        {
                            result = TRAIN_LAST;
                        }
                    }

                    // 往復空席照会から遷移してきたかを判断
                    else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                    {
                        // The count here spans both DtaFRTItm and DtaFOBItm, so TRAIN_ONLY_ONE
                        // needs exactly one qualifying section across both stores. A missing store
                        // or Sections adds nothing.
                        var sectionCount = 0;
                        var dtaFRTItm = localDataStore.GetDataStore<DtaFRTItm>();
                        var dtaFOBItm = localDataStore.GetDataStore<DtaFOBItm>();

                        if (dtaFRTItm != null && dtaFRTItm.Frtitm != null && dtaFRTItm.Frtitm.Sections != null)
                        {
                            sectionCount += dtaFRTItm.Frtitm.Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && ! String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).Count();
                        }

                        if (dtaFOBItm != null && dtaFOBItm.Fobitm != null && dtaFOBItm.Fobitm.Sections != null)
                        {
                            sectionCount += dtaFOBItm.Fobitm.Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).Count();
                        }

                        if (sectionCount == 1)
                        {
                            result = TRAIN_ONLY_ONE;
                        }
                        else if (GetDtaItemsSection().RosenNo == firstRosenNoSearched)
                        {
                            result = TRAIN_FIRST;
                        }
                        else
                        {
                            // With ChangeAfterStartUseFlg "1", matching lastRosenNoSearched is
                            // enough for TRAIN_LAST. Otherwise DtaFRTItm must also have zero
                            // qualifying sections. When that store or its Sections is null,
                            // returnSectionCount is null, which isn't equal to 0, so TRAIN_LAST
                            // isn't set.
                            var returnSectionCount = dtaFRTItm?.Frtitm?.Sections?.Where(i => i.Facilities != null && i.Facilities.Length > 0 && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE)?.Count();
                            if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")
                            {
                                if (GetDtaItemsSection().RosenNo == lastRosenNoSearched)
                                {
                                    result = TRAIN_LAST;
                                }
                            }
                            else
                            {
                                if (returnSectionCount == 0 && GetDtaItemsSection().RosenNo == lastRosenNoSearched)
                                {
                                    result = TRAIN_LAST;
                                }
                            }
                        }
                    }

                    // 往復経由空席照会から遷移してきたかを判断
                    else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)
                    {
                        // sectionCount again totals both stores, while outboundSectionCount counts
                        // DtaFOBItm alone. TRAIN_FIRST is given only when outboundSectionCount is
                        // 0.
                        var sectionCount = 0;
                        var outboundSectionCount = 0;

                        var dtaFRTItm = localDataStore.GetDataStore<DtaFRTItm>();
                        var dtaFOBItm = localDataStore.GetDataStore<DtaFOBItm>();

                        if (dtaFRTItm != null && dtaFRTItm.Frtitm != null && dtaFRTItm.Frtitm.Sections != null)
                        {
                            sectionCount = dtaFRTItm.Frtitm.Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).Count();
                        }

                        if (dtaFOBItm != null && dtaFOBItm.Fobitm != null && dtaFOBItm.Fobitm.Sections != null)
                        {
                            sectionCount += dtaFOBItm.Fobitm.Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).Count();
                            outboundSectionCount = dtaFOBItm.Fobitm.Sections.Where(i => i.Facilities != null && i.Facilities.Length > 0 && i.Facilities[0] != null && !String.IsNullOrEmpty(i.Facilities[0].SeShubetu) && i.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE).Count();
                        }

                        if (sectionCount == 1)
                        {
                            result = TRAIN_ONLY_ONE;
                        }
                        else if (outboundSectionCount == 0 && GetDtaItemsSection().RosenNo == firstRosenNoSearched)
                        {
                            result = TRAIN_FIRST;
                        }
                        else if (GetDtaItemsSection().RosenNo == lastRosenNoSearched)
                        {
                            result = TRAIN_LAST;
                        }
                    }
                }
            }

            return result;
        }
    }
}
