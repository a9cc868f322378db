/*
 * Handles the route search result screen's business errors, pre-checks of stored search results,
 * and the follow-up once the server business date is known. BusinessErrorHandlingProcess maps a
 * web API error code and API key to a dialog, picking its return button text and process type from
 * DtaScrStt.TransitionParent. IsErrorQrTicketBusinessErrHandring runs a series of checks against
 * DtaPHCond, DtaPHRslt and DtaNadtil; the first that fails shows a dialog.
 * CallBackGetServerBusinessDateProcess sets _receptionCategory and raises the next self event. All
 * data is read from localDataStore, and _nextOrPreviousButtonFlg is shared state: when set, any
 * error dialog gets a close button and process type 4, and the flag is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Path = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105;

public partial class RouteSearchResultPageViewModel : BusinessViewModel
{
	/// <summary>
	/// Matched together with CUPID_M and MOID_A in the -1 branch of BusinessErrorHandlingProcess;
	/// ANS_CODE_0850 is checked the same way later in that branch.
	/// </summary>
	public const string ANS_CODE_0837 = "0837";

	public const string CUPID_M = "M";

	public const string MOID_A = "A";

	public const string ANS_CODE_0850 = "0850";

	/// <summary>
	/// Screen status values "0" to "8"; the reservation-kind group below reuses "0" to "3", so a
	/// value from one group also equals a value from the other.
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
	/// DTA_SCRSTT_EarlyReservation has the same value as the literal "3" that
	/// CallBackGetServerBusinessDateProcess compares against ReservationKbn.
	/// </summary>
	public const string DTA_SCRSTT_NomalReservation = "0";

	public const string DTA_SCRSTT_AdvanceReservation = "1";

	public const string DTA_SCRSTT_NightReservation = "2";

	public const string DTA_SCRSTT_EarlyReservation = "3";

	/// <summary>
	/// RoundTripOutbound and RoundTripReturn have the same values as the "2" and "3" literals
	/// compared against RoundTripKbn in IsErrorQrTicketBusinessErrHandring.
	/// </summary>
	public const string OneWay = "1";

	public const string RoundTripOutbound = "2";

	public const string RoundTripReturn = "3";

	public const string ROUTE_NO_CHANGED = "0";

	public const string ROUTE_CHANGED = "1";

	public const string ROUTE_CHANGED_NON = "";

	/// <summary>
	/// START_KBN_APP is checked in the error handler only after no TransitionParent matched, and it
	/// leaves the return button text empty.
	/// </summary>
	public const string START_KBN_NORMAL = "00";

	public const string START_KBN_PUSH = "01";

	public const string START_KBN_APP = "02";

	public const string HIDE = "0";

	public const string SHOW = "1";

	public const string DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI = "0";

	public const string DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI = "1";

	public const string DTASCRSTT_DESIREDPROCESSING_HENKOU = "2";

	public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_CANCELED = "0";

	public const string DTASCRSTT_DESIREDPROCESSCANCELFLG_NOCANCEL = "1";

	public const string HCKBN_DEPA = "0";

	public const string HCKBN_ARRI = "1";

	public const string DTANADTIL_PAYMENT_PRIYOFLG_NOT_USE_POINT = "0";

	public const string DTANADTIL_PAYMENT_PRIYOFLG_E_TICKET_UPGRADE = "1";

	public const string DTANADTIL_PAYMENT_PRIYOFLG_E_TICKET_FREE_USE = "2";

	public const string DTANADTIL_PAYMENT_PRIYOFLG_LOCAL_TICKET_FREE_USE = "3";

	public const string WB_SBT_1 = "1";

	public const string HANTEIKBN_NORMAL = "0";

	public const string HANTEIKBN_NORECORD = "1";

	public const string HANTEIKBN_TYPEMISMATCH = "2";

	public const string HANTEIKBN_EXPIRED = "3";

	public const string DTU_SDFVRT_UNKNOWN = "0";

	public const string VIEWSBTSHOSAI_MIDDLE = "1";

	public const string DTU_SDFVRT_JIPANGU = "2";

	/// <summary>
	/// Integer counterparts of the string values VIEWSBTSHOSAI_MIDDLE and DTU_SDFVRT_JIPANGU, for
	/// callers comparing numeric fields.
	/// </summary>
	public const int RYOWARI_Middle = 1;

	public const int RYOWARI_Jipangu = 2;

	public const string PHRSLT_NO_SECTION_CHANGE = "1";

	public const string PHRSLT_SECTION_SHORTENING = "2";

	public const bool PHRSLT_CHANGE_IN_SAME_SECTION = true;

	public const bool PHRSLT_NOT_CHANGE_OR_SAME_SECTION = false;

	public const string InitialValue = "00";

	public const string DepartAfter1monthAnd7days = "15";

	public const string ANSWER_COMMENT_21 = "21";

	public const string ANSWER_COMMENT_9 = "09";

	public const string ANSWER_COMMENT_11 = "11";

	public const string ANSWER_COMMENT_17 = "17";

	public const string ANSWER_COMMENT_36 = "36";

	public const int TRAIN_COUNT = 2;

	public const string KOUTEI_KBN_1 = "1";

	public const string KOUTEI_KBN_2 = "2";

	public const string EVENT_PARAMETER_BTN_LAUNCH_BROWSER = "btnLaunchBrowser";

	public const string CREATE_VIEW_ROUTE_SEARCH_RESULT = "CreateViewRouteSearchResult";

	public const string NOT_ACCEPTED_AT_NIGHT = "NotAcceptedAtNight";

	public const string BACK_PROCCESS = "BackProccess";

	public const string TICKET_AND_SEATTYPE_SELECTION = "TicketAndSeatTypeSelection";

	public const string PREVIOUS_TRAIN_AND_ROUTE_SEARCH = "PreviousTrainAndRouteSearch";

	public const string NEXT_TRAIN_AND_ROUTE_SEARCH = "NextTrainAndRouteSearch";

	public const string STOP_SPECIFYING = "StopSpecifying";

	public const string CHANGE_CONDITIONS = "ChangeConditions";

	/// <summary>
	/// Operation log labels; the SORT_ variants below are shorter forms of the same button
	/// captions.
	/// </summary>
	public const string OPE_LOG_DSAJS105_TICKET_BUTTON = "きっぷ・座席の種類選択へ進むボタン押下";

	public const string OPE_LOG_DSAJS105_PREVIOUS_TRAIN_BUTTON = "前の列車ボタン押下";

	public const string OPE_LOG_DSAJS105_NEXT_TRAIN_BUTTON = "次の列車ボタン押下";

	public const string OPE_LOG_DSAJS105_SORT_TICKET_BUTTON = "きっぷ・座席の種類選択へ進む";

	public const string OPE_LOG_DSAJS105_SORT_PREVIOUS_TRAIN_BUTTON = "前の列車";

	public const string OPE_LOG_DSAJS105_SORT_NEXT_TRAIN_BUTTON = "次の列車";

	public const string OPE_LOG_DSAJS105_SORT_ORDER_CANCEL_BUTTON_NO = "第";

	public const string OPE_LOG_DSAJS105_SORT_ORDER_CANCEL_BUTTON = "希望の申込をやめる";

	public const string OPE_LOG_DSAJS105_REQUEST_CANCEL_BUTTON = "希望申込中止ボタン押下";

	public const string KEY_RESOURCE_SETSUBI_JOUHOU = "SetsubiJouhouEria";

	public const string KEY_RESOURCE_ROSEN_JOUHOU = "RosenJouhouEria";

	public const string KEY_RESOURCE_KAEIRO_JOUHOU = "KaeiroJouhouEria";

	public const int KUKAN_SEQ_NO = 1;

	public const string UNCHIN_KASAN = "1";

	public const string DSAJS105_STRING_NUMBER = "1人目";

	public const string DSAJS105_STRING_SILENCE_CAR = "01";

	public const string DSAJS105_STRING_OFFICE_SEET = "02";

	public const string DSAJS105_STRING_SEAT_RESERVED = "座席予約済み";

	/// <summary>
	/// Return button captions passed to the error dialogs; BACK_TO_DSAJS172 is used for both the
	/// DSAJS112 and DSAJS172 parents.
	/// </summary>
	public const string BACK_TO_DSAJS102 = "検索条件入力画面に戻る";

	public const string BACK_TO_DSAJS264 = "列車変更画面に戻る";

	public const string BACK_TO_DSAJS172 = "最終内容確認画面に戻る";

	public const string POPUP_BUTTON_BEFORE = "前画面に戻る";

	/// <summary>
	/// Replaces any chosen return caption when _nextOrPreviousButtonFlg is set, always paired with
	/// process type 4.
	/// </summary>
	public const string POPUP_BUTTON_CLOSE = "閉じる";

	public const string DEF_BUTTON_STRING_QR_ONLY = "QRチケットで購入可能";

	public const string DEPARTURE_ARRIVAL_FORMAT = "HH:mm";

	public const string TIME_YYYY_FORMAT = "yyyy";

	public const string TIME_MM_FORMAT = "MM";

	public const string TIME_DD_FORMAT = "dd";

	public const string TIME_HH_FORMAT = "HH";

	public const string TIME_MINITE_FORMAT = "mm";

	public const string TIME_SEC = "00";

	public const int EVENT_TICHET_SEET_CHOICE_BUTTON = 1;

	public const int EVENT_PREVIOUS_BUTTON = 2;

	public const int EVENT_NEXTTRAIN_BUTTON = 3;

	public const int EARLY_PREVIOUS_TRAIN_SEARCH_TIME_MIN = 0;

	public const int EARLY_PREVIOUS_TRAIN_SEARCH_TIME_MAX = 1440;

	public const string STRING_000 = "000";

	public const string KAITASHI_OFUKUKBN_1 = "1";

	public const string KAITASHI_OFUKUKBN_2 = "2";

	/// <summary>
	/// Set from the server date in CallBackGetServerBusinessDateProcess, before the route search or
	/// early inquiry event is raised.
	/// </summary>
	private eReceptionCategory _receptionCategory;

	/// <summary>
	/// Read and reset in every error branch that checks it, so one error consumes the flag and a
	/// later error gets the normal return destination.
	/// </summary>
	private bool _nextOrPreviousButtonFlg;

	/// <summary>
	/// Static, so the value is shared by every instance of this view model, not kept per screen.
	/// </summary>
	private static DateTime _syokaiJousyaTimeOfUse;

	/// <summary>
	/// Being async void, callers cannot await the dialogs shown here or observe exceptions from
	/// them. Codes -101, -91 and -92 with the four listed API keys show timeout, high-load or
	/// high-load-error dialogs. Code -1 inspects the DtcIfdata answer. Every other combination goes
	/// to the base handler.
	/// </summary>
	protected override async void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
	{
		var dtcIfdata = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC.DtcIfdata>();
		var dtaScrStt = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>();
		string returnButtonText = string.Empty;
		// A processType of 0 means no return screen was chosen; the TransitionParent branches that
		// only set returnButtonText leave it at 0.
		int processType = 0;
		switch (aWebApiErrorCode)
		{
		case -101:
			switch (aApiKey)
			{
			case "AI-006":
			case "AI-202":
			case "AI-203":
			case "AI-203_C":
				// These five parents return to DSAJS102. DSAJS104 returns to DSAJS104. The later
				// parents set only the caption, so processType stays 0; for example, parent
				// DSAJS264 gives caption BACK_TO_DSAJS264 with processType 0.
				if (dtaScrStt.TransitionParent == "DSAJS102" || dtaScrStt.TransitionParent == "DSAJS108" || dtaScrStt.TransitionParent == "DSAJS109" || dtaScrStt.TransitionParent == "DSAJS107" || dtaScrStt.TransitionParent == "DSAJS167")
				{
					returnButtonText = BACK_TO_DSAJS102;
					processType = PosID_DSAJS105_TO_DSAJS102;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS104")
				{
					returnButtonText = "乗車日選択画面に戻る";
					processType = PosID_DSAJS105_TO_DSAJS104;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS106")
				{
					returnButtonText = "ご案内画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS110")
				{
					returnButtonText = "座席条件選択画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS112")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS172")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS264")
				{
					returnButtonText = BACK_TO_DSAJS264;
				}
				else if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().StartKbn == START_KBN_APP)
				{
					returnButtonText = string.Empty;
				}
				// Checked after the parent mapping so it overrides both caption and process type.
				if (_nextOrPreviousButtonFlg)
				{
					_nextOrPreviousButtonFlg = false;
					returnButtonText = POPUP_BUTTON_CLOSE;
					processType = 4;
				}
				// The return skips the base handler for these API keys.
				base.BusinessErrornDialog_TimeOut(returnButtonText, "ホーム画面に戻る", processType);
				return;
			}
			// API keys outside the four listed fall through to the base handler.
			base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
			break;
		// Same mapping as -101, but shows the high-load dialog.
		case -91:
			switch (aApiKey)
			{
			case "AI-006":
			case "AI-202":
			case "AI-203":
			case "AI-203_C":
				if (dtaScrStt.TransitionParent == "DSAJS102" || dtaScrStt.TransitionParent == "DSAJS108" || dtaScrStt.TransitionParent == "DSAJS109" || dtaScrStt.TransitionParent == "DSAJS107" || dtaScrStt.TransitionParent == "DSAJS167")
				{
					returnButtonText = BACK_TO_DSAJS102;
					processType = PosID_DSAJS105_TO_DSAJS102;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS104")
				{
					returnButtonText = "乗車日選択画面に戻る";
					processType = PosID_DSAJS105_TO_DSAJS104;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS106")
				{
					returnButtonText = "ご案内画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS110")
				{
					returnButtonText = "座席条件選択画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS112")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS172")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS264")
				{
					returnButtonText = BACK_TO_DSAJS264;
				}
				else if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().StartKbn == START_KBN_APP)
				{
					returnButtonText = string.Empty;
				}
				if (_nextOrPreviousButtonFlg)
				{
					_nextOrPreviousButtonFlg = false;
					returnButtonText = POPUP_BUTTON_CLOSE;
					processType = 4;
				}
				base.BusinessErrornDialog_HighLoad(returnButtonText, "ホーム画面に戻る", processType);
				return;
			}
			base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
			break;
		// Same mapping again, with the high-load-error dialog.
		case -92:
			switch (aApiKey)
			{
			case "AI-006":
			case "AI-202":
			case "AI-203":
			case "AI-203_C":
				if (dtaScrStt.TransitionParent == "DSAJS102" || dtaScrStt.TransitionParent == "DSAJS108" || dtaScrStt.TransitionParent == "DSAJS109" || dtaScrStt.TransitionParent == "DSAJS107" || dtaScrStt.TransitionParent == "DSAJS167")
				{
					returnButtonText = BACK_TO_DSAJS102;
					processType = PosID_DSAJS105_TO_DSAJS102;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS104")
				{
					returnButtonText = "乗車日選択画面に戻る";
					processType = PosID_DSAJS105_TO_DSAJS104;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS106")
				{
					returnButtonText = "ご案内画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS110")
				{
					returnButtonText = "座席条件選択画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS112")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS172")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS264")
				{
					returnButtonText = BACK_TO_DSAJS264;
				}
				else if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().StartKbn == START_KBN_APP)
				{
					returnButtonText = string.Empty;
				}
				if (_nextOrPreviousButtonFlg)
				{
					_nextOrPreviousButtonFlg = false;
					returnButtonText = POPUP_BUTTON_CLOSE;
					processType = 4;
				}
				base.BusinessErrornDialog_HighLoadError(returnButtonText, "ホーム画面に戻る", processType);
				return;
			}
			base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
			break;
		case -1:
			// This matches the answer with Ans "4", Cupid "M", Moid "A" and AnsCode "0837".
			if (dtcIfdata.Ans == "4" && dtcIfdata.Cupid == CUPID_M && dtcIfdata.Moid == MOID_A && dtcIfdata.AnsCode == ANS_CODE_0837)
			{
				// The message text is built in steps: message code, app message id, comment code,
				// then comment text. A non-empty screen-specific comment from
				// GetCommentContainScreenId replaces the result.
				string messageCode = MessageIdGeneratorCode(localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC.DtcIfdata>());
				string appMessageId = ZALTETOR.SPApp.MOBILE.Common.Message.MessageIdGenerator.GenerateKey(messageCode);
				string commentCodeStore = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentCodeStore(appMessageId);
				string commentStore = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentStore(commentCodeStore);
				string commentContainScreenId = GetCommentContainScreenId(messageCode);
				if (!string.IsNullOrEmpty(commentContainScreenId))
				{
					commentStore = commentContainScreenId;
				}
				// OperationMode "3" is tested before the button flag, so in that mode the flag is
				// neither consumed nor cleared here.
				if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().OperationMode == "3")
				{
					SetDtaScRstt("BusinessErrorHandlingProcess");
					await AfteConfirmationReturnToHOMEDialogDisplay(commentStore, messageCode, "検索条件入力画面に戻る", PosID_DSAJS105_TO_DSAJS102);
				}
				else if (_nextOrPreviousButtonFlg)
				{
					_nextOrPreviousButtonFlg = false;
					await AfteConfirmationReturnToHOMEDialogDisplay(commentStore, messageCode, POPUP_BUTTON_CLOSE, 4);
				}
				else if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().StartKbn == START_KBN_APP)
				{
					base.BusinessErrornDialog_HighLoad(string.Empty, "ホーム画面に戻る");
				}
				else
				{
					// With ChangeAfterStartUseFlg "1" the dialog returns to DSAJS264; otherwise it
					// returns to DSAJS102. SetDtaScRstt runs before the dialog is awaited.
					if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().ChangeAfterStartUseFlg == "1")
					{
						returnButtonText = BACK_TO_DSAJS264;
						processType = PosID_DSAJS105_TO_DSAJS264;
					}
					else
					{
						returnButtonText = BACK_TO_DSAJS102;
						processType = PosID_DSAJS105_TO_DSAJS102;
					}
					SetDtaScRstt("BusinessErrorHandlingProcess");
					await SpecifyTheReturnDestinationDialogDisplay(commentStore, messageCode, returnButtonText, "ホーム画面に戻る", processType);
				}
			}
			else if (dtcIfdata.Ans == "3")
			{
				// Same parent mapping and flag override as the -101 case, followed by the ticket
				// service error dialog.
				if (dtaScrStt.TransitionParent == "DSAJS102" || dtaScrStt.TransitionParent == "DSAJS108" || dtaScrStt.TransitionParent == "DSAJS109" || dtaScrStt.TransitionParent == "DSAJS107" || dtaScrStt.TransitionParent == "DSAJS167")
				{
					returnButtonText = BACK_TO_DSAJS102;
					processType = PosID_DSAJS105_TO_DSAJS102;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS104")
				{
					returnButtonText = "乗車日選択画面に戻る";
					processType = PosID_DSAJS105_TO_DSAJS104;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS106")
				{
					returnButtonText = "ご案内画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS110")
				{
					returnButtonText = "座席条件選択画面に戻る";
				}
				else if (dtaScrStt.TransitionParent == "DSAJS112")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS172")
				{
					returnButtonText = BACK_TO_DSAJS172;
				}
				else if (dtaScrStt.TransitionParent == "DSAJS264")
				{
					returnButtonText = BACK_TO_DSAJS264;
				}
				else if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().StartKbn == START_KBN_APP)
				{
					returnButtonText = string.Empty;
				}
				if (_nextOrPreviousButtonFlg)
				{
					_nextOrPreviousButtonFlg = false;
					returnButtonText = POPUP_BUTTON_CLOSE;
					processType = 4;
				}
				base.BusinessErrornDialog_JRTicketServiceError(returnButtonText, "ホーム画面に戻る", processType);
			}
			else if (dtcIfdata.Ans == "4")
			{
				// Answer "4" with code 0837 was already taken by the first branch, so only 0850 is
				// handled here; other Ans "4" codes go to the base handler.
				if (dtcIfdata.Cupid == CUPID_M && dtcIfdata.Moid == MOID_A && dtcIfdata.AnsCode == ANS_CODE_0850)
				{
					string messageCode = MessageIdGeneratorCode(localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC.DtcIfdata>());
					string appMessageId = ZALTETOR.SPApp.MOBILE.Common.Message.MessageIdGenerator.GenerateKey(messageCode);
					string commentCodeStore = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentCodeStore(appMessageId);
					string commentStore = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentStore(commentCodeStore);
					// The flag path returns before SetDtaScRstt, so screen status is left
					// untouched when the close button is shown.
					if (_nextOrPreviousButtonFlg)
					{
						_nextOrPreviousButtonFlg = false;
						await AfteConfirmationReturnToHOMEDialogDisplay(commentStore, messageCode, POPUP_BUTTON_CLOSE, 4);
						return;
					}
					returnButtonText = BACK_TO_DSAJS102;
					processType = PosID_DSAJS105_TO_DSAJS102;
					SetDtaScRstt("BusinessErrorHandlingProcess");
					await SpecifyTheReturnDestinationDialogDisplay(commentStore, messageCode, returnButtonText, "ホーム画面に戻る", processType);
				}
				else
				{
					base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
				}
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
	}

	/// <summary>
	/// Returns true as soon as one check shows a dialog, and false when none fail. The checks run
	/// in order: all paths with QrCtl "2"; the sales distance threshold when KaitashiFlg is set;
	/// then the round-trip return and outbound timing. The dialogs are not awaited, so true comes
	/// back once the dialog has started.
	/// </summary>
	private bool IsErrorQrTicketBusinessErrHandring()
	{
		ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaPHCond dtaPHCond = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaPHCond>();
		if (dtaPHCond.KaishiFlg.GetValueOrDefault())
		{
			// LINQ All is true for an empty sequence, so with KaishiFlg set and no paths this
			// dialog is shown.
			if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaPHRslt>().Paths.All((Path x) => x.QrCtl == "2"))
			{
				base.SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentStore("020016"), string.Empty, "列車変更画面に戻る", "ホーム画面に戻る", PosID_DSAJS105_TO_DSAJS264);
				return true;
			}
		}
		ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaNadtil dtaNadtil = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaNadtil>();
		if (dtaPHCond.KaitashiFlg.GetValueOrDefault())
		{
			NADtilTicket[] dtaNadtilTicketArray = getDtaNadtilTicketArray(dtaNadtil);
			string stationType = string.Empty;
			// When KaitashiOfukuKbn is "2" and any ticket has JoushaKenSbt "2", the first ticket's
			// JoushaEkiSbt is used; in every other case its KoushaEkiSbt is used.
			if (localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData.AppLocalData>().KaitashiOfukuKbn == KAITASHI_OFUKUKBN_2)
			{
				if (dtaNadtilTicketArray.Any((NADtilTicket x) => x.JoushaKenSbt == "2"))
				{
					stationType = dtaNadtilTicketArray.FirstOrDefault().JoushaEkiSbt;
				}
				else
				{
					stationType = dtaNadtilTicketArray.FirstOrDefault().KoushaEkiSbt;
				}
			}
			else
			{
				stationType = dtaNadtilTicketArray.FirstOrDefault().KoushaEkiSbt;
			}
			if (stationType == "0")
			{
				// int.Parse throws if the setting is not numeric. Example: setting "100" gives
				// 100000, and a path with SalesKm 1001 gives 100100, which exceeds it and triggers
				// the dialog.
				string appSettingData = localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting.AppSettings>().GetAppSettingData("BusinessKiloThreshold");
				int businessKiloThresholdMeter = int.Parse(appSettingData) * 1000;
				if (localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaPHRslt>().Paths.Any((Path x) => x.SalesKm * 100 > businessKiloThresholdMeter))
				{
					base.SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentStore("020015"), string.Empty, "検索条件入力画面に戻る", "ホーム画面に戻る", PosID_DSAJS105_TO_DSAJS102);
					return true;
				}
			}
		}
		ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>();
		ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaPHRslt dtaPHRslt = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaPHRslt>();
		// Round-trip kind "2": the first path's new arrival must not be later than the booked
		// reservation with OfukuKbn "2". For example, a new arrival at 18:30 against a booked
		// 18:00 shows dialog 020079.
		if (dtaPHCond.KaishiFlg.GetValueOrDefault() && dtaScrStt.RoundTripKbn == "2")
		{
			NADtilReservation returnReservation = dtaNadtil.Reservations.FirstOrDefault((NADtilReservation x) => x.OfukuKbn == "2");
			DateTime newArrival = Functions.StringToDateTime(dtaPHRslt.Paths[0].DateTimeOfArrival);
			DateTime bookedReturnDeparture = Functions.StringToDateTime(returnReservation.DateTimeOfUse);
			if (newArrival > bookedReturnDeparture)
			{
				base.SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentStore("020079"), string.Empty, "列車変更画面に戻る", "ホーム画面に戻る", PosID_DSAJS105_TO_DSAJS264);
				return true;
			}
		}
		// Round-trip kind "3": the first path's new departure must not be earlier than the arrival
		// of the booked reservation with OfukuKbn "1".
		if (dtaPHCond.KaishiFlg.GetValueOrDefault() && dtaScrStt.RoundTripKbn == "3")
		{
			NADtilReservation outboundReservation = dtaNadtil.Reservations.FirstOrDefault((NADtilReservation x) => x.OfukuKbn == "1");
			DateTime newDeparture = Functions.StringToDateTime(dtaPHRslt.Paths[0].DateTimeOfUse);
			DateTime bookedOutboundArrival = Functions.StringToDateTime(outboundReservation.DateTimeOfArrival);
			if (newDeparture < bookedOutboundArrival)
			{
				base.SpecifyTheReturnDestinationDialogDisplay(localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.CommentSetting>().GetCommentStore("020080"), string.Empty, "列車変更画面に戻る", "ホーム画面に戻る", PosID_DSAJS105_TO_DSAJS264);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Exposes the parent screen id from DtaScrStt, which the error handler also uses to pick
	/// return destinations.
	/// </summary>
	public string GetDtaScrSttTransitionParent()
	{
		return localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().TransitionParent;
	}

	public string GetDtaScrSttOperationMode()
	{
		return localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>().OperationMode;
	}

	/// <summary>
	/// Night reception is chosen when the server date falls in the night-available time under the
	/// app settings. Then ReservationKbn "3" raises the early inquiry event, and any other value
	/// raises the route search event.
	/// </summary>
	private void CallBackGetServerBusinessDateProcess()
	{
		ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt dtaScrStt = localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaScrStt>();
		bool isNightAvailable = Functions.CheckNightAvailableTime(localDataStore.GetDataStore<ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.DtaSVDate>().SvDate, localDataStore.GetDataStore<ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting.AppSettings>());
		_receptionCategory = (isNightAvailable ? eReceptionCategory.Night : eReceptionCategory.Nomal);
		if (dtaScrStt.ReservationKbn == "3")
		{
			base.ViewModelSelfEvent("CallApiEarlyProcessUnitInquiryProcess");
		}
		else
		{
			base.ViewModelSelfEvent("CallApiRouteSearchProcess");
		}
	}
}
