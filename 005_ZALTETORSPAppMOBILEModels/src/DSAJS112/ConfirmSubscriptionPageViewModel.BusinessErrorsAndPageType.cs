/*
 * Chooses the error dialog for the subscription confirmation screen when a web API call fails, and
 * works out which kind of page that screen is showing. The chosen dialog, its button titles and
 * its button values depend on the error code, the API key and the values stored in DtaScrStt and
 * DtcIfdata. If no case matches, the handler falls back to the base class. Two helpers turn the
 * stored transition and reservation state into return-button titles. After the server date is
 * known, a callback derives ViewPageType, clears DtcIfdata and starts the AI-114 request, whose
 * later failure comes back through the same handler.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 画面固有のビジネスエラーハンドリングを実装
        /// </summary>
        /// <param name="aWebApiErrorCode">webapiエラー</param>
        /// <param name="aApiKey">APIキー</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Every branch below reads this screen state. Some -1 branches also set its
            // TransitionParent to DSAJS112 and save it back before the dialog opens.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // An empty title is the default. GetBtnString can also return empty, and the dialog
            // then receives an empty button title.
            string btnTitle = string.Empty;
            // The upper button returns 0 unless a branch sets otherwise: 4 for the close button,
            // or the AI-306 retry identifier. Every dialog in this method pairs it with a home
            // button that returns 1.
            int btnVal = 0;

            // Timeout (-101), high load (-91) and high-load error (-92) map API keys to buttons in
            // nearly the same way and differ mainly in which dialog method they call. Only -1
            // inspects the response fields in DtcIfdata. Any other code, or a key no inner case
            // lists, reaches the base handler at the end.
            switch (aWebApiErrorCode)
            {
                //タイムアウト時
                case -101:
                    // AI-006 is handled only in this timeout block. Under -91 and -92 it has no
                    // case and goes to the base handler.
                    switch (aApiKey)
                    {
                        case "AI-006":
                        case "AI-114":
                            // For early reservations, GetBtnZawariString picks between the
                            // DSAJS107 and DSAJS108 titles. For any other reservation kind, the
                            // title comes from the screen recorded in TransitionParent.
                            if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
                            {
                                btnTitle = GetBtnZawariString();
                            }
                            else
                            {
                                btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                            }
                            // The first button value stays 0 here, so pressing either button does
                            // not trigger a retry.
                            this.BusinessErrornDialog_TimeOut(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-400":
                        case "AI-401":
                        case "AI-422":
                        case "AI-402":
                        case "AI-403":
                        case "AI-423":
                            // All six keys share one mapping: the title comes from
                            // TransitionParent. For example, DSAJS110 gives the seat-condition
                            // return title, and an unlisted parent gives an empty title.
                            btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                            this.BusinessErrornDialog_TimeOut(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-306":
                            // When the flow came from DSAJS111, the button returns to that input
                            // screen with value 0. From any other parent it becomes a retry button
                            // that returns the AI-306 retry identifier, so the button handler can
                            // resend the request.
                            if (dtaScrStt.TransitionParent == "DSAJS111")
                            {
                                btnTitle = "大人の休日倶楽部会員番号入力画面に戻る";
                                btnVal = 0;
                            }
                            else
                            {
                                btnTitle = "再試行";
                                btnVal = PosID_DSAJS112_Retry_Send_AI_KEY_306;
                            }
                            this.BusinessErrornDialog_TimeOut(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-407":
                        case "AI-408":
                            // AI-407 and AI-408 show a fixed close button with value 4 instead of
                            // a return-destination button.
                            this.BusinessErrornDialog_TimeOut(
                                "閉じる",
                                "ホーム画面に戻る",
                                4, 1);
                            return;
                        case "AI-411":
                            // AI-411 always offers the DSAJS107 return title with value 0,
                            // whatever TransitionParent holds.
                            this.BusinessErrornDialog_TimeOut(
                                ERR_BNT_TITLE_DSAJS107,
                                "ホーム画面に戻る",
                                btnVal, 1);
                            return;
                        case "AI-412":
                            // AI-412 skips the reservation-kind test that AI-114 uses.
                            // GetBtnZawariString performs that test itself and returns the
                            // DSAJS108 title for anything that is not an early reservation.
                            btnTitle = GetBtnZawariString();
                            this.BusinessErrornDialog_TimeOut(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                    }
                    // A timeout on a key not listed above leaves this switch and goes to base
                    // handling.
                    break;
                //高負荷時
                case -91:
                    // This mapping matches the timeout block except that AI-006 is absent. Each
                    // hit opens the high-load dialog instead.
                    switch (aApiKey)
                    {
                        case "AI-114":
                            if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
                            {
                                btnTitle = GetBtnZawariString();
                            }
                            else
                            {
                                btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                            }
                            // The title choice here is the same as for AI-114 on timeout: the
                            // early-reservation title or the title for the recorded parent.
                            this.BusinessErrornDialog_HighLoad(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-400":
                        case "AI-401":
                        case "AI-422":
                        case "AI-402":
                        case "AI-403":
                        case "AI-423":
                            btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                            this.BusinessErrornDialog_HighLoad(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-306":
                            if (dtaScrStt.TransitionParent == "DSAJS111")
                            {
                                btnTitle = "大人の休日倶楽部会員番号入力画面に戻る";
                                btnVal = 0;
                            }
                            else
                            {
                                btnTitle = "再試行";
                                btnVal = PosID_DSAJS112_Retry_Send_AI_KEY_306;
                            }
                            // The AI-306 retry identifier carries through to the high-load dialog
                            // as well, so a retry is possible under high load.
                            this.BusinessErrornDialog_HighLoad(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-407":
                        case "AI-408":
                            this.BusinessErrornDialog_HighLoad(
                                "閉じる",
                                "ホーム画面に戻る",
                                4, 1);
                            return;
                        case "AI-411":
                            this.BusinessErrornDialog_HighLoad(
                                ERR_BNT_TITLE_DSAJS107,
                                "ホーム画面に戻る",
                                btnVal, 1);
                            return;
                        case "AI-412":
                            btnTitle = GetBtnZawariString();
                            this.BusinessErrornDialog_HighLoad(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                    }
                    // Keys not matched under high load fall through to the base handler.
                    break;
                //高負荷エラー時
                case -92:
                    // This block repeats the -91 mapping key for key, but calls the
                    // high-load-error dialog.
                    switch (aApiKey)
                    {
                        case "AI-114":
                            if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
                            {
                                btnTitle = GetBtnZawariString();
                            }
                            else
                            {
                                btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                            }
                            this.BusinessErrornDialog_HighLoadError(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-400":
                        case "AI-401":
                        case "AI-422":
                        case "AI-402":
                        case "AI-403":
                        case "AI-423":
                            btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                            this.BusinessErrornDialog_HighLoadError(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-306":
                            if (dtaScrStt.TransitionParent == "DSAJS111")
                            {
                                btnTitle = "大人の休日倶楽部会員番号入力画面に戻る";
                                btnVal = 0;
                            }
                            else
                            {
                                btnTitle = "再試行";
                                btnVal = PosID_DSAJS112_Retry_Send_AI_KEY_306;
                            }
                            // The AI-306 title and value here are chosen exactly as in the timeout
                            // and high-load blocks.
                            this.BusinessErrornDialog_HighLoadError(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                        case "AI-407":
                        case "AI-408":
                            this.BusinessErrornDialog_HighLoadError(
                                "閉じる",
                                "ホーム画面に戻る",
                                4, 1);
                            return;
                        case "AI-411":
                            this.BusinessErrornDialog_HighLoadError(
                                ERR_BNT_TITLE_DSAJS107,
                                "ホーム画面に戻る",
                                btnVal, 1);
                            return;
                        case "AI-412":
                            btnTitle = GetBtnZawariString();
                            this.BusinessErrornDialog_HighLoadError(btnTitle, "ホーム画面に戻る", btnVal, 1);
                            return;
                    }
                    // Keys not matched here fall through to the base handler.
                    break;
                //-1:ビジネスロジックエラー
                case -1:
                    // DtcIfdata is read only for business errors. Its Ans, Cupid, Moid, AnsCode
                    // and OpCode fields select the branch. The AI-114 request path clears this
                    // store before sending, so values left from an earlier call cannot match these
                    // tests.
                    var dtcIfData = localDataStore.GetDataStore<DtcIfdata>();
                    switch (aApiKey)
                    {
                        // A response that matches all four fields exactly gets a message dialog
                        // with a return destination. Ans "3" gets the close dialog. Any other
                        // response breaks out to the base handler.
                        case "AI-407":
                            if (dtcIfData.Ans == "4" && dtcIfData.Cupid == "M" && dtcIfData.Moid == "F" &&
                                dtcIfData.AnsCode == DTCIFDATA_ANSCODE_0601)
                            {
                                // メッセージIDから標準メッセージ用メッセージコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfData);

                                // Two lookups in CommentSetting turn the error code into display
                                // text. First the generated key resolves to a comment code, then
                                // that comment code resolves to the message.
                                string errMsgKey = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(errMsgKey);

                                //画面っぽいコメントがArrayにあればそれを表示
                                string wMsg = GetCommentContainScreenId(errCode);
                                // Text from GetCommentContainScreenId replaces the CommentSetting
                                // message only when it is non-empty. Otherwise the looked-up
                                // message is shown.
                                if (!string.IsNullOrEmpty(wMsg))
                                {
                                    errMsg = wMsg;
                                }

                                // An empty text signals that no operation mode matched. The check
                                // further down uses it to fall back to the home-only dialog.
                                string upButtonText = string.Empty;
                                int upButtonValue = 1;
                                // The state is saved before the dialog task starts, so any later
                                // read of DtaScrStt sees this screen as the transition parent.
                                dtaScrStt.TransitionParent = "DSAJS112";
                                localDataStore.SetDataStore(dtaScrStt);

                                // The mode decides the return button. Normal application,
                                // ticketless advance reservation and point use return to DSAJS102.
                                // Favorite mode returns to DSAJS401 unless QuickSeniId is
                                // DSAJS005. The two ride-change modes use the DSAJS202 title
                                // paired with the DSAJS201 return value.
                                if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_TICKETLESS_ADVANCE_RESERVATION || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_USE_POINT)
                                {
                                    upButtonText = ERR_BNT_TITLE_DSAJS102;
                                    upButtonValue = CUSTOM_RETURN_BTN_VALUE_DSAJS102;
                                }
                                else if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE && dtaScrStt.QuickSeniId != "DSAJS005")
                                {
                                    upButtonText = ERR_BNT_TITLE_DSAJS401;
                                    upButtonValue = CUSTOM_RETURN_BTN_VALUE_DSAJS401;
                                }
                                else if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY)
                                {
                                    upButtonText = ERR_BNT_TITLE_DSAJS202;
                                    upButtonValue = CUSTOM_RETURN_BTN_VALUE_DSAJS201;
                                }

                                // Example: favorite mode with QuickSeniId DSAJS005 matches none of
                                // the mode branches above. upButtonText stays empty, and only the
                                // home confirmation dialog opens.
                                if (upButtonText != string.Empty)
                                {
                                    // The dialog runs on a thread-pool task, and the discarded
                                    // task is not awaited. This method therefore returns before
                                    // the dialog is shown.
                                    _ = System.Threading.Tasks.Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(
                                            errMsg,
                                            errCode,
                                            upButtonText,
                                            "ホーム画面に戻る",
                                            upButtonValue, 1, "", 0));
                                    return;
                                }

                                // With no return destination available, only a single confirmation
                                // button that goes home with value 1 is offered.
                                _ = System.Threading.Tasks.Task.Run(() => AfteConfirmationReturnToHOMEDialogDisplay(
                                        errMsg,
                                        errCode,
                                        "ホーム画面に戻る",
                                        1));
                                return;
                            }
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                btnTitle = "閉じる";
                                btnVal = 4;
                                BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            // AI-407 responses matching neither condition leave this case and
                            // reach the base handler.
                            break;
                        case "AI-400":
                        case "AI-401":
                            // Ans "2" gets a message dialog that returns to DSAJS107 by default.
                            // It switches to DSAJS108 in favorite mode, or in either ride-change
                            // mode when the change is a seat change.
                            if (dtcIfData.Ans == "2")
                            {
                                // メッセージIDから標準メッセージ用メッセージコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfData);

                                string errMsgKey = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(errMsgKey);

                                //画面っぽいコメントがArrayにあればそれを表示
                                string wMsg = GetCommentContainScreenId(errCode);
                                if (!string.IsNullOrEmpty(wMsg))
                                {
                                    errMsg = wMsg;
                                }

                                // These defaults are kept unless the condition below holds.
                                string title = ERR_BNT_TITLE_DSAJS107;
                                int retVal = CUSTOM_RETURN_BTN_VALUE_DSAJS107;
                                dtaScrStt.TransitionParent = "DSAJS112";
                                localDataStore.SetDataStore(dtaScrStt);

                                // Example: ride-change mode with a seat change gives the DSAJS108
                                // title and value. The same mode with a date change keeps the
                                // DSAJS107 defaults.
                                if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE ||
                                    ((dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY) &&
                                    dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_SEAT))
                                {
                                    title = ERR_BNT_TITLE_DSAJS108;
                                    retVal = CUSTOM_RETURN_BTN_VALUE_DSAJS108;
                                }

                                _ = System.Threading.Tasks.Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(
                                        errMsg,
                                        errCode,
                                        title,
                                        "ホーム画面に戻る",
                                        retVal, 1, "", 0));
                                return;
                            }
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                // btnVal is still 0, so this button returns 0 with a title taken
                                // from TransitionParent.
                                btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                                this.BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            // AI-400 and AI-401 responses with any Ans other than "2" or "3" go to
                            // the base handler.
                            break;
                        // AI-422 is tested in three steps. First comes one exact combination of
                        // OpCode, Ans "5", Cupid, Moid and AnsCode, which returns to DSAJS105.
                        // Then Ans "2" is handled as for AI-400. Last, Ans "3" opens the
                        // ticket-service dialog.
                        case "AI-422":
                            //座席CDキー権使用可能数超過
                            if (dtcIfData.OpCode == DTARLINFO_OPCODE_RIDE_CHANGE_YOYAKU_REGIST_KATAMICHI &&
                                dtcIfData.Ans == "5" &&
                                dtcIfData.Cupid == "ｾ" &&
                                dtcIfData.Moid == "K" &&
                                dtcIfData.AnsCode == DTCIFDATA_ANSCODE_01D8)
                            {
                                // メッセージIDから標準メッセージ用メッセージコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfData);

                                string errMsgKey = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(errMsgKey);

                                //画面っぽいコメントがArrayにあればそれを表示
                                string wMsg = GetCommentContainScreenId(errCode);
                                if (!string.IsNullOrEmpty(wMsg))
                                {
                                    errMsg = wMsg;
                                }

                                // Only the first AI-422 branch uses
                                // CUSTOM_RETURN_BTN_VALUE_DSAJS105. AI-411 and AI-412 pair the
                                // same title with the FROM_SOKI value instead.
                                dtaScrStt.TransitionParent = "DSAJS112";
                                localDataStore.SetDataStore(dtaScrStt);

                                _ = System.Threading.Tasks.Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(
                                        errMsg,
                                        errCode,
                                        ERR_BNT_TITLE_DSAJS105,
                                        "ホーム画面に戻る",
                                        CUSTOM_RETURN_BTN_VALUE_DSAJS105,
                                        1, "", 0));
                                return;
                            }
                            // Ans "5" and Ans "2" cannot both hold, so swapping the order of these
                            // two tests would not change which branch runs.
                            if (dtcIfData.Ans == "2")
                            {
                                // メッセージIDから標準メッセージ用メッセージコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfData);

                                string errMsgKey = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(errMsgKey);

                                //画面っぽいコメントがArrayにあればそれを表示
                                string wMsg = GetCommentContainScreenId(errCode);
                                if (!string.IsNullOrEmpty(wMsg))
                                {
                                    errMsg = wMsg;
                                }

                                string title = ERR_BNT_TITLE_DSAJS107;
                                int retVal = CUSTOM_RETURN_BTN_VALUE_DSAJS107;
                                // TransitionParent is saved here for the same reason as in the
                                // other message branches: later reads see DSAJS112 as the parent.
                                dtaScrStt.TransitionParent = "DSAJS112";
                                localDataStore.SetDataStore(dtaScrStt);

                                if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE ||
                                    ((dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY) &&
                                    dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_SEAT))
                                {
                                    title = ERR_BNT_TITLE_DSAJS108;
                                    retVal = CUSTOM_RETURN_BTN_VALUE_DSAJS108;
                                }

                                _ = System.Threading.Tasks.Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(
                                        errMsg,
                                        errCode,
                                        title,
                                        "ホーム画面に戻る",
                                        retVal, 1, "", 0));
                                return;
                            }
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                // The title comes from the recorded parent, read before any
                                // message branch could change it. An Ans "3" response never enters
                                // those branches.
                                btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                                this.BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            break;
                        // For AI-114, only Ans "3" is handled here. Any other business error on
                        // this key goes to the base handler.
                        case "AI-114":
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                // This reservation-kind test is the same one used for AI-114 in
                                // the timeout and high-load blocks.
                                if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
                                {
                                    btnTitle = GetBtnZawariString();
                                }
                                else
                                {
                                    btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                                }
                                this.BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る", btnVal, 1);
                                return;
                            }
                            break;
                        // These three keys, with Ans "3", get a title taken from TransitionParent
                        // and value 0.
                        case "AI-402":
                        case "AI-403":
                        case "AI-423":
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                btnTitle = GetBtnString(dtaScrStt.TransitionParent);
                                this.BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            break;
                        // With Ans "3", AI-306 keeps the same DSAJS111-or-retry choice used for
                        // connection failures.
                        case "AI-306":
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                if (dtaScrStt.TransitionParent == "DSAJS111")
                                {
                                    btnTitle = "大人の休日倶楽部会員番号入力画面に戻る";
                                    btnVal = 0;
                                }
                                else
                                {
                                    btnTitle = "再試行";
                                    btnVal = PosID_DSAJS112_Retry_Send_AI_KEY_306;
                                }
                                this.BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            break;
                        // Under -1, AI-408 has no exact-combination test, unlike AI-407. Only Ans
                        // "3" is handled.
                        case "AI-408":
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                btnTitle = "閉じる";
                                btnVal = 4;
                                BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            break;
                        case "AI-411":
                            // Ans "2" returns to DSAJS105 with the FROM_SOKI value. The title is
                            // fixed, and neither operation mode nor TransitionParent affects it.
                            if (dtcIfData.Ans == "2")
                            {
                                // メッセージIDから標準メッセージ用メッセージコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfData);

                                string errMsgKey = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(errMsgKey);

                                //画面っぽいコメントがArrayにあればそれを表示
                                string wMsg = GetCommentContainScreenId(errCode);
                                if (!string.IsNullOrEmpty(wMsg))
                                {
                                    errMsg = wMsg;
                                }

                                dtaScrStt.TransitionParent = "DSAJS112";
                                localDataStore.SetDataStore(dtaScrStt);

                                _ = System.Threading.Tasks.Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(
                                        errMsg,
                                        errCode,
                                        ERR_BNT_TITLE_DSAJS105,
                                        "ホーム画面に戻る",
                                        CUSTOM_RETURN_BTN_VALUE_DSAJS105_FROM_SOKI,
                                        1, "", 0));
                                return;
                            }
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                // Ans "3" uses the same early-reservation title choice as AI-411
                                // under timeout or high load.
                                btnTitle = GetBtnZawariString();
                                this.BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            break;
                        case "AI-412":
                            // The exact combination and Ans "2" both lead to the same DSAJS105
                            // dialog with the FROM_SOKI value. The exact combination requires Ans
                            // "4", so the two branches never overlap.
                            if (dtcIfData.Ans == "4" && dtcIfData.Cupid == "ｾ" && dtcIfData.Moid == "A" &&
                                dtcIfData.AnsCode == DTCIFDATA_ANSCODE_0208)
                            {
                                // メッセージIDから標準メッセージ用メッセージコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfData);

                                string errMsgKey = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(errMsgKey);

                                //画面っぽいコメントがArrayにあればそれを表示
                                string wMsg = GetCommentContainScreenId(errCode);
                                if (!string.IsNullOrEmpty(wMsg))
                                {
                                    errMsg = wMsg;
                                }

                                dtaScrStt.TransitionParent = "DSAJS112";
                                localDataStore.SetDataStore(dtaScrStt);

                                _ = System.Threading.Tasks.Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(
                                        errMsg,
                                        errCode,
                                        ERR_BNT_TITLE_DSAJS105,
                                        "ホーム画面に戻る",
                                        CUSTOM_RETURN_BTN_VALUE_DSAJS105_FROM_SOKI,
                                        1, "", 0));
                                return;
                            }
                            // This is reached for Ans "2" whatever the other fields hold.
                            if (dtcIfData.Ans == "2")
                            {
                                // メッセージIDから標準メッセージ用メッセージコードを取得
                                string errCode = MessageIdGeneratorCode(dtcIfData);

                                string errMsgKey = localDataStore.GetDataStore<CommentSetting>().GetCommentCodeStore(MessageIdGenerator.GenerateKey(errCode));
                                string errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(errMsgKey);

                                //画面っぽいコメントがArrayにあればそれを表示
                                string wMsg = GetCommentContainScreenId(errCode);
                                if (!string.IsNullOrEmpty(wMsg))
                                {
                                    errMsg = wMsg;
                                }

                                dtaScrStt.TransitionParent = "DSAJS112";
                                localDataStore.SetDataStore(dtaScrStt);

                                _ = System.Threading.Tasks.Task.Run(() => SpecifyTheReturnDestinationDialogDisplay(
                                        errMsg,
                                        errCode,
                                        ERR_BNT_TITLE_DSAJS105,
                                        "ホーム画面に戻る",
                                        CUSTOM_RETURN_BTN_VALUE_DSAJS105_FROM_SOKI,
                                        1, "", 0));
                                return;
                            }
                            //乗車案内
                            if (dtcIfData.Ans == "3")
                            {
                                btnTitle = GetBtnZawariString();
                                this.BusinessErrornDialog_JRTicketServiceError(btnTitle, "ホーム画面に戻る",
                                    btnVal, 1);
                                return;
                            }
                            // AI-412 responses with any other Ans go to the base handler.
                            break;
                    }
                    // Business errors on keys not listed in this block go to the base handler.
                    break;
            }

            // This is reached only when no branch above returned: an unhandled error code, an
            // unlisted API key, or response data that met none of the conditions.
            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
        }

        /// <summary>
        /// 戻る先を文字列変換
        /// </summary>
        /// <param name="aTransitionParent">遷移先判定用文字列</param>
        /// <returns>ボタンタイトル文字列</returns>
        private string GetBtnString(string aTransitionParent)
        {
            // Empty is returned for any screen ID not listed, including null, because a null
            // string matches no case label.
            string title = string.Empty;
            // Maps the screen that led here to the title of its return button. DSAJS107 and
            // DSAJS167 share one title.
            switch (aTransitionParent)
            {
                case "DSAJS104":
                    title = "乗車日選択画面に戻る";    // 乗車日選択画面
                    break;
                case "DSAJS111":
                    title = "大人の休日倶楽部会員番号入力画面に戻る";
                    break;
                case "DSAJS110":
                    title = "座席条件選択画面に戻る";
                    break;
                case "DSAJS108":
                    title = ERR_BNT_TITLE_DSAJS108;
                    break;
                case "DSAJS105":
                    title = ERR_BNT_TITLE_DSAJS105;
                    break;
                case "DSAJS107":
                case "DSAJS167":
                    title = ERR_BNT_TITLE_DSAJS107;
                    break;
                case "DSAJS202":
                    title = ERR_BNT_TITLE_DSAJS202;
                    break;
            }

            return title;
        }

        /// <summary>
        /// ざわり戻る先を文字列変換
        /// </summary>
        /// <returns>ボタンタイトル文字列</returns>
        private string GetBtnZawariString()
        {
            // Screen state is read fresh from the store here, so the result reflects any
            // TransitionParent update saved earlier in the same error handling.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Anything that is not an early reservation falls through to the DSAJS108 title.
            if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
            {
                // An early reservation made as a new booking returns to DSAJS107.
                if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU)
                {
                    return ERR_BNT_TITLE_DSAJS107;
                }

                //乗車変更
                if (dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE)
                {
                    // A date change on an early reservation compares the first fare-section
                    // entry's ride date with the server date.
                    DtaSokiRsChgInfo dtaSokiRsChgInfo = localDataStore.GetDataStore<DtaSokiRsChgInfo>();
                    //予約を取得
                    RyokinKukanInfoArray reservation = dtaSokiRsChgInfo.RyokinKukanInfoArray[0];
                    //変更日付文字列を作成
                    string changeDt = $"{reservation.JousyaYy}{reservation.JousyaMm:D2}{reservation.JousyaDd:D2}";

                    // サーバ日付を取得
                    DtaSVDate serverInfo = localDataStore.GetDataStore<DtaSVDate>();

                    //通常予約開始日補正
                    if (!SubFunction.CheckNormalReserveStart(localDataStore, serverInfo.SvDate, changeDt))
                    {
                        // When CheckNormalReserveStart returns false for that date, the title is
                        // DSAJS107. Otherwise execution continues and gives DSAJS108.
                        return ERR_BNT_TITLE_DSAJS107;
                    }
                }
            }

            // Reached for non-early reservations, early seat changes, and early date changes that
            // pass the normal-start check.
            return ERR_BNT_TITLE_DSAJS108;
        }

        /// <summary>
        /// サーバー時刻取得後の会員種類取得コールバック
        /// </summary>
        private void CallBackGetServerBusinessDateProcess()
        {
            // If the reservation-kind check reports an error, nothing else runs: ViewPageType is
            // not set and no AI-114 request is made. Otherwise the steps run in this order: derive
            // ViewPageType, set the member filter, clear DtcIfdata, then send AI-114 with its
            // callback.
            if (IsErrorOperationReservationKbnKentei())
            {
                // This early exit also leaves DtcIfdata holding whatever the previous call stored.
                return;
            }

            //呼び出し元の画面id判定処理
            ViewPageType = GetViewPageType();

            //DTUSERELFに審査対象とする会員種類として”ALL”を設定する
            SetDtuRuser();

            //AI-114通信に備えてDTCIFDATAをクリア
            localDataStore.SetDataStore(new DtcIfdata());

            //会員種類取得処理呼出しメソッドを実行
            _modelInstance.CommunicateDuringInitializationProcess(
                Constant.WebApiIdCollection["AI-114"],
                CallBackGetMembershipManagementInformationProcessing);
        }

        /// <summary>
        /// ディープリンクタイプ判定
        /// </summary>
        /// <returns>画面表示タイプ</returns>
        private ViewPageType GetViewPageType()
        {
            // NormalEntry is returned whenever no combination below assigns a page type.
            ViewPageType viewPageType = ViewPageType.NormalEntry;

            // BusinessKbn, ReservationKbn, JoshahenkoKbn and OperationMode are compared as strings
            // in nested switches. Example: BusinessKbn "2", ReservationKbn "0", JoshahenkoKbn "1"
            // and OperationMode "8" give RideChangeDatetimeFukuroOnly.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The count is taken once and used only for ReservationKbn "1" ride changes and
            // cancellations. Zero selects the reception variant, and any other count selects the
            // ticketless one.
            int creditCount = GetTicketlessAdvenceMultiInfoListCount();

            //業務区分
            switch (dtaScrStt.BusinessKbn)
            {
                //新規申込
                case "1":
                    //予約区分
                    switch (dtaScrStt.ReservationKbn)
                    {
                        // For a new application with ReservationKbn "0", OperationMode "1", "3" or
                        // "4" picks the page type. Any other mode keeps NormalEntry.
                        case "0":
                            switch (dtaScrStt.OperationMode)
                            {
                                case "1":
                                    viewPageType = ViewPageType.NormalEntry;
                                    break;
                                case "3":
                                    viewPageType = ViewPageType.QuickReservation;
                                    break;
                                case "4":
                                    viewPageType = ViewPageType.FreeTicket;
                                    break;
                            }

                            break;
                        // For ReservationKbn "1", mode "1" gives AdvanceReception and mode "2"
                        // gives AdvanceTicketless.
                        case "1":
                            switch (dtaScrStt.OperationMode)
                            {
                                case "1":
                                    viewPageType = ViewPageType.AdvanceReception;
                                    break;
                                case "2":
                                    viewPageType = ViewPageType.AdvanceTicketless;
                                    break;
                            }

                            break;
                        case "2":
                            // Night and early reservations change the page type only in normal
                            // application mode.
                            if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION)
                            {
                                viewPageType = ViewPageType.NightReception;
                            }
                            break;
                        case "3":
                            if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION)
                            {
                                viewPageType = ViewPageType.EarlyReservation;
                            }
                            break;
                    }

                    break;
                //清算
                case "3":
                    //予約区分
                    switch (dtaScrStt.ReservationKbn)
                    {
                        // Settlement gets the liquidation page for ReservationKbn "1" or "2", and
                        // only in ride-change mode.
                        case "1":
                        case "2":
                            if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                            {
                                viewPageType = ViewPageType.liquidation;
                            }
                            break;
                    }
                    break;
                //乗車変更
                case "2":
                    switch (dtaScrStt.ReservationKbn)
                    {
                        // For a ride change with ReservationKbn "0", JoshahenkoKbn separates date
                        // changes ("1") from seat changes ("2").
                        case "0":
                            // 乗車変更判定
                            switch (dtaScrStt.JoshahenkoKbn)
                            {
                                case "1":
                                    switch (dtaScrStt.OperationMode)
                                    {
                                        case "5":
                                            viewPageType = ViewPageType.RideChangeDatetime;
                                            break;
                                        case "8":
                                            viewPageType = ViewPageType.RideChangeDatetimeFukuroOnly;
                                            break;
                                    }
                                    break;
                                case "2":
                                    // A quick reservation accepts only the ride-change mode. A
                                    // non-quick one also accepts the return-trip-only ride-change
                                    // mode.
                                    if (IsQuickReservation())
                                    {
                                        if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                                        {
                                            viewPageType = ViewPageType.RideChangeSeatQuick;
                                        }
                                    }
                                    else
                                    {
                                        if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE ||
                                            dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY)
                                        {
                                            viewPageType = ViewPageType.RideChangeSeat;
                                        }
                                    }
                                    break;
                            }

                            break;
                        case "1":
                            if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                            {
                                // Example: in ride-change mode, a count of 0 gives
                                // CreditAdvanceReception, and a count of 2 gives
                                // CreditAdvanceTicketless.
                                if (creditCount == 0)
                                {
                                    viewPageType = ViewPageType.CreditAdvanceReception;
                                }
                                else
                                {
                                    viewPageType = ViewPageType.CreditAdvanceTicketless;
                                }
                            }

                            break;
                        case "2":
                            if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                            {
                                viewPageType = ViewPageType.CreditNightReception;
                            }

                            break;
                        case "3":
                            // An early reservation is mapped only when the change is a seat change
                            // in ride-change mode. An early date change keeps NormalEntry here,
                            // and GetZawariViewPageType handles that case.
                            if (dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_SEAT &&
                                dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                            {
                                viewPageType = ViewPageType.EarlyRideChangeSeatZawariAfter;
                            }
                            break;
                    }

                    break;
                //払いもどし
                case "5":
                    switch (dtaScrStt.ReservationKbn)
                    {
                        case "0":
                            if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                            {
                                viewPageType = ViewPageType.Refund;
                            }
                            break;
                        //払い戻し内容確認
                        case "3":
                            if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                            {
                                // For an early refund, ZawarikokaiFlg decides the page type. Null
                                // gives the Before page and true gives the After page. False
                                // matches neither test, so the page type stays NormalEntry.
                                DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

                                if (dtaNadtil.ZawarikokaiFlg == null)
                                {
                                    viewPageType = ViewPageType.EarlyRefundZawariBefore;
                                }

                                if (dtaNadtil.ZawarikokaiFlg == true)
                                {
                                    viewPageType = ViewPageType.EarlyRefundZawariAfter;
                                }
                            }

                            break;
                    }

                    break;
                //取消
                case "4":
                    // A cancellation reads DtaNadtil before testing ReservationKbn, because
                    // YoyakujtKbn decides which set of page types applies.
                    DtaNadtil dtaNadtilCancel = localDataStore.GetDataStore<DtaNadtil>();
                    // 予約区分判定
                    if (dtaNadtilCancel.YoyakujtKbn == DTANADTIL_YOYAKUJTKBN_JIZEN_SEIRITSU ||
                        dtaNadtilCancel.YoyakujtKbn == DTANADTIL_YOYAKUJTKBN_YAKAN_SEIRITSU)
                    {
                        // オペレーション区分判定
                        switch (dtaScrStt.ReservationKbn)
                        {
                            case "1":
                            case "2":
                                if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                                {
                                    viewPageType = ViewPageType.CancelUnliquidated;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // オペレーション区分判定
                        switch (dtaScrStt.ReservationKbn)
                        {
                            case "1":
                                if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                                {
                                    // The same credit count rule applies here: zero gives the
                                    // reception variant, and any other count gives the ticketless
                                    // one.
                                    if (creditCount == 0)
                                    {
                                        viewPageType = ViewPageType.CancelAdvanceReception;
                                    }
                                    else
                                    {
                                        viewPageType = ViewPageType.CancelAdvanceTicketless;
                                    }
                                }
                                break;
                            case "2":
                                if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
                                {
                                    viewPageType = ViewPageType.CancelNightReception;
                                }
                                break;
                        }
                    }

                    break;
            }
            // The caller stores this value in ViewPageType, and GetZawariViewPageType later uses
            // it as its starting value.
            return viewPageType;
        }

        /// <summary>
        ///  ディープリンクタイプ判定
        /// </summary>
        /// <returns>画面表示タイプ</returns>
        private ViewPageType GetZawariViewPageType()
        {
            // The result starts from the current ViewPageType property and is returned unchanged
            // unless the booking is a change, an early reservation and a date change all at once.
            ViewPageType viewPageType = ViewPageType;

            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // All three conditions must hold. For example, an early seat change keeps the current
            // ViewPageType.
            if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU &&
                dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION &&
                dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE)
            {
                //区間を取得
                var zasekiInfoArray = localDataStore.GetDataStore<DtaSokiRsChgRst>().KoteiTaniInfo.SectionInfo.StrainInfoArray[0].ZasekiInfoArray;

                //空席情報がある場合はAfter
                if (zasekiInfoArray == null)
                {
                    // With no seat array present, the page type is the Before variant.
                    viewPageType = ViewPageType.EarlyRideChangeDatetimeZawariBefore;
                }
                else
                {
                    viewPageType = ViewPageType.EarlyRideChangeDatetimeZawariAfter;
                }
            }

            // Either the unchanged property value or one of the two early date-change page types
            // is returned.
            return viewPageType;
        }

        /// <summary>
        /// クイック予約判定
        /// </summary>
        /// <returns>クイック予約の場合true</returns>
        private bool IsQuickReservation()
        {
            // Quick reservation is decided from the stored DtaNadtil, not from DtaScrStt.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // True only when OpCode equals the reservation-or-free-ticket registration code.
            // GetViewPageType uses this for ride-change seat changes.
            return dtaNadtil.OpCode == DTANADTIL_OPCODE_YOYAKU_REGIST_RESERVATION_OR_FREE_TICKET;
        }
    }
}
