/*
 * Drives the screen where each adult passenger enters a seven-character holiday-club membership
 * number; rows are prefilled from stored data, checked, and passed on in a request store. Start-up
 * runs InitScreen and asks the model for the server business date. The model's callback raises
 * EVENT_CB_AFTER_SERVER_BUSINESS_DATE, which sizes the per-row lists from the adult count, gathers
 * prefill values and raises EVENT_UPDATE_VIEW to bind them. Named events reach their handlers
 * through the command table built in the constructor. Cancelling backs up the data store, calls a
 * cancel API chosen by operation mode, then returns to a tab picked by BackPageProcess.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS111
{
    public class InputAdultHolidayClubMembershipNumberPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Row numbers 1 to 6. The integer values let _maxAdultPassenger be matched against cases
        /// directly in CheckInputErrorSingle, and through its string form in SetDataBinding.
        /// </summary>
        private enum ePersonIndex : int { One = 1, Two = 2, Three = 3, Four = 4, Five = 5, Six = 6 }

        /// <summary>
        /// Per-row staging lists, index 0 being the first adult.
        /// CallBackGetServerBusinessDateProcess appends one slot per adult, UpdateView writes
        /// prefill values into them, and SetDataBinding copies them into the bound entity.
        /// </summary>
        private List<string> _entryTextList = new List<string>();
        /// <summary>
        /// Visibility flags, all set true. SetDataBinding reads them one slot shifted: index 0
        /// drives row Two, index 1 row Three, and so on, because row One has no visibility flag.
        /// </summary>
        private List<bool> _isVisibleList = new List<bool>();
        /// <summary>
        /// Prefill comments per row. UpdateView turns a non-empty comment into a visible error for
        /// that row.
        /// </summary>
        private List<string> _errorTextList = new List<string>();
        private List<bool> _isVisibleError = new List<bool>();
        /// <summary>
        /// Filled by checkInputErrorOther with the non-empty entry texts in row order. SetDtaOKKchk
        /// later sends exactly this list, so the duplicate check has to run before the request is
        /// built.
        /// </summary>
        private List<string> _inputNumList = new List<string>();
        /// <summary>
        /// Parsed from the MaxReqNum app setting and passed on unchanged as MaxCnt in the
        /// membership-check request.
        /// </summary>
        private int _maxNumber;
        /// <summary>
        /// Adult count from GetInfoRidePeople. It decides how many rows are bound and validated,
        /// and it is sent as OtokyuKaiinNoCnt.
        /// </summary>
        private int _maxAdultPassenger;
        /// <summary>
        /// Prefill values gathered by CheckHolidayClubMember. The list can hold more entries than
        /// there are adults; UpdateView reads only the first _maxAdultPassenger of them.
        /// </summary>
        private List<AdultHolidayClubMemberNumberInfo> _adultHolidayClubMemberNumberInfo;
        /// <summary>
        /// One prefill row: the membership number to show, and a comment that appears as that row's
        /// error when it is non-empty.
        /// </summary>
        public class AdultHolidayClubMemberNumberInfo
        {
            public string MemberNumber { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        /// Created in InitializeAsync. It runs the server-date start-up step and is the
        /// communication target for the cancel API calls.
        /// </summary>
        private InputAdultHolidayClubMembershipNumberPageModel _modelInstance;

        /// <summary>
        /// Screen id for this page, used as ViewModelScreenId and written as TransitionParent
        /// before leaving the screen.
        /// </summary>
        public const string DSAJS111_SCREEN_ID = "DSAJS111";
        /// <summary>
        /// GetRideDate selects outbound routes and reservations by these OfukuKbn values.
        /// </summary>
        public const string NADTIL_ROUND_TRIP_OUT_BOUND = "1";
        public const string NADTIL_ROUND_TRIP_RETURN = "2";
        public const string RSRSLT_ROUND_TRIP_OUT_BOUND = "1";
        public const string RSRSLT_ROUND_TRIP_RETURN = "2";

        /// <summary>
        /// Values compared with DtaScrStt.OperationMode throughout this class.
        /// </summary>
        public const string DTA_SCRSTT_Top = "0";
        public const string DTA_SCRSTT_NomalApplication = "1";
        public const string DTA_SCRSTT_TicketlessAdvanceReservation = "2";
        public const string DTA_SCRSTT_Favorite = "3";
        public const string DTA_SCRSTT_UsePoint = "4";
        public const string DTA_SCRSTT_RideChange = "5";
        public const string DTA_SCRSTT_FavoritRegister = "6";
        public const string DTA_SCRSTT_BasicConditionSetting = "7";
        public const string DTA_SCRSTT_RideChangeReturnTripOnly = "8";
        /// <summary>
        /// These three are compared against ReservationKbn, not OperationMode, so their values "0",
        /// "1" and "2" do not clash with the operation-mode values above.
        /// </summary>
        public const string DTA_SCRSTT_NomalReservation = "0";
        public const string DTA_SCRSTT_AdvanceReservation = "1";
        public const string DTA_SCRSTT_NightReservation = "2";

        /// <summary>
        /// Values for YoyakuKeyInfoKbn. BackPageProcess writes DTA_SCRSTT_YOYAKUKEY_INFO_KBN when
        /// it copies a reservation key into the screen state.
        /// </summary>
        public const string DTA_SCRSTT_YOYAKUKEY_INFO_KBN = "1";
        public const string DTA_SCRSTT_YOYAKUKEY_INFO_KBN_TICKELESS = "2";
        public const string DTA_SCRSTT_YOYAKUKEY_INFO_KBN_ZIZEN = "3";
        public const string DTA_SCRSTT_YOYAKUKEY_INFO_KBN_ZIZEN_TICKELESS = "4";
        public const string DTA_SCRSTT_YOYAKUKEY_INFO_KBN_NIGHT = "5";

        /// <summary>
        /// StartKbn values. BackPageProcess sets START_KBN_PUSH on both paths that end on the
        /// DSAJS201 screen.
        /// </summary>
        public const string START_KBN_NORMAL = "00";
        public const string START_KBN_PUSH = "01";
        public const string START_KBN_APP = "02";

        /// <summary>
        /// BusinessKbn values. BUSINESS_KBN_2 together with a normal reservation makes
        /// BackPageProcess copy the reservation key from DtaNadtil on ride change.
        /// </summary>
        public const string BUSINESS_KBN_1 = "1";
        public const string BUSINESS_KBN_2 = "2";
        public const string BUSINESS_KBN_3 = "3";
        public const string BUSINESS_KBN_4 = "4";
        public const string BUSINESS_KBN_5 = "5";

        /// <summary>
        /// TicketType values. DTA_SCRSTT_SELECT_MIDDLE sends the user to the DSAJS172 confirm
        /// screen instead of DSAJS112, both in navigation and in the operation log.
        /// </summary>
        public const string DTA_SCRSTT_SELECT_MIDDLE = "1";
        public const string DTA_SCRSTT_SELECT_JIPANGU = "2";

        /// <summary>
        /// Operation-log labels. OPE_LOG_DSAJS111_NEXT_BUTTON is written as OperationName by
        /// SetDtcIfdata.
        /// </summary>
        public const string OPE_LOG_DSAJS111_NEXT_BUTTON = "次へ進む ボタン押下";
        public const string OPE_LOG_DSAJS111_NEXT_STRING = "次へ進む";
        public const string OPE_LOG_DSAJS111_CANCEL_BUTTON = "申込をキャンセルする ボタン押下";
        public const string OPE_LOG_DSAJS111_CANCEL_STRING = "申込をキャンセルする";

        /// <summary>
        /// Suffix appended to a row number to name the row in messages. In CheckHolidayClubMember,
        /// row index i = 1 becomes "2" followed by this suffix.
        /// </summary>
        public const string DSAJS111_STRING_NUMBER = "人目";

        /// <summary>
        /// Button labels for the confirmation popup built in ShowDisplayAlert.
        /// </summary>
        public const string MSG_OK = "はい";
        public const string MSG_CANCEL = "いいえ";


        /// <summary>
        /// Event names dispatched through ViewModelSelfEvent. The constructor maps each registered
        /// name to its handler.
        /// </summary>
        public const string EVENT_CALL_API_CHECK_ADULT_NUMBER_PROCESS = "CallApiCheckAdultNumberProcess";
        public const string EVENT_CALL_API_PURCHASE_PROCEDURE_UNCOMPLETED_RETURN = "CallApiPurchaseProcedureUncompletedReturn";
        public const string EVENT_CALL_API_CANCELLATION_RESERVATION_ADVANCE = "CallApiCancellationReservationAdvance";
        public const string EVENT_CB_AFTER_SERVER_BUSINESS_DATE = "CallBackGetServerBusinessDate";
        public const string EVENT_CB_AFTER_CANCEL = "CallBackCancel";


        public const string EVENT_UPDATE_VIEW = "UpdateView";
        public const string MSG_CLOSE = "閉じる";
        /// <summary>
        /// Required length of a membership number, parsed with Functions.ToInt on each check in
        /// CheckInputEntry.
        /// </summary>
        public const string DSAJS111_CHECK_INPUT_LENGTH = "7";

        /// <summary>
        /// Picks error dialogs for the two cancel APIs and the server-date call, and passes
        /// everything else to the base handler. The 4 given to the cancel-API dialogs matches the
        /// 0x04 case in DialogResult, which rolls back the backup taken in CancelOk. The 6 given on
        /// an AI-006 timeout matches the 0x06 case, which retries start-up.
        /// </summary>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            switch (aApiKey)
            {
                case "AI-408":        // 予約取消（事前用）
                case "AI-407":        // 旅行申込未完了返却
                    switch (aWebApiErrorCode)
                    {
                        case -101:    // タイムアウト時
                            BusinessErrornDialog_TimeOut(MSG_CLOSE, "ホーム画面に戻る", 4, 1);
                            break;
                        case -91:
                            BusinessErrornDialog_HighLoad(MSG_CLOSE, "ホーム画面に戻る", 4, 1);
                            break;

                        case -92:
                            BusinessErrornDialog_HighLoadError(MSG_CLOSE, "ホーム画面に戻る", 4, 1);
                            break;
                        case -1:    // 固有エラー ※チケットサービス障害
                            // Error -1 gets the ticket-service dialog only when the stored
                            // DtcIfdata has Ans "3"; any other Ans value falls back to the base
                            // handler. CallCancelApplication stores a fresh DtcIfdata before each
                            // cancel call.
                            if (localDataStore.GetDataStore<DtcIfdata>().Ans == "3")
                            {
                                BusinessErrornDialog_JRTicketServiceError(MSG_CLOSE, "ホーム画面に戻る", 4, 1);
                            }
                            else
                            {
                                base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            }

                            break;

                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;
                case "AI-006":        // サーバー日付取得エラー時処理
                    switch (aWebApiErrorCode)
                    {
                        case -101:    // タイムアウト時
                            BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", 6, 1);
                            break;
                        default:
                            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                            break;
                    }
                    break;

                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        /// <summary>
        /// Handles dialog button positions and passes unknown positions to the base class.
        /// </summary>
        public override void DialogResult(int pos)
        {
            switch (pos)
            {
                // Close after a cancel-API error: restores the data store from the backup that
                // CancelOk took before the API was called.
                case 0x04:    // 閉じるボタン時
                    // バックアップをロールバックして終了
                    localDataStore.RollBackDataStore();
                    break;

                // サーバー日付取得エラー時
                // 再試行ボタン押下
                case 0x06:
                    // Retry after a server-date timeout: the backup is discarded and the start-up
                    // call from InitialProcessingStartAsync is repeated, which again ends in
                    // CallBackGetServerBusinessDateProcess.
                    localDataStore.BackUpDataClear();
                    // モデルのシナリオを通す
                    _modelInstance.BusinessInitializationProcessing((Action)CallBackGetServerBusinessDateProcessing);
                    break;

                default:
                    base.DialogResult(pos);
                    break;
            }
        }
        /// <summary>
        /// Looks up a message template by its code in the CommentSetting store; callers fill in its
        /// placeholders with string.Format.
        /// </summary>
        public string GetCommentString(string aCommentCode)
        {
            return localDataStore.GetDataStore<CommentSetting>().GetCommentStore(aCommentCode);
        }

        /// <summary>
        /// Runs once the server business date has been fetched. It reads MaxReqNum and the adult
        /// count, empties the staging lists, and appends one slot per adult to each of the four row
        /// lists, so UpdateView and SetDataBinding can index rows 0 to count minus 1.
        /// </summary>
        private void CallBackGetServerBusinessDateProcess()
        {
            _maxNumber = Functions.ToInt(localDataStore.GetDataStore<AppSettings>().GetAppSettingData("MaxReqNum"));
            // Has to be set before the loop below, which uses it as the row count.
            _maxAdultPassenger = GetInfoRidePeople();

            _entryTextList.Clear();
            _inputNumList.Clear();
            _isVisibleError.Clear();
            _isVisibleList.Clear();

            for (int i = 0; i < _maxAdultPassenger; i++)
            {
                _entryTextList.Add(string.Empty);
                _isVisibleList.Add(true);
                _errorTextList.Add(string.Empty);
                _isVisibleError.Add(false);
            }
            // Prefill values are gathered before EVENT_UPDATE_VIEW fires, because UpdateView
            // copies them into the slots just appended.
            CheckHolidayClubMember();
            ViewModelSelfEvent(EVENT_UPDATE_VIEW);
        }

        /// <summary>
        /// おとなの数を設定
        /// </summary>
        private void CheckHolidayClubMember()
        {
            // Fills _adultHolidayClubMemberNumberInfo from the first source that applies: a stored
            // DtaOKKrst result holding numbers, then, by operation mode, the ride-change
            // reservation, the favorite, or the normal application. Any other mode leaves the list
            // empty, so UpdateView copies nothing and the rows stay blank.
            string operationMode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;
            DtaOKKrst oKKrstData = localDataStore.GetDataStore<DtaOKKrst>();

            // The list is reused across start-up retries; clearing it keeps a second run from
            // adding to the values of the first.
            if (_adultHolidayClubMemberNumberInfo != null)
            {
                _adultHolidayClubMemberNumberInfo.Clear();
            }
            else
            {
                _adultHolidayClubMemberNumberInfo = new List<AdultHolidayClubMemberNumberInfo>();
            }

            // A stored check result takes precedence over every mode-specific source. Each of its
            // rows keeps its number and gets a comment derived from its HanteiKbn.
            if (oKKrstData != null && oKKrstData.OtokyuKaiinNos != null && oKKrstData.OtokyuKaiinNos.Length > 0)
            {
                // Loops by OtokyuKaiinNoCnt rather than by array length. A null element yields a
                // blank row, so later rows keep their positions.
                for (int i = 0; i < oKKrstData.OtokyuKaiinNoCnt; i++)
                {
                    if (oKKrstData.OtokyuKaiinNos[i] == null)
                    {
                        _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                        {
                            MemberNumber = string.Empty,
                            Comment = string.Empty
                        });
                    }
                    else
                    {
                        // Maps HanteiKbn to a comment template. Row index i becomes the 1-based
                        // row label, so i = 1 fills the template with "2" plus
                        // DSAJS111_STRING_NUMBER. NONE and unlisted values leave the comment
                        // empty, and UpdateView then shows no error for that row.
                        var enumType = EnumProccessor.GetEnumType<eHanteiKbn>(oKKrstData.OtokyuKaiinNos[i].HanteiKbn);
                        string comment = string.Empty;
                        if (!enumType.Equals(eHanteiKbn.NONE))
                        {
                            switch (enumType)
                            {
                                case eHanteiKbn.KONYUKAHI:
                                    comment = string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018139"), (i + 1).ToString() + DSAJS111_STRING_NUMBER);
                                    break;
                                case eHanteiKbn.HUKACHU:
                                    comment = string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018140"), (i + 1).ToString() + DSAJS111_STRING_NUMBER);
                                    break;
                                case eHanteiKbn.RIYOUFUKA:
                                    comment = string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018141"), (i + 1).ToString() + DSAJS111_STRING_NUMBER);
                                    break;
                                default:
                                    comment = string.Empty;
                                    break;
                            }
                        }

                        _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                        {
                            MemberNumber = oKKrstData.OtokyuKaiinNos[i].OtokyuKaiinNo ?? string.Empty,
                            Comment = comment
                        });
                    }
                }
            }
            // 再乗車               
            else if (operationMode == DTA_SCRSTT_RideChange || operationMode == DTA_SCRSTT_RideChangeReturnTripOnly)
            {
                // Ride change: one row per HolidayClub entry of the reservation detail, all with
                // empty comments. A missing detail or a missing HolidayClub list still yields one
                // blank row.
                DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
                if (nadtil == null || nadtil.HolidayClub == null)
                {
                    _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                    {
                        MemberNumber = string.Empty,
                        Comment = string.Empty
                    });
                }
                else
                {
                    string comment = string.Empty;

                    // ToList gives a List so ForEach can be used. A null or empty OtokyuNo becomes
                    // string.Empty.
                    nadtil.HolidayClub.ToList().ForEach(item =>
                    {
                        _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                        {
                            MemberNumber = string.IsNullOrEmpty(item.OtokyuNo) ? string.Empty : item.OtokyuNo,
                            Comment = comment
                        });
                    });
                }
            }

            // お気に入り
            else if (operationMode == DTA_SCRSTT_Favorite)
            {
                // Favorite: the favorite is found by matching Id to FavoritNo, and FirstOrDefault
                // gives null when none matches. Each of the six numbers comes from the favorite
                // when set, else from DtaBaifst, else is empty. For example, a favorite with only
                // OtokyuNo set and a DtaBaifst with only OtokyuNo1 set gives the favorite's
                // number, then DtaBaifst's second number, then four blanks.
                FavoriteData favoriteData = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas
                        .FirstOrDefault(x => x.Id == localDataStore.GetDataStore<DtaScrStt>().FavoritNo);
                DtaBaifst baifst = localDataStore.GetDataStore<DtaBaifst>();
                string comment = string.Empty;
                string number = string.Empty;

                if (favoriteData == null || string.IsNullOrEmpty(favoriteData.OtokyuNo))
                {
                    number = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo) ? string.Empty : baifst.OtokyuNo;
                }
                else
                {
                    number = favoriteData.OtokyuNo;
                }
                // Six rows are added on this path, in field order OtokyuNo, then OtokyuNo1 to
                // OtokyuNo5. UpdateView uses only as many as there are adults.
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = number,
                    Comment = comment
                });
               
                if (favoriteData == null || string.IsNullOrEmpty(favoriteData.OtokyuNo1))
                {
                    number = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo1) ? string.Empty : baifst.OtokyuNo1;
                }
                else
                {
                    number = favoriteData.OtokyuNo1;
                }
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = number,
                    Comment = comment
                });
                
                if (favoriteData == null || string.IsNullOrEmpty(favoriteData.OtokyuNo2))
                {
                    number = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo2) ? string.Empty : baifst.OtokyuNo2;
                }
                else
                {
                    number = favoriteData.OtokyuNo2;
                }
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = number,
                    Comment = comment
                });
                
                if (favoriteData == null || string.IsNullOrEmpty(favoriteData.OtokyuNo3))
                {
                    number = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo3) ? string.Empty : baifst.OtokyuNo3;
                }
                else
                {
                    number = favoriteData.OtokyuNo3;
                }
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = number,
                    Comment = comment
                });
                
                if (favoriteData == null || string.IsNullOrEmpty(favoriteData.OtokyuNo4))
                {
                    number = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo4) ? string.Empty : baifst.OtokyuNo4;
                }
                else
                {
                    number = favoriteData.OtokyuNo4;
                }
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = number,
                    Comment = comment
                });
                
                if (favoriteData == null || string.IsNullOrEmpty(favoriteData.OtokyuNo5))
                {
                    number = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo5) ? string.Empty : baifst.OtokyuNo5;
                }
                else
                {
                    number = favoriteData.OtokyuNo5;
                }
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = number,
                    Comment = comment
                });
            }

            // 通常・事前・ナイト
            else if (operationMode == DTA_SCRSTT_NomalApplication)
            {
                // Normal application: six rows taken straight from DtaBaifst, each empty when the
                // store or the field is missing.
                DtaBaifst baifst = localDataStore.GetDataStore<DtaBaifst>();
                string comment = string.Empty;

                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo) ? string.Empty : baifst.OtokyuNo,
                    Comment = comment
                });
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo1) ? string.Empty : baifst.OtokyuNo1,
                    Comment = comment
                });
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo2) ? string.Empty : baifst.OtokyuNo2,
                    Comment = comment
                });
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo3) ? string.Empty : baifst.OtokyuNo3,
                    Comment = comment
                });
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo4) ? string.Empty : baifst.OtokyuNo4,
                    Comment = comment
                });
                _adultHolidayClubMemberNumberInfo.Add(new AdultHolidayClubMemberNumberInfo
                {
                    MemberNumber = baifst == null || string.IsNullOrEmpty(baifst.OtokyuNo5) ? string.Empty : baifst.OtokyuNo5,
                    Comment = comment
                });
            }
        }

        /// <summary>
        /// Passed to the model as the start-up callback. It raises an event rather than doing the
        /// work, so the work runs in CallBackGetServerBusinessDate through the command table.
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE);
        }

        /// <summary>
        /// Completion callback for both cancel APIs. It raises EVENT_CB_AFTER_CANCEL, which is
        /// handled by CallBackCancelProcess.
        /// </summary>
        private void CallBackCancel()
        {
            ViewModelSelfEvent(EVENT_CB_AFTER_CANCEL);
        }

        /// <summary>
        /// Starts a cancel API call on the model, with the WebApiIdCollection entry for aiKey as
        /// its only id list and aFunction as the completion callback. The dictionary indexer throws
        /// KeyNotFoundException for an unknown key.
        /// </summary>
        public void CallCancelApplication(string aiKey, Action aFunction)
        {
            // A fresh DtcIfdata is stored first; BusinessErrorHandlingProcess reads its Ans on
            // error -1.
            localDataStore.SetDataStore<DtcIfdata>(new DtcIfdata());

            ScreenUpDateStartCommunication(_modelInstance, new List<List<string>>{
                    Constant.WebApiIdCollection[aiKey]
                },
                aFunction);
        }

        /// <summary>
        /// Returns the adult count for the current mode. Normal application reads the search result
        /// that matches ReservationKbn (normal, advance or night), favorite reads the normal search
        /// result, and ride change reads the first reservation of the detail. Any other mode or
        /// reservation kind keeps the default of 1.
        /// </summary>
        private int GetInfoRidePeople()
        {
            int maxAdultPassenger = 1;
            DtaScrStt localDtaScrissue = localDataStore.GetDataStore<DtaScrStt>();
            string operationMode = localDtaScrissue.OperationMode;
            switch (operationMode)
            {
                case DTA_SCRSTT_NomalApplication:
                    switch (localDtaScrissue.ReservationKbn)
                    {
                        case DTA_SCRSTT_NomalReservation:
                            maxAdultPassenger = localDataStore.GetDataStore<DtaRSRslt>().NumOfPassengers.AdultCnt;
                            break;
                        case DTA_SCRSTT_AdvanceReservation:
                            maxAdultPassenger = localDataStore.GetDataStore<DtaRARslt>().NumOfPassengers.AdultCnt;
                            break;
                        case DTA_SCRSTT_NightReservation:
                            maxAdultPassenger = localDataStore.GetDataStore<DtaRNRslt>().NumOfPassengers.AdultCnt;
                            break;
                    }
                    break;
                case DTA_SCRSTT_Favorite:
                    maxAdultPassenger = localDataStore.GetDataStore<DtaRSRslt>().NumOfPassengers.AdultCnt;
                    break;
                case DTA_SCRSTT_RideChange:
                case DTA_SCRSTT_RideChangeReturnTripOnly:
                    maxAdultPassenger = localDataStore.GetDataStore<DtaNadtil>().Reservations[0].NumOfPassengers.AdultCnt;
                    break;
            }
            return maxAdultPassenger;
        }

        /// <summary>
        /// Runs after the user confirms cancelling. When
        /// Functions.IsOverDeleteTentativeReservationTableTime reports true for the business date,
        /// no API is called and the screen navigates back at once. Otherwise an advance reservation
        /// under normal application cancels through AI-408 after SetDtaCCInfo prepares its receipt
        /// numbers, and favorite, ride change and other normal cases use AI-407.
        /// </summary>
        private void CancelOKprocess()
        {
            if (Functions.IsOverDeleteTentativeReservationTableTime(localDataStore, Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>())))
            {
                ConsoleLog.WriteLine("【CancelOKprocess】仮予約テーブル時間削除時間を過ぎている");

                // No API runs on this path, so the backup taken in CancelOk is discarded here
                // instead of waiting for a rollback.
                localDataStore.BackUpDataClear();
                // API未実行時の戻り処理
                NotCallAPICancelProcess();
                return;
            }
            DtaScrStt localDtaScrissue = localDataStore.GetDataStore<DtaScrStt>();
            string operationMode = localDtaScrissue.OperationMode;
            switch (operationMode)
            {
                case DTA_SCRSTT_NomalApplication:
                    if (localDtaScrissue.ReservationKbn == DTA_SCRSTT_AdvanceReservation)
                    {
                        // SetDtaCCInfo runs before the event, so the store already holds the
                        // receipt numbers when the AI-408 call is started.
                        SetDtaCCInfo();
                        ViewModelSelfEvent(EVENT_CALL_API_CANCELLATION_RESERVATION_ADVANCE);
                    }
                    else
                    {
                        ViewModelSelfEvent(EVENT_CALL_API_PURCHASE_PROCEDURE_UNCOMPLETED_RETURN);
                    }
                    break;
                case DTA_SCRSTT_Favorite:
                    ViewModelSelfEvent(EVENT_CALL_API_PURCHASE_PROCEDURE_UNCOMPLETED_RETURN);
                    break;
                case DTA_SCRSTT_RideChange:
                case DTA_SCRSTT_RideChangeReturnTripOnly:
                    ViewModelSelfEvent(EVENT_CALL_API_PURCHASE_PROCEDURE_UNCOMPLETED_RETURN);
                    break;
                // Any other mode starts no API and no navigation.
                default:
                    break;
            }
        }

        /// <summary>
        /// Prepares DtaScrStt for the screen being returned to and returns that screen's id. Ride
        /// change marks StartKbn as push. Ride change with BusinessKbn 2 and a normal reservation,
        /// and normal application with AdditionalTicketsFlg "1", also copy the PNR reference and
        /// the earliest reservation's DateTimeOfUse into the screen state. An empty result makes
        /// the callers skip navigation.
        /// </summary>
        private string BackPageProcess()
        {
            string nextPage = string.Empty;
            DtaScrStt localDtaScrissue = localDataStore.GetDataStore<DtaScrStt>();
            localDtaScrissue.TransitionParent = DSAJS111_SCREEN_ID;
            string operationMode = localDtaScrissue.OperationMode;
            // 再乗車
            if (operationMode == DTA_SCRSTT_RideChange || operationMode == DTA_SCRSTT_RideChangeReturnTripOnly)
            {
                localDtaScrissue.StartKbn = START_KBN_PUSH;
                if (localDtaScrissue.BusinessKbn == BUSINESS_KBN_2 && localDtaScrissue.ReservationKbn == DTA_SCRSTT_NomalReservation)
                {
                    DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
                    localDtaScrissue.YoyakuKeyInfo = nadtil.PnrRef;
                    localDtaScrissue.YoyakuKeyInfoKbn = DTA_SCRSTT_YOYAKUKEY_INFO_KBN;
                    // Reservations are ordered by DateTimeOfUse, so with two reservations the
                    // earlier one supplies DateOfUse.
                    localDtaScrissue.DateOfUse = nadtil.Reservations.OrderBy(x => x.DateTimeOfUse).FirstOrDefault().DateTimeOfUse;
                }
            }
            // 通常・事前・ナイト
            else if (operationMode == DTA_SCRSTT_NomalApplication)
            {
                // 往路のみの再予約は、再乗車(復路のみ)とする
                if (localDtaScrissue.AdditionalTicketsFlg == "1")
                {
                    localDtaScrissue.StartKbn = START_KBN_PUSH;
                    DtaNadtil nadtil = localDataStore.GetDataStore<DtaNadtil>();
                    localDtaScrissue.YoyakuKeyInfo = nadtil.PnrRef;
                    localDtaScrissue.YoyakuKeyInfoKbn = DTA_SCRSTT_YOYAKUKEY_INFO_KBN;
                    localDtaScrissue.DateOfUse = nadtil.Reservations.OrderBy(x => x.DateTimeOfUse).FirstOrDefault().DateTimeOfUse;
                }
            }
            // Stored back before the page is chosen, so the target screen reads the updated state.
            localDataStore.SetDataStore<DtaScrStt>(localDtaScrissue);

            // Normal application goes to DSAJS201 when AdditionalTicketsFlg is "1" and to DSAJS102
            // otherwise; favorite goes to DSAJS401 and ride change to DSAJS201. The callers map
            // these ids to tabs 2, 1 and 3.
            switch (operationMode)
            {
                case DTA_SCRSTT_NomalApplication:
                    if (localDtaScrissue.AdditionalTicketsFlg == "1")
                    {
                        nextPage = Constant.DSAJS201_SCREEN_ID;
                    }
                    else
                    {
                        nextPage = Constant.DSAJS102_SCREEN_ID;
                    }
                    break;
                case DTA_SCRSTT_Favorite:
                    nextPage = Constant.DSAJS401_SCREEN_ID;
                    break;
                case DTA_SCRSTT_RideChange:
                case DTA_SCRSTT_RideChangeReturnTripOnly:
                    nextPage = Constant.DSAJS201_SCREEN_ID;
                    break;
                default:
                    break;
            }

            return nextPage;
        }

        /// <summary>
        /// Records this screen as the transition parent on the screen state.
        /// AdvanceToNext_OnClicked calls it after SetDtcIfdata has logged the previous parent.
        /// </summary>
        public void NextProcess()
        {
            DtaScrStt localDtaScrissue = localDataStore.GetDataStore<DtaScrStt>();
            localDtaScrissue.TransitionParent = DSAJS111_SCREEN_ID;
        }

        /// <summary>
        /// Builds the ride date sent as Jousyayymmdd. Normal application with a normal reservation
        /// takes the first section's DepartYYMMDD of the outbound route in DtaRSRslt; with no
        /// sections, or for advance and night reservations, it falls back to the outbound route in
        /// DtaRSRute. Ride change formats the outbound reservation's DateTimeOfUse as yyyyMMdd,
        /// favorite uses the first route's first section, and other modes return null.
        /// </summary>
        public string GetRideDate()
        {
            string rideDate = null;
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            switch (dtaScrStt.OperationMode)
            {
                // 通常
                case DTA_SCRSTT_NomalApplication:
                    if (dtaScrStt.ReservationKbn == DTA_SCRSTT_NomalReservation)
                    {
                        var ofukuDateItem = localDataStore.GetDataStore<DtaRSRslt>().RouteInfos.FirstOrDefault(x => x.OfukuKbn == RSRSLT_ROUND_TRIP_OUT_BOUND);

                        if (ofukuDateItem != null && ofukuDateItem.Sections != null && ofukuDateItem.Sections.Count() > 0)
                        {
                            rideDate = localDataStore.GetDataStore<DtaRSRslt>().RouteInfos.FirstOrDefault(x => x.OfukuKbn == RSRSLT_ROUND_TRIP_OUT_BOUND).Sections[0].DepartYYMMDD;
                            // This break leaves the switch, skipping the DtaRSRute fallback below.
                            break;
                        }
                    }
                    rideDate = localDataStore.GetDataStore<DtaRSRute>().RouteInfos.FirstOrDefault(x => x.OfukuKbn == RSRSLT_ROUND_TRIP_OUT_BOUND).DepartYYMMDD;
                    break;

                // 再乗車
                case DTA_SCRSTT_RideChange:
                case DTA_SCRSTT_RideChangeReturnTripOnly:
                    rideDate = localDataStore.GetDataStore<DtaNadtil>()
                        .Reservations.FirstOrDefault(x => x.OfukuKbn == NADTIL_ROUND_TRIP_OUT_BOUND).DateTimeOfUse.StringToDateTime().ToString("yyyyMMdd");
                    break;

                // お気に入り
                case DTA_SCRSTT_Favorite:
                    rideDate = localDataStore.GetDataStore<DtaRSRslt>().RouteInfos[0].Sections[0].DepartYYMMDD;
                    break;
                default:
                    break;
            }
            return rideDate;
        }

        /// <summary>
        /// 入力欄のチェック
        /// </summary>
        /// <param name="aTargetStr">チェックする文字列 </param>
        /// <param name="aIndexStr">表示エラーの番号 </param>
        /// <returns>チェック結果 Empty→正常 Empty以外→エラー内容</returns>
        public string CheckInputEntry(string aTargetStr, string aIndexStr)
        {
            // The checks run in order and the first failure wins: empty, then a length other than
            // DSAJS111_CHECK_INPUT_LENGTH, then StringUtil.IsSbcsAlphaNumString. For example,
            // "AB12" fails the length check, while "ABC1234" passes the first two and goes on to
            // the character check. The first two messages name the row; the last one does not.
            string ret = string.Empty;
            // 入力無し
            if (aTargetStr.Equals(string.Empty))
            {
                // The row label is aIndexStr converted with Functions.ToInt, followed by
                // DSAJS111_STRING_NUMBER.
                ret = string.Format(GetCommentString("010007"), Functions.ToInt(aIndexStr).ToString() + DSAJS111_STRING_NUMBER);
                return ret;
            }
            // 文字数チェック
            if (aTargetStr.Length != Functions.ToInt(DSAJS111_CHECK_INPUT_LENGTH))
            {
                ret = string.Format(GetCommentString("010079"), Functions.ToInt(aIndexStr).ToString() + DSAJS111_STRING_NUMBER);
                return ret;
            }

            // 入力チェック
            if (!StringUtil.IsSbcsAlphaNumString(aTargetStr, StringUtil.WLMixStringType.Default))
            {
                ret = string.Format(GetCommentString("010009"));
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Wraps each string of aList, in order, into an OKKchkOtokyuKaiinNo in an array of the
        /// same length. For ["A","B"] it returns two items holding "A" and "B"; an empty list gives
        /// an empty array.
        /// </summary>
        public OKKchkOtokyuKaiinNo[] GetOKKchkOtokyuKaiinNoList(List<string> aList)
        {
            int idex = 0;
            var okKchkOtokyuKaiinNo = new OKKchkOtokyuKaiinNo[aList.Count];
            // ForEach supplies no index, so idex tracks the array slot by hand.
            aList.ToList().ForEach(item =>
            {
                okKchkOtokyuKaiinNo[idex] = new OKKchkOtokyuKaiinNo
                {
                    OtokyuKaiinNo = item
                };
                idex++;
            });
            return okKchkOtokyuKaiinNo;
        }

        /// <summary>
        /// Validates rows 1 to _maxAdultPassenger with CheckInputEntry and returns true if any row
        /// fails. Every row is checked, not just up to the first failure, so each failing row shows
        /// its own message: for 3 adults with row 2 empty and row 3 too short, both rows get
        /// errors. A count outside 1 to 6 matches no case and returns false.
        /// </summary>
        private bool CheckInputErrorSingle()
        {
            bool ret = false;
            switch (_maxAdultPassenger)
            {
                case (int)ePersonIndex.Six:
                    string checkString = CheckInputEntry(_bindingEntity.EntryFieldTextOne, EnumProccessor.EnumToString(ePersonIndex.One));
                    if (!checkString.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorOne = true;
                        _bindingEntity.TextErrorOne = checkString;
                        ret = true;
                    }
                    checkString = CheckInputEntry(_bindingEntity.EntryFieldTextTwo, EnumProccessor.EnumToString(ePersonIndex.Two));
                    if (!checkString.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorTwo = true;
                        _bindingEntity.TextErrorTwo = checkString;
                        ret = true;
                    }
                    checkString = CheckInputEntry(_bindingEntity.EntryFieldTextThree, EnumProccessor.EnumToString(ePersonIndex.Three));
                    if (!checkString.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorThree = true;
                        _bindingEntity.TextErrorThree = checkString;
                        ret = true;
                    }
                    checkString = CheckInputEntry(_bindingEntity.EntryFieldTextFour, EnumProccessor.EnumToString(ePersonIndex.Four));
                    if (!checkString.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorFour = true;
                        _bindingEntity.TextErrorFour = checkString;
                        ret = true;
                    }
                    checkString = CheckInputEntry(_bindingEntity.EntryFieldTextFive, EnumProccessor.EnumToString(ePersonIndex.Five));
                    if (!checkString.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorFive = true;
                        _bindingEntity.TextErrorFive = checkString;
                        ret = true;
                    }
                    checkString = CheckInputEntry(_bindingEntity.EntryFieldTextSix, EnumProccessor.EnumToString(ePersonIndex.Six));
                    if (!checkString.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorSix = true;
                        _bindingEntity.TextErrorSix = checkString;
                        ret = true;
                    }
                    break;
                // The Five to One cases repeat the pattern for fewer rows. Each case declares its
                // own variable name because all switch sections share one scope in C#.
                case (int)ePersonIndex.Five:
                    string checkString3 = CheckInputEntry(_bindingEntity.EntryFieldTextOne, EnumProccessor.EnumToString(ePersonIndex.One));
                    if (!checkString3.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorOne = true;
                        _bindingEntity.TextErrorOne = checkString3;
                        ret = true;
                    }
                    checkString3 = CheckInputEntry(_bindingEntity.EntryFieldTextTwo, EnumProccessor.EnumToString(ePersonIndex.Two));
                    if (!checkString3.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorTwo = true;
                        _bindingEntity.TextErrorTwo = checkString3;
                        ret = true;
                    }
                    checkString3 = CheckInputEntry(_bindingEntity.EntryFieldTextThree, EnumProccessor.EnumToString(ePersonIndex.Three));
                    if (!checkString3.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorThree = true;
                        _bindingEntity.TextErrorThree = checkString3;
                        ret = true;
                    }
                    checkString3 = CheckInputEntry(_bindingEntity.EntryFieldTextFour, EnumProccessor.EnumToString(ePersonIndex.Four));
                    if (!checkString3.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorFour = true;
                        _bindingEntity.TextErrorFour = checkString3;
                        ret = true;
                    }
                    checkString3 = CheckInputEntry(_bindingEntity.EntryFieldTextFive, EnumProccessor.EnumToString(ePersonIndex.Five));
                    if (!checkString3.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorFive = true;
                        _bindingEntity.TextErrorFive = checkString3;
                        ret = true;
                    }
                    break;
                case (int)ePersonIndex.Four:
                    string checkString2 = CheckInputEntry(_bindingEntity.EntryFieldTextOne, EnumProccessor.EnumToString(ePersonIndex.One));
                    if (!checkString2.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorOne = true;
                        _bindingEntity.TextErrorOne = checkString2;
                        ret = true;
                    }
                    checkString2 = CheckInputEntry(_bindingEntity.EntryFieldTextTwo, EnumProccessor.EnumToString(ePersonIndex.Two));
                    if (!checkString2.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorTwo = true;
                        _bindingEntity.TextErrorTwo = checkString2;
                        ret = true;
                    }
                    checkString2 = CheckInputEntry(_bindingEntity.EntryFieldTextThree, EnumProccessor.EnumToString(ePersonIndex.Three));
                    if (!checkString2.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorThree = true;
                        _bindingEntity.TextErrorThree = checkString2;
                        ret = true;
                    }
                    checkString2 = CheckInputEntry(_bindingEntity.EntryFieldTextFour, EnumProccessor.EnumToString(ePersonIndex.Four));
                    if (!checkString2.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorFour = true;
                        _bindingEntity.TextErrorFour = checkString2;
                        ret = true;
                    }
                    break;
                case (int)ePersonIndex.Three:
                    string checkString1 = CheckInputEntry(_bindingEntity.EntryFieldTextOne, EnumProccessor.EnumToString(ePersonIndex.One));
                    if (!checkString1.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorOne = true;
                        _bindingEntity.TextErrorOne = checkString1;
                        ret = true;
                    }
                    checkString1 = CheckInputEntry(_bindingEntity.EntryFieldTextTwo, EnumProccessor.EnumToString(ePersonIndex.Two));
                    if (!checkString1.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorTwo = true;
                        _bindingEntity.TextErrorTwo = checkString1;
                        ret = true;
                    }
                    checkString1 = CheckInputEntry(_bindingEntity.EntryFieldTextThree, EnumProccessor.EnumToString(ePersonIndex.Three));
                    if (!checkString1.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorThree = true;
                        _bindingEntity.TextErrorThree = checkString1;
                        ret = true;
                    }
                    break;
                case (int)ePersonIndex.Two:
                    string checkString4 = CheckInputEntry(_bindingEntity.EntryFieldTextOne, EnumProccessor.EnumToString(ePersonIndex.One));
                    if (!checkString4.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorOne = true;
                        _bindingEntity.TextErrorOne = checkString4;
                        ret = true;
                    }
                    checkString4 = CheckInputEntry(_bindingEntity.EntryFieldTextTwo, EnumProccessor.EnumToString(ePersonIndex.Two));
                    if (!checkString4.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorTwo = true;
                        _bindingEntity.TextErrorTwo = checkString4;
                        ret = true;
                    }
                    break;
                case (int)ePersonIndex.One:
                    string checkString5 = CheckInputEntry(_bindingEntity.EntryFieldTextOne, EnumProccessor.EnumToString(ePersonIndex.One));
                    if (!checkString5.Equals(string.Empty))
                    {
                        _bindingEntity.IsVisibleErrorOne = true;
                        _bindingEntity.TextErrorOne = checkString5;
                        ret = true;
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Detects the same number entered on two rows. All six entry texts are gathered, empty
        /// ones removed, and the rest compared with their distinct set. For "ABC1234", "ABC1234",
        /// "XYZ9876" the distinct count 2 is below 3, so it returns true.
        /// </summary>
        private bool checkInputErrorOther()
        {
            bool ret = false;
            _inputNumList.Clear();

            // Rows beyond the adult count are left empty by InitScreen and never assigned by
            // SetDataBinding, so they drop out below. Once CheckInputErrorSingle has passed, the
            // list holds one number per adult, in row order.
            _inputNumList.Add(_bindingEntity.EntryFieldTextOne);
            _inputNumList.Add(_bindingEntity.EntryFieldTextTwo);
            _inputNumList.Add(_bindingEntity.EntryFieldTextThree);
            _inputNumList.Add(_bindingEntity.EntryFieldTextFour);
            _inputNumList.Add(_bindingEntity.EntryFieldTextFive);
            _inputNumList.Add(_bindingEntity.EntryFieldTextSix);

            _inputNumList.RemoveAll(item => item.Equals(string.Empty));

            var targetList = _inputNumList.Distinct().ToList();

            if (targetList.Count < _inputNumList.Count)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Copies the staging lists into the entity for as many rows as the adult count. Entry
        /// text, error text and error flag use index 0 for row One, while visibility starts with
        /// row Two at index 0. For 3 adults, rows One to Three are filled and rows Two and Three
        /// made visible; rows Four to Six keep the hidden, empty state from InitScreen. The One
        /// case and the default touch only row One.
        /// </summary>
        private void SetDataBinding()
        {
            int index = 0;

            // The count is turned into its string form and then into an ePersonIndex value to pick
            // the case.
            switch (EnumProccessor.GetEnumType<ePersonIndex>(_maxAdultPassenger.ToString()))
            {
                case ePersonIndex.Six:
                    _bindingEntity.EntryFieldTextOne = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextTwo = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextThree = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextFour = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextFive = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextSix = _entryTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleTwo = _isVisibleList[index++];
                    _bindingEntity.IsVisibleThree = _isVisibleList[index++];
                    _bindingEntity.IsVisibleFour = _isVisibleList[index++];
                    _bindingEntity.IsVisibleFive = _isVisibleList[index++];
                    _bindingEntity.IsVisibleSix = _isVisibleList[index++];

                    index = 0;
                    _bindingEntity.TextErrorOne = _errorTextList[index++];
                    _bindingEntity.TextErrorTwo = _errorTextList[index++];
                    _bindingEntity.TextErrorThree = _errorTextList[index++];
                    _bindingEntity.TextErrorFour = _errorTextList[index++];
                    _bindingEntity.TextErrorFive = _errorTextList[index++];
                    _bindingEntity.TextErrorSix = _errorTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleErrorOne = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorTwo = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorThree = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorFour = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorFive = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorSix = _isVisibleError[index++];
                    break;
                case ePersonIndex.Five:
                    _bindingEntity.EntryFieldTextOne = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextTwo = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextThree = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextFour = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextFive = _entryTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleTwo = _isVisibleList[index++];
                    _bindingEntity.IsVisibleThree = _isVisibleList[index++];
                    _bindingEntity.IsVisibleFour = _isVisibleList[index++];
                    _bindingEntity.IsVisibleFive = _isVisibleList[index++];

                    index = 0;
                    _bindingEntity.TextErrorOne = _errorTextList[index++];
                    _bindingEntity.TextErrorTwo = _errorTextList[index++];
                    _bindingEntity.TextErrorThree = _errorTextList[index++];
                    _bindingEntity.TextErrorFour = _errorTextList[index++];
                    _bindingEntity.TextErrorFive = _errorTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleErrorOne = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorTwo = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorThree = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorFour = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorFive = _isVisibleError[index++];
                    break;
                case ePersonIndex.Four:
                    _bindingEntity.EntryFieldTextOne = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextTwo = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextThree = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextFour = _entryTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleTwo = _isVisibleList[index++];
                    _bindingEntity.IsVisibleThree = _isVisibleList[index++];
                    _bindingEntity.IsVisibleFour = _isVisibleList[index++];

                    index = 0;
                    _bindingEntity.TextErrorOne = _errorTextList[index++];
                    _bindingEntity.TextErrorTwo = _errorTextList[index++];
                    _bindingEntity.TextErrorThree = _errorTextList[index++];
                    _bindingEntity.TextErrorFour = _errorTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleErrorOne = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorTwo = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorThree = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorFour = _isVisibleError[index++];
                    break;
                case ePersonIndex.Three:
                    _bindingEntity.EntryFieldTextOne = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextTwo = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextThree = _entryTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleTwo = _isVisibleList[index++];
                    _bindingEntity.IsVisibleThree = _isVisibleList[index++];

                    index = 0;
                    _bindingEntity.TextErrorOne = _errorTextList[index++];
                    _bindingEntity.TextErrorTwo = _errorTextList[index++];
                    _bindingEntity.TextErrorThree = _errorTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleErrorOne = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorTwo = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorThree = _isVisibleError[index++];
                    break;
                case ePersonIndex.Two:
                    _bindingEntity.EntryFieldTextOne = _entryTextList[index++];
                    _bindingEntity.EntryFieldTextTwo = _entryTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleTwo = _isVisibleList[index++];

                    index = 0;
                    _bindingEntity.TextErrorOne = _errorTextList[index++];
                    _bindingEntity.TextErrorTwo = _errorTextList[index++];

                    index = 0;
                    _bindingEntity.IsVisibleErrorOne = _isVisibleError[index++];
                    _bindingEntity.IsVisibleErrorTwo = _isVisibleError[index++];
                    break;
                case ePersonIndex.One:
                default:
                    _bindingEntity.EntryFieldTextOne = _entryTextList[index];
                    _bindingEntity.TextErrorOne = _errorTextList[index];
                    _bindingEntity.IsVisibleErrorOne = _isVisibleError[index];
                    break;
            }
            // Reassigning the property raises PropertyChanged so the page re-reads every field.
            BindingEntity = _bindingEntity;
        }

        /// <summary>
        /// Hides and blanks all six error messages before a new validation pass, including rows
        /// that are not shown.
        /// </summary>
        private void InitErrorMessage()
        {
            _bindingEntity.IsVisibleErrorOne = _bindingEntity.IsVisibleErrorTwo = _bindingEntity.IsVisibleErrorThree =
                _bindingEntity.IsVisibleErrorFour = _bindingEntity.IsVisibleErrorFive = _bindingEntity.IsVisibleErrorSix = false;
            _bindingEntity.TextErrorOne = _bindingEntity.TextErrorTwo = _bindingEntity.TextErrorThree =
                _bindingEntity.TextErrorFour = _bindingEntity.TextErrorFive = _bindingEntity.TextErrorSix = string.Empty;

            BindingEntity = _bindingEntity;
        }

        /// <summary>
        /// Sets the start state: every row empty with no error, and rows Two to Six hidden.
        /// SetDataBinding later shows only the rows for the adult count, so this reset keeps the
        /// extra rows hidden and empty.
        /// </summary>
        private void InitScreen()
        {
            _bindingEntity.IsVisibleErrorOne = false;
            _bindingEntity.TextErrorOne = string.Empty;
            _bindingEntity.EntryFieldTextOne = string.Empty;

            _bindingEntity.IsVisibleTwo = false;
            _bindingEntity.EntryFieldTextTwo = string.Empty;
            _bindingEntity.TextErrorTwo = string.Empty;
            _bindingEntity.IsVisibleErrorTwo = false;


            _bindingEntity.IsVisibleThree = false;
            _bindingEntity.EntryFieldTextThree = string.Empty;
            _bindingEntity.TextErrorThree = string.Empty;
            _bindingEntity.IsVisibleErrorThree = false;

            _bindingEntity.IsVisibleFour = false;
            _bindingEntity.EntryFieldTextFour = string.Empty;
            _bindingEntity.TextErrorFour = string.Empty;
            _bindingEntity.IsVisibleErrorFour = false;

            _bindingEntity.IsVisibleFive = false;
            _bindingEntity.EntryFieldTextFive = string.Empty;
            _bindingEntity.TextErrorFive = string.Empty;
            _bindingEntity.IsVisibleErrorFive = false;

            _bindingEntity.IsVisibleSix = false;
            _bindingEntity.EntryFieldTextSix = string.Empty;
            _bindingEntity.TextErrorSix = string.Empty;
            _bindingEntity.IsVisibleErrorSix = false;

            BindingEntity = _bindingEntity;
        }

        private InputAdultHolidayClubMembershipNumberPageEntity _bindingEntity;
        /// <summary>
        /// The setter raises PropertyChanged even when given the same instance. The handlers here
        /// change _bindingEntity and then reassign it to push the changes to the view.
        /// </summary>
        public InputAdultHolidayClubMembershipNumberPageEntity BindingEntity
        {
            get { return _bindingEntity; }
            set
            {
                _bindingEntity = value;
                OnPropertyChanged(nameof(BindingEntity));
            }
        }

        /// <summary>
        /// Registers handlers by name. The cancel and next buttons are wrapped with
        /// ExecButtonFunction, while the help button and the unfocus commands are registered
        /// directly. The event entries let ViewModelSelfEvent route start-up, cancel and
        /// view-update steps to their handlers.
        /// </summary>
        public InputAdultHolidayClubMembershipNumberPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            ViewModelScreenId = DSAJS111_SCREEN_ID;

            AddCommandFunctionTableBtn("CancelButton", ExecButtonFunction(BtnCancel_OnClicked));
            AddCommandFunctionTableBtn("AdvanceToNext", ExecButtonFunction(AdvanceToNext_OnClicked));
            AddCommandFunctionTableBtn("btnAdultOrChildren", BtnAdultOrChildren);
            AddCommandFunctionTable("AdultHolidayClubMembershipOneUnfocusedCommand", AdultHolidayClubMembershipOne_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembershipTwoUnfocusedCommand", AdultHolidayClubMembershipTwo_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembershipThreeUnfocusedCommand", AdultHolidayClubMembershipThree_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembershipFourUnfocusedCommand", AdultHolidayClubMembershipFour_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembershipFiveUnfocusedCommand", AdultHolidayClubMembershipFive_Unfocused);
            AddCommandFunctionTable("AdultHolidayClubMembershipSixUnfocusedCommand", AdultHolidayClubMembershipSix_Unfocused);

            AddCommandFunctionTable(EVENT_CALL_API_PURCHASE_PROCEDURE_UNCOMPLETED_RETURN, CallApiPurchaseProcedureUncompletedReturn);
            AddCommandFunctionTable(EVENT_CALL_API_CANCELLATION_RESERVATION_ADVANCE, CallApiCancellationReservationAdvance);

            AddCommandFunctionTable(EVENT_UPDATE_VIEW, UpdateView);
            AddCommandFunctionTable(EVENT_CB_AFTER_SERVER_BUSINESS_DATE, CallBackGetServerBusinessDate);
            AddCommandFunctionTable(EVENT_CB_AFTER_CANCEL, CallBackCancelProcess);
        }

        /// <summary>
        /// Creates the model and the binding entity used by start-up and by every handler here;
        /// both are replaced on each call.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            _modelInstance = new InputAdultHolidayClubMembershipNumberPageModel(this, ViewModelScreenId);
            _bindingEntity = new InputAdultHolidayClubMembershipNumberPageEntity();
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Resets the screen, then starts the model's server-date step. Start-up continues in
        /// CallBackGetServerBusinessDateProcessing when the model calls back.
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            InitScreen();

            _modelInstance.BusinessInitializationProcessing((Action)CallBackGetServerBusinessDateProcessing);
            return base.InitialProcessingStartAsync();
        }
        /// <summary>
        /// Handler for EVENT_CB_AFTER_SERVER_BUSINESS_DATE; the delay gives the async method an
        /// await.
        /// </summary>
        private async Task CallBackGetServerBusinessDate()
        {
            CallBackGetServerBusinessDateProcess();
            await Task.Delay(1);
        }

        /// <summary>
        /// 旅行申込未完了返却
        /// </summary>
        /// <returns></returns>
        private async Task CallApiPurchaseProcedureUncompletedReturn()
        {
            // AI-407 cancel. Completion goes to CallBackCancel, and errors with key AI-407 are
            // handled in BusinessErrorHandlingProcess.
            CallCancelApplication("AI-407", CallBackCancel);
            await Task.Delay(1);
        }

        /// <summary>
        /// 予約取消（事前用）
        /// </summary>
        /// <returns></returns>
        private async Task CallApiCancellationReservationAdvance()
        {
            // AI-408 cancel, started only after SetDtaCCInfo has stored the receipt numbers.
            CallCancelApplication("AI-408", CallBackCancel);
            await Task.Delay(1);
        }

        /// <summary>
        /// Runs after a cancel API completes. It prepares the return state, ends the communication
        /// state, switches to the tab for the chosen screen (DSAJS102 to tab 2, DSAJS401 to tab 1,
        /// DSAJS201 to tab 3) and pops all modals. An empty page id leaves navigation untouched.
        /// </summary>
        private async Task CallBackCancelProcess()
        {
            string pageId;
            // 戻り先ページ
            pageId = BackPageProcess();

            ScreenUpDateCommunicationCompleted();
            switch (pageId)
            {
                case Constant.DSAJS102_SCREEN_ID:
                    navigationService.TabPageMove(2);

                    // メニュー画面に戻る
                    await navigationService.PopToRootModalAsync();
                    break;
                case Constant.DSAJS401_SCREEN_ID:
                    navigationService.TabPageMove(1);
                    // メニュー画面に戻る
                    await navigationService.PopToRootModalAsync();
                    break;
                case Constant.DSAJS201_SCREEN_ID:
                    navigationService.TabPageMove(3);
                    // メニュー画面に戻る
                    await navigationService.PopToRootModalAsync();
                    break;
                default:
                    break;
            }
            await Task.Delay(1);
        }

        /// <summary>
        /// Copies prefill values into the staging lists for at most the smaller of the adult count
        /// and the prefill count; for 2 adults and six favorite rows, only the first two are used.
        /// When the prefill list is null, the lifted comparison is false and no row is copied. A
        /// non-empty comment turns on that row's error; the lists are then bound and initial
        /// communication is marked complete.
        /// </summary>
        private async Task UpdateView()
        {
            for (int i = 0; i < _maxAdultPassenger && i < _adultHolidayClubMemberNumberInfo?.Count;  i++)
            {
                _entryTextList[i] = _adultHolidayClubMemberNumberInfo[i].MemberNumber;
                _errorTextList[i] = _adultHolidayClubMemberNumberInfo[i].Comment;
                _isVisibleError[i] = _errorTextList[i].Equals(string.Empty) ? false : true;
            }
            SetDataBinding();
            InitializeCommunicationCompleted(false);
            await Task.Delay(1);

        }
        /// <summary>
        /// Asks for confirmation with CancelOk as the confirming callback; no callback is passed
        /// for the other button.
        /// </summary>
        public async Task BtnCancel_OnClicked()
        {
            ShowDisplayAlert(string.Empty, GetCommentString("018001"), CancelOk);
            await Task.Delay(1);
        }
        /// <summary>
        /// Backs up the data store before any cancel work, so the 0x04 case in DialogResult can
        /// roll it back after an API error, or the expired-time path can discard it.
        /// </summary>
        private void CancelOk()
        {

            localDataStore.BackupDataStore();

            CancelOKprocess();
        }
        /// <summary>
        /// Shows a two-button popup labelled MSG_OK and MSG_CANCEL, with aLeftCallBack and
        /// aRightCallBack passed in that order; the push is not awaited.
        /// </summary>
        public void ShowDisplayAlert(string aTitle, string aMessage, Action aLeftCallBack = null, Action aRightCallBack = null)
        {
            var popUp = new PopUpAlertDlog(aTitle, aMessage, MSG_OK, MSG_CANCEL, aLeftCallBack, aRightCallBack, ShowSystemAlertDialog);
            MopupService.Instance.PushAsync(popUp);
        }
        /// <summary>
        /// Clears the errors, runs the row checks, then the duplicate check. Only when both pass
        /// does it store the check request, log the operation and open the confirm screen chosen by
        /// TicketType.
        /// </summary>
        public async Task AdvanceToNext_OnClicked()
        {
            // エラー文言のクリア
            InitErrorMessage();

            if (CheckInputErrorSingle())
            {
                // Reassigning shows the row errors set by CheckInputErrorSingle.
                BindingEntity = _bindingEntity;
                return;
            }
            // Runs after the row checks and before SetDtaOKKchk, which sends the _inputNumList
            // this method fills.
            if (checkInputErrorOther())
            {
                string _Message = GetCommentString("018159");
                var popUp = new PopUpAlertDlog(null, _Message, "OK", null, ShowSystemAlertDialog);
                await MopupService.Instance.PushAsync(popUp);
                return;
            }
            else
            {
                // SetDtcIfdata logs ScrStt.TransitionParent as the previous screen before
                // NextProcess overwrites it with this screen's id.
                SetDtaOKKchk();
                SetDtcIfdata();
                NextProcess();
                DtaScrStt ScrStt = localDataStore.GetDataStore<DtaScrStt>();

                // SetDtcIfdata makes the same TicketType test, so the logged next screen matches
                // the one opened here.
                if (ScrStt.TicketType == DTA_SCRSTT_SELECT_MIDDLE)
                {
                    await navigationService.NavigateChangeModalViewAsync<DSAJS172.QRConfirmSubscriptionPageViewModel>();
                }
                else
                {
                    await navigationService.NavigateChangeModalViewAsync<DSAJS112.ConfirmSubscriptionPageViewModel>();
                }
            }
        }

        /// <summary>
        /// ？ボタン　おとなまたはこども
        /// </summary>
        /// <returns></returns>
        public async Task BtnAdultOrChildren()
        {
            // Shows a help image popup without changing any state.
            DoShowHelpPopUp("help_what_adult_holiday_club_member_number.png");
            await Task.Delay(1);
        }

        /// <summary>
        /// 1人目入力欄　フォーカスが外れた際の処理
        /// </summary>
        /// <returns></returns>
        private async Task AdultHolidayClubMembershipOne_Unfocused()
        {
            // Validates row One when it loses focus and sets or clears its error. The other five
            // unfocus handlers do the same for their own rows.
            string ret = CheckInputEntry(_bindingEntity.EntryFieldTextOne, EnumProccessor.EnumToString(ePersonIndex.One));
            if (ret != string.Empty)
            {
                _bindingEntity.IsVisibleErrorOne = true;
                _bindingEntity.TextErrorOne = ret;
            }
            else
            {
                _bindingEntity.IsVisibleErrorOne = false;
                _bindingEntity.TextErrorOne = string.Empty;
            }
            // Reassigning pushes the change to the view.
            BindingEntity = _bindingEntity;

            await Task.Delay(1);
        }

        /// <summary>
        /// 2人目入力欄　フォーカスが外れた際の処理
        /// </summary>
        /// <returns></returns>
        private async Task AdultHolidayClubMembershipTwo_Unfocused()
        {
            // Unlike AdvanceToNext_OnClicked, this checks only the row that lost focus and does
            // not look for duplicates.
            string ret = CheckInputEntry(_bindingEntity.EntryFieldTextTwo, EnumProccessor.EnumToString(ePersonIndex.Two));
            if (ret != string.Empty)
            {
                _bindingEntity.IsVisibleErrorTwo = true;
                _bindingEntity.TextErrorTwo = ret;
            }
            else
            {
                _bindingEntity.IsVisibleErrorTwo = false;
                _bindingEntity.TextErrorTwo = string.Empty;
            }
            BindingEntity = _bindingEntity;
            await Task.Delay(1);
        }

        /// <summary>
        /// 3人目入力欄　フォーカスが外れた際の処理
        /// </summary>
        /// <returns></returns>
        private async Task AdultHolidayClubMembershipThree_Unfocused()
        {
            string ret = CheckInputEntry(_bindingEntity.EntryFieldTextThree, EnumProccessor.EnumToString(ePersonIndex.Three));
            if (ret != string.Empty)
            {
                _bindingEntity.IsVisibleErrorThree = true;
                _bindingEntity.TextErrorThree = ret;
            }
            else
            {
                _bindingEntity.IsVisibleErrorThree = false;
                _bindingEntity.TextErrorThree = string.Empty;
            }
            BindingEntity = _bindingEntity;
            await Task.Delay(1);
        }

        /// <summary>
        /// 4人目入力欄　フォーカスが外れた際の処理
        /// </summary>
        /// <returns></returns>
        private async Task AdultHolidayClubMembershipFour_Unfocused()
        {
            string ret = CheckInputEntry(_bindingEntity.EntryFieldTextFour, EnumProccessor.EnumToString(ePersonIndex.Four));
            if (ret != string.Empty)
            {
                _bindingEntity.IsVisibleErrorFour = true;
                _bindingEntity.TextErrorFour = ret;
            }
            else
            {
                _bindingEntity.IsVisibleErrorFour = false;
                _bindingEntity.TextErrorFour = string.Empty;
            }
            BindingEntity = _bindingEntity;
            await Task.Delay(1);
        }

        /// <summary>
        /// 5人目入力欄　フォーカスが外れた際の処理
        /// </summary>
        /// <returns></returns>
        private async Task AdultHolidayClubMembershipFive_Unfocused()
        {
            string ret = CheckInputEntry(_bindingEntity.EntryFieldTextFive, EnumProccessor.EnumToString(ePersonIndex.Five));
            if (ret != string.Empty)
            {
                _bindingEntity.IsVisibleErrorFive = true;
                _bindingEntity.TextErrorFive = ret;
            }
            else
            {
                _bindingEntity.IsVisibleErrorFive = false;
                _bindingEntity.TextErrorFive = string.Empty;
            }
            BindingEntity = _bindingEntity;
            await Task.Delay(1);
        }

        /// <summary>
        /// 6人目入力欄　フォーカスが外れた際の処理
        /// </summary>
        /// <returns></returns>
        private async Task AdultHolidayClubMembershipSix_Unfocused()
        {
            string ret = CheckInputEntry(_bindingEntity.EntryFieldTextSix, EnumProccessor.EnumToString(ePersonIndex.Six));
            if (ret != string.Empty)
            {
                _bindingEntity.IsVisibleErrorSix = true;
                _bindingEntity.TextErrorSix = ret;
            }
            else
            {
                _bindingEntity.IsVisibleErrorSix = false;
                _bindingEntity.TextErrorSix = string.Empty;
            }
            BindingEntity = _bindingEntity;
            await Task.Delay(1);
        }

        /// <summary>
        /// Navigation for the cancel path that calls no API. It uses the same page-to-tab mapping
        /// as CallBackCancelProcess, here without awaiting PopToRootModalAsync.
        /// </summary>
        private void NotCallAPICancelProcess()
        {
            string nextOpenPage = BackPageProcess();
            ScreenUpDateCommunicationCompleted();
            switch (nextOpenPage)
            {
                case Constant.DSAJS102_SCREEN_ID:
                    navigationService.TabPageMove(2);
                    navigationService.PopToRootModalAsync();
                    break;
                case Constant.DSAJS401_SCREEN_ID:
                    navigationService.TabPageMove(1);
                    navigationService.PopToRootModalAsync();
                    break;
                case Constant.DSAJS201_SCREEN_ID:
                    navigationService.TabPageMove(3);
                    navigationService.PopToRootModalAsync();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Disposes the model, clears the entity and the staging lists, and sets each field to null
        /// before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            _modelInstance?.Dispose();
            _modelInstance = null;
            ClearProperty(_bindingEntity);
            _bindingEntity = null;

            _entryTextList?.Clear();
            _entryTextList = null;

            _isVisibleList?.Clear();
            _isVisibleList = null;

            _errorTextList?.Clear();
            _errorTextList = null;

            _isVisibleError?.Clear();
            _isVisibleError = null;

            _inputNumList?.Clear();
            _inputNumList = null;
            base.Dispose();
        }

        /// <summary>
        /// Fills the membership-check request. Ryowari comes from SelectOtokyuSyoKbn ("1" to HALF,
        /// "2" to ONEFOURTH), and when that gives nothing, from SelectTicketDiscountKbn with the
        /// same mapping; SelectOtokyuSyoKbn "9" with SelectTicketDiscountKbn "2" yields ONEFOURTH.
        /// The ride date comes from GetRideDate, and the numbers come from _inputNumList.
        /// </summary>
        private void SetDtaOKKchk()
        {
            DtaOKKchk dtaOKKchkTemp = localDataStore.GetDataStore<DtaOKKchk>();

            string rideChangeDate = GetRideDate();
            switch (localDataStore.GetDataStore<DtaScrStt>().SelectOtokyuSyoKbn)
            {
                case "1":
                    dtaOKKchkTemp.Ryowari = EnumProccessor.EnumToString(eRyowari.HALF);
                    break;
                case "2":
                    dtaOKKchkTemp.Ryowari = EnumProccessor.EnumToString(eRyowari.ONEFOURTH);
                    break;
                default:
                    dtaOKKchkTemp.Ryowari = string.Empty;
                    break;
            }

            if (string.IsNullOrEmpty(dtaOKKchkTemp.Ryowari))
            {
                string ticketDiscountKbn = localDataStore.GetDataStore<DtaScrStt>().SelectTicketDiscountKbn;
                if (ticketDiscountKbn == "1")
                {
                    dtaOKKchkTemp.Ryowari = EnumProccessor.EnumToString(eRyowari.HALF);
                }
                else if (ticketDiscountKbn == "2")
                {
                    dtaOKKchkTemp.Ryowari = EnumProccessor.EnumToString(eRyowari.ONEFOURTH);
                }
                else
                {
                    dtaOKKchkTemp.Ryowari = string.Empty;
                }
            }

            // Once the row and duplicate checks have passed, this equals the length of
            // _inputNumList, since every shown row is non-empty and the rest are empty.
            dtaOKKchkTemp.OtokyuKaiinNoCnt = _maxAdultPassenger;

            // A null ride date, from a mode GetRideDate does not handle, is sent as an empty
            // string.
            if (rideChangeDate == null)
            {
                dtaOKKchkTemp.Jousyayymmdd = string.Empty;
            }
            else
            {
                dtaOKKchkTemp.Jousyayymmdd = rideChangeDate;
            }
            dtaOKKchkTemp.MaxCnt = _maxNumber;
            dtaOKKchkTemp.OpCode = null;
            dtaOKKchkTemp.OtokyuKaiinNos = GetOKKchkOtokyuKaiinNoList(_inputNumList);
            localDataStore.SetDataStore<DtaOKKchk>(dtaOKKchkTemp);
        }

        private void SetDtcIfdata()
        {

            // Builds the operation-log entry for the next button: a timestamp, the previous screen
            // from TransitionParent, this screen, the next screen picked by TicketType, the mode
            // fields of the screen state and all six entry texts.
            OperationLog operationLog = new OperationLog();
            DtaScrStt ScrStt = localDataStore.GetDataStore<DtaScrStt>();

            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.PrevScreenName = (ScrStt.TransitionParent);
            operationLog.ScreenName = DSAJS111_SCREEN_ID;

            if (ScrStt.TicketType == DTA_SCRSTT_SELECT_MIDDLE)
            {
                operationLog.NextScreenName = Constant.DSAJS172_SCREEN_ID;
            }
            else
            {
                operationLog.NextScreenName = Constant.DSAJS112_SCREEN_ID;
            }

            operationLog.OperationName = OPE_LOG_DSAJS111_NEXT_BUTTON;
            operationLog.Param01 = _bindingEntity.NextScreenText;

            if (ScrStt != null)
            {
                operationLog.Param02 = ScrStt.OperationMode;
                operationLog.Param03 = ScrStt.ReservationKbn;
                operationLog.Param04 = ScrStt.BusinessKbn;
                operationLog.Param05 = ScrStt.OrderHope;
                operationLog.Param06 = ScrStt.RoundTripKbn;
            }
            operationLog.Param07 = _bindingEntity.EntryFieldTextOne;
            operationLog.Param08 = _bindingEntity.EntryFieldTextTwo;
            operationLog.Param09 = _bindingEntity.EntryFieldTextThree;
            operationLog.Param10 = _bindingEntity.EntryFieldTextFour;
            operationLog.Param11 = _bindingEntity.EntryFieldTextFive;
            operationLog.Param12 = _bindingEntity.EntryFieldTextSix;


            // The log is attached to the existing DtcIfdata, which is then stored back.
            DtcIfdata dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();
            dtcIfdata.OperationLog = operationLog;

            localDataStore.SetDataStore<DtcIfdata>(dtcIfdata);
        }

        /// <summary>
        /// Prepares cancel info for AI-408 as one CCInfo holding the receipt numbers for Kibo 1, 2
        /// and 3. First requires a Kibo 1 receipt and throws InvalidOperationException without one;
        /// Kibo 2 and 3 are optional and become null when absent. Any previous Ccinfos array is
        /// replaced.
        /// </summary>
        private void SetDtaCCInfo()
        {
            DtaCCInfo ccInfoTemp = localDataStore.GetDataStore<DtaCCInfo>();

            DtaPYDtil pYDtil = localDataStore.GetDataStore<DtaPYDtil>();

            CCInfo ccInfo = new CCInfo();

            ccInfo.UkeNo1 = pYDtil.Receipts.First(x => x.Kibo == 1).UkeNo;
            ccInfo.UkeNo2 = pYDtil.Receipts.FirstOrDefault(x => x.Kibo == 2)?.UkeNo;
            ccInfo.UkeNo3 = pYDtil.Receipts.FirstOrDefault(x => x.Kibo == 3)?.UkeNo;

            ccInfoTemp.Ccinfos = new CCInfo[] { ccInfo };
            localDataStore.SetDataStore<DtaCCInfo>(ccInfoTemp);
        }
    }
}
