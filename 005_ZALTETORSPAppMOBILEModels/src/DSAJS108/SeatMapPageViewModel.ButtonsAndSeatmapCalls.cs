/*
 * Handles the seat map screen's user actions and the responses to its seat map requests, keeping
 * the screen entity EntScreenData, the selected-seat list selected and the objects in
 * localDataStore in step. Checkbox toggles and seat taps change selected, then recompute which
 * count label and which of the two decision buttons are visible. One set of rules applies when
 * IsEarlyReservationChange holds and another otherwise. The update, change-train and decide
 * buttons branch on the stored DtaScrStt modes to write or clear route or seat data, reset
 * DtcIfdata, record an operation log, and then either start a seat map request or move to another
 * screen. Responses come back through callbacks that raise self events, and the async handler
 * methods rebuild the page entity and reapply the button rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Controls;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region Publicメソッド
        /// <summary>
        /// Flips IsCheckedAutoSelect on the current screen entity, then recomputes count and button
        /// visibility with the early-reservation rules or the regular rules, and writes the same
        /// entity back through the EntScreenData setter.
        /// </summary>
        public void ControlButtonDisplayByAutoSelect()
        {
            SeatMapPageEntity entNewLayoutContacts = EntScreenData;
            // 「おまかせ希望」ボタンのチェック状態を反転
            entNewLayoutContacts.IsCheckedAutoSelect = !entNewLayoutContacts.IsCheckedAutoSelect;
            //ボタン表示を制御
            if (this.IsEarlyReservationChange())
            {
                entNewLayoutContacts = ControlEarlyOmakaseZasekiShiteiDisplay(entNewLayoutContacts);
            }
            else
            {
                entNewLayoutContacts = ControlButtonDisplay(entNewLayoutContacts);
            }
            // Both control methods return the instance they were given, so this reassignment
            // stores the mutated entity through the setter.
            EntScreenData = entNewLayoutContacts;
        }

        /// <summary>
        /// Same flow as ControlButtonDisplayByAutoSelect, but it flips IsCheckedUnchangeSeat
        /// instead of the auto-select box.
        /// </summary>
        public void ControlButtonDisplayByUnchangeSeat()
        {
            SeatMapPageEntity entNewLayoutContacts = EntScreenData;
            // 「今の座席を変更しない」ボタンのチェック状態を反転
            entNewLayoutContacts.IsCheckedUnchangeSeat = !entNewLayoutContacts.IsCheckedUnchangeSeat;
            //ボタン表示を制御
            if (this.IsEarlyReservationChange())
            {
                entNewLayoutContacts = ControlEarlyOmakaseZasekiShiteiDisplay(entNewLayoutContacts);
            }
            else
            {
                entNewLayoutContacts = ControlButtonDisplay(entNewLayoutContacts);
            }
            EntScreenData = entNewLayoutContacts;
        }

        /// <summary>
        /// 早特指定席判定
        /// </summary>
        /// <returns></returns>
        private Boolean IsEarlyReservationChange()
        {
            // Returns true only when the stored DtaScrStt has ReservationKbn "3" and JoshahenkoKbn
            // equal to JOSHA_HENKO_KBN_1; every other combination sends callers down the regular
            // paths. It reads the store on each call, so it reflects data written since the screen
            // opened.
            DtaScrStt dtaScrsttData = localDataStore.GetDataStore<DtaScrStt>();
            if ((dtaScrsttData.ReservationKbn == "3") && (dtaScrsttData.JoshahenkoKbn == JOSHA_HENKO_KBN_1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 早特指定席ボタン表示を制御
        /// </summary>
        /// <returns></returns>
        private SeatMapPageEntity ControlEarlyOmakaseZasekiShiteiDisplay(SeatMapPageEntity dtaPageEnt)
        {
            // Here the stored seat map data decides whether seat assignment is possible, where
            // ControlButtonDisplay uses the entity's IsVisbleInvalidSeatMap flag.
            DtaSTMap dtaSTMapData = localDataStore.GetDataStore<DtaSTMap>();

            // おまかせチェック状態取得
            bool ischeckedOmakeseZasekiShitei = dtaPageEnt.IsVisbleAutoSelect ? dtaPageEnt.IsCheckedAutoSelect : dtaPageEnt.IsCheckedUnchangeSeat;

            //未指定時は全て表示OFFなので、チェック状態に応じて「決定」ボタンの表示/非表示を切替える
            Boolean isActiveBtnNextOrDecision = false;
            // Assignment counts as available only when SeatMaps is non-null and non-empty, the
            // first map's SeatmapFuka is not "1" and its HenseiKahi is "1". Only the first element
            // is examined, and a freshly stored empty DtaSTMap falls to the else branch.
            if ((dtaSTMapData.SeatMaps != null) && (dtaSTMapData.SeatMaps.Length > 0)
                && (dtaSTMapData.SeatMaps[0].SeatmapFuka != "1") && (dtaSTMapData.SeatMaps[0].HenseiKahi == "1"))
            {
                //指定有効と判断
                isActiveBtnNextOrDecision = true;
            }

            if (isActiveBtnNextOrDecision)
            {
                // The checkbox that counts is the auto-select box when it is visible, otherwise
                // the unchange-seat box.
                if (ischeckedOmakeseZasekiShitei == false)
                {
                    // Zanken is the number of passengers still without a chosen seat. For example,
                    // 3 passengers with 1 selected seat gives 2, which is shown as strSeatCount
                    // "2" with the need-assignment label and only the inactive button.
                    int Zanken = this.GetPassengersNum() - this.selected.Count;
                    // When every passenger has a seat and CanSeatMapDisplay holds, the count label
                    // is hidden and both decision button flags are set. If CanSeatMapDisplay is
                    // false, the else branch runs even with Zanken 0 and shows "0" as the
                    // remaining count.
                    if ((Zanken == 0) && (this.CanSeatMapDisplay()))
                    {
                        // 残席数が0の場合かつ、指定モードかつ席割可能な場合
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = false;                         //表示なし
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true;                 //表示
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;                   //表示
                    }
                    else
                    {
                        // 残席数が1〜締席情報に登録されている残席数の場合
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = true;                          //表示
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true;                 //表示
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = false;                  //表示なし
                        dtaPageEnt.strSeatCount = Zanken.ToString();          //座席数を残席数に更新
                    }
                }
                else
                {
                    // 「おまかせ希望」のチェックボックスにチェックした場合
                    if (this.selected.Count == 0)
                    {
                        // 「おまかせ希望」から座席が1つも選択されていない時は、Neceesaryを消す
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = false;             //消す
                        // With a checkbox ticked and nothing selected, only the active decision
                        // button is shown; the checks that follow may override these flags.
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;    //表示なし
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;       //表示
                    }

                    // Zanken is taken before CancelAllSelectedSeats runs below. With 2 passengers
                    // and 0 selected it is 2, so the first branch applies. With 2 selected it is
                    // 0, so only the seat cancel and count reset run, and the visibility flags
                    // keep their earlier values.
                    int Zanken = this.GetPassengersNum() - this.selected.Count;
                    if (Zanken >= 1)
                    {
                        // 残席数が1以上の場合
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = false;     //表示なし(消す)
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;    //表示なし
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;   //表示
                        // Ticking a checkbox discards manual picks: the seat map entity is
                        // replaced by the result of CancelAllSelectedSeats, and the remaining
                        // count returns to the full passenger count.
                        dtaPageEnt.SeatMapEntity = this.CancelAllSelectedSeats(dtaPageEnt.SeatMapEntity);
                        dtaPageEnt.strSeatCount = GetPassengersNum().ToString();          //座席数を残席数に更新
                    }
                    if (Zanken == 0)
                    {
                        // 残席数が0の場合
                        dtaPageEnt.SeatMapEntity = this.CancelAllSelectedSeats(dtaPageEnt.SeatMapEntity);
                        dtaPageEnt.strSeatCount = GetPassengersNum().ToString();          //座席数を残席数に更新
                    }
                }
            }
            else
            {
                // Without a usable seat map, only the decision buttons follow the checkbox. Ticked
                // shows the active button, and unticked shows only the inactive one; the count
                // label and strSeatCount are left as they were.
                if (ischeckedOmakeseZasekiShitei)
                {
                    //5.3.1	「x_7.決定ボタン (ボタン1).NonActive」作成 ②
                    dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;//表示なし(消す)
                    dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;  //表示
                }
                else
                {
                    //5.3.3	「x_7.決定ボタン (ボタン2).NonActive」作成
                    dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true; //表示
                    dtaPageEnt.IsVisbleActiveNextOrDecisionButton = false;  //表示なし
                }
            }
            // Returns the same instance it was given, mutated in place.
            return dtaPageEnt;
        }

        /// <summary>
        /// ボタン表示を制御
        /// </summary>
        /// <returns></returns>
        public SeatMapPageEntity ControlButtonDisplay(SeatMapPageEntity dtaPageEnt)
        {
            // おまかせチェック状態取得
            bool ischeckedOmakeseZasekiShitei = dtaPageEnt.IsVisbleAutoSelect ? dtaPageEnt.IsCheckedAutoSelect : dtaPageEnt.IsCheckedUnchangeSeat;

            // These regular rules mirror ControlEarlyOmakaseZasekiShiteiDisplay, except that the
            // usable-seat-map test is the entity's IsVisbleInvalidSeatMap flag rather than the
            // stored DtaSTMap.
            if (dtaPageEnt.IsVisbleInvalidSeatMap == false)
            {
                if (ischeckedOmakeseZasekiShitei == false)
                {
                    // Example: 4 passengers, 4 selected and CanSeatMapDisplay true gives Zanken 0,
                    // which hides the count and sets both button flags. With 3 selected it gives
                    // 1, which shows the count label with strSeatCount "1" and keeps only the
                    // inactive button.
                    int Zanken = this.GetPassengersNum() - this.selected.Count;
                    if ((Zanken == 0) && (this.CanSeatMapDisplay()))
                    {
                        // 残席数が0の場合かつ、指定モードかつ席割可能な場合
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = false;                         //表示なし
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true;                 //表示
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;                   //表示
                    }
                    else
                    {
                        // 残席数が1以上の場合
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = true;                          //表示
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true;                 //表示
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = false;                  //表示なし
                        dtaPageEnt.strSeatCount = Zanken.ToString();          //座席数を残席数に更新
                    }
                }
                else
                {
                    if (this.selected.Count == 0)
                    {
                        // 「おまかせで」や「変更しない」から座席が1つも選択されていない時は、Neceesaryを消す
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = false;             //消す
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;    //表示なし
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;       //表示
                    }

                    // Zanken is taken before the seats are cancelled below. A value of 0 cancels
                    // the selection and resets strSeatCount without touching the visibility flags,
                    // which keep whatever the empty-selection check or earlier state left.
                    int Zanken = this.GetPassengersNum() - this.selected.Count;
                    if (Zanken >= 1)
                    {
                        // 残席数が1以上の場合
                        dtaPageEnt.IsVisbleNeedAssignSeatCount = false;     //表示なし(消す)
                        dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;    //表示なし
                        dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;   //表示
                        dtaPageEnt.SeatMapEntity = this.CancelAllSelectedSeats(dtaPageEnt.SeatMapEntity);
                        dtaPageEnt.strSeatCount = GetPassengersNum().ToString();          //座席数を残席数に更新
                    }
                    if (Zanken == 0)
                    {
                        // 残席数が0の場合
                        dtaPageEnt.SeatMapEntity = this.CancelAllSelectedSeats(dtaPageEnt.SeatMapEntity);
                        dtaPageEnt.strSeatCount = GetPassengersNum().ToString();          //座席数を残席数に更新
                    }
                }
            }
            else
            {
                if (ischeckedOmakeseZasekiShitei)
                {
                    //5.3.1	「x_7.決定ボタン (ボタン1).NonActive」作成 ②
                    dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = false;//表示なし(消す)
                    dtaPageEnt.IsVisbleActiveNextOrDecisionButton = true;  //表示
                }
                else
                {
                    //5.3.3	「x_7.決定ボタン (ボタン2).NonActive」作成
                    dtaPageEnt.IsVisbleInactiveNextOrDecisionButton = true; //表示
                    dtaPageEnt.IsVisbleActiveNextOrDecisionButton = false;  //表示なし
                }
            }
            return dtaPageEnt;
        }

        /// <summary>
        /// Prepares stored data for switching trains and moves on via MoveTo109. In the ride-change
        /// modes, JOSHA_HENKO_KBN_2 writes seat data through SetDtaRCSeat. JOSHA_HENKO_KBN_1 calls
        /// SetRyokinKenZasekiInfo when ReservationKbn is "3", otherwise UpdateDtaRSRute.
        /// </summary>
        public void ChangeTrainNo()
        {
            //更新・号車変更時のDta処理
            DtaScrStt dtaScrsttData = localDataStore.GetDataStore<DtaScrStt>();
            // Both ride-change operation modes share the JoshahenkoKbn routing; SeetChangeKbn is
            // consulted only outside them.
            if ((dtaScrsttData.OperationMode == OPERATINO_MODE_RIDE_CHANGE) || (dtaScrsttData.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY))
            {
                if (dtaScrsttData.JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                {
                    //経路変更なしの場合
                    SetDtaRCSeat();
                }
                else if (dtaScrsttData.JoshahenkoKbn == JOSHA_HENKO_KBN_1)
                {
                    if (this.localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "3")
                    {
                        SetRyokinKenZasekiInfo();
                    }
                    else
                    {
                        //経路変更ありの場合
                        bool ticketTypeIsQR = this.localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET;
                        UpdateDtaRSRute(ticketTypeIsQR);
                    }
                }
            }
            else if ((dtaScrsttData.SeetChangeKbn == SEAT_CHANGED))
            {
                //変更経路指定なしの場合
                SetDtaRCSeat();
            }
            else if ((dtaScrsttData.SeetChangeKbn == NO_SEAT_CHANGED))
            {
                //変更経路指定ありの場合
                bool ticketTypeIsQR = this.localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET;
                UpdateDtaRSRute(ticketTypeIsQR);
            }

            //SCRSTT情報の遷移元の遷移情報となる項目を更新
            SetScrSttBeforeTransitionTo109();

            // DtcIfdataを初期化
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            // 操作履歴ログ設定
            SetDtcIfdata(OPE_LOG_BUTTON_CHANGE_TRAIN, false);

            // When no mode or SeetChangeKbn value matches, no seat or route data is written, but
            // the transition info, the log entry and the move still happen.
            this.MoveTo109();
        }

        /// <summary>
        /// Handles the update button. It disables the button for a configured number of seconds,
        /// clears the seat or route data for the current mode, and requests the seat map again with
        /// the API ids registered under "AI-302".
        /// </summary>
        public void UpdateButton()
        {
            this.IsActiveBtnUpdate = false;
            DtaIQStmp dtaIqstmpData = localDataStore.GetDataStore<DtaIQStmp>();
            AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();
            // If the UpdatebuttonInvalidInterval setting is missing, seconds is 0 and the timer
            // gets a zero interval. A value such as "5" re-enables the button after about five
            // seconds.
            string updatebuttonInvalidInterval = appSettings.GetAppSettingData("UpdatebuttonInvalidInterval");
            int seconds = updatebuttonInvalidInterval != null ? Functions.ToInt(updatebuttonInvalidInterval) : 0;

            // 押下後指定時間経過後に有効
            var timer = Microsoft.Maui.Controls.Application.Current.Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(seconds);
            // tick is declared before it is assigned so that the lambda can unsubscribe itself.
            // The timer therefore fires once, stops, and sets IsActiveBtnUpdate back to true.
            EventHandler tick = null;
            tick = (s, e) =>
            {
                timer.Stop();
                timer.Tick -= tick;
                IsActiveBtnUpdate = true;
            };
            timer.Tick += tick;
            // The timer starts before the early-reservation check, so the button is re-enabled on
            // both paths.
            timer.Start();
            if (this.IsEarlyReservationChange())
            {
                this.UpdateButtonEarlyProcess();
                return;
            }

            // Outside the early path, the same mode and SeetChangeKbn routing as ChangeTrainNo
            // chooses whether RC seat data or RS route data is cleared before the refresh.
            DtaScrStt dtaScrsttData = localDataStore.GetDataStore<DtaScrStt>();
            if ((dtaScrsttData.OperationMode == OPERATINO_MODE_RIDE_CHANGE) || (dtaScrsttData.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY))
            {
                if (dtaScrsttData.JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                {
                    //経路変更なしの場合
                    this.CleanRCSeat();
                }
                else if (dtaScrsttData.JoshahenkoKbn == JOSHA_HENKO_KBN_1)
                {
                    //経路変更ありの場合
                    this.CleanRSRute();
                }
            }
            else if ((dtaScrsttData.SeetChangeKbn == SEAT_CHANGED))
            {
                //変更経路指定なしの場合
                this.CleanRCSeat();
            }
            else if ((dtaScrsttData.SeetChangeKbn == NO_SEAT_CHANGED))
            {
                //変更経路指定ありの場合
                this.CleanRSRute();
            }

            // Stamp data, a fresh DtcIfdata and the update log entry are all set before the
            // request starts. The response is handled through CallBackSeatmapInfoForBtnUPdate.
            this.SetDtaIqstmp(true);    //DTA_IQTemp設定

            // DtcIfdataを初期化
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            // 操作履歴ログ設定
            SetDtcIfdata(OPE_LOG_BUTTON_UPDATE, true);

            // 更新処理を開始する
            base.ScreenUpDateStartCommunication(ModelInstance, new List<List<string>> { Constant.WebApiIdCollection["AI-302"] }, this.CallBackSeatmapInfoForBtnUPdate);
        }

        // 早特指定席用更新ボタン
        private void UpdateButtonEarlyProcess()
        {
            // The early path calls InitRyokinKenZasekiInfoHairetsu instead of clearing RC seat or
            // RS route data. It logs without first storing a new DtcIfdata, and its response comes
            // back through CallBackSeatmapInfoForEarlyUpdateBtn.
            this.InitRyokinKenZasekiInfoHairetsu();
            this.SetDtaIqstmp(true);    //DTA_IQTemp設定

            // DtcIfdataの設定
            this.SetDtcIfdata(OPE_LOG_BUTTON_UPDATE, true);

            // 更新処理を開始する
            base.ScreenUpDateStartCommunication(ModelInstance, new List<List<string>> { Constant.WebApiIdCollection["AI-302"] }, this.CallBackSeatmapInfoForEarlyUpdateBtn);
        }

        /// <summary>
        /// Toggles one seat on the map, keeping the selected list, the seat's IsSelected flag, the
        /// remaining count and the decision-button flags consistent with each other.
        /// </summary>
        public void SelectOrCancelSeat(SeatMapEntity.cSeats.Seki seki)
        {
            // The seat letter is the last character of strSeatText, so "12A" gives "A". Together
            // with the block number it identifies the entry in selected, and strSeatText must be
            // non-empty for Substring to succeed.
            string strSeki = seki.strSeatText.Substring(seki.strSeatText.Length - 1, 1);
            SeatMapPageEntity workScreenData = this.EntScreenData;
            // Zanken is taken before the toggle, so it counts the seats still needed before this
            // tap.
            int Zanken = this.GetPassengersNum() - this.selected.Count;
            // Deselecting from a complete selection (Zanken 0) leaves one seat needed again, so
            // the count label and inactive button return.
            if (seki.IsSelected)
            {
                //席割を解除
                if (Zanken == 0)
                {
                    //表示Flgが最大座席数分の場合
                    workScreenData.IsVisbleNeedAssignSeatCount = true;          //表示
                    workScreenData.IsVisbleActiveNextOrDecisionButton = false;   //表示しない
                    workScreenData.IsVisbleInactiveNextOrDecisionButton = true; //NonActive表示
                }

                // The entry is matched on block number and seat letter. If none matches, selected
                // is unchanged, but the seat is still marked unselected.
                SelectedSeats selSeat = this.selected.Where(seat =>
                {
                    return (seat.nBlock == Functions.ToInt(seki.iBlockNo)) && (seat.strSeki == strSeki);
                }).FirstOrDefault();
                if (selSeat != null)
                {
                    this.selected.Remove(selSeat);
                }
                seki.IsSelected = false;
            }
            else
            {
                //席割操作された場合
                if (Zanken == 0)
                {
                    //座席の未選択かつ座席数が0の場合
                    return;
                }
                else if (Zanken == 1)
                {
                    //要指定を表示した状態で指定状態を変更すると要指定がなくなるので、チェックをはずす
                    if (workScreenData.IsVisbleAutoSelect && workScreenData.IsCheckedAutoSelect)
                    {
                        //「おまかせ」得にチェックがある場合
                        workScreenData.IsCheckedAutoSelect = false;
                    }
                    else if (workScreenData.IsVisbleUnchangeSeat && workScreenData.IsCheckedUnchangeSeat)
                    {
                        //「変更しない」にチェックがある場合
                        workScreenData.IsCheckedUnchangeSeat = false;
                    }
                    // With exactly one seat needed, this pick completes the selection, so the
                    // count label is hidden and the active button shown. When Zanken is 0, the tap
                    // has already been ignored above without any change.
                    workScreenData.IsVisbleNeedAssignSeatCount = false;         //表示しない
                    workScreenData.IsVisbleActiveNextOrDecisionButton = true;   //表示
                    workScreenData.IsVisbleInactiveNextOrDecisionButton = false;//NonActive表示しない
                }
                else if (Zanken >= 2)
                {
                    //要指定を表示した状態で指定状態を変更すると要指定がなくなるので、チェックをはずす
                    if (workScreenData.IsVisbleAutoSelect && workScreenData.IsCheckedAutoSelect)
                    {
                        //「おまかせ」得にチェックがある場合
                        workScreenData.IsCheckedAutoSelect = false;
                    }
                    else if (workScreenData.IsVisbleUnchangeSeat && workScreenData.IsCheckedUnchangeSeat)
                    {
                        //「変更しない」にチェックがある場合
                        workScreenData.IsCheckedUnchangeSeat = false;
                    }
                    // With two or more seats needed, at least one still remains after this pick;
                    // for example, 3 passengers with 1 selected leave 1 after adding, so the count
                    // label and inactive button stay.
                    workScreenData.IsVisbleNeedAssignSeatCount = true;          //表示
                    workScreenData.IsVisbleActiveNextOrDecisionButton = false;   //表示しない
                    workScreenData.IsVisbleInactiveNextOrDecisionButton = true; //NonActive表示
                }
                // The new entry records block and letter so that a later tap on the same seat can
                // find and remove it.
                var item = new SelectedSeats()
                {
                    nBlock = Functions.ToInt(seki.iBlockNo),
                    strSeki = strSeki,
                    bCheckStatus = true
                };
                this.selected.Add(item);
                seki.IsSelected = true;
            }
            // The count is recomputed after the change, so strSeatCount agrees with selected even
            // while the label is hidden.
            workScreenData.strSeatCount = (this.GetPassengersNum() - this.selected.Count).ToString();

            this.EntScreenData = workScreenData;
        }

        /// <summary>
        /// Handles the next/decide button. It stops while a ticked checkbox conflicts with manual
        /// picks, writes route or seat data for the current mode, verifies the chosen seats, and
        /// then transitions.
        /// </summary>
        public async System.Threading.Tasks.Task NextOrDecide()
        {
            DtaNadtil dtaNADtilData = localDataStore.GetDataStore<DtaNadtil>();
            DtaScrStt dtaScrsttData = this.localDataStore.GetDataStore<DtaScrStt>();
            List<RPRuteSection> lstRuteSection = new List<RPRuteSection>();
            String commentNo = null;
            String opCode = null;
            // Without a stored DtaNadtil, opCode stays null and every "6701" branch below is
            // skipped.
            if (dtaNADtilData != null)
            {
                opCode = dtaNADtilData.OpCode;
            }
            // A selection combined with a visible, ticked auto-select or unchange-seat box is
            // treated as contradictory. The matching comment text is shown, and nothing is stored
            // and no move happens.
            if (selected.Count >= 1)
            {
                if (this.EntScreenData.IsVisbleAutoSelect && this.EntScreenData.IsCheckedAutoSelect)
                {
                    commentNo = "018014";
                }
                else if (this.EntScreenData.IsVisbleUnchangeSeat && this.EntScreenData.IsCheckedUnchangeSeat)
                {
                    commentNo = "018015";
                }
            }

            if (!String.IsNullOrEmpty(commentNo))
            {
                String comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentNo);
                await ShowDisplayAlert(comment, null);
                return;
            }

            //遷移
            if (this.IsEarlyReservationChange())
            {
                // The early path skips the data writing and the CheckAllSelectedSeat test below
                // and goes straight to MoveTo112.
                this.SetEarlyReservationApplicationInfo();
                this.SetDtcIfdata(OPE_LOG_BUTTON_DECIDE, false);
                this.SetScrSttBeforeTransitionTo112(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);
                this.MoveTo112();
                return;
            }


            //決定ボタンで呼ばれるロジック ここから
            if ((dtaScrsttData.OperationMode != OPERATINO_MODE_RIDE_CHANGE) && (dtaScrsttData.OperationMode != OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
                && (dtaScrsttData.SeetChangeKbn == SEAT_CHANGED))
            {
                //変更経路指定なしの場合
                if (opCode == "6701")
                {
                    // For opCode "6701", the choice is written as route data built from the
                    // current train list and a single section from SetRPRuteSection(null), instead
                    // of RC seat data.
                    lstRuteSection.Add(this.SetRPRuteSection(null));
                    SetRPRute(this.GetDtaTRList(), lstRuteSection);
                }
                else
                {
                    SetDtaRCSeat();
                }
            }
            else if (this.IsChangeSeat())
            {
                //変更経路指定ありの場合
                if (opCode == "6701")
                {
                    lstRuteSection.Add(this.SetRPRuteSection(null));
                    SetRPRute(this.GetDtaTRList(), lstRuteSection);
                }
                else
                {
                    SetDtaRCSeat();
                }
            }
            else
            {
                //経路変更ありの場合
                bool ticketTypeIsQR = this.localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET;
                // Any case that is neither a non-ride-change seat change nor an IsChangeSeat case
                // writes route data via UpdateDtaRSRute.
                UpdateDtaRSRute(ticketTypeIsQR);
            }

            // When the screen was entered from DSAJS112 or DSAJS172, the non-ride-change
            // seat-change case also calls SetDtaRcSeat after the writes above, unless opCode is
            // "6701".
            if ((dtaScrsttData.TransitionParent == "DSAJS112") || (dtaScrsttData.TransitionParent == "DSAJS172"))
            {
                if (dtaScrsttData.OperationMode != OPERATINO_MODE_RIDE_CHANGE && dtaScrsttData.OperationMode != OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY
                    && (dtaScrsttData.SeetChangeKbn == SEAT_CHANGED))
                {
                    if (opCode != "6701")
                    {
                        SetDtaRcSeat();
                    }
                }
            }

            // When CheckAllSelectedSeat fails, ErrCodeRenban "8023" is stored in DtaScrStt before
            // the alert. Data written above stays in the store.
            if (!this.CheckAllSelectedSeat(opCode))
            {
                //エラー発生時の戻る遷移先を109画面とする
                dtaScrsttData.ErrCodeRenban = "8023";
                this.localDataStore.SetDataStore(dtaScrsttData);

                //選択できない座席が入っていれば
                String comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018063");
                await ShowDisplayAlert(comment, null);
                return;
            }
            //決定ボタンで呼ばれるロジック ここまで

            //遷移
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());
            // 操作履歴ログ設定
            SetDtcIfdata(OPE_LOG_BUTTON_DECIDE, false);
            // Only after every check passes is DtcIfdata reset, the decide log set and the
            // transition made.
            this.TransitoinForNextDecideButton();
        }
        #endregion

        #region Eventからの呼出処理メソッド
        /// <summary>
        /// Each callback below only raises a self event through the base class with its own
        /// parameter, so the follow-up work runs in event handling rather than inside the
        /// communication callback.
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            // 処理実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION);
        }
        /// <summary>
        /// 座席図情報戻り処理（DSAJS107用）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoForDSAJS107()
        {
            // 座席図情報戻り処理（DSAJS107用）実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS107);
        }
        /// <summary>
        /// 座席図情報戻り処理（DSAJS109用）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoForDSAJS109()
        {
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS109);
        }
        /// <summary>
        /// 座席図情報戻り処理（DSAJS112用）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoForDSAJS112()
        {
            // 座席図情報戻り処理（DSAJS112用）実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS112);
        }
        /// <summary>
        /// 座席図情報戻り処理（DSAJS203用）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoForDSAJS203()
        {
            // 座席図情報戻り処理（DSAJS203用）実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS203);
        }
        /// <summary>
        /// 座席図情報戻り処理（【更新】ボタン用）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoForBtnUPdate()
        {
            // 座席図情報戻り処理（【更新】ボタン用）実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_BTNUPDATE);
        }
        /// <summary>
        /// 座席図情報戻り処理（早特用【更新】ボタン用）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoForEarlyUpdateBtn()
        {
            // 座席図情報戻り処理（早特用【更新】ボタン用）実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_EARLYUPDATE_BTN);
        }
        /// <summary>
        /// 座席図情報戻り処理（DSAJS264用）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoForDSAJS264()
        {
            // 座席図情報戻り処理（DSAJS264用）実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_DSAJS264);
        }

        /// <summary>
        /// 座席図情報戻り処理（早特為の、決定ボタン押下時処理）
        /// コールバックメソッド
        /// </summary>
        private void CallBackSeatmapInfoEarlyDisplay()
        {
            // 座席図情報戻り処理（早特用）実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_SEATMAPINFO_FOR_EARLYDISPLAY);
        }
        #endregion

        #region Selfからの呼出処理メソッド
        /// <summary>
        /// 座席図料金適用処理戻り処理
        /// コールバックメソッド
        /// </summary>
        private void SelfCallBackZasekiKeishikiProcessing()
        {
            // 座席図料金適用処理戻り処理実行メソッド
            base.ViewModelSelfEvent(EVENT_PARAM_CALL_BACK_SEAT_FORMAT);
        }
        #endregion

        #region Event処理メソッド
        /// <summary>
        /// 座席図情報戻り処理（DSAJS107用）
        /// 「## Event:API-Event名_(処理名).CALLBACK」
        /// </summary>
        private async System.Threading.Tasks.Task CallGetSeatmapInfoFor107()
        {
            // 【処理 8】Set 「x_1_1.座席図情報 < x_21.電文データ」
            SeatMapPageEntity EntNewContents = SetPageFor107();

            // 【処理 6】呼出 「x_2.座数設定値取得 - (前提) x_2_1.業務部品無し時の初期化処理」
            if (ModelInstance.CheckDtaScrsttConsistency() == false)
            {
                //「x_3_5−3 列車毎の座席を表示 -（6）表示情報の加工」
                DisplayPageFor107(EntNewContents);
            }
            // The page is displayed only when CheckDtaScrsttConsistency returns false;
            // SetPageFor107 has run in either case. The one-millisecond delay gives this async
            // method an await, and the same pattern ends the handlers below.
            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// 座席図料金適用処理戻り処理
        /// </summary>
        private async System.Threading.Tasks.Task CallBackZasekiKeishikiProcessing()
        {
            // When IsDecisionEarlySeatMapGettingApi holds, an empty DtaSTMap replaces the stored
            // one before a new seat map request whose response goes to
            // CallBackSeatmapInfoEarlyDisplay. The availability test in
            // ControlEarlyOmakaseZasekiShiteiDisplay then finds no seat maps if it runs before a
            // result is stored. Otherwise the early view is updated and shown at once.
            if (this.IsDecisionEarlySeatMapGettingApi())
            {
                //早特取得API共だしFLGが立っている場合は、準ずる処理(内部コールを行うメソッドを定義)座席図要求API
                localDataStore.SetDataStore(new DtaSTMap());
                ModelInstance.SeatmapInfoProcessing(this.CallBackSeatmapInfoEarlyDisplay);
            } else {
                //031765 UpdateControlEarlyView 早特指定席画面ビュー更新
                UpdateAndControlEarlyView();
                //030600 ScreenEarlyDisplayLearly 早特指定席画面表示
                this.ScreenEarlyDisplayarly();
            }

            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// 準ずる処理　実利用での内部コールを想定する、move109でおこなっている現化後処理以降を共通化して実行するメソッドを定義
        /// </summary>
        private async System.Threading.Tasks.Task CallBackSeatMapInfoProcessing()
        {
            //031765 UpdateControlEarlyView 早特指定席画面ビュー更新
            UpdateAndControlEarlyView();
            //030600 ScreenEarlyDisplayLearly 早特指定席画面表示
            this.ScreenEarlyDisplayarly();
            // Runs the same two early-view steps as the else branch of
            // CallBackZasekiKeishikiProcessing.
            await System.Threading.Tasks.Task.Delay(1);
            return;
        }

        /// <summary>
        /// 座席図情報戻り処理（DSAJS109用）
        /// 「## Event:API-Event名_(処理名).CALLBACK」
        /// </summary>
        private async System.Threading.Tasks.Task CallGetSeatmapInfoFor109()
        {
            //「x_4.席割画面遷移（戻る）」実施
            this.TransitonFrom109();
            // Only performs the return transition; no page entity is rebuilt here.
            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// 座席図情報戻り処理（DSAJS112用）
        /// 「## Event:API-Event名_(処理名).CALLBACK」
        /// </summary>
        private async System.Threading.Tasks.Task CallGetSeatmapInfoFor112()
        {
            // 【処理 11】Set 「x_1_1.座席図情報 < x_21.電文データ」
            SeatMapPageEntity EntNewContents = SetPageFor112();

            //「x_3_5−3  表示」実施 DSAJS112
            DisplayPageFor112(EntNewContents);
            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// 座席図情報戻り処理（DSAJS203用）
        /// 「## Event:API-Event名_(処理名).CALLBACK」
        /// </summary>
        private async System.Threading.Tasks.Task CallGetSeatmapInfoFor203()
        {
            // 【処理 13】Set 「x_1_1.座席図情報 < x_21.電文データ」
            SeatMapPageEntity EntNewContents = SetPageFor203();

            // DSAJS203 and DSAJS264 responses share this display method and differ only in how the
            // page entity is built.
            DisplayPageFor203And264(EntNewContents);
            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// 座席図情報戻り処理（【更新】ボタン用）
        /// 「## Event:API-Event名_(処理名).CALLBACK」
        /// </summary>
        private async System.Threading.Tasks.Task CallGetSeatmapInfoForBtnUpdate()
        {
            //操作中表示を消す
            ModelInstance.ClosePopUpActivityIndicator();

            //Set 「x_1_1.座席図情報 < x_21.電文データ」
            SeatMapPageEntity workScreenData = SetPageItem(this.EntScreenData);

            // The communication is marked finished and _pushUpdataButtonFlg is cleared before the
            // button rules are reapplied to the rebuilt entity.
            base.ScreenUpDateCommunicationCompleted();
            this._pushUpdataButtonFlg = false;
            // ControlButtonDisplay mutates workScreenData in place, so its return value is not
            // needed before EntScreenData is assigned.
            ControlButtonDisplay(workScreenData);
            this.EntScreenData = workScreenData;
            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// 座席図情報戻り処理（早特用【更新】ボタン用）
        /// 「## Event:API-Event名_(処理名).CALLBACK」
        /// </summary>
        private async System.Threading.Tasks.Task CallGetSeatmapInfoForEarlyUpdateBtn()
        {
            //操作中表示を消す
            ModelInstance.ClosePopUpActivityIndicator();

            //Set 「x_1_1.座席図情報 < x_21.電文データ」
            SeatMapPageEntity workScreenData = SetScreenItem(this.EntScreenData);

            // Same sequence as the regular update callback, but the entity is rebuilt by
            // SetScreenItem and the early-reservation button rules are applied.
            base.ScreenUpDateCommunicationCompleted();
            this._pushUpdataButtonFlg = false;
            ControlEarlyOmakaseZasekiShiteiDisplay(workScreenData);
            this.EntScreenData = workScreenData;
            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// 座席図情報戻り処理（DSAJS264用）
        /// 「## Event:API-Event名_(処理名).CALLBACK」
        /// </summary>
        private async System.Threading.Tasks.Task CallGetSeatmapInfoFor264()
        {
            // 【処理 18】Set 「x_1_1.座席図情報 < x_21.電文データ」
            SeatMapPageEntity EntNewContents = SetPageFor264();
            //「x_3_5−3 列車毎の座席を表示 -（5）表示座席項目の設定」
            DisplayPageFor203And264(EntNewContents);
            await System.Threading.Tasks.Task.Delay(1);
        }
        #endregion

        #region 仮想コードメソッド
        /// <summary>
        /// Returns a DeepCopy of the outbound item data for ONE_WAY or ROUND_TRIP_OUT_BOUND, or of
        /// the return item data for ROUND_TRIP_RETURN. It returns null when that source is null or
        /// RoundTripKbn matches none of these.
        /// </summary>
        private ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems GetDtaItems()
        {
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems dtaItem = null;
            if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY ||
                this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND)
            {
                if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFOBItm>().Fobitm != null)
                {
                    dtaItem = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFOBItm>().Fobitm.DeepCopy<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems>();
                }
            }
            else if (localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)
            {
                if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFRTItm>().Frtitm != null)
                {
                    dtaItem = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFRTItm>().Frtitm.DeepCopy<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems>();
                }
            }

            return dtaItem;
        }

        /// <summary>
        /// Unlike GetDtaItems, this returns the item object obtained from the store after setting
        /// its Sections to the Sections of GetDtaItems for the same direction. An unmatched
        /// RoundTripKbn returns a new, empty DtaItems.
        /// </summary>
        public ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems GetItem()
        {
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrSTData = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>();
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems dtaItem = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaItems();
            List<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsSection> ItemsSections = new List<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsSection>();
            if (dtaScrSTData.RoundTripKbn == ONE_WAY || dtaScrSTData.RoundTripKbn == ROUND_TRIP_OUT_BOUND)
            {
                dtaItem = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFOBItm>().Fobitm;
                if (dtaItem != null)
                {
                    ItemsSections.AddRange(GetDtaItems().Sections);
                    dtaItem.Sections = ItemsSections.ToArray();
                }
            }
            else if (dtaScrSTData.RoundTripKbn == ROUND_TRIP_RETURN)
            {
                dtaItem = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFRTItm>().Frtitm;
                if (dtaItem != null)
                {
                    ItemsSections.AddRange(GetDtaItems().Sections);
                    dtaItem.Sections = ItemsSections.ToArray();
                }
            }

            return dtaItem;
        }

        public ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaTRList GetDtaTRList()
        {
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaTRList dtaTrList = null;

            if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ONE_WAY ||
                this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_OUT_BOUND)
            {
                if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFOBTlt>().Fobtlt != null)
                {
                    dtaTrList = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFOBTlt>().Fobtlt.DeepCopy<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaTRList>();
                }
            }
            else if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == ROUND_TRIP_RETURN)
            {
                if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFRTTlt>().Frttlt != null)
                {
                    dtaTrList = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaFRTTlt>().Frttlt.DeepCopy<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaTRList>();
                }
            }
            // A missing train list and an unmatched RoundTripKbn both leave dtaTrList null and end
            // in this exception, so callers never receive null.
            if (dtaTrList == null)
            {
                throw new Exception("Impossible by design");
            }

            return dtaTrList;
        }

        /// <summary>
        /// Falls back to a new, empty section only when Sections is null. When Sections exists but
        /// no entry has the current RosenNo, FirstOrDefault returns null.
        /// </summary>
        private ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.TRListSection GetTRListSection()
        {
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.TRListSection TRListSection = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.TRListSection();
            if (this.GetDtaTRList().Sections != null)
            {
                TRListSection = this.GetDtaTRList().Sections.Where(sec => sec.RosenNo == localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().RosenNo).FirstOrDefault();
            }

            return TRListSection;
        }

        /// <summary>
        /// Picks the first section for the current RosenNo whose first facility's SeShubetu differs
        /// from ITEMS_SESHUBETU_FREE. Sections without facilities are skipped, and a new, empty
        /// section is returned when none qualifies.
        /// </summary>
        private ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsSection GetDtaItemsSection()
        {
            ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsSection ItemsSection = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ItemsSection();
            if (this.GetDtaItems().Sections != null)
            {
                foreach (ONPRE.Common.API.Model.DTA.ItemsSection sec in this.GetDtaItems().Sections.ToList())
                {
                    if (sec.RosenNo == localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().RosenNo &&
                        sec.Facilities != null && sec.Facilities.Length > 0 && sec.Facilities[0].SeShubetu != ITEMS_SESHUBETU_FREE)
                    {
                        ItemsSection = sec;
                        break;
                    }
                }
            }

            return ItemsSection;
        }
        #endregion
    }
}
