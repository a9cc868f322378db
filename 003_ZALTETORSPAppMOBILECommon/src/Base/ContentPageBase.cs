/*
 * Base page that, once InitializAddNewPageEvent has been called, routes the hardware back key to
 * the bound ViewModelBase. The view model's return value decides whether default back navigation
 * is cancelled. OnBackButtonCommand forwards the same call through the app dispatcher and ignores
 * its result. Dispose disposes the view model and clears BindingContext so the page no longer
 * references it.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Common.Base
{
    /// <summary>
    /// 画面（ページ）の基底クラス
    /// 戻るキーをビューモデルに渡し、破棄時にビューモデルを解放する。
    /// </summary>
    public class ContentPageBase : ContentPage, IDisposable
    {
        //戻るキーをビューモデルに渡すか
        private bool _isBackEventEnabled;

        /// <summary>
        /// 子画面として生成するビューの型
        /// </summary>
        public Type[] ChildViewInstanceType { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ContentPageBase()
        {
        }

        /// <summary>
        /// 画面を保持する場合の初期化（戻るキーをビューモデルに渡す）
        /// </summary>
        public void InitializAddNewPageEvent()
        {
            _isBackEventEnabled = true;
        }

        /// <summary>
        /// 戻るキー押下時（ビューモデルが戻る処理を決める）
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Without the flag or a ViewModelBase binding context, the platform's default back
            // handling applies.
            if (_isBackEventEnabled && BindingContext is ViewModelBase vm)
            {
                return vm.OnBackKeyPressedHanldeError();
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// 戻るキーの処理をUIスレッドでビューモデルに渡す
        /// </summary>
        protected Task OnBackButtonCommand()
        {
            var dispatcher = ActivityIndicator.FindDispatcher();
            // With no dispatcher the view model is called directly on the current thread.
            if (dispatcher == null)
            {
                (BindingContext as ViewModelBase)?.OnBackKeyPressedHanldeError();
                return Task.CompletedTask;
            }
            return dispatcher.DispatchAsync(() =>
            {
                (BindingContext as ViewModelBase)?.OnBackKeyPressedHanldeError();
            });
        }

        /// <summary>
        /// 破棄（ビューモデルも破棄する）
        /// </summary>
        public virtual void Dispose()
        {
            ConsoleLog.WriteLine("ContentPageBase Dispose " + GetType().Name);
            (BindingContext as ViewModelBase)?.Dispose();
            // Cleared after disposing so later bindings or back-key presses find no view model.
            BindingContext = null;
        }
    }
}
