/*
 * Decides what the route search result screen shows and writes back the state that the next
 * screens read before navigation. ScreenControl only reads the shared stores and fills the text
 * and visibility members of the entity it is given. SetDtaPHCond and SetDtaScRstt each fetch one
 * store object, change it according to a string action key, and save it with SetDataStore as their
 * last step. TrainInfoDataTransfer builds the train-list store from the chosen route and the
 * search conditions, filtering the sections and adding discount entries. Many branches test the
 * same three DesiredProcessing values (seat specify, apply, change) and the RoundTripKbn codes "2"
 * and "3", so those tests must stay in step across the methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.EnumProccessor;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.Functions;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// ルート検索結果画面ViewModel
    /// </summary>
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        #region private メソッド


        /// <summary>
        /// 画面制御
        /// </summary>
        /// <param name="entCond">画面検索条件とデータ</param>
        private RouteSearchResultPageEntity ScreenControl(RouteSearchResultPageEntity entCond)
        {
            // All three lookups run before any branching. lastsearchCond is the first saved
            // last-search row whose Opmode equals the current OperationMode, and it is null when
            // no row matches; the null-conditional check below handles that case.
            var dataStateInfo = localDataStore.GetDataStore<DtaScrStt>();
            DtaPHCond dataConditionInfo = localDataStore.GetDataStore<DtaPHCond>();
            var lastsearchCond = localDataBase.GetDataTable<Lastsearchcond>().FirstOrDefault(x => x.Opmode == dataStateInfo.OperationMode);
            #region 初期化

            //抽出条件の表示制御
            if (dataConditionInfo.HcKbn == HCKBN_DEPA)
            {
                // When HcKbn matches neither the departure constant nor the arrival constant,
                // neither branch runs, and TimeConditionText keeps the value the caller passed in.
                entCond.TimeConditionText = "出発時刻";
            }
            else if (dataConditionInfo.HcKbn == HCKBN_ARRI)
            {
                entCond.TimeConditionText = "到着時刻";
            }

            if (!string.IsNullOrEmpty(lastsearchCond?.Joshadaym))
            {
                // The day count is the number of comma-separated entries in Joshadaym. For
                // example, three entries joined by two commas give 3. A missing row or an empty
                // value leaves BoardingDays as it was.
                entCond.BoardingDays = lastsearchCond.Joshadaym.Split(',').Length;
            }

            //ボタンの制御
            if (dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI || dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI)
            {
                // OrderHope is inserted into the label as it stands, so an OrderHope of "2" puts 2
                // in as the preference number. A DesiredProcessing value outside these branches
                // leaves the button text unchanged.
                entCond.BtnStopSpecifyingText = $"第{dataStateInfo.OrderHope}希望の申込をやめる";
            }
            else if(dataStateInfo.DesiredProcessing == EnumProccessor.EnumToString(eDesiredProcessingCategory.DesireChange))
            {
                entCond.BtnStopSpecifyingText = $"変更をやめる";
            }

            //戻るボタンの制御
            if (dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI || dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI || dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_HENKOU)
            {
                // The back button is hidden during any of the three preference processes. The same
                // three values make the stop-specifying button visible further down, so at most
                // one of the two controls is shown at a time.
                entCond.IsVisiableBackButton = false;
            }
            else
            {
                entCond.IsVisiableBackButton = true;
            }

            // Only the first payment entry is read. When the payments array is missing or empty,
            // priyoFlg is null and matches neither free-use constant, and the label decision then
            // rests on OperationMode alone.
            var priyoFlg = localDataStore.GetDataStore<DtaNadtil>().Payments == null || localDataStore.GetDataStore<DtaNadtil>().Payments.Length == 0 ? null : localDataStore.GetDataStore<DtaNadtil>().Payments[0].PriyoFlg;
            //ラベルの表示制御
            if (dataStateInfo.OperationMode == "2" || dataStateInfo.OperationMode == "4" || priyoFlg == DTANADTIL_PAYMENT_PRIYOFLG_E_TICKET_FREE_USE || priyoFlg == DTANADTIL_PAYMENT_PRIYOFLG_LOCAL_TICKET_FREE_USE)
            {
                // The round-trip label is hidden in operation mode "2" or "4", or when the first
                // payment carries either free-use flag. In every other case it is shown.
                entCond.IsShowLableRoundTrip = false;
            }
            else
            {
                entCond.IsShowLableRoundTrip = true;
            }

            // Mode "2" shows the number of boarding days in place of a single boarding date and
            // never fills BoardingDate or the one-way/round-trip text.
            if (dataStateInfo.OperationMode == "2")
            {
                entCond.IsShowLableBoardingDate = false;
                entCond.IsShowLableNumberOfBoardingDays = true;
            }
            else
            {
                // The first eight characters of JousyaTimeOfUse are the date part of the
                // yyyyMMddHHmmss value that SetDtaPHCond stores. The date-relation table is passed
                // along with it to build the weekday/holiday wording. A value shorter than eight
                // characters makes Substring throw.
                entCond.BoardingDate = Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<Daterelation>(),dataConditionInfo.JousyaTimeOfUse.Substring(0, 8));
                entCond.IsShowLableBoardingDate = true;
                entCond.IsShowLableNumberOfBoardingDays = false;

                // Any non-null RoundTripType, whatever its content, gives the round-trip text.
                // Both texts end with a trailing space.
                if (dataConditionInfo?.RoundTripType is null)
                {
                    entCond.RoundTripClassificationText = "片道 ";
                }
                else
                {
                    entCond.RoundTripClassificationText = "往復 ";
                }

            }

            // RoundTripKbn "2" labels the outbound train and "3" the return train. Any other value
            // leaves the label flag and its text as the entity already had them.
            if (dataStateInfo.RoundTripKbn=="2")
            {
                entCond.IsShowRoundTripLable = true;
                entCond.TextForRoundTripLable = "行きの列車";
            }
            else if(dataStateInfo.RoundTripKbn == "3")
            {
                entCond.IsShowRoundTripLable= true;
                entCond.TextForRoundTripLable = "帰りの列車";
            }

            //ご希望の経路検索ボタンの制御
            if (dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI || dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI || dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_HENKOU || dataStateInfo.RoundTripKbn == "3")
            {
                // The condition-change button is also disabled on the return leg ("3"). From
                // there, the BACK_PROCCESS branch of SetDtaScRstt moves the state back to the
                // outbound leg ("2").
                entCond.IsActiveBtnChangeCondition = false;
            }
            else
            {
                entCond.IsActiveBtnChangeCondition = true;
            }

            //途中指定をやめるボタンの制御
            if (dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI || dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI || dataStateInfo.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_HENKOU)
            {
                entCond.IsVisiableBtnStopSpecifying = true;
            }
            else
            {
                entCond.IsVisiableBtnStopSpecifying = false;
            }
            #endregion

            // The entity is changed in place, and the same instance the caller passed in is
            // returned.
            return entCond;
        }

        /// <summary>
        /// DtaPHCondデータストアの設定
        /// </summary>
        /// <param name="aParam">前の時間の列車、経路検索</param>
        /// <param name="aTimeAf">列車時間</param>
        private void SetDtaPHCond(string aParam, DateTime aTimeAf)
        {
            //DtaPHCondのデータストアの情報の取得
            var dtaPHCond = localDataStore.GetDataStore<DtaPHCond>();
            // An aParam that matches neither constant changes nothing, but the object is still
            // written back below.
            switch (aParam)
            {
                //【前の時間の列車】ボタンを押下した際
                case RouteSearchResultPageViewModel.PREVIOUS_TRAIN_AND_ROUTE_SEARCH:
                    // For the previous-train search, the given time is stored as an arrival time,
                    // so the next search looks for routes arriving by it. The next-train case
                    // stores it as a departure time. Either way the format is fourteen digits, for
                    // example a time of 14:05:00 ends in 140500.
                    dtaPHCond.JousyaTimeOfUse = aTimeAf.ToString("yyyyMMddHHmmss");
                    dtaPHCond.HcKbn = EnumProccessor.EnumToString(eDepartureArrivalCategory.Arrival);//利用開始時刻に設定した時刻を出発にするか、到着にするか(0：出発、1：到着)
                    break;

                //次の時間の列車を押下した際
                case RouteSearchResultPageViewModel.NEXT_TRAIN_AND_ROUTE_SEARCH:
                    dtaPHCond.JousyaTimeOfUse = aTimeAf.ToString("yyyyMMddHHmmss");
                    dtaPHCond.HcKbn = EnumProccessor.EnumToString(eDepartureArrivalCategory.Departure);
                    break;
            }

            //DtaPHCondのデータを更新する
            localDataStore.SetDataStore(dtaPHCond);
        }

        /// <summary>
        /// DtaScRsttデータストアの設定
        /// </summary>
        /// <param name="aParam">（うっかり解除、経路検索、経路検索（前列車予約）、経路検索（ＷＢ限定商品））</param>
        /// <param name="aData">取得された条件データ</param>
        private void SetDtaScRstt(string aParam, RouteInformationDetailAreaViewEntity aData = null)
        {
            //DtaScrSttのデータストアの情報の取得
            DtaScrStt dataStatus = localDataStore.GetDataStore<DtaScrStt>();
            // aParam picks which screen action's state changes apply. An unknown key falls
            // through, and the object is saved unchanged.
            switch (aParam)
            {
                //【経路検索ボタンを押下した際】
                case RouteSearchResultPageViewModel.CREATE_VIEW_ROUTE_SEARCH_RESULT:
                    //各画面共通項目の設定	
                    if (_receptionCategory == eReceptionCategory.Night)
                    {
                        // Night reception gives ReservationKbn "2" and any other reception gives
                        // "0". The JizenYakanDspFlg test below reads this just-set value, so in
                        // this branch the flag is "1" exactly for night reception.
                        dataStatus.ReservationKbn = "2";
                    }
                    else
                    {
                        dataStatus.ReservationKbn = "0";
                    }
                    dataStatus.TransitionParent = "DSAJS105";

                    // 利用開始日が設定されていない場合（首都圏定期券から遷移した場合はインスタンスメンバ利用開始日を設定する）
                    if (!string.IsNullOrEmpty(aData.StartUriDay))
                    {
                        // This branch reads aData.StartUriDay directly, so callers must pass the
                        // route entity here even though the parameter defaults to null.
                        dataStatus.StartUriDay = aData.StartUriDay;
                    }
                    else
                    {
                        int intPreReqRangeByMonth; //受付可能年月日(N月)
                        int intPreReqRangeByDay; //受付可能年月日(N日)

                        // The fallback start day is the server date plus N months and then N days,
                        // both taken from app settings. Months are added first. AddMonths clamps
                        // to the last day of a shorter month, so swapping the two steps can change
                        // the result near month ends.
                        intPreReqRangeByMonth = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("PreReqRangeByMonth"));                        
                        intPreReqRangeByDay = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("PreReqRangeByDay"));

                        DateTime saleStartDate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate);
                        // 受付可能年月日
                        saleStartDate = saleStartDate.AddMonths(intPreReqRangeByMonth);		// N月後
                        saleStartDate = saleStartDate.AddDays(intPreReqRangeByDay);		// N日後
                        dataStatus.StartUriDay = DateToString(saleStartDate);
                    }

                    if (dataStatus.ReservationKbn == "2")
                    {
                        dataStatus.JizenYakanDspFlg = "1";
                    }
                    else
                    {
                        dataStatus.JizenYakanDspFlg = "0";
                    }
                    break;

                //【戻る】をタップした際のデータ更新
                case RouteSearchResultPageViewModel.BACK_PROCCESS:
                    //リキャスト後の戻るをタップしたとき
                    if (dataStatus.OperationMode != "8" && dataStatus.RoundTripKbn == "3") 
                    {
                        // Outside mode "8", Back from the return leg keeps the reservation type
                        // and returns to the outbound leg. In every other case the round-trip
                        // state is cleared completely.
                        dataStatus.RoundTripKbn = "2";
                        dataStatus.TransitionParent = "DSAJS105";
                        dataStatus.JizenYakanDspFlg = "0";
                    }
                    else
                    {
                        // A ReservationKbn of "3" survives Back, and any other value is cleared to
                        // empty. CHANGE_CONDITIONS follows the same rule.
                        if (dataStatus.ReservationKbn == "3")
                        {
                            dataStatus.ReservationKbn = "3";
                        }
                        else
                        {
                            dataStatus.ReservationKbn = string.Empty;
                        }

                        dataStatus.RoundTripKbn = string.Empty;
                        dataStatus.TransitionParent = "DSAJS105";
                    }

                    break;

                //【券種、発売期日】ボタンを押下した際のデータ更新
                case RouteSearchResultPageViewModel.TICKET_AND_SEATTYPE_SELECTION:
                    // 利用開始日が設定されていない場合（首都圏定期券から遷移した場合はインスタンスメンバ利用開始日を設定する）
                    if (!string.IsNullOrEmpty(aData.StartUriDay))
                    {
                        dataStatus.StartUriDay = aData.StartUriDay;
                    }
                    else
                    {
                        int intPreReqRangeByMonth; //受付可能年月日(N月)
                        int intPreReqRangeByDay; //受付可能年月日(N日)

                        // This is the same fallback as in the route-search branch: server date
                        // plus configured months, then configured days.
                        intPreReqRangeByMonth = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("PreReqRangeByMonth"));                        
                        intPreReqRangeByDay = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("PreReqRangeByDay"));

                        DateTime saleStartDate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate);
                        // 受付可能年月日
                        saleStartDate = saleStartDate.AddMonths(intPreReqRangeByMonth);		// N月後
                        saleStartDate = saleStartDate.AddDays(intPreReqRangeByDay);		// N日後
                        dataStatus.StartUriDay = DateToString(saleStartDate);
                    }

                    // The precedence is fixed. An existing "3" is kept first. Next comes advance
                    // reservation, when the route is flagged reserved-in-advance or the mode is
                    // ticketless. Then night reception, and otherwise normal.
                    if (dataStatus.ReservationKbn == "3")
                    {
                        dataStatus.ReservationKbn = "3";
                    }
                    else if (aData.ReservedInAdvanceFlg || dataStatus.OperationMode == EnumProccessor.EnumToString(eOperationMode.Ticketless))
                    {
                        //"1"自由席特急料金納入求める
                        dataStatus.ReservationKbn = EnumProccessor.EnumToString(eReservationKbn.AdvanceReservation);
                        
                        // Only the advance path defaults an empty OrderHope to the first
                        // preference. A value already present is left alone.
                        if (string.IsNullOrEmpty(dataStatus.OrderHope))
                        {
                            dataStatus.OrderHope = EnumProccessor.EnumToString(eDesireOrder.First);
                        }

                    }
                    else if (_receptionCategory == eReceptionCategory.Night)
                    {
                        dataStatus.ReservationKbn = EnumProccessor.EnumToString(eReservationKbn.NightReservation);
                    }
                    else
                    {
                        dataStatus.ReservationKbn = EnumProccessor.EnumToString(eReservationKbn.Normal);
                    }

                    //画面遷移の遷移元画面IDの取得
                    dataStatus.TransitionParent = "DSAJS105";

                    //当日を再帰した場合は、新しい乗車変更の候補を取りに行かない
                    if (dataStatus.ReservationKbn == "3")
                    {
                        // With ReservationKbn "3", the outbound change flag is cleared and the
                        // ride-change check for it is skipped.
                        dataStatus.KhenkoKbnOuro = string.Empty;
                    }
                    else if (dataStatus.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.Return) || dataStatus.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.RoundTripOutbound))
                    {
                        if (dataStatus.OperationMode == EnumProccessor.EnumToString(eOperationMode.RideChange))
                        {
                            // In ride-change mode, the flag is Yes when no section of the route
                            // has IsReserved false. An empty section list also counts as zero
                            // matches and gives Yes. Any unreserved section gives None. Other
                            // modes clear the flag.
                            if (aData.EntitySections.Where(item => item.IsReserved == false).Count() == 0)
                            {
                                dataStatus.KhenkoKbnOuro = EnumProccessor.EnumToString(BoardingChange.Yes);
                            }
                            else
                            {
                                dataStatus.KhenkoKbnOuro = EnumProccessor.EnumToString(BoardingChange.None);
                            }
                        }
                        else
                        {
                            dataStatus.KhenkoKbnOuro = string.Empty;
                        }
                    }

                    // The return-leg flag KhenkoKbnFkro follows the same rule. It is checked
                    // separately from the ReservationKbn "3" test above, so it is still computed
                    // when ReservationKbn is "3".
                    if (dataStatus.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.RoundTripReturn))
                    {
                        if (dataStatus.OperationMode == EnumProccessor.EnumToString(eOperationMode.RideChange))
                        {
                            if (aData.EntitySections.Where(item => item.IsReserved == false).Count() == 0)
                            {
                                dataStatus.KhenkoKbnFkro = EnumProccessor.EnumToString(BoardingChange.Yes);
                            }
                            else
                            {
                                dataStatus.KhenkoKbnFkro = EnumProccessor.EnumToString(BoardingChange.None);
                            }
                        }
                        else
                        {
                            dataStatus.KhenkoKbnFkro = string.Empty;
                        }
                    }

                    // Guidance defaults to hidden. It is shown (DSAJS167 → DSAJS106) only for night or
                    // advance reservations that are not the return leg and not in preference processing
                    // "0" to "2".
                    dataStatus.JizenYakanDspFlg = EnumProccessor.EnumToString(eAdvanceNightGuidance.Hiddon);
                    //夜間早朝特急与否を設定する
                    eReservationKbn reservationKbn = EnumProccessor.GetEnumType<eReservationKbn>(dataStatus.ReservationKbn);
                    // The stored string is converted back to the enum. Only night and advance
                    // reservations can switch the guidance on; every other value keeps the hidden
                    // default set just above.
                    switch (reservationKbn)
                    {
                        case eReservationKbn.NightReservation:
                        case eReservationKbn.AdvanceReservation:
                            //マトリックスの遷移先が自由席をクリックした時
                            if (dataStatus.RoundTripKbn != EnumProccessor.EnumToString(eRoundTripClassification.RoundTripReturn))
                            {
                                if (dataStatus.DesiredProcessing != DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI && dataStatus.DesiredProcessing != DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI && dataStatus.DesiredProcessing != DTASCRSTT_DESIREDPROCESSING_HENKOU)
                                {
                                    dataStatus.JizenYakanDspFlg = EnumProccessor.EnumToString(eAdvanceNightGuidance.Show);
                                }
                            }
                            break;
                        //その他は案内しないならば空
                        default:
                            break;
                    }

                    if (dataStatus.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI || dataStatus.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI || dataStatus.DesiredProcessing==DTASCRSTT_DESIREDPROCESSING_HENKOU)
                    {
                        // Moving on to ticket selection during a preference process marks that
                        // process as not cancelled. STOP_SPECIFYING is where the cancelled value
                        // is set.
                        dataStatus.DesiredProcessCancelFlg = DTASCRSTT_DESIREDPROCESSCANCELFLG_NOCANCEL;
                    }


                    if (dataStatus.OperationMode == EnumProccessor.EnumToString(eOperationMode.Ticketless))
                    {
                        
                        // In ticketless mode, the route's ride date (first eight characters of
                        // DateTimeOfUse) is compared with the date originally searched. The day
                        // difference is then applied to every selected ride date. For example, if
                        // the route rides one day after the searched day, selected days D and D+3
                        // become D+1 and D+4.
                        DateTime routeRideDate = Functions.StringToDateTime(aData.DateTimeOfUse.Substring(0, 8));
                        DateTime searchRideDate = Functions.StringToDateTime(localDataStore.GetDataStore<DtaScrStt>().TicketLessSearchRideDate);
                        TimeSpan rideDateShift = routeRideDate - searchRideDate;
                        // _bkSelectRideDate holds the first SelectRideDate seen, so a repeated
                        // call shifts the original list and not an already shifted one. The backup
                        // is filled only while it equals string.Empty exactly.
                        if (_bkSelectRideDate == string.Empty)
                        {
                            _bkSelectRideDate =  localDataStore.GetDataStore<DtaScrStt>().SelectRideDate;
                        }
                        dataStatus.SelectRideDate = _bkSelectRideDate;

                        // A zero-day difference restores the backed-up list unchanged.
                        if (rideDateShift.TotalDays != 0)
                        {
                            var rideDates = dataStatus.SelectRideDate.Split(',');
                            var shiftedRideDates = new List<string>();
                            foreach (var item in rideDates)
                            {
                                var rideDate = Functions.StringToDateTime(item);
                                shiftedRideDates.Add(rideDate.AddDays(rideDateShift.TotalDays).ToString("yyyyMMdd"));
                            }

                            for (int i = 0; i < shiftedRideDates.Count; i++)
                            {
                                // The shifted dates are joined with commas, the same format that
                                // was split above, so the next call can split them again.
                                dataStatus.SelectRideDate = string.Join(",", shiftedRideDates);
                            }
                        }
                    }
                    // TicketType is "1" when the QR tab is selected and "0" otherwise.
                    dataStatus.TicketType = EntityQRData.IsSelectQRTab ? "1" : "0";

                    break;

                //リング画面の「希望をやめる」ボタンを押下した際
                case RouteSearchResultPageViewModel.STOP_SPECIFYING:
                    if (dataStatus.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI || dataStatus.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI)
                    {
                        // For seat specify and apply, stopping lowers the preference number by
                        // one, so "2" becomes "1". Stopping a change leaves OrderHope untouched.
                        dataStatus.OrderHope = (Functions.ToInt(dataStatus.OrderHope) - 1).ToString();
                    }

                    dataStatus.TransitionParent = "DSAJS105";
                    if (dataStatus.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI || dataStatus.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_HENKOU)
                    {
                        // Only apply and change are marked cancelled. Clearing DesiredProcessing
                        // afterwards ends every preference process, so ScreenControl shows the
                        // back button again on the next pass.
                        dataStatus.DesiredProcessCancelFlg = DTASCRSTT_DESIREDPROCESSCANCELFLG_CANCELED;
                    }
                    dataStatus.DesiredProcessing = string.Empty;
                    break;

                //ご希望の経路検索ボタンを押下した際
                case RouteSearchResultPageViewModel.CHANGE_CONDITIONS:
                    //予約区分を""に設定する
                    if (dataStatus.ReservationKbn == "3")
                    {
                        dataStatus.ReservationKbn = "3";
                    }
                    else
                    {
                        dataStatus.ReservationKbn = string.Empty;
                    }
                    //往復区分を""に設定する
                    dataStatus.RoundTripKbn = string.Empty;
                    dataStatus.TransitionParent = "DSAJS105";
                    break;

                // A business error only records this screen as the transition parent.
                case "BusinessErrorHandlingProcess": //業務エラーの場合
                    dataStatus.TransitionParent = "DSAJS105";
                    break;
            }

            //DtaScrSttのデータを更新する
            localDataStore.SetDataStore(dataStatus);
        }

        /// <summary>
        /// 引き継ぎ情報を設定する
        /// </summary>
        /// <param name="data">列車情報</param>
        private void TrainInfoDataTransfer(RouteInformationDetailAreaViewEntity data)
        {
            // Builds the train-list store handed to the next screen, combining the chosen route
            // (data), the search conditions and the screen state.
            var tripInformationModel = localDataStore.GetDataStore<DtaTRList>();

            var stateInformation = localDataStore.GetDataStore<DtaScrStt>();

            DtaPHCond condInfo = localDataStore.GetDataStore<DtaPHCond>();
            tripInformationModel.RoundTripType = condInfo.RoundTripType;

            // YoyakuKbn uses the same order as ticket selection in SetDtaScRstt, minus the
            // keep-"3" case: advance first, then night, then normal.
            if (data.ReservedInAdvanceFlg || stateInformation.OperationMode == EnumProccessor.EnumToString(eOperationMode.Ticketless))
            {
                //"1"自由席特急料金納入求める
                tripInformationModel.YoyakuKbn = EnumProccessor.EnumToString(eReservationKbn.AdvanceReservation);
            }
            else if (_receptionCategory == eReceptionCategory.Night)
            {
                tripInformationModel.YoyakuKbn = EnumProccessor.EnumToString(eReservationKbn.NightReservation);
            }
            else
            {
                tripInformationModel.YoyakuKbn = EnumProccessor.EnumToString(eReservationKbn.Normal);
            }

            //大人人数の設定
            tripInformationModel.Adult = condInfo.Adult;
            
            //小児人数の設定
            tripInformationModel.Child = condInfo.Child;
            
            //経路編集番号の設定
            tripInformationModel.KeiroNo = data.KeiroNo;

            //出発駅列車数の設定
            tripInformationModel.STrainCnt = (data.StrainCnt != null && data.StrainCnt > 0) ? data.StrainCnt : new int?();

            //無料区分の設定
            tripInformationModel.MuryoKbn = condInfo.MuryoKbn;
            //初回決済日の設定
            tripInformationModel.SyokaiKessaiDay = condInfo.SyokaiKessaiDay;
            //持出し番号の設定
            tripInformationModel.MochiInf = data.MochiInf;
            //普通列車のみ検索フラグ(「出発駅列車数」の項目が、null or 0の場合、当該フラグを立てる。)の設定
            if (condInfo.TicketOnlyFlg || tripInformationModel.STrainCnt == null)
            {
                // STrainCnt was set to null when the route's count is null, zero or negative. So
                // the regular-trains-only flag is raised when the conditions already ask for it or
                // the route has no departure-station train count. For example, a count of 0
                // becomes null and sets the flag to true.
                tripInformationModel.TicketOnlyFlg = true;
            }
            else
            {
                tripInformationModel.TicketOnlyFlg = false;
            }
            //快特優先フラグの設定
            tripInformationModel.KaitashiFlg = condInfo.KaitashiFlg;
            //快適最速選択フラグの設定
            tripInformationModel.KaishiFlg = condInfo.KaishiFlg;

            //二次元コードチケット予約フラグの設定
            tripInformationModel.QrReserveFlg = EntityQRData.IsSelectQRTab ? true : null;

            //列車情報セクションリストのインスタンス生成
            List<TRListSection> sectionList = new List<TRListSection>();

            //取得された区間情報を譲渡用パラメーターデータに設定していく
            data.Sections?.ToList().ForEach((sectionItem) =>
            {

                //列車情報セクションの格納情報の初期化
                TRListSection trListSectionInformation = new TRListSection();
                // Outside the QR tab, only sections flagged HcTrain are copied. On the QR tab the
                // same filter applies when at least one section is flagged; when none is, every
                // section is copied. For example, three unflagged sections give three entries on
                // the QR tab and none otherwise.
                if (!EntityQRData.IsSelectQRTab)
                {
                    //対象列車なら
                    if (sectionItem.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain))
                    {
                        //列車情報セクションリストの要素に取得情報を設定
                        trListSectionInformation = SectionListAddData(trListSectionInformation, sectionItem, condInfo);
                        //列車情報セクションリストに情報を追加
                        sectionList.Add(trListSectionInformation);
                    }

                    return;
                }
                else
                {
                    // This Any check covers the whole section list, so it gives the same answer on
                    // every pass of the loop.
                    if (data.Sections?.Any(x => x.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain)) == true)
                    {
                        //対象列車なら
                        if (sectionItem.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HcTrain))
                        {
                            //列車情報セクションリストの要素に取得情報を設定
                            trListSectionInformation = SectionListAddData(trListSectionInformation, sectionItem, condInfo);
                            //列車情報セクションリストに情報を追加
                            sectionList.Add(trListSectionInformation);
                        }
                    }
                    else
                    {
                        //列車情報セクションリストの要素に取得情報を設定
                        trListSectionInformation = SectionListAddData(trListSectionInformation, sectionItem, condInfo);
                        //列車情報セクションリストに情報を追加
                        sectionList.Add(trListSectionInformation);

                    }
                }

                return; 

            });


            //列車情報セクションリストが0以下でなければ、列車情報セクションリストを設定する
            if (sectionList.Count > 0)
            {
                // When no section qualifies, Sections is not assigned at all and keeps whatever
                // the fetched store object already held.
                tripInformationModel.Sections = sectionList.ToArray();
            }

            //拠点計算予約連絡票用鉄連送信区分(Weｂ 限定鉄連とは使用しないため、空文字)
            if (data.Comment == ANSWER_COMMENT_21)
            {
                // A route whose Comment equals ANSWER_COMMENT_21 gets no discount type. Every
                // other route copies WbSbt from the search conditions.
                tripInformationModel.WbSbt = null;
            }
            else
            {
                tripInformationModel.WbSbt = condInfo.WbSbt;
            }
            // Missing start or end section totals are stored as 0.
            tripInformationModel.TusanBCnt = data.TotalStartSectionNumber ?? 0 ;
            tripInformationModel.TusanECnt = data.TotalEndSectionNumber ?? 0;

            //割引情報、連絡改札を設定 (一列車数が1以上なら連絡改札情報と割引情報を設定する)
            tripInformationModel.WaribikiInfoArray = null;
            // The discount list is built only when HikitsugiHgkSiteiUmu is "1". Otherwise
            // WaribikiInfoArray stays null, as set just above.
            if (condInfo.HikitsugiHgkSiteiUmu == "1")
            {
                List<WaribikiInfoArray> waribikiInfoArray = new List<WaribikiInfoArray>();
                DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                if (!string.IsNullOrEmpty(dtaNadtil.Payments?.FirstOrDefault()?.WbSbt))
                {
                    //払戻し情報の時の割引情報
                    WaribikiInfoArray WbInfoPR = WaribikiInfoListAddData(dtaNadtil, string.Empty);
                    // The entry with an empty process kind is added first, and only when the first
                    // payment has a WbSbt.
                    waribikiInfoArray.Add(WbInfoPR);

                }
                //有効のとき
                WaribikiInfoArray WbInfoYK = WaribikiInfoListAddData(dtaNadtil, KOUTEI_KBN_1);
                // The KOUTEI_KBN_1 entry is always added once this block runs, after the optional
                // entry with the empty process kind.
                waribikiInfoArray.Add(WbInfoYK);

                //返却情報をかえす
                if (dtaNadtil.Reservations.Length > 0)
                {
                    // The KOUTEI_KBN_2 entry comes last and needs a first reservation that holds
                    // at least one ticket. For example, a payment with WbSbt plus a ticketed
                    // reservation gives three entries in the order empty, 1, 2.
                    if (dtaNadtil.Reservations[0].Tickets != null && dtaNadtil.Reservations[0].Tickets.Length > 0)
                    {
                        //有効の時の割引情報
                        WaribikiInfoArray WbInfoJS = WaribikiInfoListAddData(dtaNadtil, KOUTEI_KBN_2);
                        waribikiInfoArray.Add(WbInfoJS);

                    }
                }

                if (waribikiInfoArray.Count > 0)
                {
                    // The list is stored as an array in the order the entries were added, and it
                    // is saved along with the rest of the train list on the next line.
                    tripInformationModel.WaribikiInfoArray = waribikiInfoArray.ToArray();
                }
            }
            //DtaTRListのデータを更新する
            localDataStore.SetDataStore(tripInformationModel);
        }
        #endregion
    }
}
