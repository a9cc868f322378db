/*
 * Raises a one-shot expiry event for a monitor ID after a set delay. The constructor fixes the ID.
 * StartExpirationDateMonitoring starts a timer on the application dispatcher, and the timer's
 * first tick stops it, detaches its handler and raises ExpirationDateMonitoringEvent with the ID
 * and the current time. Dispose only clears the subscribers, so a pending tick still fires but
 * reaches no handler.
 */
using Microsoft.Maui.Dispatching;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation
{
    #region GeolocationMonitor
    /// <summary>
    /// GeoLocationの監視用クラス
    /// </summary>
    public class  GeolocationMonitor : IDisposable
    {
        public bool IsStarted { get; set; }

        public string MonitorAutomaticCheckInID { get; private set; }

        public event EventHandler<GeolocationControllerEventArgs>? ExpirationDateMonitoringEvent;

        public GeolocationMonitor(string aGeofenceID)
        {
            this.MonitorAutomaticCheckInID = aGeofenceID;
        }

        public void StartExpirationDateMonitoring(TimeSpan aTimeSpan)
        {
            //ここではTickとして実行させたいメソッドを呼んでいる。
            ConsoleLog.WriteLine("[GeolocationMonitor] GeolocationMonitor ID："+ MonitorAutomaticCheckInID
                                 + " Set TimSpan :"+ aTimeSpan.ToString(@"d\.hh\:mm\:ss"));
            this.IsStarted = true;
            var Timer = Application.Current!.Dispatcher.CreateTimer();
            Timer.Interval = aTimeSpan;
            // Declared as null first so the lambda can refer to itself and unsubscribe on the
            // first tick.
            EventHandler? handler = null;
            handler = (s, e) =>
            {
                Timer.Stop();
                Timer.Tick -= handler;

                //--- ④　Monitorの有効期限が切れたことを通知する.
                var eventArgs = new GeolocationControllerEventArgs();
                eventArgs.MonitoringID = this.MonitorAutomaticCheckInID;
                eventArgs.Time = DateTime.Now;
                OnExpirationDateMonitoring(eventArgs);
            };
            Timer.Tick += handler;
            Timer.Start();
        }

        protected virtual void OnExpirationDateMonitoring(GeolocationControllerEventArgs e)
        {
            // Copied to a local so that a subscriber removed between the null check and the call
            // cannot leave a null delegate.
            EventHandler<GeolocationControllerEventArgs>? handler = ExpirationDateMonitoringEvent;
            handler?.Invoke(this, e);
        }

        public void Dispose()
        {            
            ExpirationDateMonitoringEvent = null;
        }
    }
    #endregion
}
