/*
 * Drives the route search result screen. It builds or refreshes the screen from Web API results,
 * copies the chosen path into outbound, return-trip or early-booking stores before opening the
 * ticket and seat modal, and re-searches one train earlier or later. It also resets stores when
 * the user changes conditions. The methods share state through localDataStore: DtaScrStt carries
 * the operation mode, round-trip type, ticket type and error code, and the bound EntityResultData
 * and EntityConditionData hold what the view shows. Each display path maps API data to entities,
 * edits them, converts them for the view and binds them. Selection and re-search handlers write
 * their request data before navigating, showing a popup or raising the API event, and each
 * early-booking method follows the same steps on the Soki stores.
 */
using System;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        #region 経路検索画面の初期表示

        /// <summary>
        /// 経路検索結果画面を作成する
        /// </summary>
        private void CreateViewRouteSearchResult()
        {
            // Only the error branch for paths that need attention assigns this. It holds the
            // comment text after the screen name has been filled into its placeholder.
            string messageArgs;

            // Each display entry point clears this flag first. Only the four re-search handlers
            // set it to true, just before they raise their API event, so a plain display is never
            // taken for a re-search result.
            _nextOrPreviousButtonFlg = false;

            // QR券の業務エラーの場合は以降の処理を行わない
            if (IsErrorQrTicketBusinessErrHandring())
            {
                // Returning here leaves the bound entities and every data store as they were. No
                // mapping or navigation happens for a QR business error.
                return;
            }

            // 通信パターンのデータクラスを取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // Both entities come from one call that returns a tuple, so they always describe the
            // same API response.
            RouteSearchResultPageEntity entCondition;
            // Holds the list of paths that the error scan and the automatic selection read.
            RouteInformationAreaViewEntity entResult;

            // Web APIから返却された値をEntityにマッピングする
            var entStruct = CopyWebApiToEntity();
            // The condition half feeds KaishiFlg for the automatic-selection test and, on the
            // normal path, ScreenControl.
            entCondition = entStruct.entCondition;
            // The result half is edited in place by EditRouteSearchResultScreen before the error
            // scan reads its flags.
            entResult = entStruct.entResult;

            // 画面編集
            EditRouteSearchResultScreen(true, dtaScrStt, entResult);

            // 再検索ボタンタッチ時
            if (dtaScrStt.OperationMode == "3" ||
                // 乗換案内画面から経路検索されたか
                dtaScrStt.StartKbn == START_KBN_APP)
            {
                // エラー対象の明細があるか
                bool btnSearchConditionVisibleJudge = false;

                // Any path that shows a message button, or that has a disabled select button,
                // counts as an error. Either one stops the automatic selection and sends the user
                // back to the search screen with code 8015.
                if (entResult?.EntityPaths != null)
                {
                    // 「[]」ボタンを表示するかどうか
                    foreach (RouteInformationDetailAreaViewEntity data in entResult.EntityPaths)
                    {
                        // [×]ボタンを表示するかどうか
                        if (data.IsVisiableHandleMessageButton)
                        {
                            // The flag is never reset inside the loop, so one flagged path is
                            // enough. The loop still visits every remaining path.
                            btnSearchConditionVisibleJudge = true;
                        }

                        // 選択ボタンを非活性にするかどうか
                        if (data.IsDisActiveBtnTicket)
                        {
                            // A path whose select button is disabled counts the same as a path
                            // that shows a message button.
                            btnSearchConditionVisibleJudge = true;
                        }
                    }
                }

                // エラー対象の明細がある場合
                if (btnSearchConditionVisibleJudge)
                {
                    // エラーコードをセットする
                    dtaScrStt.ErrCodeRenban = "8015";
                    // The screen ID is stored with the error code, so the error page and the
                    // screen it returns to can both read where the error came from.
                    dtaScrStt.TransitionParent = "DSAJS105";
                    // The whole DtaScrStt object is written back, so the error code and the parent
                    // ID are saved together in one call.
                    localDataStore.SetDataStore(dtaScrStt);

                    // 汎用エラー確認
                    messageArgs = string.Format(
                        localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018073"),
                        "検索条件入力画面"
                    );

                    // The error dialog is started on a worker thread and not awaited, so the
                    // return below runs before the dialog is shown; nothing after it in this
                    // method depends on the dialog's result.
                    Task.Run(() => navigationService.CommonErrorConfirmationPage(
                        this.ShowSystemAlertDialog,
                        "COMERRB02",
                        this,
                        messageArgs,
                        MessageIdGeneratorCode(null),
                        BACK_TO_DSAJS102,
                        string.Empty,
                        PosID_DSAJS105_TO_DSAJS102,
                        PosID_DSAJS105_TO_DSAJS102,
                        "",
                        0,
                        ""));

                    // Returning here skips both the automatic selection and the normal display, so
                    // the bound entities keep their earlier values.
                    return;
                }
            }

            // 画面操作モードから経路検索されたか
            // または、乗換案内から経路検索されたか
            if (dtaScrStt.OperationMode == "3" ||
                dtaScrStt.StartKbn == START_KBN_APP ||
                // 画面操作モードから開始経路検索されたか
               entCondition.KaishiFlg == true)
            {
                // This is the path that gets selected automatically. It is always the first one
                // returned.
                RouteInformationDetailAreaViewEntity detailData;

                // 最上段の情報を取得する
                detailData = entResult?.EntityPaths[0];

                // The null-conditional read gives null when entResult itself is null. An empty
                // entity is then used so the transfer and state steps below still run.
                if (detailData == null)
                {
                    // With an empty entity, the transfer and state calls receive default values
                    // instead of a real path.
                    detailData = new RouteInformationDetailAreaViewEntity();
                }

                #region 「列車」との選択された最上段の情報をDtaDCond、DtaOBCondのみDtaDCond/DtaOBCondにデータをセットする (NUM=DSC-180-39-1B-0003 2013/03/26)

                // 情報伝達領域の場合
                TrainInfoDataTransfer(detailData);

                #endregion 「列車」との選択された最上段の情報をDtaDCond、DtaOBCondのみDtaDCond/DtaOBCondにデータをセットする (NUM=DSC-180-39-1B-0003 2013/03/26)

                // DtaScRsttをセットする
                SetDtaScRstt(CREATE_VIEW_ROUTE_SEARCH_RESULT, detailData);

                // 往復券区分が「3：往復・復路」かつ変更後使用開始フラグが「1：変更後使用開始する」の場合
                if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.RoundTripReturn) && dtaScrStt.ChangeAfterStartUseFlg == "1")
                {
                    // 往路検索条件を復路検索条件にコピー
                    SetDtaRTCondFromDtaPHCond();

                    // 往路検索結果を復路検索結果にコピー
                    SetRtrsltFromPhrslt(null);
                }
                else
                {
                    #region DtaPHCondの内容をDtaOBCondにセットする

                    // This branch covers every case other than a return trip with the
                    // change-after-start flag at "1". That includes return trips whose flag is not
                    // "1", which are copied to the outbound stores.
                    SetDtaOBCondFromDtaPHCond();

                    #endregion DtaPHCondの内容をDtaOBCondにセットする

                    #region DtaPHRsltの内容をDtaOBRsltにセットする

                    // データ集合から経路検索結果上限日時をセットする
                    SetObrsltFromPhrslt(null);

                    #endregion DtaPHRsltの内容をDtaOBRsltにセットする
                }

                #region ★指定券・座席種別選択モーダル画面へ遷移する場合 (NUM=DSC-193-44-1-0002 2013/01/08)

                // QR対応の場合
                if (entCondition.KaishiFlg != null && (bool)entCondition.KaishiFlg)
                {
                    // The modal is chosen by KaishiFlg here, whereas TicketAndSeatTypeSelection
                    // chooses it by DtaScrStt.TicketType. When KaishiFlg is true, the QR modal
                    // opens.
                    navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
                }

                #endregion ★指定券・座席種別選択モーダル画面へ遷移する場合 (NUM=DSC-180-39-1B-0003 2013/03/26)
                
                #region ★DSAJS143指定券・座席種別選択モーダル画面へ遷移する場合
                // 指定券・座席種別選択モーダル画面へ遷移する
                else
                {
                    // This is reached when KaishiFlg is null or false, which means the branch was
                    // entered through operation mode "3" or the app start type. The call is not
                    // awaited, so the return below runs at once.
                    navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
                }

                // 通常の表示の場合の処理ではない為、以降の処理は実行しない
                return;

                #endregion ★DSAJS143指定券・座席種別選択モーダル画面へ遷移する場合 (NUM=DSC-193-44-1-0002 2013/01/08)
            }

            #region 通常の表示の場合

            // 画面表示用の検索条件エンティティ
            _entityConditionData = ScreenControl(entCondition);

            // 画面表示用の検索結果エンティティ
            _entityResultData = AddViewTemplate(entResult);

            // Viewに表示する
            UpdateView();

            // This runs last, so the timing output includes the view update.
            PerformanceMeasurementDebugWriteLine();
            #endregion
        }

        /// <summary>
        /// 経路検索結果の情報で画面を更新する
        /// </summary>
        private void UpdateViewRouteSearchResult()
        {
            // This refresh path skips the QR error check, the error-path scan and the automatic
            // selection. It always binds whatever the API returned.
            _nextOrPreviousButtonFlg = false;

            // 通信パターンのデータクラスを取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // WEBAPIから取得した経路検索結果情報を画面に表示するエンティティに変換する
            RouteSearchResultPageEntity entCondition;
            // As in the create path, the condition and result come from the same tuple returned by
            // CopyWebApiToEntity.
            RouteInformationAreaViewEntity entResult;

            // Web APIから返却された値をEntityにマッピングする
            var entStruct = CopyWebApiToEntity();
            // The condition half goes straight into ScreenControl, because this path has no
            // automatic-selection test.
            entCondition = entStruct.entCondition;
            // The result is edited in place before AddViewTemplate converts it for display.
            entResult = entStruct.entResult;

            // 画面編集
            EditRouteSearchResultScreen(true, dtaScrStt, entResult);

            // エンティティの内容を画面表示用の情報に変更する
            _entityConditionData = ScreenControl(entCondition);

            // エンティティの内容を画面表示用の情報に変更する
            _entityResultData = AddViewTemplate(entResult);

            // Assigning the public properties again refreshes the bound view with the new data
            // before the activity indicator is closed.
            EntityConditionData = _entityConditionData;
            // The result property is assigned after the condition property. Both are set before
            // the indicator closes, so the user never sees the old data without it.
            EntityResultData = _entityResultData;
            // The indicator is closed only after both bound properties hold the new data.
            _modelInstance.RequestClosePopUpActivityIndicator();

            // The completion notice comes after the indicator is closed, so anything triggered by
            // it runs with the screen already unlocked.
            ScreenUpDateCommunicationCompleted();

            // The timing output is taken after binding and the completion notice.
            PerformanceMeasurementDebugWriteLine();
        }

        #endregion 経路検索画面の初期表示

        #region ▼【スマート早トク対応_DSAJS105初期表示時の乗車券購入可否情報エラー対応】新規作成メソッド

        /// <summary>
        /// 早トク経路検索結果画面を作成する
        /// </summary>
        private void CreateViewRouteSearchResultEarlyReservation()
        {
            // Unlike CreateViewRouteSearchResult, this early-booking path has no QR error check,
            // no error-path scan and no automatic selection to a modal.
            _nextOrPreviousButtonFlg = false;

            // Web APIから返却された値をEntityにマッピングする
            var entStruct = CopyWebApiToEarlyReservationEntity();

            // 検索条件画面から経路検索情報を引き継いでいない場合
            if (GetDtaScrSttTransitionParent() == "DSAJS102")
            {
                // When the parent screen is DSAJS102, the search conditions are taken from the
                // stored DtaSokiVacCond. This happens before the screen is edited. For any other
                // parent screen this step is skipped.
                SetKensakuJouken(localDataStore.GetDataStore<DtaSokiVacCond>());
            }

            // 画面編集
            var entTuple = EditRouteSearchResultScreenEarlyReservation(true, entStruct);

            // 画面表示用の検索条件エンティティ
            _entityConditionData = EarlyReservationScreenControl(entTuple.entCondition);

            // 画面表示用の検索結果エンティティ
            _entityResultData = AddViewTemplateEarlyReservation(entTuple.entResult);

            // Viewに表示する
            UpdateView();
            // The timing output is taken after UpdateView has bound the early-booking entities.
            PerformanceMeasurementDebugWriteLine();
        }

        /// <summary>
        /// 早トク経路検索結果の情報で画面を更新する
        /// </summary>
        private void UpdateViewRouteSearchResultEarlyReservation()
        {
            // The same flag reset as the other display paths. The early re-search handlers also
            // set it to true before they raise their API event.
            _nextOrPreviousButtonFlg = false;

            // 深夜早朝みどりのマドグチ用：往路からの開始かつ復路に変更する場合に、復路データ情報が残留しないようクリアする
            localDataStore.SetDataStore(new DtaObSokiVacCond());
            // Both return-trip stores are replaced with fresh empty objects before the new API
            // data is mapped. The create path does not do this.
            localDataStore.SetDataStore(new DtaObSokiVacRst());

            // Web APIから返却された値をEntityにマッピングする
            var entStruct = CopyWebApiToEarlyReservationEntity();

            // 画面編集
            var entTuple = EditRouteSearchResultScreenEarlyReservation(true, entStruct);

            // 画面表示用の検索条件エンティティ
            _entityConditionData = EarlyReservationScreenControl(entTuple.entCondition);

            // 画面表示用の検索結果エンティティ
            _entityResultData = AddViewTemplateEarlyReservation(entTuple.entResult);

            // As in UpdateViewRouteSearchResult, assigning the public properties refreshes the
            // bound view.
            EntityConditionData = _entityConditionData;
            // The result is bound before the activity indicator is closed.
            EntityResultData = _entityResultData;
            // Closing the indicator here unlocks the screen once both entities are bound.
            _modelInstance.RequestClosePopUpActivityIndicator();

            // The completion notice follows the indicator close, the same order as the normal
            // update path.
            ScreenUpDateCommunicationCompleted();

            // The timing output comes after everything else in the early-booking refresh.
            PerformanceMeasurementDebugWriteLine();
        }

        #endregion ▲【スマート早トク対応_DSAJS105初期表示時の乗車券購入可否情報エラー対応】新規作成メソッド

        /// <summary>
        /// 戻るボタンのイベント
        /// </summary>
        /// <returns>遷移先画面</returns>
        private string BackProccess()
        {
            // 通信パターンのデータクラスを取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            #region 経路検索のデータクラスを初期化する

            //// 経路データ集合情報をクリア
            localDataStore.SetDataStore(new DtaPHCond());

            //// 経路データ集合(結果)情報をクリア
            localDataStore.SetDataStore(new DtaPHRslt());

            //// 他社券発売線区一覧情報をクリア
            localDataStore.SetDataStore(new DtaTRList());

            //// 経路項目情報をクリア
            localDataStore.SetDataStore(new DtaItems());

            //// 深夜早朝みどりのマドグチ検索条件情報をクリア
            localDataStore.SetDataStore(new DtaSokiVacCond());

            //// 深夜早朝みどりのマドグチ検索結果情報をクリア
            localDataStore.SetDataStore(new DtaSokiVacRst());

            //// FS-010-063-8対応 深夜早朝みどりのマドグチ他社券発売線区一覧情報をクリア
            localDataStore.SetDataStore(new DtaSokiTrList());

            //// FS-010-063-8対応 深夜早朝みどりのマドグチ項目情報をクリア
            localDataStore.SetDataStore(new DtaSokiItems());


            // Reservation type 3 takes priority over the round-trip type: only the return-trip
            // early-booking stores are cleared, and DtaRTCond and DtaOBCond are kept.
            if (dtaScrStt.ReservationKbn == "3") // 深夜早朝みどりのマドグチの場合のみ
            {
                //// 深夜早朝みどりのマドグチ検索条件情報をクリア
                localDataStore.SetDataStore(new DtaObSokiVacCond());

                //// 深夜早朝みどりのマドグチ検索結果情報をクリア
                localDataStore.SetDataStore(new DtaObSokiVacRst());
            }
            else if (dtaScrStt.RoundTripKbn == "3") //復路の場合
            {
                //// 往路データ集合情報をクリア
                localDataStore.SetDataStore(new DtaRTCond());
                //// 往復データ集合(結果)情報をクリア
                localDataStore.SetDataStore(new DtaRTRslt());
            }
            else
            {
                //// 往路データ集合情報をクリア
                localDataStore.SetDataStore(new DtaOBCond());

                //// 往路データ集合(結果)情報をクリア
                localDataStore.SetDataStore(new DtaOBRslt());
            }
            #endregion 経路検索のデータクラスを初期化する

            #region 経路検索結果上限日時をセットする (NUM=PFS-169-S-0029 2012/08/09)

            // Going back from a return-trip search restores the outbound conditions and result
            // into DtaPHCond and DtaPHRslt before leaving. QR tickets (TicketType 1) return to
            // DSAJS167, and all other tickets return to DSAJS107. Operation mode 8 skips this and
            // falls through to DSAJS102.
            if (dtaScrStt.OperationMode != "8"
                && dtaScrStt.RoundTripKbn == "3")   // 往復区分が復路であるかどうか
            {
                //遷移元画面より返却された他社路線券発売区間を取得(DSAJS144用)
                SetDtaTRList();

                // 往路経路検索条件を経路検索条件にセットする
                SetDtaPHCondFromDtaOBCond();

                // 往路経路検索結果上限日時から経路検索結果上限日時をセットする
                SetPhrsltFromObrslt();

                //遷移元画面IDをセットする
                SetDtaScRstt(BACK_PROCCESS, null);

                // Qr対応の場合
                if (localDataStore.GetDataStore<DtaScrStt>().TicketType == "1")
                {
                    // 遷移元情報に戻る場合はこちら
                    return "DSAJS167";
                }
                else
                {
                    // 遷移元情報に戻る場合はこちら
                    return "DSAJS107";
                }
            }

            #endregion 経路検索結果上限日時をセットする (NUM=PFS-169-S-0029 2012/08/09)

            //遷移元画面IDをセットする
            SetDtaScRstt(BACK_PROCCESS, null);

            // 遷移元情報に戻る場合はこちら
            return "DSAJS102";
        }

        /// <summary>
        /// 指定券・座席種別選択時のイベント
        /// </summary>
        /// <param name="data">路線情報の明細エリア情報のエンティティ</param>
        public void TicketAndSeatTypeSelection(RouteInformationDetailAreaViewEntity data)
        {
            // 通信パターンのデータクラスを取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 割引と乗り継ぎの不整合判定（送信可否の共通判定処理）
            if (IsDiscountTransferMismatch(data))
            {
                // The mismatch check runs before TrainInfoDataTransfer and before any store copy,
                // so a rejected selection changes no stored search data.
                Error_MismatchDiscountTransfer();
                // No popup, request data or navigation follows the mismatch error.
                return;
            }

            // 情報伝達領域の場合
            TrainInfoDataTransfer(data);

            #region ★夜間増エラーチェックの場合 (NUM=PFS-169-S-0027 2012/07/23)

            // The night checks run only for night reception, and they run before any search data
            // is copied. A rejected booking therefore leaves DtaOBCond, DtaRTCond and the other
            // stores unchanged.
            if (_receptionCategory == eReceptionCategory.Night)
            {
                // アプリ設定情報
                AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();

                // 日時取得
                DateTime systemDate = Functions.StringToDateTime(Functions.GetBusinessDate(appSettings), null);
                // Only the calendar date of the business date is kept, so every night-limit
                // comparison below starts from midnight of the business day.
                DateTime businessDate = new DateTime(systemDate.Year, systemDate.Month, systemDate.Day);

                // 利用日時
                DateTime searchDate = Functions.StringToDateTime(data.DateTimeOfUse, null);

                // 夜間増エラーチェック日数
                int nightErrorCheckDate = Functions.ToInt(appSettings.GetAppSettingData("SubtCreditBoardingDate"));

                // 夜間増日数
                int nightLimitAddDate = Functions.ToInt(appSettings.GetAppSettingData("NightLimitAddDay"));

                // 夜間増時刻
                DateTime nightLimitAddTime = Functions.StringToDateTime(appSettings.GetAppSettingData("NightLimit"), "hhmmss");

                #region 夜間増エラーチェック

                // 当日-nnnDay < 利用日(受付時は目的地上車日)の場合は
                if (businessDate > searchDate.AddDays(-nightErrorCheckDate))
                {
                    //遷移元画面なしエラーコードをセットする
                    dtaScrStt.ErrCodeRenban = "8016";
                    // The error code is written back to the store before the popup, so it is
                    // already saved when the dialog is shown.
                    localDataStore.SetDataStore(dtaScrStt);

                    // ポップアップ表示
                    var alertPopPage = new PopUpAlertDlog("ご注意事項", localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018152"), "OK", null, this.ShowSystemAlertDialog);

                    // ポップアップ表示開始
                    MopupService.Instance.PushAsync(alertPopPage);

                    // When the first night check fails, the second one is not evaluated. No
                    // request data is written and no modal opens.
                    return;
                }

                // 当日+nnnDay日+[HH時mm分ss秒]以前でなければ
                if (searchDate <= businessDate.AddDays(nightLimitAddDate).AddHours(nightLimitAddTime.Hour).AddMinutes(nightLimitAddTime.Minute).AddSeconds(nightLimitAddTime.Second))
                {
                    //遷移元画面なしエラーコードをセットする
                    dtaScrStt.ErrCodeRenban = "8016";
                    // The same error code as the first check. Only the comment text shown in the
                    // popup differs between the two checks.
                    localDataStore.SetDataStore(dtaScrStt);

                    // ポップアップ表示
                    var alertPopPage = new PopUpAlertDlog("ご注意事項", localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018151"), "OK", null, this.ShowSystemAlertDialog);

                    // ポップアップ表示開始
                    MopupService.Instance.PushAsync(alertPopPage);

                    // Example: with business date the 10th, NightLimitAddDay 3 and NightLimit
                    // 10:30:00, the limit is the 13th at 10:30. A ride on the 13th at 10:00 is at
                    // or before the limit, so this path is taken and the method stops.
                    return;
                }
                #endregion 夜間増エラーチェック
            }

            #endregion ★夜間増エラーチェックの場合 (NUM=PFS-169-S-0027 2012/07/23)

            // メッセージ表示チェック
            string message = MessagesModally(data);

            // 往復券区分が「3：往復・復路」の場合
            if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.RoundTripReturn))
            {
                // 往路検索条件を復路検索条件にコピー
                SetDtaRTCondFromDtaPHCond();

                // 往路検索結果を復路検索結果にコピー
                SetRtrsltFromPhrslt(data);
            }
            else
            {
                // 往路検索条件を復路検索条件にコピー
                SetDtaOBCondFromDtaPHCond();

                // 往路検索結果を復路検索結果にコピー
                SetObrsltFromPhrslt(data);
            }

            // 画面遷移元を判定用に保存する。
            string transitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

            //遷移元画面IDをセットする
            SetDtaScRstt(TICKET_AND_SEATTYPE_SELECTION, data);

            // 検索結果取得APIを呼びDtcIfdataをセットする
            SetDtcIfdata(1, data, transitionParent, null);

            // When there is a warning message, the modal is not opened here. The OK button of the
            // popup (BtnMessagesModally_Ok) takes over, so the request data is set before either
            // path is taken.
            if (!string.IsNullOrEmpty(message))
            {
                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog("ご注意事項", message, "OK", BtnMessagesModally_Ok, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);
            }
            else
            {
                // Qr対応の場合
                if (localDataStore.GetDataStore<DtaScrStt>().TicketType == "1")
                {
                    // 指定券・座席種別選択モーダル画面へ遷移する
                    navigationService.NavigateChangeModalViewAsync<QREquipmentCommodityPageViewModel>();
                }
                else
                {
                    // 指定券・座席種別選択モーダル画面へ遷移する
                    navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
                }
            }
        }

        #region ▼【スマート早トク対応_指定券・種別選択】新規作成メソッド

        /// <summary>
        /// 指定券・座席種別選択時のイベント
        /// </summary>
        /// <param name="data">路線情報の明細エリア情報のエンティティ</param>
        public void TicketAndSeatTypeSelectionEarlyReservation(RouteInformationDetailAreaViewEntity data)
        {
            // 割引と乗り継ぎの不整合判定（送信可否の共通判定処理）
            if (IsDiscountTransferMismatchEarlyReservation(data))
            {
                // The early-booking selection has no night checks and no round-trip branch. It
                // always copies into the outbound early-booking stores.
                Error_MismatchDiscountTransfer();
                // Nothing has been written yet, so the Soki stores stay unchanged.
                return;
            }

            // 情報伝達領域の場合
            SetSokiTrList(data);

            // メッセージ表示チェック
            string message = MessagesModallyEarlyReservation(data.WarningMarkdaytrain);

            // 検索結果（船空き照会による検索結果）を保持する
            SetObSokiVacCondFromSokiVacCondt();

            // DtaSokiVacRstの内容をDtaObSokiVacRst格納
            SetDtaObSokiVacRstFromDtaSokiVacRst(TICKET_AND_SEATTYPE_SELECTION, data);

            // 画面遷移元を判定用に保存する。
            string transitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

            //遷移元画面IDをセットする
            SetDtaScRstt(TICKET_AND_SEATTYPE_SELECTION, data);

            // 検索結果取得APIを呼びDtcIfdataをセットする
            SetEarlyReservationDtcIfdata(1, data, transitionParent, null);

            // The message comes only from the path's WarningMarkdaytrain value. When it is empty,
            // the modal opens straight away, and unlike the normal selection it is always
            // EquipmentCommodityPageViewModel.
            if (!string.IsNullOrEmpty(message))
            {
                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog("ご注意事項", message, "OK", BtnMessagesModally_Ok, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);
            }
            else
            {
                // 指定券・座席種別選択モーダル画面へ遷移する
                navigationService.NavigateChangeModalViewAsync<EquipmentCommodityPageViewModel>();
            }
        }

        #endregion ▲【スマート早トク対応_指定券・種別選択】新規作成メソッド

        #region 前列車・後列車再検索ボタンのタッチ時

        /// <summary>
        /// 前列車再検索時のイベント
        /// </summary>
        public void PreviousTrainAndRouteSearch()
        {
            // エントリ時国内経路検索の結果が複数件返却された時におけるRouteEntitiesの要素番号
            int resultNumber = (EntityResultData.EntityPaths.Count > 1) ? 1 : 0;

            // 上車時刻
            DateTime moment = Functions.StringToDateTime(EntityResultData.EntityPaths[resultNumber].DateTimeOfArrival, null);

            // 前列車上車時刻
            DateTime previousMoment = Functions.StringToDateTime(EntityResultData.EntityPaths[resultNumber].DateTimeOfArrival, null).AddMinutes(-1);

            // 上車時刻と前列車上車時刻の日付が一致したら
            if (moment.Day == previousMoment.Day)
            {
                // 経路検索時の検索条件を設定
                SetDtaPHCond(PREVIOUS_TRAIN_AND_ROUTE_SEARCH, previousMoment);
            }
            else
            {
                // 通信パターンのデータクラスを登録する
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                // Moving the arrival time back one minute gives the previous-train time. Example:
                // an arrival at 00:00 on the 5th gives 23:59 on the 4th, so the day numbers differ
                // and this branch rejects the search.
                dtaScrStt.ErrCodeRenban = "8014";
                // The error code is saved before the popup, and nothing in the search condition
                // has been changed.
                localDataStore.SetDataStore(dtaScrStt);

                // メッセージ表示チェック
                string message;
                // The same comment key is used for the day-change case in all four re-search
                // handlers.
                message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018072");

                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog(String.Empty, message, "OK", null, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);

                // SetDtaPHCond has not run, so DtaPHCond still holds the previous search. No
                // request data is written and no API event is raised.
                return;
            }

            // Request type 2 marks a previous-train search. The next-train search uses 3, the
            // selection uses 1, and the condition change uses 4.
            SetDtcIfdata(2, null, null, null);

            // 前列車・後列車再検索ボタンか
            _nextOrPreviousButtonFlg = true;

            // APIコールのイベントを呼ぶ
            ViewModelSelfEvent(EVENT_CALL_API_NEXT_AND_PREVIOUS_ROUTE_SEARCH_PROCESS);
        }

        #region ▼【スマート早トク対応_前列車・後列車再検索ボタンのタッチ時】

        /// <summary>
        /// 前列車再検索時のイベント
        /// </summary>
        public void PreviousTrainAndRouteSearchEarlyReservation()
        {
            // 指定された分（EarlyPreviousTrainSearchTimeの値）前の時刻が、
            // システム年月日（当日）より前かどうか
            //【ラベル取得 ⇒ 数値型変換 ⇒ 範囲外チェック ⇒ システムエラー or 検索時刻を計算】設定値をより安全に扱うための変更、返却値を計算
            // EarlyPreviousTrainSearchTimeの取得
            var settingsStore = localDataStore.GetDataStore<AppSettings>();
            // The setting is checked to lie between 0 and EARLY_PREVIOUS_TRAIN_SEARCH_TIME_MAX
            // inclusive. A value outside that range throws instead of searching, so a negative
            // value can never move the search forward in time.
            int earlyPreviousTrainSearchTime = Functions.ToInt(settingsStore.GetAppSettingData("EarlyPreviousTrainSearchTime"));

            // earlyPreviousTrainSearchTimeの範囲外チェック
            // 下限をチェック
            if (earlyPreviousTrainSearchTime < EARLY_PREVIOUS_TRAIN_SEARCH_TIME_MIN)
            {
                // システムエラー：下限外
                ConsoleLog.WriteLine("EarlyPreviousTrainSearchTime is outside the lower limit.");
                // The exception leaves the method before any path is read, any store is written or
                // the button state changes.
                throw new Exception("EarlyPreviousTrainSearchTime is outside the lower limit.");
            }
            // 上限をチェック
            else if (earlyPreviousTrainSearchTime > EARLY_PREVIOUS_TRAIN_SEARCH_TIME_MAX)
            {
                // システムエラー：上限外
                ConsoleLog.WriteLine("EarlyPreviousTrainSearchTime is outside the upper limit.");
                // Values above the maximum are rejected the same way as values below the minimum.
                // Both throw and neither shows a popup.
                throw new Exception("EarlyPreviousTrainSearchTime is outside the upper limit.");
            }

            // The early-booking previous search always starts from the first path, unlike the
            // normal search, which uses the second path when there are several.
            DateTime moment = Functions.StringToDateTime(EntityResultData.EntityPaths[0].DateTimeOfUse, null);

            // 前列車時刻
            DateTime previousMoment = moment.AddMinutes(-earlyPreviousTrainSearchTime);

            // This check is evaluated before the date test, but its result is used only when the
            // day numbers match.
            bool checkTrain = SubFunction.CheckFrontTrainTimeEarlyReservation(_syokaiJousyaTimeOfUse, previousMoment);

            // 上車時刻と前列車上車時刻の日付が一致したら
            // システム年月日（当日）より前でなければ
            if (_syokaiJousyaTimeOfUse.Day != previousMoment.Day)
            {
                // 前列車上車ボタンを非活性する
                EntityConditionData.IsEnabledPreviousTrainButton = false;

                // 通信パターンのデータクラスを登録する
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                // The day test compares against _syokaiJousyaTimeOfUse, not against the path time.
                // Example: with that time on the 10th at 00:20, a path time of 00:10 and a setting
                // of 30, the previous time is 23:40 on the 9th, so this branch runs.
                dtaScrStt.ErrCodeRenban = "8014";
                // The previous-train button is disabled before the error code is saved, so the
                // button stays off after the popup closes.
                localDataStore.SetDataStore(dtaScrStt);

                // メッセージ表示チェック
                string message;
                // A day change uses the same comment key as the normal re-search handlers.
                message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018072");

                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog(String.Empty, message, "OK", null, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);

                // The early-booking stores are still untouched, because the copies happen only in
                // the else branch.
                return;
            }
            else if (!checkTrain)
            {
                // 前列車上車ボタンを非活性する
                EntityConditionData.IsEnabledPreviousTrainButton = false;

                // 通信パターンのデータクラスを登録する
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                // This branch is reached only when the day numbers match but
                // SubFunction.CheckFrontTrainTimeEarlyReservation rejects the time.
                dtaScrStt.ErrCodeRenban = "8014";
                // The error code is the same as for the day change. Only the comment key for the
                // popup differs.
                localDataStore.SetDataStore(dtaScrStt);

                // メッセージ表示チェック
                var commentStore = localDataStore.GetDataStore<CommentSetting>();
                // A separate comment key distinguishes the time-window rejection from the
                // day-change rejection.
                string message = commentStore.GetCommentStore("020119");

                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog(String.Empty, message, "OK", null, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);

                // The button stays disabled and no request data is written for this rejection.
                return;
            }
            else
            {
                // 検索結果（船空き照会による検索結果）を保持する
                SetObSokiVacCondFromSokiVacCondt();

                // DtaSokiVacRstの内容をDtaObSokiVacRst格納
                SetDtaObSokiVacRstFromDtaSokiVacRst(PREVIOUS_TRAIN_AND_ROUTE_SEARCH, null);

                // 経路検索時の検索条件を設定
                SetDtaSokiVacCond(previousMoment);

            }

            // 検索結果取得APIを呼びDtcIfdataをセットする
            SetEarlyReservationDtcIfdata(2, null, null, null);

            // 前列車・後列車再検索ボタンか
            _nextOrPreviousButtonFlg = true;

            // APIコールのイベントを呼ぶ
            ViewModelSelfEvent(EVENT_CALL_API_NEXT_AND_PREVIOUS_EARLY_PROCESS_UNIT_INQUIRY_PROCESS);
        }

        #endregion ▲【スマート早トク対応_前列車・後列車再検索ボタンのタッチ時】

        /// <summary>
        /// 後列車再検索時のイベント
        /// </summary>
        public void NextTrainAndRouteSearch()
        {
            // エントリ時国内経路検索の結果が複数件返却された時におけるRouteEntitiesの要素番号
            int resultNumber = (EntityResultData.EntityPaths.Count > 1) ? 1 : 0;

            // 上車時刻
            DateTime moment = Functions.StringToDateTime(EntityResultData.EntityPaths[resultNumber].DateTimeOfUse, null);

            // 後列車上車時刻
            DateTime nextMoment = Functions.StringToDateTime(EntityResultData.EntityPaths[resultNumber].DateTimeOfUse, null).AddMinutes(1);

            // 上車時刻と後列車上車時刻の日付が一致したら
            if (moment.Day == nextMoment.Day)
            {
                // 経路検索時の検索条件を設定
                SetDtaPHCond(NEXT_TRAIN_AND_ROUTE_SEARCH, nextMoment);
            }
            else
            {
                // 通信パターンのデータクラスを登録する
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                // The next-train time is the use time plus one minute. Example: a use time of
                // 23:59 on the 5th gives 00:00 on the 6th, the days differ, and this error branch
                // runs.
                dtaScrStt.ErrCodeRenban = "8014";
                // DtaPHCond is left as it was, because SetDtaPHCond runs only when the day numbers
                // match.
                localDataStore.SetDataStore(dtaScrStt);

                // メッセージ表示チェック
                string message;
                // This is the same comment key the previous-train handler shows for a day change.
                message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018072");

                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog(String.Empty, message, "OK", null, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);

                // Nothing is written to the request data and no API event is raised, so the screen
                // keeps its current result.
                return;
            }

            // Request type 3 marks a next-train search for SetDtcIfdata.
            SetDtcIfdata(EVENT_NEXTTRAIN_BUTTON, null, null, null);

            // 前列車・後列車再検索ボタンか
            _nextOrPreviousButtonFlg = true;

            // APIコールのイベントを呼ぶ
            ViewModelSelfEvent(EVENT_CALL_API_NEXT_AND_PREVIOUS_ROUTE_SEARCH_PROCESS);
        }
        #region ▼【スマート早トク対応_前列車・後列車再検索ボタンのタッチ時】

        /// <summary>
        /// 後列車再検索時のイベント
        /// </summary>
        public void NextTrainAndRouteSearchEarlyReservation()
        {

            // エントリ時_船空き照会の場合、後続列車時刻をDSAJS105の設定ファイルで再検索ボタンで進めたい時間（1分固定）で算出する
            // 前続列車情報される可能性があるので注意
            int resultNumber = 0;
            // With two or more paths, the second-to-last path is the anchor. For example, with 5
            // paths the index is 3. Otherwise index 0 is used. An empty list throws on the next
            // line.
            if (EntityResultData.EntityPaths.Count >= 2)
            {
                // The previous-train early handler always uses index 0, but this handler uses the
                // second-to-last path when there are two or more.
                resultNumber = EntityResultData.EntityPaths.Count - 2;
            }
            else
            {
                // With exactly one path, that path is the anchor, and one minute is added to its
                // use time.
                resultNumber = 0;
            }

            // 後列車上車時刻
            DateTime nextMoment = Functions.StringToDateTime(EntityResultData.EntityPaths[resultNumber].DateTimeOfUse, null).AddMinutes(1);

            // The check is computed before the day test, and its result matters only when the day
            // numbers match.
            bool checkTrain = SubFunction.CheckNextTrainTimeEarlyReservation(_syokaiJousyaTimeOfUse, nextMoment);

            // 上車時刻 != _syokaiJousyaTimeOfUse.Day
            // 前列車上車時刻と前列車時刻の日付が一致しないかつ当日+nnnDayでなければ

            if (_syokaiJousyaTimeOfUse.Day != nextMoment.Day)
            {
                // 後列車上車ボタンを非活性する
                EntityConditionData.IsEnabledNextTrainButton = false;

                // 通信パターンのデータクラスを登録する
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                // As in the previous-train early handler, the day test is against
                // _syokaiJousyaTimeOfUse. A search that would run past midnight of that day is
                // rejected here.
                dtaScrStt.ErrCodeRenban = "8014";
                // The next-train button is already disabled, so the user cannot retry the same
                // rejected search.
                localDataStore.SetDataStore(dtaScrStt);

                // メッセージ表示チェック
                string message;
                // A day change shows the same comment as the other re-search handlers.
                message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018072");

                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog(String.Empty, message, "OK", null, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);

                // No early-booking store copy has run, so DtaSokiVacCond keeps the current
                // conditions.
                return;
            }
            else if (!checkTrain)
            {
                // 後列車上車ボタンを非活性する
                EntityConditionData.IsEnabledNextTrainButton = false;

                // 通信パターンのデータクラスを登録する
                DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
                // This branch is reached when the day matches but
                // SubFunction.CheckNextTrainTimeEarlyReservation rejects the time.
                dtaScrStt.ErrCodeRenban = "8014";
                // The code is saved before the popup, the same order as every other rejection in
                // this file.
                localDataStore.SetDataStore(dtaScrStt);

                // メッセージ表示チェック
                string message;
                // This is the same time-window comment key used by the early previous-train
                // handler.
                message = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020119");

                // ポップアップ表示
                var alertPopPage = new PopUpAlertDlog(String.Empty, message, "OK", null, this.ShowSystemAlertDialog);

                // ポップアップ表示開始
                MopupService.Instance.PushAsync(alertPopPage);

                // Nothing is written to the request data, so no API call follows this rejection.
                return;
            }
            else
            {
                // 検索結果（船空き照会による検索結果）を保持する
                SetObSokiVacCondFromSokiVacCondt();

                // DtaSokiVacRstの内容をDtaObSokiVacRst格納
                SetDtaObSokiVacRstFromDtaSokiVacRst(NEXT_TRAIN_AND_ROUTE_SEARCH, null);

                // 経路検索時の検索条件を設定
                SetDtaSokiVacCond(nextMoment);
            }

            // 検索結果取得APIを呼びDtcIfdataをセットする
            SetEarlyReservationDtcIfdata(EVENT_NEXTTRAIN_BUTTON, null, null, null);

            // 前列車・後列車再検索ボタンか
            _nextOrPreviousButtonFlg = true;

            // APIコールのイベントを呼ぶ
            ViewModelSelfEvent(EVENT_CALL_API_NEXT_AND_PREVIOUS_EARLY_PROCESS_UNIT_INQUIRY_PROCESS);
        }

        #endregion ▲【スマート早トク対応_前列車・後列車再検索ボタンのタッチ時】

        #endregion 前列車・後列車再検索ボタンのタッチ時

        #region ヘッダーボタンのタッチ時

        /// <summary>
        /// 検索条件を指定するボタンを押下した場合
        /// </summary>
        public void StopSpecifying()
        {
            // 通信パターンのデータクラスを取得する
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // TransitionParent and OrderHope are read before SetDtaScRstt rewrites the state,
            // because SetDtcIfdata needs the values from before the change.
            string inputNaviFlag = dtaScrStt.TransitionParent;

            // 要求優先順位
            string hopeOrder = dtaScrStt.OrderHope;

            // 往復券区分が「3：往路」の場合
            if (dtaScrStt.RoundTripKbn == EnumProccessor.EnumToString(eRoundTripClassification.OneWay))
            {
                // 往復券区分が「3：往復」の場合は復路の券情報が積み重なっている可能性もあるのでクリアする
                if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.First))
                {
                    // When OrderHope matches First, only the First pair of stores is replaced with
                    // empty objects.
                    localDataStore.SetDataStore(new DtaFOBTlt());
                    // Both the Tlt and Itm stores for this order are reset together, so they never
                    // hold data from different searches.
                    localDataStore.SetDataStore(new DtaFOBItm());
                }
                else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.Second))
                {
                    // 往復券区分が「3：往復」の場合は復路の券情報が積み重なっている可能性もあるのでクリアする
                    localDataStore.SetDataStore(new DtaSOBTlt());
                    // When OrderHope matches Second, only the Second pair is reset. The First and
                    // Third pairs are kept.
                    localDataStore.SetDataStore(new DtaSOBItm());
                }
                else if (dtaScrStt.OrderHope == EnumProccessor.EnumToString(eDesireOrder.Third))
                {
                    // 往復券区分が「3：往復」の場合は復路の券情報が積み重なっている可能性もあるのでクリアする
                    localDataStore.SetDataStore(new DtaTOBTlt());
                    // When OrderHope matches Third, only the Third pair is reset. When OrderHope
                    // matches none of the three values, or the trip is not one-way, no pair is
                    // cleared.
                    localDataStore.SetDataStore(new DtaTOBItm());
                }
            }

            // 遷移時情報をセットする
            SetDtaScRstt(STOP_SPECIFYING, null);

            // 検索結果上限日時取得APIのリクエストデータを登録する
            SetDtcIfdata(4, null, inputNaviFlag, hopeOrder);
        }

        #endregion ヘッダーボタンのタッチ時
    }
}
