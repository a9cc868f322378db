/*
 * Drives a modal screen that hands out QR tickets for a reservation. On start it asks the model
 * for the server business date. In ApplicationCompleted mode the callback builds the screen
 * straight from DtaNadtil; in other modes it rebuilds DtaRLInfo from DtaRRInfo, calls the
 * reservation-detail API and builds the screen in that callback instead. The show-QR button checks
 * time windows and moves to the ticket display screen. The companion share and print buttons check
 * time windows and QR status, store a DtaQrChhk request and an operation log, and call the QR
 * print-issue API; its callback writes the returned PDF and opens the share sheet. State passes
 * through localDataStore entries and the _qrHakkoZumiFlg field, and model callbacks come back as
 * self-events keyed by the EVT_CB constants.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Storage;
using System.Windows.Input;
using static ZALTETOR.SPApp.MOBILE.Common.Base.ViewModelBase;
using System.IO;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS611;
using System.Collections.Generic;
using System.Linq;
using Path = System.IO.Path;
using ReservationInfo = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.ReservationInfo;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS601
{
    /// <summary>
    /// QR券配布
    /// </summary>
    public partial class QRDistributionPageViewModel : BusinessViewModel
    {
        #region //定数
        /// <summary>
        /// The constructor binds the back key and the show-QR key to their handlers.
        /// </summary>
        public const string EVT_BACK_BUTTON_PROCESS = "BackOnClicked";
        public const string EVT_PARAMETER_BTN_SHOWQRCODE = "BtnShowQrCode";
        public const string EVT_PARAMETER_BTN_PRINT_ALL = "BtnPrintAll";

        /// <summary>
        /// おとな
        /// </summary>
        public const string DSAJS601_STRING_ADULT = "おとな {0}人目のQRチケット";

        /// <summary>
        /// こども
        /// </summary>
        public const string DSAJS601_STRING_CHILD = "こども {0}人目のQRチケット";

        /// <summary>
        /// コールバックメソッド設定用定数
        /// 現在日時取得のコールバック
        /// </summary>
        public const string EVT_CB_AFTER_GET_SERVER_BUSINESS_DATE = "CallBackGetServerBusinessDate";

        /// <summary>
        /// 予約情報詳細確認のコールバック
        /// </summary>
        public const string EVT_CB_AFTER_GET_RESERVATION_DETAILS = "CallBackGetReservationDetails";

        /// <summary>
        /// QR発行状態確認のコールバック
        /// </summary>
        public const string EVT_CB_AFTER_GET_QR_PRINT_ISSUE = "CallBackGetQrPrintIssue";

        /// <summary>
        /// 操作履歴の画面名:戻るボタン
        /// </summary>
        public const string OPE_LOG_BACK_BUTTON = "戻るボタン押下";
        /// <summary>
        /// Param01 text written with OPE_LOG_BACK_BUTTON in the back-button operation log.
        /// </summary>
        public const string OPE_LOG_BACK_STRING = "戻る";

        /// <summary>
        /// 操作履歴の画面名:QRチケットを表示するボタン
        /// </summary>
        public const string OPE_LOG_SHOWQRCODE_BUTTON = "QRチケットを表示するボタン押下";
        /// <summary>
        /// Param01 text written with OPE_LOG_SHOWQRCODE_BUTTON when moving to the ticket display
        /// screen.
        /// </summary>
        public const string OPE_LOG_SHOWQRCODE_STRING = "QRチケットを表示する";

        /// <summary>
        /// 操作履歴の画面名:スマホへ転送ボタン
        /// </summary>
        public const string OPE_LOG_SHARE_BUTTON = "スマホへ転送ボタン押下";
        /// <summary>
        /// The share and print pairs are passed into PrepareQrTickets, which stores them as
        /// OperationName and Param01 through SetDtcIfdataOpeLogShareButton.
        /// </summary>
        public const string OPE_LOG_SHARE_STRING = "スマホへ転送";

        /// <summary>
        /// 操作履歴の画面名:印刷利用ボタン
        /// </summary>
        public const string OPE_LOG_PRINT_BUTTON = "印刷利用ボタン押下";
        public const string OPE_LOG_PRINT_STRING = "印刷利用";

        /// <summary>
        /// 操作履歴の画面名:ご同行者さま全員分を印刷ボタン
        /// </summary>
        public const string OPE_LOG_PRINT_ALL_BUTTON = "ご同行者さま全員分を印刷ボタン押下";
        public const string OPE_LOG_PRINT_ALL_STRING = "ご同行者さま全員分を印刷";

        /// <summary>
        /// Prefix for the reservation number text; SetQrTicketScreen appends YoyakuNo directly
        /// after it, with no separator.
        /// </summary>
        public const string RESERVATION_NUMBER = "予約番号：E";
        /// <summary>
        /// Fixed screen labels; CreateScreen copies them into the entity before SetQrTicketScreen
        /// adds the data-driven parts.
        /// </summary>
        public const string QR_TICKET_TEXT = "会員ご本人さまのQRチケット";
        public const string SHOW_QR_TICKET_TEXT = "QRチケットを表示する";
        public const string FELLOW_QR_TICKET_TEXT = "ご同行者さまのQRチケット";
        public const string FELLOW_ANNAI_TEXT = "事前にこちらからご同行者さまのQRチケットを配布してください。";
        public const string DESCRIPTION_TEXT = "チケットを";
        public const string DESCRIPTION_TEXT1 = "スマホで表示する場合";
        public const string DESCRIPTION_TEXT2 = "印刷して利用する場合";
        /// <summary>
        /// The transfer and print labels are also set on every companion row in SetQrTicketScreen.
        /// </summary>
        public const string BTN_TRANSFER_TEXT = "スマホへ転送";
        public const string BTN_PRINT_TEXT = "印刷利用";
        public const string BTN_PRINT_ALL_TEXT = "ご同行者さま全員分を印刷";

        /// <summary>
        /// Base name of the shared PDF. ShowModalForShare appends ".pdf" and reuses the same path
        /// in the app data directory each time.
        /// </summary>
        public const string STRING_PREFIX_PDF = "えきねっとQRチケット";
        /// <summary>
        /// Title of every alert raised by ShowMessage.
        /// </summary>
        public const string MESSAGE_TITLE_TEXT = "注意喚起";

        /// <summary>
        /// JininKbn values matched in SetQrTicketScreen: adults are listed before children, and
        /// passengers with any other value get no row.
        /// </summary>
        public const string JININKBN_ADULT = "1";
        public const string JININKBN_CHILD = "2";

        /// <summary>
        /// One bit per companion position. GetDokoshaJininJoho maps position 1 to 5 onto bits 0 to
        /// 4, and DOKOSHA_JININ_JOHO sets all five for print-all. Example: companion 3 gives
        /// 0b00100, which is 4.
        /// </summary>
        public const int DOKOSHA_JININ_JOHO1 = 0b00001;
        public const int DOKOSHA_JININ_JOHO2 = 0b00010;
        public const int DOKOSHA_JININ_JOHO3 = 0b00100;
        public const int DOKOSHA_JININ_JOHO4 = 0b01000;
        public const int DOKOSHA_JININ_JOHO5 = 0b10000;
        public const int DOKOSHA_JININ_JOHO = 0b11111;

        /// <summary>
        /// PdfSize values sent in DtaQrChhk: the share button sends PDF_SUMAHO, and both print
        /// buttons send PDF_A4.
        /// </summary>
        public const string PDF_A4 = "0";
        public const string PDF_SUMAHO = "1";

        // メモリ上のQR発行状況
        public const string QR_STATUS_HAKKO_ZUMI = "1";

        /// <summary>
        /// Values 0 to 4. CheckInvalidTimeForTickets accepts results 1 through 4 and rejects every
        /// other result, 0 included.
        /// </summary>
        public const int VALID_TIME_FOR_TICKETS0 = 0;
        public const int VALID_TIME_FOR_TICKETS1 = 1;
        public const int VALID_TIME_FOR_TICKETS2 = 2;
        public const int VALID_TIME_FOR_TICKETS3 = 3;
        public const int VALID_TIME_FOR_TICKETS4 = 4;

        /// <summary>
        /// Row icons chosen by passenger category in SetQrTicketScreen.
        /// </summary>
        public const string ICON_FILE_NAME_ADULT = "ic_adult.png";
        public const string ICON_FILE_NAME_CHILD = "ic_child.png";
        #endregion

        #region //変数
        /// <summary>
        /// Modelクラスのインスタンス。
        /// </summary>
        private QRDistributionPageModel _modelInstance = null;
        /// <summary>
        /// Screen entity built by CreateScreen and cleared in Dispose. Outside code reaches it
        /// through EntScreenData, which raises change notification.
        /// </summary>
        private QRDistributionPageEntity _entScreenData = null;
        /// <summary>
        /// In-memory "issued" flag. It becomes true after a print-issue callback, or from
        /// QrNinshoKanri in ApplicationCompleted mode, and nothing in this class resets it.
        /// GetQrHakkoZumiFlg returns its inverse for DtaQrChhk.
        /// </summary>
        private bool _qrHakkoZumiFlg = false;
        #endregion

        #region //プロパティ

        /// <summary>
        /// エンティティデータ
        /// </summary>
        public QRDistributionPageEntity EntScreenData
        {
            get => _entScreenData;
            set
            {
                _entScreenData = value;
                // Notifies bindings so the view picks up the entity that CreateScreen assigns at
                // the end of its work.
                OnPropertyChanged(nameof(EntScreenData));
            }
        }

        /// <summary>
        /// スマホへ転送ボタンコマンド
        /// </summary>
        public ICommand ShareOnClickedCommand { get; private set; }

        /// <summary>
        /// 印刷利用ボタンコマンド
        /// </summary>
        public ICommand PrintOnClickedCommand { get; private set; }

        /// <summary>
        /// 同行者さまをを印刷ボタンコマンド
        /// </summary>
        public ICommand PrintAllOnClickedCommand { get; private set; }
        #endregion

        #region //オーバーライドメソッド
        /// <summary>
        /// ビジネスエラーコード処理
        /// </summary>
        /// <param name="aWebApiErrorCode">Web-APIエラーコード</param>
        /// <param name="aApiKey">Web-API機能ID</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            // 正常時のエラー処理
            switch (aWebApiErrorCode)
            {
                // Error code -101 from ApiKeyAI006 or ApiKeyAI421 shows the timeout dialog with a
                // mode-dependent close label. From ApiKeyAI429 it shows a close-only timeout
                // dialog. Any other API key falls through to the base handling.
                case -101:
                    if (aApiKey == ApiKey.ApiKeyAI006 || aApiKey == ApiKey.ApiKeyAI421)
                    {
                        string operationMode4 = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
                        string screenStatus = string.Empty;
                        // Example: in ApplicationCompleted mode the close label is
                        // BACK_TO_APPLICATION_INFORMATION_SCREEN; in every other mode it is
                        // BACK_TO_APPLICATION_COMPLETION_SCREEN.
                        if (EnumProccessor.EnumToString(eOperationMode.ApplicationCompleted) == operationMode4)
                        {
                            //操作モードが申込完了
                            screenStatus = StringTable.BACK_TO_APPLICATION_INFORMATION_SCREEN;
                        }
                        else
                        {
                            //操作モードが申込完了以外
                            screenStatus = StringTable.BACK_TO_APPLICATION_COMPLETION_SCREEN;
                        }
                        // Close-and-navigate variant, passing RETURN_TO_HOME_SCREEN as the second
                        // label and CLOSE_RESERVATIONNO.
                        BusinessErrornDialog_TimeOut(screenStatus, StringTable.RETURN_TO_HOME_SCREEN, NormalKbn.CLOSE_AND_SCREEN_DESTINATION, IsCloseReservationNo.CLOSE_RESERVATIONNO);
                    }
                    else if (aApiKey == ApiKey.ApiKeyAI429)
                    {
                        // Close-only timeout dialog, used for ApiKeyAI429 in every operation mode.
                        BusinessErrornDialog_TimeOut(StringTable.PREY_CHANGE_PLAN_CLOSE, StringTable.RETURN_TO_HOME_SCREEN, NormalKbn.CLOSE, IsCloseReservationNo.CLOSE_RESERVATIONNO);
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;

                // Codes -92, -91 and -1 share one branch. For ApiKeyAI421 or ApiKeyAI429 a
                // service-error dialog is shown; other keys go to the base handling.
                case -92:
                case -91:
                case -1:
                    if (aApiKey == ApiKey.ApiKeyAI421 || aApiKey == ApiKey.ApiKeyAI429)
                    {
                        string operationMode6 = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
                        string screenStatus = string.Empty;
                        string closeStatus = string.Empty;
                        int screenKbn;
                        // In ApplicationCompleted mode the dialog is close-only with
                        // PREY_CHANGE_PLAN_CLOSE. Otherwise it closes and navigates with
                        // BACK_TO_APPLICATION_COMPLETION_SCREEN. The second label is
                        // RETURN_TO_HOME_SCREEN in both cases.
                        if (EnumProccessor.EnumToString(eOperationMode.ApplicationCompleted) == operationMode6)
                        {
                            //操作モードが申込完了
                            closeStatus = StringTable.PREY_CHANGE_PLAN_CLOSE;
                            screenKbn = NormalKbn.CLOSE;
                        }
                        else
                        {
                            //操作モードが申込完了以外
                            closeStatus = StringTable.BACK_TO_APPLICATION_COMPLETION_SCREEN;
                            screenKbn = NormalKbn.CLOSE_AND_SCREEN_DESTINATION;
                        }
                        screenStatus = StringTable.RETURN_TO_HOME_SCREEN;
                        BusinessErrornDialog_JRTicketServiceError(closeStatus, screenStatus, screenKbn, IsCloseReservationNo.CLOSE_RESERVATIONNO);
                    }
                    else
                    {
                        base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    }
                    break;

                // Codes not listed above are handled entirely by the base class.
                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }
        #endregion

        #region //メソッド

        #region //コールバックメソッド

        /// <summary>
        /// Passed to the model's API calls. Each one raises the self-event whose key the
        /// constructor maps to the matching CallBack handler, so the response is handled as a
        /// registered event.
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            ViewModelSelfEvent(EVT_CB_AFTER_GET_SERVER_BUSINESS_DATE);
        }

        private void CallBackGetReservationDetailsProcessing()
        {
            ViewModelSelfEvent(EVT_CB_AFTER_GET_RESERVATION_DETAILS);
        }

        private void CallBackGetQrPrintIssueProcessing()
        {
            ViewModelSelfEvent(EVT_CB_AFTER_GET_QR_PRINT_ISSUE);
        }

        #endregion

        #region //画面作成メソッド

        /// <summary>
        /// 画面作成メソッド.
        /// </summary>
        private void CreateScreen()
        {
            //QR券配布画面
            _entScreenData = new QRDistributionPageEntity();
            // Static labels go in first; SetQrTicketScreen then adds the reservation number and
            // the companion rows to the same instance.
            _entScreenData.QrTicketText = QR_TICKET_TEXT;
            _entScreenData.ShowQrTicketText = SHOW_QR_TICKET_TEXT;
            _entScreenData.FellowQrTicketText = FELLOW_QR_TICKET_TEXT;
            _entScreenData.FellowAnnaiText = FELLOW_ANNAI_TEXT;
            _entScreenData.DescriptionText = DESCRIPTION_TEXT;
            _entScreenData.DescriptionText1 = DESCRIPTION_TEXT1;
            _entScreenData.DescriptionText2 = DESCRIPTION_TEXT2;
            _entScreenData.TransferText = BTN_TRANSFER_TEXT;
            _entScreenData.PrintText = BTN_PRINT_TEXT;
            _entScreenData.PrintAllText = BTN_PRINT_ALL_TEXT;

            // SetQrTicketScreen returns the entity it was given, so this reassignment keeps the
            // same object.
            _entScreenData = SetQrTicketScreen(_entScreenData);

            // With no companion rows the companion section is hidden. This covers a member
            // travelling alone and the case where every companion has an unmatched JininKbn.
            if (_entScreenData.FellowDistributionEntity.Count == 0)
            {
                _entScreenData.IsVisibleFellow = false;
            }
            else
            {
                _entScreenData.IsVisibleFellow = true;
            }
            _entScreenData.IsVisibleQrArea = true;
            // Assigned through the property rather than the field so that OnPropertyChanged fires
            // for the new entity.
            EntScreenData = _entScreenData;
        }

        /// <summary>
        /// 同行者のQRチケットの発行する準備処理
        /// </summary>
        /// <param name="operationName"></param>
        /// <param name="btnName"></param>
        private void PrepareQrTickets(string operationName, string btnName, int dokoshaJininJoho, string pdfSize)
        {
            // If any time-window or QR-status check fails, an alert has already been shown;
            // nothing is stored, logged or sent.
            if (!CheckFellowQrTicketInfo())
            {
                return;
            }

            // The indicator stays up until CallBackGetQrPrintIssue pops every Mopups popup.
            _modelInstance.DoShowPopUpActivityIndicator();
            // Must run before SetDtaQrChhk, so that a QR status already marked issued in
            // ApplicationCompleted mode is reflected in the flag read next.
            UpdateQrHakkoZumiFlg();

            // QrHakkoFlg carries the inverse of the issued flag: true only while no issue is
            // recorded in memory. It is stored together with the companion bitmask and the PDF
            // size before the API call is made.
            DtaQrChhk dtaQrChhk = SetDtaQrChhk(GetQrHakkoZumiFlg(), dokoshaJininJoho, pdfSize);
            localDataStore.SetDataStore(dtaQrChhk);
            // The log records operation name, button text, bitmask and PDF size, with
            // NextScreenName set to this screen.
            SetDtcIfdataOpeLogShareButton(operationName, btnName, dokoshaJininJoho, pdfSize);

            // DateOfUseInfo in DtaRLInfo is rebuilt from the DtaNadtil reservations right before
            // the print-issue call.
            UpdateDtaRLInfoDateOfUseInfo();

            // The chain continues in CallBackGetQrPrintIssue through the
            // EVT_CB_AFTER_GET_QR_PRINT_ISSUE self-event.
            _modelInstance.CallApiGetQrPrintIssue(CallBackGetQrPrintIssueProcessing);
        }

        /// <summary>
        /// QRチケットの妥当性チェック
        /// </summary>
        /// <returns>True：確認OK　、False：エラー処理あり</returns>
        private bool CheckQrTicketInfo()
        {
            // Two checks in order: a business date before the display start gives CM020020, and a
            // failing BizComParts57 result gives CM020022. Only the first failure is shown.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaSVDate sVDate = localDataStore.GetDataStore<DtaSVDate>();

            if (!CheckValidTimeForTickets(dtaNadtil, sVDate))
            {
                var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(SpappCommentNumber.CM020020);
                ShowMessage(comment);
                return false;
            }

            if (!CheckInvalidTimeForTickets(dtaNadtil, sVDate))
            {
                var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(SpappCommentNumber.CM020022);
                ShowMessage(comment);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 有効期限有りスマホ用QR券表示可能時間かチェック
        /// </summary>
        /// <param name="dtaNadtil">NADtilエンティティ</param>
        /// <param name="sVDate">サーバ業務日付エンティティ</param>
        /// <returns>True：有効時間内　、False：有効時間外</returns>
        private bool CheckValidTimeForTickets(DtaNadtil dtaNadtil, DtaSVDate sVDate)
        {
            // Uses the NORETURN reservation when one exists and falls back to RETURN, so the start
            // is taken from the NORETURN use date whenever it is present.
            NADtilReservation reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == OUtKbn.NORETURN);
            if (reservation == null)
            {
                reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == OUtKbn.RETURN);
            }

            // 予約券表示許可時間確認
            string startTime = localDataStore.GetDataStore<AppSettings>().GetAppSettingData(AppSettingNo.TicketValidInvalidStartEndTime);
            // Builds the comparison stamp from the date part (the first 8 characters) of
            // DateTimeOfUse, followed by the start-time setting and "00". The result is compared
            // as a string against SvDate.
            string dateTimeOfUse = reservation.DateTimeOfUse.Substring(0, 8);
            dateTimeOfUse = dateTimeOfUse + startTime + "00";

            // ①取得したサーバ業務日付が以下の時間以降の場合
            if (0 <= sVDate.SvDate.CompareTo(dateTimeOfUse))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 有効期限切れスマホ用QR券表示不可能時間かチェック
        /// </summary>
        /// <param name="dtaNadtil">NADtilエンティティ</param>
        /// <param name="sVDate">サーバ業務日付エンティティ</param>
        /// <returns>True：有効時間内　、False：有効時間外</returns>
        private bool CheckInvalidTimeForTickets(DtaNadtil dtaNadtil, DtaSVDate sVDate)
        {
            // The rule lives in SubFunction.BizComParts57_CheckvalidTimeForTickets, which receives
            // the store, the reservation data and the raw SvDate string.
            int bizComParts57_CheckvalidTimeForTickets = SubFunction.BizComParts57_CheckvalidTimeForTickets(localDataStore, dtaNadtil, sVDate.SvDate);

            // Results 1 to 4 allow display; 0 and any other value make the caller show CM020022.
            switch (bizComParts57_CheckvalidTimeForTickets)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 同行者QRチケットの妥当性チェック
        /// </summary>
        /// <returns>True：確認OK　、False：エラー処理あり</returns>
        private bool CheckFellowQrTicketInfo()
        {
            // Three checks in order: display start (CM020021), expiry (CM020022) and QR status
            // (CM010076). The first failure shows its alert and returns false.
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            DtaSVDate sVDate = localDataStore.GetDataStore<DtaSVDate>();

            if (!CheckValidTimeForFellowTickets(dtaNadtil, sVDate))
            {
                var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(SpappCommentNumber.CM020021);
                ShowMessage(comment);
                return false;
            }

            if (!CheckInvalidTimeForFellowTickets(dtaNadtil, sVDate))
            {
                var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(SpappCommentNumber.CM020022);
                ShowMessage(comment);
                return false;
            }

            if (!CheckQrStatusForErrors(dtaNadtil))
            {
                var comment = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(SpappCommentNumber.CM010076);
                ShowMessage(comment);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 同行者QR券有効期限内表示可能時間かチェック
        /// </summary>
        /// <param name="dtaNadtil">NADtilエンティティ</param>
        /// <param name="sVDate">サーバ業務日付エンティティ</param>
        /// <returns>True：有効時間内　、False：有効時間外</returns>
        private bool CheckValidTimeForFellowTickets(DtaNadtil dtaNadtil, DtaSVDate sVDate)
        {
            // Both settings come from AppSettings. The day offset goes through Functions.ToInt,
            // and the time is kept as a string for concatenation.
            AppSettings appSetting = localDataStore.GetDataStore<AppSettings>();
            // 「QR券同行者表示対象期限開始日」
            int qrDistributionStartDay = Functions.ToInt(appSetting.GetAppSettingData(AppSettingNo.StaticQrDistributionStartDay));
            // 「QR券有効期限切れ表示制御有効時間開始」
            string qrDistributionStartTime = appSetting.GetAppSettingData(AppSettingNo.TicketValidInvalidStartEndTime);

            // Same leg preference as CheckValidTimeForTickets: NORETURN first, then RETURN.
            NADtilReservation reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == OUtKbn.NORETURN);
            if (reservation == null)
            {
                reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == OUtKbn.RETURN);
            }

            // The window opens qrDistributionStartDay days before the use date, at the configured
            // start time. Example: with a setting of 3 and use date D, the stamp is D minus 3 days
            // as yyyyMMdd, then the time setting, then "00". Any time part of DateTimeOfUse is
            // dropped by the format.
            DateTime startDate = Functions.StringToDateTime(reservation.DateTimeOfUse).AddDays(-qrDistributionStartDay);
            string zenkaiDate = startDate.ToString("yyyyMMdd") + qrDistributionStartTime + "00";

            // ①取得したサーバ業務日付が以下の時間以降の場合
            if (0 <= sVDate.SvDate.CompareTo(zenkaiDate))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 同行者QR券有効期限切れかチェック
        /// </summary>
        /// <param name="dtaNadtil">NADtilエンティティ</param>
        /// <param name="sVDate">サーバ業務日付エンティティ</param>
        /// <returns>True：有効時間内　、False：有効時間外</returns>
        private bool CheckInvalidTimeForFellowTickets(DtaNadtil dtaNadtil, DtaSVDate sVDate)
        {
            // Expiry combines the first ticket's ValidTo with this end-time setting and "00".
            string expirationTime = localDataStore.GetDataStore<AppSettings>().GetAppSettingData(AppSettingNo.StaticQrDistributionEndTime);
            // 戻りがない場合
            NADtilReservation reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == OUtKbn.RETURN);
            // Reverse preference to the start checks: RETURN is used when it exists and has
            // Tickets. A missing RETURN, or one with null Tickets, falls back to NORETURN.
            if (reservation != null)
            {
                if (reservation.Tickets == null)
                {
                    reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == OUtKbn.NORETURN);
                }
            }
            else
            {
                reservation = dtaNadtil.Reservations.FirstOrDefault(x => x.OfukuKbn == OUtKbn.NORETURN);
            }
            // Only Tickets[0] is consulted. The check passes while the expiry stamp sorts at or
            // after SvDate, so a value equal to the expiry is still valid.
            string expirationDate = reservation.Tickets[0].ValidTo + expirationTime + "00";

            // ①取得したサーバ業務日付が以下の時間以前の場合
            if (0 <= expirationDate.CompareTo(sVDate.SvDate))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// QR券ステータスエラーのチェック
        /// </summary>
        /// <param name="dtaNadtil">NADtilエンティティ</param>
        /// <returns>True：確認OK　、False：エラー処理あり</returns>
        private bool CheckQrStatusForErrors(DtaNadtil dtaNadtil)
        {
            // Passes for a null or empty QrNinshoKanri. Fails as soon as any entry has QrStatus
            // "A" or "B".
            if (dtaNadtil.QrNinshoKanri != null && dtaNadtil.QrNinshoKanri.Count() > 0)
            {
                if (dtaNadtil.QrNinshoKanri.Any(x => x.QrStatus == "A" || x.QrStatus == "B"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// QR発行済みフラグ
        /// </summary>
        private bool GetQrHakkoZumiFlg()
        {
            // メモリ上に「QR発行済」のフラグが一度もセットされていない場合
            return !_qrHakkoZumiFlg;
        }

        /// <summary>
        /// QR発行済みフラグ設定
        /// </summary>
        private void UpdateQrHakkoZumiFlg()
        {
            // メモリ上に「QR発行済」のフラグがセットされている場合は処理なし
            if (_qrHakkoZumiFlg)
            {
                // Once the flag is true this returns at once, so the stored QR status is read at
                // most until the first issue is recorded.
                return;
            }

            // Only ApplicationCompleted mode seeds the flag from QrNinshoKanri. In other modes it
            // stays false until a print-issue callback sets it.
            string operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;

            // 操作モードが申込み完了の場合
            if (EnumProccessor.EnumToString(eOperationMode.ApplicationCompleted).Equals(operationMode))
            {
                DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

                // 予約画面より取得のQR管理簿がある場合
                if (dtaNadtil.QrNinshoKanri != null)
                {
                    // A single entry with the issued status is enough to set the flag.
                    if (dtaNadtil.QrNinshoKanri.Any(x => x.QrStatus == QR_STATUS_HAKKO_ZUMI))
                    {
                        // 予約画面より取得のQR発行状況が発行済で指示画面(mem)より取得のQR発行済みフラグがOFFの場合
                        _qrHakkoZumiFlg = true;
                    }
                }
            }
        }

        /// <summary>
        /// 閲覧者人院情報.
        /// </summary>
        /// <param name="value">同行者の番号.</param>
        /// <returns>閲覧者人院情報</returns>
        private int GetDokoshaJininJoho(int value)
        {
            // Values outside 1 to 5 leave 0, so no companion bit is set in the request.
            int dokoshaJininJoho = 0;
            switch (value)
            {
                case 1:
                    dokoshaJininJoho = DOKOSHA_JININ_JOHO1;
                    break;
                case 2:
                    dokoshaJininJoho = DOKOSHA_JININ_JOHO2;
                    break;
                case 3:
                    dokoshaJininJoho = DOKOSHA_JININ_JOHO3;
                    break;
                case 4:
                    dokoshaJininJoho = DOKOSHA_JININ_JOHO4;
                    break;
                case 5:
                    dokoshaJininJoho = DOKOSHA_JININ_JOHO5;
                    break;
            }
            return dokoshaJininJoho;
        }

        /// <summary>
        /// PDF共有画面表示
        /// </summary>
        private void ShowModalForShare()
        {
            // Reads the base64 PdfData held in DtaQrChrst and decodes it to raw bytes for the
            // file.
            byte[] base64 = Convert.FromBase64String(localDataStore.GetDataStore<DtaQrChrst>().PdfData);
            string pdfName = STRING_PREFIX_PDF + ".pdf";
            // A fixed name in the app data directory, so each share overwrites the previous file.
            string pdfPath = Path.Combine(FileSystem.AppDataDirectory, pdfName);

            // The delete is required because FileMode.CreateNew throws when the file already
            // exists.
            if (File.Exists(pdfPath))
            {
                File.Delete(pdfPath);
            }

            // The writer is closed inside the using block, so the bytes are written before the
            // existence check below.
            using (FileStream fs = new FileStream(pdfPath, FileMode.CreateNew))
            {
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Write(base64, 0, base64.Length);
                bw.Close();
            }

            // If the file is absent after writing, the share sheet is not opened.
            if (!File.Exists(pdfPath))
            {
                return;
            }

            // Sharing runs on the UI dispatcher. The returned task is not awaited, so this method
            // returns before the user finishes with the share sheet.
            Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
            {
                Share.RequestAsync(new ShareFileRequest
                {
                    File = new ShareFile(pdfPath)
                });
            });
        }

        /// <summary>
        /// ポップアップ画面表示
        /// </summary>
        /// <param name="comment">コメント</param> 
        private void ShowMessage(string comment)
        {
            // OK-only alert titled MESSAGE_TITLE_TEXT with ShowSystemAlertDialog as its callback.
            // The caller does not wait for it to close.
            PopUpAlertDlog popUpAlertDlog = new PopUpAlertDlog(
                MESSAGE_TITLE_TEXT, comment,
                StringTable.BUTTON_OK,
                null, ShowSystemAlertDialog);
            Mopups.Services.MopupService.Instance.PushAsync(popUpAlertDlog);
        }

        /// <summary>
        /// 前画面への遷移先を決定する処理を行います。
        /// </summary>
        private void GetPrevScreen()
        {
            // Closes this modal with animation. The returned task is not awaited.
            navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// 次画面への遷移先を決定する処理を行います。
        /// </summary>
        private async Task GetNextScreen()
        {
            // The store is backed up before the modal view changes to ShowQRTicketPageViewModel.
            localDataStore.BackupDataStore();
            await navigationService.NavigateChangeModalViewAsync<ShowQRTicketPageViewModel>();
        }
        #endregion

        #region//コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">画面遷移サービス</param>
        public QRDistributionPageViewModel(INavigationService navigationService) : base(navigationService, true)
        {
            // Sets the screen ID used in operation logs, TransitionParent and the model
            // constructor.
            this.ViewModelScreenId = DsaCommonConstants.SCREEN_ID_QRDISTRIBUTIONPAGEVIEW;
            // Maps each callback key to its handler, so the self-events raised by the
            // CallBack...Processing wrappers reach these methods.
            this.AddCommandFunctionTable(EVT_CB_AFTER_GET_SERVER_BUSINESS_DATE, this.CallBackGetServerBusinessDate);
            this.AddCommandFunctionTable(EVT_CB_AFTER_GET_RESERVATION_DETAILS, this.CallBackGetReservationDetails);
            this.AddCommandFunctionTable(EVT_CB_AFTER_GET_QR_PRINT_ISSUE, this.CallBackGetQrPrintIssue);

            //戻るボタンイベントを処理を追加
            this.AddCommandFunctionTable(EVT_BACK_BUTTON_PROCESS, ExecButtonFunction(Back_OnClicked));

            // The show-QR button goes through the button command table, while the share and print
            // buttons use their own ICommand properties below.
            this.AddCommandFunctionTableBtn(EVT_PARAMETER_BTN_SHOWQRCODE, this.ShowQrCode_OnClicked);
            // Command<int> receives the companion position, which GetDokoshaJininJoho turns into a
            // single bit.
            ShareOnClickedCommand = new Command<int>(async (val) => await Share_OnClicked(val));
            PrintOnClickedCommand = new Command<int>(async (val) => await Print_OnClicked(val));
            // Print-all ignores its parameter and always requests all five companion bits.
            PrintAllOnClickedCommand = new Command(async _ => await PrintAll_OnClicked());
        }
        #endregion

        #region //画面機能メソッド

        /// <summary>
        /// 画面初期処理
        /// 非同期で初期処理を行う（XAMLの初期処理が終了した後）
        /// </summary>
        /// <param name="navigationData">遷移元画面からのデータ</param>
        public override Task InitializeAsync(object navigationData)
        {
            // The model is created here, before InitialProcessingStartAsync, which calls it first.
            _modelInstance = new QRDistributionPageModel(this, ViewModelScreenId);

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理開始
        /// 初期処理開始（画面表示開始処理以降）
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // First step of the chain; CallBackGetServerBusinessDate decides what follows from the
            // operation mode.
            _modelInstance.CallApiGetServerBusinessDate(this.CallBackGetServerBusinessDateProcessing);

            return base.InitialProcessingStartAsync();
        }

        #region //イベント処理
        /// <summary>
        /// 現在日時取得のコールバック
        /// </summary>
        private async Task CallBackGetServerBusinessDate()
        {
            // In ApplicationCompleted mode DtaRLInfo is filled from DtaNadtil and the screen is
            // built at once. In other modes DtaRLInfo is replaced from DtaRRInfo, its check-in
            // list is cleared, and the detail API is called; the screen is built in that callback.
            string operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;

            // 操作モードが申込完了の場合
            if (EnumProccessor.EnumToString(eOperationMode.ApplicationCompleted).Equals(operationMode))
            {
                //申込完了の場合、取得した予約番号、受付番号を設定
                UpdateDtaRLInfo();
                // The screen is built only after DtaRLInfo is updated.
                UpdateView();
            }
            else
            {
                // 申込み完了画面以外の場合
                // 申込完了_予約詳細確認レスポンスデータ_予約情報_ﾁｪｯｸｲﾝ利用向け予約情報：[]を申込完了ﾁｪｯｸｲﾝ利用予約情報に設定
                SetDtaRLInfoFromDtaRRInfo();
                // 申込完了_予約詳細確認レスポンスデータ_予約情報_ﾁｪｯｸｲﾝ利用向け予約情報は存在しても使わないので削除する
                UpdateDtaRLInfoReservationInfoForCheckInUse();

                // AI-009(結果用)　予約情報詳細確認
                _modelInstance.CallApiGetReservationDetail(CallBackGetReservationDetailsProcessing);
            }
            await Task.Delay(1);
        }

        /// <summary>
        /// 予約情報詳細確認のコールバック
        /// </summary>
        private async Task CallBackGetReservationDetails()
        {
            // 申完了_予約詳細確認レスポンスを申込完了_予約詳細確認レスポンスに上書き
            UpdateDtaRLInfo();
            // Builds the screen after the reservation-detail response, and only after the same
            // DtaRLInfo update as in the completed-mode path.
            UpdateView();
            await Task.Delay(1);
        }

        /// <summary>
        /// QR発行状態確認のコールバック
        /// </summary>
        private async Task CallBackGetQrPrintIssue()
        {
            // Recording the issue first means every later DtaQrChhk sends QrHakkoFlg false.
            _qrHakkoZumiFlg = true;
            // Every Mopups popup, the activity indicator included, is dismissed before the file is
            // written and the share sheet opens.
            await Mopups.Services.MopupService.Instance.PopAllAsync(true);
            ShowModalForShare();
        }
        #endregion

        /// <summary>
        /// 画面設定
        /// </summary>
        private void UpdateView()
        {
            //画面を作る
            CreateScreen();
            //通信終了（表示開始処理に移る）
            InitializeCommunicationCompleted();

            //この画面での画面生成にかかった時間を出力する関数
            PerformanceMeasurementDebugWriteLine();
        }
        #endregion

        #region //画面イベントハンドラ

        #region //デバイスの戻るボタン押下
        /// <summary>
        /// バックボタン押下
        /// </summary>
        public override bool OnBackKeyPressed()
        {
            // The hardware back key triggers the same handler as the on-screen back button, but
            // only while the page is visible. The base result is returned either way.
            if (PageIsVisible)
            {
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(async () =>
                {
                    await Back_OnClicked();
                });
            }
            return base.OnBackKeyPressed();
        }

        /// <summary>
        /// 戻るボタンを押した時の処理
        /// </summary>
        private async Task Back_OnClicked()
        {
            // The log is written before UpdateScreenStatusInformation changes TransitionParent, so
            // PrevScreenName holds the screen that opened this one.
            SetDtcIfdataOpeLogBackButton();
            UpdateScreenStatusInformation(nameof(Back_OnClicked));

            // Closes the modal after the log and the screen status are stored.
            GetPrevScreen();
            await Task.Delay(1);
        }
        #endregion

        /// <summary>
        /// QRチケットを表示ボタンを押した時の処理
        /// </summary>
        private async Task ShowQrCode_OnClicked()
        {
            // If a time check fails, an alert is shown and nothing is logged or navigated.
            if (!CheckQrTicketInfo())
            {
                return;
            }
            // Same order as the back button: log first, then TransitionParent, then navigation.
            SetDtcIfdataOpeLogShowQrCodeButton();
            UpdateScreenStatusInformation(nameof(ShowQrCode_OnClicked));
            await GetNextScreen();
        }

        /// <summary>
        /// スマホへ転送ボタンを押した時の処理
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private async Task Share_OnClicked(int value)
        {
            // Returns early when IsExecuteCommand rejects this command name with the 0.5 interval
            // argument.
            if (!IsExecuteCommand(nameof(Share_OnClicked), 0.5))
            {
                return;
            }
            // Share always asks for the PDF_SUMAHO size for the single selected companion.
            PrepareQrTickets(OPE_LOG_SHARE_BUTTON, OPE_LOG_SHARE_STRING, GetDokoshaJininJoho(value), PDF_SUMAHO);
            await Task.Delay(1);
        }

        /// <summary>
        /// 印刷利用ボタンを押した時の処理
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private async Task Print_OnClicked(int value)
        {
            if (!IsExecuteCommand(nameof(Print_OnClicked), 0.5))
            {
                return;
            }
            // Print asks for PDF_A4 for the single selected companion.
            PrepareQrTickets(OPE_LOG_PRINT_BUTTON, OPE_LOG_PRINT_STRING, GetDokoshaJininJoho(value), PDF_A4);
            await Task.Delay(1);
        }

        /// <summary>
        /// ご同行者さま全員分を印刷ボタンを押した時の処理
        /// </summary>
        /// <returns></returns>
        private async Task PrintAll_OnClicked()
        {
            if (!IsExecuteCommand(nameof(PrintAll_OnClicked), 0.5))
            {
                return;
            }
            // All five bits are requested whatever the actual number of companions.
            PrepareQrTickets(OPE_LOG_PRINT_ALL_BUTTON, OPE_LOG_PRINT_ALL_STRING, DOKOSHA_JININ_JOHO, PDF_A4);
            await Task.Delay(1);
        }
        #endregion

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public override void Dispose()
        {
            // The model is disposed and nulled first. The null-conditional call covers disposal
            // before InitializeAsync.
            _modelInstance?.Dispose();
            _modelInstance = null;

            // ClearProperty is called on the entity before the field is dropped.
            this.ClearProperty(_entScreenData);
            _entScreenData = null;

            base.Dispose();
        }
        #region //エンティティ作成処理

        /// <summary>
        /// QRチケット画面作成.
        /// </summary>
        /// <param name="entity">エンティティ</param>
        private QRDistributionPageEntity SetQrTicketScreen(QRDistributionPageEntity entity)
        {
            //NADtilエンティティ
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // The reservation number text is the prefix followed directly by YoyakuNo.
            entity.TextReservationNumber = RESERVATION_NUMBER + dtaNadtil.YoyakuNo;
            entity.FellowDistributionEntity = new List<QRDistributionPageEntity.FellowQRDistributionEntity>();

            // Passengers are sorted by JininNo; the first one is treated as the member and
            // removed, and the rest are companions.
            List<NADtilPassenger> listAllFellow = dtaNadtil.Passengers.OrderBy(x => x.JininNo).ToList();
            // 本人分を削除
            listAllFellow.RemoveAt(0);

            // [所定要素.人員区分] 順にソート
            List<QRDistributionPageEntity.FellowQRDistributionEntity> listJininKbn1 = new List<QRDistributionPageEntity.FellowQRDistributionEntity>();
            List<QRDistributionPageEntity.FellowQRDistributionEntity> listJininKbn2 = new List<QRDistributionPageEntity.FellowQRDistributionEntity>();

            // ListIndex is each companion's 1-based position in JininNo order, set before the rows
            // are regrouped by category.
            for (int i = 0; i < listAllFellow.Count; i++)
            {
                QRDistributionPageEntity.FellowQRDistributionEntity fellowQRDistributionEntity = new QRDistributionPageEntity.FellowQRDistributionEntity();
                fellowQRDistributionEntity.ListIndex = (i + 1);
                fellowQRDistributionEntity.BtnTransferText = BTN_TRANSFER_TEXT;
                fellowQRDistributionEntity.BtnPrintText = BTN_PRINT_TEXT;
                switch (listAllFellow[i].JininKbn)
                {
                    case JININKBN_ADULT:
                        fellowQRDistributionEntity.FellowIcon = ICON_FILE_NAME_ADULT;
                        // FellowNum counts within the category. Example: companions in order
                        // adult, child, adult get adult 1, child 1, adult 2, with ListIndex 1, 2,
                        // 3.
                        fellowQRDistributionEntity.FellowNum = string.Format(DSAJS601_STRING_ADULT, listJininKbn1.Count + 1);
                        listJininKbn1.Add(fellowQRDistributionEntity);
                        break;

                    case JININKBN_CHILD:
                        fellowQRDistributionEntity.FellowIcon = ICON_FILE_NAME_CHILD;
                        fellowQRDistributionEntity.FellowNum = string.Format(DSAJS601_STRING_CHILD, listJininKbn2.Count + 1);
                        listJininKbn2.Add(fellowQRDistributionEntity);
                        break;

                    // Passengers with an unmatched JininKbn create a row that is never added, but
                    // their position still uses up a ListIndex value.
                    default:
                        break;
                }
            }

            // All adults are appended first, then all children. The example above is shown as
            // adult 1 (ListIndex 1), adult 2 (ListIndex 3), child 1 (ListIndex 2).
            for (int i = 0; i < listJininKbn1.Count; i++)
            {
                entity.FellowDistributionEntity.Add(listJininKbn1[i]);
            }

            for (int i = 0; i < listJininKbn2.Count; i++)
            {
                entity.FellowDistributionEntity.Add(listJininKbn2[i]);
            }

            return entity;
        }
        #endregion

        #region  //画面状態引継ぎ情報更新メソッド
        /// <summary>
        /// 画面状態引継ぎ情報更新メソッド(操作履歴更新含む)
        /// </summary>
        /// <param name="funcName">メソッド名</param>
        private void UpdateScreenStatusInformation(string funcName)
        {
            // Only the back and show-QR handlers set TransitionParent to this screen. Any other
            // name writes DtaScrStt back unchanged.
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            if (funcName.Equals(nameof(this.Back_OnClicked)) || funcName.Equals(nameof(this.ShowQrCode_OnClicked)))
            {
                dtaScrStt.TransitionParent = ViewModelScreenId;
            }
            localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// メモリ上のQR発行状況作成.
        /// </summary>
        /// <param name="qrHakkoFlg">メモリ上のQR発行状況.</param>
        /// <param name="dokoshaJininJoho">閲覧者人員情報.</param>
        /// <param name="pdfSize">pdfサイズ.</param>
        /// <returns>DTA_QR発行チェックエンティティ</returns>
        public DtaQrChhk SetDtaQrChhk(bool qrHakkoFlg, int dokoshaJininJoho, string pdfSize)
        {
            // Plain factory: the three arguments are copied into a new DtaQrChhk without
            // validation.
            return new DtaQrChhk()
            {
                QrHakkoFlg = qrHakkoFlg,
                DokoshaJininJoho = dokoshaJininJoho,
                PdfSize = pdfSize,
            };
        }
        #endregion


        #region //Dtcエンティティ作成処理
        /// <summary>
        /// 操作ログ共通作成.
        /// </summary>
        /// <returns>DTC複数情報格納領域</returns>
        public DtcIfdata SetDtcIfdataOpeLogCommon()
        {
            // Shared part of every operation log: the start time with milliseconds, the previous
            // screen from TransitionParent, and this screen's ID.
            OperationLog operationLog = new OperationLog();
            DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

            // 操作履歴開始
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            // 前画面ID
            operationLog.PrevScreenName = scrStt.TransitionParent;
            // 画面ID
            operationLog.ScreenName = ViewModelScreenId;

            // Callers add the next screen, operation name and parameters, then store the result.
            return new DtcIfdata()
            {
                OperationLog = operationLog
            };
        }

        /// <summary>
        /// 操作ログ（戻るボタン押下）
        /// </summary>
        public void SetDtcIfdataOpeLogBackButton()
        {
            var dtcIfdata = SetDtcIfdataOpeLogCommon();
            string operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            // The next screen ID depends on the operation mode: one fixed ID for
            // ApplicationCompleted and another for all other modes.
            if (EnumProccessor.EnumToString(eOperationMode.ApplicationCompleted).Equals(operationMode))
            {
                dtcIfdata.OperationLog.NextScreenName = "DSAJS173";
            }
            else
            {
                dtcIfdata.OperationLog.NextScreenName = "DSAJS262";
            }
            dtcIfdata.OperationLog.OperationName = OPE_LOG_BACK_BUTTON;
            dtcIfdata.OperationLog.Param01 = OPE_LOG_BACK_STRING;
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 操作ログ（QRチケットを表示するボタン押下）
        /// </summary>
        public void SetDtcIfdataOpeLogShowQrCodeButton()
        {
            var dtcIfdata = SetDtcIfdataOpeLogCommon();
            // Targets the ticket display screen that GetNextScreen opens.
            dtcIfdata.OperationLog.NextScreenName = DsaCommonConstants.SCREEN_ID_SHOWQRTICKETPAGEVIEW;
            dtcIfdata.OperationLog.OperationName = OPE_LOG_SHOWQRCODE_BUTTON;
            dtcIfdata.OperationLog.Param01 = OPE_LOG_SHOWQRCODE_STRING;
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 操作ログ（スマホへ転送ボタン押下）
        /// </summary>
        public void SetDtcIfdataOpeLogShareButton(string operationName, string btnName, int dokoshaJininJoho, string pdfSize)
        {
            var dtcIfdata = SetDtcIfdataOpeLogCommon();
            // Sharing and printing keep the user on this screen, so NextScreenName is this
            // screen's own ID.
            dtcIfdata.OperationLog.NextScreenName = ViewModelScreenId;
            dtcIfdata.OperationLog.OperationName = operationName;
            dtcIfdata.OperationLog.Param01 = btnName;
            // Param02 holds the companion bitmask converted by IntToStringBin, and Param03 the PDF
            // size code.
            dtcIfdata.OperationLog.Param02 = dokoshaJininJoho.IntToStringBin();
            dtcIfdata.OperationLog.Param03 = pdfSize;
            localDataStore.SetDataStore(dtcIfdata);
        }
        #endregion

        #region //通信関連処理（オーバーライド系）

        /// <summary>
        /// 申込完了_予約詳細確認レスポンスを申込完了予約情報に上書きする
        /// </summary>
        private void SetDtaRLInfoFromDtaRRInfo()
        {
            DtaRLInfo dtaRLInfo;
            // DtaRLInfo in the store is replaced with Rrinfo from DtaRRInfo, converted through
            // DeepCopy<DtaRLInfo>.
            dtaRLInfo = localDataStore.GetDataStore<DtaRRInfo>().Rrinfo.DeepCopy<DtaRLInfo>();
            localDataStore.SetDataStore(dtaRLInfo);
        }

        /// <summary>
        /// 申完了_予約詳細確認レスポンスを申込完了_予約詳細確認レスポンスに上書き
        /// </summary>
        private void UpdateDtaRLInfo()
        {
            // 申込_予約画面レスポンス
            DtaRLInfo dtaRLInfoRes = localDataStore.GetDataStore<DtaRLInfo>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // ReservationInfo is created when absent, so the three fields below can always be
            // assigned.
            if (dtaRLInfoRes.ReservationInfo == null)
            {
                dtaRLInfoRes.ReservationInfo = new ReservationInfo();
            }
            dtaRLInfoRes.ReservationInfo.ReservedNumber = dtaNadtil.YoyakuNo;
            dtaRLInfoRes.ReservationInfo.PnrReference = dtaNadtil.PnrRef;
            // YoyakujyunNo is read with .Value, so it must be set at this point.
            dtaRLInfoRes.ReservationInfo.OrderOfReserved = dtaNadtil.YoyakujyunNo.Value;
            localDataStore.SetDataStore(dtaRLInfoRes);
        }

        /// <summary>
        /// 申込完了_予約詳細確認レスポンス.予約情報：[]を削除
        /// </summary>
        private void UpdateDtaRLInfoReservationInfoForCheckInUse()
        {
            // 指示とQR画面のモーダル共通領域のレスポンス.
            DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // The check-in reservation list is set to null and DtaRLInfo is stored again.
            dtaRLInfo.ReservationInfoForCheckInUse = null;
            localDataStore.SetDataStore(dtaRLInfo);
        }

        /// <summary>
        /// 利用予約の利用日時情報JSONの作成処理
        /// APIが要求する利用日時情報リストJSON要素を作成したデータを申込完了_予約詳細確認レスポンスTypeのDateOfUseInfoにセットして引数で返す
        /// </summary>
        private void UpdateDtaRLInfoDateOfUseInfo()
        {
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // A null or empty Reservations leaves DtaRLInfo untouched, including any DateOfUseInfo
            // it already holds.
            if (dtaNadtil.Reservations is { Length: > 0 })
            {
                // 画面の指示とQRモーダル共通領域のレスポンス
                DtaRLInfo dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();

                List<DateOfUseInfo> dateOfUseInfoList = new List<DateOfUseInfo>();

                foreach (NADtilReservation reservation in dtaNadtil.Reservations)
                {
                    // One entry per reservation, in DtaNadtil order, holding only the yyyyMMdd
                    // date of DateTimeOfUse.
                    dateOfUseInfoList.Add(new DateOfUseInfo
                    {
                        DateOfUse = Functions.StringToDateTime(reservation.DateTimeOfUse).ToString("yyyyMMdd")
                    });
                }

                // Replaces any earlier DateOfUseInfo array completely, then writes DtaRLInfo back
                // to the store.
                dtaRLInfo.DateOfUseInfo = dateOfUseInfoList.ToArray();
                localDataStore.SetDataStore(dtaRLInfo);
            }
        }

        #endregion
        #endregion
    }
}
