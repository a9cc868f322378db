/*
 * Builds the main tabbed page, gives its view model the app's navigation service and local stores,
 * then starts the view model's initialization on a background thread. On each tab change it
 * disables the page for half a second, resets the "subviewid" preference unless the tab at index 2
 * is shown, stores the index on the view model, and forwards the tab event when that tab's view
 * model is a TopViewModelBase.
 */
using Microsoft.Maui.Platform;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Main.Controler;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS006;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102;

namespace ZALTETOR.SPApp.MOBILE.Main.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : CustomTabbedPage
    {
        MainPageViewModel iVm;

        public MainPage()
        {
            InitializeComponent();
            this.CurrentPageChanged += (CurrentPageHasChanged);

            var iNaviService = Microsoft.Maui.Controls.Application.Current is App app ? app.NavigationService : null;
            iVm = new MainPageViewModel(iNaviService,false);
            BindingContext = iVm;

            // The stores are assigned before the background initialization starts, so
            // InitializeAsync can see them.
            iVm.localDataStore = Microsoft.Maui.Controls.Application.Current is App app2 ? app2.localDataStore : null;
            iVm.localDataBase = Microsoft.Maui.Controls.Application.Current is App app3 ? app3.localDataBase : null;

            Task.Run(() =>
            {
                return iVm.InitializeAsync(null);
            });
			Preferences.Set("subviewid", "0");
		}

        void CurrentPageHasChanged(object sender, EventArgs e)
        {
            (sender as TabbedPage).IsEnabled = false;

            var timer = Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);

            // Declared as null first so the lambda can refer to itself and unsubscribe.
            EventHandler tick = null;
            tick = (s, a) =>
            {
                timer.Stop();
                // Unsubscribing stops a later restart of the timer from running this handler
                // again.
                timer.Tick -= tick;

                (sender as TabbedPage).IsEnabled = true;
            };

            timer.Tick += tick;
            timer.Start();

            // 現在のページのIndexを取得
            TabbedPage tp = (TabbedPage)sender;
            var current = Children.IndexOf(tp.CurrentPage);
            // Only the tab at index 2 keeps its "subviewid"; every other tab resets it to "0".
            if (current != 2)
            {
                Preferences.Set("subviewid", "0");
            }

            iVm.NowIndex = current;

            // 非同期処理をここ(Javaスレッド)で行うと、うまく処理が行われないので、
            // 同期的に行うために、タブイベントをここ(Javaスレッド)で実行する。本当はもっと下層でやれれば
            // そうしたかったが、これが一番よさそうだった。
            if ((Microsoft.Maui.Controls.Application.Current is App app ? app.NavigationService : null).GetTabPageObject(current) is TopViewModelBase vm)
            {
                iVm.OnTapTabEvent(current, vm.TabEventFlag);
                vm.OnTabAppearing(sender, e);
            }
        }
    }
}
