/*
 * Handles the screen events of a reservation search page: start-up, tab switching, combo box and
 * picker changes, button taps that edit the search conditions, and moves to other modal pages.
 * Start-up runs in order: InitialProcessingStartAsync clears _initProcess and asks for the
 * business date, and UpdateView later sets _initProcess, closes the activity indicator and shows
 * the page. Most handlers change the shared _bindingEntity and then assign it back to
 * BindingEntity so the bindings pick up the change. Many async handlers end with a 1 ms delay so
 * that queued dispatch events can build up first.
 */
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS103;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS102;
using Microsoft.Maui.Controls.Shapes;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using Microsoft.Maui.ApplicationModel;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.Views;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS105;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS103;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS109;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS104;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Devices;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;

/// <summary>
/// GSJ1031 ﾄｯﾌﾟﾍﾟｰｼﾞ 画面遷移 制御クラス
/// </summary>
public partial class ReservationPageViewModel : TopViewModelBase
{
  #region テスト用

  /// <summary>
  /// Plain holder pairing a station code with a display name; it has no logic of its own.
  /// </summary>
  public class StationResultData
  {
    public string Code { get; set; }

    public string Name { get; set; }
  }

  /// <summary>
  /// Four string properties describing one route entry; the class only carries values.
  /// </summary>
  public class RouteNameInfo
  {
    public string RouteCode { get; set; }

    public string RouteName { get; set; }

    public string TrainGroupName { get; set; }

    public string RouteFree { get; set; }
  }

  public class StationNameInfo
  {
    public string StationCode { get; set; }

    public string StationName { get; set; }
  }

  public class PeopleInfo
  {
    public string Number { get; set; }
  }

  #endregion

  //****************************************************************************
  //
  //  初期化処理　関連
  //
  //****************************************************************************

  #region "構造化"
  public struct StructReservationPageBaseModel
  {
    /// <summary>
    /// Codes for the departure station, destination station and up to three transit stations, kept
    /// in one struct next to the search option state.
    /// </summary>
    public string departureStationCode;

    public string destinationStationCode;

    public string transitStation1Code;

    public string transitStation2Code;

    public string transitStation3Code;

    /// <summary>
    /// 検索オプションを開いているか（開いていたらオープン＝１、閉じていたらクローズ＝０）
    /// </summary>
    public SearchOptionVisibleInvisible searchOptionOpen;
  }
  #endregion


  #region "プロパティ"

  #endregion


  /// <summary>
  /// 初期化処理の完了通知
  /// </summary>
  public override Task InitialProcessingStartAsync()
  {
    // Clearing this flag makes Bindable_SelectionChanged ignore every combo box event until
    // UpdateView sets it to true again, so changes fired while the screen is still being filled
    // run no handler.
    _initProcess = false;

    // With no model instance, no business date request is raised, but the base start-up still runs
    // and its task is returned.
    if (_modelInstance != null)
    {
      // 在来線列車予定最大日取得を実行する
      ViewModelSelfEvent(EVENT_CALL_API_SERVER_BUSINESS_DATE_ACQUISITION_PROCESS);
    }

    return base.InitialProcessingStartAsync();
  }

  /// <summary>
  /// 在来線列車予定最大日取得 の通知
  /// </summary>
  private async Task CallApiServerBusinessDateAcquisition()
  {
    // The indicator shown here is closed in UpdateView on the normal start path.
    _modelInstance.DoShowPopUpActivityIndicator();
    ServerBusinessDateAcquisition(true);
    // A 1 ms delay yields control after the request starts, as the other handlers here do.
    await Task.Delay(1);
  }

  /// <summary>
  /// ポイント残高照会 処理の通知
  /// </summary>
  private async Task CallApiPointBalanceAcquisitionProcess()
  {
    // The result is handled in CallBackPointBalanceAcquisitionProcessing, which the model calls;
    // this method only starts the request.
    _modelInstance.CallApiPointBalanceAcquisition(CallBackPointBalanceAcquisitionProcessing);
    // イベントディスパッチ情報リストを積み上げるために、一時待機
    await Task.Delay(1);
  }

  /// <summary>
  /// 在来線列車予定最大日取得 サブ処理
  /// </summary>
  private async Task CallBackGetServerBusinessDate()
  {
    // The error callback is registered before the notification update runs.
    // Complete_CommonBaseProcessing removes it again through SetApiErrorCallBackFuncClear.
    _modelInstance.SetApiErrorCallBackAI601Or604Func(CallBackErrorSetNextApiCallRoute);
    UpdateNotificationReadManagemen(_modelInstance);
    await Task.Delay(1);
  }

  /// <summary>
  /// ポイント残高照会 サプ処理 の通知
  /// </summary>
  private async Task CallBackPointBalanceAcquisition()
  {
    // CheckPoint runs once the point balance callback arrives, not when the request is sent.
    CheckPoint();
    // イベントディスパッチ情報リストを積み上げるために、一時待機
    await Task.Delay(1);
  }

  /// <summary>
  /// 【共通処理】処理終了処理
  /// </summary>
  protected override void Complete_CommonBaseProcessing()
  {
    // Callbacks are cleared before InitProccess so an error handler registered during start-up
    // does not stay active after processing ends.
    _modelInstance.SetApiErrorCallBackFuncClear();

    InitProccess();
  }

  #region "Tab"

  /// <summary>
  /// 表示するTabを切り替えます
  /// </summary>
  /// <param name="pos">第一引数</param>
  private void ChangeView(string pos)
  {
    // 表示位置が指定されていない場合
    if (string.IsNullOrEmpty(pos))
    {
      // A null or empty key leaves the displayed view and the tab title unchanged.
      return;
    }

    // Android端末のみ
    if (DeviceInfo.Platform == DevicePlatform.Android)
    {
      // 切換え前の表示Viewのイベントを切断
      if (DisplayedView != null && DisplayedView != _viewList.GetValueOrDefault(pos))
      {
        // On Android only, the outgoing tab's whole visual tree has its handlers disconnected
        // before the new view is assigned. DisplayedView is set to null first so the binding drops
        // the old view. The view already shown stays: dropping it resets its pickers' selection.
        Disconnect(DisplayedView);
        DisplayedView = null;
      }
    }

    // 特急券申込
    if (pos.Equals("0"))
    {
      // Tab用タイトル文字幅修正
      _tabTitleEntity.TitleName = "検索条件入力";
      // Only the keys "0" to "3" choose a new view and title. For any other key, _displayedView
      // and the title keep their earlier values and are assigned again below.
      _displayedView = (View)_viewList[pos];

      // 在来線チケットレス複数日事前申込
    }
    else if(pos.Equals("1"))
    {
      // Tab用タイトル文字幅修正
      _tabTitleEntity.TitleName = "在来線チケットレス複数日事前申込";
      _displayedView = (View)_viewList[pos];

      // JRE POINT利用申込
    }
    else if (pos.Equals("2"))
    {
      // Tab用タイトル文字幅修正
      _tabTitleEntity.TitleName = "JRE POINT利用申込";
      _displayedView = (View)_viewList[pos];

      // 早期予約申込
    }
    else if (pos.Equals("3"))
    {
      // Tab用タイトル文字幅修正
      _tabTitleEntity.TitleName = "早期予約 検索条件入力";
      _displayedView = (View)_viewList[pos];
    }

    // Writing the properties rather than only the fields is how this class publishes the chosen
    // view and title to the bindings.
    DisplayedView = _displayedView;
    TabTitleEntity = _tabTitleEntity;
  }

  /// <summary>
  /// Tab画面終了用共通イベント処理
  /// </summary>
  /// <param name="element">第一引数処理エレメント</param>
  private void Disconnect(IVisualTreeElement element)
  {
    // ve is null when the element is not a VisualElement. Its children are still walked, but it
    // has no handler of its own to disconnect.
    VisualElement ve = element as VisualElement;
    if (element != null)
    {
      // The walk is depth first, so children are disconnected before their parent. For example, a
      // layout holding a picker has the picker's handler disconnected first, then the layout's.
      foreach (IVisualTreeElement child in element.GetVisualChildren())
      {
        Disconnect(child);
      }
    }
    if (ve != null)
    {
      // Elements that were never rendered have no handler, and the null-conditional call skips
      // them.
      ve.Handler?.DisconnectHandler();
    }
  }

  /// <summary>
  /// Tab画面更新共通処理を行う
  /// </summary>
  private async Task UpdateView()
  {
    // 画面初期表示データ読込
    SetScreenData();

    // 次へ ボタン活性制御を行う
    CheckSearchButtonEnable();

    // 障がい者割引 バナー表示制御を行う
    CheckShogaishaButtonVisible();

    // 起動区分判定
    if (GetStartKbn() == START_KBN_APP)
    {
      // アプリからの起動により 経路検索結果画面に遷移する
      ViewModelSelfEvent(EVENT_MOVE_105_PROCCESS);

      // When started from the app, the move event is raised and the tab page is refreshed. The
      // method then returns before PageIsVisible and _initProcess are set and without closing the
      // indicator.
      TabPageUpDateView();

      return;
    }

    // PageIsVisible lets OnBackKeyPressed act, and _initProcess lets Bindable_SelectionChanged
    // act. Both are set only on this normal start path.
    PageIsVisible = true;
    _initProcess = true;
    // Closes the indicator opened in CallApiServerBusinessDateAcquisition.
    _modelInstance.DoClosePopUpActivityIndicator();
    TabPageUpDateView();

    PerformanceMeasurementDebugWriteLine();
    await Task.Delay(1);
  }

  #endregion

  #region "画面制御"

  /// <summary>
  /// 電車名サーチボックス_インデックス変更処理
  /// </summary>
  private async Task SelectedRouteNameIndex()
  {
    // With no route selected, the index change is ignored and SelectedRouteNameIndexProcess does
    // not run.
    if (_bindingEntity.RouteItem == null) return;

    SelectedRouteNameIndexProcess();

    await Task.Delay(1);
  }

  // 【バリデーション修正】
  /// <summary>
  /// 区間検索_乗車区間 駅名入力ボックス_インデックス変更処理
  /// </summary>
  private async Task SelectedDepartureStationNameIndex()
  {
    // An index of -1 turns the station text gray and any other index turns it black. The search
    // button state is then checked again.
    _bindingEntity.DepartureStationNameColor = SetSelectIndexTextColor(_bindingEntity.DepartureStationSelectedIndex);
    BindingEntity = _bindingEntity;
    //★共通＞下部ボタン＋下部タブ
    CheckSearchButtonEnable();

    await Task.Delay(1);
  }

  // 【バリデーション修正】
  /// <summary>
  /// 区間検索_乗車区間 駅名入力ボックス_インデックス変更処理
  /// </summary>
  private async Task SelectedArriveStationNameIndex()
  {
    // Unlike the departure handler, this handler does nothing until a route item is selected.
    if (_bindingEntity.RouteItem == null) return;

    _bindingEntity.DestinationStationNameColor = SetSelectIndexTextColor(_bindingEntity.DestinationStationSelectedIndex);
    BindingEntity = _bindingEntity;
    //★共通＞下部ボタン＋下部タブ
    CheckSearchButtonEnable();

    await Task.Delay(1);
  }

  /// <summary>
  /// TimePicker表示開始時間
  /// </summary>
  private async Task BtnTimePicker_OnClickerd()
  {
    // ★　編集中のデータがある場合、編集中の値をTimePickerにセットする
    // バックキーオープン
    _bindingEntity.RideTimePicker = _bindingEntity.RideTime;
    // The committed RideTime is copied into the picker field first. The picker then opens on the
    // saved value, and TimePicker_Cancel can restore it.
    _bindingEntity.IsOpenTimePicker = true;

    // 変数セット
    _openTimePicker = SELECT_TIME_PICKER_ONEWAY;

    // _openTimePicker records which picker is open, and TimePicker_OK and TimePicker_Cancel use it
    // to pick the fields they update.
    BindingEntity = _bindingEntity;

    await Task.Delay(1);
  }

  /// <summary>
  /// 往路TimePicker表示開始時間
  /// </summary>
  private async Task BtnTimePickerReturn_OnClickerd()
  {
    // ★　編集中のデータがある場合、編集中の値をTimePickerにセットする
    // バックキーオープン
    _bindingEntity.RideTimePickerReturn = _bindingEntity.RideTimeReturn;
    // Same steps as the one-way picker, but using the return-trip fields.
    _bindingEntity.IsOpenTimePickerReturn = true;

    // 変数セット
    _openTimePicker = SELECT_TIME_PICKER_RETURN;

    BindingEntity = _bindingEntity;

    await Task.Delay(1);
  }

  /// <summary>
  /// 駅名入れ替えボタン_クリック処理
  /// </summary>
  private async Task BtnSwapStationName_OnClicked()
  {
    SwapStationNameProcess();

    await Task.Delay(1);
  }

  /// <summary>
  /// 乗車区間乗車日ボタン_クリック処理
  /// </summary>
  private async Task BtnBoardingDate_OnClicked()
  {
    // 選択した値を渡す
    RideDateOutboundSettingProssece(_bindingEntity.RideDateTimeAndMode.ToString("yyyyMMdd"));

    // 在来線モード設定画面（往路）に遷移
    await navigationService.NavigateModalViewAsync<DateSettingPageViewModel>();
  }

  /// <summary>
  /// 乗車区間時刻指定_往路_出発時刻ボタン_クリック処理
  /// </summary>
  private async Task BtnTimeConditionsSearchDeparture_OnClicked()
  {
    // true means the search uses a departure time and false means it uses an arrival time. This
    // toggle does not assign BindingEntity back.
    _bindingEntity.IsSearchDepartureTime = true;

    await Task.Delay(1);
  }

  /// <summary>
  /// 乗車区間時刻指定_往路_到着時刻ボタン_クリック処理
  /// </summary>
  private async Task BtnTimeConditionsSearchArrival_OnClicked()
  {
    _bindingEntity.IsSearchDepartureTime = false;

    await Task.Delay(1);
  }
  
  /// <summary>
  /// 列車を検索ボタン処理
  /// </summary>
  private async Task BtnSearchTrain_OnClicked()
  {
    // 早期割引きっぷタブの場合
    if (IsSouki())
    {
      // 列車検索処理
      SearchSoukiTrainProcess();
    }
    else
    {
      // 列車検索処理
      SearchTrainProcess();
    }
    // The tab type decides the search routine: IsSouki() chooses SearchSoukiTrainProcess, and
    // every other case chooses SearchTrainProcess.
    await Task.Delay(1);
  }
 
  /// <summary>
  /// 障がい者障がい者割引サービスバナーボタン処理
  /// </summary>
  private async Task BtnShogaisha_OnClicked()
  {
    // When no URL setting is found, the empty string from GetEkinetWebURL is still passed to the
    // external browser call.
    string url = GetEkinetWebURL();

    // 外部ブラウザ起動 ★【外部ブラウザで開いた後ホームページに戻る時】
    await navigationService.ExecuteLaunchExternalBrowserAsync(url);
  }
  
  /// <summary>
  /// URL取得
  /// </summary>
  private string GetEkinetWebURL()
  {
    // The empty string is returned when the setting lookup gives null.
    string url = "";
    // URL取得
    UrlSettingDto dto = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS005-102-IF-EkinetWeb");
    if (dto != null)
    {
      // Url and Paramter are joined with no separator, so Url "A" and Paramter "B" give "AB". Any
      // query separator must already be part of one of the two values.
      url = dto.Url + dto.Paramter;
    }
    return url;
  }

  /// <summary>
  /// 遷移命令 処理
  /// </summary>
  private async Task MoveRouteSearchResultPage()
  {
    //★経路検索結果画面に遷移する
    await navigationService.NavigateModalViewAsync<RouteSearchResultPageViewModel>();
  }

  // ★サイドメニュー関連
  /// <summary>
  /// HOMEサイドメニューボタン 処理
  /// </summary>
  private async Task BtnBackHOME_OnClicked()
  {
    // Screen, entity and error state are reset, and the screen state is recorded, before the tab
    // moves to its root, so the home tab opens with cleared input.
    InitScreen();
    InitEntityProccess();
    ResetErrorMessage();
    // The handler name is passed as the label for the recorded screen state.
    SetDtaScrStt("BtnBackHOME_OnClicked");
    navigationService.TabPageMoveRoot();

    await Task.Delay(1);
  }

  #endregion

  #region "Bindable_処理"

  /// <summary>
  /// コンボボックス変更
  /// </summary>
  /// <param name="eventArguments">イベント引数</param>
  private async void Bindable_SelectionChanged(object eventArguments)
  {
    // 初期表示時のみ処理実施
    try
    {
      // Every event is ignored until UpdateView has set _initProcess to true, so combo box changes
      // made during start-up do nothing.
      if (_initProcess == false)
      {
        return;
      }
      // If the argument is not a ComboBoxSelectionResult, param is null, the default case runs and
      // nothing is dispatched.
      var result = eventArguments as ComboBoxSelectionResult;

      // コンボボックス処理を取得
      var param = result?.SelectedParam as string;
      switch (param)
      {
        //************************************
        // 電車名コンボボックス
        // Bindable_RouteName_SelectionChanged
        //************************************
        case DSAJS102_STRING_ROUTE_ITEM:
          // Each case passes the same constant on as the event id, so the combo box's
          // SelectedParam names the self event directly.
          ViewModelSelfEvent(DSAJS102_STRING_ROUTE_ITEM);
          break;
        //**************************************
        // 区間検索_乗車区間 駅名入力ボックス
        // Bindable_RouteName_SelectionChanged
        //**************************************
        case DSAJS102_STRING_DEPARTURE_STATION_ITEM:
          ViewModelSelfEvent(DSAJS102_STRING_DEPARTURE_STATION_ITEM);
          break;
        //**************************************
        // 区間検索_乗車区間 駅名入力ボックス
        // Bindable_RouteName_SelectionChanged
        //**************************************
        case DSAJS102_STRING_ARRIVE_STATION_ITEM:
          ViewModelSelfEvent(DSAJS102_STRING_ARRIVE_STATION_ITEM);
          break;
        //******************************
        // 人数コンボボックス
        // Bindable_PeopleNumber_SelectionChanged
        //******************************
        case DSAJS102_STRING_PEOPLE_ITEM:
          ViewModelSelfEvent(DSAJS102_STRING_PEOPLE_ITEM);
          break;
        default:
          break;
      }

      await Task.Delay(1);
    }
    catch (Exception ex)
    {
      // The method is async void, so exceptions must be caught here. Otherwise they would be
      // raised on the synchronization context rather than returned to a caller. The error is
      // logged and the system alert is shown.
      ConsoleLog.WriteLine("Bindable_SelectionChanged : " + ex.ToString());
      ShowSystemAlertDialog();
    }
  }

  /// <summary>
  /// TimePicker OKボタン
  /// </summary>
  private async void TimePicker_OK()
  {
    try
    {
      // 片道
      if (_openTimePicker == SELECT_TIME_PICKER_ONEWAY)
      {
        // 変更後時刻をセットする
        _bindingEntity.RideTime = _bindingEntity.RideTimePicker;
        // The quoted literals keep 時 and 分 as written, so a time of 9 hours 5 minutes is shown as
        // 09時05分.
        _bindingEntity.RideTimeText = _bindingEntity.RideTime.ToString("hh'時'mm'分'");
        // 往路
      }
      else if (_openTimePicker == SELECT_TIME_PICKER_RETURN)
      {
        // 変更後時刻をセットする
        _bindingEntity.RideTimeReturn = _bindingEntity.RideTimePickerReturn;
        _bindingEntity.RideTimeTextReturn = _bindingEntity.RideTimeReturn.ToString("hh'時'mm'分'");
      }

      // The property is assigned to itself to publish the changed entity. The other handlers use
      // the _bindingEntity field instead.
      BindingEntity = BindingEntity;

      await Task.Delay(1);
    }
    catch (Exception ex)
    {
      ConsoleLog.WriteLine("TimePicker_OK : " + ex.ToString());
      ShowSystemAlertDialog();
    }
  }

  /// <summary>
  /// TimePicker キャンセルボタン
  /// </summary>
  private async void TimePicker_Cancel()
  {
    try
    {
      // 片道
      if (_openTimePicker == SELECT_TIME_PICKER_ONEWAY)
      {
        // Cancel throws away the edited picker value by copying the committed time back, so the
        // next open starts from the saved time.
        _bindingEntity.RideTimePicker = _bindingEntity.RideTime;

        // 往路
      }
      else if (_openTimePicker == SELECT_TIME_PICKER_RETURN)
      {
        _bindingEntity.RideTimePickerReturn = _bindingEntity.RideTimeReturn;
      }

      BindingEntity = BindingEntity;

      await Task.Delay(1);
    }
    catch (Exception ex)
    {
      ConsoleLog.WriteLine("TimePicker_Cancel : " + ex.ToString());
      ShowSystemAlertDialog();
    }
  }

  /// <summary>
  /// 旅行区分コンボボックスフォーカスアウト処理
  /// </summary>
  private async Task AdultChildComboBoxFocusout()
  {
    // The focus-out work is done in AdultChildComboBoxFocusoutProcess, and this handler only
    // yields afterwards.
    AdultChildComboBoxFocusoutProcess();

    await Task.Delay(1);
  }

  /// <summary>
  /// 大人、小人の区分ヘルプ処理
  /// </summary>
  private async Task BtnAdultOrChildren_OnClicked()
  {
    // The help pop-up is chosen by image file name.
    DoShowHelpPopUp("help_about_adult_child_classification.png");

    await Task.Delay(1);
  }

  /// <summary>
  /// 検索オプションボタン
  /// </summary>
  private async Task BtnSearchOption_OnClicked()
  {
    // 検索オプションを開いているか
    _bindingEntity.IsVisibleSearchOption = !_bindingEntity.IsVisibleSearchOption;

    _bindingEntity.SearchOptionImage = "search_options.png";

    if (_bindingEntity.IsVisibleSearchOption)
    {
      _bindingEntity.SearchOptionImage = "search_options.png";

      // The state is mirrored into the struct. For example, closed to open sets
      // IsVisibleSearchOption to true, uses search_options.png and stores open. Open to closed
      // uses search_options_v.png and stores close.
      _structReservationPageBaseModel.searchOptionOpen = SearchOptionVisibleInvisible.open;
    }
    else
    {
      _bindingEntity.SearchOptionImage = "search_options_v.png";

      _structReservationPageBaseModel.searchOptionOpen = SearchOptionVisibleInvisible.close;
    }

    BindingEntity = _bindingEntity;

    await Task.Delay(1);
  }

  /// <summary>
  /// 「新幹線」利用するチェックボックスを処理を行います。
  /// </summary>
  private async Task BtnUseShinkansen_OnClicked()
  {
    // These checkbox handlers only flip the flag and do not assign BindingEntity back.
    _bindingEntity.IsUseShinkansenChecked = !_bindingEntity.IsUseShinkansenChecked;

    await Task.Delay(1);
  }

  /// <summary>
  /// 「はやぶさ・こまち」利用するチェックボックスを処理を行います。
  /// </summary>
  private async Task BtnUseHayabusaKomachi_OnClicked()
  {
    _bindingEntity.IsUseHayabusaKomachiChecked = !_bindingEntity.IsUseHayabusaKomachiChecked;

    await Task.Delay(1);
  }

  /// <summary>
  /// 「特急列車」利用するチェックボックスを処理を行います。
  /// </summary>
  private async Task BtnUseLimitedExpress_OnClicked()
  {
    _bindingEntity.IsUseLimitedExpressChecked = !_bindingEntity.IsUseLimitedExpressChecked;

    await Task.Delay(1);
  }

  /// <summary>
  /// 「直通列車」利用するチェックボックスを処理を行います。
  /// </summary>
  private async Task BtnUseDirectTrain_OnClicked()
  {
    _bindingEntity.IsUseDirectTrainChecked = !_bindingEntity.IsUseDirectTrainChecked;

    await Task.Delay(1);
  }

  /// <summary>
  /// 「普通・快速非表示」チェックボックスを処理を行います。
  /// </summary>
  private async Task BtnFutsuKaisokuInVisible_OnClicked()
  {
    _bindingEntity.IsFutsuKaisokuInVisibleChecked = !_bindingEntity.IsFutsuKaisokuInVisibleChecked;

    await Task.Delay(1);
  }

  /// <summary>
  /// 「きっぷのみ購入」チェックボックスを処理を行います。
  /// </summary>
  private async Task BtnTicketOnlyPurchase_OnClicked()
  {
    _bindingEntity.IsTicketOnlyPurchaseChecked = !_bindingEntity.IsTicketOnlyPurchaseChecked;

    await Task.Delay(1);
  }

  /// <summary>
  /// 「特急列車」ヘルプボタンを処理を行います。
  /// </summary>
  private async Task BtnUseLimitedExpressHelp_OnClicked()
  {
    DoShowHelpPopUp("help_reserve_seat_train.png");

    await Task.Delay(1);
  }

  /// <summary>
  /// 片道ボタン処理
  /// </summary>
  private async Task BtnOneWay_OnClicked()
  {
    // RoundTripKbn "1" stands for one way here and "2" for round trip in the next handler.
    _bindingEntity.RoundTripKbn = "1";

    await Task.Delay(1);
  }

  /// <summary>
  /// 往復ボタン処理
  /// </summary>
  private async Task BtnRoundTrip_OnClicked()
  {
    _bindingEntity.RoundTripKbn = "2";

    await Task.Delay(1);
  }

  /// <summary>
  /// 乗車区間 発駅ボタン処理
  /// </summary>
  private async Task BtnDepartureStation_OnClicked()
  {
    // 駅名選択画面に渡す値をセット
    DepartureStationButtonProccess();

    // 駅名選択画面に遷移
    await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
  }

  /// <summary>
  /// 乗車区間 着駅ボタン処理
  /// </summary>
  private async Task BtnDestinationStation_OnClicked()
  {
    // 駅名選択画面に渡す値をセット
    DestinationStationButtonProccess();

    // 駅名選択画面に遷移
    await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
  }

  /// <summary>
  /// ＋（経由線区間追加）ボタン処理
  /// </summary>
  private async Task BtnAddTransitStation_OnClicked()
  {
    // Each press adds one to the counter, and the value decides which transit row appears. Press 1
    // shows row 1, press 2 shows row 2, and press 3 shows row 3 and hides the add button.
    _addStationCount += 1;

    // 1回目に押した場合
    if (_addStationCount == 1)
    {
      // The first press hides the first add button and shows the second add button and the left
      // swap button.
      _bindingEntity.IsVisibleAddTransitStationFirstBtn = false;
      _bindingEntity.TransitStName1 = "駅名";
      _bindingEntity.TransitSt1Height = _starHeight;
      _bindingEntity.TransitStation1UnderRow = _margin;
      _bindingEntity.IsVisibleTransitSt1 = true;
      // Row 4 acts as spacing under the last shown transit row. It is given height on the first
      // press and collapsed to 0 on the third.
      _bindingEntity.TransitSt4Height = _starHeight;
      _bindingEntity.TransitStation4UnderRow = _margin;
      _bindingEntity.IsVisibleAddTransitStationBtn = true;
      _bindingEntity.IsVisibleLeftSwapButton = true;

      // 経由線区間追加1ボタン処理
      TransitStation1ButtonProccess();
    }

    // 2回目に押した場合
    if (_addStationCount == 2)
    {
      //①経由線区間2行目の設定
      //    経由線区間2に「駅名」と表示
      //    経由線区間2欄の行（Grid.Row）を、画面項目定義書に記載した通常の高さに変更
      _bindingEntity.TransitStName2 = "駅名";
      _bindingEntity.TransitSt2Height = _starHeight;
      _bindingEntity.TransitStation2UnderRow = _margin;
      _bindingEntity.IsVisibleTransitSt2 = true;

      // 経由線区間追加2ボタン処理
      TransitStation2ButtonProccess();
    }

    // 3回目に押した場合
    if (_addStationCount == 3)
    {
      //①経由線区間3行目の設定
      //    経由線区間3に「駅名」と表示
      //    経由線区間3欄の行（Grid.Row）を、画面項目定義書に記載した通常の高さに変更
      _bindingEntity.TransitStName3 = "駅名";
      _bindingEntity.TransitSt3Height = _starHeight;
      _bindingEntity.TransitStation3UnderRow = _margin;
      _bindingEntity.IsVisibleTransitSt3 = true;
      // At the third transit row, the spacer row is collapsed and the add button is hidden, so
      // three transit stations is the most this button can show.
      _bindingEntity.TransitSt4Height = 0.0;
      _bindingEntity.TransitStation4UnderRow = 0.0;

      _bindingEntity.IsVisibleAddTransitStationBtn = false;

      // 経由線区間追加3ボタン処理
      TransitStation3ButtonProccess();
    }

    // Assigned back once after all branches, so every row change from this press reaches the
    // bindings together.
    BindingEntity = _bindingEntity;

    await Task.Delay(1);
  }

  /// <summary>
  /// 乗車区間 経由線区間追加1ボタン処理
  /// </summary>
  private async Task BtnTransitStation1_OnClicked()
  {
    // 設定カテゴリ 1：発駅、2：着駅、3：経由線区間 1、4：経由線区間 2、5：経由線区間 3
    TransitStation1ButtonProccess();

    // 駅名選択画面に遷移
    await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
  }

  /// <summary>
  /// 乗車区間 経由線区間追加2ボタン処理
  /// </summary>
  private async Task BtnTransitStation2_OnClicked()
  {
    // Sets the values for transit row 2 before the station name page opens, as the row 1 and row 3
    // handlers do for their rows.
    TransitStation2ButtonProccess();

    // 駅名選択画面に遷移
    await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
  }

  /// <summary>
  /// 乗車区間 経由線区間追加3ボタン処理
  /// </summary>
  private async Task BtnTransitStation3_OnClicked()
  {
    TransitStation3ButtonProccess();

    // 駅名選択画面に遷移
    await navigationService.NavigateModalViewAsync<StationNameSearchPageViewModel>();
  }

  /// <summary>
  /// ×（経由線区間1クリア）ボタン_クリック 処理
  /// </summary>
  private async Task BtnTransitStation1Cancel_OnClicked()
  {
  // The category chooses which transit row CheckTrangitStName handles. The three cancel handlers
  // differ only in this argument.
  　CheckTrangitStName(eStationReturnCategory.transitTerminal1);
    
    BindingEntity = _bindingEntity;

    await Task.Delay(1);
  }

  /// <summary>
  /// ×（経由線区間2クリア）ボタン_クリック 処理
  /// </summary>
  private async Task BtnTransitStation2Cancel_OnClicked()
  {
  　CheckTrangitStName(eStationReturnCategory.transitTerminal2);
    
    BindingEntity = _bindingEntity;

    await Task.Delay(1);
  }

  /// <summary>
  /// ×（経由線区間3クリア）ボタン_クリック 処理
  /// </summary>
  private async Task BtnTransitStation3Cancel_OnClicked()
  {
  　CheckTrangitStName(eStationReturnCategory.transitTerminal3);
    
    BindingEntity = _bindingEntity;

    await Task.Delay(1);
  }

  /// <summary>
  /// 乗車区間乗車日ボタン（往路）_クリック処理
  /// </summary>
  private async Task BtnRoundTripBoardingDate_OnClicked()
  {
    // 往路の値を渡す
    RideDateReturnSettingProssece(_bindingEntity.RideDateTimeReturn.ToString("yyyyMMdd"));

    // 在来線モード設定画面（往路）に遷移
    await navigationService.NavigateModalViewAsync<DateSettingPageViewModel>();
  }


  /// <summary>
  /// 発着時刻（往路）_出発時刻を指定ボタン_クリック処理
  /// </summary>
  private async Task BtnTimeConditionsSearchReturnDeparture_OnClicked()
  {
    // Same flag as the one-way time toggles, but for the return-trip leg. true means a departure
    // time.
    _bindingEntity.IsSearchDepartureTimeReturn = true;

    await Task.Delay(1);
  }

  /// <summary>
  /// 発着時刻（往路）_到着時刻を指定ボタン_クリック処理
  /// </summary>
  private async Task BtnTimeConditionsSearchReturnArrival_OnClicked()
  {
    _bindingEntity.IsSearchDepartureTimeReturn = false;

    await Task.Delay(1);
  }

  /// <summary>
  /// 乗車区間乗車日(複数)ボタン_クリック処理
  /// </summary>
  private async Task BtnMultipleBoardingDays_OnClicked()
  {
    // 在来線モード設定画面（往路）に渡す値をセット
    RideMultipleDatesSettingProssece(_listDays);

    // 在来線モード設定画面（往路）に遷移
    await navigationService.NavigateModalViewAsync<DateSettingPageViewModel>();
  }

  #endregion

  //****************************************************************************
  //
  //  画面別　関連
  //
  //****************************************************************************

  #region "定数"

  #endregion

  #region "プロパティ"

  #endregion

  #region "Control イベント"

  /// <summary>
  /// 連続タップを抑止する
  /// </summary>
  public void CmbReservation_OnTapped()
  {
    // Debounces taps. IsCanClick stays false for 0.5 seconds, so any tap in that time does
    // nothing.
    if (IsCanClick)
    {
      IsCanClick = false;
      var timer = Application.Current.Dispatcher.CreateTimer();
      timer.Interval = TimeSpan.FromSeconds(0.5);

      // tick is declared as null first so the lambda can refer to itself when it unsubscribes.
      EventHandler tick = null;
      tick = (s, e) =>
      {
        // Stopping the timer and removing the handler makes the tick run once. Each accepted tap
        // creates a new timer.
        timer.Stop();                        // 一度だけ実行
        timer.Tick -= tick;                  // イベント解除
        IsCanClick = true;

      };

      timer.Tick += tick;
      timer.Start();
    }
  }

  /// <summary>
  /// 選択インデックスに応じた文字色を返す
  /// </summary>
  /// <returns></returns>
  private Color SetSelectIndexTextColor(int aCheckIndex)
  {
    Color aIMEditor;
    // Index -1 means nothing is chosen and gets colorGray from the application resources. Any
    // other index, including 0, gets colorBlack.
    if (aCheckIndex == -1)
    aIMEditor = (Color)Application.Current.Resources["colorGray"];
    else
      aIMEditor = (Color)Application.Current.Resources["colorBlack"];
    return aIMEditor;
  }

  // ＜ハードキー＞

  /// <summary>
  /// バックキー操作
  /// </summary>
  /// <returns></returns>
  public override bool OnBackKeyPressed()
  {
    // 遷移中にクリックイベント起動を抑止するために、画面の表示状態をチェックし、かつ、メモリスタック数をチェックする。
    if ((navigationService.IsFinishTask()) &&
         (PageIsVisible == true))
    {
      // The home action runs only when navigation has finished and the page is visible. It is
      // dispatched to the UI thread, so the back key does not await it.
      Application.Current.Dispatcher.Dispatch(async () =>
      {
        // ホーム画面へ戻る
        await BtnBackHOME_OnClicked();
      });
    }
    // true is returned on every path, so the back key counts as handled even when nothing is
    // dispatched.
    return true;
  }

  #endregion


}
