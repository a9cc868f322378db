/*
 * Counts down a fixed period in one-second ticks and reports each tick to a callback on the UI
 * thread. SetUpTimerAsync creates or reuses a System.Timers.Timer, attaches OnTimerEvent and
 * stores the callback. StartTimerAsync then starts the timer. StopTimerAsync disposes it and
 * clears the reference, so setup must run again before the next start. Each tick subtracts one
 * second, and when the remaining time reaches zero the tick is flagged as expired and the count
 * restarts from the full period.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Timer
{
    /// <summary>
    /// タイマーコントローラー
    /// </summary>
    public class TimerController
    {
        /// <summary>
        /// Value in milliseconds, used both as the tick period and as the amount subtracted on each
        /// tick.
        /// </summary>
        private const int TIMER_INTERVAL = 1000; //タイマーの刻み時間(1000 = 1s)
        private System.Timers.Timer _timer = null;
        /// <summary>
        /// Static, so a single lock is shared by every TimerController instance.
        /// </summary>
        private static object _lockObj = new object();
        private Action<TimerEventArgs> _timerEvent;
        /// <summary>
        /// Full period in milliseconds, fixed at construction; _expireTimeCalc counts down from
        /// this value.
        /// </summary>
        private readonly int _expireTime; // 有効期限
        private int _expireTimeCalc; // 計算用

        /// <summary>
        /// Takes minutes: the default of 5 gives 5 × 60 × 1000 = 300000 ms. Values above 35791
        /// minutes overflow int.
        /// </summary>
        public TimerController(int expiredTime = 5) // 5分
        {
            // 有効期限をミリセカンドで計算
            _expireTime = expiredTime * 60 * TIMER_INTERVAL;

            // 初期化
            Init();
        }

        /// <summary>
        /// タイマーの準備
        /// 内部にタイマーを作成し、タイマーイベントを登録する
        /// </summary>
        /// <returns>true:成功, false:失敗</returns>
        public async Task<bool> SetUpTimerAsync(Action<TimerEventArgs> callBack)
        {
            ConsoleLog.WriteLine("[Timer] SetUpTimerAsync()");

            var taskRet = await Task.Run(() =>
            {
                ConsoleLog.WriteLine("set up timer.");
                lock(_lockObj) {
                    if (_timer == null) {
                        _timer = new System.Timers.Timer();
                    }

                    _timer.AutoReset = true; // タイマーを繰り返すか
                    _timer.Interval = TIMER_INTERVAL; // タイマーイベントの発火間隔
                    // Removing the handler before adding it keeps a reused timer from calling
                    // OnTimerEvent twice per tick, which would subtract two seconds each time.
                    _timer.Elapsed -= OnTimerEvent;
                    _timer.Elapsed += OnTimerEvent; // タイマーイベントの登録

                    // Replaces any earlier callback, since only one is held.
                    _timerEvent = callBack;
                }
                return true;
            });

            // 初期化
            Init();

            ConsoleLog.WriteLine("[Timer] SetUpTimerAsync() taskRet = " + taskRet.ToString());
            return taskRet;
        }

        /// <summary>
        /// 現在有効になっているタイマーを再スタートする
        /// </summary>
        /// <returns>true:成功, false:失敗</returns>
        public async Task<bool> StartTimerAsync()
        {
            ConsoleLog.WriteLine("[Timer] StartTimerAsync()");

            var taskRet = await Task.Run(() =>
            {
                lock(_lockObj) {
                    ConsoleLog.WriteLine("start timer.");
                    // Requires SetUpTimerAsync first, because _timer is null before setup and
                    // after StopTimerAsync. The remaining time is not reset here, so a restart
                    // continues the earlier countdown.
                    _timer.Enabled = true; // タイマーを有効化
                    _timer.Start();
                }
                return true;
            });

            ConsoleLog.WriteLine("[Timer] StartTimerAsync() taskRet = " + taskRet.ToString());

            return taskRet;
        }

        /// <summary>
        /// 現在有効になっているタイマーを終了する
        /// </summary>
        /// <returns>true:成功, false:失敗</returns>
        public async Task<bool> StopTimerAsync()
        {
            ConsoleLog.WriteLine("[Timer] StopTimerAsync()");

            var taskRet = await Task.Run(() =>
            {
                ConsoleLog.WriteLine("finalize timer.");
                lock(_lockObj) {
                    if(_timer == null) {
                        ConsoleLog.WriteLine("timer is null. noting to do.");
                        // Returns false only when no timer exists, for example on a second stop in
                        // a row.
                        return false;
                    }

                    _timer.Stop(); // タイマーを停止
                    _timer.Enabled = false; // タイマーを無効化
                    _timer.Dispose();
                    _timer.Close();
                    // Clearing the field lets the next SetUpTimerAsync build a fresh timer.
                    _timer = null;
                }
                return true;
            });

            ConsoleLog.WriteLine("[Timer] StopTimerAsync() taskRet = " + taskRet.ToString());

            return taskRet;
        }

        /// <summary>
        /// Restores the countdown to the full period; it runs from the constructor and after each
        /// SetUpTimerAsync.
        /// </summary>
        private void Init()
        {
            // 内部データの初期化
            _expireTimeCalc = this._expireTime;
        }

        /// <summary>
        /// タイマーイベント
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">タイマーイベント引数</param>
        private void OnTimerEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            ConsoleLog.WriteLine("[Timer] OnTimerEvent signaltime = " + e.SignalTime.ToString());

            // Runs on a thread-pool thread, outside _lockObj. Starting from 300000, the first tick
            // leaves 299000, which is shown as "04:59".
            _expireTimeCalc -= TIMER_INTERVAL;

            TimeSpan ts = TimeSpan.FromMilliseconds(_expireTimeCalc);
            ConsoleLog.WriteLine(ts.ToString(@"mm\:ss"));
            ConsoleLog.WriteLine("OnTimerEvent TimeSpan = " + ts.ToString());

            var args = new TimerEventArgs();
            args.TimerExpired = false;

            // The mm format shows only the minutes part (0–59), so a period of an hour or more
            // drops its hour digit.
            args.CountDownTimeString = ts.ToString(@"mm\:ss");

            // For a 5-minute period, the 300th tick reaches 0. That tick reports "00:00" with
            // TimerExpired true and resets the count, so the next tick shows "04:59" again.
            if (0>=this._expireTimeCalc)
            {
                ConsoleLog.WriteLine("OnTimerEvent Time is Expired !!!");
                _expireTimeCalc = _expireTime;

                // タイムアウトしたらその情報をEventArgsに持たせる
                args.TimerExpired = true;
            }

            // Dispatch runs the callback on the UI thread instead of the timer's thread.
            Application.Current.Dispatcher.Dispatch(() =>
            {
                _timerEvent?.Invoke(args); // 登録されたイベントを実行
            });
        }
    }

    /// <summary>
    /// タイマーのイベントアルグメント
    /// </summary>
    public class TimerEventArgs : EventArgs
    {
        /// <summary>
        /// カウントダウンのタイムに入る文字列(mm:ss)
        /// </summary>
        public string CountDownTimeString { get; set; }

        /// <summary>
        /// タイマーの有効期限
        /// </summary>
        public bool TimerExpired { get; set; }
    }
}
