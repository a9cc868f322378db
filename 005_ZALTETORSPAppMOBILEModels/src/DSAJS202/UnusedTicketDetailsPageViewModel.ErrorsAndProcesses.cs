/*
 * Handles the Web API error dialogs and the follow-up steps of the ticket details screen. The
 * methods share data through localDataStore values such as DtaScrStt, DtaNadtil and DtcIfdata
 * rather than through parameters. BusinessErrorHandlingProcess uses the error code, the API key
 * and the stored screen state to choose a button label and position ID for a timeout, high-load or
 * service-failure dialog, and sends every other combination to the base class. The CallBack
 * methods only raise view model self events, so each next step starts from an event handler rather
 * than a direct call. The check methods return a message or flag and record a screen state when
 * they stop the flow, and ShowTicketDetailsScreen ends a successful flow by writing notice records
 * and state and raising EVT_UPDATE_VIEW.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Reservation;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
    {
        #region "定数定義"

        /// <summary>
        /// PosID 申込一覧画面に戻る
        /// </summary>
        private const int PosID_DSAJS202_Back_DSAJS201 = 0;

        /// <summary>
        /// PosID ホーム画面に戻る
        /// </summary>
        private const int PosID_DSAJS202_Return_Home = 1;

        /// <summary>
        /// PosID ダイアログを閉じる
        /// </summary>
        private const int PosID_DSAJS202_Close_Dialog = 4;

        /// <summary>
        /// PosID 再試行
        /// </summary>
        private const int PosID_DSAJS202_Retry_Send_AI_KEY = 6;

        /// <summary> WebAPIエラーコード（タイムアウト） </summary>
        private const int WEBAPI_ERR_TIMEOUT = -101;

        /// <summary> WebAPIエラーコード（高負荷エラー） </summary>
        private const int WEBAPI_ERR_HIGH_LOAD_ERROR = -92;

        /// <summary> WebAPIエラーコード（高負荷） </summary>
        private const int WEBAPI_ERR_HIGH_LOAD = -91;

        /// <summary> WebAPIエラーコード（チケットサービス障害） </summary>
        private const int WEBAPI_ERR_TICKET_SERVICE = -1;

        #endregion

        #region "フィールド"


        #endregion

        #region "protected メソッド"

        /// <summary>
        /// Webサーバアクセス時エラー発生時処理
        /// override元のメソッドに文言を特殊対応するための処理
        /// </summary>
        /// <param name="aWebApiErrorCode"> WebAPIのエラーコード </param>
        /// <param name="aApiKey"> APIキー </param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // Both stores are read before the switch. In most branches dtaScrStt is dereferenced
            // without a null check, so a screen state must already be stored when an error reaches
            // this override. dtcIfData is only consulted for the ticket service code.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtcIfdata dtcIfData = localDataStore.GetDataStore<DtcIfdata>();
            // These defaults matter when TransitionParent is DSAJS201 but the detail origin ID is
            // not. In that case the first button keeps an empty label and the home position.
            var buttonName = string.Empty;
            var posID = PosID_DSAJS202_Return_Home;
            // The dispatch has two levels. The outer switch on the error code decides which dialog
            // helper runs, and the inner switch on the API key sets the label and position. Every
            // unhandled path calls the base class and returns, so the dialog call after the inner
            // switch is skipped.
            switch (aWebApiErrorCode)
            {
                case WEBAPI_ERR_TIMEOUT:
                    switch (aApiKey)
                    {
                        case "AI-006":
                            // A parent of DSAJS201 goes back to that list only when the detail
                            // origin ID is also DSAJS201, and otherwise goes home. Parents
                            // DSAJS301, DSAJS302 and DSAJS501 get a retry of the same key, while
                            // DSAJS203 and DSAJS104 each get their own back button and position.
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS301"
                                || dtaScrStt.TransitionParent == "DSAJS302"
                                || dtaScrStt.TransitionParent == "DSAJS501")
                            {
                                buttonName = "再試行";
                                posID = PosID_DSAJS202_Retry_Send_AI_KEY;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS203")
                            {
                                buttonName = "変更内容選択画面に戻る";
                                posID = PosID_DSAJS202_Close_Dialog;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS104")
                            {
                                buttonName = "乗車日選択画面に戻る";
                                posID = CODE_BACK_TO_BACK_DSAJS104;
                            }
                            else
                            {
                                // Any other parent keeps the base class wording and dialog.
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        // AI-421 differs from AI-006 in two ways. Only DSAJS302 gets a retry, and
                        // that retry uses the 421-specific position rather than
                        // PosID_DSAJS202_Retry_Send_AI_KEY.
                        case "AI-421":
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS302")
                            {
                                buttonName = "再試行";
                                posID = PosID_DSAJS202_Retry_Send_AI_KEY_421;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //不正QR検知API
                        case "AI-007":
                        //QR見分時原券検索API
                        case "AI-420":
                            // AI-007 and AI-420 share this body through case fall-through. On
                            // timeout, only parent DSAJS201 is handled locally.
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //チケットサービス障害判定API（予約照会完了後）
                        case "AI-802":
                        // Both AI-802 keys skip the screen-state checks. The first button closes
                        // the dialog, the second returns home, and the method returns before the
                        // shared dialog call below.
                        case "AI-802_P":
                            //「ホーム画面に戻る」押下時→HOME画面表示とする。
                            BusinessErrornDialog_TimeOut(TEXT_CLOSE_DIALOG, "ホーム画面に戻る", PosID_DSAJS202_Close_Dialog, PosID_DSAJS202_Return_Home);
                            return;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            return;
                    }
                    // Reached only by a break from a handled inner case. It shows the timeout
                    // dialog with the chosen first button and a fixed home button.
                    BusinessErrornDialog_TimeOut(buttonName, "ホーム画面に戻る", posID, PosID_DSAJS202_Return_Home);
                    break;
                // For high load (-91), AI-421 and AI-007 follow the timeout rules. There are no
                // cases for AI-006 or AI-802, so those keys go to the base handler.
                case WEBAPI_ERR_HIGH_LOAD:
                    switch (aApiKey)
                    {
                        case "AI-421":
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS302")
                            {
                                buttonName = "再試行";
                                posID = PosID_DSAJS202_Retry_Send_AI_KEY_421;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //不正QR検知API
                        case "AI-007":
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //QR見分時原券検索API
                        case "AI-420":
                            // On high load, AI-420 always offers the back-to-list button, whatever
                            // the parent or detail origin ID.
                            BusinessErrornDialog_HighLoad(POPUP_BUTTON_STR_BACK_DSAJS201, "ホーム画面に戻る", PosID_DSAJS202_Back_DSAJS201, PosID_DSAJS202_Return_Home);
                            return;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            return;
                    }
                    BusinessErrornDialog_HighLoad(buttonName, "ホーム画面に戻る", posID, PosID_DSAJS202_Return_Home);
                    break;
                // The high-load error code (-92) follows the -91 table, except for the AI-007
                // branch.
                case WEBAPI_ERR_HIGH_LOAD_ERROR:
                    switch (aApiKey)
                    {
                        case "AI-421":
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS302")
                            {
                                buttonName = "再試行";
                                posID = PosID_DSAJS202_Retry_Send_AI_KEY_421;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //不正QR検知API
                        case "AI-007":
                            if (dtaScrStt.TransitionParent == "DSAJS201")
                            {
                                // Unlike the other codes, AI-007 here sets the back-to-list button
                                // without checking the detail origin ID.
                                buttonName = POPUP_BUTTON_STR_BACK_DSAJS201;
                                posID = PosID_DSAJS202_Back_DSAJS201;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //QR見分時原券検索API
                        case "AI-420":
                            // As with -91, AI-420 ignores the screen state and shows its own
                            // dialog directly.
                            BusinessErrornDialog_HighLoadError(POPUP_BUTTON_STR_BACK_DSAJS201, "ホーム画面に戻る", PosID_DSAJS202_Back_DSAJS201, PosID_DSAJS202_Return_Home);
                            return;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            return;
                    }
                    BusinessErrornDialog_HighLoadError(buttonName, "ホーム画面に戻る", posID, PosID_DSAJS202_Return_Home);
                    break;
                // The service-failure code (-1) is handled locally only when dtcIfData.Ans equals
                // "3"; for every key, any other answer goes to the base handler. Example: AI-421
                // with parent DSAJS302 and Ans "3" gives the retry button, while the same parent
                // with any other Ans gets base handling.
                case WEBAPI_ERR_TICKET_SERVICE:
                    switch (aApiKey)
                    {
                        case "AI-421":
                            if (dtaScrStt.TransitionParent == "DSAJS201" && dtcIfData.Ans == "3")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else if (dtaScrStt.TransitionParent == "DSAJS302" && dtcIfData.Ans == "3")
                            {
                                buttonName = "再試行";
                                posID = PosID_DSAJS202_Retry_Send_AI_KEY_421;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //不正QR検知API
                        case "AI-007":
                            if (dtaScrStt.TransitionParent == "DSAJS201" && dtcIfData.Ans == "3")
                            {
                                buttonName = GetSyosaiSeniId() == "DSAJS201" ? POPUP_BUTTON_STR_BACK_DSAJS201 : string.Empty;
                                posID = GetSyosaiSeniId() == "DSAJS201" ? PosID_DSAJS202_Back_DSAJS201 : PosID_DSAJS202_Return_Home;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                            break;
                        //QR見分時原券検索API
                        case "AI-420":
                            // AI-420 ignores the parent here and depends on Ans alone.
                            if (dtcIfData.Ans == "3")
                            {
                                BusinessErrornDialog_JRTicketServiceError(POPUP_BUTTON_STR_BACK_DSAJS201, "ホーム画面に戻る", PosID_DSAJS202_Back_DSAJS201, PosID_DSAJS202_Return_Home);
                                return;
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                                return;
                            }
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            return;
                    }
                    // Only the AI-421 and AI-007 breaks reach this call.
                    BusinessErrornDialog_JRTicketServiceError(buttonName, "ホーム画面に戻る", posID, PosID_DSAJS202_Return_Home);
                    break;
                // Error codes outside the four listed keep the base class behaviour unchanged.
                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        /// <summary>
        /// サーバー営業日付取得処理のコールバック処理
        /// 
        /// 処理概要: 
        ///     サーバー営業日付取得処理呼び出しイベントを発行する
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            // Raises the event rather than running the next step inline, so whatever handles
            // EVT_CALLBACK_GET_SVDATE_PROCESS decides what follows.
            ViewModelSelfEvent(EVT_CALLBACK_GET_SVDATE_PROCESS);
        }

        /// <summary>
        /// URL暗号化処理のコールバック処理
        /// 
        /// 処理概要: 
        ///     URL暗号化処理呼び出しイベントを発行する
        /// </summary>
        private void CallBackGetUrlEncryptionProcessing()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_URL_ENCRYPTION_PROCESS);
        }

        /// <summary>
        /// 購入履歴一覧取得処理
        /// 
        /// 処理概要: 
        ///     1.次の処理を呼び出す。
        /// </summary>
        private void CallBackPurchaseHistoryListProcessing()
        {
            // Like the other callbacks here, this only raises an event. The matching event handler
            // does the work, for example CallBackPurchaseHistoryListProcess-style filtering.
            ViewModelSelfEvent(EVT_CALLBACK_PURCHASE_HISTORY_LIST_PROCESS);
        }

        /// <summary>
        /// 分散インフォ取得
        /// 
        /// 処理概要:
        ///     1.次の処理を呼び出す
        /// </summary>
        private void CallBackGetReservationDetailsProcessing()
        {
            ViewModelSelfEvent(EVT_CALLBACK_GET_RESERVATION_DETAILS_PROCESS);
        }

        #endregion

        #region "public メソッド"

        /// <summary>
        /// URL生成
        /// 
        /// 処理概要: 
        ///     URL暗号化情報を設定する
        /// </summary>
        public void CreateBrowserURL()
        {
            // Only fills the encryption data. GetUrl later reads the result from
            // DtaEncrypt.ResponseUrl.
            SetDtaEncrypt();
        }

        /// <summary>
        /// URLパラメーターを分割する共通処理
        /// </summary>
        private List<string> SplitString()
        {
            // Takes the first URL setting named DSAJS202-IF-GuideWeb. FirstOrDefault returns null
            // when no setting has that name, and the Paramter access below would then throw, so
            // the setting must exist.
            var urlSetting = localDataStore.GetDataStore<DtcMdparam>().UrlSettings.Where(x => x.Name == "DSAJS202-IF-GuideWeb").FirstOrDefault();
            List<string> result = new List<string>();
            // ?と&を除去し、"={}"で分割
            string[] separators = { "={}" };
            // Removing ? and & leaves the names joined by ={} markers. Example: ?a={}&b={} becomes
            // a={}b={}, which splits into a, b and a trailing empty string.
            // StringSplitOptions.None keeps that last entry, so the list is one longer than the
            // parameter count when the text ends with ={}.
            string[] parts = urlSetting.Paramter.Replace("?", "").Replace("&", "").Split(separators, StringSplitOptions.None);
            result.AddRange(parts);
            return result;
        }
        /// <summary>
        /// 遷移元画面から工程を分岐するための処理
        /// </summary>
        /// <returns></returns>
        public string GetPreviousScreenId()
        {
            // Returns null when no screen state is stored, whereas the error handler dereferences
            // the store directly.
            return localDataStore.GetDataStore<DtaScrStt>()?.TransitionParent;
        }

        /// <summary>
        /// 詳細画面への遷移元画面IDを取得
        /// </summary>
        /// <returns></returns>
        private string GetSyosaiSeniId()
        {
            // Also returns null when no screen state is stored. The error handler compares the
            // result with DSAJS201, so a null here selects the home position.
            return localDataStore.GetDataStore<DtaScrStt>()?.SyosaiSeniId;
        }

        /// <summary>
        /// コメントコードを渡すと、コメント文が返ってくる
        /// </summary>
        /// <param name="aId">コメントコード</param>
        /// <returns></returns>
        private string GetCommentCode(string aId)
        {
            // Looks up message text by comment ID from CommentSetting. Other methods here call
            // GetCommentStore directly with IDs such as 018080.
            return localDataStore.GetDataStore<CommentSetting>().GetCommentStore(aId);
        }

        /// <summary>
        /// 暗号化済みURLを取得
        /// </summary>
        /// <returns></returns>
        private string GetUrl()
        {
            return localDataStore.GetDataStore<DtaEncrypt>().ResponseUrl;
        }

        /// <summary>
        /// 予約区分の判定する
        /// </summary>
        /// <returns></returns>
        private string JudgeYoyakuKbn()
        {
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            var dtaNaDtil = localDataStore.GetDataStore<DtaNadtil>();

            // The tests run in order and the first match wins. TicketListReqUkeNo is compared with
            // string.Empty, so a null value counts as non-empty and gives "1". Example: an empty
            // number with kind "4" fails the first two tests and returns "2". A non-empty number
            // with kind "2" returns "1", because the second test comes first.
            if (dtaScrStt.TicketListReqUkeNo == string.Empty && dtaNaDtil.YoyakujtKbn == "0")
            {
                return "0";
            }
            else if (dtaScrStt.TicketListReqUkeNo != string.Empty || dtaNaDtil.YoyakujtKbn == "1" || dtaNaDtil.YoyakujtKbn == "3")
            {
                return "1";
            }
            else if (dtaNaDtil.YoyakujtKbn == "2" || dtaNaDtil.YoyakujtKbn == "4")
            {
                return "2";
            }
            // Any other combination returns an empty string, for example an empty number with kind
            // "5".
            return string.Empty;
        }

        /// <summary>
        /// 次工程確認
        /// 
        /// 処理概要: 
        ///     次の工程の要否を確認する
        /// 
        /// 入出力：
        ///     - dataStore[DtaNadtil(分散インフォ取得結果）]
        /// <returns> 予約情報がない場合はコメント文、それ以外は空文字 </returns>
        /// </summary>
        public string CheckNextProcess()
        {
            string commentMsg = string.Empty;
            var dtaNaDtil = localDataStore.GetDataStore<DtaNadtil>();
            // ひとつもない場合
            if (dtaNaDtil == null || dtaNaDtil.Reservations == null || dtaNaDtil.Reservations.Length < 1)
            {
                // A missing store, a null array and an empty array are treated the same way. The
                // state is recorded under the key CheckNextProcess and the text for comment 018080
                // is returned; an empty return value means the flow continues.
                SetDtaScrStt("CheckNextProcess");
                commentMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018080");
            }
            return commentMsg;
        }

        /// <summary>
        /// ご利用できない内容判定処理
        /// 
        /// 処理概要: 
        ///     ご利用できない内容かを判定する
        /// 
        /// 入出力：
        ///     - dataStore[DtaNAHtry, DtaTKHtry, DtaNadtil]
        /// <returns> 利用できない場合_false_ </returns>
        /// <returns> 利用できる場合_true_ </returns>
        /// </summary>
        public bool CheckNotAvailableAppProcess()
        {
            // Runs two separate checks on the same DtaNadtil. If either returns "1" the flow
            // stops, so the method returns true only when neither does.
            var checkNotAvailableData = SubFunction.BizComParts37_CheckNotAvailableAppForListData(
                localDataStore.GetDataStore<DtaNAHtry>(), localDataStore.GetDataStore<DtaTKHtry>(), localDataStore.GetDataStore<DtaNadtil>());
            var checkNotAvailable = Functions.CheckNotAvailableApp(localDataStore.GetDataStore<DtaNadtil>());
            if (checkNotAvailableData == "1" || checkNotAvailable == "1")
            {
                // The screen state is recorded only on the unavailable path, so a true result
                // leaves DtaScrStt untouched.
                SetDtaScrStt("CheckNotAvailableAppProcess");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        ///前払い券を複数枚購入したかを判定する
        /// 
        /// 処理概要: 
        ///     前払い券を複数枚購入したかを判定する
        /// 
        /// 入出力：
        ///     - dataStore[DtaNadtil(分散インフォ取得結果）]
        /// </summary>
        public bool CheckTicketLessAdvanceMultipleData()
        {
            var ticketLessMultipleFlag = Functions.CheckTicketLessMultiple(
                localDataStore.GetDataStore<DtaNadtil>());
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Both conditions are required: a non-empty request number and the multiple flag "1".
            // Example: flag "1" with an empty number returns false and raises no event.
            if (!string.IsNullOrEmpty(dtaScrStt.TicketListReqUkeNo) && ticketLessMultipleFlag == "1")
            {
                // A newly constructed DtaTAMilt is stored before the history event, so the
                // callback writes its filtered lists into a fresh store.
                localDataStore.SetDataStore(new DtaTAMilt());
                ViewModelSelfEvent(EVT_CALL_GET_PURCHASE_HISTORY_LIST_PROCESS);
                // True tells the caller that the flow now continues through the purchase history
                // event, not through the normal display path.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 購入履歴一覧取得のコールバック処理
        /// 
        /// 処理概要: 
        ///     次の処理を呼び出す
        /// 
        /// 入出力：
        ///     - dataStore[DtaScrStt（(I)画面状態IF）]
        ///     - dataStore[DtaTKHtry（(I)特急券購入履歴情報取得結果格納領域）]
        ///     - dataStore[DtaNAHtry（(I)乗車券購入履歴情報取得結果格納領域）]
        ///     - dataStore[DtaTAMilt（(O)購入履歴表示情報退避領域）]
        /// </summary>
        private void CallBackPurchaseHistoryListProcess()
        {
            // The request number that CheckTicketLessAdvanceMultipleData required to be non-empty
            // is the filter key for both histories. The reservation list and the contents-of-use
            // list are stored by two SetDtaTAMilt calls, each passing null for the other argument.
            // When a source array is null, the ?. chain yields a null list. DtaNAHtry is read
            // without ?. and DtaTKHtry with it. The screen is then shown by a direct call, not
            // through an event.
            string targetKey = localDataStore.GetDataStore<DtaScrStt>().TicketListReqUkeNo;

            //申込受付番号から対象の購入履歴一覧を取得する
            List<Reservation> rsvFilteredList =
                localDataStore.GetDataStore<DtaNAHtry>().Reservations?
                    .Where(x => x.ReqUkeNo == targetKey).ToList();
            //購入履歴一覧を保持する
            SetDtaTAMilt(rsvFilteredList, null);

            //申込受付番号から対象の購入履歴一覧を取得する
            List<ContentsOfUse> cuuFilteredList =
                localDataStore.GetDataStore<DtaTKHtry>()?.ContentsOfUses?
                    .Where(x => x.ReqUkeNo == targetKey).ToList();
            //購入履歴一覧を保持する
            SetDtaTAMilt(null, cuuFilteredList);

            //画面表示処理
            ShowTicketDetailsScreen();
        }

        /// <summary>
        /// 次の工程へ連携（画面表示）
        /// 
        /// 処理概要: 
        ///     次の工程へ連携する
        /// 
        /// 入出力：
        ///     - dataStore[DtaNadtil(分散インフォ取得結果）]		
        ///     - dataStore[DtaScrStt(申込一覧画面状態IF)]		
        ///     - dataStore[PushNoticeReadManage(通知管理テーブル)]		
        ///     - dataStore[DtaRRInfo(一覧RR情報退避領域)]
        /// </summary>
        public void ShowTicketDetailsScreen()
        {
            // The notice table is updated only when it exists. Whatever happens there, the screen
            // state, DtaRRInfo and the update event always follow.
            var pushNoticeList = localDataBase.GetDataTable<PushNoticeReadManage>();
            var dtaNADtil = localDataStore.GetDataStore<DtaNadtil>();
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            if (pushNoticeList != null)
            {
                // This chain chooses the key for PushTableProcess. Kinds 3 and 4 use PnrRef, or
                // GetPnrReference when PnrRef is empty. Kind 5 uses JiukeNo, or YaukeNo when
                // JiukeNo is empty. Every other case uses PnrRef only on screen IDs DSAJS202_01
                // and DSAJS202_14. Example: kind 5 with both numbers empty falls to the last
                // branch and updates notices only on those two screens.
                if (dtaNADtil.YoyakujtKbn == "3" || dtaNADtil.YoyakujtKbn == "4")
                {
                    string pnrRef = dtaNADtil.PnrRef;

                    if (string.IsNullOrEmpty(pnrRef))
                    {
                        pnrRef = GetPnrReference(dtaNADtil);
                    }

                    PushTableProcess(pushNoticeList, pnrRef);
                }
                else if (dtaNADtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(dtaNADtil.JiukeNo))
                {
                    PushTableProcess(pushNoticeList, dtaNADtil.JiukeNo);
                }
                else if (dtaNADtil.YoyakujtKbn == "5" && !string.IsNullOrEmpty(dtaNADtil.YaukeNo))
                {
                    PushTableProcess(pushNoticeList, dtaNADtil.YaukeNo);
                }
                else 
                {
                    if (dtaScrStt.ScreenId == "DSAJS202_01")
                    {
                        PushTableProcess(pushNoticeList, dtaNADtil.PnrRef);
                    }
                    else if (dtaScrStt.ScreenId == "DSAJS202_14")
                    {
                        PushTableProcess(pushNoticeList, dtaNADtil.PnrRef);
                    }
                }
            }
            // The state and RR info are written before EVT_UPDATE_VIEW is raised, so the view
            // refresh sees both stores already set.
            SetDtaScrStt("ShowTicketDetailsScreen");
            SetDtaRRInfo();
            ViewModelSelfEvent(EVT_UPDATE_VIEW);
        }

        /// <summary>
        /// 次の工程へ連携（画面表示） From Second Screen
        /// 
        /// 処理概要: 
        ///     次の工程へ連携する
        /// 
        /// 入出力：
        ///     - dataStore[DtaScrStt(申込一覧画面状態IF)]
        /// </summary>
        public void ShowTicketDetailsFromSecondScreen()
        {
            // Skips the notice table and DtaRRInfo, and refreshes only the screen state and the
            // view.
            SetDtaScrStt("ShowTicketDetailsFromSecondScreen");
            ViewModelSelfEvent(EVT_UPDATE_VIEW);
        }

        /// <summary>
        /// 乗車日選択
        /// 
        /// 処理概要: 
        ///     選択された乗車日が空かどうか確認
        /// 入出力：
        ///     - dataStore[DtaScrStt(申込一覧画面状態IF)] 
        /// </summary>
        public bool IsEmptySelectRideDate()
        {
            // A null or empty SelectRideDate both count as no date chosen.
            return string.IsNullOrEmpty(localDataStore.GetDataStore<DtaScrStt>().SelectRideDate);
        }

        /// <summary>
        /// 払い戻し内容確認か取消内容確認かを判定する処理
        /// 
        /// 処理概要: 
        ///     決済状態から払い戻しか取消かを判定し、画面状態を設定する。
        /// </summary>
        private void JudgeRefundOrCancellation()
        {
            // 払い戻しの場合
            string status = Functions.GetSettlementStatus(localDataStore.GetDataStore<DtaNadtil>(), _kiboNo);
            // Settlement status "2" or "3" takes the refund route. Any other status, including
            // null, takes the cancellation route, which only sets the screen state.
            if (status == "2" || status == "3")
            {
                SetDtaRLInfo("JudgeRefundOrCancellation");
                // TransitionParent is read before SetDtaScrStt runs, so the operation log receives
                // the value held before that update.
                var transitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
                SetDtaScrStt(EVT_JUDGE_REFUND_PROCESS);
                SetDtcIfdataOpeLogJudgeRefundOrCancellation(transitionParent);
            }
            else
            {
                SetDtaScrStt(EVT_JUDGE_CANCELLATION_PROCESS);
            }
        }

        /// <summary>
        /// シェアディング処理
        /// 
        /// 処理概要: 
        ///     連携された内容の処理を実行する。
        /// </summary>
        public void OnShareProcessing(ApInformation arg)
        {
            // 共通引継ぎ情報（分散インフォ取得結果）、分散インフォ取得結果
            SetDtuComown();

            // A result of 0 from RouteSharedApplicationInformation is the failure case; any other
            // value leaves the method without further action. SetDtuComown runs first because the
            // routing call reads DtuComown from the store.
            if (Functions.RouteSharedApplicationInformation(localDataBase.GetDataTable<Daterelation>(), localDataStore.GetDataStore<DtuComown>(), arg.CoopPgKey) == 0)
            {
                SetDtaScrStt("OnShareProcessing");
                var errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018089");
                // The alert runs on a thread-pool task, so OnShareProcessing returns without
                // waiting for it.
                Task.Run(() =>
                {
                    this.ShowErrorCodeDisplayAlert(errMsg);
                });
            }
        }

        /// <summary>
        /// 外部アプリ連携(カレンダー登録)
        /// </summary>
        private void OpenExternalAppEventCalendarProcessing()
        {
            // 共通引継ぎ情報（分散インフォ取得結果）、分散インフォ取得結果
            SetDtuComown();
            // When there are no reservations or sections, the defaults stay in place: default
            // DateTime values and an empty title and place.
            var dtuComown = localDataStore.GetDataStore<DtuComown>();

            //イベントの予定時間（開始）
            var startDt = new DateTime();
            //イベントの予定時間（終了）
            var endDt = new DateTime();
            //イベントのタイトル
            var eventMsg = string.Empty;
            //予定の場所
            var placeName = string.Empty;

            //予約領域を編集する
            string commBuf = Functions.EditCmReservationInfo(localDataBase.GetDataTable<Daterelation>(), dtuComown);

            //出発時刻取得
            if (dtuComown.Reservations != null && dtuComown.Reservations.Length > 0)
            {
                // Start time, title and place come from the first section of the first
                // reservation. The end time comes from the last section of the last reservation,
                // so a trip with several legs runs from the first departure to the final arrival.
                if (dtuComown.Reservations[0].Sections != null && dtuComown.Reservations[0].Sections.Length > 0)
                {
                    //開始時刻
                    startDt = Functions.StringToDateTime(dtuComown.Reservations[0].Sections[0].DateTimeOfUse);
                    //タイトルメッセージを作る
                    eventMsg = dtuComown.Reservations[0].Sections[0].TrainMei + "/" + dtuComown.Reservations[0].Sections[0].DepartEki + "駅→" + dtuComown.Reservations[0].Sections[0].ArrivalEki + "駅/";
                    if (dtuComown.Reservations[0].Sections[0] != null)
                    {
                        // This loop runs exactly once. Seats are added only when the facility is
                        // not the free type and at least one seat exists.
                        for (int i = 0; i < 1; i++)
                        {
                            //座席指定ありの場合
                            if (eFacilityType.Free.EnumToString() != dtuComown.Reservations[0].Sections[0].Facility.SetsubiSbt &&
                                dtuComown.Reservations[0].Sections[0].Seats != null &&
                                dtuComown.Reservations[0].Sections[0].Seats.Length > 0)
                            {
                                // The car number comes from the first seat only, and then each
                                // seat adds its block number and row. Example: seats with car 7,
                                // block 3, row A and block 4, row B append 7, SEAT_GOSHA, then
                                // 3番A席、4番B席.
                                eventMsg += dtuComown.Reservations[0].Sections[0].Seats[0].GsNo.ToString() + SEAT_GOSHA;
                                for (int j = 0; j < dtuComown.Reservations[0].Sections[0].Seats.Length; j++)
                                {
                                    if (j > 0)
                                    {
                                        eventMsg += "、";
                                    }
                                    eventMsg += dtuComown.Reservations[0].Sections[0].Seats[j].BlockNo.ToString() + "番" + dtuComown.Reservations[0].Sections[0].Seats[j].Retsu + "席";
                                }
                            }
                        }
                    }
                    //予定の場所
                    placeName = dtuComown.Reservations[0].Sections[0].DepartEki;
                }
                //最終の到着時刻
                if (dtuComown.Reservations.Last().Sections != null && dtuComown.Reservations.Last().Sections.Length > 0)
                {
                    // If the last reservation has no sections, endDt keeps its default even when a
                    // start time was set.
                    endDt = Functions.StringToDateTime(dtuComown.Reservations.Last().Sections.Last().DateTimeOfArrival);
                }
            }
            //外部連携呼び出し
            Action<EventLinkageFunction.CalendarLinkErrorType> onError = (errType) =>
            {
                // Uses the same state key as OnShareProcessing. The error type selects the comment
                // ID through CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST, and the alert again runs on
                // a background task.
                SetDtaScrStt("OnShareProcessing");
                var errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(Constant.CALENDAR_LINK_ERROR_TYPE_COMMENT_ID_LIST[errType]);
                Task.Run(() =>
                {
                    this.ShowErrorCodeDisplayAlert(errMsg);
                });

            };
            // commBuf, built by EditCmReservationInfo, is passed along with the times, title and
            // place. Failures reach this method only through onError.
            EventLinkageFunction.EventLink(startDt, endDt, eventMsg, commBuf, placeName, onError);
        }

        /// <summary>
        /// お気に入り情報の登録
        /// 
        /// 処理概要: 
        ///     下記の処理を呼び出す。
        /// </summary>
        private void FavoriteRegisterProcess()
        {
            // FavFlg "1" means the favourite is already registered, so nothing is stored, logged
            // or raised.
            if (localDataStore.GetDataStore<DtaScrStt>().FavFlg == "1")
            {
                //お気に入り登録済みの場合は処理しない
                return;
            }
            var maxFavoritesNum = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("MaxInsertFavoritesListNum");
            var dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();

            // The limit applies only when the setting value, the store and its list all exist.
            // Example: a limit of "10" with 10 stored favourites rejects the new one, while 9 lets
            // it through. Unlike the share paths, this alert is called directly, not through
            // Task.Run.
            if (dtuSdfvrt != null && maxFavoritesNum != null
                && dtuSdfvrt.FavoriteDatas != null
                && dtuSdfvrt.FavoriteDatas.Length >= Functions.ToInt(maxFavoritesNum))
            {
                //登録数オーバー
                SetDtaScrStt("FavoriteRegisterProcess");
                //コメントを渡す
                var errMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018070");
                ShowErrorCodeDisplayAlert(errMsg);
                return;
            }
            // バックアップ
            localDataStore.BackupDataStore();
            // 操作ログ設定
            SetDtcIfdataOpeLogFavoriteRegisterProcess();

            // お気に入り情報設定
            SetDtuSdfvrt();
            // The order is backup first, then the operation log and the new favourite, then
            // clearing DtcIfdata while keeping the operation log. Only after that is the
            // maintenance event raised, so its handler sees the new favourite and the kept log.
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // 装置内アプリお気に入り情報追加メンテナンス処理を呼び出す。
            ViewModelSelfEvent(EVT_CALL_DEVICE_APP_FAVORITE_INFO_MAINTE_PROCESS);
        }
        #endregion
    }
}
