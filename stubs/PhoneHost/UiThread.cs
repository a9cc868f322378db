// Stand-in for the phone's UI thread (the platform's main looper): one thread that runs queued work,
// a MAUI dispatcher and dispatcher timers over it, and a SynchronizationContext so that awaits
// started on the UI thread come back to it. Not part of the app.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace PhoneHost;

/// <summary>The phone's UI thread: a queue of work run one item at a time.</summary>
public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    private readonly BlockingCollection<Action> _queue = new();
    private readonly Thread _thread;
    private long _lastWork = Environment.TickCount64;
    private int _pending;
    private bool _hostRead;

    /// <summary>Raised on the UI thread for an exception that escaped queued work (a crash on a phone).</summary>
    public event Action<Exception> Unhandled;

    public UiThread()
    {
        _thread = new Thread(Run) { IsBackground = true, Name = "phone-ui" };
        _thread.Start();
    }

    public bool IsUiThread => Thread.CurrentThread == _thread;

    /// <summary>Milliseconds since the UI thread last ran work; 0 while work is queued.</summary>
    public long IdleMs => Volatile.Read(ref _pending) > 0 ? 0 : Environment.TickCount64 - Interlocked.Read(ref _lastWork);

    private void Run()
    {
        SetSynchronizationContext(this);
        foreach (var work in _queue.GetConsumingEnumerable())
        {
            try { work(); }
            catch (Exception e) { Unhandled?.Invoke(e); }
            finally
            {
                if (!_hostRead) Interlocked.Exchange(ref _lastWork, Environment.TickCount64);
                _hostRead = false;
                Interlocked.Decrement(ref _pending);
            }
        }
    }

    public void Enqueue(Action work)
    {
        // Once the phone is switched off (Stop), the app's late work (awaits, timers) is dropped.
        if (_queue.IsAddingCompleted) return;
        Interlocked.Increment(ref _pending);
        try { _queue.Add(work); }
        catch (InvalidOperationException) { Interlocked.Decrement(ref _pending); }
    }

    /// <summary>Switches the phone off: the queued and later work of its app is not run.</summary>
    public void Stop()
    {
        _queue.CompleteAdding();
        while (_queue.TryTake(out _)) Interlocked.Decrement(ref _pending);
    }

    /// <summary>Runs <paramref name="func"/> on the UI thread and waits for its result.</summary>
    public T Invoke<T>(Func<T> func)
    {
        if (IsUiThread) return func();
        ObjectDisposedException.ThrowIf(_queue.IsAddingCompleted, this);
        var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Enqueue(() => { try { tcs.SetResult(func()); } catch (Exception e) { tcs.SetException(e); } });
        return tcs.Task.GetAwaiter().GetResult();
    }

    public void Invoke(Action action) => Invoke(() => { action(); return 0; });

    /// <summary>Like Invoke, for the phone's own reads (the screen reader): they don't count as the app's work in IdleMs.</summary>
    public T Read<T>(Func<T> func) => IsUiThread ? func() : Invoke(() => { _hostRead = true; return func(); });

    // SynchronizationContext
    public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));
    public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
    public override SynchronizationContext CreateCopy() => this;

    // IDispatcher
    public bool IsDispatchRequired => !IsUiThread;
    public bool Dispatch(Action action) { Enqueue(action); return true; }
    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        _ = Task.Delay(delay).ContinueWith(_ => Enqueue(action));
        return true;
    }
    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    // IDispatcherProvider: every thread sees the one UI dispatcher, as MAUI's elements expect.
    public IDispatcher GetForCurrentThread() => this;

    private sealed class UiTimer : IDispatcherTimer
    {
        private readonly UiThread _ui;
        private Timer _timer;
        public UiTimer(UiThread ui) => _ui = ui;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning { get; private set; }
        public event EventHandler Tick;

        public void Start()
        {
            _timer?.Dispose();
            IsRunning = true;
            var period = IsRepeating ? Interval : Timeout.InfiniteTimeSpan;
            _timer = new Timer(_ => _ui.Dispatch(() =>
            {
                if (!IsRunning) return;
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, period);
        }

        public void Stop()
        {
            IsRunning = false;
            _timer?.Dispose();
            _timer = null;
        }
    }
}
