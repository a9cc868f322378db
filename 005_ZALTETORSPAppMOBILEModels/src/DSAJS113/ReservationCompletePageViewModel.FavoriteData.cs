/*
 * Builds local data on the reservation-complete screen. One method assembles a single favorite
 * record from the route, result, fare, IC attach, member and payment stores and saves it as
 * DtuSdfvrt. Another writes the receipt number and, for ReservationKbn "3", train-group and reason
 * codes back into DtaPYDtil. A third records the screen transition ids in DtaScreen. Each method
 * reads its inputs from localDataStore, edits or builds one object and writes it back with
 * SetDataStore, so the store is their only shared state. In the favorite record, DtaScrStt decides
 * whether the route-side fields come from DtaRSRute or from DtaNADtil.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS113;

/// <summary>
/// '予約完了' 【ＤＳＡＪＳ１１３】
/// </summary>
public partial class ReservationCompletePageViewModel : BusinessViewModel
{

    /// <summary>
    /// []DSAJS113.ダイヤ改正前ローカルデータ作成
    /// </summary>
    public void SetDtuSdfvrt111()
    {
        // Each store object below is dereferenced directly (only DtaFOBItm is reached through ?.),
        // so every GetDataStore call must return an instance; the guards that follow protect only
        // the nested members.
        var appSettings = localDataStore.GetDataStore<AppSettings>();
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        var dtaOkKrst = localDataStore.GetDataStore<DtaOKKrst>();
        var dtaIcAtch = localDataStore.GetDataStore<DtaICAtch>();
        var dtaIcAtrs = localDataStore.GetDataStore<DtaICAtrs>();
        var dtaPyDtil = localDataStore.GetDataStore<DtaPYDtil>();
        var dtaRsRute = localDataStore.GetDataStore<DtaRSRute>();
        var dtaNaDtil = localDataStore.GetDataStore<DtaNadtil>();
        var dtaRsRslt = localDataStore.GetDataStore<DtaRSRslt>();
        var dtaFOBItm = localDataStore.GetDataStore<DtaFOBItm>();
        var dtuUser = localDataStore.GetDataStore<DtuUser>();

        // DtaRSRouteの経路情報, 往復区分="1"
        RouteInfo dtaRsRuteRouteInfoOfuku1 = null;
        if (dtaRsRute.RouteInfos != null)
        {
            // Only the first route whose OfukuKbn is "1" is used. If none matches, the variable
            // stays null, every field drawn from it below is skipped, and those fields keep their
            // FavoriteData defaults.
            dtaRsRuteRouteInfoOfuku1 = dtaRsRute.RouteInfos.Where(item => item.OfukuKbn == "1").FirstOrDefault();
        }
        // DtaRSRouteの経路情報の区間情報
        RSRuteSection dtaRsRuteSection = null;
        // Only the first section of that route is kept; a route with an empty Sections array is
        // treated like a missing route.
        if (dtaRsRuteRouteInfoOfuku1?.Sections != null && dtaRsRuteRouteInfoOfuku1?.Sections.Length > 0)
        {
            dtaRsRuteSection = dtaRsRuteRouteInfoOfuku1.Sections[0];
        }
        // DtaRSRouteの経路情報の別途券情報
        RSRuteExTicket dtaRsRuteExTicket = null;
        if (dtaRsRuteRouteInfoOfuku1?.ExTickets != null && dtaRsRuteRouteInfoOfuku1?.ExTickets.Length > 0)
        {
            dtaRsRuteExTicket = dtaRsRuteRouteInfoOfuku1.ExTickets[0];
        }
        // DtaRSRouteの経路情報の区間情報のハイグレード列車
        RSRuteFacility dtaRsRuteHcTrainFacility = null;
        // The seat-request facility wins when its SetsubiSbt is non-empty. Otherwise the first
        // seat-selection facility is used under the same rule, and if neither has a SetsubiSbt the
        // facility stays null and GranClassType is not set. Example: an empty request SetsubiSbt
        // with a selection SetsubiSbt present picks the selection.
        if (dtaRsRuteSection?.HcTrain?.SeatRequest?.Facility != null && !string.IsNullOrEmpty(dtaRsRuteSection.HcTrain.SeatRequest.Facility.SetsubiSbt))
        {
            dtaRsRuteHcTrainFacility = dtaRsRuteSection.HcTrain.SeatRequest.Facility;
        }
        else if (dtaRsRuteSection?.HcTrain?.SeatSelection != null && dtaRsRuteSection.HcTrain.SeatSelection.Length > 0 && dtaRsRuteSection?.HcTrain?.SeatSelection[0].Facility != null && !string.IsNullOrEmpty(dtaRsRuteSection.HcTrain.SeatSelection[0].Facility.SetsubiSbt))
        {
            dtaRsRuteHcTrainFacility = dtaRsRuteSection?.HcTrain?.SeatSelection[0].Facility;
        }
        // DtaNADtilの予約情報, 往復区分="1"
        NADtilReservation dtaNaDtilReservationOfuku1 = null;
        if (dtaNaDtil.Reservations != null)
        {
            // Same outbound rule as for the route data, applied to the reservation details that
            // feed the JoshahenkoKbn "2" / BusinessKbn "3" branches below.
            dtaNaDtilReservationOfuku1 = dtaNaDtil.Reservations.Where(item => item.OfukuKbn == "1").FirstOrDefault();
        }
        // DtaNADtilの予約情報の区間情報
        NADtilSection dtaNaDtilSection = null;
        if (dtaNaDtilReservationOfuku1?.Sections != null && dtaNaDtilReservationOfuku1.Sections.Length > 0)
        {
            dtaNaDtilSection = dtaNaDtilReservationOfuku1.Sections[0];
        }
        // DtaNADtilの支払情報
        NADtilPayment dtaNaDtilPayment = null;
        if (dtaNaDtil.Payments != null)
        {
            // The payment row is matched by the details' own KiboNo, not by position. With no
            // match it stays null, and OtokyusyoFlg is then left unset in the second branch.
            dtaNaDtilPayment = dtaNaDtil.Payments.Where(i => i.KiboNo == dtaNaDtil.KiboNo).FirstOrDefault();
        }
        // DtaRSRsltの経路情報, 往復区分="1"
        RSRsltRouteInfo dtaRsRsltRouteInfoOfuku1 = null;
        if (dtaRsRslt.RouteInfos != null)
        {
            dtaRsRsltRouteInfoOfuku1 = dtaRsRslt.RouteInfos.Where(item => item.OfukuKbn == "1").FirstOrDefault();
        }
        // DtaRSRsltの経路情報の区間情報
        RSRsltSection dtaRsRsltSection = null;
        if (dtaRsRsltRouteInfoOfuku1?.Sections != null && dtaRsRsltRouteInfoOfuku1.Sections.Length > 0)
        {
            dtaRsRsltSection = dtaRsRsltRouteInfoOfuku1.Sections[0];
        }
        // DtaRSRsltの経路情報のハイグレード列車
        RSRsltHcTrain dtaRsRsltHcTrain = null;
        // HcTrain here is an array on the route result itself, not on its section. Only its first
        // element feeds the train number, facility fields, Joge and TrainKana.
        if (dtaRsRsltRouteInfoOfuku1?.HcTrain != null && dtaRsRsltRouteInfoOfuku1?.HcTrain.Length > 0)
        {
            dtaRsRsltHcTrain = dtaRsRsltRouteInfoOfuku1.HcTrain[0];
        }

        // Id, order and name are fixed to 0, 0 and empty here, and nothing later in the method
        // changes them.
        FavoriteData favoriteData = new();
        favoriteData.Id = 0;
        favoriteData.FavoriteOrder = 0;
        favoriteData.FavoriteName = String.Empty;
        // DtaRSRsltのお客様情報
        if (dtaRsRslt.NumOfPassengers != null)
        {
            favoriteData.Adults = dtaRsRslt.NumOfPassengers.AdultCnt;
            favoriteData.Childs = dtaRsRslt.NumOfPassengers.ChildCnt;
        }
        // DtaRSRouteの経路情報の区間情報
        if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn != "2")
        {
            // The two branches are tested in order, so the first one wins. ReservationKbn "0" with
            // BusinessKbn "3" and JoshahenkoKbn "1" takes this route-based branch. When neither
            // condition holds, for example ReservationKbn "1", JoshahenkoKbn "1" and BusinessKbn
            // "1", the station codes stay unset. The same pair of conditions recurs in the
            // discount, grade and member-number blocks below, so those blocks take their data from
            // the same source.
            if (dtaRsRuteSection != null)
            {
                favoriteData.JEkiCd = dtaRsRuteSection.JEkiCd;
            }
            if (dtaRsRuteSection != null)
            {
                favoriteData.KEkiCd = dtaRsRuteSection.KEkiCd;
            }
        } else if (dtaScrStt.JoshahenkoKbn == "2" || dtaScrStt.BusinessKbn == "3")
        {
            // Reached when JoshahenkoKbn is "2", whatever ReservationKbn is, or when BusinessKbn
            // is "3" and the first branch failed. The codes come from the first outbound
            // reservation section, whose properties are spelled JekiCd and KekiCd.
            if (dtaNaDtilSection != null)
            {
                favoriteData.JEkiCd = dtaNaDtilSection.JekiCd;
            }
            if (dtaNaDtilSection != null)
            {
                favoriteData.KEkiCd = dtaNaDtilSection.KekiCd;
            }
        }
        // DtaRSRsltの経路情報の区間情報
        if (dtaRsRsltSection != null)
        {
            // Station names, train name and times come from the route result whatever DtaScrStt
            // holds, independent of which branch supplied the station codes.
            favoriteData.JEkiMei = dtaRsRsltSection.DepartEki;
        }
        if (dtaRsRsltSection != null)
        {
            favoriteData.KEkiMei = dtaRsRsltSection.ArrivalEki;
        }
        if (dtaRsRsltSection != null)
        {
            favoriteData.TrainName = dtaRsRsltSection.RosenTrainName;
        }
        // DtaRSRsltの経路情報のハイグレード列車
        if (dtaRsRsltHcTrain?.Train != null)
        {
            // A missing or empty train number gives 0; any other text goes through the same
            // tolerant conversion used for Joge below.
            favoriteData.TrainNo = string.IsNullOrEmpty(dtaRsRsltHcTrain.Train.TrainNo) ? 0 : dtaRsRsltHcTrain.Train.TrainNo.ToInt();
        }
        // DtaRSRsltの経路情報の区間情報
        if (dtaRsRsltSection != null)
        {
            favoriteData.DepartureTime = dtaRsRsltSection.DepartTHHMM;
        }
        if (dtaRsRsltSection != null)
        {
            favoriteData.ArrivalTime = dtaRsRsltSection.ArrivalTHHMM;
        }
        // DtaRSRsltの経路情報のハイグレード列車
        if (dtaRsRsltHcTrain?.Facility != null)
        {
            // The four seat-attribute fields are copied together from the first result HcTrain's
            // facility; without that facility all four keep their defaults.
            favoriteData.TravelClassType = dtaRsRsltHcTrain.Facility.SetsubiSbt;
        }
        if (dtaRsRsltHcTrain?.Facility != null)
        {
            favoriteData.SmokingSeatType = dtaRsRsltHcTrain.Facility.Kinkitu;
        }
        if (dtaRsRsltHcTrain?.Facility != null)
        {
            favoriteData.ExtraFacilityType = dtaRsRsltHcTrain.Facility.KosituFutai;
        }
        if (dtaRsRsltHcTrain?.Facility != null)
        {
            favoriteData.FloorType = dtaRsRsltHcTrain.Facility.GoshaSkbt;
        }

        // DtaOKKrstのお得区間適用リスト
        if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn != "2" && dtaOkKrst.OtokyuKaiinNos != null && dtaOkKrst.OtokyuKaiinNos.Length > 0)
        {
            // WaribikiBunrui becomes "1" only when the first member number is non-empty. Later
            // entries are not checked, and no other value is ever set here.
            if (!string.IsNullOrEmpty(dtaOkKrst.OtokyuKaiinNos[0].OtokyuKaiinNo))
            {
                favoriteData.WaribikiBunrui = "1";
            }
        }
        else if (dtaScrStt.JoshahenkoKbn == "2" || dtaScrStt.BusinessKbn == "3")
        {
            // Same rule in the other branch, but the number comes from the first HolidayClub entry
            // of the reservation details.
            if (dtaNaDtil.HolidayClub != null && dtaNaDtil.HolidayClub.Length > 0 && !string.IsNullOrEmpty(dtaNaDtil.HolidayClub[0].OtokyuNo))
            {
                favoriteData.WaribikiBunrui = "1";
            }

        }
        // DtaRSRouteの経路情報の区間情報のハイグレード列車
        if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn != "2")
        {
            if (dtaRsRuteHcTrainFacility != null)
            {
                // Uses the facility chosen earlier from the seat request or the first seat
                // selection.
                favoriteData.GranClassType = dtaRsRuteHcTrainFacility.GcSkbt;
            }
            // DtaFOBItmの運賃情報
            if (dtaFOBItm?.Fobitm?.ExTickets != null && dtaFOBItm.Fobitm?.ExTickets.Length > 0 && dtaFOBItm.Fobitm?.ExTickets[0].ExFacilities != null && dtaFOBItm.Fobitm?.ExTickets[0].ExFacilities.Length > 0)
            {
                // Takes the discount name of the first fare facility on the first ex-ticket of
                // DtaFOBItm; a null or empty array at any level leaves WaribikiShubetsu unset.
                favoriteData.WaribikiShubetsu = dtaFOBItm.Fobitm.ExTickets[0].ExFacilities[0].KiwariWamei;
            }
            if (dtaRsRuteSection?.HcTrain?.Train != null)
            {
                favoriteData.RouteName = dtaRsRuteSection.HcTrain.Train.TrainSbtName;
            }
            // DtaRSRouteの経路情報の別途券情報
            if (dtaRsRuteExTicket != null)
            {
                // In this branch OtokyusyoFlg, RyoukinWaribiki and RyoukinKikakuCd all come from
                // the first ex-ticket of the outbound route. The other branch takes the flag from
                // the matched payment and the two fare values from the section.
                favoriteData.OtokyusyoFlg = dtaRsRuteExTicket.OtokyuSyoKbn;
            }
            // DtaRSRouteの経路情報の別途券情報の別途
            if (dtaRsRuteExTicket != null)
            {
                favoriteData.RyoukinWaribiki = dtaRsRuteExTicket.RyoWB;
            }
            // DtaRSRouteの経路情報の別途券情報の別途
            if (dtaRsRuteExTicket != null)
            {
                favoriteData.RyoukinKikakuCd = dtaRsRuteExTicket.RyoKikakuCd;
            }
            // DtaRSRouteの経路情報の区間情報の輸送機関
            if (dtaRsRuteSection?.HcTrain?.Frame != null)
            {
                // Frame kind and number are copied only when the first outbound section has a
                // high-grade train with a frame.
                favoriteData.WakuShu = dtaRsRuteSection.HcTrain.Frame.WkShu;
            }
            if (dtaRsRuteSection?.HcTrain?.Frame != null)
            {
                favoriteData.WakuNo = dtaRsRuteSection.HcTrain.Frame.WakuNo;
            }
        }
        else if (dtaScrStt.JoshahenkoKbn == "2" || dtaScrStt.BusinessKbn == "3")
        {
            // DtaNADtilの予約情報の区間情報
            if (dtaNaDtilSection != null && dtaNaDtilSection.Facility != null)
            {
                // Here GranClassType comes from the section's own facility, not from the
                // seat-request/seat-selection choice used in the first branch.
                favoriteData.GranClassType = dtaNaDtilSection.Facility.GcSkbt;
            }
            if (dtaNaDtilPayment != null)
            {
                favoriteData.OtokyusyoFlg = dtaNaDtilPayment.OtokyusyoFlg;
            }
            if (dtaNaDtilSection != null)
            {
                favoriteData.WaribikiShubetsu = dtaNaDtilSection.WbSbt;
            }
            if (dtaNaDtilSection != null)
            {
                favoriteData.RouteName = dtaNaDtilSection.ReshaSbtKanji;
            }
            if (dtaNaDtilSection != null)
            {
                favoriteData.RyoukinWaribiki = dtaNaDtilSection.RyoukinWaribiki;
            }
            if (dtaNaDtilSection != null)
            {
                favoriteData.RyoukinKikakuCd = dtaNaDtilSection.RyoukinKikakucd;
            }

            // DtaNADtilの予約情報の区間情報の輸送機関
            if (dtaNaDtilSection?.Frame != null)
            {
                favoriteData.WakuShu = dtaNaDtilSection.Frame.WkSyu;
            }
            if (dtaNaDtilSection?.Frame != null)
            {
                favoriteData.WakuNo = dtaNaDtilSection.Frame.WakuNo;
            }
        }

        // DtaICAtrsの付加ステータス情報（複数件，付加処理結果="1"（正常付加）or "5"（処理済み（同水準））"以外）
        if (!(dtaIcAtrs.AttachStatusInfos?.Any(x => x.Status != "1" && x.Status != "5") ?? false))
        {
            // DtaICAtchのお客様情報の複数件
            if (dtaIcAtch.Passengers != null && dtaIcAtch.Passengers.Length > 0)
            {
                // This block runs when no attach status is other than "1" or "5". A null status
                // list makes ?.Any yield null, which ?? turns into false and ! into true. An empty
                // list makes Any return false. Both cases still copy passengers, while a single
                // status "3" skips every IC field.
                favoriteData.Idi = dtaIcAtch.Passengers[0].Idi;
                // IdiKbn is 1 only when JininKbn is exactly "1"; any other value, null included,
                // gives 0.
                favoriteData.IdiKbn = dtaIcAtch.Passengers[0].JininKbn == "1" ? 1 : 0;
                // The nickname is found by matching the IC id against the user's registered cards;
                // a missing card list or no match gives an empty string rather than null.
                favoriteData.IdiAisho = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaIcAtch.Passengers[0].Idi)?.Aisho ?? string.Empty;
            }
            // Passengers are copied by position into six numbered slots, indexes 0 through 5. A
            // seventh or later passenger has no slot and is dropped, and slots past the array
            // length keep their defaults. Example: three passengers fill Idi, Idi1 and Idi2 only.
            if (dtaIcAtch.Passengers != null && dtaIcAtch.Passengers.Length > 1)
            {
                favoriteData.Idi1 = dtaIcAtch.Passengers[1].Idi;
                favoriteData.IdiKbn1 = dtaIcAtch.Passengers[1].JininKbn == "1" ? 1 : 0;
                favoriteData.IdiAisho1 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaIcAtch.Passengers[1].Idi)?.Aisho ?? string.Empty;
            }
            if (dtaIcAtch.Passengers != null && dtaIcAtch.Passengers.Length > 2)
            {
                favoriteData.Idi2 = dtaIcAtch.Passengers[2].Idi;
                favoriteData.IdiKbn2 = dtaIcAtch.Passengers[2].JininKbn == "1" ? 1 : 0;
                favoriteData.IdiAisho2 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaIcAtch.Passengers[2].Idi)?.Aisho ?? string.Empty;
            }
            if (dtaIcAtch.Passengers != null && dtaIcAtch.Passengers.Length > 3)
            {
                favoriteData.Idi3 = dtaIcAtch.Passengers[3].Idi;
                favoriteData.IdiKbn3 = dtaIcAtch.Passengers[3].JininKbn == "1" ? 1 : 0;
                favoriteData.IdiAisho3 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaIcAtch.Passengers[3].Idi)?.Aisho ?? string.Empty;
            }
            if (dtaIcAtch.Passengers != null && dtaIcAtch.Passengers.Length > 4)
            {
                favoriteData.Idi4 = dtaIcAtch.Passengers[4].Idi;
                favoriteData.IdiKbn4 = dtaIcAtch.Passengers[4].JininKbn == "1" ? 1 : 0;
                favoriteData.IdiAisho4 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaIcAtch.Passengers[4].Idi)?.Aisho ?? string.Empty;
            }
            if (dtaIcAtch.Passengers != null && dtaIcAtch.Passengers.Length > 5)
            {
                favoriteData.Idi5 = dtaIcAtch.Passengers[5].Idi;
                favoriteData.IdiKbn5 = dtaIcAtch.Passengers[5].JininKbn == "1" ? 1 : 0;
                favoriteData.IdiAisho5 = dtuUser.SuicaCards?.FirstOrDefault(x => x.IDi == dtaIcAtch.Passengers[5].Idi)?.Aisho ?? string.Empty;
            }
        }
        // DtaOKKrstのお得区間適用リスト
        if (dtaScrStt.ReservationKbn == "0" && dtaScrStt.JoshahenkoKbn != "2" && dtaOkKrst.OtokyuKaiinNos != null && dtaOkKrst.OtokyuKaiinNos.Length > 0)
        {
            // Up to six member numbers are copied by position into OtokyuNo through OtokyuNo5;
            // entries beyond the sixth are ignored.
            if (dtaOkKrst.OtokyuKaiinNos.Length > 0)
            {
                favoriteData.OtokyuNo = dtaOkKrst.OtokyuKaiinNos[0].OtokyuKaiinNo;
            }
            if (dtaOkKrst.OtokyuKaiinNos.Length > 1)
            {
                favoriteData.OtokyuNo1 = dtaOkKrst.OtokyuKaiinNos[1].OtokyuKaiinNo;
            }
            if (dtaOkKrst.OtokyuKaiinNos.Length > 2)
            {
                favoriteData.OtokyuNo2 = dtaOkKrst.OtokyuKaiinNos[2].OtokyuKaiinNo;
            }
            if (dtaOkKrst.OtokyuKaiinNos.Length > 3)
            {
                favoriteData.OtokyuNo3 = dtaOkKrst.OtokyuKaiinNos[3].OtokyuKaiinNo;
            }
            if (dtaOkKrst.OtokyuKaiinNos.Length > 4)
            {
                favoriteData.OtokyuNo4 = dtaOkKrst.OtokyuKaiinNos[4].OtokyuKaiinNo;
            }
            if (dtaOkKrst.OtokyuKaiinNos.Length > 5)
            {
                favoriteData.OtokyuNo5 = dtaOkKrst.OtokyuKaiinNos[5].OtokyuKaiinNo;
            }
        }
        else if (dtaScrStt.JoshahenkoKbn == "2" || dtaScrStt.BusinessKbn == "3")
        {
            // DtaNADtilのホリデー・クラブ
            if (dtaNaDtil.HolidayClub != null && dtaNaDtil.HolidayClub.Length > 0)
            {
                // Same positional copy of up to six numbers, taken here from the HolidayClub
                // entries.
                if (dtaNaDtil.HolidayClub.Length > 0)
                {
                    favoriteData.OtokyuNo = dtaNaDtil.HolidayClub[0].OtokyuNo;
                }
                if (dtaNaDtil.HolidayClub.Length > 1)
                {
                    favoriteData.OtokyuNo1 = dtaNaDtil.HolidayClub[1].OtokyuNo;
                }
                if (dtaNaDtil.HolidayClub.Length > 2)
                {
                    favoriteData.OtokyuNo2 = dtaNaDtil.HolidayClub[2].OtokyuNo;
                }
                if (dtaNaDtil.HolidayClub.Length > 3)
                {
                    favoriteData.OtokyuNo3 = dtaNaDtil.HolidayClub[3].OtokyuNo;
                }
                if (dtaNaDtil.HolidayClub.Length > 4)
                {
                    favoriteData.OtokyuNo4 = dtaNaDtil.HolidayClub[4].OtokyuNo;
                }
                if (dtaNaDtil.HolidayClub.Length > 5)
                {
                    favoriteData.OtokyuNo5 = dtaNaDtil.HolidayClub[5].OtokyuNo;
                }
            }
        }
        // DtaPYDtilの支払詳細追加情報
        if (dtaPyDtil.AdditionalInfo != null)
        {
            // CardCnt is copied only when additional payment info exists; otherwise it keeps the
            // FavoriteData default.
            favoriteData.CardCnt = dtaPyDtil.AdditionalInfo.CardCnt;
        }
        // DtaSVDate予約完了画面のサーバー日時
        favoriteData.UpdateTime = localDataStore.GetDataStore<DtaSVDate>().SvDate;
        // DtaRSRsltの経路情報のハイグレード列車
        if (dtaRsRsltHcTrain?.Train != null && !string.IsNullOrEmpty(dtaRsRsltHcTrain.Train.TrainNo) && dtaRsRsltHcTrain.Train.TrainNo.ToInt() == 0)
        {
            // Joge is kept only when the train number text is non-empty and converts to 0, the
            // same case in which TrainNo above was set to 0 from a non-empty value. A number
            // converting to 123 gives null, and so does a missing or empty number.
            favoriteData.Joge = dtaRsRsltHcTrain.Train.Joge;
        }
        else
        {
            favoriteData.Joge = null;
        }
        if (dtaRsRsltHcTrain?.Train != null)
        {
            // TrainKana takes the train's TrainName, while TrainName above came from the section's
            // RosenTrainName.
            favoriteData.TrainKana = dtaRsRsltHcTrain.Train.TrainName;
        }
        // 予約完了画面の発券方法ラベル表示文言
        switch (EntScreenData.TextTicketingMethod)
        {
            // Only two label texts map to a KippuKbn; any other text leaves KippuKbn at the
            // FavoriteData default.
            case TEXT_TICKET_METHOD_2:
                favoriteData.KippuKbn = "2";
                break;
            case TEXT_TICKET_METHOD_3:
                favoriteData.KippuKbn = "3";
                break;
            default:
                break;
            
        }
        // A new DtuSdfvrt holding just this record is handed to the store in one call at the end.
        // If anything above throws, this method stores nothing.
        localDataStore.SetDataStore<DtuSdfvrt>(new DtuSdfvrt { FavoriteDatas = [favoriteData] });
    }

    /// <summary>
    /// []DSAJS113.DtaPYDtilローカルのデータを更新する
    /// </summary>
    public void UpdateDtaPYDtil()
    {
        // The payment details are loaded, edited in place and written back in a single call at the
        // end, so the receipt and additional-info changes are stored together.
        var dtaPyDtil = localDataStore.GetDataStore<DtaPYDtil>();
        var dtaRlInfo = localDataStore.GetDataStore<DtaRLInfo>();

        // DtaRLInfoの領収書情報
        ReceiptInfo dtaRlInfoReceiptInfo = null;
        // Only the first receipt entry is used; a null or empty array means no receipt number is
        // written.
        if (dtaRlInfo.ReceiptInfo != null && dtaRlInfo.ReceiptInfo.Length > 0)
        {
            dtaRlInfoReceiptInfo = dtaRlInfo.ReceiptInfo[0];
        }

        if (dtaPyDtil.Receipts != null && dtaPyDtil.Receipts.Length > 0)
        {
            // DtaRLInfoの領収書情報の書式別パラメータの領収書番号
            if (dtaRlInfoReceiptInfo != null)
            {
                // When receipts already exist, only the first one's UkeNo is replaced; its other
                // fields and any further receipts stay as they were.
                dtaPyDtil.Receipts[0].UkeNo = dtaRlInfoReceiptInfo.ReceiptNumber;
            }
        }
        else
        {
            // DtaRLInfoの領収書情報の書式別パラメータの領収書番号
            if (dtaRlInfoReceiptInfo != null)
            {
                // With no receipts, a one-element array holding only the number is created. If the
                // receipt info is missing too, Receipts keeps its null or empty value.
                dtaPyDtil.Receipts = [new Receipt { UkeNo = dtaRlInfoReceiptInfo.ReceiptNumber }];
            }
        }
        
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        var dtaSokiVacCond = localDataStore.GetDataStore<DtaSokiVacCond>();
        
        // DtaPYDtilの支払詳細追加情報
        if (dtaScrStt.ReservationKbn == "3")
        {
            // Train-group and reason codes are copied only for ReservationKbn "3", and only into
            // an AdditionalInfo that already exists; none is created here.
            if (dtaPyDtil.AdditionalInfo != null)
            {
                // Only the first train-group number, TrainGroupno1, is taken from the vacancy
                // condition.
                dtaPyDtil.AdditionalInfo.TrainGroupNo = dtaSokiVacCond.TrainGroupno1;
                dtaPyDtil.AdditionalInfo.RsnCd = dtaSokiVacCond.RsnCd;
            }
        }
        localDataStore.SetDataStore<DtaPYDtil>(dtaPyDtil);
    }

	void SetDtaScreen()
    {
		// A fresh DtaScreen is stored, so any field not set here takes its default instead of a
		// value from a previous screen.
		DtaScreen dtaScreen = new DtaScreen();
		// The previous screen id is the transition parent recorded in DtaScrStt; the executing id
		// is this screen's own code.
		dtaScreen.PrevScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
		dtaScreen.IfExecSscreenId = "DSAJS113";
		localDataStore.SetDataStore<DtaScreen>(dtaScreen);
	}
}
