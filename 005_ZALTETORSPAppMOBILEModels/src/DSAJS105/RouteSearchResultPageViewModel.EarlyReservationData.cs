/*
 * Builds the early-reservation request, snapshot and operation-log data that the route search
 * result screen keeps in localDataStore. SetSokiTrList reads the held vacant-seat condition, the
 * screen state, the ride-change reservation and the received train results. It finds the selected
 * train and calls GetRyoukinKukanArray for each bookable facility, then writes back a
 * DtaSokiTrList with at most one non-smoking fare section per facility type. The snapshot methods
 * put the result of ObjectExtends.DeepCopy into the DtaObSokiVacCond and DtaObSokiVacRst holders.
 * SetEarlyReservationDtcIfdata first calls SetCommonDtcIfdata, then adds click-specific fields and
 * stores the log in DtcIfdata.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Path = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// 【DSAJS105】ViewModelクラス
    /// </summary>
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 一時保持データを-[DtaSokiTrList]-にセットする
        /// </summary>
        private void SetSokiTrList(RouteInformationDetailAreaViewEntity data)
        {
            // 空席列車リスト照会電文情報（SokiTrLsty）
            DtaSokiTrList sokiTrList =
                localDataStore.GetDataStore<DtaSokiTrList>();
            // 空席条件一時保持データ
            DtaSokiVacCond dtaSokiVacCond = localDataStore.GetDataStore<DtaSokiVacCond>();
            // Passenger counts are taken unchanged from the held vacant-seat condition.
            sokiTrList.Adult = dtaSokiVacCond.AdultCnt;
            sokiTrList.Child = dtaSokiVacCond.ChildCnt;

            // UtKasan is null only when the first train group number equals the TrainGroupNo_07
            // string; any other value gives "1". GetRyoukinKukanArray applies the same group test
            // to choose HakkenHoshiki, so the two settings follow the same rule.
            if (dtaSokiVacCond.TrainGroupno1 == eTrainGroupNo.TrainGroupNo_07.EnumToString())
            {
                sokiTrList.UtKasan = null;
            }
            else
            {
                // 空席列車リスト照会用入出力データ.使用対象込みフラグ(SJ)
                // 「1」をセット
                sokiTrList.UtKasan = "1";
            }

            // 画面状態遷移データ
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The prior reservation number and date are filled only in RideChange mode. Every
            // other mode sets all four fields to null, so nothing already held in the stored
            // object is sent with a plain search.
            if (dtaScrStt.OperationMode == eOperationMode.RideChange.EnumToString())
            {
                // 次乗車変更予約データ取得
                DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

                // 乗変前予約番号
                sokiTrList.JouHenMaeYoyakuNo = dtaNadtil.YoyakuNo;

                // 乗変前乗車年度
                // 乗変前乗車月
                // 乗変前乗車日
                if (dtaNadtil.Reservations == null)
                {
                    // In RideChange mode a null Reservations array counts as an invalid state. The
                    // method logs it and throws before SetDataStore, so the stored list is not
                    // updated.
                    ConsoleLog.WriteLine("SetSokiTrList dtaNadtil.Reservations is null.");
                    throw new InvalidOperationException("SetSokiTrList dtaNadtil.Reservations is null.");
                }

                // An empty Reservations array is allowed and gives null year, month and day.
                if (dtaNadtil.Reservations.Length > 0)
                {
                    // DateTimeOfUse is cut at fixed positions: characters 0–3 give the year, 4–5
                    // the month and 6–7 the day. A value shorter than eight characters makes
                    // Substring throw ArgumentOutOfRangeException.
                    string beforeTime = dtaNadtil.Reservations[0].DateTimeOfUse;
                    string beforeYear = beforeTime.Substring(0, 4);
                    string beforeMonth = beforeTime.Substring(4, 2);
                    string beforeDay = beforeTime.Substring(6, 2);
                    sokiTrList.JouHenMaeJousyaYy = Functions.ToInt(beforeYear);
                    sokiTrList.JouHenMaeJousyaMm = Functions.ToInt(beforeMonth);
                    sokiTrList.JouHenMaeJousyaDd = Functions.ToInt(beforeDay);
                }
                else
                {
                    sokiTrList.JouHenMaeJousyaYy = null;
                    sokiTrList.JouHenMaeJousyaMm = null;
                    sokiTrList.JouHenMaeJousyaDd = null;
                }

            }
            else
            {
                sokiTrList.JouHenMaeYoyakuNo = null;
                sokiTrList.JouHenMaeJousyaYy = null;
                sokiTrList.JouHenMaeJousyaMm = null;
                sokiTrList.JouHenMaeJousyaDd = null;
            }
            // 空席列車リスト照会電文受信データ
            DtaSokiVacRst dtaSokiVacRst = localDataStore.GetDataStore<DtaSokiVacRst>();

            // Only the first train whose ResshaCount matches the selected entity is used. If none
            // matches, this new empty instance stays in use for the status and facility loop
            // below.
            TrainInfoArray trainInfoArray = new TrainInfoArray();
            foreach (var trainInfo in dtaSokiVacRst.TrainInfoArray)
            {
                if (trainInfo.ResshaCount == data.ResshaCount)
                {
                    trainInfoArray = trainInfo;
                    break;
                }
            }

            // 引継指定有り無し
            sokiTrList.HikitsugiHgkSiteiUmu = dtaSokiVacCond.HikitsugiHgkSiteiUmu;
            // The transport status comes from the matched train, or from the empty instance if no
            // train matched.
            sokiTrList.YusoStatus = trainInfoArray.YusoStatus;

            // 既存予約情報から利用料金割引情報のリストを作る
            string? ryoukinWaribiki = null;
            // Both discount values stay null unless the mode is RideChange and
            // HikitsugiHgkSiteiUmu equals the true_1 string. In that case every fare section built
            // below gets null RyoWbsbt and RyoKikakuCd.
            string? ryoukinKikakucd = null;
            if (dtaScrStt.OperationMode == eOperationMode.RideChange.EnumToString()
                && dtaSokiVacCond.HikitsugiHgkSiteiUmu == eSiteiUmu.true_1.EnumToString())
            {
                // The facility list is replaced before the loop below, so the fare sections are
                // built from the facilities that GetDiscountTransferEarlyReservation returns, not
                // from the received ones.
                trainInfoArray.FacilityInfoArray = GetDiscountTransferEarlyReservation(trainInfoArray).ToArray();

                // 利用料金割引情報リストのセットとともに返却区間の利用料金割引区分、利用料金企画商品コードを格納しておく
                ryoukinWaribiki = localDataStore.GetDataStore<DtaNadtil>().Reservations?.FirstOrDefault()?.Sections?[0]?.RyoukinWaribiki;
                // Both values come from the first section of the first existing reservation; any
                // null link in the chain, or an empty Reservations array, leaves them null.
                ryoukinKikakucd = localDataStore.GetDataStore<DtaNadtil>().Reservations?.FirstOrDefault()?.Sections?[0]?.RyoukinKikakucd;
            }
            // P, S and A collect sections for the Roza, Haza and Aza facility types.
            List<RyokinKukanArray> listRyokinkukanP = new List<RyokinKukanArray>();
            List<RyokinKukanArray> listRyokinkukanS = new List<RyokinKukanArray>();
            List<RyokinKukanArray> listRyokinkukanA = new List<RyokinKukanArray>();
            foreach (var facilityInfoArray in trainInfoArray.FacilityInfoArray)
            {
                foreach (var vacantSeatInfoArray in facilityInfoArray.VacantSeatInfoArray)
                {
                    // Only the AvailableSeats and OnlyAFewLeft statuses count. A facility with
                    // several qualifying vacant-seat entries adds one section per entry. These
                    // sections are identical, because GetRyoukinKukanArray does not read the
                    // vacant-seat entry.
                    if (EnumProccessor.GetEnumType<eSeatsVctType>(vacantSeatInfoArray.VacantSeatStat) == eSeatsVctType.AvailableSeats ||
                        EnumProccessor.GetEnumType<eSeatsVctType>(vacantSeatInfoArray.VacantSeatStat) == eSeatsVctType.OnlyAFewLeft)
                    {
                        // Facility types other than Roza, Haza and Aza match no case and add
                        // nothing.
                        switch (EnumProccessor.GetEnumType<eFacilityType>(facilityInfoArray.SetsubiSbt))
                        {
                            case eFacilityType.Roza:
                                RyokinKukanArray ryokinKukan_P =
                                    GetRyoukinKukanArray(dtaSokiVacRst, trainInfoArray, facilityInfoArray
                                    ,dtaSokiVacCond.TrainGroupno1, ryoukinWaribiki, ryoukinKikakucd);
                                listRyokinkukanP.Add(ryokinKukan_P);
                                break;
                            case eFacilityType.Haza:
                                RyokinKukanArray ryokinKukan_S =
                                    GetRyoukinKukanArray(dtaSokiVacRst, trainInfoArray, facilityInfoArray
                                    ,dtaSokiVacCond.TrainGroupno1, ryoukinWaribiki, ryoukinKikakucd);
                                listRyokinkukanS.Add(ryokinKukan_S);
                                break;
                            case eFacilityType.Aza:
                                RyokinKukanArray ryokinKukan_A =
                                    GetRyoukinKukanArray(dtaSokiVacRst, trainInfoArray, facilityInfoArray
                                    ,dtaSokiVacCond.TrainGroupno1, ryoukinWaribiki, ryoukinKikakucd);
                                listRyokinkukanA.Add(ryokinKukan_A);
                                break;
                        }
                    }
                }
            }

            // The final array holds at most three sections, in the order Roza, Haza, Aza. Each one
            // is the first section in its list whose Kinkitu equals the NonSmoke string. For
            // example, Roza entries [other, NonSmoke] and Haza entries [other] yield one section:
            // the second Roza entry.
            List<RyokinKukanArray> ryokinKukanArrays = new List<RyokinKukanArray>();

            if (listRyokinkukanP.Count > 0)
            {
                RyokinKukanArray? ryokinKukan_P = listRyokinkukanP.FirstOrDefault(x => x.Kinkitu == eNonSmokingEtc.NonSmoke.EnumToString());
                if (ryokinKukan_P != null)
                {
                    ryokinKukanArrays.Add(ryokinKukan_P);
                }
            }

            if (listRyokinkukanS.Count > 0)
            {
                RyokinKukanArray? ryokinKukan_S = listRyokinkukanS.FirstOrDefault(x => x.Kinkitu == eNonSmokingEtc.NonSmoke.EnumToString());
                if (ryokinKukan_S != null)
                {
                    ryokinKukanArrays.Add(ryokinKukan_S);
                }
            }

            if (listRyokinkukanA.Count > 0)
            {
                RyokinKukanArray? ryokinKukan_A = listRyokinkukanA.FirstOrDefault(x => x.Kinkitu == eNonSmokingEtc.NonSmoke.EnumToString());
                if (ryokinKukan_A != null)
                {
                    ryokinKukanArrays.Add(ryokinKukan_A);
                }
            }
            // KukanCount is taken from the array length, so it ranges from 0 to 3.
            sokiTrList.RyokinKukanArray = ryokinKukanArrays.ToArray();
            //区間数
            sokiTrList.KukanCount = sokiTrList.RyokinKukanArray.Length;
            // The assembled list replaces the DtaSokiTrList held in the store.
            localDataStore.SetDataStore<DtaSokiTrList>(sokiTrList);
        }

        /// <summary>
        /// 料金区間情報の取得と設定を行う
        /// </summary>
        /// <param name="dtaSokiVacRst">空席列車照会受信情報</param>
        /// <param name="trainInfoArray">列車情報配列</param>
        /// <param name="facilityInfo">座席情報配列</param>
        /// <param name="trainGroupno1"></param>
        /// <param name="ryoukinWaribiki">利用料金割引区分</param>
        /// <param name="ryoukinKikakucd">利用料金企画商品コード</param>
        /// <returns>料金区間</returns>
        private RyokinKukanArray GetRyoukinKukanArray(
            DtaSokiVacRst dtaSokiVacRst,
            TrainInfoArray trainInfoArray,
            FacilityInfoArray facilityInfo,
            string trainGroupno1,
            string? ryoukinWaribiki,
            string? ryoukinKikakucd
        )
        {
            // KukanSeqNo is always 1. The ride date and the station codes come from the result
            // header, the times and train identity from the train, and the facility type and
            // Kinkitu from the facility.
            RyokinKukanArray ryokinKukanArray = new RyokinKukanArray();
            ryokinKukanArray.KukanSeqNo = 1;
            ryokinKukanArray.JousyaYy = dtaSokiVacRst.JoshaYy;
            ryokinKukanArray.JousyaMm = dtaSokiVacRst.JoshaMm;
            ryokinKukanArray.JousyaDd = dtaSokiVacRst.JoshaDd;
            ryokinKukanArray.DepartThh = trainInfoArray.DeparTtHh;
            ryokinKukanArray.DepartTmm = trainInfoArray.DeparTtMm;
            ryokinKukanArray.ArrivalThh = trainInfoArray.ArrivalThh;
            ryokinKukanArray.ArrivalTmm = trainInfoArray.ArrivalTmm;
            ryokinKukanArray.JekiCd = dtaSokiVacRst.JekiCd;
            ryokinKukanArray.KekiCd = dtaSokiVacRst.KekiCd;
            ryokinKukanArray.JoGe = trainInfoArray.JoGe;
            ryokinKukanArray.TrainName = trainInfoArray.TrainName;
            ryokinKukanArray.TrainNo = trainInfoArray.TrainNo;
            ryokinKukanArray.SetsubiSbt = facilityInfo.SetsubiSbt;
            ryokinKukanArray.Kinkitu = facilityInfo.Kinkitu;

            // 発券方式
            // 当該対象列車系が7番台の場合は'3'
            if (trainGroupno1 == eTrainGroupNo.TrainGroupNo_07.EnumToString())
            {
                // Train group 07 gives HakkenHoshiki Hoshiki_3; any other group gives Hoshiki_2.
                ryokinKukanArray.HakkenHoshiki = eHakkenHoshiki.Hoshiki_3.EnumToString();
            }
            else
            {
                ryokinKukanArray.HakkenHoshiki = eHakkenHoshiki.Hoshiki_2.EnumToString();
            }

            //料金割引区分
            ryokinKukanArray.RyoWbsbt = ryoukinWaribiki;

            //料金企画商品コード
            ryokinKukanArray.RyoKikakuCd = ryoukinKikakucd;

            return ryokinKukanArray;
        }

        /// <summary>
        /// 乗変前空席検索条件一時データを作成する
        /// </summary>
        private void SetObSokiVacCondFromSokiVacCondt()
        {
            DtaObSokiVacCond obSokiVacCond = localDataStore.GetDataStore<DtaObSokiVacCond>();
            // The current search condition is kept in the DtaObSokiVacCond holder through
            // ObjectExtends.DeepCopy and written back.
            obSokiVacCond.ObSokiVacCond = ObjectExtends.DeepCopy(localDataStore.GetDataStore<DtaSokiVacCond>());
            localDataStore.SetDataStore(obSokiVacCond);
        }

        /// <summary>
        /// 乗変前空席検索結果において選択情報を一時保持に登録する
        /// </summary>
        /// <param name="aParam">押下されたボタンの名前</param>
        /// <param name="data">選択された列車情報</param>
        private void SetDtaObSokiVacRstFromDtaSokiVacRst(
            string aParam,
            RouteInformationDetailAreaViewEntity data = null)
        {
            // The trimming below works on the object returned by ObjectExtends.DeepCopy, not on
            // the reference obtained from the store.
            DtaSokiVacRst dtaSokiVacRst =
                ObjectExtends.DeepCopy(localDataStore.GetDataStore<DtaSokiVacRst>());

            switch (aParam)
            {
                case TICKET_AND_SEATTYPE_SELECTION: // 「きっぷ・座席の種類選択へ進む」ボタンの名前
                    // For ticket/seat selection, the train list is cut down to one slot holding
                    // the first train whose ResshaCount matches. Here data must be non-null,
                    // because it is dereferenced. If no train matches, the single slot stays null.
                    TrainInfoArray[] trainInfoArrays = new TrainInfoArray[1];
                    foreach (var item in dtaSokiVacRst.TrainInfoArray)
                    {
                        if (item.ResshaCount == data.ResshaCount)
                        {
                            trainInfoArrays[0] = item;
                            break;
                        }
                    }
                    dtaSokiVacRst.TrainInfoArray = trainInfoArrays;
                    break;
                // The previous-train, next-train and any other button names keep the full train
                // list unchanged.
                case PREVIOUS_TRAIN_AND_ROUTE_SEARCH: // 「前の列車」ボタンの名前
                case NEXT_TRAIN_AND_ROUTE_SEARCH: // 「次の列車」ボタンの名前
                default:
                    break;
            }

            DtaObSokiVacRst obSokiVacRst =
                localDataStore.GetDataStore<DtaObSokiVacRst>();

            // The possibly trimmed result becomes the snapshot held in DtaObSokiVacRst.
            obSokiVacRst.ObSokiVacRst = dtaSokiVacRst;

            localDataStore.SetDataStore<DtaObSokiVacRst>(obSokiVacRst);
        }

        /// <summary>
        /// 操作ログの情報を作成する
        /// </summary>
        /// <param name="click"></param>
        /// <param name="data"></param>
        /// <param name="orderHope">希望順位</param>
        /// <param name="oldTransitionParent">元の画面の画面名</param>
        private void SetEarlyReservationDtcIfdata(int click, RouteInformationDetailAreaViewEntity? data = null, string? oldTransitionParent = null, string? orderHope = null)
        {
            // SetCommonDtcIfdata clears Param07 to Param10 first. The branches below then
            // overwrite Param07, Param08 and Param12, so this order must be kept.
            OperationLog dtcIfdataLog = new OperationLog();

            //共通使用データの設定処理
            SetCommonDtcIfdata(ref dtcIfdataLog, click, oldTransitionParent, orderHope);

            // For click 1, Param07 is the selected train's ResshaCount, or null when data is null.
            // Param08 and Param12 come from the first section with IsVisibleHcTrain set. With no
            // visible section, Param08 is empty and Param12 is not assigned.
            if (click == 1)
            {
                dtcIfdataLog.Param07 = data?.ResshaCount.ToString();
                var result = new List<TrainInformationAreViewEntity>();

                // 表示対象列車のTrainInformationデータを取得
                result = data != null ? data.EntitySections.Where(x => x.IsVisibleHcTrain).ToList() : new List<TrainInformationAreViewEntity>();
                if (result.Count > 0)
                {
                    //列車番号/路線名(Param8)
                    dtcIfdataLog.Param08 = result[0].RoutOrTrainName;
                }
                else
                {
                    //列車番号/路線名(Param8)
                    dtcIfdataLog.Param08 = string.Empty;
                }

                if (result.Count > 0)
                {
                    // 輸送状況(Param12)
                    dtcIfdataLog.Param12 = result[0].YusoStatus;
                }
            }
            else
            {
                //号車(Param7)
                dtcIfdataLog.Param07 = string.Empty;

                //列車番号/路線名(Param8)
                dtcIfdataLog.Param08 = string.Empty;

                //輸送状況
                // 照会されたうち1つでも輸送状況が0以外の場合は、その値をセットする
                DtaSokiVacRst sokiVacRst = localDataStore.GetDataStore<DtaSokiVacRst>();
                // For the other clicks, Param12 is the YusoStatus of the first train for which
                // Functions.IsYusoSyogai returns true. If no train qualifies, Param12 stays empty.
                string yusoStatus = string.Empty;
                foreach (TrainInfoArray trainInfo in sokiVacRst.TrainInfoArray)
                {
                    if (Functions.IsYusoSyogai(trainInfo.YusoStatus))
                    {
                        yusoStatus = trainInfo.YusoStatus;
                        break;
                    }
                }
                dtcIfdataLog.Param12 = yusoStatus;
            }

            //予備項目
            dtcIfdataLog.Param09 = string.Empty;

            //着券案内判定(Param10)
            dtcIfdataLog.Param10 = string.Empty;

            //DTC利用履歴データの取得・設定
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            // Each call replaces the OperationLog held in DtcIfdata with the newly built one.
            dtcIfdata.OperationLog = dtcIfdataLog;

            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 乗車日
        /// </summary>
        private static string _bkSelectRideDate = string.Empty;

        /// <summary>
        /// 共通使用データの設定処理
        /// </summary>
        /// <param name="dtcIfdataLog">共通一時情報データログ</param>
        /// <param name="click">クリック情報</param>
        /// <param name="oldTransitionParent">元の画面の画面名</param>
        /// <param name="orderHope">希望順位</param>
        private void SetCommonDtcIfdata(ref OperationLog dtcIfdataLog, int click, string? oldTransitionParent = null, string? orderHope = null)
        {
            //処理開始時間(StartDateTime)
            dtcIfdataLog.StartDateTime = $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff}";
            //移動元の業務画面(PrevScreenName)
            if (click == 1 || click == 4)
            {
                // Clicks 1 and 4 use the passed oldTransitionParent, which can be null. All other
                // clicks use TransitionParent from the stored screen state.
                dtcIfdataLog.PrevScreenName = oldTransitionParent;
            }
            else
            {
                dtcIfdataLog.PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            }
            //焦点がある業務画面(ScreenName)
            dtcIfdataLog.ScreenName = ScreenID.DSAJS105;
            //移動先の業務画面(NextScreenName)
            if (click == 1)
            {
                // TicketType "0" leads to DSAJS107; any other value, including null, leads to
                // DSAJS167.
                dtcIfdataLog.NextScreenName = localDataStore.GetDataStore<DtaScrStt>().TicketType ==
                    "0"
                        ? ScreenID.DSAJS107
                        : ScreenID.DSAJS167;
            }
            else if (click == 4)
            {
                // For click 4 the next screen is whatever judgeConfirmSubscription returns.
                dtcIfdataLog.NextScreenName = judgeConfirmSubscription();
            }
            else
            {
                // Clicks other than 1 and 4 log this same screen as the next screen.
                dtcIfdataLog.NextScreenName = ScreenID.DSAJS105;
            }

            //業務画面で行われた操作を示す(OperationName)
            if (click == 1)
            {
                // The click checks are separate ifs rather than else-ifs. A click that matches
                // none of them leaves OperationName and Param01 unassigned.
                dtcIfdataLog.OperationName = OPE_LOG_DSAJS105_TICKET_BUTTON;
                dtcIfdataLog.Param01 = OPE_LOG_DSAJS105_SORT_TICKET_BUTTON;
            }

            //「前の列車」ボタン押下時
            if (click == 2)
            {
                dtcIfdataLog.OperationName = OPE_LOG_DSAJS105_PREVIOUS_TRAIN_BUTTON;
                dtcIfdataLog.Param01 = OPE_LOG_DSAJS105_SORT_PREVIOUS_TRAIN_BUTTON;
            }
            //「次の列車」ボタン押下時
            if (click == EVENT_NEXTTRAIN_BUTTON)
            {
                dtcIfdataLog.OperationName = OPE_LOG_DSAJS105_NEXT_TRAIN_BUTTON;
                dtcIfdataLog.Param01 = OPE_LOG_DSAJS105_SORT_NEXT_TRAIN_BUTTON;
            }
            //「希望の申込をやめる」ボタン押下時
            if (click == 4 && !string.IsNullOrEmpty(orderHope))
            {
                // The cancel entry needs a non-empty orderHope, which is placed after "第". For
                // example, orderHope "2" gives "第2" followed by the constant text. Click 4 with an
                // empty orderHope sets no operation name.
                dtcIfdataLog.OperationName = "第" + orderHope + OPE_LOG_DSAJS105_REQUEST_CANCEL_BUTTON;
                dtcIfdataLog.Param01 = "第" + orderHope + OPE_LOG_DSAJS105_SORT_ORDER_CANCEL_BUTTON;
            }

            //予約モード(Param02)
            dtcIfdataLog.Param02 = localDataStore.GetDataStore<DtaScrStt>().OperationMode;

            //予約の種別(Param03)
            dtcIfdataLog.Param03 = localDataStore.GetDataStore<DtaScrStt>().ReservationKbn;

            //経路種別(Param04)
            dtcIfdataLog.Param04 = localDataStore.GetDataStore<DtaScrStt>().BusinessKbn;

            //順位(Param05)
            dtcIfdataLog.Param05 = orderHope ?? string.Empty;

            //往復区分(Param06)
            dtcIfdataLog.Param06 = localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn;

            //きっぷ区分(Param11)
            dtcIfdataLog.Param11 = localDataStore.GetDataStore<DtaScrStt>().TicketType;

            // 操作ログ項目をクリアする
            dtcIfdataLog.Param07 = string.Empty;
            // Param07 and Param08 are reset here so that callers start from empty values and
            // overwrite only what applies.
            dtcIfdataLog.Param08 = string.Empty;

            //予備項目
            dtcIfdataLog.Param09 = string.Empty;
            // Param09 and Param10 end up empty here and are set empty again by
            // SetEarlyReservationDtcIfdata.
            dtcIfdataLog.Param10 = string.Empty;
        }

        /// <summary>
        /// 検索条件の乗車年月日時分から最初に設定した乗車年月日を設定する
        /// </summary>
        /// <param name="dtaSokiVacCond">空席列車照会用入出力データ</param>
        private static void SetKensakuJouken(DtaSokiVacCond dtaSokiVacCond)
        {
            // Month, day, hour and minute are left-padded to two digits, while the year is used as
            // is. For example, hour 9 and minute 5 become "0905". A four-digit year therefore
            // gives a twelve-character yyyyMMddHHmm string.
            string rideYear = dtaSokiVacCond.JoshaYy.ToString();
            string rideMonth = dtaSokiVacCond.JoshaMm.ToString().PadLeft(2, '0');
            string rideDay = dtaSokiVacCond.JoshaDd.ToString().PadLeft(2, '0');
            string departHour = dtaSokiVacCond.DeparTtHh.ToString().PadLeft(2, '0');
            string departMinute = dtaSokiVacCond.DeparTtMm.ToString().PadLeft(2, '0');

            // The string and null go to Functions.StringToDateTime. Because this method is static,
            // _syokaiJousyaTimeOfUse is a static field shared by every instance of the view model.
            _syokaiJousyaTimeOfUse = Functions.StringToDateTime
                (
                    rideYear + rideMonth + rideDay + departHour + departMinute, null
                );
        }
    }
}
