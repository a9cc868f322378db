/*
 * Builds the Soki-mode data for the equipment and commodity selection screen and writes the user's
 * choice back to the shared local data store. CreateShowViewDataSoki reads the stored vacancy
 * result, search condition and item data into one route area, with a fee, points and a vacancy
 * icon for each equipment section. SetChoiceOtoKyuKbn matches a discounted route against stored ex
 * tickets to set the entity's otokyu kind. After a frame is selected, SetDtaObSokiItems and
 * SetDtcIfdataOpeLogSoki read the selected Waku1 from the first route area, so they must run after
 * the screen data exists and a selection has been made. Several helpers record this screen as the
 * transition parent or check Lastsearchcond rows against the current operation mode.
 */
using ZALTETOR.SPApp.MOBILE;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions;
using Table = ZALTETOR.SPApp.MOBILE.Common.DB.Table;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    /// <summary>
    /// 設備商品画面のViewModelクラス
    /// </summary>
    public partial class EquipmentCommodityPageViewModel : BusinessViewModel, ISuspendOrDelayCautionInfoDialog, ICommonErrorDialog
    {
        #region 「おとく旅」区分を設定する
        /// <summary>
        /// 「おとく旅」区分を設定する
        /// </summary>
        /// <param name="entity"></param>
        private void SetChoiceOtoKyuKbn(EquipmentCommodityPageEntity entity)
        {
            // Only routes whose StrainSkbt equals the Strain enum string count. The first of them
            // with DiscountAreaFlag set is used, and nothing happens when none is flagged or the
            // flagged route already has Discounts.
            var strainRoutes = entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.Strain));
            var entRouteInformation = strainRoutes.FirstOrDefault(x => x.DiscountAreaFlag);
            if (entRouteInformation != null && entRouteInformation.Discounts == null)
            {
                // 企画券情報の取得
                var seShubetu1 = string.Empty;
                // The three kind strings start empty and stay empty unless the span rules below
                // fill them, so the facility match then compares against empty strings.
                var seShubetu2 = string.Empty;
                var seShubetu3 = string.Empty;
                //対象路線を含む企画券を取得
                var extickets = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>().ExTickets;
                // A ticket applies when the route number lies in its inclusive RosenB..RosennE
                // range, and the first such ticket is taken. A null ticket list gives a null
                // ticket and skips the rest.
                var exTicket = extickets?.Where(x => x.RosenB <= entRouteInformation.RosenNo && entRouteInformation.RosenNo <= x.RosennE).FirstOrDefault();

                if (exTicket != null)
                {
                    // 3路線にまたがる企画券
                    if (exTicket.RosennE - exTicket.RosenB == 2)
                    {
                        // For a ticket spanning three routes, kinds are collected only when the
                        // discount route is the last in the range. For example, with RosenB 3 and
                        // RosennE 5, route 5 reads routes 3 and 4 as kinds 1 and 2 and itself as
                        // kind 3.
                        if (exTicket.RosennE == entRouteInformation.RosenNo)
                        {
                            seShubetu1 = GetWakuCollection(strainRoutes.FirstOrDefault(item => item.RosenNo == entRouteInformation.RosenNo - 2));
                            seShubetu2 = GetWakuCollection(strainRoutes.FirstOrDefault(item => item.RosenNo == entRouteInformation.RosenNo - 1));
                            seShubetu3 = GetWakuCollection(entRouteInformation);
                        }
                    }
                    // 2路線にまたがる企画券
                    else if (exTicket.RosennE - exTicket.RosenB == 1 && exTicket.RosennE == entRouteInformation.RosenNo)
                    {
                        // For a two-route ticket ending at this route, for example RosenB 4 and
                        // RosennE 5 with route 5, route 4 supplies kind 1 and route 5 supplies
                        // kind 2.
                        seShubetu1 = GetWakuCollection(strainRoutes.FirstOrDefault(item => item.RosenNo == entRouteInformation.RosenNo - 1));
                        seShubetu2 = GetWakuCollection(entRouteInformation);
                    }

                    var exFacilities = new List<ItemsExFacility>();
                    var reservedExFacility = new ItemsExFacility();

                    // The ticket's span decides how many kinds must match: three for a span of 2
                    // and two for a span of 1. Any other span leaves the list empty, so no
                    // facility is found.
                    if (exTicket.RosennE - exTicket.RosenB == 2)
                    {
                        exFacilities = exTicket.ExFacilities.Where(tic => (tic.SeSyubetu3 == seShubetu3 && tic.SeSyubetu2 == seShubetu2 && tic.SeSyubetu1 == seShubetu1)).ToList();
                    }
                    else if (exTicket.RosennE - exTicket.RosenB == 1)
                    {
                        exFacilities = exTicket.ExFacilities.Where(tic => (tic.SeSyubetu2 == seShubetu2 && tic.SeSyubetu1 == seShubetu1)).ToList();
                    }

                    // Among the matching facilities, the first whose RyoKikakuCd equals the
                    // route's reserved kikaku code is used.
                    reservedExFacility = exFacilities.Where(tic => tic.RyoKikakuCd == entRouteInformation.ReservedKikakuCode).FirstOrDefault();


                    //適用設備情報からおとく旅区分を設定する
                    if (reservedExFacility != null)
                    {
                        // ChoiceOtoKyuKbn is written only for the two listed otokyu kinds. Any
                        // other kind leaves the entity's value as it was.
                        if (reservedExFacility.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.OtokyuSofutore))
                        {
                            entity.ChoiceOtoKyuKbn = reservedExFacility.OtokyuSyoKbn;
                        }
                        else if (reservedExFacility.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.OtokyuKyoukotu))
                        {
                            entity.ChoiceOtoKyuKbn = reservedExFacility.OtokyuSyoKbn;
                        }
                    }
                }
            }
        }
        #endregion

        #region 空席照会経路情報画面データ作成-ソキ―
        /// <summary>
        /// Produces a fresh entity holding exactly one route area (index 1) for the single Soki
        /// route. Each equipment section becomes one facility with a single frame.
        /// </summary>
        private EquipmentCommodityPageEntity CreateShowViewDataSoki()
        {
            // All five stores are read without null checks, so each must already be populated.
            DtaSokiVacRst dtaSokiVacRst = localDataStore.GetDataStore<DtaSokiVacRst>();
            DtaSokiVacCond dtaSokiVacCond = localDataStore.GetDataStore<DtaSokiVacCond>();
            DtaObSokiVacRst obSokiVacRst = localDataStore.GetDataStore<DtaObSokiVacRst>();
            DtaSokiItems dtaSokiItems = localDataStore.GetDataStore<DtaSokiItems>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            EquipmentCommodityPageEntity entR107 = new EquipmentCommodityPageEntity();
            entR107.jEkiMei = dtaSokiVacRst.HatuEkimeiKanji;
            entR107.KEkiMei = dtaSokiVacRst.ChakuEkimeiKanji;
            entR107.IsShowOufukuKubun = false;
            //乗車日時条件画面の出発日
            DateTime joshaDate = new DateTime(dtaSokiVacCond.JoshaYy, dtaSokiVacCond.JoshaMm, dtaSokiVacCond.JoshaDd, dtaSokiVacCond.DeparTtHh, dtaSokiVacCond.DeparTtMm, 0);
            // The yyyyMMdd date goes through the date-relation table to get weekday and holiday
            // wording. The time shows as HH:mm, for example a 9:05 departure shows as 09:05.
            entR107.BoardingDate = EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Table.Daterelation>(), joshaDate.ToString("yyyyMMdd"));
            entR107.SearchTimeConfigration = "出発時刻";
            entR107.BoardingTime = joshaDate.ToString("HH\\:mm");
            entR107.adult = dtaSokiVacCond.AdultCnt;
            entR107.child = dtaSokiVacCond.ChildCnt;
            entR107.IsShowBtnChangeCondition = true;

            // Transport status comes from the first train entry only, so TrainInfoArray must have
            // at least one element.
            string yusoStatus = obSokiVacRst.ObSokiVacRst.TrainInfoArray[0].YusoStatus;
            //輸送状態表示をセットする
            if (Functions.IsYusoSyogai(yusoStatus))
            {
                entR107.IsYusoshogai = true;
                entR107.YusoStatus = yusoStatus;
            }
            //乗車日時情報
            DateTime rosenStart = new DateTime(dtaSokiItems.RosenInfo.JoshaYy, dtaSokiItems.RosenInfo.JoshaMm, dtaSokiItems.RosenInfo.JoshaDd, dtaSokiItems.RosenInfo.DeparttHh, dtaSokiItems.RosenInfo.DeparttMm, 0);

            //到着日時情報
            DateTime rosenEnd = new DateTime(dtaSokiItems.RosenInfo.JoshaYy, dtaSokiItems.RosenInfo.JoshaMm, dtaSokiItems.RosenInfo.JoshaDd, dtaSokiItems.RosenInfo.ArrivaltHh, dtaSokiItems.RosenInfo.ArrivaltMm, 0);

            RouteInformationAreaEntity rosenArea = new RouteInformationAreaEntity(1);
            rosenArea.DepartureStationTypeIcon = "route_departure_station_icon.png";

            // Direction colour depends on the first section's train type and the route's strain
            // kind, so SectionArray must be non-empty.
            rosenArea.PresentDirectionsColor = GetDirectionsColor(dtaSokiItems.SectionArray[0].StrainInfo.TrainSbt, dtaSokiItems.RosenInfo.STrainSkbn);

            rosenArea.DateTimeOfUse = rosenStart.ToString("HH\\:mm");	//行程の出発時刻

            rosenArea.DepartEkiName = dtaSokiItems.RosenInfo.DepartEki;
            rosenArea.RosenTrainName = dtaSokiItems.RosenInfo.RosenTrainName;
            rosenArea.StrainSkbt = dtaSokiItems.RosenInfo.STrainSkbn;

            if (Functions.IsYusoSyogai(yusoStatus))
            {
                //輸送状態をエンティティにセット
                rosenArea.IsSectionYusoshogai = true;
                rosenArea.SectionYusoStatus = yusoStatus;
                //輸送障害かつ出発時刻を過ぎている場合
                if (SubFunction.CheckOverDepatureTime(Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate), rosenStart))
                {
                    // The exceeded icon appears only during a transport disruption, and only when
                    // CheckOverDepatureTime judges the server date from DtaSVDate to be past the
                    // route's departure.
                    rosenArea.IsVisibleDepartureTimeExceededIcon = true;
                }
            }
            var sectionInfoList = new List<SectionArray>();

            // Operation mode "5" together with HikitsugiHgkSiteiUmu "1" takes its sections from
            // GetDiscountTransferSoki. Otherwise the stored SectionArray is used as is.
            if (dtaScrStt.OperationMode == "5" && dtaSokiVacCond.HikitsugiHgkSiteiUmu == "1")//割引引き継ぎ対応
            {
                sectionInfoList = GetDiscountTransferSoki();

            }
            //設備区間別の情報をそのまま使用する
            else
            {
                sectionInfoList = dtaSokiItems.SectionArray.ToList();
            }

            // Each section's SetsubiSbt chooses one of three facility slots in the switch below. A
            // later section of the same kind replaces the earlier one in that slot.
            foreach (var section in sectionInfoList)
            {
                var fac = new ResultFacilityIconFileNameAndTextName(section.StrainInfo.SetsubiSbt, section.StrainInfo.GcsKbt, section.StrainInfo.KosituFutai);
                var facilityInfo = new RouteInformationAreaEntity.FacilityInfo(1)
                {
                    SeShubetuIcon = fac.IconFileName,
                    SeShubetuTitle = fac.TextName,
                    SeShubetuComment = fac.SubText,
                };

                var waku = new RouteInformationAreaEntity.FacilityInfo.WakuInfo(section.StrainInfo.SetsubiSbt, 1)
                {
                    GcSkbtComment = facilityInfo.SeShubetuComment,
                    ShortNameForPercent = GetDiscountProduct(section.StrainInfo),
                    OtoKyuKbn = eRyowari.Nashi
                };
                // Vacancy status "1" gives a green circle and "2" a yellow triangle, and both keep
                // the frame selectable. Any other status shows not_set and goes through
                // InactiveIcon.
                switch (GetVacancySeatStatus(section.StrainInfo))
                {
                    case "1":
                        waku.SeatsVctIcon = "cycle_green.png";
                        waku.WakuIsEnabled = true;
                        break;
                    case "2":
                        waku.SeatsVctIcon = "yellow_triangle.png";
                        waku.WakuIsEnabled = true;
                        break;
                    default:
                        waku.SeatsVctIcon = "not_set.png";
                        InactiveIcon(waku);
                        break;
                }
                waku.KikakuCode = section.StrainInfo.KkCode;
                waku.KiwakiKbn = GetKiwariKbn(section.StrainInfo.TrainSbt);

                // The fee sums the ticket's adult and child unit prices plus the fare's adult and
                // child amounts. For example, 1,500 + 750 + 2,000 + 1,000 = 5,250 displays as
                // "5,250円". A missing JoshakenInfo counts as 0.
                var joshakenRate = 0;
                if (section.JoshakenInfo != null)
                {
                    //乗車券料金の合計
                    joshakenRate = section.JoshakenInfo.AdultUn + section.JoshakenInfo.ChildUn;
                }

                //料金の合計
                var cdReservationBaseRate = section.RyokinInfo.Adult + section.RyokinInfo.Child;

                //乗車券料金と料金を足して設備ごとの料金とする
                var wakuFeeValue = joshakenRate + cdReservationBaseRate;
                // Zero needs its own branch because the "#,###" format prints nothing for 0, which
                // would leave a bare "円".
                waku.TextForFeeLable = wakuFeeValue == 0 ? "-円" : wakuFeeValue.ToString("#,###円");
                // Points are the per-adult points times the adult count plus the per-child points
                // times the child count. For example, 30×2 + 15×1 = 75.
                waku.GetPoints = section.RyokinInfo.OtonaKakutokuYoteiPoint * dtaSokiVacCond.AdultCnt + section.RyokinInfo.KodomoKakutokuYoteiPoint * dtaSokiVacCond.ChildCnt;
                facilityInfo.Waku1 = waku;

                // Both flags are set inside the loop, so they stay false when the section list is
                // empty.
                rosenArea.IsVerticalEquipment = true;
                rosenArea.EquipmentProductArea1 = true;

                switch (section.StrainInfo.SetsubiSbt)
                {
                    case HAZA_KUBUN:
                        rosenArea.HazaFacility = facilityInfo;
                        break;
                    case ROZA_KUBUN:
                        rosenArea.RozaFacility = facilityInfo;
                        break;
                    case AZA_KUBUN:
                        rosenArea.AzaFacility = facilityInfo;
                        break;
                    default:
                        // An unknown equipment kind is only logged, and its facility does not
                        // appear on the screen.
                        ConsoleLog.WriteLine("SetsubiSbt not covered is " + section.StrainInfo.SetsubiSbt);
                        break;

                }
            }
            rosenArea.LastDateTimeOfArrival = rosenEnd.ToString("HH\\:mm");	//行程の到着時刻
            rosenArea.ArriveEkiName = dtaSokiItems.RosenInfo.ArrivalEki;
            rosenArea.LatchFlag = false;
            entR107.RouteInformationAreaInfo.Add(rosenArea);

            // The button text chosen here is compared again in SetDtcIfdataOpeLogSoki, where it
            // picks DSAJS108 or DSAJS112 as the next screen.
            if(SubFunction.CheckNormalReserveStart(localDataStore,localDataStore.GetDataStore<DtaSVDate>().SvDate, rosenStart.ToString("yyyyMMdd")))
            {
                entR107.BtnDisableSeatSelectionText = OPE_LOG_NEXT_SEAT_SELECTION_STRING;
            }
            else
            {
                entR107.BtnDisableSeatSelectionText = OPE_LOG_NEXT_SELECTION_STRING;
            }


            // Only the button whose text was set above is shown, and the plain seat-selection
            // button stays hidden.
            entR107.IsVisiableBtnDisableSeatSelection = true;
            entR107.IsVisiableBtnSeatSelection = false;

            return entR107;
        }
        #endregion

        #region 選択時の設備種別の情報表示（ラベル・アイコン）
        /// <summary>
        /// Only marks the given route area as selected; no label or icon changes are made here.
        /// </summary>
        private static void SetSelectedSeatStatus(RouteInformationAreaEntity rosenEntity)
        {
            rosenEntity.RosenIsSelected = true;
        }
        #endregion

        #region 合計金額に利用する料金関連の計算を行いラベルを表示する
        /// <summary>
        /// 合計金額に利用する料金関連の計算を行いラベルを表示する
        /// </summary>
        /// <param name="entity"></param>
        private void ShowTotalAmount(EquipmentCommodityPageEntity entity)
        {
            // The tuple's Item1 is the total amount and Item3 the scheduled points; Item2 is not
            // used here.
            var totals = CalculateTotalWaribikiPrice(entity.RouteInformationAreaInfo.ToList());
            // Zero shows as "-円" for the same "#,###" reason as the per-frame fee.
            entity.TextForTotalAmountLable = totals.Item1 == 0 ? "-円" : totals.Item1.ToString("#,###円");
            // Zero points display as an empty string instead of "0".
            entity.TotalScheduledPoints = (totals.Item3.ToString() == "0") ? string.Empty : totals.Item3.ToString();
            entity.IsVisibleTotalAmountLable = true;
            //表示領域を選択済みとする
            entity.IsVisiableGridAmountAndPointScheduled = true;
        }
        #endregion

        #region 選択された情報をローカルDBに設定する
        private void SetDtaScrSttTransitionParentSoki()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Records this screen as the parent so the next screen knows where it came from.
            dtaScrStt.TransitionParent = "DSAJS107";
          
        }
        private void SetDtaScrSttChangeConditionButtonClickedSoki()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            //遷移元画面を保存する
            dtaScrStt.TransitionParent = "DSAJS107";

            // Clears the round-trip kind when the user goes back to change the search condition.
            dtaScrStt.RoundTripKbn = string.Empty;
          
        }
        private void SetDtaObSokiTrList()
        {
            // Wraps a deep copy of the current train list in a separate DtaObSokiTrList store.
            var newDataStore = new DtaObSokiTrList();
            newDataStore.ObSokiTrList = localDataStore.GetDataStore<DtaSokiTrList>().DeepCopy<DtaSokiTrList>();
            localDataStore.SetDataStore(newDataStore);
        }

        private void SetDtaObSokiItems()
        {

            var obSokiItems = new DtaObSokiItems();
            DtaSokiItems dtaSokiItems = localDataStore.GetDataStore<DtaSokiItems>();
            
            // The copy keeps every item field, but its SectionArray is replaced below by only the
            // selected sections.
            obSokiItems.ObSokiItems = dtaSokiItems.DeepCopy<DtaSokiItems>();
            List<SectionArray> selectedSections = new List<SectionArray>();
            var facList = GetFacilityInfoList(_entity.RouteInformationAreaInfo[0]);
            // Selected frames are found in the first route area in GetFacilityInfoList order. For
            // each one, First takes the first stored section of the same equipment kind and throws
            // if there is none.
            foreach( var fac in facList.Where(item => item.Waku1?.IsSelected == true)){
                var matchedSection = dtaSokiItems.SectionArray.First(item => item.StrainInfo.SetsubiSbt == fac.Waku1.seShubetu);
                selectedSections.Add(matchedSection);
            }
            obSokiItems.ObSokiItems.SectionArray = selectedSections.ToArray();
            
            localDataStore.SetDataStore(obSokiItems);
        }

        private void SetDtcIfdataOpeLogSoki()
        {
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaSokiItems dtaSokiItems = localDataStore.GetDataStore<DtaSokiItems>();
            var facList = GetFacilityInfoList(EntScreenData.RouteInformationAreaInfo[0]);
            // First throws InvalidOperationException when no frame is selected, so this must only
            // run after a selection.
            var selectedWaku = facList.First(item => item.Waku1?.IsSelected == true).Waku1;
            var seShubetu = facList.First(item => item.Waku1?.IsSelected == true).Waku1.seShubetu;

            //操作ログを作成する
            var opeLog = new OperationLog();
            opeLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            opeLog.PrevScreenName = dtaScrStt.TransitionParent;
            opeLog.ScreenName = "DSAJS107";
            // When the button text matches neither constant, the next screen, operation name and
            // Param01 stay unset.
            if (_entity.BtnDisableSeatSelectionText == OPE_LOG_NEXT_SEAT_SELECTION_STRING)
            {
                opeLog.NextScreenName = "DSAJS108";
                opeLog.OperationName = OPE_LOG_NEXT_SEAT_SELECTION_BUTTON;
                opeLog.Param01 = OPE_LOG_NEXT_SEAT_SELECTION_STRING;
            }
            else if (_entity.BtnDisableSeatSelectionText == OPE_LOG_NEXT_SELECTION_STRING)
            {
                opeLog.NextScreenName = "DSAJS112";
                opeLog.OperationName = OPE_LOG_NEXT_SELECTION_BUTTON;
                opeLog.Param01 = OPE_LOG_NEXT_SELECTION_STRING;
            }
            opeLog.Param02 = dtaScrStt.OperationMode;
            opeLog.Param03 = dtaScrStt.ReservationKbn;
            opeLog.Param04 = dtaScrStt.BusinessKbn;
            opeLog.Param05 = dtaScrStt.OrderHope;
            opeLog.Param06 = dtaScrStt.RoundTripKbn;
            opeLog.Param07 = dtaSokiItems.RosenInfo.RosenTrainName;
            // Param08 and Param09 describe the selected equipment kind, and Param09 also uses the
            // frame's discount short name.
            opeLog.Param08 = EquipmentTypeToIrohaString(seShubetu, false);
            opeLog.Param09 = EquipmentTypeToNameString(seShubetu, selectedWaku.ShortNameForPercent, false);
            opeLog.Param10 = "";
            opeLog.Param11 = "";
            opeLog.Param12 = "";
            opeLog.Param13 = "";
            opeLog.Param14 = "";
            opeLog.Param15 = "";
            // Transport status comes again from the first train of the stored vacancy result.
            opeLog.Param16 = localDataStore.GetDataStore<DtaObSokiVacRst>().ObSokiVacRst.TrainInfoArray[0].YusoStatus;
            dtcIfdata.OperationLog = opeLog;
            localDataStore.SetDataStore(dtcIfdata);
        }
        #endregion

        #region 企画券リスト
        bool IsInKikakuList(ItemsExFacility x)
        {
             // True when the facility's RyoKikakuCd is contained in inKikaku.
             return inKikaku.Contains(x.RyoKikakuCd);
        } 
        #endregion

        #region 画面が保持する値(定数)
        /// <summary>
        /// 設備種別リスト
        /// </summary>
        private static readonly List<string> FACILITY_LIST = new List<string>
        {
            nameof(RouteInformationAreaEntity.HazaFacility),
            nameof(RouteInformationAreaEntity.RozaFacility),
            nameof(RouteInformationAreaEntity.AzaFacility)
        };
        #endregion

        #region プライベートメソッド

        #region 企画券適用対象設備を絞り込む
        void NarrowDownKikakuFacility(RouteInformationAreaEntity rosenArea)
        {
            // Only strain routes are changed. Area 1 is hidden when no route area lacks
            // EquipmentProductArea3, which includes an empty route list.
            if (rosenArea.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.Strain))
            {
                
                if(_entity.RouteInformationAreaInfo.Where(item=>!item.EquipmentProductArea3).Count()==0)
                {
                    rosenArea.EquipmentProductArea1 = false;
                    return;
                }

                rosenArea.EquipmentProductArea1 = true;
                // Discount spacing is turned on only when Discounts exists and the last route area
                // shows area 3.
                if(rosenArea.Discounts!=null &&  _entity.RouteInformationAreaInfo.Last().EquipmentProductArea3)
                    rosenArea.Discounts.IsShowSpace = true ;
                
             }
    }
        #endregion

        #region DTA検索条件更新
        /// <summary>
        /// Matches Lastsearchcond rows whose Opmode equals the current screen state's
        /// OperationMode.
        /// </summary>
        bool IsSameOpmodeForUpdate(Table.Lastsearchcond item)
        {
             return item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        } 
        #endregion

        #region  検索条件を削除し新規データを作成
        /// <summary>
        /// Same test as IsSameOpmodeForUpdate: a row matches when its Opmode equals the current
        /// OperationMode.
        /// </summary>
        bool IsSameOpmodeForRecreate(Table.Lastsearchcond item)
        {
            return item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        } 
        #endregion

        #endregion
    }
}
