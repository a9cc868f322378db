/*
 * Holds the seat-map view-model logic that restores previously chosen seats, edits the seat
 * selections kept in the locally stored DtaRCSeat, and tests a coach's orientation for the
 * smartphone seat image. ResetSelected reads screen state and DtaNadtil from localDataStore, then
 * hands off to one of three restore methods. The choice depends on operation mode, the seat-change
 * flag and OpCode. CleanRCSeat and UpdateRCSeat each load DtaRCSeat and edit the route entry for
 * the current round-trip leg. Their edits persist only through the SetDataStore call that ends
 * each method.
 */
#region Microsoft .NET Framework Using Directives.
using System.Collections.Generic;
using System.Linq;
#endregion
#region 3rd party Using Directives.
#endregion
#region  Dependent .Net assembly Using Directives.
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
#endregion

#region Application Using Directives.
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;

using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;


using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

using Microsoft.Maui.Graphics;
#endregion

using ZALTETOR.SPApp.MOBILE.Models.DSAJS106;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席マップ画面のの業務処理を表すクラスです。
    /// </summary>
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// チェック条件
        /// [8: スマートフォン用座席画像]
        /// </summary>
        /// <param name="seatMap"></param>
        /// <returns></returns>
        private bool CheckConditionFor8(SeatMap seatMap)
        {
            // Left or empty direction pairs with BLOCK_GYAKU_0, and right direction pairs with
            // BLOCK_GYAKU_1. Only the first coach facility is inspected, and a null or empty
            // facility array or any other direction falls through to false.
            if (seatMap.Sinkohoko == JRT_SINKOHOKO_SHINKOHOKOLEFT || string.IsNullOrEmpty(seatMap.Sinkohoko))
            {
                if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].BlockGyaku == BLOCK_GYAKU_0)
                {
                    return true;
                }
            }
            else if (seatMap.Sinkohoko == JRT_SINKOHOKO_SHINKOHOKORIGHT)
            {
                if (seatMap.CoachFacilities != null && seatMap.CoachFacilities.Length > 0 && seatMap.CoachFacilities[0].BlockGyaku == BLOCK_GYAKU_1)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// この座席、人数はｘの席は選択状態にする
        /// </summary>
        /// <param name="dtaPageEnt"></param>
        /// <param name="rcsHc"></param>
        /// <param name="dtaRSR"></param>
        /// <param name="dtaRPR"></param>
        private SeatMapPageEntity ResetSelected(SeatMapPageEntity dtaPageEnt, RCSeatHcTrain? rcsHc = null,
            RSRuteSection? dtaRSR = null, RPRuteSection? dtaRPR = null)
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // The seat-change flag counts only outside the two ride-change operation modes. In
            // those modes control passes to IsChangeSeat or to the route search result instead.
            if (OPERATINO_MODE_RIDE_CHANGE != dtaScrStt.OperationMode && OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY != dtaScrStt.OperationMode
                   && dtaScrStt.SeetChangeKbn == SEAT_CHANGED)
            {
                //席を変更できるので前回選択した席をもとに
                if (dtaNadtil.OpCode == "6701")
                {
                    return RestoreSeatSelectedByDtaRPRute(dtaPageEnt, dtaRPR);
                }
                return RestoreSeatSelectedByRCSseat(dtaPageEnt, rcsHc);
            }
            else if (this.IsChangeSeat())
            {
                //予約座席照会で列車変更した場合は、前回選択した席をもとに
                if (dtaNadtil.OpCode == "6701")
                {
                    return RestoreSeatSelectedByDtaRPRute(dtaPageEnt, dtaRPR);
                }
                return RestoreSeatSelectedByRCSseat(dtaPageEnt, rcsHc);
            }
            else
            {
                //予約経路検索結果もとに
                return RestoreSeatSelectedByDtaRSRute(dtaPageEnt, dtaRSR);
            }             
        }

        /// <summary>
        /// DtaRCSeatに保存している選択した座席等の情報を削除する。
        /// </summary>
        public void CleanRCSeat()
        {
            DtaRCSeat dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The leg key matches the OfukuKbn of a stored route: one-way is null, outbound is "1"
            // and return is "2". Any other RoundTripKbn also stays null, so it is handled like
            // one-way.
            string? strRCSOfukuKbn = null;
            if (dtaScrStt.RoundTripKbn == ONE_WAY)
            {
                strRCSOfukuKbn = null;
            }
            else if (dtaScrStt.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
            {
                strRCSOfukuKbn = "1";
            }
            else if (dtaScrStt.RoundTripKbn == ROUND_TRIP_RETURN)
            {
                strRCSOfukuKbn = "2";
            }

            // Each link of the chain is checked before the next one is dereferenced. Only the
            // first route for the leg, and within it the first section whose RosenNo equals the
            // screen's RosenNo, has its SeatSelections cleared. The HcTrain itself stays in place.
            if (dtaRCSeat.RouteInfos != null
                && dtaRCSeat.RouteInfos.Where(r => r.OfukuKbn == strRCSOfukuKbn).Count() > 0
                && dtaRCSeat.RouteInfos.Where(r => r.OfukuKbn == strRCSOfukuKbn).FirstOrDefault().Sections != null
                && dtaRCSeat.RouteInfos.Where(r => r.OfukuKbn == strRCSOfukuKbn).FirstOrDefault().Sections.Where(s => s.RosenNo == dtaScrStt.RosenNo).Count() > 0
                && dtaRCSeat.RouteInfos.Where(r => r.OfukuKbn == strRCSOfukuKbn).FirstOrDefault().Sections.Where(s => s.RosenNo == dtaScrStt.RosenNo).FirstOrDefault().HcTrain != null)
            {
                dtaRCSeat.RouteInfos.Where(r => r.OfukuKbn == strRCSOfukuKbn).FirstOrDefault().Sections.Where(s => s.RosenNo == dtaScrStt.RosenNo).FirstOrDefault().HcTrain.SeatSelections = null;
            }

            // Stored even when nothing matched, in which case the object is written back
            // unchanged.
            localDataStore.SetDataStore(dtaRCSeat);
        }

        /// <summary>
        /// DtaRCSeatに選択席を更新する
        /// </summary>
        private void UpdateRCSeat(string strRCSOfukuKbn, RCSeatSection dtaRCSsec)
        {
            DtaRCSeat rcSeat = localDataStore.GetDataStore<DtaRCSeat>();
            List<RCSeatRouteInfo> lstRouteInfo = new List<RCSeatRouteInfo>();
            List<RCSeatSection> lstSection = new List<RCSeatSection>();


            if (rcSeat != null)
            {
                if (rcSeat.RouteInfos != null)
                {
                    // The matching leg's sections are rebuilt without the one whose RosenNo equals
                    // the incoming section. This way the new section replaces an existing one
                    // instead of duplicating it.
                    lstRouteInfo = rcSeat.RouteInfos.ToList();
                    foreach (RCSeatRouteInfo route in lstRouteInfo)
                    {
                        if (route.OfukuKbn == strRCSOfukuKbn)
                        {
                            foreach (RCSeatSection sec in route.Sections)
                            {
                                if (sec.RosenNo != dtaRCSsec.RosenNo)
                                {
                                    lstSection.Add(sec);
                                }
                            }
                            route.Sections = lstSection.ToArray();
                        }
                    }
                    // With no route for this leg yet, a new entry with an empty Sections array is
                    // appended so that the assignment after the sort has a target.
                    if (lstRouteInfo.Where(route => route.OfukuKbn == strRCSOfukuKbn).Count() == 0 || lstRouteInfo == null)
                    {
                        // 片道列車選択の場合
                        lstRouteInfo.Add(new RCSeatRouteInfo()
                        {
                            OfukuKbn = strRCSOfukuKbn
                        });
                        lstRouteInfo.Where(route => route.OfukuKbn == strRCSOfukuKbn).FirstOrDefault()!.Sections = new RCSeatSection[] { };
                    }
                    // The incoming section is added after the kept ones, so it is the only section
                    // for its RosenNo.
                    lstSection.Add(new RCSeatSection()
                    {
                        RosenNo = dtaRCSsec.RosenNo,
                        HcTrain = dtaRCSsec.HcTrain
                    });
                }
                else
                {
                    // This empty array is overwritten by lstRouteInfo before saving. Both fallback
                    // branches build a single-route list that holds only the new section.
                    rcSeat.RouteInfos = new RCSeatRouteInfo[] { };
                    lstRouteInfo.Add(new RCSeatRouteInfo()
                    {
                        OfukuKbn = strRCSOfukuKbn
                    });
                    lstRouteInfo.Where(route => route.OfukuKbn == strRCSOfukuKbn).FirstOrDefault()!.Sections = new RCSeatSection[] { };
                    lstSection.Add(new RCSeatSection()
                    {
                        RosenNo = dtaRCSsec.RosenNo,
                        HcTrain = dtaRCSsec.HcTrain
                    });
                }
            }
            else
            {
                rcSeat = new DtaRCSeat();
                rcSeat.RouteInfos = new RCSeatRouteInfo[] { };
                lstRouteInfo.Add(new RCSeatRouteInfo()
                {
                    OfukuKbn = strRCSOfukuKbn
                });
                lstRouteInfo.Where(route => route.OfukuKbn == strRCSOfukuKbn).FirstOrDefault()!.Sections = new RCSeatSection[] { };
                lstSection.Add(new RCSeatSection()
                {
                    RosenNo = dtaRCSsec.RosenNo,
                    HcTrain = dtaRCSsec.HcTrain
                });
            }

            // Sorts sections by RosenNo in ascending order. Example: kept sections 1 and 3 plus
            // new section 2 give 1, 3, 2, which sorts to 1, 2, 3.
            lstSection.Sort((RCSeatSection a, RCSeatSection b) => a.RosenNo - b.RosenNo);
            lstRouteInfo.Where(route => route.OfukuKbn == strRCSOfukuKbn).FirstOrDefault()!.Sections = lstSection.ToArray();
            // Routes are ordered by their OfukuKbn converted with Functions.ToInt, so "1" sorts
            // before "2".
            lstRouteInfo.Sort(delegate (RCSeatRouteInfo a, RCSeatRouteInfo b)
            {
                return Functions.ToInt(a.OfukuKbn) - Functions.ToInt(b.OfukuKbn);
            });

            // KaishiKbn is refreshed from GetKaishiKbn on every update, not only when the store is
            // first created.
            rcSeat.KaishiKbn = GetKaishiKbn();
            rcSeat.RouteInfos = lstRouteInfo.ToArray();

            // Persists the rebuilt route list. Without this call the edits stay on the loaded or
            // newly created object only.
            localDataStore.SetDataStore(rcSeat);
        }
    }
}
