/*
 * Decides which Web API this confirm screen calls when it starts, based on the screen state in
 * localDataStore, then routes the result. Each call clears DtcIfdata and passes a callback to
 * _modelInstance. After the member-number check, the screen either moves to the member-number
 * input screen or runs further checks that may show an alert, and otherwise builds the page entity
 * in ShowInitScreen. The same file handles the tab-tap, seat-change and security-code events, the
 * confirm and cancel-application flows, and the tab navigation after a cancel. Methods share state
 * through stores such as DtaScrStt, DtaNadtil and DtuSdfvrt, and through single-use parameter
 * fields that are reset to null after their event runs.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Mopups.Pages;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112
{
    /// <summary>
    /// この画面のDataContextオブジェクトモデルクラス
    /// </summary>
    /// <remarks>
    /// 当クラスは<see cref="ViewModelBase"/>の派生クラスです。
    /// 当クラスでは以下の機能を提供します。
    ///  ・本画面のデータ連結および入力チェック
    ///  ・本画面のView要素操作処理
    ///  ・本画面のUI要素イベント処理
    ///  ・本画面のUI要素イベント処理
    ///  ・本画面のWEBサービス呼び出し処理
    ///  ・本画面の遷移
    /// </remarks>
    public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        #region メソッド定義
        #region 共通メソッドの定義

        /// <summary>
        /// 予約者情報入力確認_予約申込人数とオートキュー会員番号1～12の項目個数の比較
        /// </summary>
        /// <param name="yoyakuCnt">予約申込人数の数</param>
        /// <returns>予約申込人数とDtuSdfvrtオートキュー会員番号の項目数が同じの場合はtrue 値がない項目がある場合はfalse</returns>
        private bool IsSameYoyakuCntAndSettingOtokyuMenberCntByDtuSdfvrt(int yoyakuCnt)
        {
            // First throws InvalidOperationException if no favorite has an Id equal to
            // DtaScrStt.FavoritNo, so a favorite must already be selected when this check runs.
            FavoriteData item = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas.First(x => x.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo);
            // Reflection reads the member-number properties by the names in
            // DtuSdfvrtOtokyuNoPropertyNameList, so every name there must be a property of
            // FavoriteData.
            Type type = typeof(FavoriteData);
            int cnt = 0;
            // Names are visited in list order. The "as string" cast turns a non-string property
            // value into null, which counts as empty.
            foreach (string propertyName in DtuSdfvrtOtokyuNoPropertyNameList)
            {
                //オートキュー会員番号の値が取得できない場合ループを抜ける
                if (string.IsNullOrEmpty(type.GetProperty(propertyName).GetValue(item) as string))
                {
                    // Stops at the first missing number, so only a leading run of filled values
                    // counts. For example, values "A", "B", "", "C" give a count of 2, and the
                    // later "C" is never counted.
                    break;
                }
                cnt++;
            }

            // True only on an exact match. With yoyakuCnt 3 and the example above (count 2) the
            // result is false. With yoyakuCnt 2 it is true even though a fourth number is filled.
            return yoyakuCnt == cnt;
        }

        /// <summary>
        /// オートキュー会員番号チェック処理が必要なビューページの種別かチェックする
        /// </summary>
        /// <returns>オートキュー会員番号チェック処理が必要な場合はTrue、必要ない場合はFalse</returns>
        private bool DoOtokyuCheck()
        {
            // Starts as false so that every ViewPageType not listed below, including FreeTicket
            // and the settlement, refund and cancel types, skips the member-number check.
            bool doOtokyuCheck = false;
            //受付画面引渡し画面区分の値によってオートキュー会員番号チェック処理を実行するか判定する
            switch (ViewPageType)
            {
                // The six listed types fall through to a single assignment, and all of them
                // require the check.
                case ViewPageType.NormalEntry://通常入場
                case ViewPageType.QuickReservation://クイック予約（速達予約）
                case ViewPageType.AdvanceReception://事前受付
                case ViewPageType.NightReception://夜間受付
                case ViewPageType.RideChangeDatetime://乗車日時変更予約登録
                case ViewPageType.RideChangeDatetimeFukuroOnly:// 乗車日変更予約登録（次回分のみ）
                    doOtokyuCheck = true;
                    break;
                default:
                    break;
            }
            return doOtokyuCheck;
        }

        /// <summary>
        /// オートキュー会員の選択があるかどうか判別する処理
        /// </summary>
        /// <returns>オートキュー会員の選択がある場合：True オートキュー会員の選択がない場合：False</returns>
        private bool IsSelectOtokyu()
        {
            // Only the two constant SelectOtokyuSyoKbn values count as a selection. Any other
            // value, including null, returns false.
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            return scrStt.SelectOtokyuSyoKbn == DTASCRSTT_SELECTOTOKYUSYOKBN_MIDDLE ||
				scrStt.SelectOtokyuSyoKbn == DTASCRSTT_SELECTOTOKYUSYOKBN_ZIPANGU;
        }

        /// <summary>
        /// オートキュー会員番号チェック結果判定処理
        /// </summary>
        private void CallBackOtokyuMenberNoCheckProcess()
        {
            //予約申込_オートキュー会員番号チェック結果情報
            //API呼び出し成功時の処理
            DtaOKKrst dtaOKKrst = localDataStore.GetDataStore<DtaOKKrst>();

            //判定結果が0：正常以外をある場合
            if (dtaOKKrst.OtokyuKaiinNos.Any(x => x.HanteiKbn != "0"))
            {
                //遷移：オートキュー会員番号入力画面【9.3】
                TransferDSAJS111();
            }
            else
            {
                //API実行後の遷移処理
                CallBackAfterProcess();
            }
        }

        /// <summary>
        /// オートキュー会員番号入力画面への遷移処理
        /// </summary>
        private void TransferDSAJS111()
        {
            //AS-5807 起点画面退避値クリア対象外改修 2024/11/27 START
            //起点画面退避値退避（【9.3】大人休日俱楽部会員番号入力画面）
            SetDtaScrSttTransitionParent();
            //AS-5807 起点画面退避値クリア対象外改修 2024/11/27 END
            //遷移：オートキュー会員番号入力画面【9.3】
            // 画面遷移
            _ = navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS111.InputAdultHolidayClubMembershipNumberPageViewModel>();
        }

        /// <summary>
        /// WebAPI呼び出し（オートキュー会員番号チェック出力）完了後処理
        /// </summary>
        private void CallBackAfterProcess()
        {
            //AS-5807 起点画面退避値クリア対象外改修 2024/11/27 START
            //起点画面退避値退避（【9.3】大人休日俱楽部会員番号入力画面）
            SetDtaScrSttTransitionParent();
            //AS-5807 起点画面退避値クリア対象外改修 2024/11/27 END
            //予約申込用画面情報
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            //出発時間の確認処理
            //お気に入り情報を取得し出発時間をセットする
            //受付名称：DSAJS005、お気に入り指定
            //空席情報照会、発着地毎空席情報照会で検索した、もしくはお気に入りから変遷してきた場合の
            //出発時間をエンティティにセットである
            //運行区分が「3」の時に出発日時の確認を行なう
            if (scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE)
            {
                //5.2.019　問合せ番号：1550、1552修正対応
                //お気に登録した出発時間に変更があった場合は処理をを中断する
                //検索条件の出発時間とお気に入り登録している出発時間が一致しない場合
                //お気に入り用画面情報
                DtuSdfvrt dtuSdfvrt = localDataStore.GetDataStore<DtuSdfvrt>();
                // Reads the favorite's stored departure time and the first route's departTHHMM.
                // Each First throws if no favorite matches FavoritNo or if RouteInfos is empty.
                string departTHHMMSS = dtuSdfvrt.FavoriteDatas.First(x => x.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo).DepartureTime;
                string departTHHMM = localDataStore.GetDataStore<DtaRSRute>().RouteInfos.First().departTHHMM;
                // Takes the first four characters of the stored time and compares them with
                // departTHHMM. For example, "083000" becomes "0830" and matches a route time of
                // "0830". A stored time shorter than four characters throws
                // ArgumentOutOfRangeException.
                if (departTHHMMSS.Substring(0, 4) != departTHHMM)
                {
                    // The alert text comes from CommentSetting by message key, not from a literal
                    // in this file.
                    string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018039");
                    // ShowInitScreen is handed to the dialog instead of being called here, so on
                    // this path building the page is left to the dialog's callbacks.
                    PopUpAlertDlog alert = new PopUpAlertDlog(string.Empty, message, "OK", ShowInitScreen, ShowSystemAlertDialog);

                    // Dispatch queues the popup push on the UI thread. The lambda is not awaited,
                    // so this method continues before the popup appears.
                    Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                    {
                        await MopupService.Instance.PushAsync(alert);
                    });
                    // Returning here skips the refund check below and the direct ShowInitScreen
                    // call.
                    return;
                }
            }

            //取消請求情報情報
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            //払戻区分が8のデータを取得する
            RefundSection dtaRfrsltRfrSec = localDataStore.GetDataStore<DtaRfrslt>().RefundSections?.Where(x => x.HaraimodoshiKbn == "8").FirstOrDefault();
            //業務区分が5で、予約システム区分が13で、対象の払戻情報が存在し、
            //金額ポイントが0より大きい場合は共通アラートダイアログを表示する
            if (scrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HARAIMODOSI &&  
                dtaNadtil.YkmSystemId == "13" && dtaRfrsltRfrSec != null && dtaRfrsltRfrSec.KingakuPoint > 0)
            {
                // This branch needs all four conditions: refund business, YkmSystemId "13", a
                // refund section with HaraimodoshiKbn "8", and KingakuPoint above zero. For
                // example, a KingakuPoint of 0 falls through to ShowInitScreen. If RefundSections
                // is null, the ?. operator yields null and the condition fails.
                string message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018174");
                // Same alert pattern as the departure-time case, with a different message key and
                // the same two callbacks.
                PopUpAlertDlog alert = new PopUpAlertDlog(string.Empty, message, "OK", ShowInitScreen, ShowSystemAlertDialog);

                // Again only queued on the UI thread and not awaited, so the return below runs
                // right away.
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await MopupService.Instance.PushAsync(alert);
                });
                // Skips the direct ShowInitScreen call, leaving page setup to the dialog as in the
                // departure-time branch.
                return;
            }
            // Reached only when neither alert was shown, so the page entity is built at once.
            ShowInitScreen();
        }

        /// <summary>
        /// 画面起動処理
        /// </summary>
        private void ShowInitScreen()
        {
            //画面データ用一時保存クラスを作成
            ConfirmSubscriptionPageEntity entScreenDataTmp = new ConfirmSubscriptionPageEntity();

            //上部注意書き
            SetTopCautionText(entScreenDataTmp);

            #region 取得データを画面エンティティにセット
            //受付画面引渡し画面区分の値によってDataContextにセットする情報を切り分けます
            switch (ViewPageType)
            {
                // The search-based entry types fill the entity from DtaRSRute.
                case ViewPageType.NormalEntry://通常入場
                case ViewPageType.FreeTicket://チケットレス
                case ViewPageType.AdvanceReception://事前受付
                case ViewPageType.AdvanceTicketless://事前チケットレス
                case ViewPageType.NightReception://夜間受付
                case ViewPageType.RideChangeDatetime://乗車日時変更予約登録
                    //検索受付で取得する情報を画面エンティティにセット
                    SetPageEntityByDtaRSRute(entScreenDataTmp);
                    break;
                // Quick reservation reads DtaRSRute through a separate setter instead of the
                // shared one above.
                case ViewPageType.QuickReservation:
                    //クイック予約専用で使用するDtaRSRuteの情報を画面エンティティにセット
                    SetQuickPageEntityByDtaRSRute(entScreenDataTmp);
                    break;
                // The next-trip-only date change has its own setter.
                case ViewPageType.RideChangeDatetimeFukuroOnly:
                    //乗車日変更予約登録（次回分のみ）の情報を画面エンティティにセット
                    SetRideChangeDatetimeFukuroOnlyPageEntity(entScreenDataTmp);
                    break;
                // Settlement, seat change, credit, refund, cancel and the early-priority zawari
                // seat-change and refund types all fill the entity from DtaNadtil.
                case ViewPageType.liquidation: //精算
                case ViewPageType.RideChangeSeat:
                case ViewPageType.RideChangeSeatQuick:
                case ViewPageType.CreditAdvanceReception: //未精算定期利用（事前受付）
                case ViewPageType.CreditAdvanceTicketless: //未精算定期利用（事前チケットレス）
                case ViewPageType.CreditNightReception: //未精算定期利用（夜間受付）
                case ViewPageType.Refund: //払戻
                case ViewPageType.CancelAdvanceReception: //取消（事前受付）
                case ViewPageType.CancelAdvanceTicketless: //取消（事前チケットレス）
                case ViewPageType.CancelNightReception: //取消（夜間受付）
                case ViewPageType.CancelUnliquidated: //取消（未清算）
                case ViewPageType.EarlyRideChangeSeatZawariAfter:
                case ViewPageType.EarlyRefundZawariBefore:
                case ViewPageType.EarlyRefundZawariAfter:
                    //精算・払戻で取得する情報を画面エンティティにセット
                    SetPageEntityByDtaNadtil(entScreenDataTmp);
                    break;
                // Early reservation reads from the early reservation result store.
                case ViewPageType.EarlyReservation: //早期優先発車 予約
                    //早期予約情報で取得する情報を画面エンティティにセット
                    SetPageEntityByDtaSokiRsRst(entScreenDataTmp);
                    break;
                // The before and after zawari date-change cases call the same setter through
                // separate case labels.
                case ViewPageType.EarlyRideChangeDatetimeZawariBefore:
                    //早期優先の乗車日変更情報で取得する情報を画面エンティティにセット
                    SetPageEntityByDtaSokiRsChgRst(entScreenDataTmp);
                    break;
                case ViewPageType.EarlyRideChangeDatetimeZawariAfter:
                    //早期優先の乗車日変更情報で取得する情報を画面エンティティにセット
                    SetPageEntityByDtaSokiRsChgRst(entScreenDataTmp);
                    break;
                // An unlisted ViewPageType leaves the entity with only the top caution text and
                // the credit card list set below.
                default:
                    break;
            }
            #endregion

            #region 固定数値入力項目
            //クレジットカード情報
            SetCreditInformationList(entScreenDataTmp);
            #endregion 固定数値入力項目

            //取得したデータを画面エンティティ変数にセットする
            EntScreenData = entScreenDataTmp;

            //選択タブ番号を初期化する
            EntScreenData.SelectedHopeTabNo = 1;

            //通信完了処理
            InitializeCommunicationCompleted(false, false);

            //elapsedTimeで通信完了までの時間を取得する
            PerformanceMeasurementDebugWriteLine();
        }

        /// <summary>
        /// ガイダンス文言を取得する
        /// </summary>
        /// <returns>ガイダンス文言</returns>
        private string GetGuidanceWord()
        {
            // Returns a fixed constant whatever the screen state.
            return Constant.str_Guidance_DSAJS112_2;
        }

        /// <summary>
        /// 画面で使用する情報を使用してWebAPIを呼び出し、呼び出し時に使用するAPIの判別値取得する
        /// </summary>
        /// <returns>WebAPI呼び出し判別値</returns>
        private InitApiCallType GetInitApiCallType()
        {
            //return値用変数
            InitApiCallType retInitApiCallType = InitApiCallType.NoCallApi;

            //受付画面引渡し情報
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Walks BusinessKbn, then ReservationKbn, then OperationMode or JoshahenkoKbn. For
            // example, business "1", reservation "0" and the favorite OperationMode give AI401.
            // Business "2", reservation "0", JoshahenkoKbn "2" and an OpCode other than the
            // reservation/free-ticket code give AI400. Any unmatched combination keeps NoCallApi.
            // This method never returns AI401AndAI423.
            switch (scrStt.BusinessKbn)
            {
                //業務区分：1の場合
                case "1":
                    //予約区分の値よって返却する判別値を切り分ける
                    switch (scrStt.ReservationKbn)
                    {
                        //予約区分 0
                        case "0":
                            //運行区分が1、3、4以外の場合はAPIの呼び出し判別を設定しない
                            if (scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION ||
                                scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE ||
                                scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_USE_POINT)
                            {
                                // Only the normal-application, favorite and point-use operation
                                // modes lead to AI401 for reservation "0".
                                retInitApiCallType = InitApiCallType.AI401;
                            }
                            break;
                        //予約区分 1
                        case "1":
                            //運行区分が1以外の場合APIを呼び出すかの判別を設定しない
                            if (scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION)
                            {
                                // Reservations "1", "2" and "3" each call an API only in the
                                // normal-application mode.
                                retInitApiCallType = InitApiCallType.AI403;
                            }
                            break;
                        //予約区分 2
                        case "2":
                            //運行区分が1以外の場合APIを呼び出すかの判別を設定しない
                            if (scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION)
                            {
                                retInitApiCallType = InitApiCallType.AI402;
                            }
                            break;
                        //予約区分 3
                        case "3":
                            //運行区分が1以外の場合APIを呼び出すかの判別を設定しない
                            if (scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION)
                            {
                                retInitApiCallType = InitApiCallType.AI411;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                //業務区分：2の場合
                case "2":
                    //予約区分の値よって返却する判別値を切り分ける
                    switch (scrStt.ReservationKbn)
                    {
                        //予約区分 0
                        case "0":
                            // For business "2", the DtaNadtil operation code decides between the
                            // ticket API and AI400 for both JoshahenkoKbn values.
                            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                            //操作コードが予約登録（予約またはフリーきっぷ）の場合チケット判断
                            bool isTiket = dtaNadtil.OpCode == DTANADTIL_OPCODE_YOYAKU_REGIST_RESERVATION_OR_FREE_TICKET;
                            //乗車変更区分毎にの処理判断する
                            switch (scrStt.JoshahenkoKbn)
                            {
                                // JoshahenkoKbn "1" picks AI403 for the ticket case and AI400
                                // otherwise. Any value other than "1" or "2" keeps NoCallApi.
                                case "1":
                                    if (isTiket)
                                        retInitApiCallType = InitApiCallType.AI403;
                                    else
                                        retInitApiCallType = InitApiCallType.AI400;
                                    break;
                                case "2":
                                    if (isTiket)
                                        retInitApiCallType = InitApiCallType.AI401;
                                    else
                                        retInitApiCallType = InitApiCallType.AI400;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        //予約区分 3
                        case "3":
                            //乗車変更区分毎にの処理判断する
                            switch (scrStt.JoshahenkoKbn)
                            {
                                // Reservation "3" maps JoshahenkoKbn "1" to AI412 and "2" to
                                // AI422, without checking the operation code.
                                case "1":
                                    retInitApiCallType = InitApiCallType.AI412;
                                    break;
                                case "2":
                                    retInitApiCallType = InitApiCallType.AI422;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                //業務区分：5の場合
                case "5":
                    // Business "5" ignores ReservationKbn and OperationMode entirely.
                    retInitApiCallType = InitApiCallType.AI423;
                    break;
                default:
                    break;
            }
            return retInitApiCallType;
        }

        /// <summary>
        /// 予約申込用_申込_予約関連情報取得API
        ///  WebApi「AI-401」を呼び出し部分
        /// </summary>
        private void CallApiResevationRelation()
        {
            //AI-401、AI-423呼出
            if (_initApiCallType == InitApiCallType.AI401AndAI423)
            {
                // _initCallApiId is written only in the combined AI401AndAI423 case. Otherwise the
                // field keeps whatever value it already had.
                _initCallApiId = "AI-401";
            }
            //画面情報
            SetDtaScreen();

            //受信用通信データ(申込_予約関連情報取得API)情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //初期化処理
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-401"], CallBackApiProcessing);
        }

        /// <summary>
        /// 事前予約申込_完了_事前予約申込結果情報取得API
        /// WebApi「AI-403」を呼び出し部分
        /// </summary> 
        /// <param name="initOrderHope">折返し乗車希望有りの場合はTrue</param> 
        private void CallApiJizenYoyakuMoshikomi(bool initOrderHope)
        {
            // Screen-state fields are set from initOrderHope before DtcIfdata is reset and the
            // call starts, so the request sees the flag.
            SetDtaScrSttByCallApiJizenYoyakuMoshikomi(initOrderHope);

            //受信用通信データ(事前予約申込完了事前予約申込結果情報_取得API)情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //初期化処理
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-403"], CallBackApiProcessing);
        }

        /// <summary>
        /// 複数の事前予約申込の取得API呼び出し可能の判別処理
        /// </summary>
        /// <returns></returns>
        private bool IsMultiCallApiJizenYoyakuMoshikomi()
        {
            //return値用変数
            bool retIsMultiCall = true;
            //受付画面引渡し情報
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            //希望処理区分が1、2の場合は複数回呼び出さない
            if (scrStt.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI ||
                scrStt.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_HENKOU)
            {
                // Returns true unless DesiredProcessing is the application or change constant. A
                // null or any other value still allows multiple calls.
                retIsMultiCall = false;
            }
            return retIsMultiCall;
        }

        /// <summary>
        /// 予約申込(夜間作業時使用)_予約完了_夜間作業予約申込結果情報取得API
        ///  WebApi「AI-402」を呼び出し部分
        /// </summary>
        private void CallApiYakanYoyakuMoshikomi()
        {
            //受信用通信データ(夜間作業予約申込完了夜間作業予約申込結果情報_取得API)情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //初期化処理
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-402"], CallBackApiProcessing);
        }

        /// <summary>
        /// オートキュー会員番号チェック出力_会員制度利用判定API処理
        /// WebApi「AI-306」を呼び出し部分
        /// </summary>
        private void CallApiOtokyuMenberNoCheck()
        {
            //画面情報
            SetDtaScreen();

            //受信用通信データ(オートキュー会員番号出力_会員制度利用判定API)情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //初期化処理
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-306"], CallBackOtokyuMenberNoCheckProcessing);
        }

        /// <summary>
        /// 予約登録API呼び出し処理
        /// WebApi「AI-400」を呼び出し部分
        /// </summary>
        private void CallApiYoyakuRegist()
        {
            //画面情報
            SetDtaScreen();

            //受信用通信データ情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //初期化処理
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-400"], CallBackApiProcessing);
        }

        /// <summary>
        /// 早期優先購入完了画面初期表示処理
        /// WebApi「AI-411」を呼び出し部分
        /// </summary>
        private void CallApiEarlyReservation()
        {
            //受信用通信データ情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //初期化処理
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-411"], CallBackApiProcessingByAi411);
        }

        /// <summary>
        /// 早期優先乗車日変更購入完了画面初期表示処理
        /// WebApi「AI-412」を呼び出し部分
        /// </summary>
        private void CallApiEarlyRideChangeDatetime()
        {
            //受信用通信データ情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //初期化処理
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-412"], CallBackApiProcessingByAi412);
        }

        /// <summary>
        /// きっぷ乗車日変更後の再発券のためのWebAPIを呼び出す
        /// WebApi「AI-422」を呼び出し部分
        /// </summary>
        private void CallApiYoyakuChange()
        {
            //乗車変更区分と片道判定で申込用サービス操作区分の値を切り分ける

            //受付画面引渡し情報
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            // Stays empty if JoshahenkoKbn is neither "1" nor "2", and that empty code is still
            // passed to SetDtaRLInfoByCallApiYoyakuChange.
            string serviceCode = string.Empty;
            //片道判定フラグ
            bool isOneWay = false;
            // 希望番号0の全ての予約の往復区分が「1」か、運行区分が「8」の場合はフラグに「True」を格納する
            if (localDataStore.GetDataStore<DtaNadtil>().Reservations.Where(x => x.KiboNo == 0).All(x => x.OfukuKbn == "1") ||
                scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY)
            {
                // All is true on an empty sequence, so if no reservation has KiboNo 0 the change
                // is treated as one-way even in the normal mode.
                isOneWay = true;
            }

            // JoshahenkoKbn picks the operation family and isOneWay picks one-way or round trip.
            switch (scrStt.JoshahenkoKbn)
            {
                case "1":
                    // For example, "1" with every KiboNo 0 reservation having OfukuKbn "1" gives
                    // the one-way reservation-registration code. One round-trip reservation among
                    // them gives the round-trip code.
                    serviceCode = isOneWay ?
                        DTARLINFO_OPCODE_RIDE_CHANGE_YOYAKU_REGIST_KATAMICHI : DTARLINFO_OPCODE_RIDE_CHANGE_YOYAKU_REGIST_OFUKU;
                    break;
                case "2":
                    // "2" chooses between the seat-position-change codes in the same way.
                    serviceCode = isOneWay ?
                        DTARLINFO_OPCODE_RIDE_CHANGE_SEAT_POS_CHANGE_KATAMICHI : DTARLINFO_OPCODE_RIDE_CHANGE_SEAT_POS_CHANGE_OFUKU;
                    break;
            }

            //きっぷ乗車日変更後の再発券のための申込用サービス操作区分とき運行情報をセットする
            SetDtaRLInfoByCallApiYoyakuChange(serviceCode);

            //きっぷ乗車日変更後の再発券のための共通通信データを作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //券販　きっぷ乗車日変更後の再発券制のためのWebAPIを呼び出す
            _modelInstance.InitializationProcessForcedAccessTokenRefresh(Constant.WebApiIdCollection["AI-422"], CallBackApiProcessing);
        }

        /// <summary>
        /// きっぷ払戻後の再発券のためのAPI呼び出し処理
        /// </summary>
        private void CallApiHaraimodoshi()
        {
            //きっぷ払戻後の再発券のための申込用サービス操作区分とき運行情報をセットする
            SetDtaRLInfoByCallApiHaraimodoshi();

            //きっぷ払戻後の再発券のための共通通信データを作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            //きっぷ払戻後の再発券のためのWebAPIを呼び出す
            _modelInstance.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-423"], CallBackApiProcessing);
        }

        /// <summary>
        /// 希望指定テーブルタップ
        /// </summary>
        private async Task CallBvHopeTabTappedEvent()
        {
            // If the stored tab parameter has no value, reading .Value throws. The catch then logs
            // it and shows the system alert instead of changing the tab.
            try
            {
                //タップしたタブの情報を退避
                EntScreenData.SelectedHopeTabNo = _bvHopeTabParamSelectTabNo.Value;

                // Cleared right after use so that each stored tab number is consumed by a single
                // tap.
                _bvHopeTabParamSelectTabNo = null;

                //Task.Delayで多重起動防止なし
                await Task.Delay(1);
            }
            //エラー発生時
            catch (Exception e)
            {
                // The exception is logged and shown as a system alert, and it is not rethrown to
                // the caller.
                ConsoleLog.WriteLine("CallBvHopeTabTappedEvent : " + e.ToString());

                //システムエラーアラート表示処理
                ShowSystemAlertDialog();
            }
        }

        /// <summary>
        /// 座席選択（座席変更ボタンイベントコントロール）
        /// </summary>
        private async Task CallBtnChangeSeetClickedEvent()
        {
            // The field is cleared only after navigation completes, so it stays set for the whole
            // time SeetChanageProcessAsync runs.
            await SeetChanageProcessAsync(_btnChangeSeetParamSectionEntity);
            //引数クリア
            _btnChangeSeetParamSectionEntity = null;
        }

        /// <summary>
        /// 座席指定選択種類選択画面に遷移する処理
        /// </summary>
        /// <param name="section">選択された区間</param>
        /// <returns></returns>
        private async Task SeetChanageProcessAsync(SectionEntity section)
        {
            // The screen state is read, then updated with the selected section before the
            // navigation choice below.
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();
            // 受付画面引渡し情報をセット
            SetDtaScrSttBtnChangeSeetClick(section);

            // Only the normal reservation type goes to the seat map. Every other ReservationKbn,
            // including null, goes to the seat type selection screen.
            if (scrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION)
            {
                //座席選択設定（【6.1】座席位置指定_座席順序表タイプ）画面に遷移する
                await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS108.SeatMapPageViewModel>();
            }
            else
            {
                //予約申込_座席仕様選択設定（【3.1_7.1_8.1_8.2_8.3】予約区分_座席仕様選択種類選択）画面に遷移する
                await navigationService.NavigateChangeModalViewAsync<ZALTETOR.SPApp.MOBILE.Models.DSAJS110.SeatTypeSelectionPageViewModel>();
            }
        }

        /// <summary>
        /// 支払方法変更（支払方法入力項目イベントコントロール）
        /// </summary>
        private async Task CallTxtSecurityCodeUnfocusedEvent()
        {
            //変更したセキュリティコードをチェック、エラーであれば入力内容をクリアする
            CheckSecurityCode(_txtSecurityCodeParamPaymentWayEntity, true);

            //引数クリア
            _txtSecurityCodeParamPaymentWayEntity = null;

            //Task.Delayで多重起動防止なし
            await Task.Delay(1);
        }

        /// <summary>
        /// 予約申込_確認の内容チェック（フォーカスが外れたとき）
        /// </summary>
        public async Task ConfirmContentProcessAsync()
        {
            //受付画面引渡し情報
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 業務区分が「5」「4」の場合は入力チェックなしで遷移する
            if (scrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HARAIMODOSI ||
                scrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_TORIKESI)
            {
                //DSAJS113画面への遷移処理
                TransefarDSAJS113Page();
                //確認ボタンコントロール使用可否プロパティ：活性
                EntScreenData.SetIsEnabledConfirmButton(true);
            }
            else
            {
                //エラーチェック
                // 入力チェック
                //インプットエラーがある場合は中断し操作画面に戻り、確認ボタンコントロール使用可否を有効にする。
                if (InputErrorCheck())
                {
                    //「削除可否区分」、「画面枝番」、「操作区分」をnullに初期化する
                    localDataStore.BackUpDataClear();
                    //確認ボタンコントロール使用可否プロパティ：活性
                    EntScreenData.SetIsEnabledConfirmButton(true);
                    // Returning after an input error skips the consistency check and the heads-up
                    // dialog. The button is already re-enabled so the user can retry.
                    return;
                }

                // 整合性チェック
                //エラーがあった場合は中止して前画面に戻り、確認ボタンコントロールを使用可能にして終了する。
                if (IsConsistencyError())
                {
                    //「削除可否区分」、「画面枝番」、「操作区分」をnullに初期化する
                    localDataStore.BackUpDataClear();
                    //確認ボタンコントロール使用可否プロパティ：活性
                    EntScreenData.SetIsEnabledConfirmButton(true);
                    // A consistency error also clears the backup data and re-enables the button
                    // before stopping.
                    return;
                }

                //確認アラート用文言取得
                string headsUp = GetHeadsUp();
                // A null or empty heads-up text skips the dialog. Here the labels are passed NO
                // then YES, the reverse of the cancel dialog. The first callback only clears the
                // backup and re-enables the button, while NextConfirmContentProcess is given as
                // the second.
                if (!string.IsNullOrEmpty(headsUp))
                {
                    //文言が存在する時
                    ShowDisplayAlert("ご注意事項", headsUp, DSAJS112_DIALOG_NO, DSAJS112_DIALOG_YES,
                    () =>
                    {
                        //「削除可否区分」、「画面枝番」、「操作区分」をnullに初期化する
                        localDataStore.BackUpDataClear();
                        //確認ボタンコントロール使用可否プロパティ：活性
                        EntScreenData.SetIsEnabledConfirmButton(true);
                    }
                    ,
                    NextConfirmContentProcess);
                }
                else
                {
                    //文言がない場合、処理を継続する
                    NextConfirmContentProcess();
                }
            }
            //Task.Delayで多重起動防止なし
            await Task.Delay(1);
        }

        /// <summary>
        /// 申込取消（取消ボタンイベントメソッド）
        /// </summary>
        private void CancelApplicationProcess()
        {
            // The message comes from CommentSetting by key. The labels are passed YES then NO,
            // with NextCancelApplicationProcess as the first callback and null as the second.
            string alertMsg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018001");

            //任意のダイアログを表示
            ShowDisplayAlert("ご注意事項", alertMsg, DSAJS112_DIALOG_YES,
                                DSAJS112_DIALOG_NO, NextCancelApplicationProcess, null);
        }

        /// <summary>
        /// 申込取消、起動処理
        /// </summary>
        /// <returns>返却文言</returns>
        private string GetCancelApplicationAIKey()
        {
            // 返却文言定義
            string retValue = string.Empty;

            //受付画面引渡し情報
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Maps OperationMode to an API key. For example, "3" and "4" give AI-407. "1" gives
            // AI-408 for advance reservations and AI-407 otherwise. "5" and "8" give AI-407 only
            // for normal or early reservations. Any other mode returns the empty string.
            switch (scrStt.OperationMode)
            {
                case "1":
                    if (scrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION)
                    {
                        //取消請求_申込取消_予約情報削除情報生成

                        SetDtaCCInfoBtnCancelApplication();

                        //申込用お支払情報生成
                        SetDtaRARConBtnCancelApplicationClick();

                        // The advance-reservation case fills the cancel and payment stores before
                        // returning, so calling this method has side effects on localDataStore.
                        retValue = "AI-408";
                    }
                    else
                    {
                        //取消請求_申込取消
                        retValue = "AI-407";
                    }
                    break;
                case "3":
                    //取消請求_申込取消
                    retValue = "AI-407";
                    break;
                case "4":
                    //取消請求_申込取消
                    retValue = "AI-407";
                    break;
                case "5":
                case "8":
                    // For "5" or "8" with any other ReservationKbn, retValue stays empty.
                    if (scrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION || scrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
                    {
                        //取消請求_申込取消
                        retValue = "AI-407";
                    }
                    break;
                default:
                    break;
            }
            // An empty result means no cancel API was chosen for this state.
            return retValue;
        }

        /// <summary>
        /// 申込の削除
        /// WebApi「AI-408」を呼び出し部分
        /// </summary>
        private void DeleteApplicationDetails()
        {
            // The delete data is set before DtcIfdata is reset, and the call goes through the
            // screen-update path with a list of API id lists rather than the initialization call.
            SetDtaCCInfoBtnDeleteApplicationDetails();
            //受信用通信データ(申込詳細の削除_予約情報削除）情報を作成しDtcIfdataにセットする
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            // API呼び出しの開始
            ScreenUpDateStartCommunication(
                _modelInstance,
                new List<List<string>>
                {
                    Constant.WebApiIdCollection["AI-408"]
                },
                CallBackDeleteApplicationProcessing);
        }

        /// <summary>
        /// 取消処理後
        /// </summary>
        private void AfterCancelApplicationProcess()
        {
            // 「AI-407」取得完了時の処理
            SetDtaScrSttBtnCancelClick();

            // 通信完了時処理(別処理有のためScreenUpDate共通を呼び出し)
            base.ScreenUpDateCommunicationCompleted();

            // 受付引渡し情報エンティティ
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The tab is chosen from OperationMode. "1", "2" and "4" go to tab 2. "3" goes to the
            // root tab when the quick source screen is DSAJS005 and to tab 1 otherwise. "5" and
            // "8" go to tab 3. Any other mode navigates nowhere.
            switch (dtaScrStt.OperationMode)
            {
                case "1":
                case "2":
                case "4":
                    // Switches the tab first, then pops the modal stack. PopToRootModalAsync is
                    // not awaited.
                    navigationService.TabPageMove(2);
                    navigationService.PopToRootModalAsync();

                    break;
                case "3":
                    // The quick-transition source screen decides between the root tab and tab 1.
                    if (IsSettingQuickSeniIdDSAJS005())
                    {
                        navigationService.TabPageMoveRoot();
                    }
                    else
                    {
                        navigationService.TabPageMove(1);
                    }
                    navigationService.PopToRootModalAsync();
                    break;
                case "5":
                case "8":
                    navigationService.TabPageMove(3);
                    navigationService.PopToRootModalAsync();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// クイック遷移元画面IDがDSAJS005かどうか判定する
        /// </summary>
        /// <returns>DSAJS005の場合はTrue</returns>
        private bool IsSettingQuickSeniIdDSAJS005()
        {
            // Exact, case-sensitive string comparison. A null QuickSeniId returns false.
            return localDataStore.GetDataStore<DtaScrStt>().QuickSeniId == "DSAJS005";
        }
        #endregion 共通メソッドの定義
        #endregion メソッド定義
    }
}
