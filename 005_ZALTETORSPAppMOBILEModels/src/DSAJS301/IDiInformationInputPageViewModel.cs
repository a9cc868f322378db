/*
 * Runs the screen where each passenger of a booking, search result or favorite gets an IC card
 * number, a nickname and a save option before moving on to the card-to-seat linking screen.
 * Startup is a chain of self-events: CallInitialStartProcessing, model initialization,
 * CallBusinessInitializationProcessing (which may skip straight to the linking screen), the user
 * and optional JREID fetches, and then CallGetRUserInfomationProcessing, which merges card
 * candidates into adult and child combo lists and builds one row per passenger. Commands pass
 * their row entity through a field to a registered self-event handler. The next button validates
 * the rows (including a CRC check digit), logs, optionally saves cards, then navigates.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS302;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301;

/// <summary>
/// ICカード情報入力画面のビジネス処理を定義する
/// </summary>
public class IDiInformationInputPageViewModel : BusinessViewModel
{
	#region [定数定義]

	/// <summary>SUICAの使用可能数</summary>
	private const int SUICA_ID_ITEM_COUNT = 6;

	/// <summary>ICカード番号の最大文字数</summary>
	private const int IC_CARD_MAX_LENGTH = 17;

	/// <summary>愛称の最大文字数</summary>
	private const int AISHO_MAX_LENGTH = 16;

	// CRC-64/MS計算に使用するパラメータ
	// CRC計算用マスク値 チェックデジット部（4bit）を0にするマスク値
	private const UInt64 CRC_ID0_MASK_VALUE = 0xFFFF_FFF0_FFFF_FFFF;
	// CRC計算用マスク値 id2フィールドの下位60bitを残すマスク値
	private const UInt64 CRC_ID2_MASK_VALUE = 0x0FFF_FFFF_FFFF_FFFF;
	// 剰余をシフトする回数
	private const int CRC_ID2_BIT_SHIFT_LENGTH = 64 - 4;

	// CRC剰余計算用閾値A
	private const int CRC_MOD_A_LENGTH = 64;
	// CRC剰余計算用閾値B
	private const UInt64 CRC_MOD_B_VALUE = 0xc800_0000_0000_0000;
	// CRC剰余計算用閾値Bビット数
	private const int CRC_MOD_B_LENGTH = 5;
	// CRC剰余計算用 マスク値
	private const UInt64 CRC_XOR_MASK_VALUE = 0xF800_0000_0000_0000;
	// CRC判定用 マスク値
	private const UInt64 CRC_RESULT_MASK_VALUE = 0xF000_0000_0000_0000;
	// CRC剰余チェックデジット結果用 マスク値
	private const UInt64 CRC_MOD_MASK_VALUE = 0x0000_0000_0000_000F;
	// CRCチェックデジット計算用 マスク値
	private const UInt64 CRC_DIGIT_MASK_VALUE = 0x8000_0000_0000_0000;

	#endregion

	#region [定数定義（API定数）]

	/// <summary>ｒユーザ情報テーブル 利用可否フラグ（0:不可、1:可）</summary>
	public const string DTURUSER_ICYOHI_NO = "0";
	/// <summary>
	/// These _NO/_YES pairs are the string flag values for the user-permission table; SetDtuRuser
	/// writes one value from each pair every time the business initialization runs.
	/// </summary>
	public const string DTURUSER_ICYOHI_YES = "1";
	public const string DTURUSER_CSYOHI_NO = "0";
	public const string DTURUSER_CSYOHI_YES = "1";
	public const string DTURUSER_WARIYOHI_NO = "0";
	public const string DTURUSER_WARIYOHI_YES = "1";
	public const string DTURUSER_MAILYOHI_NO = "0";
	public const string DTURUSER_MAILYOHI_YES = "1";
	public const string DTURUSER_KIHONYOHI_NO = "0";
	public const string DTURUSER_KIHONYOHI_YES = "1";
	public const string DTURUSER_POINTZANDAKAYOHI_NO = "0";
	public const string DTURUSER_POINTZANDAKAYOHI_YES = "1";

	/// <summary>
	/// 予約完了情報テーブル 往復区分 1:往路、2:復路
	/// </summary>
	public const string DTANADTIL_OFUKUKBN_ORO = "1";
	/// <summary>
	/// Round-trip codes are compared as strings, so ordering them descending (as GetRideDate does
	/// on the reservation side) puts "2" before "1".
	/// </summary>
	public const string DTANADTIL_OFUKUKBN_FUKURO = "2";

	/// <summary>
	/// 予約完了情報テーブル(列車アイコン)Define 新幹線
	/// </summary>
	public const string DTANADTIL_TRAINICON_SHINKANSEN = "1";
	/// <summary>
	/// The train-icon code is compared in CallGetRUserInfomationProcessing to pick the reservation
	/// sections whose facility decides the next-button title.
	/// </summary>
	public const string DTANADTIL_TRAINICON_LIMITED_EXPRESS = "2";
	public const string DTANADTIL_TRAINICON_LOCAL_TRAIN = "3";

	/// <summary>
	/// 下記設備区分 座席予約
	/// </summary>
	public const string DTANADTIL_FACILITY_KBN_ROZA = "1";
	/// <summary>
	/// Facility codes are strings; FREE_SEAT is the value every matching section must carry for the
	/// next button to become a confirm button.
	/// </summary>
	public const string DTANADTIL_FACILITY_KBN_HAZA = "3";
	public const string DTANADTIL_FACILITY_KBN_A_ZA = "7";
	public const string DTANADTIL_FACILITY_KBN_FREE_SEAT = "9";
	// 下記設備区分　指定なし
	public const string DTANADTIL_FACILITY_KBN_UNSPECIFIED = "0";

	/// <summary>
	/// IC利用可否区分現IC利用可否区分 1：登録情報不足
	/// </summary>
	public const string DTANADTIL_ICKBN_E_TICKET_NOT_REGISTED = "1";
	/// <summary>
	/// IC利用可否区分現IC利用可否区分 2：ICカード情報不足
	/// </summary>
	public const string DTANADTIL_ICKBN_IC_CARD_INADEQUACY = "2";
	/// <summary>
	/// IC利用可否区分現IC利用可否区分 3：ICカード登録済
	/// </summary>
	public const string DTANADTIL_ICKBN_REGISTED = "3";
	/// <summary>
	/// IC利用可否区分現IC利用可否区分 4：ICカード未登録
	/// </summary>
	public const string DTANADTIL_ICKBN_NO_REGIST = "4";

	/// <summary>
	/// 乗客情報L 入場ステータス 0:未通過
	/// </summary>
	public const string DTANADTIL_NYUSTATUS_NO_ENTRYED = "00";
	/// <summary>
	/// AddIDiSelectionData reads NO_ENTRYED and ENTRYED to decide whether a linked passenger's card
	/// row may still be edited; a segment with any other status counts as neither.
	/// </summary>
	public const string DTANADTIL_NYUSTATUS_ENTRYED = "01";
	public const string DTANADTIL_NYUSTATUS_PARTICIPATED = "02";

	/// <summary>
	/// 検索結果情報テーブル 往復区分 1:往路、2:復路
	/// </summary>
	public const string DTARSRSLT_OFUKUKBN_ORO = "1";
	/// <summary>
	/// GetRideDate keeps only route infos whose round-trip code equals one of these two values
	/// before choosing the return leg first.
	/// </summary>
	public const string DTARSRSLT_OFUKUKBN_FUKURO = "2";

	/// <summary>
	/// 検索結果情報テーブル(列車種別)Define 新幹線
	/// </summary>
	public const string DTARSRSLT_TRAINSBT_SHINKANSEN = "1";
	/// <summary>
	/// TRAINSBT_SHINKANSEN is matched against search-result trains when choosing the next-button
	/// title outside the normal-application mode.
	/// </summary>
	public const string DTARSRSLT_TRAINSBT_LIMITED_EXPRESS = "2";
	public const string DTARSRSLT_TRAINSBT_EXPRESS = "3";
	public const string DTARSRSLT_TRAINSBT_LOCAL_OR_RAPID = "4";

	/// <summary>
	/// 特急列車情報Ｓ 新幹線
	/// </summary>
	public const string DTARSRSLT_STRAIN_ISHCTRAIN = "1";

	/// <summary>
	/// ユーザ情報テーブル インバウンド区分 0:対象外、1:対象
	/// </summary>
	public const string DTUUSER_INBOUNDKBN_OFF = "0";
	/// <summary>
	/// Only INBOUNDKBN_ON switches a candidate card to the stricter expiry rule in
	/// CallGetRUserInfomationProcessing; any other value, including an empty one, takes the
	/// non-inbound path.
	/// </summary>
	public const string DTUUSER_INBOUNDKBN_ON = "1";

	/// <summary>
	/// 画面状態テーブル子供フラグ 0:こども、1:おとな
	/// </summary>
	public const string DTASCRSTT_CHILDFLAG_CHILD = "0";
	/// <summary>
	/// Child flag "0" means child and "1" means adult, which differs from the passenger-class codes
	/// below (adult "1", child "2"); ConvertJininKbnToChildFlg and ConvertChildFlgToJininKbn
	/// translate between the two.
	/// </summary>
	public const string DTASCRSTT_CHILDFLAG_ADULT = "1";

	/// <summary>
	/// 画面状態テーブル 0:Top操作
	/// </summary>
	public const string DTASCRSTT_OPERATIONMODE_TOP = "0";
	/// <summary>
	/// DoPageSkip compares the raw string against OPERATIONMODE_TOP, while the rest of the class
	/// parses the same field into eOperationMode.
	/// </summary>
	public const string DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION = "1";
	public const string DTASCRSTT_OPERATIONMODE_TICKETLESS_ADVANCE_RESERVATION = "2";
	public const string DTASCRSTT_OPERATIONMODE_FAVORITE = "3";
	public const string DTASCRSTT_OPERATIONMODE_USE_POINT = "4";
	public const string DTASCRSTT_OPERATIONMODE_RIDE_CHANGE = "5";
	public const string DTASCRSTT_OPERATIONMODE_FAVORIT_REGISTER = "6";
	public const string DTASCRSTT_OPERATIONMODE_BASIC_CONDITION_SETTING = "7";
	public const string DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIP_ONLY = "8";

	/// <summary>
	/// ICEの結果情報テーブル SUICAカード状態 1：リンクOK
	/// </summary>
	public const string DTAICETRS_STATUS_LINK_OK = "1";
	/// <summary>
	/// CallIDiUpdateProcessing treats any status other than LINK_OK as a failure and maps these
	/// three to specific messages; other values add no message of their own.
	/// </summary>
	public const string DTAICETRS_STATUS_REGIST_OVER = "2";
	public const string DTAICETRS_STATUS_NEGACHECK_NG = "3";
	public const string DTAICETRS_STATUS_CHILD_LIMITED_NG = "4";

	/// <summary>
	/// ICカード固定文字列
	/// </summary>
	public const string ICCARD_CODE_SUICA = "JE";
	/// <summary>
	/// A candidate whose first two characters, upper-cased, equal either code takes the
	/// expiry-aware branch when the combo lists are built.
	/// </summary>
	public const string ICCARD_CODE_PASMO = "PB";

	/// <summary>
	/// 人員区分
	/// </summary>
	public const string JININKBN_ADULT = "1";
	/// <summary>
	/// ConvertJininKbnToChildFlg maps these to child flags, and any other class code yields an
	/// empty flag.
	/// </summary>
	public const string JININKBN_CHILD = "2";

	#endregion

	#region [定数定義（固定文字列）]

	/// <summary>ヘルプ画像名</summary>
	public const string HELP_ICON_NAME = "ts_resulttrainseat_help_icon.png";

	/// <summary>遷移用ボタン名（戻る）</summary>
	public const string EVENT_PARAM_BTN_BACK = "btnBack";

	/// <summary>
	/// 遷移用ボタン名（ヘルプ）
	/// </summary>
	public const string EVENT_PARAM_AREA_USER_MANUAL = "areaUserManual";

	/// <summary>
	/// フォーカス名（ICカードと座席の紐づけへ進む）
	/// </summary>
	public const string EVENT_PARAM_BTN_NEXT_RELATION = "btnNextRelation";

	#endregion

	#region 【リソース定義】

	/// <summary>ICカード情報入力のスタックレイアウトデータキー </summary>
	public const string RESOURCE_KEY_CONTENTS_STACKLAYOUT_STYLE = "contents301StackVertical";

	/// <summary>ICカード情報入力の表示内容用テンプレートデータキー </summary>
	public const string RESOURCE_KEY_TEMPLATE = "IDiInfomationTemplate";

	#endregion

	#region 【運用ログ用】

	/// <summary>運用ログ用 ICカードと座席の紐づけへ進むボタン押下</summary>
	public const string OPE_LOG_NEXT_RELATION_BUTTON = "ICカードと座席の紐づけへ進むボタン押下";

	/// <summary>運用ログ用 ICカードと座席の紐づけへ進む</summary>
	public const string OPE_LOG_NEXT_RELATION_BUTTON_TITLE = "ICカードと座席の紐づけへ進む";

	/// <summary>運用ログ用 選択したICカードを利用する</summary>
	public const string OPE_LOG_COMFIRM_BUTTON_TITLE = "選択したICカードを利用する";

	/// <summary>運用ログ用 入力方法 選択</summary>
	public const string OPE_LOG_PARAM10_ENTRY_TYPE_SELECT = "選択";

	/// <summary>運用ログ用 入力方法 入力</summary>
	public const string OPE_LOG_PARAM10_ENTRY_TYPE_INPUT = "入力";

	/// <summary>運用ログ用 ICカードの登録状況 選択</summary>
	public const string OPE_LOG_PARAM11_SELECTED = "選択";

	/// <summary>運用ログ用 ICカードの登録状況 未選択</summary>
	public const string OPE_LOG_PARAM11_UNSELECTED = "未選択";

	#endregion

	#region [定数文字列]

	/// <summary>画面タイトル</summary>
	public const string PAGE_TITLE = "ICカード情報入力";

	/// <summary>おとなテキスト</summary>
	public const string ADULT_TEXT = "おとな";

	/// <summary>こどもテキスト</summary>
	public const string CHILD_TEXT = "こども";

	/// <summary>利用できるICカードの種類（URL用）</summary>
	public const string USED_IC_CARD_KIND_TEXT = "利用できるICカードの種類";

	/// <summary>ICカード情報を保存（URL用）</summary>
	public const string SAVE_IC_CARD_INFO_TEXT = "ICカード情報を保存";

    /// <summary>閉じる</summary>
    public const string MSG_CLOSE = "閉じる";

    #endregion

    #region [メンバ変数]

	/// <summary>カメラ用のViewModelからパラメータを受け取っているため保持する変数 画面データ</summary>
	private IDiInfomationEntity _btnCameraParamIDiInfomationEntity;

	#endregion

	#region [コンストラクタ]

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="navigationService">画面遷移サービス</param>
	public IDiInformationInputPageViewModel(INavigationService navigationService) : base(navigationService, false)
	{
		// 画面IDの設定
		ViewModelScreenId = "DSAJS301";

		// リソースから取得したイベントを設定（戻るボタン）
		AddCommandFunctionTableBtn(EVENT_PARAM_BTN_BACK, ExecButtonFunction(BtnBack_OnClicked));

		// リソースから取得したイベントを設定（ヘルプ）
		AddCommandFunctionTableBtn(EVENT_PARAM_AREA_USER_MANUAL, AreaUserManual_OnTapped);

		// リソースから取得したイベントを設定（ICカードと座席の紐づけへ進む）
		AddCommandFunctionTableBtn(EVENT_PARAM_BTN_NEXT_RELATION, BtnNextRelation_OnClicked);

		// リソースから取得したイベントを設定（ICカード番号）
		ICCardUnfocusedCommand = new Command<IDiInfomationEntity>(async val => await TxtICCard_Unfocused(val));
		// The command stores its row entity in _txtICCardParamIDiInfomationEntity and raises
		// ViewModelSelfEvent(TXT_ICCARD); the name registered here must equal that constant so the
		// dispatcher reaches CallTxtICCardUnfocusedEvent, which reads and then clears the field.
		AddCommandFunctionTable(TXT_ICCARD, CallTxtICCardUnfocusedEvent);

		// リソースから取得したイベントを設定（愛称）
		AishoUfocusedCommand = new Command<IDiInfomationEntity>(async val => await TxtAisho_Unfocused(val));
		// Same hand-off as the card number: TxtAisho_Unfocused fills
		// _txtAishoParamIDiInfomationEntity and CallTxtAishoUnfocusedEvent validates and clears
		// it.
		AddCommandFunctionTable(TXT_AISHO, CallTxtAishoUnfocusedEvent);

		// リソースから取得したイベントを設定（Suicaカード選択）
		SelectMobileSuicaCommand = new Command(Bindable_SelectionChanged);

		// リソースから取得したイベントを設定（人員位置の取得）
		GetSelectedPeopleIndexCommand = new Command<IDiInfomationEntity>(async val => await GetSelectedPeopleIndex(val));

		// Suicaカードの入力
		EnterICCardNumberBtnClickedCommand = new Command<MobileSuicaInfo>(async val => await OnEnterICCardNumberClicked(val));

		// ICカード情報連携（外部サイト）
		LinkBtnClicked = new Command(async t => await ICCardInformationLinkBtn_Clicked());

		// リソースから取得したイベントを設定（カメラ）
		BtnCameraClickCommand = new Command<IDiInfomationEntity>(async val => await BtnCamera_OnClicked(val));
		// BtnCamera_OnClicked keeps its entity in _btnCameraParamIDiInfomationEntity, which
		// OnFocused later fills with the recognized card number, so this field is not cleared by
		// the handler.
		AddCommandFunctionTable(BTN_CAMERA, CallBtnCameraClickEvent);

		// リソースから取得したイベントを設定（ICカード情報を保存）
		SaveICCardTapCommand = new Command<IDiInfomationEntity>(async val => await ChkSaveICCard_CheckedChange(val));
		// The save-checkbox handler validates the stored entity against the save limit and then
		// clears the field.
		AddCommandFunctionTable(CHK_SAVE_ICCARD, CallChkSaveICCardCheckedChangeEvent);

		// 画面表示初期化開始処理
		AddCommandFunctionTable(EVENT_PARAM_CALL_INITIAL_START_PROCESSING, CallInitialStartProcessing);

		// ビジネスロジック初期化処理
		AddCommandFunctionTable(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION, CallBusinessInitializationProcessing);

		// 申込一覧情報取得処理
		AddCommandFunctionTable(EVENT_PARAM_CALL_GET_RUSER_INFOMATION, CallGetRUserInfomationProcessing);

		// JREID情報取得処理
		AddCommandFunctionTable(EVENT_PARAM_CALL_GET_JREID_INFOMATION, CallGetJREIDInformationProcessing);

		// 【AI-117】ICカードと座席の紐づけへ進む
		AddCommandFunctionTable(EVENT_PARAM_CALL_EXECUTE_NEXT_RELATION, CallExecuteNextRelationProcessing);

		// 【AI-114】ICカード同時利用更新
		AddCommandFunctionTable(EVENT_PARAM_CALL_IDI_UPDATE, CallIDiUpdateProcessing);
	}

	#endregion

	#region [画面側内部イベント処理]

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="navigationData">遷移前のデータ</param>
	/// <returns>初期化処理結果</returns>
	public override Task InitializeAsync(object navigationData)
	{
		// モデルクラスのインスタンスを作成する
		_modelInstance = new IDiInformationInputPageModel(this, "DSAJS301");

		// The model instance must exist before the base initialization runs, because every later
		// self-event handler calls into _modelInstance.
		return base.InitializeAsync(navigationData);
	}

	/// <summary>
	/// タブ切替時のイベントメソッド定義
	/// </summary>
	/// <remarks> 継承元クラスに定義されているメソッドをオーバーライドで定義する</remarks>
	public override void OnFocused()
	{
		// フォーカスイベント
		base.OnFocused();

		// The camera screen leaves its recognition result in the screen-state table; it is applied
		// only when this screen was the one that launched it.
		DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();
		if (screenData.TransitionParent == "DSAJS301" && !string.IsNullOrEmpty(screenData.IDiRecognitionResult))
		{

			// Writes into the row entity kept when the camera button was pressed, so the
			// recognized number appears in that passenger's input field.
			_btnCameraParamIDiInfomationEntity.ICCardNo = screenData.IDiRecognitionResult;

			// Clearing the result keeps a later focus event from writing the same number again.
			screenData.IDiRecognitionResult = string.Empty;
		}
	}

	/// <summary>
	/// 呼び出し直後に1度だけ処理するメソッド。表示初期化開始メソッド。戻り値はInitializeCommunicationCompleted
	/// </summary>
	/// <returns>画面描画処理間に通信が途切れないように画面初期化時に呼ばれるメソッド</returns>
	public override Task InitialProcessingStartAsync()
	{
		// 画面表示初期化
		ViewModelSelfEvent(EVENT_PARAM_CALL_INITIAL_START_PROCESSING);

		// The self-event is raised before the base call, queuing CallInitialStartProcessing, which
		// starts the model's business initialization.
		return base.InitialProcessingStartAsync();
	}

	/// <summary>
	/// システムの戻るボタンを押した際に行われる処理
	/// </summary>
	/// <returns>true：押下した画面に留まる、false：押下した前の画面に戻る</returns>
	public override bool OnBackKeyPressed()
	{
		// 自分自身が画面に表示されているかどうかのチェック
		if (PageIsVisible)
		{
			// The back handling is posted to the UI dispatcher and not awaited, so the base result
			// below is returned before the navigation finishes.
			Application.Current.Dispatcher.Dispatch(async () =>
			{
				//戻るボタン処理
				await BtnBack_OnClicked();
			});
		}

		// The base decides whether the system back key stays on this page; the posted
		// BtnBack_OnClicked performs the actual pop.
		return base.OnBackKeyPressed();
	}

	#region 【イベント】

	/// <summary>
	/// 戻るボタン押下時の処理
	/// </summary>
	private async Task BtnBack_OnClicked()
	{
		// 画面遷移前の状態を保持する
		localDataStore.BackupDataStore();

		// 戻る
		await BackPage();
	}

	/// <summary>
	/// カメラボタン押下時の処理
	/// </summary>
	/// <param name="idiInfo">ICカード情報エンティティ</param>
	private async Task BtnCamera_OnClicked(IDiInfomationEntity idiInfo)
	{
		try
		{
			// IsExecuteCommand can refuse the command by name, in which case nothing is stored and
			// no camera flow starts.
			if (!this.IsExecuteCommand(nameof(BtnCamera_OnClicked))) { return; }

			// カメラ画面起動前に対象のエンティティを保持しておく
			_btnCameraParamIDiInfomationEntity = idiInfo;
			// Raises CallBtnCameraClickEvent through the registered event table; the delay only
			// gives the method an awaited step.
			ViewModelSelfEvent(BTN_CAMERA);
			await Task.Delay(1);
		}
		catch (Exception ex)
		{
			ConsoleLog.WriteLine("BtnCamera_OnClicked : " + ex.ToString());
			// Any exception while starting the camera flow is logged to the console and replaced
			// by the generic system alert.
			ShowSystemAlertDialog();
		}
	}

	/// <summary>
	/// ヘルプを表示する
	/// </summary>
	private async Task AreaUserManual_OnTapped()
	{
		// ヘルプ画像ポップアップ
		DoShowHelpPopUp("help_what_kind_ic_card_used.png");
		await Task.Delay(1);
	}

	/// <summary>
	/// ICカードと座席の紐づけへ進むボタン押下時の処理
	/// </summary>
	private async Task BtnNextRelation_OnClicked()
	{
		// The page stays disabled until a later path re-enables it: DialogResult, a failed
		// CheckInput or a failed card update all set IsPageEnable back to true.
		this.IsPageEnable = false;

		//画面遷移前の状態を保持する
		localDataStore.BackupDataStore();
		// Backup is taken before the AI-117 request so the close choice in DialogResult (code 4)
		// can roll the stores back to this point.
		ExecuteNextRelationProcessing();
		await Task.Delay(1);

	}

	/// <summary>
	/// ICカード番号フォーカスアウト時のイベント
	/// </summary>
	/// <param name="idiInfo">ICカード情報エンティティ</param>
	private async Task TxtICCard_Unfocused(IDiInfomationEntity idiInfo)
	{
		try
		{
			// The entity must be stored before the self-event, because CallTxtICCardUnfocusedEvent
			// takes its input from this field rather than from a parameter.
			_txtICCardParamIDiInfomationEntity = idiInfo;
			ViewModelSelfEvent(TXT_ICCARD);
			await Task.Delay(1);
		}
		catch (Exception ex)
		{
			ConsoleLog.WriteLine("TxtICCard_Unfocused : " + ex.ToString());
			ShowSystemAlertDialog();
		}
	}

	/// <summary>
	/// 愛称フォーカスアウト時のイベント
	/// </summary>
	/// <param name="idiInfo">ICカード情報エンティティ</param>
	private async Task TxtAisho_Unfocused(IDiInfomationEntity idiInfo)
	{
		try
		{
			// Same field-then-event order as the card number; CallTxtAishoUnfocusedEvent reads
			// this field.
			_txtAishoParamIDiInfomationEntity = idiInfo;
			ViewModelSelfEvent(TXT_AISHO);
			await Task.Delay(1);
		}
		catch (Exception ex)
		{
			ConsoleLog.WriteLine("TxtAisho_Unfocused : " + ex.ToString());
			ShowSystemAlertDialog();
		}
	}

	/// <summary>
	/// ICカードを保存するのチェック変更処理
	/// </summary>
	/// <param name="idiInfo">ICカード情報エンティティ</param>
	private async Task ChkSaveICCard_CheckedChange(IDiInfomationEntity idiInfo)
	{
		try
		{
			// CheckSaveICCardRegist reads this field inside CallChkSaveICCardCheckedChangeEvent,
			// which then resets it to null.
			_chkSaveICCardParamIDiInfomationEntity = idiInfo;
			ViewModelSelfEvent(CHK_SAVE_ICCARD);
			await Task.Delay(1);
		}
		catch (Exception ex)
		{
			ConsoleLog.WriteLine("ChkSaveICCard_CheckedChange : " + ex.ToString());
			ShowSystemAlertDialog();
		}

	}
	/// <summary>
	/// SUICAカード選択
	/// </summary>
	private void Bindable_SelectionChanged(object eventArguments)
	{
		// ICカードのコンボボックス
		ConsoleLog.WriteLine("[DSAJS301]Bindable_SelectionChanged");
		// The combo box passes a ComboBoxSelectionResult; the cast throws InvalidCastException for
		// any other argument type.
		var args = (ComboBoxSelectionResult)eventArguments;

		// SelectedParam is treated as a one-based position and converted to a list index, so a
		// value of 3 addresses IDiInfomationList[2].
		CallMobileSuicaInformationSelectProcessing((int)args.SelectedParam - 1);
	}

	/// <summary>
	/// 人員位置の取得
	/// </summary>
	/// <param name="idiInfo">ICカード情報エンティティ</param>
	/// <returns></returns>
	private async Task GetSelectedPeopleIndex(IDiInfomationEntity idiInfo)
	{
		// Order is the per-group counter set in AddIDiSelectionData; the resulting index is what
		// OnEnterICCardNumberClicked later uses, so this command has to run before the card-entry
		// command.
		_peopleIndex = idiInfo.Order - 1;
		await Task.Delay(1);
		ConsoleLog.WriteLine("[DSAJS301]OnEnterICCardNumberClicked : SelectedPeopleIndex= " + _peopleIndex.ToString());

	}

	/// <summary>
	/// スイカカード情報取得
	/// </summary>
	/// <param name="sucaInfo">選択したSuica情報</param>
	/// <returns></returns>
	private async Task OnEnterICCardNumberClicked(MobileSuicaInfo sucaInfo)
	{
		// A refused command leaves the row untouched.
		if (!IsExecuteCommand(nameof(OnEnterICCardNumberClicked))) { return; }

		// 入力されたカードと人情報を画面に表示する
		CallBtnMobileSuicaCardSelectEvent(sucaInfo, _peopleIndex);
		await Task.Delay(1);
		ConsoleLog.WriteLine("[DSAJS301]OnEnterICCardNumberClicked : SelectedSuicaListInfo= " + sucaInfo.SuicaCardNo.ToString());

	}
	/// <summary>
	/// ICカード情報連携ボタン（外部サイト連携）
	/// </summary>
	private async Task ICCardInformationLinkBtn_Clicked()
	{
		if (!IsExecuteCommand(nameof(ICCardInformationLinkBtn_Clicked))) { return; }

		// The external address comes from the URL settings table by key, so changing the
		// destination needs no code change here.
		string exurl = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS301-MobileSuica-DispCondition")
						.Url;
		// Opens the address in the device's external browser through the navigation service.
		await navigationService.ExecuteLaunchExternalBrowserAsync(exurl);
		ConsoleLog.WriteLine("[DSAJS301]ICCardInformationLinkBtn_Clicked : 外部ブラウザ\u3000= " + exurl.ToString());

	}
	#endregion 【イベント】

	#region 【継承】

	/// <summary>
	/// リソースを開放する対象を判断するメソッド
	/// </summary>
	public override void Dispose()
	{
		// モデルクラスのインスタンスを開放
		_modelInstance?.Dispose();
		// Dispose releases the model first and then clears each bound entity and the three stored
		// row entities with ClearProperty before nulling them, so no handler can reach a disposed
		// object afterwards.
		_modelInstance = null;

		// バインド変数のクリア
		ClearProperty(_entScreenData);
		_entScreenData = null;

		// ICCardフォーカスパラメータのクリア
		ClearProperty(_txtICCardParamIDiInfomationEntity);
		_txtICCardParamIDiInfomationEntity = null;

		// 愛称フォーカスパラメータのクリア
		ClearProperty(_txtAishoParamIDiInfomationEntity);
		_txtAishoParamIDiInfomationEntity = null;

		// 「カメラ」ボタンボタンパラメータのクリア
		ClearProperty(_btnCameraParamIDiInfomationEntity);
		_btnCameraParamIDiInfomationEntity = null;

		// ICカード情報を保存チェックボタンパラメータのクリア
		ClearProperty(_chkSaveICCardParamIDiInfomationEntity);
		_chkSaveICCardParamIDiInfomationEntity = null;

		// リソースを開放する
		base.Dispose();
	}

	#endregion 【継承】

	#region [内部処理 - 画面遷移用 - 各処理から呼ばれる処理]

	/// <summary>
	///
	///（初期表示用）
	///予約完了情報Ｓ．ＩＣ利用可否区分現が「３：ＩＣカード登録済」、
	///かつ
	///画面状態Ｓ．遷移元画面ＩＤが「DSAJS302」以外を条件に、本処理を実行後、
	///業務処理選択遷移先画面ＩＤが「DSAJS302：ICカードと座席の紐づけ画面」に遷移する
	/// </summary>
	private void SetDtaScrSttOnInit()
	{
		// Used only on the skip path of CallBusinessInitializationProcessing, so the linking
		// screen receives the cards already attached to the reservation.
		DtaNadtil nadtilData = localDataStore.GetDataStore<DtaNadtil>();
		DtuUser userData = localDataStore.GetDataStore<DtuUser>();
		DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();

		// All six slots are written on every call; slots past the passenger count get empty
		// strings, so with two passengers slots 3 to 6 are cleared rather than keeping older
		// values.
		for (int i = 1; i <= 6; i++)
		{
			string suicaIdNo = string.Empty;
			string suicaIdiName = string.Empty;
			string childFlag = string.Empty;

			if (i <= nadtilData.Passengers.Length)
			{
				var passenger = nadtilData.Passengers[i - 1];
				suicaIdNo = passenger.Idi;
				// The nickname comes from the user's registered card with the same number; when
				// none matches, the null-conditional chain yields null for that slot.
				suicaIdiName = userData.SuicaCards?.Where(x => x.IDi == suicaIdNo).FirstOrDefault()?.Aisho;
				// Passenger class "1" becomes child flag "1" and "2" becomes "0", matching the
				// screen-state encoding.
				childFlag = ConvertJininKbnToChildFlg(passenger.JininKbn);
			}

			screenData.SetSuicaIDNo(i, suicaIdNo);
			screenData.SetSuicaIDNoName(i, suicaIdiName);
			screenData.SetChildFlag(i, childFlag);
		}

		// Marks this screen as the origin so the linking screen and later error handling know
		// where the user came from.
		screenData.TransitionParent = "DSAJS301";

		localDataStore.SetDataStore(screenData);
	}

	/// <summary>
	///
	///（RUser取得処理から呼ばれる処理）
	///RUser情報取得後に呼ばれる処理
	///
	///ｒユーザ情報テーブル．ＩＣ利用可否フラグ = 1、
	///ｒユーザ情報テーブル．cｓ利用可否フラグ = 0、
	///ｒユーザ情報テーブル．割引利用可否フラグ = 1、
	///ｒユーザ情報テーブル．メール通知利用可否フラグ = 1、
	///ｒユーザ情報テーブル．基本情報利用可否フラグ = 1、
	///ｒユーザ情報テーブル．ポイント残高肩代わり利用可否フラグ = 0
	///</summary>
	private void SetDtuRuser()
	{
		// Sets the fixed permission flags for this flow: IC, discount, mail and basic info
		// allowed; CS and balance substitution not allowed.
		DtuRuser userData = localDataStore.GetDataStore<DtuRuser>();

		userData.IcYohi = DTURUSER_ICYOHI_YES;
		userData.CsYohi = DTURUSER_CSYOHI_NO;
		userData.WariYohi = DTURUSER_WARIYOHI_YES;
		userData.MailYohi = DTURUSER_MAILYOHI_YES;
		userData.KihonYohi = DTURUSER_KIHONYOHI_YES;
		userData.PointzandakaYohi = DTURUSER_POINTZANDAKAYOHI_NO;

		localDataStore.SetDataStore(userData);
	}

	/// <summary>
	///
	///（次へ進むボタン押下時に呼ばれる処理）
	///運用ログを更新する処理
	/// </summary>
	private void UpdateOperationLog()
	{
		// The log entry is rebuilt from scratch on each call, taking the previous-screen ID from
		// the screen-state table before any navigation changes it.
		DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();

		DtcIfdata commData = localDataStore.GetDataStore<DtcIfdata>();
		// The start time is formatted with milliseconds, for example "yyyy/MM/dd HH:mm:ss.fff"
		// gives a 23-character stamp.
		commData.OperationLog = new OperationLog
		{
			// 操作開始時分秒
			StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),

			// 遷移元画面ＩＤ
			PrevScreenName = screenData.TransitionParent,

			// 画面ID
			ScreenName = "DSAJS301",

			// 遷移先画面ＩＤ
			NextScreenName = "DSAJS302",

			// 操作名
			OperationName = OPE_LOG_NEXT_RELATION_BUTTON,

			// パラメータ０１ - 「ICカードと座席の紐づけへ進むボタンの文言」
			Param01 = EntScreenData.NextRelationButtonTitle,

			// パラメータ０２ - 操作モード
			Param02 = screenData.OperationMode,

			// パラメータ０３ - 予約有無
			Param03 = screenData.ReservationKbn,

			// パラメータ０４ - 業務区分
			Param04 = screenData.BusinessKbn,

			// パラメータ０５ - 順路希望
			Param05 = screenData.OrderHope,

			// パラメータ０６ - 往復区分
			Param06 = screenData.RoundTripKbn,
		};

		// Five parallel lists are filled in passenger order and joined later, so position n of
		// each parameter refers to the same row.
		List<string> aishoList = new();
		List<string> inputTypeList = new();
		List<string> iccardIDList = new();
		List<string> methodList = new();
		List<string> registList = new();

		foreach (var iDiInfo in EntScreenData.IDiInfomationList)
		{
			string selectICCardNo = iDiInfo.GetSelectICCardNo();
			string iccardMethod = OPE_LOG_PARAM10_ENTRY_TYPE_SELECT;
			string methodValue = OPE_LOG_PARAM11_UNSELECTED;

			// A row on the new-registration entry is logged as typed input; the registration
			// column changes from the unselected value only when the save box is ticked. Rows
			// using an existing card stay "select" and "unselected".
			if (iDiInfo.SelectedICCardItem.IsNewRegistItem)
			{
				if (iDiInfo.DoSaveICCrad)
				{
					methodValue = OPE_LOG_PARAM10_ENTRY_TYPE_SELECT;
				}

				iccardMethod = OPE_LOG_PARAM10_ENTRY_TYPE_INPUT;
			}

			aishoList.Add(iDiInfo.GetAisho(false));
			// Param08 keeps only the first two characters of the card number, the prefix that is
			// compared with the ICCARD_CODE_* values elsewhere, while Param09 receives the full
			// number.
			iccardIDList.Add(selectICCardNo.Substring(0, 2));
			methodList.Add(selectICCardNo);
			inputTypeList.Add(iccardMethod);
			registList.Add(methodValue);
		}

		// Each parameter joins its list with "|", so two rows with nicknames A and B give "A|B" in
		// Param07.
		commData.OperationLog.Param07 = string.Join("|", aishoList);
		commData.OperationLog.Param08 = string.Join("|", iccardIDList);
		commData.OperationLog.Param09 = string.Join("|", methodList);
		commData.OperationLog.Param10 = string.Join("|", inputTypeList);
		commData.OperationLog.Param11 = string.Join("|", registList);

		localDataStore.SetDataStore(commData);
	}
	/// <summary>
	/// Replaces the whole DtaICList with a fresh instance whose count always equals the array
	/// length; CallExecuteNextRelationProcessing calls it just before the card update request.
	/// </summary>
	private void SetDtaICList(List<ICListSuicaCard> icCardList)
	{
		localDataStore.SetDataStore(
			new DtaICList
			{
				IdiCnt = icCardList.Count,
				SuicaCards = icCardList.ToArray(),
			});
	}

	/// <summary>
	///
	///（確認ボタン押下時に呼ばれる処理）
	///（１）画面状態Ｓに選択したICカード番号、愛称、子供フラグを格納する
	///（２）画面状態Ｓ．遷移元画面ＩＤ に「DSAJS301」を格納する
	/// </summary>
	private void SetDtaScrSttOnConfirmBtnClick()
	{
		// Runs from NextPage just before navigating, so the linking screen reads the cards,
		// nicknames and child flags chosen here.
		DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();

		for (int i = 1; i <= SUICA_ID_ITEM_COUNT; i++)
		{
			string suicaIdNo = string.Empty;
			string suicaIdiName = string.Empty;
			string childFlag = string.Empty;

			// Rows beyond the list length leave empty strings in the remaining slots, up to
			// SUICA_ID_ITEM_COUNT (6).
			if (EntScreenData.IDiInfomationList.Count >= i)
			{
				var info = EntScreenData.IDiInfomationList[i - 1];
				suicaIdNo = info.GetSelectICCardNo();
				suicaIdiName = info.GetAisho(true);
				childFlag = info.ChildFlag;
			}

			screenData.SetSuicaIDNo(i, suicaIdNo);
			screenData.SetSuicaIDNoName(i, suicaIdiName);
			screenData.SetChildFlag(i, childFlag);
		}

		screenData.TransitionParent = "DSAJS301";

		localDataStore.SetDataStore(screenData);
	}

	/// <summary>
	/// 業務処理選択画面へ遷移する際に呼び出される処理
	/// </summary>
	private void SetDtaScrSttOfTransitionParent()
	{
		// Used before going back and before opening the camera screen; OnFocused depends on this
		// origin value to accept the camera result.
		DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();
		screenData.TransitionParent = "DSAJS301";

		localDataStore.SetDataStore(screenData);
	}

	/// <summary>
	/// 画面情報テーブルに遷移元画面と実行画面を設定する
	/// </summary>
	private void SetDtaScreen()
	{
		// Records the screen-state origin as the previous screen so the common error page knows
		// where the failure occurred.
		DtaScreen screen = localDataStore.GetDataStore<DtaScreen>();
		screen.PrevScreenId = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
		screen.IfExecSscreenId = "DSAJS301";

		localDataStore.SetDataStore(screen);
	}

	#endregion 【内部処理 - 画面遷移用 - 各処理から呼ばれる処理】

	#region [内部処理 - 反映済み - 各処理から呼ばれる処理]

	/// <summary>
	/// ICカード情報一時保存用クラス
	/// </summary>
	private class IDiTempInfomation
	{
		/// <summary>処理区分</summary>
		public OperationType OpeType { get; set; }

		/// <summary>表示順</summary>
		public int Order { get; set; }

		/// <summary>
		/// ICカード番号
		/// </summary>
		public string ICCardNo { get; set; }

		/// <summary>
		/// 愛称
		/// </summary>
		public string Aisho { get; set; }

		/// <summary>
		/// 子供フラグ
		/// </summary>
		public string ChildFlg { get; set; }
		/// <summary>
		/// IC有効期限
		/// </summary>
		public DateTime? Yukokigen { get; set; }
		/// <summary>
		/// インバウンド区分
		/// </summary>
		public string InboundKbn { get; set; }
		/// <summary>
		/// 更新日時 - 表示順の作成に利用する
		/// </summary>
		public DateTime? UpdateDateTime { get; set; }
		/// <summary>
		/// コメントコード
		/// </summary>
		public string CommentCode { get; set; }
		/// <summary>
		/// エラーメッセージ
		/// </summary>
		public string ErrorMessage { get; set; }
		/// <summary>
		/// ICカード区分辞書
		/// </summary>
		public Dictionary<Type, string> IdiKbnDic { get; set; } = new Dictionary<Type, string>();
	}

	/// <summary>
	/// 処理区分
	/// </summary>
	private enum OperationType
	{
		/// <summary>
		/// 予約完了情報から取得する
		/// </summary>
		Type1,
		/// <summary>
		/// 検索結果から取得する
		/// </summary>
		Type2,
		/// <summary>
		/// お気に入りから取得する
		/// </summary>
		Type3,
	}

	/// <summary>
	/// 数値変換タイプ
	/// </summary>
	private enum NumberConvertType
	{
		/// <summary>
		/// 10進数
		/// </summary>
		Decimal = 0,

		/// <summary>
		/// 16進数
		/// </summary>
		Hexa = 0x0200 | 0x0003,
	}

	/// <summary>
	/// 画面状態からICカード情報の候補リストを作成する
	/// </summary>
	/// <param name="screenData">画面状態</param>
	/// <returns>ICカード情報の候補リスト</returns>
	private ObservableCollection<IDiTempInfomation> CreateDtaScrSttFromIDiInformationList(DtaScrStt screenData)
	{
		// Slots are read in order and the scan stops at the first empty card number, so a gap at
		// slot 3 hides slots 4 to 6.
		ObservableCollection<IDiTempInfomation> idiTempInfoList = new ObservableCollection<IDiTempInfomation>();
		for (int i = 1; i <= SUICA_ID_ITEM_COUNT; i++)
		{
			string icCardNo = screenData.GetSuicaIDNo(i);
			if (string.IsNullOrEmpty(icCardNo))
			{
				break;
			}

			string childFlag = screenData.GetChildFlag(i);
			string aisho = screenData.GetSuicaIDNoName(i);
			string msgTxt = screenData.GetIdiMsgTxt(i);

			IDiTempInfomation tempInfo = new IDiTempInfomation();
			// Order keeps the slot number, which later breaks ties among candidates without an
			// update time.
			tempInfo.Order = i;
			tempInfo.ICCardNo = icCardNo;
			tempInfo.Aisho = aisho;
			// The child flag is keyed by the runtime type of screenData; GetChildFlag looks it up
			// with typeof(DtaScrStt), so it is found when the object is exactly that type.
			tempInfo.IdiKbnDic.Add(screenData.GetType(), childFlag);
			tempInfo.ErrorMessage = msgTxt;
			idiTempInfoList.Add(tempInfo);
		}

		return idiTempInfoList;
	}

	/// <summary>
	/// 予約完了情報の乗客情報を候補リストに反映する
	/// </summary>
	/// <param name="reservationData">予約完了情報</param>
	/// <param name="idiTempInfoList">ICカード情報の候補リスト</param>
	private void SetDtaNadtilFromIDiInformationList(DtaNadtil reservationData, ObservableCollection<IDiTempInfomation> idiTempInfoList)
	{
		// A missing reservation or passenger array leaves the candidate list unchanged.
		if (reservationData == null || reservationData.Passengers == null)
		{
			return;
		}

		foreach (var passenger in reservationData.Passengers)
		{
			if (string.IsNullOrEmpty(passenger.Idi))
			{
				continue;
			}

			// Passengers whose card is already a candidate only add their child flag; new cards
			// are appended with the next Order, for example Order 4 when three candidates exist.
			IDiTempInfomation tempInfo = idiTempInfoList.FirstOrDefault(x => x.ICCardNo == passenger.Idi);
			if (tempInfo == null)
			{
				tempInfo = new IDiTempInfomation();
				tempInfo.Order = idiTempInfoList.Count + 1;
				tempInfo.ICCardNo = passenger.Idi;
				idiTempInfoList.Add(tempInfo);
			}

			// The passenger class is stored already translated into a child flag under
			// typeof(DtaNadtil).
			tempInfo.IdiKbnDic.Add(typeof(DtaNadtil), ConvertJininKbnToChildFlg(passenger.JininKbn));
		}
	}

	/// <summary>
	/// お気に入り情報を候補リストに反映する
	/// </summary>
	/// <param name="favoritNo">お気に入り番号</param>
	/// <param name="favData">お気に入り情報</param>
	/// <param name="idiTempInfoList">ICカード情報の候補リスト</param>
	private void SetDtuSdfvrtFromIDiInformationList(int favoritNo, DtuSdfvrt favData, ObservableCollection<IDiTempInfomation> idiTempInfoList)
	{
		// When no favorite has the requested number, favInfo is null and the reflection reads
		// below receive a null target.
		FavoriteData favInfo = favData.FavoriteDatas.Where(x => x.Id == favoritNo).FirstOrDefault();
		Type favType = typeof(FavoriteData);
		for (int i = 0; i < SUICA_ID_ITEM_COUNT; i++)
		{
			// Slot 0 reads properties without a suffix and later slots append their index, so the
			// six reads are Idi, Idi1 … Idi5 and IdiKbn, IdiKbn1 … IdiKbn5.
			string attrStr = i > 0 ? i.ToString() : string.Empty;
			string icCardNo = favType.GetProperty("Idi" + attrStr).GetValue(favInfo) as string;
			if (string.IsNullOrEmpty(icCardNo))
			{
				// The first empty favorite slot ends the scan, so later slots are ignored.
				break;
			}

			IDiTempInfomation tempInfo = idiTempInfoList.FirstOrDefault(x => x.ICCardNo == icCardNo);
			if (tempInfo == null)
			{
				tempInfo = new IDiTempInfomation();
				tempInfo.Order = idiTempInfoList.Count + 1;
				tempInfo.ICCardNo = icCardNo;
				idiTempInfoList.Add(tempInfo);
			}

			// The favorite's class value is stored as text under typeof(DtuSdfvrt); a null
			// property value becomes a null entry.
			tempInfo.IdiKbnDic.Add(typeof(DtuSdfvrt), favType.GetProperty("IdiKbn" + attrStr).GetValue(favInfo)?.ToString());
		}
	}

	/// <summary>
	/// ユーザ情報に登録済みのICカードを候補リストに反映する
	/// </summary>
	/// <param name="userData">ユーザ情報</param>
	/// <param name="idiTempInfoList">ICカード情報の候補リスト</param>
	private void SetDtuUserFromIDiInformationList(DtuUser userData, ObservableCollection<IDiTempInfomation> idiTempInfoList)
	{
		// Without registered cards the candidates keep only what the earlier sources added.
		if (userData.SuicaCards == null)
		{
			return;
		}

		foreach (var suicaCard in userData.SuicaCards)
		{
			if (string.IsNullOrEmpty(suicaCard.IDi))
			{
				// Registered cards are assumed packed at the front; the first empty number stops
				// the loop instead of skipping that entry.
				break;
			}

			IDiTempInfomation tempInfo = idiTempInfoList.FirstOrDefault(x => x.ICCardNo == suicaCard.IDi);
			if (tempInfo == null)
			{
				tempInfo = new IDiTempInfomation
				{
					Order = idiTempInfoList.Count + 1,
					ICCardNo = suicaCard.IDi
				};
				idiTempInfoList.Add(tempInfo);
			}

			tempInfo.IdiKbnDic.Add(typeof(DtuUser), suicaCard.IDiKbn.ToString());
			// The registered nickname always overwrites one taken from the screen state, so the
			// combo shows the saved name.
			tempInfo.Aisho = suicaCard.Aisho;
			if (!string.IsNullOrEmpty(suicaCard.IDiYukokigen))
			{
				// Expiry and update date are parsed only when present; left null they mean no
				// expiry and no ordering date.
				tempInfo.Yukokigen = suicaCard.IDiYukokigen.StringToDateTime();
			}

			tempInfo.InboundKbn = suicaCard.IDiIbd.ToString();
			if (!string.IsNullOrEmpty(suicaCard.IDiHenDate))
			{
				// UpdateDateTime drives the display order in CallGetRUserInfomationProcessing,
				// most recently changed cards first.
				tempInfo.UpdateDateTime = suicaCard.IDiHenDate.StringToDateTime();
			}
		}
	}

	/// <summary>
	/// 乗車日を取得する
	/// </summary>
	/// <param name="operationMode">操作モード</param>
	/// <returns>乗車日</returns>
	private DateTime GetRideDate(eOperationMode operationMode)
	{
		// Modes not handled below return the default DateTime (DateTime.MinValue).
		DateTime retDate = new DateTime();
		switch (operationMode)
		{
			case eOperationMode.Top:
			case eOperationMode.NomalApplication:
				// Details are sorted by round-trip code descending, so the return leg ("2") is
				// used when present; the first eight characters of its use date-time are parsed as
				// the date.
				retDate = localDataStore.GetDataStore<DtaNadtil>()
						.GetSatisfiedReserveDetail(null)
						.OrderByDescending(x => { return x.OfukuKbn; })
						.First().DateTimeOfUse.Substring(0, 8).StringToDateTime();
				break;
			case eOperationMode.RideChange:
			case eOperationMode.UsePoint:
			case eOperationMode.RideChangeReturnTripOnly:
				// 往路・復路のうち復路を優先して乗車日とする
				retDate = localDataStore.GetDataStore<DtaRSRslt>().RouteInfos
						.Where(x => x.OfukuKbn == DTARSRSLT_OFUKUKBN_ORO || x.OfukuKbn == DTARSRSLT_OFUKUKBN_FUKURO)
						.OrderByDescending(x => x.OfukuKbn).First().Sections
						.Where(x => x.STrainsKbn == DTARSRSLT_STRAIN_ISHCTRAIN)
						.First().DepartYYMMDD.StringToDateTime().Date;
				break;
			case eOperationMode.FavoritRegister:
				// Favorite registration uses the first section of the first route directly,
				// keeping any time part that StringToDateTime returns.
				return localDataStore.GetDataStore<DtaRSRslt>().RouteInfos[0].Sections[0].DepartYYMMDD.StringToDateTime();
		}

		return retDate;
	}

	/// <summary>
	/// 選択したICカードの情報を作成する
	/// </summary>
	/// <param name="idiSelInfoList">ICカード情報リスト</param>
	/// <param name="index">画面に何番目に表示するか</param>
	/// <param name="opeType">処理区分</param>
	/// <param name="childFlg">子供フラグ</param>
	/// <param name="order">候補リストの何番目か</param>
	/// <param name="isVisibleICCardRegistCheckBox">登録可能なチェックボックスの表示可否</param>
	/// <param name="icCardList">ICカードコンボのデータソース</param>
	private void AddIDiSelectionData(ObservableCollection<IDiInfomationEntity> idiSelInfoList, int index,
			OperationType opeType, string childFlg, int order, bool isVisibleICCardRegistCheckBox, ObservableCollection<ICCardComboItemEntity> icCardList)
	{
		// Each row gets the combo list of its own group; the same collection instance is shared by
		// all adult rows, and another by all child rows.
		IDiInfomationEntity idiInfoData = new IDiInfomationEntity();
		idiInfoData.ChildFlag = childFlg;
		idiInfoData.Order = order;
		idiInfoData.ICCardList = icCardList;

		(string selectedICCard, string idiInfoErrorMessage) = GetSelectedIDi(opeType, index);
		if (!string.IsNullOrEmpty(selectedICCard))
		{
			// A card already chosen by an earlier row is not chosen again, and it is only taken
			// when it appears in this row's combo list (otherwise the value is null).
			if (!idiSelInfoList.Any(x => x.SelectedICCardItemValue == selectedICCard))
			{
				idiInfoData.SelectedICCardItemValue = icCardList.FirstOrDefault(x => x.ICCardNo == selectedICCard)?.ICCardNo;
			}
		}

		// Fallback picks the first combo entry that no earlier row uses. With entries A, B and the
		// new-registration entry, rows 1 and 2 get A and B and row 3 gets the new-registration
		// entry's empty number.
		if (string.IsNullOrEmpty(idiInfoData.SelectedICCardItemValue))
		{
			idiInfoData.SelectedICCardItemValue = string.Empty;
			foreach (var icCardItem in icCardList)
			{
				if (!idiSelInfoList.Any(x => x.SelectedICCardItemValue == icCardItem.ICCardNo))
				{
					idiInfoData.SelectedICCardItemValue = icCardItem.ICCardNo;
					break;
				}
			}
		}

		// 紐づけ済みの場合、未入場の乗客以外は編集対象外にする
		if (!string.IsNullOrEmpty(idiInfoData.SelectedICCardItemValue) && localDataStore.GetDataStore<DtaScrStt>().TransitionParent == "DSAJS302" && IsIDiLinked())
		{
			// The passenger is matched by the number returned from GetSelectedIDi, not by the
			// fallback value chosen above.
			NADtilPassenger passenger = localDataStore.GetDataStore<DtaNadtil>().Passengers.FirstOrDefault(x => x.Idi == selectedICCard);
			bool isEditable = false;
			// Editable when no passenger holds the card, or when no segment has entered and at
			// least one has not; statuses {"00","02"} stay editable, while {"01","00"} or just
			// {"02"} lock the combo.
			if (passenger == null
				|| (!passenger.Eachpassenger.Any(x => x.NyuStatus == DTANADTIL_NYUSTATUS_ENTRYED)
					&& passenger.Eachpassenger.Any(x => x.NyuStatus == DTANADTIL_NYUSTATUS_NO_ENTRYED)))
			{
				isEditable = true;
			}

			if (!isEditable)
			{
				idiInfoData.IsEnabledICCardList = false;
			}
		}

		idiInfoData.IDiInfoErrorMessage = idiInfoErrorMessage;
		idiInfoData.IsVisibleICCardRegistCheckBox = isVisibleICCardRegistCheckBox;
		idiSelInfoList.Add(idiInfoData);
	}

	/// <summary>
	/// 人員区分から子供フラグに変換
	/// </summary>
	/// <param name="jininKbn">人員区分</param>
	/// <returns>子供フラグ</returns>
	private string ConvertJininKbnToChildFlg(string jininKbn)
	{
		// Unknown or empty class codes return an empty flag, which later puts the card in both
		// adult and child lists.
		if (jininKbn == JININKBN_ADULT)
		{
			return DTASCRSTT_CHILDFLAG_ADULT;
		}
		else if (jininKbn == JININKBN_CHILD)
		{
			return DTASCRSTT_CHILDFLAG_CHILD;
		}

		return string.Empty;
	}

	/// <summary>
	/// 子供フラグ取得
	/// </summary>
	/// <param name="opeType">処理区分</param>
	/// <param name="idiTempInfo">ICカード情報</param>
	/// <returns></returns>
	private string GetChildFlag(OperationType opeType, IDiTempInfomation idiTempInfo)
	{
		string retChildFlag = string.Empty;

		// Each processing type lists its sources in priority order; the screen state always comes
		// first.
		Type[] typeList = new Type[0];
		switch (opeType)
		{
			case OperationType.Type1:
				typeList = new Type[] { typeof(DtaScrStt), typeof(DtuUser), typeof(DtaNadtil) };
				break;
			case OperationType.Type2:
				typeList = new Type[] { typeof(DtaScrStt), typeof(DtuUser) };
				break;
			case OperationType.Type3:
				typeList = new Type[] { typeof(DtaScrStt), typeof(DtuSdfvrt), typeof(DtuUser) };
				break;
		}

		// The first source with a non-empty flag wins. For Type1, if the screen state has no flag
		// and the user table says "1", the result is "1" even when the reservation says "0".
		foreach (var type in typeList)
		{
			if (idiTempInfo.IdiKbnDic.ContainsKey(type))
			{
				if (!string.IsNullOrEmpty(idiTempInfo.IdiKbnDic[type]))
				{
					retChildFlag = idiTempInfo.IdiKbnDic[type];
					break;
				}
			}
		}

		return retChildFlag;
	}

	/// <summary>
	/// 選択しているICカード番号を返す
	/// </summary>
	/// <param name="opeType"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	private (string selectedICCard, string idiInfoErrorMessage) GetSelectedIDi(OperationType opeType, int index)
	{
		// Only the screen-state path provides an error message; the other sources return it empty.
		string selectedIDi = string.Empty;
		string id = string.Empty;
		DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();
		if (screenData != null && !string.IsNullOrEmpty(screenData.GetSuicaIDNo(index)))
		{
			selectedIDi = screenData.GetSuicaIDNo(index);
			id = screenData.GetIdiMsgTxt(index);
		}

		if (!string.IsNullOrEmpty(selectedIDi))
		{
			// A card already in the screen state for this slot short-circuits every other source.
			return (selectedIDi, id);
		}

		// 指定したオペレーションタイプで取得する
		switch (opeType)
		{
			case OperationType.Type1:
				DtaNadtil nadtilData = localDataStore.GetDataStore<DtaNadtil>();
				if (nadtilData != null)
				{
					// The null-conditional length gives null when Passengers is null, and the
					// comparison is then false, so no lookup happens; index is one-based here.
					if (nadtilData.Passengers?.Length >= index)
					{
						selectedIDi = nadtilData.Passengers[index - 1].Idi;
					}
				}
				break;
			case OperationType.Type3:
				DtuSdfvrt favData = localDataStore.GetDataStore<DtuSdfvrt>();
				// The favorite is found by the FavoritNo kept in the screen state; Type2 has no
				// case and goes straight to the recent-card fallback.
				FavoriteData favInfo = favData?.FavoriteDatas.FirstOrDefault(x => x.Id == screenData?.FavoritNo);
				if (favInfo != null)
				{
					// Slot 1 maps to the unsuffixed property and slot n to suffix n-1, so slot 3
					// reads Idi2.
					var attrStr = index == 1 ? string.Empty : (index - 1).ToString();
					selectedIDi = typeof(FavoriteData).GetProperty("Idi" + attrStr).GetValue(favInfo) as string;
				}
				break;
		}

		// それでも取得できない場合は、直近のSuicaID取得して判断する
		if (string.IsNullOrEmpty(selectedIDi))
		{
			DtaBaifst baif = localDataStore.GetDataStore<DtaBaifst>();
			if (baif != null)
			{
				var attrStr = index == 1 ? string.Empty : (index - 1).ToString();
				// The recent-card table is read by reflection with the same suffix rule, starting
				// from IccardNum.
				var idiBase = typeof(DtaBaifst).GetProperty("IccardNum" + attrStr).GetValue(baif) as string;
				if (!string.IsNullOrEmpty(idiBase))
				{
					// A recent card is accepted only when it is still among the user's registered
					// cards; a null card array counts as not registered.
					if (localDataStore.GetDataStore<DtuUser>().SuicaCards?.Any(x => x.IDi == idiBase) ?? false)
					{
						selectedIDi = idiBase;
					}
				}
			}
		}

		return (selectedIDi, id);
	}

	/// <summary>
	/// （確認ボタン処理処理から呼ばれる処理）選択されたＩＣカードが重複していないかを見る
	/// </summary>
	/// <param name="errMsg">エラーの場合に返却するメッセージ</param>
	/// <returns>true：確認OK false:確認NG</returns>
	private bool CheckInput(out string errMsg)
	{
		// Validation runs in four stages and each failing stage returns at once: field checks on
		// new-registration rows, duplicate nicknames, duplicate cards, then the check-digit test.
		bool retCheckInput = true;
		errMsg = string.Empty;
		CommentSetting commSetting = localDataStore.GetDataStore<CommentSetting>();

		// 新規登録の場合は入力値確認を行って、入力できているかの確認を行う
		foreach (var info in EntScreenData.IDiInfomationList
					.Where(x => x.SelectedICCardItem.IsNewRegistItem))
		{
			bool errorFlg = false;
			// The nickname is validated only when the row will be saved, so an unsaved new card
			// may have no nickname.
			if (!CheckICCardNo(info))
			{
				errorFlg = true;
			}
			else if (info.DoSaveICCrad && !CheckAisho(info))
			{
				errorFlg = true;
			}

			if (errorFlg)
			{
				retCheckInput = false;
			}
		}

		if (!retCheckInput)
		{
			// Field errors return with an empty message; the caller then shows no popup and relies
			// on the per-field error text.
			return retCheckInput;
		}

		// 愛称が重複しているものをチェック
		foreach (var aishoGroup in EntScreenData.IDiInfomationList
				.Where(x => !string.IsNullOrEmpty(x.Aisho))
				.GroupBy(x => x.Aisho))
		{
			// 先にグーループ化を行いカウントを見ることで、重複判定をできるようにする
			if (aishoGroup.Count() > 1)
			{
				// 重複人をすべてエラーに
				foreach (var info in aishoGroup)
				{
					info.IsErrorAisho = true;
				}

				retCheckInput = false;
			}
		}

		if (!retCheckInput)
		{
			errMsg = commSetting
					.GetCommentStore("018164");
			return retCheckInput;
		}

		// ICカードが重複しているものをチェック
		foreach (var icGroup in EntScreenData.IDiInfomationList.GroupBy(x => x.GetSelectICCardNo()))
		{
			// 先にグーループ化を行いカウントを見ることで、重複判定をできるようにする
			if (icGroup.Count() > 1)
			{
				// 重複人をすべてエラーに
				foreach (var info in icGroup)
				{
					info.IsErrorICCardList = true;
				}

				retCheckInput = false;
			}
		}

		if (!retCheckInput)
		{
			errMsg = commSetting
					.GetCommentStore("018160");
			return retCheckInput;
		}

		// お持ちのICカードに利用できるかを見る

		var iccrs = localDataStore.GetDataStore<DtaICCBin>();
		// By the time this runs, CallExecuteNextRelationProcessing has emptied ICCardNo on rows
		// not using the new-registration entry, so only typed numbers that passed CheckICCardNo
		// (exactly 17 characters) reach the digit check.
		foreach (var info in EntScreenData.IDiInfomationList
					.Where(x => !string.IsNullOrEmpty(x.ICCardNo)))
		{
			if (!ICCardDigitCheck(info.ICCardNo, iccrs))
			{
				info.ICCardNoErrorMessage = commSetting.GetCommentStore("018087");
				info.IsErrorICCardNo = true;
				retCheckInput = false;
			}
		}

		return retCheckInput;
	}

	/// <summary>
	/// ICカード情報の検証
	/// </summary>
	/// <param name="idiInfo">検証するICカード情報</param>
	/// <returns>true:OK, false:Error</returns>
	private bool CheckICCardNo(IDiInfomationEntity idiInfo)
	{
		// Checks run in order (empty, length, characters) and the first failure sets both the
		// message and the error flag; success clears them.
		bool result = false;
		CommentSetting commSetting = localDataStore.GetDataStore<CommentSetting>();
		if (string.IsNullOrEmpty(idiInfo.ICCardNo))
		{
			idiInfo.ICCardNoErrorMessage = commSetting.GetCommentStore("010202");
			idiInfo.IsErrorICCardNo = true;
			return result;
		}

		// The length must be exactly 17; a 16-character entry fails here with message 018031
		// before any character check.
		if (idiInfo.ICCardNo.Length != IC_CARD_MAX_LENGTH)
		{
			idiInfo.ICCardNoErrorMessage = commSetting.GetCommentStore("018031");
			idiInfo.IsErrorICCardNo = true;
			return result;
		}

		// Only single-byte letters and digits pass; normalization on focus loss has usually
		// stripped everything else already.
		if (!StringUtil.IsSbcsAlphaNumString(idiInfo.ICCardNo))
		{
			idiInfo.ICCardNoErrorMessage = commSetting.GetCommentStore("018030");
			idiInfo.IsErrorICCardNo = true;
			return result;
		}

		idiInfo.ICCardNoErrorMessage = string.Empty;
		idiInfo.IsErrorICCardNo = false;
		result = true;
		return result;
	}

	/// <summary>
	/// 愛称の検証
	/// </summary>
	/// <param name="idiInfo">検証するICカード情報</param>
	/// <returns>true:OK, false:Error</returns>
	private bool CheckAisho(IDiInfomationEntity idiInfo)
	{
		bool result = false;
		CommentSetting commSetting = localDataStore.GetDataStore<CommentSetting>();
		// A null or whitespace-only nickname is treated as empty.
		if (string.IsNullOrEmpty(idiInfo.Aisho?.Trim() ?? string.Empty))
		{
			idiInfo.AishoErrorMessage = commSetting.GetCommentStore("010204");
			idiInfo.IsErrorAisho = true;
			return result;
		}

		// The range check is given 17 as its limit.
		if (!Functions.InputRangeCheck(idiInfo.Aisho, IC_CARD_MAX_LENGTH))
		{
			idiInfo.AishoErrorMessage = commSetting.GetCommentStore("018094");
			idiInfo.IsErrorAisho = true;
			return result;
		}

		// The prohibited-string and code-page checks report the same message, 010085.
		if (!StringUtil.CheckProhibitedString(idiInfo.Aisho))
		{
			idiInfo.AishoErrorMessage = commSetting.GetCommentStore("010085");
			idiInfo.IsErrorAisho = true;
			return result;
		}

		if (!StringUtil.CheckCP932(idiInfo.Aisho))
		{
			idiInfo.AishoErrorMessage = commSetting.GetCommentStore("010085");
			idiInfo.IsErrorAisho = true;
			return result;
		}

		// The final check requires the nickname to pass StringUtil.IsDbcsString.
		if (!StringUtil.IsDbcsString(idiInfo.Aisho))
		{
			idiInfo.AishoErrorMessage = commSetting.GetCommentStore("018092");
			idiInfo.IsErrorAisho = true;
			return result;
		}

		idiInfo.AishoErrorMessage = string.Empty;
		idiInfo.IsErrorAisho = false;
		result = true;
		return result;
	}

	/// <summary>
	/// 次の画面に進む（共通処理）
	/// </summary>
	private void NextPage()
	{
		// 画面状態テーブルの作成
		SetDtaScrSttOnConfirmBtnClick();

		// 先に通信が完了したことを伝え、
		ScreenUpDateCommunicationCompleted();

		// その後に画面遷移を呼びだす
		navigationService.NavigateChangeModalViewAsync<IDiInformationLinkPageViewModel>();
	}

	/// <summary>
	/// ICカードの検証を行う
	/// </summary>
	/// <param name="icCardNo">検証するICカードの番号</param>
	/// <param name="icCbinData">ICカードのBINデータ</param>
	/// <returns>true:OK, false:Error</returns>
	private bool ICCardDigitCheck(string icCardNo, DtaICCBin icCbinData)
	{
		// Returns false at the first failed step; only a full pass with a matching check digit
		// returns true.
		bool result = false;

		// JE or PBから始まる場合はhex2BinCodeに合致するBINCDを探す
		IcCardCode iccDat = icCbinData.IcCardCodes.FirstOrDefault(x => icCardNo.StartsWith(x.CardCode));
		if (iccDat == null)
		{
			// 該当するICカードの種別でなければNGなので処理抜け
			return result;
		}

		ulong id = 00UL;
		ulong id0 = 00UL;
		ulong id2 = 00UL;
		int digit = -1;
		var binDataList = new List<string>();

		// 検証用配列作成
		(NumberConvertType ConvertType, int Length, int ConvertDigits, bool IsChackDigit, bool IsCheckRange, int RangeMin, int RangeMax)[] icCardFormat =
		{
			( NumberConvertType.Hexa, 1, 4, false,				false, default, default),						// 種別
			( NumberConvertType.Hexa, 1, 4, false,				false, default, default),						// メーカー
			( NumberConvertType.Hexa, 1, 4, false,				false, default, default),						// 種別写し
			( NumberConvertType.Hexa, 1, 4, true,				false, default, default), 						// チェックデジット
			( NumberConvertType.Decimal, 2, 7, false,				false, default, default),						// 日付
			( NumberConvertType.Decimal, 2, 4, false,				true, 1, 12), 								// 月
			( NumberConvertType.Decimal, 2, 5, false,				true, 1, 31), 								// 日
			( NumberConvertType.Decimal, 5, AISHO_MAX_LENGTH, false,	true, 0, UInt16.MaxValue),					// 一連番号
		};

		// 上位コードから下位コードまで2進数の文字列を作成
		binDataList.Add(iccDat.Hex2BinCode.Substring(0,8));
		// Hex2BinCode is a binary string; its first 16 characters are split into two 8-character
		// pieces, and the whole string is parsed in base 2 to seed id, filling its top 16 bits
		// when it is exactly 16 long.
		binDataList.Add(iccDat.Hex2BinCode.Substring(8,8));
		id = (ulong)Convert.ToInt32(iccDat.Hex2BinCode, 2);

		// 先頭2文字のカード種別コードは検証から外す
		var keyPos = 2;
		// From position 2 the fields take 1,1,1,1,2,2,2 and 5 characters, 15 in total for a
		// 17-character number, and contribute 4,4,4,4,7,4,5 and 16 bits, so with the 16-bit seed
		// id holds 64 bits. The check-digit field lands in bits 35 to 32.
		foreach (var item in icCardFormat)
		{
			// 文字列切り出し
			var str = icCardNo.Substring(keyPos, item.Length);

			// 切り出した文字列の範囲チェック
			if (item.IsCheckRange)
			{
				int intStr = 0;
				// The enum values are cast to NumberStyles: Decimal (0) is NumberStyles.None,
				// digits only, and Hexa (0x0203) equals NumberStyles.HexNumber.
				if (!int.TryParse(str, (NumberStyles)item.ConvertType, CultureInfo.InvariantCulture, out intStr))
				{
					return result;
				}

				// Ranges reject impossible values, for example a month "13", a day "00" or a
				// five-digit serial "70000", which exceeds 65535.
				if ((intStr < item.RangeMin) || (intStr > item.RangeMax))
				{
					return result;
				}
			}

			// 2進数に変換可能かチェック
			string bin = ConvertToBinaryString(str, item.ConvertType, item.ConvertDigits);
			if (string.IsNullOrEmpty(bin))
			{
				return result;
			}

			// 2進数の文字列リストを作成する-
			binDataList.Add(bin);

			// ID用に作成
			id = (id << item.ConvertDigits) + (ulong)Convert.ToInt32(bin, 2);

			if (item.IsChackDigit)
			{
				// 検証用CDの取得
				int.TryParse(str, (NumberStyles)item.ConvertType, CultureInfo.InvariantCulture, out digit);
			}

			// 次の場所指定
			keyPos += item.Length;
		}

		// ID作成
		id0 = id & CRC_ID0_MASK_VALUE;
		// The four-bit remainder must equal the card's own check digit.
		var (mod, result2) = ModCalcucation(id0);
		if (!result2)
		{
			// 計算できなかったのでNG
			return result;
		}

		if (mod != (ulong)digit)
		{
			// チェックデジットが一致しなかったのでNG
			return result;
		}

		// The low 60 bits of id2 equal those of id0 and its top four bits are id0's top nibble
		// XORed with the remainder; a top nibble 1010 and remainder 0011 give 1001.
		id2 = ((id0 & CRC_ID2_MASK_VALUE) |
			(id0 ^ (mod << CRC_ID2_BIT_SHIFT_LENGTH)));

		(_, result2) = ModCalcucation(id2);
		if (!result2)
		{
			// 計算できなかったのでNG
			return result;
		}

		result = true;
		return result;
	}

	/// <summary>
	/// 剰余計算
	/// </summary>
	/// <param name="modA">計算する数値</param>
	/// <returns> 剰余, 成否 true:OK, false:Error</returns>
	private (ulong valumeUlong, bool result) ModCalcucation(ulong modA)
	{
		bool result = false;
		ulong valumeUlong = 00UL;
		// Runs 60 passes (i = 0 to 59), testing bit 63-i from the top; the unsigned shift moves
		// the single-bit mask downward.
		for (int i = 0; i <= CRC_MOD_A_LENGTH - CRC_MOD_B_LENGTH; i++)
		{
			if ((modA & (CRC_DIGIT_MASK_VALUE >>> i)) != 00L)
			{
				// Because the divisor lies inside the five-bit mask, the and-not/or combination
				// below changes only the masked bits, so the step amounts to modA ^= divisor >> i
				// and clears the tested bit.
				ulong idd = modA ^ (CRC_MOD_B_VALUE >> i);
				modA = (modA & ~(CRC_XOR_MASK_VALUE >> i)) | (idd);
			}
		}

		// Success requires the top four bits to be zero; the remainder is then the low nibble, a
		// value from 0 to 15 compared with the check digit.
		if ((modA & CRC_RESULT_MASK_VALUE) == 00UL)
		{
			valumeUlong = (modA & CRC_MOD_MASK_VALUE);
			result = true;
		}

		return (valumeUlong, result);
	}

	/// <summary>
	/// 数値文字列を指定桁数の2進数文字列に変換する
	/// </summary>
	/// <param name="str">変換する文字列</param>
	/// <param name="convType">数値変換タイプ</param>
	/// <param name="digits">桁数</param>
	/// <returns>2進数文字列（変換できない場合は空文字）</returns>
	private string ConvertToBinaryString(string str, NumberConvertType convType, int digits)
	{
		var binString = string.Empty;
		int valueInt = 0;
		// Parse failure returns an empty string, which callers treat as a rejected field.
		if (!int.TryParse(str, (NumberStyles)convType, CultureInfo.InvariantCulture, out valueInt))
		{
			return binString;
		}

		// The value is written in binary and left-padded to the field width: hex "5" with 4 digits
		// gives "0101", decimal "12" with 7 gives "0001100".
		binString = Convert.ToString(valueInt, 2).PadLeft(digits, '0');
		return binString;
	}

	#endregion [内部処理 - 反映済み - 各処理から呼ばれる処理]

	/// <summary>
	/// Suicaを登録できるかどうか判別する
	/// </summary>
	private bool IsSuicaCards()
	{
		// JREID登録済み情報がないので処理終了
		DtuUser userData = localDataStore.GetDataStore<DtuUser>();
		// A null or empty registered-card array means no registration to compare against, so
		// mobile cards get no "already registered" text.
		if (userData.SuicaCards == null)
		{
			return false;
		}

		//JREIDがあるか
		if (userData.SuicaCards.Length == 0)
		{
			return false;
		}

		return true;
	}

	#region [ 画面遷移 - 内部処理 - バインド変数]

	/// <summary>画面データ</summary>
	private IDiInformationInputPageEntity _entScreenData = null;

	/// <summary>
	/// Created in InitializeAsync and released in Dispose; every self-event handler reaches the
	/// model through this field.
	/// </summary>
	private IDiInformationInputPageModel _modelInstance = null;

	/// <summary>
	/// ICカード情報入力の表示データ
	/// </summary>
	public IDiInformationInputPageEntity EntScreenData
	{
		get { return _entScreenData; }
		// Replacing the entity raises change notification so the page rebinds to the rebuilt rows.
		set { _entScreenData = value; OnPropertyChanged(nameof(EntScreenData)); }
	}

	/// <summary>
	/// ICカード番号フォーカスアウト時のイベント
	/// </summary>
	public ICommand ICCardUnfocusedCommand { get; private set; }

	/// <summary>
	/// 愛称フォーカスアウト時のイベント
	/// </summary>
	public ICommand AishoUfocusedCommand { get; private set; }

	/// <summary>
	/// カメラボタン押下時の処理
	/// </summary>
	public ICommand BtnCameraClickCommand { get; private set; }

	/// <summary>
	/// ICカードを保存するチェック変更時の処理
	/// </summary>
	public ICommand SaveICCardTapCommand { get; private set; }
	/// <summary>
	/// SUICAカード選択
	/// </summary>		
	public ICommand SelectMobileSuicaCommand { get; private set; }
	/// <summary>
	/// 人員位置の取得
	/// </summary>		
	public ICommand GetSelectedPeopleIndexCommand { get; private set; }

	/// <summary>
	/// ICカード情報の使用時の処理
	/// </summary>
	public ICommand EnterICCardNumberBtnClickedCommand { get; private set; }

	/// <summary>
	/// ICカード情報連携
	/// </summary>
	public ICommand LinkBtnClicked { get; private set; }
	/// <summary>ICカード番号フォーカスアウト時に保存するエンティティ</summary>
	private IDiInfomationEntity _txtICCardParamIDiInfomationEntity = null;

	/// <summary>愛称フォーカスアウト時に保存するエンティティ</summary>
	private IDiInfomationEntity _txtAishoParamIDiInfomationEntity = null;

	/// <summary>ICカードを保存するチェック変更時に保存するエンティティ</summary>
	private IDiInfomationEntity _chkSaveICCardParamIDiInfomationEntity = null;

	/// <summary>エラーコード保存領域</summary>
	private string _errorCode = string.Empty;

	/// <summary>JREIDが選択した時の状態変数</summary>
	private int _selectedIndex = -1;

	#endregion [ 画面遷移 - 内部処理 - バインド変数]


	#region [内部処理 - 画面表示処理 - 各画面で上書きされることを想定した処理]

	/// <summary>
	/// 画面内イベント名
	/// </summary>
	public const string TXT_ICCARD = "CallTxtICCardUnfocusedEvent";
	/// <summary>
	/// Each event name equals the name of the handler registered for it in the constructor.
	/// </summary>
	public const string TXT_AISHO = "CallTxtAishoUnfocusedEvent";
	public const string BTN_CAMERA = "CallBtnCameraClickEvent";
	public const string CHK_SAVE_ICCARD = "CallChkSaveICCardCheckedChangeEvent";
	/// <summary>
	/// Written by GetSelectedPeopleIndex and read by OnEnterICCardNumberClicked, so the two
	/// commands must run in that order.
	/// </summary>
	private int _peopleIndex;

	/// <summary>
	/// 表示初期化開始処理を呼ぶイベント名を定義(タブ切替で呼ばれる)
	/// </summary>
	private const string EVENT_PARAM_CALL_INITIAL_START_PROCESSING = "CallInitialStartProcessing";

	/// <summary>
	/// 表示初期化処理を呼ぶイベント名を定義
	/// </summary>
	private const string EVENT_PARAM_CALL_BUSINESS_INITIALIZATION = "CallBusinessInitializationProcessing";

	/// <summary>
	/// RUser情報取得処理を呼ぶイベント名を定義
	/// </summary>
	private const string EVENT_PARAM_CALL_GET_RUSER_INFOMATION = "CallGetRUserInfomationProcessing";

	/// <summary>
	/// ICカードと座席の紐づけへ進む処理を呼ぶイベント名を定義
	/// </summary>
	private const string EVENT_PARAM_CALL_EXECUTE_NEXT_RELATION = "CallExecuteNextRelationProcessing";

	/// <summary>
	/// ICカード同時利用更新処理を呼ぶイベント名を定義
	/// </summary>
	private const string EVENT_PARAM_CALL_IDI_UPDATE = "CallIDiUpdateProcessing";

	/// <summary>
	/// JREID情報取得処理を呼ぶイベント名を定義
	/// </summary>
	private const string EVENT_PARAM_CALL_GET_JREID_INFOMATION = "CallGetJREIDInformationProcessing";

	/// <summary>
	/// 業務側から指定されたエラーコードに対応している処理を定義する
	/// </summary>
	/// <param name="aWebApiErrorCode">業務側から送られてくるエラーコード</param>
	/// <param name="aApiKey">APIキー</param>
	protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
	{
		// AI-153 and AI-154 have their own handlers and never reach the shared dialog logic below.
		if (aApiKey == "AI-153")
		{
			// 申込一覧情報取得失敗時
			BusinessErrorHandlingProcessForAPI153(aWebApiErrorCode, aApiKey);
			return;
		}

		if (aApiKey == "AI-154")
		{
			// SUICA情報取得失敗
			_modelInstance.DoClosePopUpActivityIndicator();
			BusinessErrorHandlingProcessForAPI154(aWebApiErrorCode, aApiKey);
			return;
		}

		// The origin screen decides the first button label and the code returned to DialogResult:
		// 0 for the completion and detail screens, 114 or 6 when coming from the linking screen.
		var scrStt = localDataStore.GetDataStore<DtaScrStt>();
		var confirmBackPage = string.Empty;
		var errCodeResource = 0;

		if (scrStt.TransitionParent == "DSAJS113")
		{
			// 画面IDが「DSAJS113:申込完了画面」の場合
			confirmBackPage = "申込完了画面に戻る";
			errCodeResource = 0;
		}
		else if (scrStt.TransitionParent == "DSAJS202")
		{
			// 画面IDが「DSAJS202:申込内容詳細画面」の場合
			confirmBackPage = "申込内容詳細画面に戻る";
			errCodeResource = 0;
		}
		else if (scrStt.TransitionParent == "DSAJS302")
		{
			// 画面IDが「DSAJS302:ICカードと座席の紐づけ画面」の場合
			confirmBackPage = "再試行";
			if (aApiKey == "AI-114")
			{
				errCodeResource = 114;
			}
			else if (aApiKey == "AI-006")
			{
				errCodeResource = 6;
			}
		}

		// AI-111 and AI-117 override the origin choice with the close button and code 4, so an
		// AI-117 timeout from the linking screen still offers close, which rolls back in
		// DialogResult.
		if (aApiKey == "AI-111" ||
		  aApiKey == "AI-117")
		{
			confirmBackPage = MSG_CLOSE;                //閉じる
			errCodeResource = 4;
		}

		switch (aWebApiErrorCode)
		{
			// タイムアウトエラーの場合のエラーコード
			// CO-C500-01「タイムアウトエラーポップアップ」を表示
			case -101:
				// Timeouts of these four APIs use the screen-specific dialog; every other API
				// falls back to the base handler.
				if (aApiKey == "AI-006" ||
					aApiKey == "AI-111" ||
					aApiKey == "AI-114" ||
					aApiKey == "AI-117")
				{
					BusinessErrornDialog_TimeOut(confirmBackPage, "ホーム画面に戻る", errCodeResource, 1);

					return;
				}

				base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
				break;
			// 混雑エラーの場合のエラーコード
			// CO-C600-01「混雑エラーポップアップ」を表示
			case -91:
				if (aApiKey == "AI-114" ||
					aApiKey == "AI-111" ||
					aApiKey == "AI-117")
				{
					BusinessErrornDialog_HighLoad(confirmBackPage, "ホーム画面に戻る", errCodeResource, 1);
					return;
				}

				base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
				break;

			// 高負荷エラー(-92)の場合のエラーコード
			// CO-C700-01「高負荷エラーポップアップ」を表示
			case -92:
				if (aApiKey == "AI-114" ||
					aApiKey == "AI-111" ||
					aApiKey == "AI-117")
				{
					BusinessErrornDialog_HighLoadError(confirmBackPage, "ホーム画面に戻る", errCodeResource, 1);
					return;
				}

				base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
				break;

			// ＪＲ券売サーバー処理中エラーの場合のエラーコード
			// CO-J300-01「ＪＲ券売サーバー処理中エラーポップアップ」を表示
			case -1:
				if (aApiKey == "AI-114" ||
					aApiKey == "AI-111" ||
					aApiKey == "AI-117")
				{
					// The server-busy dialog is shown only when the last response status is "3";
					// other statuses go to the common handling.
					var resultStatus = localDataStore.GetDataStore<DtcIfdata>().Ans;

					if (resultStatus == "3")
					{
						BusinessErrornDialog_JRTicketServiceError(confirmBackPage, "ホーム画面に戻る", errCodeResource, 1);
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
			// 上記以外は共通のエラーポップアップを表示
			default:
				base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
				break;
		}
	}

	/// <summary>
	/// エラーダイアログのボタン押下時の処理
	/// </summary>
	/// <param name="pos">押下されたボタンの識別値</param>
	public override void DialogResult(int pos)
	{
		// Codes 6, 114 and 153 retry a step, 4 rolls the stores back to the last backup, and 0
		// returns to the origin screen.
		switch (pos)
		{
			case 6:
				// 再試行（初期化処理）
				localDataStore.BackUpDataClear();
				// Retrying from the start re-runs the model's initialization with the usual
				// callback, rebuilding the screen.
				_modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
				break;
			case 114:
				// 再試行（ユーザ情報取得処理）
				localDataStore.BackUpDataClear();
				// The communication table is reset before the user-info retry so no earlier
				// response is reused.
				localDataStore.SetDataStore(new DtcIfdata());
				_modelInstance.GetRUserInfomationProcessing(CallBackGetRUserInfomationProcessing);
				break;
			case 153:
				// 再試行（JREID情報取得処理）
				localDataStore.BackUpDataClear();
				// The JREID retry continues into the list build through the RUser callback.
				_modelInstance.JREIDInformationProcessing(CallBackGetRUserInfomationProcessing);
				break;
			case 4:
				// 閉じる
				localDataStore.RollBackDataStore();
				break;
			case 0:
				{
					DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();
					// For the completion screen the origin is overwritten so the screen it returns
					// to sees this page as the caller; for the detail screen the stores are rolled
					// back instead.
					if (screenData.TransitionParent == "DSAJS202" || screenData.TransitionParent == "DSAJS113")
					{
						if (screenData.TransitionParent == "DSAJS113")
						{
							localDataStore.GetDataStore<DtaScrStt>().TransitionParent = "DSAJS301";
						}
						else
						{
							localDataStore.RollBackDataStore();
						}

						// 前の画面に戻る
						navigationService.PopModalAsync(true);
					}
					else
					{
						base.DialogResult(pos);
					}
				}
				break;
			default:
				base.DialogResult(pos);
				break;
		}

		// Every branch reaches this line, so the page is re-enabled after any dialog choice.
		IsPageEnable = true;
	}

	/// <summary>
	/// API:AI-153（申込一覧情報取得）のエラー時処理
	/// </summary>
	private void BusinessErrorHandlingProcessForAPI153(int aWebApiErrorCode, string aApiKey)
	{
		var scrStt = localDataStore.GetDataStore<DtaScrStt>();
		var errCodeResource = 0;

		// A timeout shows a dialog only for the three known origins; the linking-screen case uses
		// code 153 so DialogResult retries the JREID fetch.
		if (aWebApiErrorCode == -101)
		{
			// セッション有効期限切れエラー（-101）の場合

			if (scrStt.TransitionParent == "DSAJS113")
			{
				// 画面IDが「DSAJS113:申込完了画面」の場合
				// 申込完了画面に戻るボタンをエラーが出た際のボタンとして設定
				BusinessErrornDialog_TimeOut("申込完了画面に戻る", "ホーム画面に戻る", errCodeResource, 1);
				return;
			}
			else if (scrStt.TransitionParent == "DSAJS202")
			{
				// 画面IDが「DSAJS202:申込内容詳細画面」の場合
				// 申込内容詳細画面に戻るボタン
				BusinessErrornDialog_TimeOut("申込内容詳細画面に戻る", "ホーム画面に戻る", errCodeResource, 1);
				return;
			}
			else if (scrStt.TransitionParent == "DSAJS302")
			{
				// 画面遷移元がICカードと座席の紐づけ画面(DSAJS302)の場合
				// 「再試行」ボタン
				BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", 153, 1);
				return;
			}
		}
		else
		{
			// Error -24 goes to the common handler; any other error continues building the screen
			// without the failed data.
			if (aWebApiErrorCode == -24)
			{
				// 共通エラー（-24）
				base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);

				return;
			}

			// 取得できなかった情報以外は画面表示を続行する
			localDataStore.BackUpDataClear();

			// エラーを判定できるようにする
			_errorCode = "AI-153";                      //申込一覧情報取得
			// _errorCode is set to AI-153 around the self-event; CallGetRUserInfomationProcessing
			// checks it to leave the mobile-card entry out of the adult list.
			ViewModelSelfEvent(EVENT_PARAM_CALL_GET_RUSER_INFOMATION);
			_errorCode = string.Empty;
		}
	}

	/// <summary>
	/// API:AI-154（SUICA情報取得）のエラー時処理
	/// </summary>
	private void BusinessErrorHandlingProcessForAPI154(int aWebApiErrorCode, string aApiKey)
	{
		var scrStt = localDataStore.GetDataStore<DtaScrStt>();

		// On timeout the row is still put into its error state before the close dialog (code 4)
		// appears.
		if (aWebApiErrorCode == -101)
		{
			// セッション有効期限切れエラー（-101）の場合

			// 失敗が許容されるAPIだったときに対応
			_errorCode = "AI-154";
			// With _errorCode set to AI-154, CallMobileSuicaInformationProcessing marks the
			// selected row's mobile-card error and closes the indicator without reading the
			// result.
			CallMobileSuicaInformationProcessing();
			_errorCode = string.Empty;

			// 未入力状態にするだけで画面遷移は行わない
			BusinessErrornDialog_TimeOut(MSG_CLOSE, "ホーム画面に戻る", 4, 1);
			return;
		}
		else if (aWebApiErrorCode == -24)
		{
			// 共通エラー（-24）
			base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);

			return;
		}

		// 失敗が許容されるAPIだったときに対応
		_errorCode = "AI-154";
		// Other failures mark the row the same way but show no dialog, leaving the user on the
		// screen.
		CallMobileSuicaInformationProcessing();
		_errorCode = string.Empty;

		// 未入力状態にするだけで画面遷移は行わない
		return;
	}

	/// <summary>
	/// 表示初期化処理を呼び出すイベントメソッド
	/// </summary>
	private void CallBackBusinessInitializationProcessing()
	{
		// The model invokes these callbacks when a request completes, and each one re-enters the
		// view model through the event table.
		ViewModelSelfEvent(EVENT_PARAM_CALL_BUSINESS_INITIALIZATION);
	}

	/// <summary>
	/// RUser情報取得処理を呼び出すイベントメソッド
	/// </summary>
	private void CallBackGetRUserInfomationProcessing()
	{
		ViewModelSelfEvent(EVENT_PARAM_CALL_GET_RUSER_INFOMATION);
	}

	/// <summary>
	/// ICカードと座席の紐づけへ進むボタン押下時の処理を呼び出すイベントメソッド
	/// </summary>
	private void CallBackExecuteNextRelationProcessing()
	{
		ViewModelSelfEvent(EVENT_PARAM_CALL_EXECUTE_NEXT_RELATION);
	}

	/// <summary>
	/// JREID情報取得処理を呼び出すイベントメソッド
	/// </summary>
	private void CallBackJREIDInformationProcessing()
	{
		ViewModelSelfEvent(EVENT_PARAM_CALL_GET_JREID_INFOMATION);
	}


	/// <summary>
	/// AI-154を呼び出すイベントメソッド
	/// </summary>
	private async void CallMobileSuicaInformationProcessing()
	{
		// Runs after the mobile-card request; it works on the row stored in _selectedIndex by the
		// selection handler.
		DtsMsinfo suicalistInfo = localDataStore.GetDataStore<DtsMsinfo>();


		// 対象のICカード情報
		IDiInfomationEntity idiInfo = EntScreenData.IDiInfomationList[_selectedIndex];

		if (_errorCode == "AI-154")
		{
			//エラー表示（予期しないエラー）
			idiInfo.IsVisibleMobileSuicaErrorMessage = true;
			_modelInstance.DoClosePopUpActivityIndicator();
			return;
		}

		// A missing or empty card list is shown as the same row error as a failed request.
		if (suicalistInfo.MobileSuicaInfo == null)
		{
			//SuicaCardListがnullのときはエラー
			idiInfo.IsVisibleMobileSuicaErrorMessage = true;
			_modelInstance.DoClosePopUpActivityIndicator();
			return;
		}

		if (suicalistInfo.MobileSuicaInfo.Count() == 0)
		{
			//SuicaCardListが0のときはエラー
			idiInfo.IsVisibleMobileSuicaErrorMessage = true;
			_modelInstance.DoClosePopUpActivityIndicator();
			return;

		}
		// The list is built inside Task.Run and assigned to the row after the await.
		var addSuicaCardData = await Task.Run(() =>
		{
			// JREIDにSuicaが登録されているか
			bool isJREId = IsSuicaCards();
			ObservableCollection<MobileSuicaInfo> suicaCardList = new ObservableCollection<MobileSuicaInfo>();
			foreach (var item in suicalistInfo.MobileSuicaInfo)
			{
				string registId = string.Empty;
				// 連携しているJREIDにSuica情報が含まれていないかを検査する
				if (isJREId)
				{
					// Each mobile card is compared with every registered card; a match sets a
					// notice naming the registered nickname, and the last match wins.
					foreach (var rUserSuica in localDataStore.GetDataStore<DtuUser>().SuicaCards)
					{
						if (item.CardID == rUserSuica.IDi)
						{
							registId = "このSuicaは、えきねっとで「" + rUserSuica.Aisho + "」として登録済です。";
						}
					}
				}
				MobileSuicaInfo mobileSuicaInfo = new MobileSuicaInfo()
				{
					// Suicaカード番号 mobilesuicaのカード番号
					SuicaCardNo = item.CardID,

					// Suicaカード名 mobilesuicaのカード名
					SuicaCardName = item.SuicaCardName,
					// 登録済みSuicaカードテキスト
					RegisteredSuicaCardTxt = registId,
				};
				suicaCardList.Add(mobileSuicaInfo);
			}

			return suicaCardList;
		});

		// ICカードの情報(SUICA取得情報に相当)
		idiInfo.SuicaCardList = addSuicaCardData;
		idiInfo.IsVisibleMobileSuicaErrorMessage = false;
		_modelInstance.DoClosePopUpActivityIndicator();

	}

	/// <summary>
	/// ICカード同時利用更新処理を呼び出すイベントメソッド
	/// </summary>
	private void CallBackIDiUpdateProcessing()
	{
		ViewModelSelfEvent(EVENT_PARAM_CALL_IDI_UPDATE);
	}

	/// <summary>
	/// 「ICカード番号」フォーカスアウト時の呼び出しイベントメソッド
	/// </summary>
	private async Task CallTxtICCardUnfocusedEvent()
	{
		// Normalization and validation use the entity stored by TxtICCard_Unfocused; the field is
		// cleared afterwards for the next focus loss.
		this.NormalizeICCardNo(_txtICCardParamIDiInfomationEntity);
		_txtICCardParamIDiInfomationEntity = null;
		await Task.Delay(1);
	}

	/// <summary>
	/// ICカード番号を正規化して入力チェックを行う
	/// </summary>
	/// <param name="idiInfo">ICカード情報エンティティ</param>
	public void NormalizeICCardNo(IDiInfomationEntity idiInfo)
	{
		// 大文字に統一し、英数字以外の文字を削除する。
		// 桁がIC_CARD_MAX_LENGTH（17桁）より大きい場合は切り取る。
		idiInfo.ICCardNo = NormalizeICCardNo(idiInfo.ICCardNo);

		//　入力チェック
		CheckICCardNo(idiInfo);
	}

	/// <summary>
	/// 「愛称」フォーカスアウト時の呼び出しイベントメソッド
	/// </summary>
	private async Task CallTxtAishoUnfocusedEvent()
	{
		// Validates the stored entity and clears the field; the result only updates the row's
		// error display.
		CheckAisho(_txtAishoParamIDiInfomationEntity);
		_txtAishoParamIDiInfomationEntity = null;
		await Task.Delay(1);
	}

	/// <summary>
	/// suicaカード選択する時の呼び出しイベントメソッド
	/// </summary>
	/// <param name="suicaInfo">suicaInfo情報</param>
	/// <param name="peopleIndex">何人目？（インデックスのため注意）</param>
	public void CallBtnMobileSuicaCardSelectEvent(
		MobileSuicaInfo suicaInfo, int peopleIndex)
	{
		// 指定されたインデックスにあるIDiInfomationEntityを取得
		IDiInfomationEntity idiInfo = EntScreenData.IDiInfomationList[peopleIndex];
		// Suica情報を画面に表示
		idiInfo.ICCardNo = suicaInfo.SuicaCardNo;
		// The nickname is filled from the card name only for rows that show the save checkbox.
		if (idiInfo.IsVisibleICCardRegistCheckBox)
		{
			idiInfo.Aisho = suicaInfo.SuicaCardName;
		}

	}

	/// <summary>
	/// 「ICカードOCR」ボタンタップ時イベントメソッド
	/// </summary>

	private async Task CallBtnCameraClickEvent()
	{
		ConsoleLog.WriteLine("[DSAJS301] RequestPermission");
		// The device permission service is resolved through DependencyService each time the camera
		// is requested.
		var DevicePermission = DependencyService.Get<IDevicePermission>();
		int permitCamera = DevicePermission.AllowedDeviceCamera();
		if (permitCamera == 1)   // 「カメラの使用が許可される」を返却
		{
			NextPage301001();
		}
		else if (permitCamera == 0)   // 「カメラの使用が未定義」を返却
		{
			DevicePermission.ChangeDeviceCamera(PermissionRequestCallBack);
		}
		else
		{
			// Any value other than 1 or 0 is treated as refused and shows the camera error popup.
			CameraField();
		}
		await Task.Delay(1);
	}

	/// <summary>
	/// 別ビュー呼び出し処理
	/// </summary>
	private void NextPage301001()
	{
		// The origin is set before opening the camera screen so OnFocused accepts the recognition
		// result on return.
		ConsoleLog.WriteLine("[DSAJS301] カメラページに移動する");

		//　画面状態テーブル.遷移元操作
		SetDtaScrSttOfTransitionParent();
		//　画面を遷移する
		Application.Current.Dispatcher.Dispatch(async () =>
		{
			// The modal push is dispatched to the UI thread because the permission callback may
			// arrive elsewhere.
			await navigationService.NavigateModalViewAsync<IDiInfomationCameraPageViewModel>();
		});
	}

	/// <summary>
	///  カメラ使用の確認結果
	/// </summary>
	/// <param name="requestResult">可能の場合、True</param>
	private void PermissionRequestCallBack(bool requestResult)
	{
		ConsoleLog.WriteLine("[DSAJS301] PermissionRequestCallBack");

		// A granted request opens the camera screen; a refusal shows the same popup as a denied
		// permission.
		if (requestResult)
		{
			//　別ビューの呼び出し
			NextPage301001();
		}
		else
		{
			CameraField();
		}
	}

	/// <summary>
	/// エラーポップアップが流れる処理
	/// </summary>
	private async void CameraField()
	{
		// The popup text comes from the comment table; the popup is pushed through MopupService
		// and awaited.
		ConsoleLog.WriteLine("[DSAJS301] CameraField");
		// カメラが動く許可がされていない場合
		CommentSetting homeSetting = localDataStore.GetDataStore<CommentSetting>();
		var dialog = new PopUpAlertDlog(homeSetting.GetCommentStore("018161"), string.Empty, "OK", null, ShowSystemAlertDialog);
		await MopupService.Instance.PushAsync(dialog);
	}

	/// <summary>
	/// 戻る処理（自画面での直接遷移を防ぐ）
	/// </summary>
	/// <returns></returns>
	private Task BackPage()
	{
		// 遷移元操作
		SetDtaScrSttOfTransitionParent();

		// 前の画面に遷移する
		return navigationService.PopModalAsync(true);
	}

	/// <summary>
	/// 「ICカードを保存」のチェック変更時の呼び出しイベントメソッド
	/// </summary>
	private async Task CallChkSaveICCardCheckedChangeEvent()
	{
		CheckSaveICCardRegist(_chkSaveICCardParamIDiInfomationEntity);
		_chkSaveICCardParamIDiInfomationEntity = null;
		await Task.Delay(1);
	}

	/// <summary>
	/// 保存するチェックがついていた時の処理共通部分(検証処理およびエラーにする処理)
	/// </summary>
	private void CheckSaveICCardRegist(IDiInfomationEntity idiInfo)
	{
		// Unticking never needs a check; only a newly ticked box is counted against the limit.
		if (!idiInfo.DoSaveICCrad)
		{
			return;
		}

		// 保存数の上限数
		int maxRegistIdiCount = localDataStore.GetDataStore<AppSettings>()
				.GetAppSettingData("MaxRegIdi")
				.ToInt();

		// 保存している数とチェックを有効にしている数の合計が保存数を超えたらエラー
		if ((localDataStore.GetDataStore<DtuUser>().SuicaCards?.Length ?? 0) +
			EntScreenData.IDiInfomationList.Count(x => x.DoSaveICCrad) > maxRegistIdiCount)
		{
			// The count already includes this row. With a limit of 5, three saved cards and three
			// ticked rows, 3 + 3 = 6 exceeds 5, so this box is unticked and the limit popup
			// appears.
			idiInfo.DoSaveICCrad = false;

			// ICカードの保存上限に達しました。

			string message = localDataStore.GetDataStore<CommentSetting>()
				.GetCommentStore("018081");
			var dialog = new PopUpAlertDlog(string.Empty, message, "OK", null, ShowSystemAlertDialog);
			MopupService.Instance.PushAsync(dialog);
			return;
		}
	}

	/// <summary>
	/// 「ICカードと座席の紐づけへ進む」ボタン押下時の処理共通部分
	/// </summary>
	private void ExecuteNextRelationProcessing()
	{
		// 通信データを初期化する
		localDataStore.SetDataStore(new DtcIfdata());

		// 【AI-117】の通信を開始する
		ScreenUpDateStartCommunication(_modelInstance,
			new List<List<string>> { Constant.WebApiIdCollection["AI-117"] },
			CallBackExecuteNextRelationProcessing);
	}

	/// <summary>
	/// Only the row whose combo shows the fixed mobile-card label triggers a fetch; any other
	/// selection does nothing here.
	/// </summary>
	private void CallMobileSuicaInformationSelectProcessing(int index)
	{
		//JREIDと連携中のモバイルSuicaが選ばれたとき
		if (EntScreenData.IDiInfomationList[index].SelectValueText == "\u3000JRE IDと連携中のモバイルSuica")
		{
			//空にしとく
			EntScreenData.IDiInfomationList[index].SuicaCardList?.Clear();
			EntScreenData.IDiInfomationList[index].IsVisibleMobileSuicaErrorMessage = false;
			// The row index is stored before the request so the completion handler knows which row
			// to fill.
			_selectedIndex = index;

			// モバイルSuica情報を取得する
			_modelInstance.MobileSuicaInformationProcessing(CallMobileSuicaInformationProcessing);
			return;
		}
	}

	/// <summary>
	/// ICカード同時利用更新処理を呼び出すイベントメソッド
	/// </summary>
	private async Task CallIDiUpdateProcessing()
	{
		// Reads the per-card results returned by the update request; when every card is LINK_OK
		// the method goes straight to NextPage.
		var icEventTranDto = localDataStore.GetDataStore<DtaICEtrs>();
		// 対象のカードがすべてリンクOKでない場合はエラー
		if (icEventTranDto.SuicaCards.Any(x => x.Status != DTAICETRS_STATUS_LINK_OK))
		{
			var commSetting = localDataStore.GetDataStore<CommentSetting>();
			var errorMessages = new List<string>();
			// Results are grouped by card number, and the row with the same selected number
			// receives that card's outcome.
			foreach (var icGroup in icEventTranDto.SuicaCards.GroupBy(x => x.Idi))
			{
				var info = EntScreenData.IDiInfomationList
						.First(x => x.GetSelectICCardNo() == icGroup.Key);

				// リンクOKを含む場合は、一覧にそれを追加する
				if (icGroup.Any(x => x.Status == DTAICETRS_STATUS_LINK_OK))
				{
					var icCard = new ICCardComboItemEntity();
					icCard.ICCardNo = info.GetSelectICCardNo();
					icCard.Aisho = info.Aisho;

					// 新規登録の項目の前に追加する
					info.ICCardList.Insert((info.ICCardList.Count  - 1),icCard);

					// 保存したICカードを選択する
					info.SelectedICCardItem = null;
					// The selection is reset and then set to the inserted entry, and the input
					// fields are cleared so the row now uses the saved card.
					info.SelectedICCardItem = icCard;

					// 入力欄をクリアし、枠線色などを以前の状態に戻す
					info.ICCardNo = string.Empty;
					info.Aisho = string.Empty;
					info.DoSaveICCrad = false;
					info.ClearErrorInfo();
					info.IDiRegistedMessage = commSetting.GetCommentStore("018131");
					continue;
				}


				// リストの値をクリアしてエラー判定を行う
				errorMessages.Clear();
				foreach (var itm in icGroup)
				{
					string msgId = string.Empty;
					switch (itm.Status)
					{
						case DTAICETRS_STATUS_REGIST_OVER:
							// ICカードの保存上限に達しました
							msgId = "018081";
							// 保存するのチェックボックスをエラー状態にする
							info.IsErrorDoSaveICCrad = true;
							break;
						case DTAICETRS_STATUS_NEGACHECK_NG:
							// 利用できないICカードです
							msgId = "018084";
							// ICカード番号の入力欄をエラー状態にする
							info.IsErrorICCardList = true;
							break;
						case DTAICETRS_STATUS_CHILD_LIMITED_NG:
							// おとな・こどもの利用制限に該当する
							msgId =
								info.ChildFlag == DTASCRSTT_CHILDFLAG_CHILD ?
								"018085" : "018100";
							// ICカード番号の入力欄をエラー状態にする
							info.IsErrorICCardList = true;
							break;
						default:
							break;
					}

					if (!errorMessages.Contains(msgId))
					{
						errorMessages.Add(msgId);
					}
				}
				// All messages for a card are joined with line breaks into its row's error text.
				info.IDiInfoErrorMessage = string.Join(
					System.Environment.NewLine,
					errorMessages.Select(x => commSetting.GetCommentStore(x)));
			}

			// On any failure the indicator is closed and the page re-enabled so the user can
			// correct the rows and retry.
			_modelInstance.ClosePopUpActivityIndicator();
			IsPageEnable = true;
			return;
		}

		// 成功したら画面遷移を行う
		NextPage();
		await Task.Delay(1);
	}

	/// <summary>
	/// 子供フラグを人員区分に変換
	/// </summary>
	/// <param name="childFlg">子供フラグ</param>
	/// <returns>人員区分</returns>
	private string ConvertChildFlgToJininKbn(string childFlg)
	{
		// Only "0" maps to class "2"; every other value, including an empty flag, becomes "1".
		if (childFlg == DTASCRSTT_CHILDFLAG_CHILD)
		{
			// こどもは2になる
			return JININKBN_CHILD;
		}
		else
		{
			// それ以外は1になる
			return JININKBN_ADULT;
		}
	}

	private ICCardComboItemEntity GetIDiCodeInfomation(IDiTempInfomation idiTempInfo)
	{
		var comboInfo = new ICCardComboItemEntity
		{
			ICCardNo = idiTempInfo.ICCardNo,
			Aisho = idiTempInfo.Aisho
		};

		return comboInfo;
	}

	/// <summary>
	/// ICカードの番号を正規化する
	/// </summary>
	/// <param name="icCardNo"></param>
	/// <returns></returns>
	private string NormalizeICCardNo(string icCardNo)
	{
		// 大文字に統一し、英数字以外の文字を削除する。
		// 桁がIC_CARD_MAX_LENGTH（17桁）より大きい場合は切り取る。
		var str = icCardNo;
		// Null or empty input is returned as is; otherwise "je-1234 5678 9012 3456" becomes
		// "JE1234567890123456" and is then cut to the 17 characters "JE123456789012345".
		if (!string.IsNullOrEmpty(str))
		{
			str = str.ToUpper();
			str = Regex.Replace(str, @"[^A-Z0-9]", string.Empty);
			if (str.Length > IC_CARD_MAX_LENGTH)
			{
				str = str.Substring(0, IC_CARD_MAX_LENGTH);
			}
		}
		return str;
	}

	/// <summary>
	/// DSAJS301の表示をスキップするかのフラグ
	/// 操作モードがTopで、遷移元がDSAJS302でなく、ICカード紐づけ済みの場合は表示しない
	/// </summary>
	private bool DoPageSkip()
	{
		// Without reservation data the screen never skips.
		bool skip = false;
		if (localDataStore.GetDataStore<DtaNadtil>() == null)
		{
			return skip;
		}

		DtaScrStt scrStt = localDataStore.GetDataStore<DtaScrStt>();

		// Top操作の場合 かつ 遷移元(DSAJS302)ではない場合 かつ 対象の申し込みのうちICカード連携済みのものがある場合
		skip = scrStt.OperationMode == DTASCRSTT_OPERATIONMODE_TOP
			&& scrStt.TransitionParent != "DSAJS302"
			&& IsIDiLinked();

		return skip;
	}

	/// <summary>
	/// ICカードと紐づけ済みかどうか
	/// </summary>
	/// <returns></returns>
	private bool IsIDiLinked()
	{
		// Linked means any reservation detail carries IC status "3" (registered).
		return localDataStore.GetDataStore<DtaNadtil>().GetSatisfiedReserveDetail(null)
				.Any(x => x.IcKbn == DTANADTIL_ICKBN_REGISTED);
	}

	#endregion [内部処理 - 画面表示処理 - 各画面で上書きされることを想定した処理]

	/// <summary>
	///
	/// <para>
	/// 呼び出し直後に1度だけ処理するメソッド。戻り値はInitializeCommunicationCompleted
	/// </para>
	/// </summary>
	private async Task CallInitialStartProcessing()
	{
		// 操作ログを残して通信データを初期化する
		localDataStore.ClearDtcIfDataByLeavingOperationLog();

		// ビジネスクラスの初期化処理を呼び出す
		_modelInstance.BusinessInitializationProcessing(CallBackBusinessInitializationProcessing);
		// Keeps the operation log while clearing the rest of the communication data, then starts
		// the model's initialization.
		await Task.Delay(1);
	}

	/// <summary>
	/// 表示初期化処理
	/// </summary>
	private async Task CallBusinessInitializationProcessing()
	{
		// A skipped page fills the screen state from the reservation and replaces itself with the
		// linking screen without building rows.
		if (DoPageSkip())
		{
			// 画面状態テーブルの作成
			SetDtaScrSttOnInit();
			// ICカードと座席の紐づけ画面（DSAJS302）への画面遷移を実行して終了
			await navigationService.NavigateChangeModalViewAsync<IDiInformationLinkPageViewModel>();
			return;
		}

		// ｒユーザ情報テーブルの設定
		SetDtuRuser();

		// 通信データの初期化処理
		localDataStore.SetDataStore(new DtcIfdata());

		// ユーザ情報取得処理処理を呼ぶ
		_modelInstance.GetRUserInfomationProcessing(CallBackJREIDInformationProcessing);
	}

	/// <summary>
	/// JREID情報取得処理を呼び出すイベントメソッド
	/// </summary>
	private async Task CallGetJREIDInformationProcessing()
	{

		// Without a linked JREID number the JREID fetch is skipped and the list is built straight
		// away.
		if (String.IsNullOrEmpty(localDataStore.GetDataStore<DtuUser>().JreidUserNumber))
		{
			//JREID連携してないので
			ViewModelSelfEvent(EVENT_PARAM_CALL_GET_RUSER_INFOMATION);


		}
		else
		{
			_modelInstance.JREIDInformationProcessing(CallBackGetRUserInfomationProcessing);
		}
		await Task.Delay(1);
	}

	/// <summary>
	/// RUser情報取得処理を呼び出すイベントメソッド
	/// </summary>
	private async Task CallGetRUserInfomationProcessing()
	{
		DtaScrStt screenData = localDataStore.GetDataStore<DtaScrStt>();
		// The raw mode string is parsed into eOperationMode; modes without a case below lead to
		// the common error page.
		eOperationMode operationMode = EnumProccessor.GetEnumType<eOperationMode>(screenData.OperationMode);
		ObservableCollection<IDiTempInfomation> idiTempInfoList = null;
		OperationType opeType;
		int adultCount = 0;
		int childCount = 0;

		switch (operationMode)
		{
			case eOperationMode.Top:
			case eOperationMode.NomalApplication:
			case eOperationMode.RideChangeReturnTripOnly:
				opeType = OperationType.Type1;
				// 画面状態から候補リストを作成する
				idiTempInfoList = CreateDtaScrSttFromIDiInformationList(screenData);
				// 予約完了情報
				SetDtaNadtilFromIDiInformationList(localDataStore.GetDataStore<DtaNadtil>(), idiTempInfoList);
				// ユーザ情報
				SetDtuUserFromIDiInformationList(localDataStore.GetDataStore<DtuUser>(), idiTempInfoList);
				// Passenger counts come from the outbound reservation detail; First throws
				// InvalidOperationException when none exists.
				NADtilReservation wk = localDataStore.GetDataStore<DtaNadtil>().GetSatisfiedReserveDetail(DTANADTIL_OFUKUKBN_ORO)
					.First();
				adultCount = wk.NumOfPassengers.AdultCnt;
				childCount = wk.NumOfPassengers.ChildCnt;
				break;
			case eOperationMode.RideChange:
			case eOperationMode.UsePoint:
				opeType = OperationType.Type2;
				idiTempInfoList = CreateDtaScrSttFromIDiInformationList(screenData);
				// ユーザ情報
				SetDtuUserFromIDiInformationList(localDataStore.GetDataStore<DtuUser>(), idiTempInfoList);
				DtaRSRslt rslt = localDataStore.GetDataStore<DtaRSRslt>();
				adultCount = rslt.NumOfPassengers.AdultCnt;
				childCount = rslt.NumOfPassengers.ChildCnt;
				break;
			case eOperationMode.FavoritRegister:
				opeType = OperationType.Type3;
				idiTempInfoList = CreateDtaScrSttFromIDiInformationList(screenData);
				SetDtuSdfvrtFromIDiInformationList(screenData.FavoritNo.GetValueOrDefault(),
					localDataStore.GetDataStore<DtuSdfvrt>(), idiTempInfoList);
				// ユーザ情報
				SetDtuUserFromIDiInformationList(localDataStore.GetDataStore<DtuUser>(), idiTempInfoList);
				DtaRSRslt arg = localDataStore.GetDataStore<DtaRSRslt>();
				adultCount = arg.NumOfPassengers.AdultCnt;
				childCount = arg.NumOfPassengers.ChildCnt;
				break;
			default:
				// An unsupported mode stores the error serial, records the screen IDs and shows
				// the common error page instead of building rows.
				screenData.ErrCodeRenban = "8024";
				localDataStore.SetDataStore(screenData);
				SetDtaScreen();
				string strMessageId = MessageIdGeneratorCode(null);
				var strMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018091");
				// 操作モードが不正なため共通エラー画面を表示する
				await navigationService.CommonErrorConfirmationPage(ShowSystemAlertDialog, "COMERRB02",
					this, strMessageText, strMessageId, "OK", string.Empty, 0, 1, string.Empty, 0, string.Empty);
				return;
		}
		// 乗車日の取得
		DateTime rideDate = GetRideDate(operationMode);

		// 入力用リストの作成
		var order = 0;
		ICCardComboItemEntity icCardComboItemEntity = null;
		ObservableCollection<ICCardComboItemEntity> adultIcCardList = new ObservableCollection<ICCardComboItemEntity>();
		ObservableCollection<ICCardComboItemEntity> childIcCardList = new ObservableCollection<ICCardComboItemEntity>();

		// Candidates are ordered by update time descending, with null times last because nulls
		// sort lowest, and then by Order.
		foreach (var item in idiTempInfoList.OrderByDescending(x => x.UpdateDateTime).ThenBy(x => x.Order))
		{
			// The first two characters decide the branch; only ICCARD_CODE_SUICA and
			// ICCARD_CODE_PASMO cards get the expiry rules.
			string cardCode = item.ICCardNo.Substring(0, 2).ToUpper();
			if (cardCode == ICCARD_CODE_SUICA
				|| cardCode == ICCARD_CODE_PASMO)
			{
				// Suica
				item.ChildFlg = GetChildFlag(opeType, item);

				// ICCardComboItemEntityをそのまま使用する
				icCardComboItemEntity = GetIDiCodeInfomation(item);

				if (item.InboundKbn == DTUUSER_INBOUNDKBN_ON)
				{
					// インバウンド
					// 有効期限が無い、または乗車日より前に有効期限が切れる場合は候補にしない
					if (item.Yukokigen == null || item.Yukokigen.Value.Date < rideDate)
					{
						// Inbound cards with no expiry, or one whose date is before the ride date,
						// are left out and are not counted in order.
						continue;
					}

					switch (item.ChildFlg)
					{
						case DTASCRSTT_CHILDFLAG_CHILD:
							// こどものみ
							childIcCardList.Add(icCardComboItemEntity);
							break;
						case DTASCRSTT_CHILDFLAG_ADULT:
							// おとなのみ
							adultIcCardList.Add(icCardComboItemEntity);
							break;
						default:
							adultIcCardList.Add(icCardComboItemEntity);
							childIcCardList.Add(icCardComboItemEntity);
							break;
					}
				}
				else
				{
					// インバウンド以外

					switch (item.ChildFlg)
					{
						// A child-flagged card with no expiry goes to both lists; an expired one
						// goes to the adult list only, carrying message 018083; a valid one goes
						// to the child list only.
						case DTASCRSTT_CHILDFLAG_CHILD:
							// こども用
							if (item.Yukokigen == null)
							{
								// 有効期限が設定されていない場合は両方に登録する
								adultIcCardList.Add(icCardComboItemEntity);
								childIcCardList.Add(icCardComboItemEntity);
							}
							else if (item.Yukokigen.Value.Date < rideDate)
							{
								// 乗車日に有効期限を迎えている
								icCardComboItemEntity.ErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018083");
								adultIcCardList.Add(icCardComboItemEntity);
							}
							else
							{
								// 有効期限内
								childIcCardList.Add(icCardComboItemEntity);
							}

							break;
						case DTASCRSTT_CHILDFLAG_ADULT:
							// おとなのみ
							adultIcCardList.Add(icCardComboItemEntity);
							break;
						default:
							adultIcCardList.Add(icCardComboItemEntity);
							childIcCardList.Add(icCardComboItemEntity);
							break;
					}
				}
			}
			else
			{
				// Suica以外
				icCardComboItemEntity = GetIDiCodeInfomation(item);
				// 子供フラグの取得
				item.ChildFlg = GetChildFlag(opeType, item);
				switch (item.ChildFlg)
				{
					case DTASCRSTT_CHILDFLAG_CHILD:
						// こどものみ
						childIcCardList.Add(icCardComboItemEntity);
						break;
					case DTASCRSTT_CHILDFLAG_ADULT:
						// おとなのみ
						adultIcCardList.Add(icCardComboItemEntity);
						break;
					default:
						adultIcCardList.Add(icCardComboItemEntity);
						childIcCardList.Add(icCardComboItemEntity);
						break;
				}
			}

			// order counts only candidates that reached this point, so skipped inbound cards do
			// not count toward the registration limit.
			order++;
		}

		// The mobile-card entry is added only when no AI-153 error is in effect and at least one
		// association exists, and then only to the adult list.
		if (_errorCode == string.Empty)
		{
			icCardComboItemEntity = new ICCardComboItemEntity
			{
				ICCardNo = string.Empty,
				Aisho = string.Empty,
				IsNewRegistItem = true,
				IsMobileSuicaItem = true
			};
			if (localDataStore.GetDataStore<DtsJidass>() != null && localDataStore.GetDataStore<DtsJidass>().AssociateList != null
				&& localDataStore.GetDataStore<DtsJidass>().AssociateList.Count() > 0)
			{
				//jreIDと連携したときだけ表示する
				adultIcCardList.Add(icCardComboItemEntity);
			}

		}

		// カード新規登録
		icCardComboItemEntity = new ICCardComboItemEntity
		{
			ICCardNo = string.Empty,
			Aisho = string.Empty,
			IsNewRegistItem = true,
			IsMobileSuicaItem = false
		};
		// One new-registration entry object is appended last to both lists, which
		// CallIDiUpdateProcessing relies on when inserting a saved card before it.
		adultIcCardList.Add(icCardComboItemEntity);
		childIcCardList.Add(icCardComboItemEntity);

		var maxRegIdd = localDataStore.GetDataStore<AppSettings>()
				.GetAppSettingData("MaxRegIdi")
				.ToInt();
		// The save checkbox is shown only while the listed cards are fewer than MaxRegIdi; with a
		// limit of 5 and 5 cards every row hides it.
		bool isVisibleICCardRegistCheckBox = (order < maxRegIdd);

		int dispOrder = 1;
		ObservableCollection<IDiInfomationEntity> idiSelInfoList = new ObservableCollection<IDiInfomationEntity>();
		// Adult rows come before child rows; dispOrder runs across both groups while order
		// restarts per group, so two adults and one child get dispOrder 1, 2, 3 and order 1, 2, 1.
		for (int adult = 1; adult <= adultCount; adult++)
		{
			// おとな
			AddIDiSelectionData(idiSelInfoList, dispOrder, opeType, DTASCRSTT_CHILDFLAG_ADULT, adult,
				isVisibleICCardRegistCheckBox, adultIcCardList);
			dispOrder++;
		}
		for (int child = 1; child <= childCount; child++)
		{
			// こども
			AddIDiSelectionData(idiSelInfoList, dispOrder, opeType, DTASCRSTT_CHILDFLAG_CHILD, child,
				isVisibleICCardRegistCheckBox, childIcCardList);
			dispOrder++;
		}

		IDiInformationInputPageEntity.ButtonTitleType nextBtnTitle = IDiInformationInputPageEntity.ButtonTitleType.NextRelation;
		var nadtil = localDataStore.GetDataStore<DtaNadtil>();

		// 新幹線がすべて自由席の場合は確認ボタンにする
		if (operationMode == eOperationMode.NomalApplication
			? nadtil.GetSatisfiedReserveDetail(null)
				.SelectMany(x => x.Sections ?? new NADtilSection[] { new NADtilSection { } })
				.Where(x => x.TrainIcon == DTANADTIL_TRAINICON_SHINKANSEN)
				.All(x => x.Facility?.SetsubiSbt == DTANADTIL_FACILITY_KBN_FREE_SEAT)
			:
			(localDataStore.GetDataStore<DtaRSRslt>().RouteInfos != null
			&& localDataStore.GetDataStore<DtaRSRslt>().RouteInfos
				.SelectMany(x => x.HcTrain ?? new RSRsltHcTrain[] { new RSRsltHcTrain { } })
				.Where(x => x.TrainSbt == DTARSRSLT_TRAINSBT_SHINKANSEN)
				.All(x => x.Facility.SetsubiSbt == DTANADTIL_FACILITY_KBN_FREE_SEAT)))
		{

			nextBtnTitle = IDiInformationInputPageEntity.ButtonTitleType.Confirm;

		}

		// 乗客が1人の場合は確認ボタンにする
		if (adultCount + childCount == 1)
		{
			// A single passenger always gets the confirm title, whatever the seat check decided.
			nextBtnTitle = IDiInformationInputPageEntity.ButtonTitleType.Confirm;
		}

		// The new entity replaces the old one, so any earlier rows and their input are discarded.
		EntScreenData = new IDiInformationInputPageEntity
		{
			NextRelationButtonTitleType = nextBtnTitle,
			IDiInfomationList = idiSelInfoList
		};

		// 表示内容
		var stackView = new StackLayout()
		{
			Style = (Style)Application.Current.Resources[RESOURCE_KEY_CONTENTS_STACKLAYOUT_STYLE],
			Spacing = 6
		};

		foreach (var info in EntScreenData.IDiInfomationList)
		{
			// One templated view per row, each bound to its row entity, is stacked into the
			// content shown on the page.
			stackView.Children.Add(
				new TemplatedView()
				{
					ControlTemplate = (ControlTemplate)context.Resources[RESOURCE_KEY_TEMPLATE],
					BindingContext = info,
				});
		}

		EntScreenData.IDiInfomationView = new ContentView()
		{
			Content = stackView,
		};

		// 共通ビュー用処理が完了したことを伝えて終了
		InitializeCommunicationCompleted();

	}

	/// <summary>
	/// 「ICカードと座席の紐づけへ進む」ボタン押下時の処理を呼び出すイベントメソッド
	/// </summary>
	private async Task CallExecuteNextRelationProcessing()
	{
		// 新規登録以外が選択されているときは入力情報をクリアして、
		// 以前の入力によるエラーが残らないようにする
		foreach (var info in EntScreenData.IDiInfomationList)
		{
			// Rows using an existing card lose any typed number, nickname and save tick, so stale
			// input neither validates nor gets saved.
			if (!info.SelectedICCardItem.IsNewRegistItem)
			{
				info.ICCardNo = string.Empty;
				info.Aisho = string.Empty;
				info.DoSaveICCrad = false;
			}

			// Errors are cleared on every row before CheckInput sets fresh ones.
			info.ClearErrorInfo();
		}
		if (!CheckInput(out var errMsg))
		{
			// エラーポップアップ内容はコメント管理テーブルからいただいてくる
			_modelInstance.ClosePopUpActivityIndicator();
			// An empty message means only field errors occurred, so no popup is shown and the page
			// is simply re-enabled.
			if (!string.IsNullOrEmpty(errMsg))
			{
				PopUpAlertDlog dialog = new PopUpAlertDlog(string.Empty, errMsg, "OK", null, ShowSystemAlertDialog);
				await MopupService.Instance.PushAsync(dialog);
			}

			IsPageEnable = true;
			return;
		}

		// The log is written only after validation succeeds and before any save request.
		UpdateOperationLog();

		// 保存するICカード情報を作成する
		var cardList = new List<ICListSuicaCard>();
		// Only ticked rows are saved, with the child flag converted back to a passenger class
		// code.
		foreach (var info in EntScreenData.IDiInfomationList.Where(x => x.DoSaveICCrad))
		{
			cardList.Add(new ICListSuicaCard
			{
				Idi = info.GetSelectICCardNo(),
				Aisho = info.Aisho,
				JininKbn = ConvertChildFlgToJininKbn(info.ChildFlag),
			});
		}

		// 保存するICカードがあれば「ICカード同時利用更新処理」を実行
		if (cardList.Count > 0)
		{
			// The card list is stored and the communication data cleared, keeping the log, before
			// the model sends the update; CallIDiUpdateProcessing continues when it completes.
			SetDtaICList(cardList);
			localDataStore.ClearDtcIfDataByLeavingOperationLog();
			_modelInstance.IDiUpdateProcessing(CallBackIDiUpdateProcessing);
		}
		else
		{
			// 保存するチェックがされていなかったら「ICカード同時利用更新処理」をスキップ
			NextPage();
		}
		await Task.Delay(1);



	}

	#endregion 　[内部処理]

}
