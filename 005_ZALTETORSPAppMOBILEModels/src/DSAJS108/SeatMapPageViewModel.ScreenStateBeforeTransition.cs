/*
 * Prepares the records in localDataStore before the seat map page moves to another screen.
 * SetDtaIqstmp builds the DtaIQStmp record. With the update button it patches the first stored
 * train from the first seat map. Otherwise it builds one IQStmpTrain, taken from the current
 * itinerary section when the seat is unchanged, or from the reservation detail section when it was
 * changed. The SetScrSttBeforeTransition methods and SetTransionParent each read DtaScrStt, stamp
 * TransitionParent with "DSAJS108", adjust flags and write the record back. The SeShubetu helpers
 * only read: they scan sections by RosenNo and return the first facility's SeShubetu, or an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.EntityFrameworkCore;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics.Text;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
#nullable disable

/// <summary>
/// [DSAJS108]座席図画面ページのModel
/// </summary>
public partial class SeatMapPageViewModel : BusinessViewModel
{
    /// <summary>
    /// 画面情報保持用DTAを作成する
    /// </summary>
    private void SetDtaIqstmp(bool isUpdateButton = false)
    {
        DtaScrStt dtaScreen = localDataStore.GetDataStore<DtaScrStt>();
        DtaIQStmp dtaIqstmp = localDataStore.GetDataStore<DtaIQStmp>();

        // The update-button path keeps the existing Trains array and NumOfPassengers and
        // overwrites only the first train's Zohyoji and GoshaNo. If either the trains or the seat
        // maps are null or empty, the record is saved back unchanged.
        if (isUpdateButton)
        {
            //更ボタン
            DtaSTMap dtaSTMap = localDataStore.GetDataStore<DtaSTMap>();
            if (dtaIqstmp.Trains != null && dtaIqstmp.Trains.Length > 0 &&
                dtaSTMap.SeatMaps != null && dtaSTMap.SeatMaps.Length > 0)
            {
                //状態フォルダに情報を登録
                dtaIqstmp.JiyoyakuShitei = null; // 自由席指定
                dtaIqstmp.Trains[0].Zohyoji = dtaSTMap.SeatMaps[0].Zohyoji;
                dtaIqstmp.Trains[0].GoshaNo = dtaSTMap.SeatMaps[0].GoshaNo;
            }
        }
        else
        {
            // These locals stay null or false unless a branch below finds a source, so the built
            // train gets null for any value that was not found.
            List<IQStmpTrain> trains = [];
            string kinkitu = null; //喫煙不喫煙
            string goshaSkbt = null; //号車種別
            string zohyoji = null; //増排字
            int? goshaNo = null;    //号車番号
            bool zohyojiIsNotNull = false; //特定席は指定席の場合True、指定なし場合 False
            bool goshaNoIsNotNull = false;   //号車番号指定有の場合True、指定なし場合False
            // NumOfPassengers is replaced on every non-update call, so counts from an earlier call
            // never carry over.
            dtaIqstmp.NumOfPassengers = new NumOfPassengers();

            // IsChangeSeat selects the data source: the itinerary list and section data when the
            // seat is unchanged, and the reservation detail when it was changed.
            if (!IsChangeSeat())
            {
                #region 変更なし
                // Null adult or child counts from the itinerary list are stored as 0.
                dtaIqstmp.NumOfPassengers.AdultCnt = GetDtaTRList().Adult ?? 0;
                dtaIqstmp.NumOfPassengers.ChildCnt = GetDtaTRList().Child ?? 0;
                dtaIqstmp.KaishiFlg = GetDtaTRList().KaishiFlg;

                dtaIqstmp.JiyoyakuShitei = null; // 自由席指定
                ItemsSection nowTrainInfo = GetDtaItemsSection();

                //変更後利用開始から予約列車の場合
                if ((localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE ||
                    localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY) &&
                    localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_1 && IsReservedTrain())
                {
                    // In the ride-change modes with JoshahenkoKbn 1 on a reserved train, smoking
                    // type, car type and Zohyoji come from the reserved train's detail section. If
                    // that section is null, all of them stay null.
                    var naDtilSection = GetNADtilSectionReservedTrain();
                    if (naDtilSection != null)
                    {
                        kinkitu = naDtilSection.Facility.KinKitu;
                        goshaSkbt = naDtilSection.Facility.GoshaSkbt;
                        zohyoji = naDtilSection.ZoHyoji;

                        // Only the first seat's car number is used, even when several seats are
                        // reserved.
                        if (naDtilSection.Seats != null && naDtilSection.Seats.Length > 0)
                        {
                            goshaNo = naDtilSection.Seats[0].GsNo;
                        }
                    }
                }
                else
                {
                    //変更後利用開始から予約列車の場合以外
                    if (nowTrainInfo != null && nowTrainInfo.Facilities != null && nowTrainInfo.Facilities.Length > 0)
                    {
                        // Outside the reserved-train case, smoking and car type come from the
                        // first facility of the current section only.
                        kinkitu = nowTrainInfo.Facilities[0].Kinkitu;
                        goshaSkbt = nowTrainInfo.Facilities[0].GoshaSkbt;
                    }

                    DtaRSRute dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
                    RSRuteSection searchedSection = null;

                    // The route search result is picked by direction: OfukuKbn "1" for one-way or
                    // outbound, and "2" for return. The section inside that route is then matched
                    // on the screen's RosenNo.
                    if (dtaRSRute.RouteInfos != null &&
                        (dtaRSRute.RouteInfos.Count() > 0 ))
                    {

                        if (dtaScreen.RoundTripKbn == ONE_WAY ||
                            dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                        {
                            RouteInfo ofukuRoute = dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "1")
                            .FirstOrDefault();
                            if (ofukuRoute != null && ofukuRoute.Sections != null &&
                            ofukuRoute.Sections.Count() > 0)
                            {
                                searchedSection = ofukuRoute.Sections.Where(sec => sec.RosenNo == dtaScreen.RosenNo)
                                .FirstOrDefault();
                            }
                        }
                        else if (dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
                        {
                            RouteInfo ofukuRoute = dtaRSRute.RouteInfos.Where(route => route.OfukuKbn == "2")
                            .FirstOrDefault();
                            if (ofukuRoute != null && ofukuRoute.Sections != null &&
                             ofukuRoute.Sections.Count() > 0)
                            {
                                searchedSection = ofukuRoute.Sections.Where(sec => sec.RosenNo == localDataStore.GetDataStore<DtaScrStt>().RosenNo)
                                .FirstOrDefault();
                            }
                        }

                        // Both flags must become true before the route search values are used. For
                        // example, a ZoHyoji with no SeatSelection leaves goshaNoIsNotNull false.
                        if (searchedSection != null && searchedSection.HcTrain != null)
                        {
                            zohyojiIsNotNull = searchedSection.HcTrain.ZoHyoji != null;

                            if (searchedSection.HcTrain.SeatSelection != null &&
                                searchedSection.HcTrain.SeatSelection.Length > 0 &&
                                searchedSection.HcTrain.SeatSelection[0] != null)
                            {
                                goshaNoIsNotNull = searchedSection.HcTrain.SeatSelection[0].GoshaNo != null;
                            }
                        }
                        // If either value is missing, zohyoji and goshaNo stay null here. This
                        // branch has no fallback, unlike the seat-changed branch.
                        if (zohyojiIsNotNull && goshaNoIsNotNull)
                        {
                            zohyoji = searchedSection.HcTrain.ZoHyoji;
                            goshaNo = searchedSection.HcTrain.SeatSelection[0].GoshaNo;
                        }
                    }
                }

                // Josha is the first eight characters of DateTimeOfUse, and Substring throws if
                // the string is shorter. Kositufutai is kept only when the incidental code is
                // "02". WkShu and WakuNo come from the first frame of the first facility.
                trains.Add(new IQStmpTrain
                {
                    JekiCd = nowTrainInfo.JEkkiCd,
                    KekiCd = nowTrainInfo.KEkiCd,
                    Joge = nowTrainInfo.Joge,
                    TrainName = nowTrainInfo.TrainName,
                    TrainNo = nowTrainInfo.TrainNo ?? 0,
                    Josha = nowTrainInfo.DateTimeOfUse.Substring(0, 8),
                    SetsubiSbt = (nowTrainInfo.Facilities != null && nowTrainInfo.Facilities.Length > 0) ? nowTrainInfo.Facilities[0].SeShubetu : null,
                    Kinkitu = kinkitu,
                    GoshaSkbt = goshaSkbt,
                    Kositufutai = (nowTrainInfo.Facilities != null && nowTrainInfo.Facilities.Length > 0 && nowTrainInfo.Facilities[0].Incidental == "02") ? nowTrainInfo.Facilities[0].Incidental : null,
                    Zohyoji = zohyoji,
                    GoshaNo = goshaNo,
                    WkShu = (nowTrainInfo.Facilities != null && nowTrainInfo.Facilities.Length > 0) ? nowTrainInfo.Facilities[0].Wakus[0].WkShu : null,
                    WakuNo = (nowTrainInfo.Facilities == null || nowTrainInfo.Facilities.Length == 0) ? null : nowTrainInfo.Facilities[0].Wakus[0].WakuNo
                });

                // For a one-way trip whose HikitsugiHgkSiteiUmu is "1", the frame type and frame
                // number just set are cleared again.
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY && "1" == localDataStore.GetDataStore<DtaOBCond>().Obcond.HikitsugiHgkSiteiUmu)
                {
                    trains[0].WkShu = null;
                    trains[0].WakuNo = null;
                }

                #endregion
            }
            else
            {
                #region 変更あり
                // The seat-changed branch takes passenger counts and train data from the
                // reservation detail instead of the itinerary list.
                NADtilSection naDtilSection = GetNADtilSection();
                DtaRCSeat dtaRcSeat = localDataStore.GetDataStore<DtaRCSeat>();
                dtaIqstmp.NumOfPassengers.AdultCnt = GetNADtilReservation().NumOfPassengers?.AdultCnt ?? 0;
                dtaIqstmp.NumOfPassengers.ChildCnt = GetNADtilReservation().NumOfPassengers?.ChildCnt ?? 0;
                // KaishiFlg is true only when ChangeAfterStartUseFlg is exactly "1". Null, empty
                // or other values give false.
                dtaIqstmp.KaishiFlg = localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1";
                dtaIqstmp.JiyoyakuShitei = null; // 自由席指定

                RCSeatSection searchedSection = null;

                // Unlike the route search lookup above, one-way matches a route whose OfukuKbn is
                // null or empty, while outbound and return match "1" and "2".
                if (dtaRcSeat.RouteInfos != null)
                {

                    if (dtaScreen.RoundTripKbn == ONE_WAY)
                    {
                        RCSeatRouteInfo ofukuRoute = dtaRcSeat.RouteInfos.Where(rcs => string.IsNullOrEmpty(rcs.OfukuKbn))
                            .FirstOrDefault();
                        if (ofukuRoute != null && ofukuRoute.Sections != null)
                        {
                            searchedSection = ofukuRoute.Sections.Where(sec => sec.RosenNo == dtaScreen.RosenNo)
                                .FirstOrDefault();
                        }
                    }
                    else if (dtaScreen.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
                    {
                        RCSeatRouteInfo ofukuRoute = dtaRcSeat.RouteInfos.Where(rcs => rcs.OfukuKbn == "1")
                            .FirstOrDefault();
                        if (ofukuRoute != null && ofukuRoute.Sections != null)
                        {
                            searchedSection = ofukuRoute.Sections.Where(sec => sec.RosenNo == dtaScreen.RosenNo)
                                .FirstOrDefault();
                        }
                    }
                    else if (dtaScreen.RoundTripKbn == ROUND_TRIP_RETURN)
                    {
                        RCSeatRouteInfo ofukuRoute = dtaRcSeat.RouteInfos.Where(rcs => rcs.OfukuKbn == "2")
                            .FirstOrDefault();
                        if (ofukuRoute != null && ofukuRoute.Sections != null)
                        {
                            searchedSection = ofukuRoute.Sections.Where(sec => sec.RosenNo == dtaScreen.RosenNo)
                                .FirstOrDefault();
                        }
                    }
                }
                // Here an empty Zohyoji counts as missing, whereas the route search branch treats
                // only null as missing.
                if (searchedSection != null && searchedSection.HcTrain != null)
                {
                    zohyojiIsNotNull = !string.IsNullOrEmpty(searchedSection.HcTrain.Zohyoji);
                    goshaNoIsNotNull = searchedSection.HcTrain.GoshaNo != null;
                }

                // When the seat change data lacks either value, both come from the reservation
                // detail: its ZoHyoji, and the first seat's GsNo if there are any seats.
                if (zohyojiIsNotNull && goshaNoIsNotNull)
                {
                    zohyoji = searchedSection.HcTrain.Zohyoji;
                    goshaNo = searchedSection.HcTrain.GoshaNo;
                }
                else
                {
                    zohyoji = naDtilSection.ZoHyoji;
                    if (naDtilSection.Seats != null && naDtilSection.Seats.Length > 0)
                    {
                        goshaNo = naDtilSection.Seats[0].GsNo;
                    }
                }

                // Null-conditional access means a missing Train or Facility gives null fields and
                // TrainNo 0. DateTimeOfUse is still dereferenced directly.
                trains.Add(new IQStmpTrain
                {
                    JekiCd = naDtilSection.JekiCd,
                    KekiCd = naDtilSection.KekiCd,
                    Joge = naDtilSection.Train?.Joge,
                    TrainName = naDtilSection.Train?.TrainName,
                    TrainNo = naDtilSection.Train?.TrainNo ?? 0,
                    Josha = naDtilSection.DateTimeOfUse.Substring(0, 8),
                    SetsubiSbt = naDtilSection.Facility?.SetsubiSbt,
                    Kinkitu = naDtilSection.Facility?.KinKitu,
                    GoshaSkbt = naDtilSection.Facility?.GoshaSkbt,
                    Kositufutai = naDtilSection.Facility?.KosituFutai == "02" ? naDtilSection.Facility.KosituFutai : null,
                    Zohyoji = zohyoji,
                    GoshaNo = goshaNo,
                    WkShu = naDtilSection.Frame?.WkSyu,
                    WakuNo = naDtilSection.Frame?.WakuNo
                });
                #endregion
            }

            // Trains is replaced by an array of exactly one train.
            dtaIqstmp.Trains = trains.ToArray();
        }

        // The record is saved in both paths, so the update-button changes also persist through
        // this call.
        localDataStore.SetDataStore<DtaIQStmp>(dtaIqstmp);
    }

    /// <summary>
    /// DSAJS112画面遷移前の処理
    /// </summary>
    /// <param name="strAction"></param>
    private void SetScrSttBeforeTransitionTo112(string strAction)
    {
        DtaScrStt dtaScreen = localDataStore.GetDataStore<DtaScrStt>();
        // TransitionParent tells the next screen that it was reached from this seat map page.
        dtaScreen.TransitionParent = "DSAJS108";

        // A changed seat is turned into a cancellation when leaving by the return button, or by
        // next/decide with the unchanged-seat check set. Any other action keeps SEAT_CHANGED.
        if (dtaScreen.SeetChangeKbn == SEAT_CHANGED) //変更あり
        {
            if (strAction == CLICKED_BUTTON_RETURN ||
                (strAction == CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE && EntScreenData.IsCheckedUnchangeSeat))
            {
                dtaScreen.SeetChangeKbn = SEAT_CHANGE_CANEL;
            }
        }
        localDataStore.SetDataStore<DtaScrStt>(dtaScreen);
    }

    /// <summary>
    /// 発券済一覧遷移/変更情報指定/代理店画面遷移
    /// </summary>
    private void SetTransionParent()
    {
        // Only the origin screen is stamped; no other state field is touched.
        DtaScrStt dtaScreen = localDataStore.GetDataStore<DtaScrStt>();
        dtaScreen.TransitionParent = "DSAJS108";
        localDataStore.SetDataStore<DtaScrStt>(dtaScreen);
    }

    /// <summary>
    /// DSAJS107画面遷移前の処理
    /// </summary>
    private void SetScrSttBeforeTransitionTo107()
    {
        DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.TransitionParent = "DSAJS108";

        // RoundTripKbn is rewritten only when ChangeAfterStartUseFlg is not "1". An empty
        // RoundTripType gives ONE_WAY, and "1" or "2" gives ROUND_TRIP_RETURN. Any other value
        // leaves the current setting.
        if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg != "1")
        {
            if (string.IsNullOrEmpty(GetDtaTRList().RoundTripType))
            {
                dtaScrStt.RoundTripKbn = ONE_WAY; //片道乗車券+片道乗車券
            }
            else
            {
                if (GetDtaTRList().RoundTripType == "1" ||
                    GetDtaTRList().RoundTripType == "2")
                {
                    dtaScrStt.RoundTripKbn = ROUND_TRIP_RETURN; //片道乗車券＋往復乗車券／往復乗車券＋往復乗車券
                }
            }
        }
        localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
    }

    /// <summary>
    /// 座席図画面(別ウィンドウ)画面遷移前の処理
    /// </summary>
    /// <param name="strAction"></param>
    private void SetScrSttBeforeTransitionTo108(string strAction)
    {
        DtaScrStt dtaScreen = localDataStore.GetDataStore<DtaScrStt>();
        dtaScreen.TransitionParent = "DSAJS108";

        // Only the ride-change modes with JoshahenkoKbn 2 fill the screen state from DtaNadtil;
        // every other case uses the itinerary list. Both helpers get the same dtaScreen instance,
        // which is then saved.
        if (dtaScreen.OperationMode == OPERATINO_MODE_RIDE_CHANGE ||
            dtaScreen.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
        {
            if (dtaScreen.JoshahenkoKbn == JOSHA_HENKO_KBN_2)
            {
                DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                SetDataFromDtaNadtil(dtaNadtil, strAction, dtaScreen);
            }
            else
            {
                SetDataFromDtaTRList(strAction, dtaScreen);
            }
        }
        else
        {
            SetDataFromDtaTRList(strAction, dtaScreen);
        }

        localDataStore.SetDataStore<DtaScrStt>(dtaScreen);
    }

    /// <summary>
    /// 通常時座席種別を取る
    /// </summary>
    /// <param name="rosenNo">路線No</param>
    /// <returns>座席種別</returns>
    private string SeShubetuForNormal(int? rosenNo)
    {
        // The first section whose RosenNo matches and that has at least one facility wins. A
        // matching section without facilities is skipped and the search goes on.
        if (GetDtaItems() != null)
        {
            if (GetDtaItems().Sections != null)
            {
                foreach (var section in GetDtaItems().Sections)
                {
                    // Comparing the int with the nullable rosenNo never matches when rosenNo is
                    // null, so a null argument always returns an empty string.
                    int no = section.RosenNo;
                    if (no == rosenNo && section.Facilities != null && section.Facilities.Length > 0)
                    {
                        return section.Facilities[0].SeShubetu;
                    }
                }
            }
        }
        // An empty string rather than null signals that no section matched.
        return string.Empty;
    }

    /// <summary>
    /// 該当の DtaFOBItm の座席種別を取る
    /// </summary>
    /// <param name="rosenNo">路線No</param>
    /// <returns>座席種別</returns>
    private string SeShubetuForSpecialDtaFOBTlt(int? rosenNo)
    {
        // This follows the same lookup rule as SeShubetuForNormal but scans DtaFOBItm's Fobitm
        // sections. A null record, Fobitm or section list yields an empty string.
        if (localDataStore.GetDataStore<DtaFOBItm>() is not null &&
                localDataStore.GetDataStore<DtaFOBItm>().Fobitm is not null &&
                localDataStore.GetDataStore<DtaFOBItm>().Fobitm.Sections is not null)
        {
            foreach (var section in localDataStore.GetDataStore<DtaFOBItm>().Fobitm.Sections)
            {
                int no = section.RosenNo;
                if (no == rosenNo && section.Facilities is not null && section.Facilities.Length > 0)
                {
                    return section.Facilities[0].SeShubetu;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 該当の DtaFRTItm の座席種別を取る
    /// </summary>
    /// <param name="rosenNo">路線No</param>
    /// <returns>座席種別</returns>
    private string SeShubetuForSpecialDtaFRTItm(int? rosenNo)
    {
        // This is the same lookup applied to DtaFRTItm's Frtitm sections, with the same
        // empty-string result when nothing matches.
        if (localDataStore.GetDataStore<DtaFRTItm>() is not null &&
               localDataStore.GetDataStore<DtaFRTItm>().Frtitm is not null &&
               localDataStore.GetDataStore<DtaFRTItm>().Frtitm.Sections is not null)
        {
            foreach (var section in localDataStore.GetDataStore<DtaFRTItm>().Frtitm.Sections)
            {
                int no = section.RosenNo;
                if (no == rosenNo && section.Facilities is not null && section.Facilities.Length > 0)
                {
                    return section.Facilities[0].SeShubetu;
                }
            }
        }
        return string.Empty;
    }
}
