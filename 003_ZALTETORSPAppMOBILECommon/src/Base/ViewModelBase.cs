/*
 * Base for view models that dispatch UI commands by string key, gate repeated button presses,
 * start initial processing on a page's first appearance and manage one child view at a time.
 * Buttons bind to ExecuteCommand with a key as CommandParameter. That path looks in the button
 * table first, while ViewModelSelfEvent prefers the self-event table. Both paths log faults from
 * the registered functions instead of rethrowing them. Apart from navigationService, the services
 * arrive through settable properties. Lifecycle hooks are virtual no-ops; the HanldeError wrappers
 * log exceptions and call SystemAlertDialogAsync. Dispose detaches page events and empties the
 * command tables.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;

namespace ZALTETOR.SPApp.MOBILE.Common.Base
{
    /// <summary>
    /// ビューモデルの基底クラス
    /// 文字列キーのコマンドテーブル（ボタン用・自己イベント用）、画面表示開始、子画面切り替え、
    /// ライフサイクル通知を提供する。
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region メンバ変数
        //ボタンコマンドテーブル（XAMLのCommandParameterで呼ばれる）
        private readonly Dictionary<string, Func<Task>> _commandFunctionTableBtn = new Dictionary<string, Func<Task>>();

        //自己イベントテーブル（ViewModelSelfEventで呼ばれる）
        private readonly Dictionary<string, Func<Task>> _commandFunctionTable = new Dictionary<string, Func<Task>>();

        //コマンドごとの最終実行時刻（連打防止）
        private readonly Dictionary<string, DateTime> _commandExecuteTime = new Dictionary<string, DateTime>();

        //ボタン処理実行中
        private int _buttonExecuting;

        //性能測定用の開始時刻
        private DateTime _performanceStart = DateTime.Now;

        //生成時のフラグ
        protected bool aFlag;

        /// <summary>
        /// Backing field for PageIsVisible. It starts false, so the back key is consumed until
        /// InitializeCommunicationCompleted sets it.
        /// </summary>
        private bool _pageIsVisible;

        private bool _isPageEnable = true;

        /// <summary>
        /// The page whose Appearing event is hooked. Changing it through the context setter moves
        /// the handler with it.
        /// </summary>
        private Page _context;

        //初期処理を開始済み
        private bool _isInitialProcessingStarted;
        #endregion

        #region サービス
        public ILocalDataStore localDataStore { get; set; }

        public ILocalDataBase localDataBase { get; set; }

        public ILogService logService { get; set; }

        public IWebCommunicationControler webCommunicationControlera { get; set; }

        public INavigationService navigationService { get; set; }
        #endregion

        #region 画面情報
        /// <summary>
        /// 画面ID
        /// </summary>
        public string ViewModelScreenId { get; set; }

        /// <summary>
        /// 画面（ページ）
        /// 遷移後すぐに表示する画面（NavigateModalViewAsync 等）は、最初の表示時に初期処理を開始する。
        /// </summary>
        public Page context
        {
            get => _context;
            set
            {
                // Unhooking the old page first keeps exactly one subscription, even when the same
                // page is assigned twice. It also stops a replaced page from starting this view
                // model's initial processing.
                if (_context != null) _context.Appearing -= OnContextAppearing;
                _context = value;
                if (_context != null) _context.Appearing += OnContextAppearing;
            }
        }

        /// <summary>
        /// 子画面（子画面のビューモデルでは自分のビュー、親では表示中の子ビュー）
        /// </summary>
        public View viewContext { get; set; }

        /// <summary>
        /// 子画面のサブID
        /// </summary>
        public int childSubId { get; set; }

        /// <summary>
        /// 親画面のビューモデル
        /// </summary>
        public ViewModelBase parenVm { get; set; }

        /// <summary>
        /// 表示中の子画面のビューモデル
        /// </summary>
        public ViewModelBase childVm { get; set; }

        /// <summary>
        /// 画面遷移中（初期通信が終わったら画面を表示する）
        /// </summary>
        public bool IsPageTransfar { get; set; }

        /// <summary>
        /// trueの場合、アプリのスリープ通知を受けない
        /// </summary>
        public bool IsUnusedSleepNotification { get; set; }

        /// <summary>
        /// trueの場合、アプリの再開通知を受けない
        /// </summary>
        public bool IsUnusedResumeNotification { get; set; }

        /// <summary>
        /// 画面表示可否（初期処理が終わったらtrue）
        /// </summary>
        public bool PageIsVisible
        {
            get => _pageIsVisible;
            set
            {
                // Raises PropertyChanged on every set, even when the value is unchanged.
                _pageIsVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 画面操作可否
        /// </summary>
        public bool IsPageEnable
        {
            get => _isPageEnable;
            set
            {
                _isPageEnable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ボタン・ジェスチャーのコマンド（パラメータはコマンドテーブルのキー）
        /// </summary>
        public ICommand ExecuteCommand { get; }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">遷移サービス</param>
        /// <param name="aFlag">フラグ</param>
        public ViewModelBase(INavigationService navigationService, bool aFlag = false)
        {
            this.navigationService = navigationService;
            this.aFlag = aFlag;
            // The parameter is converted with ToString, so a null parameter yields a null key,
            // which is logged as not found.
            ExecuteCommand = new Command(aParam => ExecuteCommandFunction(aParam?.ToString()));
        }

        #region コマンドテーブル
        /// <summary>
        /// ボタン処理を登録する
        /// </summary>
        protected void AddCommandFunctionTableBtn(string aKey, Func<Task> aFunction)
        {
            // Indexer assignment: registering an existing key replaces its function instead of
            // throwing.
            _commandFunctionTableBtn[aKey] = aFunction;
        }

        /// <summary>
        /// 自己イベント処理を登録する
        /// </summary>
        protected void AddCommandFunctionTable(string aKey, Func<Task> aFunction)
        {
            _commandFunctionTable[aKey] = aFunction;
        }

        /// <summary>
        /// 自己イベントを実行する（自己イベントテーブル、無ければボタン用テーブルを引く。最初のawaitまでは呼び出し元のスレッドで同期的に動く）
        /// </summary>
        public void ViewModelSelfEvent(string aKey)
        {
            // Example: if key K is in both tables, this call runs the self-event entry, while
            // ExecuteCommand runs the button entry.
            if (aKey != null && (_commandFunctionTable.TryGetValue(aKey, out var function) || _commandFunctionTableBtn.TryGetValue(aKey, out function)))
            {
                Run(aKey, function);
            }
            else
            {
                ConsoleLog.WriteLine("ViewModelSelfEvent not found : " + aKey);
            }
        }

        /// <summary>
        /// コマンド実行（ボタン用テーブル、無ければ自己イベントテーブルを引く）
        /// </summary>
        private void ExecuteCommandFunction(string aKey)
        {
            if (aKey != null && _commandFunctionTableBtn.TryGetValue(aKey, out var function))
            {
                Run(aKey, function);
            }
            else
            {
                // Falls back to the self-event lookup, which also checks the button table and logs
                // when neither table has the key.
                ViewModelSelfEvent(aKey);
            }
        }

        private void Run(string aKey, Func<Task> aFunction)
        {
            Task task;
            try
            {
                // Exceptions thrown before the function's first await surface here and are logged.
                // The command is not retried.
                task = aFunction();
            }
            catch (Exception ex)
            {
                LogException(aKey, ex);
                return;
            }
            // Later faults are logged by a continuation that runs only when the task faults, with
            // the task's AggregateException. A null task is ignored.
            task?.ContinueWith(t => LogException(aKey, t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        private void LogException(string aKey, Exception ex)
        {
            var message = "ID[" + ViewModelScreenId + "] command [" + aKey + "] " + ex;
            ConsoleLog.WriteLine(message);
            logService?.LogError(message);
        }

        /// <summary>
        /// ボタン処理を包む：実行中は他のボタン処理を受け付けない（二度押し防止）
        /// </summary>
        protected Func<Task> ExecButtonFunction(Func<Task> aFunction)
        {
            return async () =>
            {
                // Atomically switches the shared flag from 0 to 1. If any function wrapped here is
                // already running in this view model, the press is dropped, not queued.
                if (Interlocked.CompareExchange(ref _buttonExecuting, 1, 0) != 0)
                {
                    ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "] button skip");
                    return;
                }
                try
                {
                    await aFunction();
                }
                finally
                {
                    // The flag is reset in finally so a throwing handler does not block every
                    // later button.
                    Interlocked.Exchange(ref _buttonExecuting, 0);
                }
            };
        }

        /// <summary>
        /// 引数付きのボタン処理を包む（Command&lt;T&gt;用）
        /// </summary>
        protected Action<T> ExecButtonFunction<T>(Func<T, Task> aFunction)
        {
            // The call goes through Run with the argument type's name as its log key, so its
            // faults are logged rather than lost.
            return aArg => Run(typeof(T).Name, ExecButtonFunction(() => aFunction(aArg)));
        }

        /// <summary>
        /// 同じコマンドが指定秒数以内に実行されていなければ true（連打防止）
        /// </summary>
        protected bool IsExecuteCommand(string commandName, double intervalSec = 0.5)
        {
            // Example with the default 0.5 seconds: a call at 0 s returns true. One at 0.3 s
            // returns false without updating the stored time, and one at 0.6 s returns true again.
            // Each command name has its own time.
            lock (_commandExecuteTime)
            {
                var now = DateTime.Now;
                if (_commandExecuteTime.TryGetValue(commandName, out var last) && (now - last).TotalSeconds < intervalSec)
                {
                    ConsoleLog.WriteLine(" button skip :" + commandName);
                    return false;
                }
                _commandExecuteTime[commandName] = now;
                return true;
            }
        }
        #endregion

        #region 画面表示
        /// <summary>
        /// 初期通信終了（表示開始処理に移る）
        /// </summary>
        /// <param name="isSuccess">通信結果</param>
        /// <param name="isCommComplete">通信完了</param>
        public void InitializeCommunicationCompleted(bool isSuccess = false, bool isCommComplete = false)
        {
            ConsoleLog.WriteLine("InitializeCommunicationCompleted ID[" + ViewModelScreenId + "] " + isSuccess + " " + isCommComplete + " IsPageTransfar " + IsPageTransfar);
            // The close is not awaited. The two parameters are only logged.
            _ = ActivityIndicator.CloseAsync();
            PageIsVisible = true;

            // The flag is cleared before the view is created, so a second call does not bind the
            // view again.
            if (IsPageTransfar && navigationService != null && context != null)
            {
                IsPageTransfar = false;
                ActivityIndicator.OnMainThread(async () => await navigationService.CreateBindViewAsync(this));
            }
        }

        /// <summary>
        /// 子画面を切り替える
        /// </summary>
        /// <param name="aViewID">子画面のビューID</param>
        protected void SwitchChildView(string aViewID)
        {
            // The previous child view model is disposed before the new view is created.
            ClearPropertyChildView();
            viewContext = navigationService.CreateChildView(aViewID);
            // Null when the created view is null or not bound to a ViewModelBase; in that case no
            // parent link is set.
            childVm = viewContext?.BindingContext as ViewModelBase;
            if (childVm != null)
            {
                childVm.parenVm = this;
            }
        }

        /// <summary>
        /// 表示中の子画面を破棄する
        /// </summary>
        protected void ClearPropertyChildView()
        {
            childVm?.Dispose();
            childVm = null;
            viewContext = null;
        }

        /// <summary>
        /// エンティティのプロパティを解放する（参照型をnullにする）
        /// </summary>
        protected void ClearProperty(object entity)
        {
            if (entity == null) return;
            foreach (var property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only writable properties with public setters and no index parameters are
                // touched.
                if (!property.CanWrite || property.SetMethod?.IsPublic != true || property.GetIndexParameters().Length > 0) continue;
                // Example: int Count is kept, while int? Age and string Name become null.
                if (property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null) continue;
                try
                {
                    property.SetValue(entity, null);
                }
                catch (Exception ex)
                {
                    // A failing setter is logged, and the loop moves on to the next property.
                    ConsoleLog.WriteLine("ClearProperty " + property.Name + " " + ex.Message);
                }
            }
        }

        /// <summary>
        /// システムエラーダイアログ
        /// </summary>
        protected virtual Task SystemAlertDialogAsync(string aErrorCd = "8032")
        {
            // The base version only logs the code and screen ID and shows nothing.
            logService?.LogError("System Error[" + aErrorCd + "] ID[" + ViewModelScreenId + "]");
            return Task.CompletedTask;
        }
        #endregion

        #region 性能測定
        protected void PerformanceMeasurementDebugWriteLine([CallerMemberName] string aName = null)
        {
            var now = DateTime.Now;
            // Logs the time since the previous mark, then makes now the new mark. For example, 250
            // ms after PerformanceMeasurementCommandButton it prints 250ms.
            ConsoleLog.WriteLine($"Performance {ViewModelScreenId} {aName} : {now:yyyy-MM-dd HH:mm:ss:ffff} ({(now - _performanceStart).TotalMilliseconds}ms)");
            _performanceStart = now;
        }

        protected void PerformanceMeasurementCommandButton(string aName)
        {
            // Resets the mark so the next PerformanceMeasurementDebugWriteLine measures from this
            // button press.
            _performanceStart = DateTime.Now;
            ConsoleLog.WriteLine($"Performance {ViewModelScreenId} button {aName} : {_performanceStart:yyyy-MM-dd HH:mm:ss:ffff}");
        }
        #endregion

        #region ライフサイクル
        public virtual Task InitializeAsync(object navigationData)
        {
            return Task.CompletedTask;
        }

        public virtual Task InitialProcessingStartAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// 初期処理開始（例外はシステムエラーダイアログにする）
        /// </summary>
        public async Task InitialProcessingStartAsyncHanldeError()
        {
            // Set before awaiting, so OnContextAppearing will not start initial processing again,
            // even if this run fails.
            _isInitialProcessingStarted = true;
            try
            {
                await InitialProcessingStartAsync();
            }
            catch (Exception ex)
            {
                LogException(nameof(InitialProcessingStartAsync), ex);
                // The exception is not rethrown; in this base class the dialog call only logs.
                await SystemAlertDialogAsync();
            }
        }

        /// <summary>
        /// 戻るキー（trueで戻る処理を止める）
        /// </summary>
        public virtual bool OnBackKeyPressed()
        {
            return true;
        }

        /// <summary>
        /// 戻るキー（画面表示前は受け付けない。例外はシステムエラーダイアログにする）
        /// </summary>
        public bool OnBackKeyPressedHanldeError()
        {
            // Until the page is visible, the back key is consumed, so the user cannot leave during
            // initial loading.
            if (!PageIsVisible) return true;
            try
            {
                return OnBackKeyPressed();
            }
            catch (Exception ex)
            {
                LogException(nameof(OnBackKeyPressed), ex);
                _ = SystemAlertDialogAsync();
                // A failing handler also consumes the back key.
                return true;
            }
        }

        public virtual void OnFocused()
        {
        }

        public void OnFocusedHanldeError()
        {
            try
            {
                OnFocused();
            }
            catch (Exception ex)
            {
                LogException(nameof(OnFocused), ex);
                _ = SystemAlertDialogAsync();
            }
        }

        public virtual void OnAppearing(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 画面の最初の表示時、初期処理が未開始なら開始する
        /// </summary>
        private void OnContextAppearing(object sender, EventArgs e)
        {
            // Runs on every Appearing but starts processing only once; later appearances do
            // nothing here.
            if (!_isInitialProcessingStarted)
            {
                _ = InitialProcessingStartAsyncHanldeError();
            }
        }

        public virtual void OnDisappearing(object sender, EventArgs e)
        {
        }

        public virtual void OnSleep()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnInitTab(bool aFlag)
        {
        }

        public virtual void OnDrowTabIcon()
        {
        }

        public virtual void OnUpdateTabIcon()
        {
        }

        public virtual void Dispose()
        {
            // Removes handlers from the page so it no longer references this view model. The
            // context property itself stays set.
            if (context != null)
            {
                context.Appearing -= OnAppearing;
                context.Disappearing -= OnDisappearing;
                context.Appearing -= OnContextAppearing;
            }
            // After clearing, ExecuteCommand and ViewModelSelfEvent only log not found.
            _commandFunctionTable.Clear();
            _commandFunctionTableBtn.Clear();
            parenVm = null;
        }
        #endregion

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
