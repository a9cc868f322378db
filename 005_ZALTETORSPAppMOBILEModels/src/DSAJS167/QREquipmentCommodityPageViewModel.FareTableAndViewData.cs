/*
 * Builds the fare and display data for the QR equipment commodity page. GetKiwariDataTableNotLatch
 * joins a ticket's fare facilities with the locally stored discount display table, sorts the rows
 * and passes them to GetVacancySeatInfomationNonLatch. SectionExtract and TicketExtract narrow a
 * section's seat facilities and a ticket's fare facilities to those matching a reservation's
 * sections. They write the narrowed array back onto the object they were given and return it, or
 * null when nothing matched. IsFullSeats scans sections for a full frame, and CreateShowViewData
 * assembles the screen entity from stored conditions and the page's fields. SelectQuick narrows
 * InnerData to the stored favourite, or returns null after an alert.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;


namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS167
{
    public partial class QREquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        /// <summary>QR割引情報取得</summary>
        /// <param name="exTicket">DtaItems.ExTicket[0]</param>
        /// <param name="isOfficeSeat">座席管理システムを使用した表示区分</param>
        /// <returns>QR割引駅データ</returns>
        private List<QRRyokinWaribikiDataType> GetKiwariDataTableNotLatch(ItemsExTicket exTicket, bool isOfficeSeat)
        {
            List<QRRyokinWaribikiDataType> kiwariData = new List<QRRyokinWaribikiDataType>();

            // 割引区分を半角スペース削除し、ビューの動きに合わせる。
            List<Kiwaridisp> kiwaridispList = new List<Kiwaridisp>();
            // Half-width spaces are stripped from every discount table row before the join, so a
            // stored code such as "1 " can equal a facility's "1". The returned records themselves
            // are changed, and Kiwarikbn must be non-null here because Replace is called on it.
            foreach (var record in localDataBase.GetDataTable<Kiwaridisp>())
            {
                record.Kiwarikbn = record.Kiwarikbn.Replace(" ", "");
                kiwaridispList.Add(record);
            }

            // 料金企割区分のnull値を「0」に修正
            foreach (var facility in exTicket.ExFacilities)
            {
                // After the Replace above, no table row carries a null code, so a facility with a
                // null code could never join. Writing "0" lets it match rows coded "0", and the
                // change stays on the ticket's own facility objects.
                if (facility.RyoKiwariKbn == null)
                {
                    facility.RyoKiwariKbn = "0";
                }
            }

            // インナージョインで抽出
            var queryKiwari = from exFacility in exTicket.ExFacilities.ToList()
                              join kiwaridisp in kiwaridispList
                              on
                              new
                              {
                                  // The join compares two anonymous objects, which are equal only
                                  // when both the discount code and the planned-ticket code match.
                                  // The member names id1 and id2 must be identical on both sides
                                  // for the types to unify. A facility with no matching row is
                                  // dropped, and one that matches two rows yields two results.
                                  id1 = exFacility.RyoKiwariKbn,
                                  id2 = exFacility.RyoKikakuCd
                              }
                              equals
                              new
                              {
                                  id1 = kiwaridisp.Kiwarikbn,
                                  id2 = kiwaridisp.Kikakucd
                              }
                              select new QRRyokinWaribikiDataType
                              {
                                  // Each result row combines the route numbers and latch flag from
                                  // the ticket, the fares and points from the facility, and the
                                  // rate and display names from the matched discount row.
                                  Hyoujijun = exFacility.Hyoujijun,
                                  RosenNoB = exTicket.RosenB,
                                  RosenNoE = exTicket.RosennE,
                                  LatchFlag = exTicket.LatchFlg,
                                  SeSyubetu1 = exFacility.SeSyubetu1,
                                  SeSyubetu2 = exFacility.SeSyubetu2,
                                  SeSyubetu3 = exFacility.SeSyubetu3,
                                  RyoWbSbt = exFacility.RyoWbSbt,
                                  JoryoIttai = exFacility.JoryoIttai,
                                  RyoKiwariKbn = exFacility.RyoKiwariKbn,
                                  WkShu = exFacility.WkShu,
                                  WakuNo = exFacility.WakuNo,
                                  AdultRyo = exFacility.AdultRyo,
                                  ChildRyo = exFacility.ChildRyo,
                                  JoryoittaiAdult = (BusinessCommon.Share.Functions.Toint(exFacility.JoryoittaiAdult)),
                                  JoryoittaiChild = (BusinessCommon.Share.Functions.Toint(exFacility.JoryoittaiChild)),
                                  UsePAdult = exFacility.UsePAdult,
                                  UsePChild = exFacility.UsePChild,
                                  GetPAdult = exFacility.GetPAdult,
                                  GetPChild = exFacility.GetPChild,
                                  Kiwarikbn = kiwaridisp.Kiwarikbn,   // 割引区分
                                  OtokyuSyoKbn = exFacility.OtokyuSyoKbn,
                                  Kikakucd = kiwaridisp.Kikakucd,       // 企画券ｺｰﾄﾞ
                                  Waribikiritsugaku = kiwaridisp.Waribikiritsugaku,      // 割引率額
                                  Kiwaridispshortname = kiwaridisp.Kiwaridispshortname, // 割引表示名称
                                  Kiwaridispname = kiwaridisp.Kiwaridispname // 割引表示名称
                              };

            // クエリーでいったんリスト化
            var kiwariEntities = queryKiwari.ToList();

            // 「表示順」順に種別料金表のリストを作成
            var kiwariDataSource = (from ret in kiwariEntities
                                    orderby ret.Hyoujijun, ret.Waribikiritsugaku descending
                                    select ret)
                                    .ToList();
            // The rows are ordered by Hyoujijun ascending, with ties put largest Waribikiritsugaku
            // first. isOfficeSeat is passed through unchanged, and the list
            // GetVacancySeatInfomationNonLatch builds from these rows is what this method returns.
            return GetVacancySeatInfomationNonLatch(kiwariDataSource, isOfficeSeat);
        }

        /// <summary>
        /// 区画抜粋
        /// </summary>
        /// <param name="reservation">NADtilReservationの閉塞時の予約</param>
        /// <param name="itmSection">DtaItemsのSections</param>
        /// <returns>判定結果後のDtaItemsのSectionsのデータ</returns>
        private static ItemsSection SectionExtract(NADtilReservation reservation, ItemsSection itmSection)
        {

            // Matches accumulate across all reservation sections, so a seat facility that
            // satisfies two reservation sections is added twice.
            List<ItemsFacility> matchedFacilities = new List<ItemsFacility>();

            // A null Sections is logged with the stack trace instead of thrown. The list then
            // stays empty, so the method returns null.
            if(reservation.Sections == null){
                ConsoleLog.WriteLine("NADtilSections are Null at SectionExtract(). ScreenID: DSAJS167");
                ConsoleLog.WriteLine(Environment.StackTrace);
            }else{

                // The StrainSkbt test does not depend on the loop variable. When itmSection's
                // StrainSkbt is not "1", no reservation section can match and the result is null.
                var nadtilSectionDataList = reservation.Sections.ToList();

                // 同じ列車内の区画情報を取り出す（分割対象）
                foreach(var nadtilRsvSection in nadtilSectionDataList)
                {
                    // 列車整差区分が「1:整差列車」、且つ、INパラ.区画通の区画No.JEki-CDとDTA.本予約.DtaDtilReservation.Sections.JEkiCDが一致				
                    if (itmSection.StrainSkbt == "1" && nadtilRsvSection.JekiCd == itmSection.JEkkiCd && nadtilRsvSection.KekiCd == itmSection.KEkiCd)
                    {
                        // A null Facilities is logged and skipped once for each reservation
                        // section that matched the station codes.
                        if(itmSection.Facilities == null){
                            ConsoleLog.WriteLine("ItemsFacilities are Null at SectionExtract(). ScreenID: DSAJS167");
                            ConsoleLog.WriteLine(Environment.StackTrace);
                        }else{
                            var itmSectionFacilityDataList = itmSection.Facilities.ToList();

                            // A facility is kept only when its equipment type, private-room extra
                            // and GcSkbt all equal the reservation section's Facility values. When
                            // Facility is null, each ?. yields null, so only facilities whose
                            // three fields are null pass.
                            foreach(var itmSectionFacilityData in itmSectionFacilityDataList)
                            {
                                // nadtilRsvSection.Facility.SetsubiSbt(設備種別区分)と座席情報.設備種別区分が一致
                                if (nadtilRsvSection.Facility?.SetsubiSbt == itmSectionFacilityData.SeShubetu) 
                                {
                                    // nadtilRsvSection.Facility.KosituFutai(個室付帯)と座席情報.付帯が一致
                                    if (nadtilRsvSection.Facility?.KosituFutai == itmSectionFacilityData.Incidental) 
                                    {
                                        // nadtilRsvSection.Facility.GcSkbt(グランクラス種別)と座席情報.グランクラス種別が一致
                                        if (nadtilRsvSection.Facility?.GcSkbt == itmSectionFacilityData.GcSkbt) 
                                        {
                                            matchedFacilities.Add(itmSectionFacilityData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // 該当区画が無ければ終了
            if (matchedFacilities.Count == 0)
            {
                // Null, rather than a section with an empty Facilities array, is how callers learn
                // that nothing matched.
                return null;
            }
            else
            {
                //  区画情報を抜き出したデータに設定し直す
                itmSection.Facilities = matchedFacilities.ToArray();
            }
            // The same itmSection object is returned with Facilities replaced by the matches, so
            // the facilities it held before this call are no longer on it.
            return itmSection;
        }

        /// <summary>
        /// 料金抜粋
        /// </summary>
        /// <param name="reservation">閉塞時の予約</param>
        /// <param name="itmTicket">ItemsExTicket</param>
        /// <returns>判定結果後のItemsExTicketのデータ</returns>
        private static ItemsExTicket TicketExtract(NADtilReservation reservation, ItemsExTicket itmTicket)
        {
            // Works like SectionExtract, but matches on the station codes alone with no StrainSkbt
            // condition. It then compares equipment type, fare discount type and planned-ticket
            // code.
            List<ItemsExFacility> matchedFacilities = new List<ItemsExFacility>();
            
            // A null Sections is logged and leaves the list empty, so null is returned.
            if(reservation.Sections == null){
                ConsoleLog.WriteLine("NADtilSections are Null at TicketExtract(). ScreenID: DSAJS167");
                ConsoleLog.WriteLine(Environment.StackTrace);
            }else{

                var nadtilSectionDataList = reservation.Sections.ToList();

                // 同じ区間内の料金を取り出す
                foreach(var nadtilRsvSection in nadtilSectionDataList)
                {
                    // The pair of departure and arrival station codes must equal the ticket's; a
                    // section matching only one end is ignored.
                    if (nadtilRsvSection.JekiCd == itmTicket.JEkico && nadtilRsvSection.KekiCd == itmTicket.KEkiCd)
                    {
                        // A null ExFacilities is logged and skipped for each matching reservation
                        // section, and the method then returns null.
                        if(itmTicket.ExFacilities == null){
                            ConsoleLog.WriteLine("ItemsExFacilities are Null. ScreenID: DSAJS167");
                            ConsoleLog.WriteLine(Environment.StackTrace);
                        }else{

                            var itmTicketExFacilityDataList = itmTicket.ExFacilities.ToList();

                            foreach(var itmTicketExFacilityData in itmTicketExFacilityDataList)
                            {
                                // With a null Facility, SetsubiSbt reads as null, so only fare
                                // facilities whose SeSyubetu1 is null can pass the first test.
                                if (nadtilRsvSection.Facility?.SetsubiSbt == itmTicketExFacilityData.SeSyubetu1 && nadtilRsvSection.RyoukinWaribiki == itmTicketExFacilityData.RyoWbSbt && nadtilRsvSection.RyoukinKikakucd == itmTicketExFacilityData.RyoKikakuCd)
                                {
                                    matchedFacilities.Add(itmTicketExFacilityData);
                                }
                            }
                        }
                    }
                }
            }

            // 該当料金が無ければ終了
            if (matchedFacilities.Count == 0)
            {
                // Null signals that no fare facility matched any reservation section.
                return null;
            }
            else
            {
                //  料金区間を抜き出したデータに設定し直す
                itmTicket.ExFacilities = matchedFacilities.ToArray();
            }
            // The ticket passed in is returned with ExFacilities replaced by the matched entries,
            // duplicates included.
            return itmTicket;
        }

        /// <summary>
        /// 満席判定処理
        /// </summary>
        /// <param name="itmSections">区画リスト</param>
        /// <returns>true：満席、false：予約可能</returns>
        private static bool IsFullSeats(List<ItemsSection> itmSections)
        {
            // 満席の初期値
            var ret = false;

            // 区画情報リストから、座席情報リストを抜き出して満席をチェック
            foreach(var itmSection in itmSections)
            {
                // A section with null Facilities is logged and skipped rather than counted as
                // full. itmSections itself must be non-null for the foreach.
                if(itmSection.Facilities == null){
                    ConsoleLog.WriteLine("ItemsFacility are Null at IsFullSeats(). ScreenID: DSAJS167");
                    ConsoleLog.WriteLine(Environment.StackTrace);
                }else{
                        var itmSectionFacilityDataList = itmSection.Facilities.ToList();

                        foreach(var itmSectionFacilityData in itmSectionFacilityDataList )
                        {
                            // A facility with null Wakus is logged and contributes nothing to the
                            // result.
                            if(itmSectionFacilityData.Wakus == null){
                                ConsoleLog.WriteLine("Wakus are Null. ScreenID: DSAJS167");
                                ConsoleLog.WriteLine(Environment.StackTrace);
                            }else{
                                var itmSectionFacilityWakuDataList = itmSectionFacilityData.Wakus.ToList();

                                foreach(var itmSectionFacilityWakuData in itmSectionFacilityWakuDataList)
                                {
                                    // The first frame with VacantSeatStat "3" ends the scan with
                                    // true, so one such frame anywhere marks the whole list full.
                                    // An empty list, or one with no "3", reaches the final return
                                    // of false.
                                    if (itmSectionFacilityWakuData.VacantSeatStat == "3")
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                }
            }
            // 満席情報を返す
            return ret;
        }

        /// <summary>
        /// 表示用ビューデータを作成する
        /// </summary>
        /// <returns> 表示用ビューデータ</returns>
        private QREquipmentCommodityPageEntity CreateShowViewData()
        {
            // The entity is filled from the stored conditions in phCond, from the page's guide,
            // price and discount fields, and from the route data built below.
            var viewData = new QREquipmentCommodityPageEntity();

            // phCond is read once and reused. Later null checks on its members decide which fields
            // stay null.
            var phCond = localDataStore.GetDataStore<DtaPHCond>();

            viewData.QRTicketDepartureStationText = _departGuideDsp;
            viewData.QRTicketArrivalStationText = _arriveGuideDsp;
            viewData.QRTicketDepartureStationReturnText = _departGuideReturnDsp;
            viewData.QRTicketArrivalStationReturnText = _arriveGuideReturnDsp;

            // 往復区分が往復ではない場合　かつ　往路を確認してない場合　片道金額・往路金額をnullで渡す
            if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "2" && !localDataStore.GetDataStore<DtaTRList>().KaishiFlg.GetValueOrDefault())
            {
                // RoundTripKbn "2" with KaishiFlg false or null (GetValueOrDefault turns null into
                // false) shows the fixed constant price and hides both discount lists and the
                // return price.
                viewData.QRTicketPrice = STR_EQUIPMENT_ONEWARD_TICKET_PRICE;
                viewData.DiscountRateInformationAreaList = null;
                viewData.QRTicketReturnPrice = null;
                viewData.DiscountRateInformationAreaReturnList = null;
            }
            else
            {
                viewData.QRTicketPrice = _qrTicketPrice;
                viewData.DiscountRateInformationAreaList = _discountRateInfoList;
                // The return price and return discounts are shown only when RoundTripKbn is not
                // "1" and JudgeTicketOnewayInfo returns true. Otherwise only the outbound values
                // set above appear.
                if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1" || !JudgeTicketOnewayInfo())
                {
                    viewData.QRTicketReturnPrice = null;
                    viewData.DiscountRateInformationAreaReturnList = null;
                }
                else
                {
                    viewData.QRTicketReturnPrice = _qrTicketReturnPrice;
                    viewData.DiscountRateInformationAreaReturnList = _discountRateInfoReturnList;
                }
            }

            viewData.IsShowEmergencyMessage = false;
            viewData.Url = null;

            viewData.jEkiMei = phCond.JEkiMei;
            viewData.KEkiMei = phCond.KEkiMei;

            viewData.IsShowOufukuKubun = true;
            // 往復区分を格納
            // 片道
            if (phCond?.RoundTripType == null)
            {
                viewData.TextOufukuKubun = "片道 ";
            }
            // 往復
            else
            {
                viewData.TextOufukuKubun = "往復 ";
            }
            // Substring(0, 8) requires JousyaTimeOfUse to be non-null and at least 8 characters
            // (yyyyMMdd). A null JousyaTimeOfUse leaves the boarding date unset.
            viewData.BoardingDate = phCond.JousyaTimeOfUse != null ? BusinessCommon.Share.Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(), phCond.JousyaTimeOfUse.Substring(0, 8)) : null;
            // JousyaTimeOfUse must follow the yyyyMMddHHmmss layout. A value ending in 093000
            // shows as 09:30, and the escaped colon is written literally rather than read as a
            // time separator.
            viewData.BoardingTime = phCond.JousyaTimeOfUse != null ? BusinessCommon.Share.Functions.StringToDateTime(phCond.JousyaTimeOfUse, "yyyyMMddHHmmss").ToString("HH\\:mm") : null;
            // 到着時刻・出発時刻の表示有無区分の取得
            switch (phCond.HcKbn) {
                // Only "0" and "1" set SearchTimeConfigration; any other HcKbn leaves it at its
                // default.
                case "0":
                    viewData.SearchTimeConfigration = "出発時刻";
                    break;
                case "1":
                    viewData.SearchTimeConfigration = "到着時刻";
                    break;
                default:
                    break;
            }
            // 大人
            viewData.adult = (phCond.Adult == null) ? 0 : BusinessCommon.Share.Functions.Toint(phCond.Adult);
            // 小人
            viewData.child = (phCond.Child == null) ? 0 : BusinessCommon.Share.Functions.Toint(phCond.Child);

            EnableBottomButton(viewData, false);

            // The route area is built by CreateRosenAreaShowData and attached as it is.
            var routelist =  CreateRosenAreaShowData();
            viewData.RouteInformationAreaInfo = routelist;

            // The caution status is read only when the purchase is not ticket-only and
            // RoundTripKbn is "1". In all other cases IsShowCautionIcon keeps its default.
            if(!localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg && localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "1")
            {
                var obPath = localDataStore.GetDataStore<DtaOBRslt>().Obrslt?.Paths?.FirstOrDefault();
                if (obPath?.Sections == null)
                {
                    ConsoleLog.WriteLine("DTA.Path.Sections are Null at CreateShowViewData(). ScreenID: DSAJS167");
                    ConsoleLog.WriteLine(Environment.StackTrace);
                }else{

                    // Only the first section with StrainIsHcTrain "1" in the first path is
                    // examined; further such sections are ignored.
                    var hcTrainSections = obPath.Sections.ToList().Where(x => x.StrainIsHcTrain == "1").ToList();
                    var hcTrainSection = hcTrainSections.FirstOrDefault();

                    if( hcTrainSection != null)
                    {
                        if (hcTrainSection.YusoStatus != null)
                        {
                            // "1" and "2" are copied into SectionYusoStatus. Any other non-null
                            // YusoStatus still turns on the caution icon but leaves
                            // SectionYusoStatus unset.
                            if (hcTrainSection.YusoStatus == "1")
                            {
                                viewData.SectionYusoStatus = "1";
                            }

                            if (hcTrainSection.YusoStatus == "2")
                            {
                                viewData.SectionYusoStatus = "2";
                            }

                            viewData.IsShowCautionIcon = true;

                        }
                    }
                }
            }

            return viewData;
        }

        /// <summary>
        /// クイック購入
        /// </summary>
        private DtaItems SelectQuick()
        {
            //複数条件で絞った上で、要素のリストを返す。
            DtaItems items = null;
            
            // お気に入りデータ取得
            var favoritData = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas
                                .FirstOrDefault(x => (x.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo));

            // The favourite is the entry whose Id equals the stored FavoritNo. If none exists, the
            // method returns null without an alert.
            if (favoritData != null)
            {
                // Only the first ticket is ever examined. It either returns null or breaks after
                // building items.
                foreach (var ticket in InnerData.tickets)
                {
                    // 料金情報のお気に入りエリアに設定がある場合
                    var favoriteFacilities = ticket.ExFacilities.Where(fac =>
                        //お気に入りデータと料金情報サービスの設備の運賃を比較
                        favoritData.TravelClassType == fac.SeSyubetu1
                        && favoritData.RyoukinKikakuCd == fac.RyoKikakuCd
                        && favoritData.WakuShu == fac.WkShu
                        && favoritData.WakuNo == fac.WakuNo
                    );
                    // Where returns a deferred query, so Count() runs the filter here and the
                    // ToArray below runs it again. An empty match shows the stored comment message
                    // and aborts with null.
                    if (favoriteFacilities == null || favoriteFacilities.Count() == 0)
                    {
                        string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018153");
                        ShowDisplayAlert(message);
                        
                        return null;
                    }

                    // items wraps only this ticket, and its fare facilities are cut down to those
                    // matching the favourite's class, planned-ticket code and frame.
                    items = new DtaItems
                    {
                        ExTickets = new List<ItemsExTicket>() { ticket }.ToArray()
                    };
                    items.ExTickets[0].ExFacilities = favoriteFacilities.ToArray();
                    break;
                } 
                if(items != null)
                {
                    // When TravelClassType is "9", the seat-vacancy check is skipped entirely.
                    if (favoritData.TravelClassType != "9")
                    {
                        foreach (var section in InnerData.sections)
                        {
                            // In each section, the first facility matching the favourite's class,
                            // smoking, extra and GcSkbt fields supplies the frames to check. A
                            // section without such a facility, or with null Wakus, is passed over.
                            List<Waku> favoriteWakus = section.Facilities.Where(fac =>
                                //お気に入りデータと座席情報サービスの設備の運賃を比較
                                favoritData.TravelClassType == fac.SeShubetu
                                && favoritData.SmokingSeatType == fac.Kinkitu
                                && favoritData.ExtraFacilityType == fac.Incidental
                                && favoritData.GranClassType == fac.GcSkbt
                            ).FirstOrDefault()?.Wakus?.ToList();
                            if(favoriteWakus != null)
                            {
                                var favoriteWaku = favoriteWakus.Where(waku =>
                                    waku.WkShu == favoritData.WakuShu
                                    && waku.WakuNo == favoritData.WakuNo
                                ).FirstOrDefault();

                                // A favourite frame with VacantSeatStat "3", the value IsFullSeats
                                // treats as full, aborts the purchase with the same alert. A
                                // missing frame does not block it.
                                if(favoriteWaku != null && favoriteWaku.VacantSeatStat == "3")
                                {
                                    string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018153");
                                    ShowDisplayAlert(message);
                                    
                                    return null;
                                }
                            }
                        }
                    }

                    // InnerData.sections must hold at least one element, since index 0 is read
                    // directly below.
                    items.Sections = InnerData.sections.ToArray();
                    // Only the first section is narrowed to the favourite's facilities.
                    // Facilities[0] below is used only when at least one facility matches.
                    items.Sections[0].Facilities = InnerData.sections[0].Facilities.Where(fac =>
                        //お気に入りデータと座席情報サービスの設備の運賃を比較
                        favoritData.TravelClassType == fac.SeShubetu
                        && favoritData.SmokingSeatType == fac.Kinkitu
                        && favoritData.ExtraFacilityType == fac.Incidental
                        && favoritData.GranClassType == fac.GcSkbt
                    ).ToArray();
                    // 取り出したWakusの中をfavoritDataで取り出して、Itemsを返す
                    if (items.Sections[0].Facilities.Length > 0 && items.Sections[0].Facilities[0].Wakus != null)
                    {
                        // If no frame matches the favourite's WkShu and WakuNo, favoriteWaku is
                        // null and the list holds a single null entry.
                        List<Waku> narrowedWakus = new List<Waku>();
                        var favoriteWaku = items.Sections[0].Facilities[0].Wakus.Where(waku =>
                                    waku.WkShu == favoritData.WakuShu
                                    && waku.WakuNo == favoritData.WakuNo
                        ).FirstOrDefault();

                        narrowedWakus.Add(favoriteWaku);
                        items.Sections[0].Facilities[0].Wakus = narrowedWakus.ToArray();
                    }
                    }
            }
            // null means the quick purchase was aborted or no favourite was found. Otherwise items
            // holds one ticket and the narrowed sections.
            return items;
        }
    }
}
