/*
 * Holds the seat-map screen's decision logic and the drawing of the special four-seat block
 * layout. CheckAllSelectedSeat and JudgeTransitionConfirmationDisp read the screen-state, route
 * and ticket stores in localDataStore to decide whether the user may go on and whether a
 * confirmation screen is needed. TransitoinForNextDecideButton uses the same DtaScrStt fields plus
 * JudgeSectionInfoPosition to choose between two outcomes: refresh the screen for the next train,
 * or write the seat data and move to screen 112 or 172. GetTrainFacilitiesSituation condenses the
 * FOB and FRT item sections into the code "0", "1" or "2", which the confirmation check reads
 * first. On the drawing side, MakeSeatMap4Special asks GetTypeView for a layout number, sorts the
 * blocks, pads them to an even count with AddEmptyItem, and emits one eight-seat row per block
 * pair between two title rows.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Services;
using SkiaSharp;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    /// <summary>
    /// 座席指定画面:ViewModel
    /// </summary>
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region セクション(列車)情報地点判定
        /// <summary>
        /// 割当列車全てで座席が選択済か判定する
        /// </summary>
        public bool CheckAllSelectedSeat(string strOpCode)
        {
            // Starts as true, so every path that does not reach the unchanged-seat case below
            // passes. Only that case resets it to false and then searches for a reason to set it
            // back.
            bool bRet = true;
            string sectionInfoPosition = JudgeSectionInfoPosition();
            // The check applies only when the current train is the last or the only one in the
            // assignment. For an earlier train the method returns true straight away.
            if (sectionInfoPosition == TRAIN_LAST || sectionInfoPosition == TRAIN_ONLY_ONE)
            {
                // All three must hold: IsChangeSeat() is true, ChangeAfterStartUseFlg is null (an
                // empty string is not null here), and the screen entity has the unchanged-seat
                // option checked.
                if (this.IsChangeSeat() && this.localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == null && EntScreenData.IsCheckedUnchangeSeat)
                {
                    // From here the result is false unless at least one seat flag A to F is true
                    // somewhere in the route data. One true flag in any section is enough.
                    bRet = false;

                    // Operation code "6701" reads the seat selections from the DtaRPRute store.
                    // Any other code reads them from DtaRCSeat, whose sections sit one level
                    // deeper under RouteInfos.
                    if (strOpCode == "6701")
                    {
                        var rpRuteData = this.localDataStore.GetDataStore<DtaRPRute>();
                        // A null Sections list leaves the result false.
                        if (rpRuteData.Sections != null)
                        {
                            foreach (var section in rpRuteData.Sections)
                            {
                                // Sections without a train or without seat selections are skipped
                                // and contribute nothing.
                                if (section.HcTrain != null && section.HcTrain.SeatSelection != null)
                                {
                                    foreach (var seatSelection in section.HcTrain.SeatSelection)
                                    {
                                        // Each slot is a nullable flag. Null counts the same as
                                        // false, so only an explicit true marks a selection.
                                        if (seatSelection.ASeki != null)
                                        {
                                            if ((bool)seatSelection.ASeki!)
                                            {
                                                bRet = true;
                                                // The break leaves only the loop over this section's
                                                // seat selections, and later sections are still
                                                // visited. Nothing sets the result back to false, so
                                                // it stays true.
                                                break;
                                            }
                                        }
                                        if (seatSelection.BSeki != null)
                                        {
                                            if ((bool)seatSelection.BSeki!)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                        if (seatSelection.CSeki != null)
                                        {
                                            if ((bool)seatSelection.CSeki!)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                        if (seatSelection.DSeki != null)
                                        {
                                            if ((bool)seatSelection.DSeki!)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                        if (seatSelection.ESeki != null)
                                        {
                                            if ((bool)seatSelection.ESeki!)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                        if (seatSelection.FSeki != null)
                                        {
                                            if ((bool)seatSelection.FSeki!)
                                            {
                                                bRet = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same search as the 6701 branch, but it runs over every route's sections
                        // and goes through the SeatSelections property.
                        var rcSeatData = this.localDataStore.GetDataStore<DtaRCSeat>();
                        if (rcSeatData.RouteInfos != null)
                        {
                            // A null RouteInfos, or a route with null Sections, adds no selections
                            // and keeps the result false.
                            foreach (var routeInfo in rcSeatData.RouteInfos)
                            {
                                if (routeInfo.Sections != null)
                                {
                                    foreach (var section in routeInfo.Sections)
                                    {
                                        if (section.HcTrain != null && section.HcTrain.SeatSelections != null)
                                        {
                                            foreach (var seatSelection in section.HcTrain.SeatSelections)
                                            {
                                                // Same null-means-unselected rule as above for slots
                                                // A to F.
                                                if (seatSelection.ASeki != null)
                                                {
                                                    if ((bool)seatSelection.ASeki!)
                                                    {
                                                        bRet = true;
                                                        // As above, this break exits just the innermost
                                                        // loop. The true result is kept through the
                                                        // remaining routes and sections.
                                                        break;
                                                    }
                                                }
                                                if (seatSelection.BSeki != null)
                                                {
                                                    if ((bool)seatSelection.BSeki!)
                                                    {
                                                        bRet = true;
                                                        break;
                                                    }
                                                }
                                                if (seatSelection.CSeki != null)
                                                {
                                                    if ((bool)seatSelection.CSeki!)
                                                    {
                                                        bRet = true;
                                                        break;
                                                    }
                                                }
                                                if (seatSelection.DSeki != null)
                                                {
                                                    if ((bool)seatSelection.DSeki!)
                                                    {
                                                        bRet = true;
                                                        break;
                                                    }
                                                }
                                                if (seatSelection.ESeki != null)
                                                {
                                                    if ((bool)seatSelection.ESeki!)
                                                    {
                                                        bRet = true;
                                                        break;
                                                    }
                                                }
                                                if (seatSelection.FSeki != null)
                                                {
                                                    if ((bool)seatSelection.FSeki!)
                                                    {
                                                        bRet = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// [次の列車の座席指定へ／決定]ボタン押下後の遷移処理
        /// </summary>
        public void TransitoinForNextDecideButton()
        {
            // Position of the current train within the assignment, computed once and shared by
            // both operation-mode branches below.
            string sectionInfoPosition = JudgeSectionInfoPosition();

            // Both ride-change mode constants take this branch. Every other operation mode is
            // routed by the seat-change kind in the else branch, which also ignores the
            // change-after-start flag.
            if (this.localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE
                    || this.localDataStore.GetDataStore<DtaScrStt>().OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY)
            {
                // 乗車変更・再指定対象：〈操作モード＝「5：乗車変更」または「8：指定席変更（変更前経路）」かつ上下区分＝「2：下り」かつ乗車変更開始利用フラグ項目=1〉
                if (this.localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2
                    && this.localDataStore.GetDataStore<DtaScrStt>().ChangeAfterStartUseFlg == "1")
                {
                    // 復路情報待機を通らずに遷移するよう上下区分を変更し、
                    SetTransionParent();
                    // 座席指定指定在席状況照会(DSAJS264)に遷移する。
                    MoveTo264();
                }
                // 最終列車・唯一の列車からのタップかどうか
                else if (sectionInfoPosition == TRAIN_LAST || sectionInfoPosition == TRAIN_ONLY_ONE)
                {
                    //  座席情報更新
                    SetScrSttBeforeTransitionTo112(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);
                    // When the direction kind is 2, the QR entry-ticket check on the DtaNadtil
                    // reservations picks the screen. Otherwise the ticket type on the screen state
                    // decides, so the two sub-branches can choose differently for the same
                    // booking.
                    if (this.localDataStore.GetDataStore<DtaScrStt>().JoshahenkoKbn == JOSHA_HENKO_KBN_2)
                    {
                        // QR⼊場券があるか
                        if (SubFunction.IsExistQRTicket(this.localDataStore.GetDataStore<DtaNadtil>().Reservations))
                        {
                            // 購入内容確認(DSAJS172)へ遷移する。
                            this.MoveTo172();// 確認画面に遷移する
                        }
                        // QR⼊場券がなし
                        else
                        {
                            // 予約内容確認(DSAJS112)へ遷移する。
                            this.MoveTo112();// 予約変更・取消の確認画面に遷移する。
                        }
                    }
                    else
                    {
                        // 券売機タイプ
                        if (this.localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                        {
                            // A QR ticket type goes to purchase confirmation (172) after the seat
                            // data has already been written by SetScrSttBeforeTransitionTo112.
                            this.MoveTo172();
                        }
                        //SAPS_ｽｯﾄﾊﾟｽ以外
                        else
                        {
                            // Reached for every ticket type other than the QR type, including a
                            // null or unrecognised TicketType.
                            this.MoveTo112();
                        }
                    }
                }
                else
                {
                    // 割当列車情報更新
                    SetScrSttBeforeTransitionTo108(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);

                    // 座席指定画面再初期化
                    this.SeatMapReInitialization();
                }
            }
            else
            {
                // 座席変更区分＝「1：変更する」の場合
                if (this.localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == SEAT_CHANGED)
                {
                    // 座席情報更新
                    SetScrSttBeforeTransitionTo112(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);

                    // 券売機タイプ
                    if (this.localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                    {
                        // 購入内容確認(DSAJS172)へ遷移する。
                        this.MoveTo172();
                    }
                    //SAPS_ｽｯﾄﾊﾟｽ以外
                    else
                    {
                        // 予約内容確認(DSAJS112)へ遷移する。
                        this.MoveTo112();
                    }
                }
                // 座席変更区分＝「2：変更しない」の場合
                else if (this.localDataStore.GetDataStore<DtaScrStt>().SeetChangeKbn == NO_SEAT_CHANGED)
                {
                    // 最終列車・唯一の列車からのタップかどうか
                    if (sectionInfoPosition == TRAIN_LAST || sectionInfoPosition == TRAIN_ONLY_ONE)
                    {
                        //  座席情報更新
                        SetScrSttBeforeTransitionTo112(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);
                        // 券売機タイプ
                        if (this.localDataStore.GetDataStore<DtaScrStt>().TicketType == RSRUTE_QR_TICKET)
                        {
                            // 購入内容確認(DSAJS172)へ遷移する。
                            this.MoveTo172();
                        }
                        //SAPS_ｽｯﾄﾊﾟｽ以外
                        else
                        {
                            // 予約内容確認(DSAJS112)へ遷移する。
                            this.MoveTo112();
                        }
                    }
                    else
                    {
                        // 割当列車情報更新
                        SetScrSttBeforeTransitionTo108(CLICKED_BUTTON_NEXT_TRAIN_OR_DECIDE);

                        // 座席指定画面再初期化
                        this.SeatMapReInitialization();
                    }
                }
            }
        }

        /// <summary>
        /// 画面上で使用している列車の設備状況を返却
        /// 0:全列車有、1:有無混在、2:全列車無
        /// </summary>
        public string GetTrainFacilitiesSituation()
        {
            // The FOB and FRT item stores are each optional. A null container or null Sections
            // list simply contributes no trains to either count.
            DtaItems fobItm = this.localDataStore.GetDataStore<DtaFOBItm>().Fobitm;
            DtaItems frtItm = this.localDataStore.GetDataStore<DtaFRTItm>().Frtitm;
            int withQRTicketCnt = 0;
            int totalTrainCnt = 0;
            // Defaults to "2" (no train equipped). This is also the result when there are no
            // sections at all, since the count then stays 0.
            string trainFacilitiesSituation = "2";

            // Total is the FOB section count plus the FRT section count. For example, 3 FOB
            // sections and 2 FRT sections give 5.
            totalTrainCnt = (fobItm != null && fobItm.Sections != null) ? fobItm.Sections.Count() : 0;
            totalTrainCnt = (frtItm != null && frtItm.Sections != null) ? totalTrainCnt + frtItm.Sections.Count() : totalTrainCnt;

            if (fobItm != null && fobItm.Sections != null)
            {
                // Sections with null Facilities still count toward the total but never match, so
                // they push the result toward "1" or "2".
                foreach (ItemsSection itemsSection in fobItm.Sections.ToList())
                {
                    // Only the first facility entry of each section is compared with
                    // ITEMS_SESHUBETU_FREE.
                    if (itemsSection.Facilities != null && itemsSection.Facilities[0].SeShubetu == ITEMS_SESHUBETU_FREE)
                    {
                        withQRTicketCnt++;
                    }
                }
            }

            if (frtItm != null && frtItm.Sections != null)
            {
                foreach (ItemsSection itemsSection in frtItm.Sections.ToList())
                {
                    if (itemsSection.Facilities != null && itemsSection.Facilities[0].SeShubetu == ITEMS_SESHUBETU_FREE)
                    {
                        withQRTicketCnt++;
                    }
                }
            }
            // Every matched section was also counted in the total, so the count runs from 0 to the
            // total. Equal gives "0", fewer gives "1", and 0 keeps "2". With 5 sections and 2
            // matches the result is "1".
            if (withQRTicketCnt != 0)
            {
                if (withQRTicketCnt == totalTrainCnt)
                {
                    trainFacilitiesSituation = "0";
                }
                else if (withQRTicketCnt < totalTrainCnt)
                {
                    trainFacilitiesSituation = "1";
                }
            }

            return trainFacilitiesSituation;
        }

        /// <summary>
        /// QRの要否と予約内容確認の要否チェックを行う
        /// </summary>
        /// <param name="qRTicketExists">QR入場券確認結果</param>
        private void TransitionConfirmationDisp(Boolean qRTicketExists)
        {
            // QR⼊場券がある
            if (qRTicketExists)
            {
                // 購入内容確認(DSAJS172)へ遷移する。
                this.MoveTo172();
            }
            // QR⼊場券がなし
            else
            {
                // 予約内容確認(DSAJS112)へ遷移する。
                this.MoveTo112();
            }
        }

        /// <summary>
        /// QRの要否と予約内容確認の要否チェックを行う
        /// </summary>
        /// <returns>決定した場合はtrue、決定しない場合はfalse</returns>
        private bool JudgeTransitionConfirmationDisp()
        {
            // The screen state is read once and reused by every check below. The checks return
            // true at the first match, in the order written.
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();

            // 全列車設備有
            if (this.GetTrainFacilitiesSituation() == "0")
            {
                // If every train section is equipped, the method decides at once without looking
                // at any ticket-only flag.
                return true;
            }

            // 往復区分＝1で往路が乗車券のみ
            if (dtaScrStt.RoundTripKbn == ONE_WAY)
            {
                // The null-conditional plus ?? false means a missing FOB ticket record counts as
                // not ticket-only, so it never yields true.
                if (this.localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt?.TicketOnlyFlg ?? false)
                {
                    return true;
                }
            }

            // 往復区分＝2または3、操作モード＝1で往路・復路とも乗車券のみ
            if (dtaScrStt.RoundTripKbn == ROUND_TRIP_OUT_BOUND || dtaScrStt.RoundTripKbn == ROUND_TRIP_RETURN)
            {
                // For the two round-trip kinds this rule applies only in normal application mode.
                // Both the FOB and FRT records must be ticket-only.
                if (dtaScrStt.OperationMode == OPERATION_MODE_NOMAL_APPLICATION)
                {
                    if (localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt?.TicketOnlyFlg ?? false)
                    {
                        if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.TicketOnlyFlg ?? false)
                        {
                            return true;
                        }
                    }
                }
            }

            /* 乗変決定時 */
            if (dtaScrStt.OperationMode == OPERATINO_MODE_RIDE_CHANGE && dtaScrStt.ChangeAfterStartUseFlg != "1")
            {
                // 往路、復路とも乗車券のみ
                if (localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt?.TicketOnlyFlg ?? false)
                {
                    // Both flags must be true. For example, FOB ticket-only with FRT not
                    // ticket-only falls through to the later checks.
                    if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.TicketOnlyFlg ?? false)
                    {
                        return true;
                    }
                }
            }

            // 往復区分＝2、乗車変更開始利用フラグ＝1で往路が乗車券のみ
            if (dtaScrStt.RoundTripKbn == ROUND_TRIP_OUT_BOUND && dtaScrStt.ChangeAfterStartUseFlg == "1")
            {
                // This check and the next apply only when ChangeAfterStartUseFlg is exactly "1".
                // Each looks at one direction, chosen by the round-trip kind.
                if (localDataStore.GetDataStore<DtaFOBTlt>().Fobtlt?.TicketOnlyFlg ?? false)
                {
                    return true;
                }
            }

            // 往復区分＝3、乗車変更開始利用フラグ＝1で復路が乗車券のみ
            if (dtaScrStt.RoundTripKbn == ROUND_TRIP_RETURN && dtaScrStt.ChangeAfterStartUseFlg == "1")
            {
                // With the return kind and the flag "1", only the FRT record matters; the FOB flag
                // is not consulted.
                if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.TicketOnlyFlg ?? false)
                {
                    return true;
                }
            }

            /* 指定席変更決定時 */
            if (dtaScrStt.OperationMode == OPERATINO_MODE_RIDE_CHANGE_RETURN_TRIP_ONLY && dtaScrStt.ChangeAfterStartUseFlg != "1")
            {
                // 復路が乗車券のみ
                if (localDataStore.GetDataStore<DtaFRTTlt>().Frttlt?.TicketOnlyFlg ?? false)
                {
                    return true;
                }
            }

            // Reached when no rule matched, for example a facilities code of "1" or "2" and no
            // ticket-only rule fitting the current mode and kinds.
            return false;
        }

        /// <summary>
        /// 座席の描画対象を特定、数値指定
        /// </summary>
        private int GetTypeView(bool isSpecial4Seats, SeatMapEntity seatMap)
        {
            // Special four-seat layouts map to 5–12, with the box kind as a fourth key. Ordinary
            // layouts map to 1–4 from direction, row reversal and block reversal only.
            if (isSpecial4Seats)
            {
                // A right-hand direction mirrors the left case: each combination returns what the
                // left branch returns with both reversal flags flipped. For example, right with
                // row "0", block 0 and box "0" gives 8, and so does left with row "1", block 1 and
                // box "0".
                if (seatMap.strSinkohoko == JRT_SINKOHOKO_SHINKOHOKORIGHT)
                {

                    if (seatMap.strdanretsuGyaku == "0")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                        {
                            // Box kind "1" always gives 4 more than kind "0" for the same
                            // direction and reversal flags, so 8 becomes 12 here. Any other box
                            // kind falls out of the branch and ends at 0.
                            if (seatMap.strBoxSbt == "0")
                                return 8;
                            else if (seatMap.strBoxSbt == "1")
                                return 12;
                        }
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                        {
                            if (seatMap.strBoxSbt == "0")
                                return 6;
                            else if (seatMap.strBoxSbt == "1")
                                return 10;
                        }
                    }
                    else if (seatMap.strdanretsuGyaku == "1")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                        {
                            if (seatMap.strBoxSbt == "0")
                                return 7;
                            else if (seatMap.strBoxSbt == "1")
                                return 11;
                        }
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                        {
                            if (seatMap.strBoxSbt == "0")
                                return 5;
                            else if (seatMap.strBoxSbt == "1")
                                return 9;
                        }
                    }
                }
                else if (seatMap.strSinkohoko == JRT_SINKOHOKO_SHINKOHOKOLEFT || string.IsNullOrEmpty(seatMap.strSinkohoko))
                {
                    if (seatMap.strdanretsuGyaku == "0")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                        {
                            if (seatMap.strBoxSbt == "0")
                                return 5;
                            else if (seatMap.strBoxSbt == "1")
                                return 9;
                        }
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                        {
                            if (seatMap.strBoxSbt == "0")
                                return 7;
                            else if (seatMap.strBoxSbt == "1")
                                return 11;

                        }
                    }
                    else if (seatMap.strdanretsuGyaku == "1")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                        {
                            if (seatMap.strBoxSbt == "0")
                                return 6;
                            else if (seatMap.strBoxSbt == "1")
                                return 10;
                        }
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                        {
                            if (seatMap.strBoxSbt == "0")
                                return 8;
                            else if (seatMap.strBoxSbt == "1")
                                return 12;
                        }
                    }
                }
            }
            else
            {
                // Ordinary layouts follow the same mirroring. Right direction with row "0" and
                // block 0 returns 4, and so does left direction with row "1" and block 1.
                if (seatMap.strSinkohoko == JRT_SINKOHOKO_SHINKOHOKORIGHT)
                {
                    if (seatMap.strdanretsuGyaku == "0")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                            return 4;
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                            return 2;
                    }
                    else if (seatMap.strdanretsuGyaku == "1")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                            return 3;
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                            return 1;
                    }
                }
                else if (seatMap.strSinkohoko == JRT_SINKOHOKO_SHINKOHOKOLEFT || string.IsNullOrEmpty(seatMap.strSinkohoko))
                {
                    if (seatMap.strdanretsuGyaku == "0")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                            return 1;
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                            return 3;
                    }
                    else if (seatMap.strdanretsuGyaku == "1")
                    {
                        if (seatMap.strblockGyaku == BLOCK_GYAKU_0)
                            return 2;
                        else if (seatMap.strblockGyaku == BLOCK_GYAKU_1)
                            return 4;
                    }
                }
            }
            // 0 means no combination matched, such as a reversal value other than the expected
            // ones. MakeSeatMap4Special has no case for it and draws nothing.
            return 0;
        }

        /// <summary>
        /// ゴロ寝車両表示
        /// </summary>
        public void MakeSeatMap4Special(StackLayout seatBlockView, SeatMapEntity seatMap)
        {
            // Reused across rows: each row assigns a fresh eight-element array that is handed to
            // MakeContentSeatMap4Special.
            SeatMapEntity.cSeats.Seki[] seats = null;
            // Only the values 5 to 12 from GetTypeView have a case. 0, or an ordinary layout
            // number 1–4, leaves seatBlockView unchanged.
            int typeView = this.GetTypeView(true, seatMap);
            switch (typeView)
            {
                case 5:
                    #region
                    // A title row is added before and after the seat rows, with the same eight
                    // labels both times.
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "B", "B", "A", "D", "C", "C", "D" });

                    // Types 5, 6, 9 and 10 sort blocks by ascending iBlockNo. ToList makes a new
                    // list, so the padding below does not change seatMap.cSeatss.
                    List<SeatMapEntity.cSeats> seatDetail5 = seatMap.cSeatss.OrderBy(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail5.Count % 2 == 1)
                    {
                        // An odd count gets an empty block appended at the end so every row has a
                        // pair. For example, blocks 1, 2, 3 become 1, 2, 3, empty and give the
                        // rows (1, 2) and (3, empty).
                        AddEmptyItem(true, seatDetail5);
                    }
                    // Each pass consumes two blocks. The first four positions come from one block
                    // and the last four from its partner, in the slot order listed.
                    for (int i = 0; i < seatDetail5.Count; i += 2)
                    {
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail5[i].aSeki,seatDetail5[i].bSeki,seatDetail5[i].dSeki,seatDetail5[i].cSeki,
                            seatDetail5[i+1].bSeki,seatDetail5[i+1].aSeki,seatDetail5[i+1].cSeki,seatDetail5[i+1].dSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    // After the seat rows, a separator built from the page resource
                    // Special4SeatLineView goes in before the closing title row.
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "B", "B", "A", "D", "C", "C", "D" });
                    #endregion
                    break;
                case 6:
                    #region
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "B", "B", "A", "D", "C", "C", "D" });
                    // Same as type 5, except that the second block of each pair fills the first
                    // four positions.
                    List<SeatMapEntity.cSeats> seatDetail6 = seatMap.cSeatss.OrderBy(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail6.Count % 2 == 1)
                    {
                        AddEmptyItem(true, seatDetail6);
                    }
                    for (int i = 0; i < seatDetail6.Count; i += 2)
                    {
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail6[i+1].aSeki,seatDetail6[i+1].bSeki,seatDetail6[i+1].dSeki,seatDetail6[i+1].cSeki,
                            seatDetail6[i].bSeki,seatDetail6[i].aSeki,seatDetail6[i].cSeki,seatDetail6[i].dSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "B", "B", "A", "D", "C", "C", "D" });
                    #endregion
                    break;
                case 7:
                    #region
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "D", "C", "C", "D", "A", "B", "B", "A" });
                    // Types 7, 8, 11 and 12 sort by descending iBlockNo, so the highest-numbered
                    // block comes first.
                    List<SeatMapEntity.cSeats> seatDetail7 = seatMap.cSeatss.OrderByDescending(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail7.Count % 2 == 1)
                    {
                        // Here the padding block goes to the front. Blocks 1, 2, 3 sorted as 3, 2,
                        // 1 become empty, 3, 2, 1 and pair as (empty, 3) and (2, 1). In both sort
                        // orders the padding ends up next to the highest-numbered block.
                        AddEmptyItem(false, seatDetail7);
                    }
                    for (int i = 0; i < seatDetail7.Count; i += 2)
                    {
                        // Type 7 draws block i+1 first, so for the pair (empty, 3) block 3's D, C,
                        // A, B slots come before the empty block's slots.
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail7[i+1].dSeki,seatDetail7[i+1].cSeki,seatDetail7[i+1].aSeki,seatDetail7[i+1].bSeki,
                            seatDetail7[i].cSeki,seatDetail7[i].dSeki,seatDetail7[i].bSeki,seatDetail7[i].aSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "D", "C", "C", "D", "A", "B", "B", "A" });
                    #endregion
                    break;
                case 8:
                    #region
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "D", "C", "C", "D", "A", "B", "B", "A" });
                    List<SeatMapEntity.cSeats> seatDetail8 = seatMap.cSeatss.OrderByDescending(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail8.Count % 2 == 1)
                    {
                        AddEmptyItem(false, seatDetail8);
                    }
                    for (int i = 0; i < seatDetail8.Count; i += 2)
                    {
                        // Type 8 keeps the pair order, drawing block i before block i+1 with the
                        // same slot order as type 7.
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail8[i].dSeki,seatDetail8[i].cSeki,seatDetail8[i].aSeki,seatDetail8[i].bSeki,
                            seatDetail8[i+1].cSeki,seatDetail8[i+1].dSeki,seatDetail8[i+1].bSeki,seatDetail8[i+1].aSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "D", "C", "C", "D", "A", "B", "B", "A" });
                    #endregion
                    break;
                case 9:
                    #region
                    // Types 9 to 12 sort and pair like 5 to 8 but use another slot order: A, D, B,
                    // C, then its mirror D, A, C, B for the partner.
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "D", "D", "A", "B", "C", "C", "B" });

                    List<SeatMapEntity.cSeats> seatDetail9 = seatMap.cSeatss.OrderBy(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail9.Count % 2 == 1)
                    {
                        AddEmptyItem(true, seatDetail9);
                    }
                    for (int i = 0; i < seatDetail9.Count; i += 2)
                    {
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail9[i].aSeki,seatDetail9[i].dSeki,seatDetail9[i].bSeki,seatDetail9[i].cSeki,
                            seatDetail9[i+1].dSeki,seatDetail9[i+1].aSeki,seatDetail9[i+1].cSeki,seatDetail9[i+1].bSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "D", "D", "A", "B", "C", "C", "B" });
                    #endregion
                    break;
                case 10:
                    #region
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "D", "D", "A", "B", "C", "C", "B" });
                    List<SeatMapEntity.cSeats> seatDetail10 = seatMap.cSeatss.OrderBy(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail10.Count % 2 == 1)
                    {
                        AddEmptyItem(true, seatDetail10);
                    }
                    for (int i = 0; i < seatDetail10.Count; i += 2)
                    {
                        // Like type 9 but with the pair swapped, just as type 6 relates to type 5.
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail10[i+1].aSeki,seatDetail10[i+1].dSeki,seatDetail10[i+1].bSeki,seatDetail10[i+1].cSeki,
                            seatDetail10[i].dSeki,seatDetail10[i].aSeki,seatDetail10[i].cSeki,seatDetail10[i].bSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "A", "D", "D", "A", "B", "C", "C", "B" });
                    #endregion
                    break;
                case 11:
                    #region
                    // Descending order with front padding as in type 7, using slots B, C, A, D for
                    // block i+1 and then C, B, D, A for block i.
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "B", "C", "C", "B", "A", "D", "D", "A" });
                    List<SeatMapEntity.cSeats> seatDetail11 = seatMap.cSeatss.OrderByDescending(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail11.Count % 2 == 1)
                    {
                        AddEmptyItem(false, seatDetail11);
                    }
                    for (int i = 0; i < seatDetail11.Count; i += 2)
                    {
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail11[i+1].bSeki,seatDetail11[i+1].cSeki,seatDetail11[i+1].aSeki,seatDetail11[i+1].dSeki,
                            seatDetail11[i].cSeki,seatDetail11[i].bSeki,seatDetail11[i].dSeki,seatDetail11[i].aSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "B", "C", "C", "B", "A", "D", "D", "A" });
                    #endregion
                    break;
                case 12:
                    #region
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "B", "C", "C", "B", "A", "D", "D", "A" });
                    List<SeatMapEntity.cSeats> seatDetail12 = seatMap.cSeatss.OrderByDescending(x => x.iBlockNo).ToList();
                    // Check xem số lượng item có phải là số chẵn hay không
                    if (seatDetail12.Count % 2 == 1)
                    {
                        AddEmptyItem(false, seatDetail12);
                    }
                    for (int i = 0; i < seatDetail12.Count; i += 2)
                    {
                        // Type 12 draws block i first, matching type 8's pair order with the type
                        // 11 slot order.
                        seats = new SeatMapEntity.cSeats.Seki[]
                        {
                            seatDetail12[i].bSeki,seatDetail12[i].cSeki,seatDetail12[i].aSeki,seatDetail12[i].dSeki,
                            seatDetail12[i+1].cSeki,seatDetail12[i+1].bSeki,seatDetail12[i+1].dSeki,seatDetail12[i+1].aSeki
                        };
                        MakeContentSeatMap4Special(seatBlockView, seats);
                    }
                    seatBlockView.Children.Add(new TemplatedView
                    {
                        ControlTemplate = (ControlTemplate)context.Resources["Special4SeatLineView"]
                    });
                    MakeTitleSeatMap4Special(seatBlockView, new string[] { "B", "C", "C", "B", "A", "D", "D", "A" });
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Builds a padding block whose six slots A to F are new default Seki objects, so reading
        /// any slot of it gives a non-null object. The caller's list is changed in place, and
        /// iBlockNo is not set here.
        /// </summary>
        private void AddEmptyItem(bool isfirst, List<SeatMapEntity.cSeats> cSeatss)
        {

            // true appends the block after the last element, and false inserts it at index 0.
            // Ascending-sorted callers pass true and descending ones pass false.
            if (isfirst)
                cSeatss.Add(new SeatMapEntity.cSeats()
                {
                    aSeki = new SeatMapEntity.cSeats.Seki(),
                    bSeki = new SeatMapEntity.cSeats.Seki(),
                    cSeki = new SeatMapEntity.cSeats.Seki(),
                    dSeki = new SeatMapEntity.cSeats.Seki(),
                    eSeki = new SeatMapEntity.cSeats.Seki(),
                    fSeki = new SeatMapEntity.cSeats.Seki(),
                });
            else
                cSeatss.Insert(0, new SeatMapEntity.cSeats()
                {
                    aSeki = new SeatMapEntity.cSeats.Seki(),
                    bSeki = new SeatMapEntity.cSeats.Seki(),
                    cSeki = new SeatMapEntity.cSeats.Seki(),
                    dSeki = new SeatMapEntity.cSeats.Seki(),
                    eSeki = new SeatMapEntity.cSeats.Seki(),
                    fSeki = new SeatMapEntity.cSeats.Seki(),
                });
        }

        #endregion


    }
}
