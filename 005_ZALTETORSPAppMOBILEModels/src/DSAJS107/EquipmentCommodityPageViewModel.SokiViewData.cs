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
            var strainRoutes = entity.RouteInformationAreaInfo.Where(x => x.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.Strain));
            var entRouteInformation = strainRoutes.FirstOrDefault(x => x.DiscountAreaFlag);
            // The discount category is worked out only when the first discount-flagged regular
            // train section has no discount data yet; otherwise the entity keeps its current
            // value.
            if (entRouteInformation != null && entRouteInformation.Discounts == null)
            {
                // 企画券情報の取得
                var SeShubetu1 = string.Empty;
                var SeShubetu2 = string.Empty;
                var SeShubetu3 = string.Empty;
                //対象路線を含む企画券を取得
                var extickets = localDataStore.GetDataStore<DtaItems>().DeepCopy<DtaItems>().ExTickets;
                // Picks the first ticket whose section range, inclusive at both ends, contains
                // this section. For example, with a range of 3 to 5, sections 3, 4 and 5 all
                // match.
                var item2 = extickets?.Where(x => x.RosenB <= entRouteInformation.RosenNo && entRouteInformation.RosenNo <= x.RosennE).FirstOrDefault();

                if (item2 != null)
                {
                    // 3路線にまたがる企画券
                    if (item2.RosennE - item2.RosenB == 2)
                    {
                        if (item2.RosennE == entRouteInformation.RosenNo)
                        {
                            // Only the last section of a three-section ticket triggers this; the
                            // two previous sections are looked up by section number minus 2 and
                            // minus 1, so section numbers must run consecutively. A missing
                            // neighbour is passed on as null.
                            SeShubetu1 = GetWakuCollection(strainRoutes.FirstOrDefault(item => item.RosenNo == entRouteInformation.RosenNo - 2));
                            SeShubetu2 = GetWakuCollection(strainRoutes.FirstOrDefault(item => item.RosenNo == entRouteInformation.RosenNo - 1));
                            SeShubetu3 = GetWakuCollection(entRouteInformation);
                        }
                    }
                    // 2路線にまたがる企画券
                    else if (item2.RosennE - item2.RosenB == 1 && item2.RosennE == entRouteInformation.RosenNo)
                    {
                        // For a two-section ticket the discounted section must be the end of the
                        // ticket range; its predecessor supplies the first equipment type.
                        SeShubetu1 = GetWakuCollection(strainRoutes.FirstOrDefault(item => item.RosenNo == entRouteInformation.RosenNo - 1));
                        SeShubetu2 = GetWakuCollection(entRouteInformation);
                    }

                    var exFacilities = new List<ItemsExFacility>();
                    var exAll = new ItemsExFacility();

                    if (item2.RosennE - item2.RosenB == 2)
                    {
                        // All three equipment types must match. Types left as the initial empty
                        // string match only facilities whose own type is also empty.
                        exFacilities = item2.ExFacilities.Where(tic => (tic.SeSyubetu3 == SeShubetu3 && tic.SeSyubetu2 == SeShubetu2 && tic.SeSyubetu1 == SeShubetu1)).ToList();
                    }
                    else if (item2.RosennE - item2.RosenB == 1)
                    {
                        exFacilities = item2.ExFacilities.Where(tic => (tic.SeSyubetu2 == SeShubetu2 && tic.SeSyubetu1 == SeShubetu1)).ToList();
                    }

                    // Among the facilities with matching equipment, only the one carrying the
                    // section's reserved ticket code counts. If none matches, the category stays
                    // unchanged.
                    exAll = exFacilities.Where(tic => tic.RyoKikakuCd == entRouteInformation.ReservedKikakuCode).FirstOrDefault();


                    //適用設備情報からおとく旅区分を設定する
                    if (exAll != null)
                    {
                        // Only these two discount categories are copied to the entity; any other
                        // value leaves the previous choice in place.
                        if (exAll.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.OtokyuSofutore))
                        {
                            entity.ChoiceOtoKyuKbn = exAll.OtokyuSyoKbn;
                        }
                        else if (exAll.OtokyuSyoKbn == EnumProccessor.EnumToString(eRyowari.OtokyuKyoukotu))
                        {
                            entity.ChoiceOtoKyuKbn = exAll.OtokyuSyoKbn;
                        }
                    }
                }
            }
        }
        #endregion

        #region 空席照会経路情報画面データ作成-ソキ―
        private EquipmentCommodityPageEntity CreateShowViewDataSoki()
        {
            DtaSokiVacRst DtaSokiVacRst = localDataStore.GetDataStore<DtaSokiVacRst>();
            DtaSokiVacCond DtaSokiVacCond = localDataStore.GetDataStore<DtaSokiVacCond>();
            DtaObSokiVacRst OB_dtaSokiVacRst = localDataStore.GetDataStore<DtaObSokiVacRst>();
            DtaSokiItems DtaSokiItems = localDataStore.GetDataStore<DtaSokiItems>();
            DtaScrStt DtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            EquipmentCommodityPageEntity entR107 = new EquipmentCommodityPageEntity();
            entR107.jEkiMei = DtaSokiVacRst.HatuEkimeiKanji;
            entR107.KEkiMei = DtaSokiVacRst.ChakuEkimeiKanji;
            entR107.IsShowOufukuKubun = false;
            //乗車日時条件画面の出発日
            DateTime joshaDate = new DateTime(DtaSokiVacCond.JoshaYy, DtaSokiVacCond.JoshaMm, DtaSokiVacCond.JoshaDd, DtaSokiVacCond.DeparTtHh, DtaSokiVacCond.DeparTtMm, 0);
            entR107.BoardingDate = EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Table.Daterelation>(), joshaDate.ToString("yyyyMMdd"));
            entR107.SearchTimeConfigration = "出発時刻";
            entR107.BoardingTime = joshaDate.ToString("HH\\:mm");
            entR107.adult = DtaSokiVacCond.AdultCnt;
            entR107.child = DtaSokiVacCond.ChildCnt;
            entR107.IsShowBtnChangeCondition = true;

            // Only the first train in the availability result decides the transport disruption
            // status. An empty train array throws here.
            string yusoStatus = OB_dtaSokiVacRst.ObSokiVacRst.TrainInfoArray[0].YusoStatus;
            //輸送状態表示をセットする
            if (Functions.IsYusoSyogai(yusoStatus))
            {
                entR107.IsYusoshogai = true;
                entR107.YusoStatus = yusoStatus;
            }
            //乗車日時情報
            DateTime rosenStart = new DateTime(DtaSokiItems.RosenInfo.JoshaYy, DtaSokiItems.RosenInfo.JoshaMm, DtaSokiItems.RosenInfo.JoshaDd, DtaSokiItems.RosenInfo.DeparttHh, DtaSokiItems.RosenInfo.DeparttMm, 0);

            //到着日時情報
            DateTime rosenEnd = new DateTime(DtaSokiItems.RosenInfo.JoshaYy, DtaSokiItems.RosenInfo.JoshaMm, DtaSokiItems.RosenInfo.JoshaDd, DtaSokiItems.RosenInfo.ArrivaltHh, DtaSokiItems.RosenInfo.ArrivaltMm, 0);

            // This screen always builds exactly one route row; SetDtaObSokiItems and
            // SetDtcIfdataOpeLogSoki read it back as index 0.
            RouteInformationAreaEntity lst = new RouteInformationAreaEntity(1);
            lst.DepartureStationTypeIcon = "route_departure_station_icon.png";

            lst.PresentDirectionsColor = GetDirectionsColor(DtaSokiItems.SectionArray[0].StrainInfo.TrainSbt, DtaSokiItems.RosenInfo.STrainSkbn);

            lst.DateTimeOfUse = rosenStart.ToString("HH\\:mm");	//行程の出発時刻

            lst.DepartEkiName = DtaSokiItems.RosenInfo.DepartEki;
            lst.RosenTrainName = DtaSokiItems.RosenInfo.RosenTrainName;
            lst.StrainSkbt = DtaSokiItems.RosenInfo.STrainSkbn;

            if (Functions.IsYusoSyogai(yusoStatus))
            {
                //輸送状態をエンティティにセット
                lst.IsSectionYusoshogai = true;
                lst.SectionYusoStatus = yusoStatus;
                //輸送障害かつ出発時刻を過ぎている場合
                if (SubFunction.CheckOverDepatureTime(Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate), rosenStart))
                {
                    lst.IsVisibleDepartureTimeExceededIcon = true;
                }
            }
            var SectionInfoList = new List<SectionArray>();

            // Operation mode "5" together with the hand-over flag "1" takes sections from the
            // discount hand-over data instead of the raw section array.
            if (DtaScrStt.OperationMode == "5" && DtaSokiVacCond.HikitsugiHgkSiteiUmu == "1")//割引引き継ぎ対応
            {
                SectionInfoList = GetDiscountTransferSoki();

            }
            //設備区間別の情報をそのまま使用する
            else
            {
                SectionInfoList = DtaSokiItems.SectionArray.ToList();
            }

            foreach (var section in SectionInfoList)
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
                // Status "1" shows a green circle and "2" a yellow triangle, and both remain
                // selectable. Any other status disables the slot.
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

                var ShaReservationBaseRate = 0;
                if (section.JoshakenInfo != null)
                {
                    //乗車券料金の合計
                    ShaReservationBaseRate = section.JoshakenInfo.AdultUn + section.JoshakenInfo.ChildUn;
                }

                //料金の合計
                var cdReservationBaseRate = section.RyokinInfo.Adult + section.RyokinInfo.Child;

                //乗車券料金と料金を足して設備ごとの料金とする
                var wakuFeeValue = ShaReservationBaseRate + cdReservationBaseRate;
                // A zero total is shown as "-円" because the "#,###" format would print an empty
                // number for 0.
                waku.TextForFeeLable = wakuFeeValue == 0 ? "-円" : wakuFeeValue.ToString("#,###円");
                // Unlike the fee, points are multiplied by headcount. For example, 2 adults at 10
                // points plus 1 child at 5 points gives 25.
                waku.GetPoints = section.RyokinInfo.OtonaKakutokuYoteiPoint * DtaSokiVacCond.AdultCnt + section.RyokinInfo.KodomoKakutokuYoteiPoint * DtaSokiVacCond.ChildCnt;
                facilityInfo.Waku1 = waku;

                lst.IsVerticalEquipment = true;
                lst.EquipmentProductArea1 = true;

                // Each equipment type has one slot. A second section with the same type overwrites
                // the first, and unknown types are only logged, not shown.
                switch (section.StrainInfo.SetsubiSbt)
                {
                    case HAZA_KUBUN:
                        lst.HazaFacility = facilityInfo;
                        break;
                    case ROZA_KUBUN:
                        lst.RozaFacility = facilityInfo;
                        break;
                    case AZA_KUBUN:
                        lst.AzaFacility = facilityInfo;
                        break;
                    default:
                        ConsoleLog.WriteLine("SetsubiSbt not covered is " + section.StrainInfo.SetsubiSbt);
                        break;

                }
            }
            lst.LastDateTimeOfArrival = rosenEnd.ToString("HH\\:mm");	//行程の到着時刻
            lst.ArriveEkiName = DtaSokiItems.RosenInfo.ArrivalEki;
            lst.LatchFlag = false;
            entR107.RouteInformationAreaInfo.Add(lst);

            // The button text doubles as the routing key: SetDtcIfdataOpeLogSoki compares it with
            // the log constants to choose the next screen.
            if(SubFunction.CheckNormalReserveStart(localDataStore,localDataStore.GetDataStore<DtaSVDate>().SvDate, rosenStart.ToString("yyyyMMdd")))
            {
                entR107.BtnDisableSeatSelectionText = OPE_LOG_NEXT_SEAT_SELECTION_STRING;
            }
            else
            {
                entR107.BtnDisableSeatSelectionText = OPE_LOG_NEXT_SELECTION_STRING;
            }


            entR107.IsVisiableBtnDisableSeatSelection = true;
            entR107.IsVisiableBtnSeatSelection = false;

            return entR107;
        }
        #endregion

        #region 選択時の設備種別の情報表示（ラベル・アイコン）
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
            var sumward = CalculateTotalWaribikiPrice(entity.RouteInformationAreaInfo.ToList());
            entity.TextForTotalAmountLable = sumward.Item1 == 0 ? "-円" : sumward.Item1.ToString("#,###円");
            // Zero points are shown as blank rather than "0".
            entity.TotalScheduledPoints = (sumward.Item3.ToString() == "0") ? string.Empty : sumward.Item3.ToString();
            entity.IsVisibleTotalAmountLable = true;
            //表示領域を選択済みとする
            entity.IsVisiableGridAmountAndPointScheduled = true;
        }
        #endregion

        #region 選択された情報をローカルDBに設定する
        private void SetDtaScrSttTransitionParentSoki()
        {
            DtaScrStt DtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaScrStt.TransitionParent = "DSAJS107";
          
        }
        private void SetDtaScrSttChangeConditionButtonClickedSoki()
        {
            DtaScrStt DtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            //遷移元画面を保存する
            DtaScrStt.TransitionParent = "DSAJS107";

            // The round-trip category is cleared when the search condition is changed.
            DtaScrStt.RoundTripKbn = string.Empty;
          
        }
        private void SetDtaObSokiTrList()
        {
            var newDataStore = new DtaObSokiTrList();
            // A deep copy lets the saved list stay fixed if the working store changes later.
            newDataStore.ObSokiTrList = localDataStore.GetDataStore<DtaSokiTrList>().DeepCopy<DtaSokiTrList>();
            localDataStore.SetDataStore(newDataStore);
        }

        private void SetDtaObSokiItems()
        {

            var OBdos = new DtaObSokiItems();
            DtaSokiItems DtaSokiItems = localDataStore.GetDataStore<DtaSokiItems>();
            
            // The saved items are a deep copy, so replacing SectionArray below leaves the working
            // DtaSokiItems intact.
            OBdos.ObSokiItems = DtaSokiItems.DeepCopy<DtaSokiItems>();
            List<SectionArray> sectarr = new List<SectionArray>();
            var facList = GetFacilityInfoList(_entity.RouteInformationAreaInfo[0]);
            foreach( var fac in facList.Where(item => item.Waku1?.IsSelected == true)){
                // For each selected slot, the first section with the same equipment type is taken;
                // First throws if no section has that type.
                var ex = DtaSokiItems.SectionArray.First(item => item.StrainInfo.SetsubiSbt == fac.Waku1.seShubetu);
                sectarr.Add(ex);
            }
            OBdos.ObSokiItems.SectionArray = sectarr.ToArray();
            
            localDataStore.SetDataStore(OBdos);
        }

        private void SetDtcIfdataOpeLogSoki()
        {
            DtcIfdata DtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            DtaScrStt DtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaSokiItems DtaSokiItems = localDataStore.GetDataStore<DtaSokiItems>();
            var facList = GetFacilityInfoList(EntScreenData.RouteInformationAreaInfo[0]);
            // At least one slot must be selected, or First throws. Only the first selected slot is
            // logged.
            var selectedWaku = facList.First(item => item.Waku1?.IsSelected == true).Waku1;
            var seShubetu = facList.First(item => item.Waku1?.IsSelected == true).Waku1.seShubetu;

            //操作ログを作成する
            var opeLog = new OperationLog();
            opeLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            opeLog.PrevScreenName = DtaScrStt.TransitionParent;
            opeLog.ScreenName = "DSAJS107";
            // If the button text matches neither constant, the next screen and operation fields
            // stay unset.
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
            opeLog.Param02 = DtaScrStt.OperationMode;
            opeLog.Param03 = DtaScrStt.ReservationKbn;
            opeLog.Param04 = DtaScrStt.BusinessKbn;
            opeLog.Param05 = DtaScrStt.OrderHope;
            opeLog.Param06 = DtaScrStt.RoundTripKbn;
            opeLog.Param07 = DtaSokiItems.RosenInfo.RosenTrainName;
            opeLog.Param08 = EquipmentTypeToIrohaString(seShubetu, false);
            opeLog.Param09 = EquipmentTypeToNameString(seShubetu, selectedWaku.ShortNameForPercent, false);
            opeLog.Param10 = "";
            opeLog.Param11 = "";
            opeLog.Param12 = "";
            opeLog.Param13 = "";
            opeLog.Param14 = "";
            opeLog.Param15 = "";
            opeLog.Param16 = localDataStore.GetDataStore<DtaObSokiVacRst>().ObSokiVacRst.TrainInfoArray[0].YusoStatus;
            DtcIfdata.OperationLog = opeLog;
            localDataStore.SetDataStore(DtcIfdata);
        }
        #endregion

        #region 企画券リスト
        bool IsInKikakuList(ItemsExFacility x)
        {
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
        void NarrowDownKikakuFacility(RouteInformationAreaEntity list)
        {
            if (list.StrainSkbt == EnumProccessor.EnumToString(eStrainIsHcTrain.Strain))
            {
                
                // When every route row has the third product area set, the first area is hidden on
                // this row.
                if(_entity.RouteInformationAreaInfo.Where(item=>!item.EquipmentProductArea3).Count()==0)
                {
                    list.EquipmentProductArea1 = false;
                    return;
                }

                list.EquipmentProductArea1 = true;
                // The spacer is shown only when the last row has the third product area set and
                // this row has discount data.
                if(list.Discounts!=null &&  _entity.RouteInformationAreaInfo.Last().EquipmentProductArea3)
                    list.Discounts.IsShowSpace = true ;
                
             }
    }
        #endregion

        #region DTA検索条件更新
        bool IsSameOpmodeForUpdate(Table.Lastsearchcond item)
        {
             return item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        } 
        #endregion

        #region  検索条件を削除し新規データを作成
        bool IsSameOpmodeForRecreate(Table.Lastsearchcond item)
        {
            return item.Opmode == localDataStore.GetDataStore<DtaScrStt>().OperationMode;
        } 
        #endregion

        #endregion
    }
}
