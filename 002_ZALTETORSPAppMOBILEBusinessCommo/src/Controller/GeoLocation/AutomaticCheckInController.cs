/*
 * Handles a geofence region entry. It finds the local check-in record for the region, deletes it,
 * and loads station and setting data into one shared model. It then runs a fixed chain of API
 * steps on a pool thread and, if every step succeeds, raises completion notifications. The
 * constructor fills the local data store with empty entries and builds the single model that every
 * call reuses. A semaphore makes calls take turns so they don't overwrite each other's model
 * fields. A cancel request only sets the model's flag, and only while a chain is marked as
 * running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client;
using ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation
{
    /// <summary>
    /// Automatic CheckIn Controller
    /// </summary>
    public class AutomaticCheckInController : IAutomaticCheckInController
    {
        /// <summary>
        /// NavigationService
        /// </summary>
        private INavigationService _navigationService;

        /// <summary>
        ///LogService
        /// </summary>
        private ILogService _logService { get; set; }

        /// <summary>
        /// LocalDataStore
        /// </summary>
        private ILocalDataStore _localDataStore { get; set; }

        /// <summary>
        /// LocalDataBase
        /// </summary>
        private ILocalDataBase _localDataBase { get; set; }

        /// <summary>
        ///BackCommunicationControler
        /// </summary>
        private IWebCommunicationControler _backcommunicationcontroler { get; set; }

        /// <summary>
        /// AutomaticCheckInModel
        /// </summary>
        private AutomaticCheckInModel automaticCheckInModel { get; set; }

        /// <summary>
        /// Runs one check-in at a time on the shared model
        /// </summary>
        private readonly SemaphoreSlim _checkInLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// IsCheckInWebCommunicationStatus
        /// </summary>
        public bool IsCheckInWebCommunicationStatus { get; set; }

        /// <summary>
        /// AutomaticCheckInController
        /// </summary>
        /// <param name="aNavigationService">NavigationService</param>
        /// <param name="alocalDataStore">LocalDataStore</param>
        /// <param name="aBackcommunicationcontroler">BackCommunicationControler</param>
        /// <returns>なし</returns>
        public AutomaticCheckInController(INavigationService aNavigationService, ILocalDataStore alocalDataStore, IWebCommunicationControler aBackcommunicationcontroler)
        {
            _navigationService = aNavigationService;
            _localDataStore = alocalDataStore;
            _backcommunicationcontroler = aBackcommunicationcontroler;
            // The log service and the local database are resolved through the navigation service,
            // while the store and communication controller come in as arguments.
            _logService = _navigationService.GetService<ILogService>();
            _localDataBase = _navigationService.GetService<ILocalDataBase>();
            // Runs before the model is constructed, so the store already holds an entry for each
            // type registered there when the model receives it.
            MakeLocalDataStore();
            // One model instance serves every region entry. Region entries close together share
            // its fields and its CancelFlag, so they are handled one at a time.
            automaticCheckInModel = new AutomaticCheckInModel(_navigationService, _backcommunicationcontroler, _localDataStore);
            ConsoleLog.WriteLine("new AutomaticCheckInController ");
        }

        /// <summary>
        /// CheckInWebCommunicationStart
        /// </summary>
        /// <param name="region">GeofenceRegion</param>
        /// <returns>なし</returns>
        /// <remarks>CheckIn WebCommunication Start</remarks>
        public async void CheckInWebCommunicationStart(GeofenceRegion region)
        {
            // The region's RequestIdKey is the only link to the check-in record; it is matched
            // against Identificationid below.
            ConsoleLog.WriteLine($"CheckInWebCommunicationStart GeofenceRegion RequestIdKey{region.RequestIdKey}");
            //Checkinoutmanage DBData
            var checkinoutmanageDB = _localDataBase.GetDataTable<Checkinoutmanage>()
            .Find(x => x.Identificationid.Equals(region.RequestIdKey));
            // When no record matches the region's key, nothing else happens: no lock is taken, no
            // API is called and no notification is raised.
            if (checkinoutmanageDB != null)
            {
                ConsoleLog.WriteLine($"CheckInWebCommunicationStart Checkinoutmanage DB\n " +
                $"Identificationid：{checkinoutmanageDB.Identificationid}\n " +
                $"Pnrref：{checkinoutmanageDB.Pnrref}\n " +
                $"Ekcd：{checkinoutmanageDB.Ekcd}\n " +
                $"Date：{checkinoutmanageDB.Date}\n " +
                $"Hckbn：{checkinoutmanageDB.Hckbn}\n " +
                $"ArmDate：{checkinoutmanageDB.ArmDate}\n " +
                $"Enddate：{checkinoutmanageDB.Enddate}\n " +
                $"GeofenceFlg：{checkinoutmanageDB.GeofenceFlg}\n " +
                $"Message：{checkinoutmanageDB.Message}\n " +
                $"Title：{checkinoutmanageDB.Title}");
                //GeofenceFlg 0 Checkin 1 CheckInCompletion


                try
                {
                    //Checkinoutmanage DB delete
                    var datasource = new List<Checkinoutmanage>();
                    // The record is deleted before the lock is taken and before any API call, so
                    // it is already gone even if the chain later fails or is cancelled.
                    datasource.Add(checkinoutmanageDB);
                    _localDataBase.Delete(datasource);
                }
                catch (Exception ex)
                {
                    // If the delete throws, the method returns at once and no station lookup, API
                    // call or notification follows.
                    ConsoleLog.WriteLine($"CheckInWebCommunicationStart CheckinoutmanageDB error:{ex.Message}");
                    return;
                }

                // A second region entry that arrives while a check-in is in progress has already
                // deleted its own record, and now waits here for the single slot.
                await _checkInLock.WaitAsync();
                try
                {
                //WebControllerInitialization
                WebControllerInitialization();
                //Appekekimst DBData
                var appekekimstDB = _localDataBase.GetDataTable<Appekekimst>()
                    .Where(item => item.Ekcd == checkinoutmanageDB.Ekcd &&
                    (item.Riyoukanoukubun == EnumProccessor.EnumToString(eRiyoukanoukubun.AllIncludingFreePoint) ||
                    item.Riyoukanoukubun == EnumProccessor.EnumToString(eRiyoukanoukubun.QrTarget))).ToList();

                if (appekekimstDB.Count > 0)
                {
                    // Only station rows with the record's station code and one of the two usage
                    // categories are kept. When several match, only the first is logged and used
                    // for the name; when none match, the name becomes an empty string.
                    ConsoleLog.WriteLine($"CheckInWebCommunicationStart Appekekimst DB\n " +
                    $"Ekhryknm：{appekekimstDB[0].Ekhryknm}\n " +
                    $"Ekcd：{appekekimstDB[0].Ekcd}\n " +
                    $"Riyoukanoukubun：{appekekimstDB[0].Riyoukanoukubun}\n " +
                    $"Rtcd：{appekekimstDB[0].Rtcd}\n " +
                    $"Eknk：{appekekimstDB[0].Eknk}");
                }
                //Remote name
                automaticCheckInModel.Ekhryknm = appekekimstDB.Count == 0 ? string.Empty : appekekimstDB[0].Ekhryknm;
                //Checkinoutmanage DB DATA
                automaticCheckInModel.checkinoutmanageData = checkinoutmanageDB;
                //DB Appekekiqrinfo
                automaticCheckInModel.AppekekiqrinfoData = _localDataBase.GetDataTable<Appekekiqrinfo>();
                //DataStore
                var localDataStore = (ILocalDataStore)_navigationService.GetService<ILocalDataStore>();
                //DTA221自動収受操作
                automaticCheckInModel.DtaBaifstData = localDataStore.GetDataStore<DtaBaifst>();
                //Use LocalDataStore GeoController GeofenceRegion 
                _localDataStore.SetDataStore(region);

                //AppSettings
                //自動チェックアウト完了タイトル
                automaticCheckInModel.CheckIinCompletionTitle =
                    localDataStore.GetDataStore<AppSettings>().GetAppSettingData("LocalPushNotificationTitle");
                //コメントマスタ
                automaticCheckInModel.CheckIinCompletionComment =
                    localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020047");

                //エラーリトライ回数
                automaticCheckInModel.RetryCount = 3;
                //再送信間隔
                automaticCheckInModel.RetransmissionInterval = 1000;
                //API通信する間隔(MS)
                automaticCheckInModel.CommunicationInterval = 1000;
                // The retry count of 3, the 1000 ms retransmission interval and the 1000 ms
                // communication interval above are written again on every call, because the model
                // is shared.
                Console.WriteLine($"CheckInWebCommunicationStart 1 thread id : {Thread.CurrentThread.ManagedThreadId}");
                //Start WebCommunication
                bool webCommunication = await Task.Run(() =>
                {
                    // Task.Run with a lambda returning Task<bool> unwraps to Task<bool>, so the
                    // await yields the chain's result. The five steps are called synchronously, so
                    // running them on the pool keeps them off the caller's thread.
                    return DoCheckInWebCommunicationStartAsync();
                });
                Console.WriteLine($"CheckInWebCommunicationStart webCommunication result : {webCommunication.ToString()}");
                // A false result, whether from a failed step or a stopped chain, skips both
                // notifications without any further logging.
                if (webCommunication)
                {
                    // The local push record is made first and the self check-out push is added
                    // second, both on the thread the await resumed on.
                    Console.WriteLine($"CheckInWebCommunicationStart 2 thread id : {Thread.CurrentThread.ManagedThreadId}");
                    //DB push Automatic
                    automaticCheckInModel.SendLocalPushFromAutomaticCheckInCompletion();
                    Console.WriteLine($"CheckInWebCommunicationStart 3 thread id : {Thread.CurrentThread.ManagedThreadId}");
                    //Local Push(Notification) Automatic
                    automaticCheckInModel.AddPushSelfCheckOut();
                    Console.WriteLine($"CheckInWebCommunicationStart 4 thread id : {Thread.CurrentThread.ManagedThreadId}");
                }
                }
                finally
                {
                    // Released in finally, so an exception in setup, settings parsing or the chain
                    // still frees the slot for the next queued entry.
                    _checkInLock.Release();
                }
            }
        }

        /// <summary>
        /// Geofence領域監視自動チェックインAPI通信キャンセル
        /// </summary>
        /// <returns>なし</returns>
        /// <remarks>CheckIn WebCommunication Cancel</remarks>
        public void CheckInWebCommunicationCancel()
        {
            // The flag is only raised between the start and end of
            // DoCheckInWebCommunicationStartAsync. At any other time, the request is logged and
            // dropped.
            if (IsCheckInWebCommunicationStatus)
            {
                // The model holds this flag, so it reaches whichever check-in currently owns the
                // model.
                automaticCheckInModel.CancelFlag = true;
            }
            else
            {
                ConsoleLog.WriteLine($"CheckInWebCommunicationCancel Status is false.");
            }
        }

        /// <summary>
        /// Do Automatic CheckIn WebCommunication Start
        /// </summary>
        /// <returns>Task boolean　You must return true if the communication is properly completed, and false if it is not.</returns>
        /// <remarks>CheckIn WebCommunication Start</remarks>
        private async Task<bool> DoCheckInWebCommunicationStartAsync()
        {
            ConsoleLog.WriteLine("DoCheckInWebCommunicationStartAsync Start");
            // The status is raised before the cancel flag is cleared, so there is a short window
            // in which a cancel is accepted and then wiped by the next line.
            IsCheckInWebCommunicationStatus = true;
            // Clearing the flag stops a cancel left over from an earlier run from halting this
            // one.
            automaticCheckInModel.CancelFlag = false;
            bool result = await CommunicationStartAsync();
            // Lowered only after the chain returns, so later cancel requests are ignored.
            IsCheckInWebCommunicationStatus = false;
            ConsoleLog.WriteLine("DoCheckInWebCommunicationStartAsync End");
            // Awaiting Task.FromResult completes at once and simply hands back the chain's result.
            return await Task.FromResult(result);
        }

        /// <summary>
        /// 予約一覧API通信
        /// </summary>
        /// <returns>Task bool</returns>
        /// <remarks>Communication Start</remarks>
        private async Task<bool> CommunicationStartAsync()
        {
            // AI-006
            if (automaticCheckInModel.AutomaticCheckInAi006() < 0)
            {
                // Each step returns an int, and only a negative value stops the chain; zero or
                // positive moves on. For example, if AI-421 returns -1, AI-428 and AI-520 are
                // never called and false is returned, so no notification is raised.
                ConsoleLog.WriteLine("CheckInWebCommunicationStart Communication Stopped AI-006");
                return await Task.FromResult(false);
            }

            // AI-426
            if (automaticCheckInModel.AutomaticCheckInAi426() < 0)
            {
                // A stop here means AI-006 has already run, because the steps always run in the
                // fixed order 006, 426, 421, 428, 520.
                ConsoleLog.WriteLine("CheckInWebCommunicationStart Communication Stopped AI-426");
                return await Task.FromResult(false);
            }

            // AI-421
            if (automaticCheckInModel.AutomaticCheckInAi421() < 0)
            {
                ConsoleLog.WriteLine("CheckInWebCommunicationStart Communication Stopped AI-421");
                return await Task.FromResult(false);
            }

            // AI-428
            if (automaticCheckInModel.AutomaticCheckInAi428() < 0)
            {
                ConsoleLog.WriteLine("CheckInWebCommunicationStart Communication Stopped AI-428");
                return await Task.FromResult(false);
            }

            // AI-520
            if (automaticCheckInModel.AutomaticCheckInAi520() < 0)
            {
                ConsoleLog.WriteLine("CheckInWebCommunicationStart Communication Stopped AI-520");
                return await Task.FromResult(false);
            }

            // Reached only when all five steps returned zero or more.
            ConsoleLog.WriteLine("CheckInWebCommunicationStart Communication Completed！");
            return await Task.FromResult(true);
        }



        /// <summary>
        /// Make LocalDataStore
        /// </summary>
        private void MakeLocalDataStore()
        {
            // Each registration adds a new, empty instance. Twelve types are added with
            // AddDataAndKeyStore and the last three with AddDataStore.
            _localDataStore.AddDataAndKeyStore<DtcIfdata>(new DtcIfdata());
            _localDataStore.AddDataAndKeyStore<DtdDvInfo>(new DtdDvInfo());
            _localDataStore.AddDataAndKeyStore<DtaSVDate>(new DtaSVDate());
            _localDataStore.AddDataAndKeyStore<DtuUser>(new DtuUser());
            _localDataStore.AddDataAndKeyStore<DtaRLInfo>(new DtaRLInfo());
            _localDataStore.AddDataAndKeyStore<DtaNadtil>(new DtaNadtil());
            _localDataStore.AddDataAndKeyStore<DtaNAHtry>(new DtaNAHtry());
            _localDataStore.AddDataAndKeyStore<DtaQrTicketInfo>(new DtaQrTicketInfo());
            _localDataStore.AddDataAndKeyStore<DtaQrTicketIssueInfo>(new DtaQrTicketIssueInfo());
            _localDataStore.AddDataAndKeyStore<DtaWebCheckinOut>(new DtaWebCheckinOut());
            _localDataStore.AddDataAndKeyStore<DtaQrTicketDeviceInfo>(new DtaQrTicketDeviceInfo());

            // The check-in/out result entry starts empty here.
            _localDataStore.AddDataAndKeyStore<DtaWebCheckinOutResult>(new DtaWebCheckinOutResult());

            _localDataStore.AddDataStore<EkinetSetting>(new EkinetSetting());
            _localDataStore.AddDataStore<AppSettings>(new AppSettings());
            // This empty region is later replaced by the actual region through SetDataStore inside
            // the locked section of CheckInWebCommunicationStart.
            _localDataStore.AddDataStore<GeofenceRegion>(new GeofenceRegion());
        }

        /// <summary>
        /// Web Controller Initialization
        /// </summary>
        private void WebControllerInitialization()
        {
            // Values are read from the store resolved through the navigation service and written
            // into the injected store. If both are the same object, the writes put the same values
            // back; otherwise the injected store receives copies of the device, user and settings
            // entries.
            ILocalDataStore localDataStore = (ILocalDataStore)_navigationService.GetService<ILocalDataStore>();
            //DtdDvInfo
            DtdDvInfo dtdDvInfo = localDataStore.GetDataStore<DtdDvInfo>();
            // Device info and user are copied on every call, so changes made elsewhere since the
            // last check-in are picked up.
            _localDataStore.SetDataStore(dtdDvInfo);
            //User
            DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();
            _localDataStore.SetDataStore(dtuUser);

            //EkinetSetting
            _localDataStore.SetDataStore<EkinetSetting>(localDataStore.GetDataStore<EkinetSetting>());

            //AppSetting
            _localDataStore.SetDataStore<AppSettings>(localDataStore.GetDataStore<AppSettings>());



            // The root URL comes from the "LoginURL" key of the setting entry, read again on every
            // call.
            string RootUrl = localDataStore.GetDataStore<EkinetSetting>().GetApiKeyAndValue("LoginURL");
            // double.Parse uses the current culture and throws on text that is not a number. Such
            // an exception escapes the locked section after the finally releases the semaphore.
            // For example, "30" becomes 30.0.
            double Timeout = double.Parse(localDataStore.GetDataStore<EkinetSetting>().GetApiKeyAndValue("Timeout"));

            // A new client info object replaces the controller's settings on every check-in, with
            // JSON content type and UTF-8 for requests and responses.
            _backcommunicationcontroler.SetWebClinentInfo(new WebClinentInfo()
            {
                RequestContentType = "application/json",
                RequestEncoding = "UTF-8",
                ResponseEncoding = "UTF-8",
                RootUrl = RootUrl,
                Timeout = Timeout,
                UserNumber = ""
            });
        }
    }
}
