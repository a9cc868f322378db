/*
 * Fills and clears entries in the shared localDataStore for a seat-map screen, and turns the
 * stored seat map into a page entity for display. SetDtaIQStmp builds a one-train record from the
 * passenger, vacancy and item stores and saves it. SetScreenItem reads DtaSTMap and either fills
 * the seat view or switches to the unavailable message. The other SetDataStore methods replace
 * stores with empty instances, chosen by the screen state. PostProcessingAI305AndAI302 saves a
 * seat map with SeatmapFuka set to "1", so a later SetScreenItem call takes its unavailable
 * branch.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Reads DtaObSokiTrList, DtaObSokiVacRst and DtaObSokiItems, so those stores must be
        /// filled before this runs, and saves the result as DtaIQStmp.
        /// </summary>
        private void SetDtaIQStmp()
        {
            var dtaiqstmp = new DtaIQStmp();

            //乗客情報
            var dtaObSokiTrList = localDataStore.GetDataStore<DtaObSokiTrList>();
            // Only the adult and child counts are copied from the passenger list.
            dtaiqstmp.NumOfPassengers = new NumOfPassengers
            {
                AdultCnt = dtaObSokiTrList.ObSokiTrList.Adult,
                ChildCnt = dtaObSokiTrList.ObSokiTrList.Child
            };

            // These flags are set to null on purpose, so no start flag or reservation choice is
            // carried into the record.
            dtaiqstmp.KaishiFlg = null;
            dtaiqstmp.JiyoyakuShitei = null;

            //列車情報
            var dtaObSokiVacRst = localDataStore.GetDataStore<DtaObSokiVacRst>();
            var dtaObSokiItems = localDataStore.GetDataStore<DtaObSokiItems>();

            // A month or day of 3 becomes "03" through the D2 format. With a four-digit year, the
            // three parts join into eight digits in year, month, day order.
            var year = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaYy.ToString();
            var month = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaMm.ToString("D2");
            var day = dtaObSokiItems.ObSokiItems.RosenInfo.JoshaDd.ToString("D2");
            // The joined digits are passed as the format string and contain no placeholders, so
            // the result is that same string and the second argument has no effect.
            var joshaDate = String.Format(year + month + day, "yyyyMMdd");

            // Only one train is built, from SectionArray[0], so the items store needs at least one
            // section. The car, frame and compartment fields are left null.
            dtaiqstmp.Trains = new IQStmpTrain[] {
                new IQStmpTrain{
                    JekiCd = dtaObSokiVacRst.ObSokiVacRst.JekiCd,
                    KekiCd = dtaObSokiVacRst.ObSokiVacRst.KekiCd,
                    Joge = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.Joge,
                    TrainName = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.TrainName,
                    TrainNo = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.TrainNo.ToInt(),
                    Josha = joshaDate,
                    SetsubiSbt = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.SetsubiSbt,
                    Kinkitu = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.Kinkitu,
                    GoshaSkbt = dtaObSokiItems.ObSokiItems.SectionArray[0].StrainInfo.GoshaSkbt,
                    Kositufutai = null,
                    Zohyoji = null,
                    GoshaNo = null,
                    WkShu = null,
                    WakuNo = null
                }
            };

            localDataStore.SetDataStore(dtaiqstmp);

        }

        /// <summary>
        /// Fills the page entity from the stored route info and the first seat map, and returns it.
        /// The same instance comes back, with the seat selections restored on the map path.
        /// </summary>
        public SeatMapPageEntity SetScreenItem(SeatMapPageEntity dtaPageEnt)
        {
            // The previous selection is cleared before selections are restored from the stored
            // change info further down.
            this.selected.Clear();
            // DSAJ101情報取得
            var dtaObSokiItems = localDataStore.GetDataStore<DtaObSokiItems>();
            dtaPageEnt.strRouteTrainName = dtaObSokiItems.ObSokiItems.RosenInfo.RosenTrainName;
            dtaPageEnt.strTrainTypeName = dtaObSokiItems.ObSokiItems.RosenInfo.TrainSbtName;

            dtaPageEnt.IsVisbleAutoSelect = true;

            var stMap = localDataStore.GetDataStore<DtaSTMap>();

            // Only SeatMaps[0] is checked. The map is shown when it exists, is not flagged "1" in
            // SeatmapFuka, and has HenseiKahi equal to "1"; any other case goes to the unavailable
            // branch.
            if (stMap.SeatMaps is not null &&
                stMap.SeatMaps.Length > 0 &&
                stMap.SeatMaps[0].SeatmapFuka != "1" &&
                stMap.SeatMaps[0].HenseiKahi == "1")
            {

                dtaPageEnt.IsVisbleSeatMapScrollView = true;
                dtaPageEnt.IsVisbleChangeTrainNumber = true;
                dtaPageEnt.IsVisbleUpdate = true;
                dtaPageEnt.IsVisbleTrainNumber = true;


                // 座席変更情報取得
                var dtaSokiRsChgInfo = localDataStore.GetDataStore<DtaSokiRsChgInfo>();

                // RyokinKukanInfoArray must have at least one entry. Auto-select is checked when
                // the first section has either a seat type or a seat layout, and unchecked only
                // when both are null.
                if (dtaSokiRsChgInfo.RyokinKukanInfoArray[0].ZasekiKeishiki is not null)
                {
                    dtaPageEnt.IsCheckedAutoSelect = true;
                }
                else if (dtaSokiRsChgInfo.RyokinKukanInfoArray[0].ZasekiHairetsu is not null)
                {
                    dtaPageEnt.IsCheckedAutoSelect = true;
                }
                else
                {
                    dtaPageEnt.IsCheckedAutoSelect = false;
                }

                //号車
                if (stMap.SeatMaps[0].Zohyoji == "1")
                {
                    // When Zohyoji is "1", LABEL_TEXT_ZOU is placed before the car number and
                    // LABEL_TEXT_GOUSYA follows it.
                    dtaPageEnt.strTrainNumber = LABEL_TEXT_ZOU + stMap.SeatMaps[0].GoshaNo.ToString() + LABEL_TEXT_GOUSYA;
                }
                else
                {
                    dtaPageEnt.strTrainNumber = stMap.SeatMaps[0].GoshaNo.ToString() + LABEL_TEXT_GOUSYA;
                }


                // When CheckConditionFor8 is true, the front list takes the front facilities;
                // otherwise it takes the rear ones. The rear list built further down does the
                // opposite, so the two lists always swap together.
                var frontFacilities = new List<string>();

                if (stMap.SeatMaps[0].CoachFacilities is not null &&
                    stMap.SeatMaps[0].CoachFacilities.Length > 0)
                {
                    //条件8用処理呼び出し
                    if (CheckConditionFor8(stMap.SeatMaps[0]))
                    {
                        if (stMap.SeatMaps[0].CoachFacilities[0].FrontFacilities is not null)
                        {
                            frontFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, stMap.SeatMaps[0].CoachFacilities[0].FrontFacilities?.Select(x => x.Shisetsu)));
                        }
                    }
                    else if (stMap.SeatMaps[0].CoachFacilities[0].RearFacilities is not null)
                    {
                        frontFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, stMap.SeatMaps[0].CoachFacilities[0].RearFacilities?.Select(x => x.Shisetsu)));
                    }
                }

                // Without coach facilities, or when the chosen side is null, this list stays empty
                // rather than null.
                dtaPageEnt.FrontFacilities = frontFacilities;

                //下車方向
                dtaPageEnt.strGetOffStationDirection = string.Empty;
                // The get-off direction label is set only when Sinkohoko is non-empty; otherwise
                // it stays an empty string.
                if (!string.IsNullOrEmpty(stMap.SeatMaps[0].Sinkohoko))
                {
                    dtaPageEnt.strGetOffStationDirection = dtaObSokiItems.ObSokiItems.RosenInfo.ArrivalEki + LABEL_TEXT_HOUMEN_YAJIRUSHI;
                }

                dtaPageEnt.SeatMapEntity = new SeatMapEntity();
                dtaPageEnt.SeatMapEntity.strZasekiKeishiki = stMap.SeatMaps[0].ZasekiKeishiki;
                dtaPageEnt.SeatMapEntity.strZasekiHairetsu = stMap.SeatMaps[0].ZasekiHairetsu;
                dtaPageEnt.SeatMapEntity.iZakeiSBlockNo = stMap.SeatMaps[0].ZakeiSBlockNo;
                dtaPageEnt.SeatMapEntity.iZakeiMBlockNo = stMap.SeatMaps[0].ZakeiMBlockNo;

                dtaPageEnt.SeatMapEntity.cSeatss = new List<SeatMapEntity.cSeats>();

                foreach (var seat in stMap.SeatMaps[0].Seats)
                {
                    // Only rows whose block number lies between ZakeiSBlockNo and ZakeiMBlockNo,
                    // both included, are copied. For example, 2 and 4 keep blocks 2, 3 and 4.
                    if (seat.BlockNo >= stMap.SeatMaps[0].ZakeiSBlockNo && seat.BlockNo <= stMap.SeatMaps[0].ZakeiMBlockNo)
                    {
                        var cseat = new SeatMapEntity.cSeats();
                        cseat.iBlockNo = seat.BlockNo;
                        cseat.aSeki.strSeki = seat.ASeki;
                        // Each seat's label is its block number followed by its column letter, so
                        // block 12 gives "12A" through "12F".
                        cseat.aSeki.strSeatText = seat.BlockNo.ToString() + "A";
                        cseat.bSeki.strSeki = seat.BSeki;
                        cseat.bSeki.strSeatText = seat.BlockNo.ToString() + "B";
                        cseat.cSeki.strSeki = seat.CSeki;
                        cseat.cSeki.strSeatText = seat.BlockNo.ToString() + "C";
                        cseat.dSeki.strSeki = seat.DSeki;
                        cseat.dSeki.strSeatText = seat.BlockNo.ToString() + "D";
                        cseat.eSeki.strSeki = seat.ESeki;
                        cseat.eSeki.strSeatText = seat.BlockNo.ToString() + "E";
                        cseat.fSeki.strSeki = seat.FSeki;
                        cseat.fSeki.strSeatText = seat.BlockNo.ToString() + "F";

                        dtaPageEnt.SeatMapEntity.cSeatss.Add(cseat);
                    }

                }

                // The direction value is also stored on the map entity, beside the labels built
                // from it.
                dtaPageEnt.SeatMapEntity.strSinkohoko = stMap.SeatMaps[0].Sinkohoko;
                // CoachFacilities[0] is read here with the same null and length checks used for the
                // facility lists.
                if (stMap.SeatMaps[0].CoachFacilities is not null &&
                    stMap.SeatMaps[0].CoachFacilities.Length > 0)
                {
                    dtaPageEnt.SeatMapEntity.strdanretsuGyaku = stMap.SeatMaps[0].CoachFacilities[0].DanretsuGyaku;
                    dtaPageEnt.SeatMapEntity.strblockGyaku = stMap.SeatMaps[0].CoachFacilities[0].BlockGyaku;
                    dtaPageEnt.SeatMapEntity.strBoxSbt = stMap.SeatMaps[0].CoachFacilities[0].BoxSbt;
                }

                // 席情報設定
                dtaPageEnt = RestoreSeatSelectedByDtaSokiRsChgInfo(dtaPageEnt, dtaSokiRsChgInfo);

                // Runs after the restore call, so the block view is built from the entity that
                // call returned.
                dtaPageEnt.SeatMapEntity.SeatBlockView = SetSeatMap(dtaPageEnt.SeatMapEntity);

                // This label follows the same Sinkohoko rule as the get-off label, using the
                // departure station.
                dtaPageEnt.strBoardingStationDirection = string.Empty;
                if (!string.IsNullOrEmpty(stMap.SeatMaps[0].Sinkohoko))
                {
                    dtaPageEnt.strBoardingStationDirection = dtaObSokiItems.ObSokiItems.RosenInfo.DepartEki + LABEL_TEXT_HOUMEN;
                }

                var rearFacilities = new List<string>();

                if (stMap.SeatMaps[0].CoachFacilities is not null &&
                    stMap.SeatMaps[0].CoachFacilities.Length > 0)
                {
                    //条件8用処理呼び出し
                    if (CheckConditionFor8(stMap.SeatMaps[0]))
                    {
                        if (stMap.SeatMaps[0].CoachFacilities[0].RearFacilities is not null)
                        {
                            rearFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, stMap.SeatMaps[0].CoachFacilities[0].RearFacilities?.Select(x => x.Shisetsu)));
                        }
                    }
                    else if (stMap.SeatMaps[0].CoachFacilities[0].FrontFacilities is not null)
                    {
                        rearFacilities.AddRange(Functions.GetFacilityImageFileNameList(localDataStore, stMap.SeatMaps[0].CoachFacilities[0].FrontFacilities?.Select(x => x.Shisetsu)));
                    }
                }

                dtaPageEnt.RearFacilities = rearFacilities;

                // On this path the invalid-map message is hidden and the filled entity is
                // returned.
                dtaPageEnt.IsVisbleInvalidSeatMap = false;
                return dtaPageEnt;

            }
            else
            {
                // The unavailable branch shows the guidance text, turns auto-select off and hides
                // the map, car number, car change and update controls.
                dtaPageEnt.strInvalidSeatMap = Constant.str_Guidance_DSAJS108_3;
                dtaPageEnt.IsVisbleNeedAssignSeatCount = false;
                dtaPageEnt.IsCheckedAutoSelect = false;
                dtaPageEnt.IsVisbleSeatMapScrollView = false;
                dtaPageEnt.IsVisbleInvalidSeatMap = true;
                dtaPageEnt.IsVisbleTrainNumber = false;
                dtaPageEnt.IsVisbleChangeTrainNumber = false;
                dtaPageEnt.IsVisbleUpdate = false;

                return dtaPageEnt;
            }


        }

        /// <summary>
        /// Replaces the route, passenger combination, items, IQStmp and seat-map stores with new
        /// empty instances.
        /// </summary>
        private void SetDataStoreDSAJS107()
        {
            //作業データストア発券情報初期化
            var dtaRsRute = new DtaRSRute();
            localDataStore.SetDataStore(dtaRsRute);

            //乗客組合せ格納用データストア
            var dtaRPRute = new DtaRPRute();
            localDataStore.SetDataStore(dtaRPRute);

            localDataStore.SetDataStore(new DtaItems());

            localDataStore.SetDataStore(new DtaIQStmp());

            localDataStore.SetDataStore(new DtaSTMap());
        }

        /// <summary>
        /// When ReservationKbn is "3", the vacancy, train list, item, seat-map and change stores
        /// are reset. Otherwise the return-trip and working stores are reset, and the outbound
        /// stores too unless RoundTripKbn equals ROUND_TRIP_RETURN.
        /// </summary>
        private void SetDataStoreDSAJS105()
        {
            //作業データストア解放

            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Reservation kind "3" clears the seat-change stores instead of the route search
            // stores.
            if (dtaScrStt.ReservationKbn == "3")
            {
                localDataStore.SetDataStore(new DtaObSokiVacCond());

                localDataStore.SetDataStore(new DtaObSokiVacRst());

                localDataStore.SetDataStore(new DtaSokiVacRst());

                localDataStore.SetDataStore(new DtaObSokiTrList());

                localDataStore.SetDataStore(new DtaObSokiItems());

                localDataStore.SetDataStore(new DtaSokiTrList());

                localDataStore.SetDataStore(new DtaSokiItems());

                localDataStore.SetDataStore(new DtaIQStmp());

            localDataStore.SetDataStore(new DtaSTMap());

                localDataStore.SetDataStore(new DtaSokiRsChgInfo());

                localDataStore.SetDataStore(new DtaSokiRsInfo());
            }
            else
            {
                // On the return leg the outbound condition and result stores are kept.
                if (dtaScrStt.RoundTripKbn != ROUND_TRIP_RETURN)
                {
                    localDataStore.SetDataStore(new DtaOBCond());

                    localDataStore.SetDataStore(new DtaOBRslt());

                    localDataStore.SetDataStore(new DtaFOBTlt());

                    localDataStore.SetDataStore(new DtaFOBItm());
                }

                localDataStore.SetDataStore(new DtaRTCond());

                localDataStore.SetDataStore(new DtaRTRslt());

                localDataStore.SetDataStore(new DtaFRTTlt());

                localDataStore.SetDataStore(new DtaFRTItm());

                //作業データストア発券情報初期化
                var dtaRsRute = new DtaRSRute();
                localDataStore.SetDataStore(dtaRsRute);

                //乗客組合せ格納用データストア
                var dtaRPRute = new DtaRPRute();
                localDataStore.SetDataStore(dtaRPRute);

                localDataStore.SetDataStore(new DtaItems());

                localDataStore.SetDataStore(new DtaIQStmp());

                localDataStore.SetDataStore(new DtaSTMap());

            }
        }
        /// <summary>
        /// When IsEarlyReservationChange is true, it awaits the seat map callback and returns
        /// without building a page. Otherwise it builds the page for one of two cases and passes it
        /// to the shared display method.
        /// </summary>
        private async void SetDataStoreDSAJS108()
        {
            SeatMapPageEntity dtaPageEnt = null;

            // 早変解除判断
            if (IsEarlyReservationChange())
            {
                await CallBackSeatMapInfoProcessing();
                return;
            }

            // IsChangeSeat is evaluated only when ChangeAfterStartUseFlg is "1", because the &&
            // operator stops at a false first operand.
            if (localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1" && IsChangeSeat())
            {
                dtaPageEnt = SetPageFor264();
            }
            else
            {
                dtaPageEnt = SetPageFor203();
            }

            // 表示制御
            DisplayPageFor203And264(dtaPageEnt);
        }


        /// <summary>
        /// 予約大臣照会後の後処理
        /// </summary>
        private void PostProcessingAI305AndAI302()
        {
            // 座席表不可情報設定
            var dtaSTMap = new DtaSTMap();
            // A single seat map with only SeatmapFuka set to "1" is stored, so the display
            // condition in SetScreenItem fails and the unavailable guidance is shown.
            var seatMap = new SeatMap();

            seatMap.SeatmapFuka = "1";

            var seatMapArray = new List<SeatMap>();
            seatMapArray.Add(seatMap);
            dtaSTMap.SeatMaps = seatMapArray.ToArray();

            localDataStore.SetDataStore(dtaSTMap);
        }

        /// <summary>
        /// Holds one chosen seat as its block number, its seat string and its checked state.
        /// </summary>
        public class SelectedSeats
        {
            public int nBlock;
            public string strSeki;
            public bool bCheckStatus;

            public SelectedSeats()
            {

            }
        }
    }
}
