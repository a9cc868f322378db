/*
 * Shows and hides one loading popup (ProgressDialogPage) on the Mopups popup stack from any
 * thread. ShowAsync and CloseAsync are moved onto the UI dispatcher when needed and serialized by
 * one semaphore, so a show and a close cannot interleave. ShowAsync pushes a dialog only when none
 * is already on the stack. Exceptions from either path are written to the error console and
 * swallowed, so the returned tasks complete normally. Other classes reuse the dispatcher lookup
 * and OnMainThread for their own UI-thread work.
 */
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;

namespace ZALTETOR.SPApp.MOBILE.Common.Base
{
    /// <summary>
    /// 通信中のローディング表示（ProgressDialogPage）の表示・非表示
    /// </summary>
    internal static class ActivityIndicator
    {
        //表示・非表示の排他
        private static readonly SemaphoreSlim Lock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// 表示されていなければ表示する
        /// </summary>
        public static Task ShowAsync()
        {
            return OnMainThreadAsync(async () =>
            {
                // The semaphore is held for the whole check-and-push, so two concurrent ShowAsync
                // calls cannot both see an empty stack and push two dialogs.
                await Lock.WaitAsync();
                try
                {
                    if (!MopupService.Instance.PopupStack.OfType<ProgressDialogPage>().Any())
                    {
                        await MopupService.Instance.PushAsync(new ProgressDialogPage(""), false);
                    }
                }
                finally
                {
                    Lock.Release();
                }
            });
        }

        /// <summary>
        /// 表示されていれば閉じる
        /// </summary>
        public static Task CloseAsync()
        {
            return OnMainThreadAsync(async () =>
            {
                await Lock.WaitAsync();
                try
                {
                    await CloseWithoutLockAsync();
                }
                finally
                {
                    Lock.Release();
                }
            });
        }

        /// <summary>
        /// 排他を取らずに閉じる
        /// </summary>
        public static async Task CloseWithoutLockAsync()
        {
            // The stack is copied with ToList so it is not enumerated while pages are removed from
            // it. Every ProgressDialogPage on the stack is removed, not only the top one.
            foreach (var page in MopupService.Instance.PopupStack.OfType<ProgressDialogPage>().ToList())
            {
                await MopupService.Instance.RemovePageAsync(page, false);
            }
        }

        /// <summary>
        /// UIスレッドで実行する（ディスパッチャーが無い場合はそのまま実行する）
        /// </summary>
        public static void OnMainThread(Func<Task> aAction)
        {
            // The task is discarded. It cannot fault because OnMainThreadAsync catches every
            // exception.
            _ = OnMainThreadAsync(aAction);
        }

        /// <summary>
        /// アプリのディスパッチャー（無い場合は null）
        /// </summary>
        public static IDispatcher FindDispatcher()
        {
            try
            {
                // Prefers the application's dispatcher. With no current application it falls back
                // to the calling thread's dispatcher, which may be null.
                return Application.Current?.Dispatcher ?? Dispatcher.GetForCurrentThread();
            }
            catch (InvalidOperationException)
            {
                // ディスパッチャーが見つからない場合に Dispatcher は例外を投げる
                return Dispatcher.GetForCurrentThread();
            }
        }

        private static async Task OnMainThreadAsync(Func<Task> aAction)
        {
            try
            {
                var dispatcher = FindDispatcher();
                // With no dispatcher, or when the caller is already on the dispatcher's thread,
                // the action runs inline on the caller.
                if (dispatcher != null && dispatcher.IsDispatchRequired)
                {
                    await dispatcher.DispatchAsync(aAction);
                }
                else
                {
                    await aAction();
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ActivityIndicator " + ex);
            }
        }
    }
}
