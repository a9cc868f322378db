/*
 * Declares the navigation contract that App and the screens work through. It covers child views
 * created by view ID, a service registry keyed by a generic type argument, tab page handling,
 * modal view and page stacks, popup dialogs that take the dialog result interfaces as callbacks,
 * and app lifecycle hooks. App builds the implementation and registers its shared services through
 * SetService before the first navigation to the splash view model.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Common.Services;

/// <summary>
/// 遷移処理（NavigationService の公開メンバー）
/// </summary>
public interface INavigationService
{
    #region 子ウィンドウ用
    View CreateChildView(string aViewID);
    #endregion

    #region サービス登録処理
    /// <summary>
    /// The type argument is the key. App passes the interface, for example
    /// SetService&lt;ILogService&gt;(logService).
    /// </summary>
    void SetService<TIfServerice>(object aObj) where TIfServerice : class;

    TIfServerice GetService<TIfServerice>() where TIfServerice : class;
    #endregion

    #region TAB用ページ処理
    void SetTabPageCreateModel<TViewModel>(Page aPage) where TViewModel : class;

    /// <summary>
    /// App calls this before setting MainPage to null and navigating to SplashPageViewModel, so the
    /// main screen's tab view models are rebuilt on every return to the splash screen.
    /// </summary>
    void RemoveTabPageModelAll();

    void TabPageMove(int aNo);

    void TabPageMoveRoot();

    object GetTabPageObject(int aNo);
    #endregion

    #region モーダル画面処理
    Task NavigateModalViewAsync<TViewModel>() where TViewModel : class;

    Task NavigateChangeModalViewAsync<TViewModel>() where TViewModel : class;

    Task CreateBindViewAsync(ViewModelBase aVm);

    Task PopModalAsync(bool aDisplayFlag = true);

    Task PopToRootModalAsync();
    #endregion

    #region TABページ表示処理
    Task NavigateModalPageAsync<TViewModel>(bool aAnimated = true) where TViewModel : class;

    Task NavigateChangeModalPageAsync<TViewModel>() where TViewModel : class;

    Task CreateBindPageAsync(ViewModelBase aVm, bool animated = false);

    Task PopPageAsync(bool aAnimated = true, bool aFocusNotification = true);
    #endregion

    #region POPUP画面表示処理
    Task ShowIDiInfoListPage(ISelectViewDialog aISelectViewDialog, ObservableCollection<SelectViewDialog> selectViewDialog);

    Task ShowShogaishaInfoPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, int aUnderResultCode = 1);

    Task ShowSuspendOrDelayCautionInfoPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, int aUnderResultCode = 1);

    /// <summary>
    /// App registers the popup keys COMERRB00, COMERRB01 and COMERRB02 to the same confirmation
    /// page class.
    /// </summary>
    Task CommonErrorConfirmationPage(Action errorHandlingCallBack, string aPopID, ICommonErrorDialog aICommonErrorDialog, string message, string messageditial, string aUpBottunName = "", string aUnderBottunName = "", int aUpResultCode = 0, int aUnderResultCode = 1, string submessage = "", int pattern = 0, string aUrl = "");

    Task ExecuteLaunchExternalBrowserAsync(string aStrPageUrl);
    #endregion

    #region アプリライフサイクル
    /// <summary>
    /// App's OnSleep and OnResume overrides forward here after calling the base method.
    /// </summary>
    void OnSleep();

    void OnResume();

    bool IsFinishTask();

    void UpdateUnreadBadge();
    #endregion
}
