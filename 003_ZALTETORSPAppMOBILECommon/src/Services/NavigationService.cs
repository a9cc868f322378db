/*
 * Drives screen transitions for an app whose root page is expected to be a TabbedPage at
 * NavigationStack[0]. Pages and view models are created by reflection through the view-model
 * locator, and each view model is given services from a type-keyed registry. Pages are then pushed
 * onto the tabbed page's navigation stack or its modal stack. The pop methods notify the view
 * model that is about to be uncovered, pop the page, dispose removed ContentPageBase pages and
 * force a garbage collection. Popups go through MopupService with constructor arguments chosen per
 * popup ID, and sleep/resume reaches the view model of the topmost page. Services must be
 * registered through SetService before pages are built, and _tabInitFlag is shared between
 * navigation, tab moves and pops.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Mopups.Interfaces;
using Mopups.Pages;
using Mopups.Services;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Layouts;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;

namespace ZALTETOR.SPApp.MOBILE.Common.Services;

/// <summary>
/// 遷移処理
/// </summary>
public class NavigationService : INavigationService
{
    //画面とビューモデルのキャッシュ
    private IViewModelLocator Vml { get; }

    //ローカルデータストア
    private ILocalDataStore Lds => (ILocalDataStore)GetService<ILocalDataStore>();

    //通信サービス
    private WebCommunication.Controller.IWebCommunicationControler Wss => (WebCommunication.Controller.IWebCommunicationControler)GetService<WebCommunication.Controller.IWebCommunicationControler>();

    //ログサービス
    private Log.ILogService Lsv => (Log.ILogService)GetService<Log.ILogService>();
    
    //ローカルDBサービス
    private ILocalDataBase Ldb => (ILocalDataBase)GetService<ILocalDataBase>();

    //TABレベル断用フラグ
    private bool _tabInitFlag = true;

    /// <summary>
    /// サービス登録
    /// </summary>
    private Dictionary<Type, object> _servericeContainer = new Dictionary<Type, object>();


    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="viewModelLocator"></param>
    public NavigationService(IViewModelLocator viewModelLocator)
    {
        // The locator supplies every type lookup this class needs: page and view-model types, tab
        // view-model objects by number, and popup page types by ID.
        Vml = viewModelLocator;
    }

    #region 子ウィンドウ用
    /// <summary>
    /// 子画面のページクラスのインスタンスを生成する
    /// </summary>
    /// <param name="aViewID"></param>
    /// <returns></returns>
    public View CreateChildView(string aViewID)
    {
        // The locator entry for the view ID supplies the page type, the optional view-model type,
        // the sub ID and the screen ID.
        var viewMLKey = Vml.GetViewModelLocator(aViewID);
        // The page type is built with its parameterless constructor; a type that is not a View
        // yields null, and null is returned with no view model attached.
        View view = Activator.CreateInstance(viewMLKey.PageName) as View;
        if (view != null)
        {
            // A null view-model type leaves the view without a binding context or services.
            if (viewMLKey.ViewModelName != null)
            {
                // View models are always constructed with this navigation service as their one
                // constructor argument, so every view-model type used here needs such a
                // constructor.
                var vmClass = Activator.CreateInstance(viewMLKey.ViewModelName, this) as ViewModelBase;
                vmClass.viewContext = view;
                vmClass.childSubId = viewMLKey.subId;
                vmClass.ViewModelScreenId = viewMLKey.ViewID;
                view.BindingContext = vmClass;
                // Services are resolved from the registry at this moment, so only services
                // registered before the view is created are handed to its view model.
                SetviewModelService(vmClass);
            }
        }
        return view;
    }
    #endregion

    #region サービス登録処理

    /// <summary>
    /// サービス登録
    /// </summary>
    /// <typeparam name="TIfServerice"></typeparam>
    /// <param name="aObj"></param>
    public void SetService<TIfServerice>(object aObj)
        where TIfServerice : class
    {
        // Dictionary.Add throws ArgumentException when the same interface type is registered
        // twice, so each interface maps to exactly one object.
        _servericeContainer.Add(typeof(TIfServerice), aObj);
    }

    /// <summary>
    /// サービス取得
    /// </summary>
    /// <typeparam name="TIfServerice"></typeparam>
    /// <returns></returns>
    public TIfServerice GetService<TIfServerice>()
        where TIfServerice : class
    {
        object obj = null;
        var type = typeof(TIfServerice);
        // A missing key leaves obj null, so an unregistered service comes back as null rather than
        // throwing.
        if (_servericeContainer.ContainsKey(type))
        {
            obj = _servericeContainer[type];
        }
        // The as-cast also yields null when the stored object does not implement the requested
        // type.
        return obj as TIfServerice;
    }
    #endregion

    #region TAB用ページ処理
    /// <summary>
    /// ビューモデルをセット（ビューは生成済み）
    /// </summary>
    /// <typeparam name="TViewModel"></typeparam>
    /// <param name="aPage"></param>
    public void SetTabPageCreateModel<TViewModel>(Microsoft.Maui.Controls.Page aPage)
        where TViewModel : class
    {
        // The tab page already exists; only its view model is created here and must implement
        // ITabViewModelBase, whose TabDisappearing handler is attached to the page.
        var vmClass = System.Activator.CreateInstance(typeof(TViewModel), this) as ITabViewModelBase;
        aPage.BindingContext = vmClass;
        aPage.Disappearing += vmClass.TabDisappearing;
        SetviewModelService(vmClass as ViewModelBase);

        //TABデータ保持
        var num = Vml.GetTabmodelFromNo(typeof(TViewModel));
        Vml.RegisterTabObject(num, vmClass);

        //画面を保持する必要がある場合は、NewPage.BackButtonPressedイベントに
        //NewPage.InitializAddNewPageEvent(); 初期化メソッドを記述
        if (aPage is ContentPageBase) (aPage as ContentPageBase)?.InitializAddNewPageEvent();

        // AndroidはUI処理を止めてしまう
        ConsoleLog.WriteLine("SetTabPageCreateModel" + typeof(TViewModel));
        // The returned task is discarded, so this method returns before initialization finishes
        // and exceptions thrown by InitializeAsync are not observed here.
        _ = Task.Run(() =>
        {
            return (aPage.BindingContext as ViewModelBase)?.InitializeAsync(null);
        });
    }

    /// <summary>
    /// TABクラスを削除
    /// </summary>
    public void RemoveTabPageModelAll()
    {
        // Clears every tab view model held by the locator, after which GetTabPageObject returns
        // whatever the locator gives for unregistered numbers.
        Vml.RemoveTabObjectAll();
    }

    /// <summary>
    /// TAB移動
    /// </summary>
    /// <param name="aNo"></param>
    public void TabPageMove(int aNo)
    {
        // aNo is an index into the tabbed page's Children, so it must lie between 0 and the tab
        // count minus one.
        MoveTabEvent(aNo);
    }

    /// <summary>
    /// TAB移動
    /// </summary>
    public void TabPageMoveRoot()
    {
        // Tab 0 is treated as the root tab.
        MoveTabEvent(0);
    }

    /// <summary>
    /// TABオブジェクト取得
    /// </summary>
    /// <param name="aNo"></param>
    public object GetTabPageObject(int aNo)
    {
        // Returns the view model registered by SetTabPageCreateModel for that tab number, typed as
        // object.
        return Vml.GetTabObject(aNo);
    }

    /// <summary>
    /// TAB移動
    /// </summary>
    private void MoveTabEvent(int aNo)
    {
        //トップメニューだと判断
        var tabView = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;

        // The tabbed page's own view model is compared by screen ID with the view model registered
        // for the target tab.
        var viewModelObject = tabView.BindingContext as ViewModelBase;

        //同じ画面の場合はイニシャライズしない
        if (viewModelObject?.ViewModelScreenId != (Vml.GetTabObject(aNo) as ViewModelBase)?.ViewModelScreenId)
        {
            (Vml.GetTabObject(aNo) as ITabViewModelBase)?.TabPAgeMoveEventFlag(true);
        }
        else
        {
            (tabView.BindingContext as ViewModelBase)?.OnInitTab(_tabInitFlag);
            // Different screen IDs only flag the target tab as moved; equal IDs re-initialize the
            // tabbed page's view model with the current flag and then clear it. For example, after
            // an InternalNavigate sets the flag to true, the first such call passes true and every
            // later one passes false until the next navigation.
            _tabInitFlag = false;

        }
        // The selection changes after the notification in both branches; an out-of-range aNo makes
        // the Children indexer throw.
        tabView.CurrentPage = tabView.Children[aNo];

    }
    #endregion

    #region モーダル画面処理
    /// <summary>
    /// モーダルで前画面を最小化して表示する。
    /// </summary>
    /// <typeparam name="TViewModel"></typeparam>
    /// <returns></returns>
    public Task NavigateModalViewAsync<TViewModel>() where TViewModel : class
    {
        // Pushes onto the tabbed page's navigation stack (aPage false), without animation and with
        // a null initialization parameter.
        return InternalNavigate(Vml.GetPageFromViewModel(typeof(TViewModel)), null, false, false);

    }

    /// <summary>
    /// モーダルで前画面を最小化して表示する。
    /// </summary>
    /// <typeparam name="TViewModel"></typeparam>
    /// <returns></returns>
    public Task NavigateChangeModalViewAsync<TViewModel>() where TViewModel : class
    {
        // Unlike NavigateModalViewAsync, the view model is created first and its InitializeAsync
        // is started but not awaited, so initialization may still be running when the page is
        // bound.
        var vmClass = System.Activator.CreateInstance(typeof(TViewModel), this) as ViewModelBase;
        SetviewModelService(vmClass);

        //ビューモデル初期化
        if (vmClass != null) _ = vmClass.InitializeAsync(null);

        // The page type is found from the view-model type through the locator's reverse mapping.
        var page = System.Activator.CreateInstance(Vml.GetPageFromViewModel(typeof(TViewModel))) as Page;
        if (page != null)
        {
            page.BindingContext = vmClass;
        }

        vmClass.context = page;
        // The context and the IsPageTransfar flag are set before the view model's own start-up
        // routine runs, which is what this method returns.
        vmClass.IsPageTransfar = true;
        return vmClass.InitialProcessingStartAsyncHanldeError();

    }

    /// <summary>
    /// 画面を表示する為の動的生成と表示をまとめたメソッド
    /// </summary>
    /// <param name="aVm"></param>
    /// <returns></returns>
    public async Task CreateBindViewAsync(ViewModelBase aVm)
    {
        // Timing log lines use a placeholder in place of the screen ID when it is empty.
        ConsoleLog.WriteLine($"Xamarin Forms Performance {(string.IsNullOrEmpty(aVm.ViewModelScreenId) ? "??????" : aVm.ViewModelScreenId)} " +
            $"DoGCCollect() start : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
        // Memory is collected before the new page is pushed.
        await DoGCCollect();
        ConsoleLog.WriteLine($"Xamarin Forms Performance {(string.IsNullOrEmpty(aVm.ViewModelScreenId) ? "??????" : aVm.ViewModelScreenId)} " +
            $"DoGCCollect() end : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");

        // イベントの動的な登録は不要になる
        aVm.context.Appearing += aVm.OnAppearing;
        // Lifecycle handlers are attached here because this view model was built outside
        // CreatePage, which otherwise does this wiring.
        aVm.context.Disappearing += aVm.OnDisappearing;

        //画面を保持する必要がある場合は、NewPage.BackButtonPressedイベントに
        //NewPage.InitializAddNewPageEvent(); 初期化メソッドを記述
        if (aVm.context is ContentPageBase) (aVm.context as ContentPageBase)?.InitializAddNewPageEvent();

        // The new page is pushed onto the root tabbed page's navigation stack without animation.
        TabbedPage mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
        ConsoleLog.WriteLine($"Xamarin Forms Performance {(string.IsNullOrEmpty(aVm.ViewModelScreenId) ? "??????" : aVm.ViewModelScreenId)} " +
            $"Navigation.PushAsync() start : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
        await mainPage.Navigation.PushAsync(aVm.context, false);
        ConsoleLog.WriteLine($"Xamarin Forms Performance {(string.IsNullOrEmpty(aVm.ViewModelScreenId) ? "??????" : aVm.ViewModelScreenId)} " +
            $"Navigation.PushAsync() end : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");

        // 追加した画面の1つ前の画面をナビゲーションスタックから削除して破棄する
        var page = mainPage.Navigation.NavigationStack[mainPage.Navigation.NavigationStack.Count - 2] as ContentPageBase;
        // The page now second from the top is the one being replaced. For example, [Tabbed, A]
        // becomes [Tabbed, A, B] after the push, then A is removed and disposed, leaving [Tabbed,
        // B]. If the page below is not a ContentPageBase, as when it is the TabbedPage itself,
        // this throws and the new page stays pushed.
        if (page is null) throw new Exception("Invalid cast Exception");
        // The page is removed from the stack before it is disposed, so it is no longer shown when
        // its resources are released.
        mainPage.Navigation.RemovePage(mainPage.Navigation.NavigationStack[mainPage.Navigation.NavigationStack.Count - 2]);
        page.Dispose();
    }


    /// <summary>
    /// 画面を閉じる
    /// </summary>
    /// <returns></returns>
    public Task PopModalAsync(bool aDisplayFlag = true)
    {
        // Pops the regular navigation stack without animation; aDisplayFlag decides whether the
        // uncovered screen is notified.
        return DoPop(false, aDisplayFlag);
    }

    /// <summary>
    /// ルート画面まで戻り、選択中のタブのページを表示する
    /// </summary>
    /// <returns></returns>
    public async Task PopToRootModalAsync()
    {
        // Returns to the tabbed page without animation, disposing every ContentPageBase removed on
        // the way.
        await DoRootPop(false);
    }

    #endregion

    #region TABページ表示処理
    /// <summary>
    /// モーダルで前画面を最小化して表示する。
    /// </summary>
    /// <typeparam name="TViewModel"></typeparam>
    /// <returns></returns>
    public Task NavigateModalPageAsync<TViewModel>(bool aAnimated = true) where TViewModel : class
    {
        // aPage true routes the page to PushModalAsync, with animation controlled by the caller.
        return InternalNavigate(Vml.GetPageFromViewModel(typeof(TViewModel)), null, aAnimated , true);
    }

    /// <summary>
    /// ページを切り替える
    /// </summary>
    /// <typeparam name="TViewModel"></typeparam>
    /// <returns></returns>
    public Task NavigateChangeModalPageAsync<TViewModel>() where TViewModel : class
    {
        // Same order as NavigateChangeModalViewAsync: the view model is built, services are
        // injected and initialization is started without awaiting before the page is created and
        // bound.
        var vmClass = System.Activator.CreateInstance(typeof(TViewModel), this) as ViewModelBase;
        SetviewModelService(vmClass);

        //ビューモデル初期化
        if (vmClass != null) _ = vmClass.InitializeAsync(null);

        var page = System.Activator.CreateInstance(Vml.GetPageFromViewModel(typeof(TViewModel))) as Page;
        if (page != null)
        {
            page.BindingContext = vmClass;
        }

        vmClass.context = page;
        vmClass.IsPageTransfar = true;
        return vmClass.InitialProcessingStartAsyncHanldeError();
    }



    /// <summary>
    /// 画面を表示する為の動的生成と表示をまとめたメソッド
    /// </summary>
    /// <param name="aVm"></param>
    /// <returns></returns>
    public async Task CreateBindPageAsync(ViewModelBase aVm, bool animated = false)
    {
        // Timing log lines use a placeholder in place of the screen ID when it is empty.
        ConsoleLog.WriteLine($"Xamarin Forms Performance {(string.IsNullOrEmpty(aVm.ViewModelScreenId) ? "??????" : aVm.ViewModelScreenId)} " +
            $"DoGCCollect() start : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
        // Memory is collected before the modal page is pushed.
        await DoGCCollect();
        ConsoleLog.WriteLine($"Xamarin Forms Performance {(string.IsNullOrEmpty(aVm.ViewModelScreenId) ? "??????" : aVm.ViewModelScreenId)} " +
            $"DoGCCollect() end : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");

        // イベントの動的な登録は不要になる
        aVm.context.Appearing += aVm.OnAppearing;
        // Lifecycle handlers are attached here for the same reason as in CreateBindViewAsync.
        aVm.context.Disappearing += aVm.OnDisappearing;

        //画面を保持する必要がある場合は、NewPage.BackButtonPressedイベントに
        //NewPage.InitializAddNewPageEvent(); 初期化メソッドを記述
        if (aVm.context is ContentPageBase) (aVm.context as ContentPageBase)?.InitializAddNewPageEvent();

        // The page is pushed modally and, unlike CreateBindViewAsync, nothing below it is removed.
        await NavigatePushPageAsync(aVm.context, animated);
    }

    /// <summary>
    /// モーダルで表示されている画面を閉じる
    /// </summary>
    /// <returns></returns>
    public Task PopPageAsync(bool aAnimated = true, bool aFocusNotification = true)
    {
        // aFocusNotification decides whether the page uncovered by the pop is told it regained
        // focus.
        return DoModalPop(aAnimated, aFocusNotification);
    }

    /// <summary>
    /// 画面切り替え（別タスク）を実行する
    /// </summary>
    /// <param name="viewType">移動先の画面</param>
    /// <param name="parameter">初期化パラメータ</param>
    /// <param name="animated">画面遷移アニメーションの実行有無</param>
    /// <param name="aPage">モーダルで表示するなら true</param>
    /// <returns></returns>
    private async Task InternalNavigate(Type viewType, object parameter, bool animated,  bool aPage = false )
    {
        // Shared path for the view and page navigation methods; the page and view model are fully
        // set up and initialized before anything is shown.
        ConsoleLog.WriteLine($"Xamarin Forms Performance InternalNavigate start : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
        // CreatePage builds the page and its view model, binds them, attaches the lifecycle
        // handlers and injects the services.
        var page = this.CreatePage(viewType);
        ConsoleLog.WriteLine($"Xamarin Forms Performance {page.ToString()} InitializeAsync start : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
        // Initialization is awaited with the caller's parameter, so the page is pushed only after
        // its view model has finished initializing.
        await (page.BindingContext as ViewModelBase)?.InitializeAsync(parameter);
        ConsoleLog.WriteLine($"Xamarin Forms Performance {page.ToString()} InitializeAsync end : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
        ConsoleLog.WriteLine($"Xamarin Forms Performance {page.ToString()} NavigatePushPushAsync start : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");

        // aPage false pushes onto the navigation stack; true pushes onto the modal stack.
        if (!aPage)
        {
            await NavigatePushPushAsync(page, animated);

        }
        else
        {
            await NavigatePushPageAsync(page, animated);
        }
        ConsoleLog.WriteLine($"Xamarin Forms Performance {page.ToString()} NavigatePushPushAsync end : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
        // Every completed navigation re-arms the flag, so the next tab re-initialization receives
        // true.
        _tabInitFlag = true;
        ConsoleLog.WriteLine($"Xamarin Forms Performance {page.ToString()} InternalNavigate end : {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff")}");
    }

    /// <summary>
    /// ナビゲーションのプッシュ処理（ページ用）
    /// </summary>
    /// <param name="aPage"></param>
    /// <param name="animated"></param>
    /// <returns></returns>
    private async Task NavigatePushPushAsync(Page aPage, bool animated)
    {
        // When no MainPage exists yet, the page becomes the main page instead of being pushed;
        // later methods expect that root to be a TabbedPage.
        if (Application.Current.MainPage == null)
        {
            Application.Current.MainPage = aPage;
        }
        else
        {
            //画面のスタックを１個目（ルート画面）から積み込む
            await (Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage).Navigation.PushAsync(aPage, animated);
        }
    }

    /// <summary>
    /// ナビゲーションのプッシュ処理（モーダル用）
    /// </summary>
    /// <param name="aPage"></param>
    /// <param name="animated"></param>
    /// <returns></returns>
    private async Task NavigatePushPageAsync(Page aPage, bool animated)
    {
        // Same as NavigatePushPushAsync except that the page goes onto the modal stack of the root
        // tabbed page.
        if (Application.Current.MainPage == null)
        {
            Application.Current.MainPage = aPage;
        }
        else
        {
            //画面のスタックを１個目（ルート画面）から積み込む
            await (Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage).Navigation.PushModalAsync(aPage, animated);
        }
    }



    /// <summary>
    /// 対象の画面のページクラスのインスタンスを生成する
    /// </summary>
    /// <param name="view"></param>
    /// <returns></returns>
    private Page CreatePage(Type view)
    {
        // The page type needs a parameterless constructor; its view-model type comes from the
        // locator's page-to-view-model mapping.
        Page page = System.Activator.CreateInstance(view) as Page;
        // The view model receives this service as its constructor argument.
        var vmClass = System.Activator.CreateInstance(Vml.GetViewModelFromPage(view), this) as ViewModelBase;
        if (vmClass != null)
        {
            vmClass.context = page;
        }

        if (page != null)
        {
            page.BindingContext = vmClass;
            // Appearing and Disappearing are wired to the view model here, so pages built by
            // CreatePage need no separate registration.
            page.Appearing += vmClass.OnAppearing;
            page.Disappearing += vmClass.OnDisappearing;

        }
        // Services are injected after binding; the view model's own initialization runs later in
        // InternalNavigate.
        SetviewModelService(vmClass);

        //画面を保持する必要がある場合は、NewPage.BackButtonPressedイベントに
        //NewPage.InitializAddNewPageEvent(); 初期化メソッドを記述
        if (page is ContentPageBase) (page as ContentPageBase)?.InitializAddNewPageEvent();

        return page;
    }

    /// <summary>
    /// Each of the four services is looked up in the registry at the moment of injection, so any
    /// service not yet registered is assigned as null.
    /// </summary>
    private void SetviewModelService(ViewModelBase aVm)
    {
        aVm.localDataStore = Lds;
        aVm.webCommunicationControlera = Wss;
        aVm.logService = Lsv;
        aVm.localDataBase = Ldb;
    }

    /// <summary>
    /// ルート画面まで戻し、選択中のタブのページを最前面に表示する
    /// </summary>
    /// <param name="animated"></param>
    /// <returns></returns>
    private async Task DoRootPop(bool animated)
    {
        // Returns quietly when the root is not a TabbedPage.
        var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
        if (mainPage is null) return;

        // NavigationStack の1つ目のPageはTabbedPageなので、2つ目以降の ContentPageBase を継承したPageを
        // ルートまで戻した後に Dispose() してリソースを解放する。
        var tobeRemovalPages = mainPage.Navigation.NavigationStack.Skip(1).OfType<ContentPageBase>().ToList();

        // The pages above the root are captured before PopToRootAsync removes them from the stack,
        // and they are disposed only after they have left the screen.
        await mainPage.Navigation.PopToRootAsync(animated);

        tobeRemovalPages.ForEach(cpb => cpb.Dispose());

        // After returning to the root, the tab icons are redrawn through the tabbed page's view
        // model.
        var bindingView = mainPage.BindingContext;
        if (bindingView != null)
        {
            (bindingView as ViewModelBase)?.OnDrowTabIcon();
        }

        //タブと表示と連動していないので、ViewModelより画面再生のイベントを表示する
        (mainPage.CurrentPage.BindingContext as ITabViewModelBase)?.TabPageFocused();

        // The collection runs after disposal so the released pages can be reclaimed.
        await DoGCCollect();
    }

    /// <summary>
    /// 内部用（モーダル用）
    /// </summary>
    /// <param name="animated"></param>
    /// <returns></returns>
    private async Task DoModalPop(bool animated, bool aFocusNotification)
    {
        // Returns quietly when the root is not a TabbedPage.
        var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
        if (mainPage is null) return;


        // The notification goes to the page that will be uncovered, before the pop. With
        // ModalStack [M1, M2], M1 is notified; with one modal, the top of the navigation stack is
        // notified only if pages sit above the tabbed page; otherwise nobody is.
        if (aFocusNotification)
        {
            if (mainPage.Navigation.ModalStack.Count > 1)
            {
                var nextPageRequest = mainPage.Navigation.ModalStack[mainPage.Navigation.ModalStack.Count - 2];
                if (nextPageRequest != null)
                {
                    var bindingView = nextPageRequest.BindingContext;
                    if (bindingView != null)
                    {
                        (bindingView as ViewModelBase)?.OnFocusedHanldeError();

                    }
                }
            }
            // 最後のモーダルを閉じる場合は、ナビゲーションスタックの最前面の画面に通知する
            else if (mainPage.Navigation.ModalStack.Count == 1 && mainPage.Navigation.NavigationStack.Count > 1)
            {
                (mainPage.Navigation.NavigationStack.Last().BindingContext as ViewModelBase)?.OnFocusedHanldeError();
            }
        }

        // The topmost modal page is removed only after the notification has been sent.
        await mainPage.Navigation.PopModalAsync(animated);

        await DoGCCollect();
    }

    /// <summary>
    /// 内部用
    /// </summary>
    /// <param name="animated"></param>
    /// <param name="aNonFocus"></param>
    /// <returns></returns>
    private async Task DoPop(bool animated, bool aNonFocus = true)
    {
        // Returns quietly when the root is not a TabbedPage.
        var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
        if (mainPage is null) return;

        // When aNonFocus is false, all notifications are skipped and only the pop and disposal
        // run.
        if (aNonFocus)
        {
            // More than two entries means a regular page will be uncovered. For example, in
            // [Tabbed, A, B] page A is notified; in [Tabbed, A] the tabbed page is the target
            // instead.
            if (mainPage.Navigation.NavigationStack.Count > 2)
            {
                var nextPageRequest = mainPage.Navigation.NavigationStack[mainPage.Navigation.NavigationStack.Count - 2];
                if (nextPageRequest != null)
                {
                    var bindingView = nextPageRequest.BindingContext;
                    if (bindingView != null)
                    {
                        (bindingView as ViewModelBase)?.OnFocusedHanldeError();
                    }
                }
            }
            else
            {
                // Returning to the tabbed page redraws its tab icons and re-initializes it with
                // the current flag.
                var bindingView = mainPage.BindingContext;
                if (bindingView != null)
                {
                    (bindingView as ViewModelBase)?.OnDrowTabIcon();

                    //ポップしたら前画面をリフレッシュ
                    if ((mainPage.BindingContext as ViewModelBase)?.ViewModelScreenId == (bindingView as ViewModelBase)?.ViewModelScreenId)
                    {
                        (mainPage.BindingContext as ViewModelBase)?.OnInitTab(_tabInitFlag);
                        // Clearing the flag means further returns to the tabbed page pass false
                        // until the next InternalNavigate re-arms it.
                        _tabInitFlag = false;
                    }
                }

                //戻る先が前のタブの一番上の場合は、ボタンの表示更新のために強制表示と
                if (mainPage.Navigation.NavigationStack.Count == 2)
                {
                    //タブと表示と連動していないので、ViewModelより画面再生のイベントを表示する
                    (mainPage.CurrentPage.BindingContext as ITabViewModelBase)?.TabPageFocused();
                }
            }
        }


        // The top page is captured before the pop so it can be disposed afterwards. If it is not a
        // ContentPageBase, as when only the TabbedPage remains, this throws before anything is
        // popped.
        var pendingRemovalPage = mainPage.Navigation.NavigationStack.Last() as ContentPageBase;
        if (pendingRemovalPage is null) throw new Exception("Invalid cast Exception");
        // The captured page is disposed only after PopAsync completes, so it is no longer
        // displayed.
        await mainPage.Navigation.PopAsync(animated);

        // notifying a page has been changed removal
        pendingRemovalPage.Dispose();

        // The collection follows disposal so the released page can be reclaimed.
        await DoGCCollect();
    }

    /// <summary>
    /// GC処理
    /// </summary>
    /// <returns></returns>
    private Task DoGCCollect()
    {
        // Runs on the thread pool. The second GC.Collect reclaims objects whose finalizers ran
        // during WaitForPendingFinalizers, which the first pass could only queue.
        return Task.Run(() =>
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        });
    }
    #endregion

    #region POPUP画面表示処理
    /// <summary>
    /// IDI情報選択画面
    /// </summary>
    /// <param name="aISelectViewDialog"></param>
    /// <param name="selectViewDialog"></param>
    /// <returns></returns>
    public Task ShowIDiInfoListPage(ISelectViewDialog aISelectViewDialog, ObservableCollection<SelectViewDialog> selectViewDialog)
    {
        // The popup opens only when the stack holds nothing but progress dialogs; otherwise the
        // request is dropped and a completed task is still returned.
        if (MopupService.Instance.PopupStack.Where(p => p is not ProgressDialogPage).Count() == 0) // baseViewModel側でshowLoadingPopUptを起動するときも最初にすでにpopupが起動しているかを確認している。
        {
            // Activator picks the popup's constructor from the argument array, so the page type
            // for this ID must accept the selection interface and the collection in that order.
            var alertDialog = System.Activator.CreateInstance(Vml.GetTPopUpPage("IDIINFOLIST"), new object[] { aISelectViewDialog, selectViewDialog }) as PopupPage;
            //　MopupService.Instance.PushAsyncはバインディングが無いとデッドロック状態にはならない　
            MopupService.Instance.PushAsync(alertDialog);
        }

        // PushAsync is not awaited, so the returned task completes at once, independent of when
        // the popup appears or closes.
        return Task.FromResult(true);
    }




    /// <summary>
    /// 障碍詳細情報の極詳細設定画面表示
    /// </summary> 
    /// <param name="errorHandlingCallBack"></param>
    /// <param name="aICommonErrorDialog"></param>　
    /// <param name="message"></param>
    /// <returns></returns>
    public Task ShowShogaishaInfoPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, int aUnderResultCode = 1)
    {
        // This popup and the next one are pushed with no check of what is already on the popup
        // stack.
        var alertDialog = System.Activator.CreateInstance(Vml.GetTPopUpPage("SHOGAISHAINFO"), new object[] { errorHandlingCallBack, aICommonErrorDialog, message, aUnderResultCode }) as PopupPage;
        //　MopupService.Instance.PushAsyncはバインディングが無いとデッドロック状態にはならない　
        MopupService.Instance.PushAsync(alertDialog);

        return Task.FromResult(true);
    }

    /// <summary>
    /// 処理停止/遅延停止入力画面表示
    /// </summary> 
    /// <param name="errorHandlingCallBack"></param>
    /// <param name="aICommonErrorDialog"></param>　
    /// <param name="message"></param>
    /// <returns></returns>
    public Task ShowSuspendOrDelayCautionInfoPage(Action errorHandlingCallBack, ICommonErrorDialog aICommonErrorDialog, string message, int aUnderResultCode = 1)
    {
        // Same constructor argument shape as the previous popup: callback, result interface,
        // message and result code.
        var alertDialog = System.Activator.CreateInstance(Vml.GetTPopUpPage("SUSPENDORDELAYCAUTIONINFO"), new object[] { errorHandlingCallBack, aICommonErrorDialog, message, aUnderResultCode }) as PopupPage;
        //　MopupService.Instance.PushAsyncはバインディングが無いとデッドロック状態にはならない　
        MopupService.Instance.PushAsync(alertDialog);

        return Task.FromResult(true);
    }

    /// <summary>
    /// エラー三連ポップアップ画面表示処理（共有）
    /// </summary>
    /// <param name="errorHandlingCallBack">エラー処理コールバック</param>
    /// <param name="aICommonErrorDialog">三連画面のリザルトを受け取るインタラフェース</param>
    /// <param name="aPopID">表示メッセージはポップアップｊによって異なる。マスタから帯</param>
    /// <param name="aUpBottunName">ボタン名</param>
    /// <param name="aUnderBottunName">ボタン名</param>
    /// <param name="aUpResultCode">受付側判別集値</param>
    /// <param name="aUnderResultCode">受付側判別集値（OK）</param>
    /// <returns></returns>
    public Task CommonErrorConfirmationPage(Action errorHandlingCallBack, string aPopID, ICommonErrorDialog aICommonErrorDialog, string message, string messageditial, string aUpBottunName = "", string aUnderBottunName = "", int aUpResultCode = 0, int aUnderResultCode = 1, string submessage = "", int pattern = 0, string aUrl = "")
    {
        // The argument array differs by popup ID, and Activator selects the constructor by the
        // number and types of the arguments, so each shape needs a matching constructor on the
        // page type.
        object[] objects;
        // This ID gets ten arguments, or eleven when a non-empty aUrl is appended at the end.
        if (aPopID == "COMERRB00")
        {
            if (string.IsNullOrEmpty(aUrl))
            {
                objects = new object[] { errorHandlingCallBack, aICommonErrorDialog, message, messageditial, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode, submessage, pattern }; 
            }
            else
            {
                // 画面コード定義書にないURLを設定した場合の対応
                objects = new object[] { errorHandlingCallBack, aICommonErrorDialog, message, messageditial, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode, submessage, pattern, aUrl };
            }
        }
        else if (aPopID == "COMERRB00")
        {
            objects = new object[] { errorHandlingCallBack, aICommonErrorDialog, message, messageditial, aUpBottunName, aUnderBottunName, aUpResultCode, aUnderResultCode, submessage, pattern };
        }
        else if (aPopID == "COMERRB02")
        {
            // ポップアップ画面コントロール中で特異的なケースだったので譚を割いて変更
            objects = new object[] { errorHandlingCallBack, aICommonErrorDialog, message, messageditial, aUpBottunName, aUnderResultCode, submessage, pattern};
        }
        else
        {
            // Any ID other than the two handled above gets six arguments, with no button names or
            // result codes, so those parameters are ignored for them.
            objects = new object[] { errorHandlingCallBack, aICommonErrorDialog, message, messageditial, submessage, pattern };
        }
        // The page type is looked up by the popup ID itself.
        var alertDialog = System.Activator.CreateInstance(Vml.GetTPopUpPage(aPopID), objects) as PopupPage;

        // The push is not awaited; the result reaches the caller later through aICommonErrorDialog
        // or the callback handed to the popup.
        MopupService.Instance.PushAsync(alertDialog);
        return Task.FromResult(true);
    }

    /// <summary>
    /// 外部ブラウザー表示
    /// </summary>
    /// <param name="aStrPageUrl"></param>
    /// <returns></returns>
    public async Task ExecuteLaunchExternalBrowserAsync(string aStrPageUrl)
    {
        // A null or empty URL throws before any browser call is made.
        if (string.IsNullOrEmpty(aStrPageUrl))
        {
            throw new Exception("Not Page URI !!");
        }

        // External mode opens the system browser outside the app.
        await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(aStrPageUrl, BrowserLaunchMode.External);
    }
    #endregion

    #region アプリライフサイクル

    /// <summary>
    /// アプリのスリープ通知（トップ画面についている画面）
    /// </summary>
    public void OnSleep()
    {
        // Unlike the other methods, the root is not cast to TabbedPage here. The topmost modal
        // page takes priority; otherwise the last page of the navigation stack is used, which is
        // the root itself when nothing is stacked above it.
        var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0];
        if (mainPage is not null)
        {
            var modalPages = mainPage.Navigation.ModalStack;
            if ( modalPages.Count > 0)
            {
                var foundPage = modalPages[modalPages.Count - 1];
                if (foundPage is not null)
                {
                    var foundVm = (ViewModelBase)foundPage.BindingContext;
                    // A view model that sets IsUnusedSleepNotification opts out and receives no
                    // call.
                    if (foundVm is not null && !foundVm.IsUnusedSleepNotification)
                    {
                        foundVm.OnSleep();
                    }
                }
            }
            else
            {
                // Reached only when no modal page is open.
                var stackPages = mainPage.Navigation.NavigationStack;
                if (stackPages.Count > 0)
                {
                    var foundPage = stackPages[stackPages.Count - 1];
                    if (foundPage is not null)
                    {
                        var foundVm = (ViewModelBase)foundPage.BindingContext;
                        if (foundVm is not null && !foundVm.IsUnusedSleepNotification)
                        {
                            foundVm.OnSleep();
                        }
                    }
                }
            }            
        }
    }

    /// <summary>
    /// アプリの再開通知（トップ画面についている画面）
    /// </summary>
    public void OnResume()
    {
        // Mirrors OnSleep, with IsUnusedResumeNotification as the opt-out flag.
        var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0];
        if (mainPage is not null)
        {
            var modalPages = mainPage.Navigation.ModalStack;
            if (modalPages.Count > 0)
            {
                var foundPage = modalPages[modalPages.Count - 1];
                if (foundPage is not null)
                {
                    var foundVm = (ViewModelBase)foundPage.BindingContext;
                    // A view model that sets IsUnusedResumeNotification opts out and receives no
                    // call.
                    if (foundVm is not null && !foundVm.IsUnusedResumeNotification)
                    {
                        foundVm.OnResume();
                    }
                }
            }
            else
            {
                var stackPages = mainPage.Navigation.NavigationStack;
                if (stackPages.Count > 0)
                {
                    var foundPage = stackPages[stackPages.Count - 1];
                    if (foundPage is not null)
                    {
                        var foundVm = (ViewModelBase)foundPage.BindingContext;
                        if (foundVm is not null && !foundVm.IsUnusedResumeNotification)
                        {
                            foundVm.OnResume();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 作業終了かどうかを判定する
    /// </summary>
    /// <returns></returns>
    public bool IsFinishTask()
    {
        // A root that is not a TabbedPage counts as not finished.
        var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
        if (mainPage is null) return false;

        var stackPagesRemainingNumber = mainPage.Navigation.NavigationStack.Count;
        var popupPagesRemainingNumber = MopupService.Instance.PopupStack.Count;

        // True only when the navigation stack holds nothing but the tabbed page and the Mopups
        // stack is empty; progress dialogs count too. For example, [Tabbed, A] gives false, and
        // [Tabbed] with one progress dialog open also gives false.
        if (stackPagesRemainingNumber > 1)
        {
            //終了しない（NavigationStack）
            return false;
        }
        else
        {
            if (popupPagesRemainingNumber != 0)
            {
                //終了しない（PopupStack）
                return false;
            }
        }

        return true;

    }

    /// <summary>
    /// 未読数更新
    /// </summary>
    public void UpdateUnreadBadge()
    {
        // Returns quietly when the root is not a TabbedPage.
        var mainPage = Application.Current.MainPage.Navigation.NavigationStack[0] as TabbedPage;
        if (mainPage is null) return;

        // The refresh is delegated to the tabbed page's view model, and nothing happens when it
        // has no binding context.
        var bindingView = mainPage.BindingContext;
        if (bindingView != null)
        {
            (bindingView as ViewModelBase)?.OnUpdateTabIcon();
        }
    }

    #endregion
}
