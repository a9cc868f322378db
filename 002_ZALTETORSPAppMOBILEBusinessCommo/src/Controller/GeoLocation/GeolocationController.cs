/*
 * Finds nearby stations in the local database by distance, schedules local notifications from
 * entry records, registers and removes geofences through the platform geofence service, and
 * fetches the device position once or twice to derive a speed. Geofence setup and teardown both
 * read the Checkinoutmanage and Appekekiqrinfo tables. SetGeolocation registers a region and
 * starts an expiry monitor kept in _gcataskList, and either a geofence hit or that monitor's
 * expiry leads back to RemoveGeolocation. Position fetches run on a background task and share
 * _cts, _estatus, _location and one stored callback. That callback is posted to the
 * synchronization context captured by the public entry method.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Geofence;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Func;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Storage;
using System.Threading;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;

/// <summary>
/// GPS情報確認コントローラ [BAMH50511]
/// </summary>
public class GeolocationController : IGeolocationController
{
  #region enumrator

  /// <summary>
  /// GPS取得状態
  /// </summary>
  public enum EAccuracy
  {
    Default = 0,   // デフォルトの精度を使用します。プラットフォームに依存します
    Lowest = 1,   // 最も低い精度。最も低いエネルギー使用量になります
    Low = 2,   // ロー精度。低エネルギー使用量
    Medium = 3,   // 中精度。（＝低エネルギー使用量）50m
    High = 4,   // 高精度。高エネルギー使用量
    Best = 5,    // 位置情報が提供する最高精度。デバイスの他のアプリケーションの消費電力に対して最も高いエネルギー使用量となります。10m 
  }

  /// <summary>
  /// GPS状態取得
  /// </summary>
  public enum EStatusType
  {
    /// <summary>
    /// GetCurrentLocation and CalculationMovingSpeed set StatsBusy before the background fetch
    /// starts. A successful fetch turns it into StatsNone, while an error value set by GetLocations
    /// stays in place.
    /// </summary>
    StatsBusy = -1,    // 位置情報取得中
    StatsNone = 0,     // 位置情報取得完了
    PseudoPosition = 1,     // 位置情報が擬似的に設定された位置にある
    NotSupported = 2,       // 機能がサポートされていない
    NotEnabled = 3,     // 機能が有効になっていない
    NoPermission = 4,     // アプリの権限がない
    UnableGetlocation = 5      // 位置情報が取得できない
  }

  #endregion

  #region フィールド

  /// <summary>
  /// Used only to resolve IAutomaticCheckInController when a geofence reports a hit.
  /// </summary>
  private ZALTETOR.SPApp.MOBILE.Common.Services.INavigationService _navigationService;
  /// <summary>
  /// Lookups written with ?. treat a null database as "record not found". GetQrInfoCheckList and
  /// LoadGeolocation dereference it with !, so they throw instead.
  /// </summary>
  private readonly ILocalDataBase? localDataBase;
  private readonly ILogService logService;
  private readonly ILocalDataStore localDataStore;
  /// <summary>
  /// Best until ELocationAccuracy changes it; each GetLocations call reads the current value
  /// through _geolocationAccuracy when it builds its request.
  /// </summary>
  private EAccuracy _eAccuracy = EAccuracy.Best;
  /// <summary>
  /// Maps each named value to the MAUI accuracy of the same name; Default and any unlisted numeric
  /// value fall to GeolocationAccuracy.Default.
  /// </summary>
  private GeolocationAccuracy _geolocationAccuracy
  {
    get
    {

      switch (_eAccuracy)
      {
        case EAccuracy.Lowest:
          return GeolocationAccuracy.Lowest;
        case EAccuracy.Low:
          return GeolocationAccuracy.Low;
        case EAccuracy.Medium:
          return GeolocationAccuracy.Medium;
        case EAccuracy.High:
          return GeolocationAccuracy.High;
        case EAccuracy.Best:
          return GeolocationAccuracy.Best;
        default:
          return GeolocationAccuracy.Default;
      }
    }
  }

  private string EAccuracyTostring => _eAccuracy switch {
    EAccuracy.Lowest => "Lowest",
    EAccuracy.Low => "Low",
    EAccuracy.Medium => "Medium",
    EAccuracy.High => "High",
    EAccuracy.Best => "Best",
    _ => "Default"
  };

  private string EStatusTostring => _estatus switch {
    EStatusType.StatsBusy => "StatsBusy",
    EStatusType.StatsNone => "StatsNone",
    EStatusType.PseudoPosition => "PseudoPosition",
    EStatusType.NotSupported => "NotSupported",
    EStatusType.NotEnabled => "NotEnabled",
    EStatusType.NoPermission => "NoPermission",
    EStatusType.UnableGetlocation => "UnableGetlocation",
    _ => "other"
  };

  private EStatusType _estatus;
  /// <summary>
  /// Only one callback is held, so a later GetCurrentLocation or CalculationMovingSpeed call
  /// replaces it even while an earlier fetch is still running.
  /// </summary>
  private Action _callbackaction;
  /// <summary>
  /// Shared by both fetch paths. GetLocations replaces it with a fresh source for every platform
  /// request, and CancelCurrentLocation cancels it and clears it.
  /// </summary>
  private CancellationTokenSource? _cts;
  /// <summary>
  /// Captured from the caller's thread so the callback runs there; when the caller has no current
  /// context, the last captured one is kept.
  /// </summary>
  private SynchronizationContext _locationContext;
  /// <summary>
  /// One GeolocationMonitor per ID registered through SetMonitoringGeolocation;
  /// RemoveMonitoringGeolocation disposes it and takes it out of the list.
  /// </summary>
  private List<GeolocationMonitor> _gcataskList = new List<GeolocationMonitor>();
  /// <summary>
  /// Fallback in minutes when the end date has already passed, unless the GeofenceExpiration app
  /// setting parses as an integer.
  /// </summary>
  private const int EXPIRATION_DURATION = 15;    //デフォルトの有効期限範囲【分】
  /// <summary>
  /// Seconds, turned into the request timeout with TimeSpan.FromSeconds in GetLocations.
  /// </summary>
  private int locationTimeOut = 20;
  /// <summary>
  /// Starts as an empty Location so CurrentLocation and Speed have an object to read before the
  /// first fix.
  /// </summary>
  private Location _location = new Location();
  /// <summary>
  /// チェックインフラグ
  /// </summary>
  public const int CHECKIN_FLAG = 0;
  /// <summary>
  /// チェックアウトフラグ
  /// </summary>
  public const int CHECKOUT_FLAG = 1;

  #endregion

  #region constructor

  /// <summary>
  /// コンストラクタ
  /// </summary>
  /// <param name="navigationService">ナビゲショーンサービス</param>
  /// <param name="aLocalDataBase">ローカルDBコントローラ</param>
  /// <param name="aLocalDataStore">ローカルストアコントローラ</param>
  /// <param name="alogService">ログサービス</param>
  public GeolocationController(ZALTETOR.SPApp.MOBILE.Common.Services.INavigationService navigationService, ILocalDataBase aLocalDataBase, ILocalDataStore aLocalDataStore, ILogService alogService)
  {
    _navigationService = navigationService;
    localDataBase = aLocalDataBase;
    logService = alogService;
    localDataStore = aLocalDataStore;
    // Initializes the platform geofence service on every construction, before any geofence is
    // added or removed.
    DependencyService.Get<IGeofenceService>().Initialize();
  }

  #endregion

  #region 位置情報取得

  /// <summary>
  /// ードアウトばん号（QR_INDEX）⇒乗車券情報（QR_INFO）情報最も近い位置情報を取得する
  /// </summary>
  /// <param name="aLocation">現在地</param>
  /// <param name="aFlag">0:CHECKIN　1:CHECKOUT</param>
  /// <returns>最も近い位置情報</returns>
  public List<Appekekiqrinfo> GetQrInfoCheckList(Location aLocation, int aFlag)
  {
    // 位置情報を使用して物理的な距離を計算する
    Dictionary<Appekekiqrinfo, double> beast = new Dictionary<Appekekiqrinfo, double>();
    // Reads the whole table and tests each row. A null database throws here because of the !
    // dereference.
    List<Appekekiqrinfo> datable = localDataBase!.GetDataTable<Appekekiqrinfo>();
    DateTime sttime = DateTime.Now;

    // 指定座標から半径rm以内の位置はソート済みすう配にして返却
    foreach (Appekekiqrinfo info in datable)
    {
      //２つの経緯点の距離を求める(m)
      double dis = Location.CalculateDistance(new Location((double)info.Eklatitude, (double)info.Eklongitude), aLocation, DistanceUnits.Kilometers) * 1000;
      // CHECKIN_FLAG (0) selects the check-in radius; any other value, not only CHECKOUT_FLAG,
      // selects the check-out radius. Example: CalculateDistance returns 0.35 km, so dis is 350 m,
      // which qualifies against a 500 m radius.
      int compare = aFlag == CHECKIN_FLAG ? info.Ekradiuscheckin : info.Ekradiuscheckout;
      //駅が指定座標から半径rm以内かどうか
      if (dis <= compare)
      {
        try
        {
          // Keys are the row objects, so Add throws only when the same row object is added twice;
          // the exception is logged and the loop carries on.
          beast.Add(info, dis);
        }
        catch (Exception e)
        {
          ConsoleLog.WriteLine("GetQrInfoCheckList exception:" + e.ToString());
          ConsoleLog.WriteLine(@"Ekcd:" + info.Ekcd);
        }

        //ドアnoとekcdの組み合わせが駅マスタに存在しない場合あり
        Appekekimst? st = localDataBase?.GetDataTable<Appekekimst>().Find(x => x.Ekcd.Contains(info.Ekcd));
        // The row is already in the distance map before this lookup, so a missing master entry
        // only skips the log lines below. The lookup takes the first master row whose Ekcd
        // contains this row's Ekcd.
        if (st == null)
        {
          ConsoleLog.WriteLine("[GeolocationController] Ekcd is not found from Appekekimst. Ekcd:" + info.Ekcd);
          continue;
        }

        ConsoleLog.WriteLine("[GeolocationController] GetQrInfoCheckList Add List.");
        ConsoleLog.WriteLine(@"駅コード      :" + info.Ekcd);
        ConsoleLog.WriteLine(@"駅名          :" + st?.Eknk);
        ConsoleLog.WriteLine(@"緯度          :" + info.Eklatitude.ToString());
        ConsoleLog.WriteLine(@"経度          :" + info.Eklongitude.ToString());
        ConsoleLog.WriteLine(@"2点間の距離(m):" + dis.ToString());
        ConsoleLog.WriteLine(@"半径(m)       :" + compare.ToString());
      }
    }
    // Ascending by metres, so the first element is the nearest station inside its own radius; an
    // empty list means no row qualified.
    var result = beast.OrderBy(i => i.Value);
    List<Appekekiqrinfo> retlist = new List<Appekekiqrinfo>();
    foreach (var result1 in result)
    {
      retlist.Add(result1.Key);
    }
    beast.Clear();
    DateTime endTime = DateTime.Now;
    ConsoleLog.WriteLine("[GeolocationController] GetQrInfoCheckList Count: " + datable.Count().ToString() + " Time : " + (endTime - sttime).ToString());
    return retlist;
  }
  #endregion

  #region 位置情報を使用した自動チェックインアウト

  /// <summary>
  /// 指定IDのエントリーレコードを取得し、その日付を抽出。
  /// 指定時間前にバックグラウンドで動作する位置情報を登録する。
  /// </summary>
  /// <param name="aId"></param>
  public void ReservationRegistration(string aId)
  {
    // Each guard below logs and returns without scheduling anything: an empty ID, no matching
    // Checkinoutmanage row (also when the database is null), a missing server date, or either date
    // failing the yyyyMMddHHmmss format.
    if (string.IsNullOrEmpty(aId))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration!  Non ID");
      return;
    }
    Checkinoutmanage? checkinoutmanage = localDataBase?.GetDataTable<Checkinoutmanage>().Find(x => x.Identificationid.Equals(aId));
    if (checkinoutmanage == null)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] is Failed. Non DB");
      return;
    }
    string title = checkinoutmanage.Title;                                                  //タイトル
    string message = checkinoutmanage.Message;                                              //メッセージ
    string reserveNumber = checkinoutmanage.Pnrref;                                         //予約番号
    DtaSVDate? dtasvdate = localDataStore.GetDataStore<DtaSVDate>();                        //サーバー現在日時
    if (string.IsNullOrEmpty(dtasvdate?.SvDate))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] is Failed. Non SvDate");
      return;
    }
    DateTime nowTime = DateTime.Now;
    DateTime svTime = DateTime.Now;

    //serverDate
    try
    {
      // nowTime holds the parsed stored server time, which is the base for the delay; svTime below
      // holds the parsed ArmDate target.
      nowTime = DateTime.ParseExact(dtasvdate?.SvDate, "yyyyMMddHHmmss", null);
    }
    catch (Exception)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] SvDate is Failed. ");
      return;
    }
    //arrivalDate
    try
    {
      svTime = DateTime.ParseExact(checkinoutmanage.ArmDate, "yyyyMMddHHmmss", null);
    }
    catch (Exception)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] ArmDate is Failed. ");
      return;
    }
    //　アラーム（通知）をセットする日付を決める。　戻り値：　離陸時刻から、基準日時までの分数
    long hour = GetAlarmTime(svTime, nowTime);           //(離陸時間-基準日時)の分
    ConsoleLog.WriteLine("DependencyService.Get<INotificationService>().SetBoardingInfoNotification() :" +
                        "\n Title   :" + title +
                        "\n Message :" + message +
                        "\n ID      :" + checkinoutmanage.Identificationid +
                        "\n Minutes :" + hour);
    DependencyService.Get<INotificationService>().SetBoardingInfoNotification(title, message, reserveNumber, checkinoutmanage.Hckbn, checkinoutmanage.Identificationid, hour);
  }

  /// <summary>
  /// 指定IDのエントリーレコードを取得し、その日付を抽出。
  /// 指定時間前にチェックイン検知起動の通知を登録する。
  /// </summary>
  /// <param name="aId"></param>
  public void CheckinReservationRegistration(string aId)
  {
    // Uses the same guards as ReservationRegistration. The station row for the entry's Ekcd must
    // also exist, because its coordinates and geofence radius go into the notification payload.
    if (string.IsNullOrEmpty(aId))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration!  Non ID");
      return;
    }
    Checkinoutmanage? checkinoutmanage = localDataBase?.GetDataTable<Checkinoutmanage>().Find(x => x.Identificationid.Equals(aId));
    // Here the station row is matched with Equals on Ekcd, while SetGeolocation and
    // RemoveGeolocation match with Contains.
    Appekekiqrinfo? eqrInfo = localDataBase?.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Equals(checkinoutmanage?.Ekcd));
    if (checkinoutmanage == null || eqrInfo == null)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] is Failed. Non DB");
      return;
    }
    string title = checkinoutmanage.Title;                                                  //タイトル
    string message = checkinoutmanage.Message;                                              //メッセージ
    DtaSVDate? dtasvdate = localDataStore.GetDataStore<DtaSVDate>();                        //サーバー現在日時
    if (string.IsNullOrEmpty(dtasvdate?.SvDate))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] is Failed. Non SvDate");
      return;
    }
    DateTime nowTime = DateTime.Now;
    DateTime svTime = DateTime.Now;

    //serverDate
    try
    {
      nowTime = DateTime.ParseExact(dtasvdate?.SvDate, "yyyyMMddHHmmss", null);
    }
    catch (Exception)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] SvDate is Failed. ");
      return;
    }
    //arrivalDate
    try
    {
      svTime = DateTime.ParseExact(checkinoutmanage.ArmDate, "yyyyMMddHHmmss", null);
    }
    catch (Exception)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] ArmDate is Failed. ");
      return;
    }
    //　アラーム（通知）をセットする日付を決める。　戻り値：　離陸時刻から、基準日時までの分数
    long second = GetAlarmTime(svTime, nowTime);           //(離陸時間-基準日時)の分
    ConsoleLog.WriteLine("DependencyService.Get<INotificationService>().CheckinReservationRegistration() :" +
                        "\n Title   :" + title +
                        "\n Message :" + message +
                        "\n ID      :" + checkinoutmanage.Identificationid +
                        "\n Minutes :" + second);
    // The keys are plain strings read on the receiving side, so each name must stay in step with
    // that reader. Coordinates and radius are sent as ToString text.
    Dictionary<string, string> data = new Dictionary<string, string>()    //GeofenceTrigger.cs参照
            {
                { "notice_title",title },
                { "notice_message",message },
                { "notice_pnrRef",checkinoutmanage.Pnrref },
                { "notice_latitude",eqrInfo.Eklatitude.ToString() },
                { "notice_longitude",eqrInfo.Eklongitude.ToString() },
                { "notice_radius",eqrInfo.Ekradiusgeofence.ToString() },
                { "notice_departure_date",checkinoutmanage.Date },
            };

    DependencyService.Get<INotificationService>().SetBoardingInfoCheckinNotification(data, checkinoutmanage.Identificationid, second);
  }

  /// <summary>
  /// 指定IDのエントリーレコードを取得し、その日付を抽出。
  /// 指定時間前にチェックアウト検知起動の通知を登録する。
  /// </summary>
  /// <param name="aId"></param>
  public void CheckoutReservationRegistration(string aId)
  {
    // Works like CheckinReservationRegistration without the station lookup; its payload carries
    // only title, message and reservation number.
    if (string.IsNullOrEmpty(aId))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration!  Non ID");
      return;
    }
    Checkinoutmanage? checkinoutmanage = localDataBase?.GetDataTable<Checkinoutmanage>().Find(x => x.Identificationid.Equals(aId));
    if (checkinoutmanage == null)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] is Failed. Non DB");
      return;
    }
    string title = checkinoutmanage.Title;                                                  //タイトル
    string message = checkinoutmanage.Message;                                              //メッセージ
    DtaSVDate? dtasvdate = localDataStore.GetDataStore<DtaSVDate>();                        //サーバー現在日時
    if (string.IsNullOrEmpty(dtasvdate?.SvDate))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] is Failed. Non SvDate");
      return;
    }
    DateTime nowTime = DateTime.Now;
    DateTime svTime = DateTime.Now;
    //serverDate
    try
    {
      nowTime = DateTime.ParseExact(dtasvdate?.SvDate, "yyyyMMddHHmmss", null);
    }
    catch (Exception)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] SvDate is Failed. ");
      return;
    }
    //arrivalDate
    try
    {
      svTime = DateTime.ParseExact(checkinoutmanage.ArmDate, "yyyyMMddHHmmss", null);
    }
    catch (Exception)
    {
      ConsoleLog.WriteLine("[GeolocationController] Not Registration! ID[" + aId + "] ArmDate is Failed. ");
      return;
    }
    //　アラーム（通知）をセットする日付を決める。　戻り値：　離陸時刻から、基準日時までの分数
    long second = GetAlarmTime(svTime, nowTime);           //(離陸時間-基準日時)の分
    ConsoleLog.WriteLine("DependencyService.Get<INotificationService>().CheckinReservationRegistration() :" +
                        "\n Title   :" + title +
                        "\n Message :" + message +
                        "\n ID      :" + checkinoutmanage.Identificationid +
                        "\n Minutes :" + second);

    Dictionary<string, string> data = new Dictionary<string, string>()    //GeofenceTrigger.cs参照
      {
          { "notice_title",title },
          { "notice_message",message },
          { "notice_pnrRef",checkinoutmanage.Pnrref }
      };
    DependencyService.Get<INotificationService>().SetBoardingInfoCheckoutNotification(data, checkinoutmanage.Identificationid, second);
  }

  /// <summary>
  /// 　アラーム（通知）をセットする時間を決める。　戻り値：　離陸時刻から、基準日時まで、アラームを表示する分数
  /// 　基準時刻を過ぎている場合、Minus(-1)値を返却
  /// </summary>
  /// <param name="art">離陸時刻</param>
  /// <param name="svt">基準日時</param>
  /// <returns>離陸時刻から、基準日時まで、アラームを表示する分数</returns>
  private long GetAlarmTime(DateTime art, DateTime svt)
  {
    // -1 is the "already past" result returned when art is not later than svt.
    long ret = -1;
    if (art > svt)
    {
      // The cast truncates partial minutes: 90.9 minutes becomes 90. art equal to svt skips this
      // branch and returns -1.
      ret = (long)(art - svt).TotalMinutes;
    }
    return ret;
  }

  /// <summary>
  /// 指定された予約を削除する
  /// </summary>
  /// <param name="aId">予約ID</param>
  public void UnRegisterReservation(string aId)
  {
    // Cancels the notification only when a Checkinoutmanage row with this ID exists; the row
    // itself is left untouched.
    if (string.IsNullOrEmpty(aId))
    {
      ConsoleLog.WriteLine("[GeolocationController] UnRegisterReservation id is NullOrEmpty");
      return;
    }
    ConsoleLog.WriteLine("[GeolocationController] UnRegisterReservation　ID:" + aId);

    //ローカルDBからnullなら削除せずにreturnする
    Checkinoutmanage? st = localDataBase?.GetDataTable<Checkinoutmanage>().Find(x => x.Identificationid.Equals(aId));
    if (st == null)
    {
      ConsoleLog.WriteLine("[GeolocationController] UnRegisterReservation No DB in Identificationid:" + aId);
      return;
    }

    //ローカル通知の通知キャンセル
    DependencyService.Get<INotificationService>().UnRegisterLocalNotification(aId);

    ConsoleLog.WriteLine("[GeolocationController] Update local DB. id:" + aId);
  }
  #endregion

  #region ジオフェンス

  /// <summary>
  ///　ジオフェンス起動パラメーター　Load
  /// </summary>
  public void LoadGeolocation()
  {
    //バックグラウンドで動作している位置情報機能をすべて削除する。
    List<Checkinoutmanage> list = localDataBase!.GetDataTable<Checkinoutmanage>();
    // For every entry it removes the geofence and expiry monitor and cancels the notification,
    // leaving the rows in place. Each RemoveGeolocation call also calls StopMonitorLocation, once
    // per entry.
    if (list.Count != 0)
    {
      foreach (Checkinoutmanage cc in list)
      {
        RemoveGeolocation(cc.Identificationid);

        //通知する予約を削除
        UnRegisterReservation(cc.Identificationid);
      }
    }
  }

  /// <summary>
  /// ジオフェンス起動パラメーター　Set
  /// </summary>
  /// <param name="aIdentificationid">指定IDのエントリーレコード</param>
  /// <exception cref="ArgumentException"></exception>
  /// <exception cref="NotFoundTableException"></exception>
  /// <exception cref="NotPermissionException"></exception>
  public void SetGeolocation(string aIdentificationid)
  {
    //Androidの場合、位置情報(バックグラウンド)の権限確認
    if (!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
    {
      ConsoleLog.WriteLine("[GeolocationController] SetGeolocation() Unauthorized BackgroundLocationPermission.");
      // Permission is checked first, so a missing background permission throws before the ID is
      // even validated.
      throw new NotPermissionException(NotPermissionException.NOT_PERMISSION_BACKGROUND_LOCATION);
    }

    if (string.IsNullOrEmpty(aIdentificationid))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not SetGeolocation! ID[" + aIdentificationid + "] is Null or Empty.");
      throw new ArgumentException("ID[" + aIdentificationid + "] is Null or Empty.");
    }

    // The lookup compares the whole ID, so only the entry with exactly this ID matches.
    Checkinoutmanage? info = localDataBase?.GetDataTable<Checkinoutmanage>().Find(x => x.Identificationid.Equals(aIdentificationid));
    if (info is null)
    {
      //対象エントリーがない場合は既にGeolocation(位置情報を使用した自動チェックイン/アウト)が設定されており機能している。
      ConsoleLog.WriteLine("[GeolocationController] Not SetGeolocation! ID[" + aIdentificationid + "] is Not Found in Checkinoutmanage Table. ");
      throw new NotFoundTableException("ID[" + aIdentificationid + "]" + NotFoundTableException.NOTFOUND_TABLE_CHCKINOUTMANAGE);
    }

    // Takes the first Appekekiqrinfo row whose Ekcd contains the entry's Ekcd, so a shorter code
    // can match a longer one.
    Appekekiqrinfo? qrinfo = localDataBase?.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Contains(info.Ekcd));
    if (qrinfo is null)
    {
      //対象エントリーがない場合は既にGeolocation(位置情報を使用した自動チェックイン/アウト)が設定されており機能している。
      ConsoleLog.WriteLine("[GeolocationController] Not SetGeolocation! EKCD[" + info.Ekcd + "] is Not Found in Appekekiqrinfo Table.");
      throw new NotFoundTableException("EKCD[" + info.Ekcd + "]" + NotFoundTableException.NOTFOUND_TABLE_APPEKEKIQRINFO);
    }

    // Enddate is asserted non-null. It is also passed to SetMonitoringGeolocation, which parses it
    // as yyyyMMddHHmmss.
    GeofenceRegion snapshot =
      new GeofenceRegion(aIdentificationid, (double)qrinfo.Eklatitude, (double)qrinfo.Eklongitude, (float)qrinfo.Ekradiusgeofence, info.Enddate!);
    ConsoleLog.WriteLine("DependencyService.Get<INotificationService>().SetGeolocation() :" +
                          "\n RequestIdKey :" + snapshot.RequestIdKey +
                          "\n Latitude     :" + snapshot.Latitude.ToString() +
                          "\n Longitude    :" + snapshot.Longitude.ToString() +
                          "\n Radius       :" + snapshot.Radius.ToString() +
                          "\n Enddate      :" + snapshot.Enddate);
    List<GeofenceRegion> regions = new List<GeofenceRegion>();
    regions.Add(snapshot);
    // The list holds only this entry, and CllbacktGeolocatio receives the region when the service
    // reports on it. The call is made without await, so monitoring starts and the expiry timer is
    // set straight after it.
    DependencyService.Get<IGeofenceService>().AddGeofencesAsync(regions, this.CllbacktGeolocatio);
    //バックグラウンドで動作している位置情報機能を起動させる。
    DependencyService.Get<IGeofenceService>().StartMonitorLocation();

    //有効期限チェック処理の起動
    SetMonitoringGeolocation(aIdentificationid, info.Enddate!);
  }

  /// <summary>
  /// ジオフェンスから検知起動
  /// </summary>
  /// <param name="region">検知したジオフェンス情報</param>
  private void CllbacktGeolocatio(GeofenceRegion region)
  {
    ConsoleLog.WriteLine("DependencyService.Get<IGeofenceService>().AddGeofencesAsync() :" +
                                      "\n IsEntered    :" + (region.IsEntered ? "IN" : "OUT") +
                                      "\n ErrorCode    :" + region.ErrorCode.ToString() +
                                      "\n ErrorDetails :" + region.ErrorDetails +
                                      "\n RequestIdKey :" + region.RequestIdKey +
                                      "\n Latitude     :" + region.Latitude.ToString() +
                                      "\n Longitude    :" + region.Longitude.ToString() +
                                      "\n Radius       :" + region.Radius.ToString());
    // Only ErrorCode 0 is acted on; any other code is just logged. The geofence and its expiry
    // monitor are removed first, so the entry stops being monitored before check-in communication
    // starts.
    if (region.ErrorCode == 0)
    {
      RemoveGeolocation(region.RequestIdKey);

      //AutomaticCheckInControllerの参照を取得
      IAutomaticCheckInController? automaticCheckInController = _navigationService.GetService<IAutomaticCheckInController>() as IAutomaticCheckInController;
      //ジオフェンス検知通知（チェックイン実施はここから）処理を実行
      automaticCheckInController!.CheckInWebCommunicationStart(region);
    }
  }

  /// <summary>
  /// ジオフェンス起動パラメーター　Remove
  /// </summary>
  /// <param name="aIdentificationid">指定IDのエントリーレコード</param>
  public void RemoveGeolocation(string aIdentificationid)
  {
    //Androidの場合、位置情報(バックグラウンド)の権限確認
    if (!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
    {
      ConsoleLog.WriteLine("[GeolocationController] RemoveGeolocation() Unauthorized BackgroundLocationPermission.");
      // Unlike SetGeolocation, every failed precondition here logs and returns instead of
      // throwing. LoadGeolocation and the expiry handler therefore never get an exception from
      // these checks.
      return;
    }
    if (string.IsNullOrEmpty(aIdentificationid))
    {
      ConsoleLog.WriteLine("[GeolocationController] Not RemoveGeolocation! ID[" + aIdentificationid + "] Not Identification. ");
      return;
    }
    Checkinoutmanage? info = localDataBase?.GetDataTable<Checkinoutmanage>().Find(x => x.Identificationid.Equals(aIdentificationid));
    if (info is null)
    {
      //対象エントリーがない場合は既にGeolocation(位置情報を使用した自動チェックイン/アウト)が設定されており機能している。
      ConsoleLog.WriteLine("[GeolocationController] Not RemoveGeolocation! ID[" + aIdentificationid + "] Not DB. ");
      return;
    }
    Appekekiqrinfo? qrinfo = localDataBase?.GetDataTable<Appekekiqrinfo>().Find(x => x.Ekcd.Contains(info.Ekcd));
    if (qrinfo is null)
    {
      //対象エントリーがない場合は既にGeolocation(位置情報を使用した自動チェックイン/アウト)が設定されており機能している。
      ConsoleLog.WriteLine("[GeolocationController] Not RemoveGeolocation! ID[" + aIdentificationid + "] Unused ekicode. ");
      return;
    }

    // Rebuilt from the same tables and fields SetGeolocation used, so the RequestIdKey and
    // geometry match the registered region.
    GeofenceRegion snapshot =
        new GeofenceRegion(aIdentificationid, (double)qrinfo.Eklatitude, (double)qrinfo.Eklongitude, (float)qrinfo.Ekradiusgeofence, info.Enddate!);

    List<GeofenceRegion> regions = new List<GeofenceRegion>();
    regions.Add(snapshot);
    // Any exception is logged and swallowed. If RemoveGeofencesAsync throws, StopMonitorLocation
    // and RemoveMonitoringGeolocation are both skipped.
    try
    {
      //ジオフェンス側のジオフェンス起動パラメーター情報を削除
      DependencyService.Get<IGeofenceService>().RemoveGeofencesAsync(regions);
      //バックグラウンドで動作している位置情報機能を停止させる。
      DependencyService.Get<IGeofenceService>().StopMonitorLocation();
      //GeolocationControllerの有効期限監視機能を削除
      RemoveMonitoringGeolocation(aIdentificationid);
    }
    catch (Exception e)
    {
      ConsoleLog.WriteLine("RemoveGeolocation Exception:" + e.Message);
    }
  }
  #endregion

  #region GeolocationControllerの有効期限監視機能

  /// <summary>
  /// ジオフェンス機能IDの有効期限監視機能を取り消し
  /// </summary>
  /// <param name="aIdentificationid">チェックイン予約連番</param>
  private void RemoveMonitoringGeolocation(string aIdentificationid)
  {
    // Returns right after Remove. That stops at the first matching ID and avoids continuing a
    // foreach over a list that was just modified.
    foreach (GeolocationMonitor temp in _gcataskList)
    {
      if (temp.MonitorAutomaticCheckInID == aIdentificationid)
      {
        temp.Dispose();
        _gcataskList.Remove(temp);
        return;
      }
    }
  }

  /// <summary>
  /// 有効期限監視機能をセット。有効期限になると監視をキャンセルする。
  /// </summary>
  /// <param name="aIdentificationid">チェックイン予約連番</param>
  /// <param name="aEndDate">有効期限</param>
  private void SetMonitoringGeolocation(string aIdentificationid, string aEndDate)
  {
    // The handler is attached before the end-date check, but when aEndDate is null the monitor is
    // neither started nor kept in _gcataskList.
    GeolocationMonitor geolocationMonitor = new GeolocationMonitor(aIdentificationid);
    geolocationMonitor.ExpirationDateMonitoringEvent += new EventHandler<GeolocationControllerEventArgs>(OnMonitoringComplet);
    if (aEndDate != null)
    {
      int duration = EXPIRATION_DURATION;
      //設定ファイルのキー[GeofenceExpiration]から読み取る。
      string apptsetting = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("GeofenceExpiration");
      if (!string.IsNullOrEmpty(apptsetting))
      {
        if (int.TryParse(apptsetting, out int application))
        {
          duration = application;
        }
      }
      // A malformed end date makes ParseExact throw out of this method, and so out of
      // SetGeolocation after the geofence was already added.
      DateTime date = DateTime.ParseExact(aEndDate, "yyyyMMddHHmmss", null);
      // Example: an end date 20 minutes ahead gives a 20-minute span. An end date already past
      // gives the fallback duration instead of a negative span.
      TimeSpan timeSpan = date < DateTime.Now ? new TimeSpan(0, duration, 0) : (date - DateTime.Now);
      ConsoleLog.WriteLine("[GeolocationController] SetMonitoringGeolocation ID：" + aIdentificationid
        + " aEndDate :" + aEndDate + " timeout :" + timeSpan.ToString());
      geolocationMonitor.StartExpirationDateMonitoring(timeSpan);
      _gcataskList.Add(geolocationMonitor);
    }
  }

  /// <summary>
  /// 有効期限チェック処理実行後の後始末
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void OnMonitoringComplet(object? sender, GeolocationControllerEventArgs e)
  {
    // Expiry runs the same teardown as a geofence hit: RemoveGeolocation removes the region, stops
    // monitoring and disposes this monitor.
    Console.WriteLine("OnMonitoringComplet ID：{0} Date at {1}.", e.MonitoringID, e.Time);
    //ジオフェンス機能の起動パラメータ、GeolocationController.csの監視用オブジェクトを削除
    RemoveGeolocation(e.MonitoringID);
  }

  #endregion

  #region GPS情報取得

  /// <summary>
  /// GPS情報取得する際のタイムアウト時間
  /// </summary>
  public int CurrentLocationTimeOut { get => locationTimeOut; set => locationTimeOut = value; }

  /// <summary>
  /// 取得した現在地
  /// </summary>
  public Location CurrentLocation { get => _location; private set => _location = value; }

  /// <summary>
  /// 移動平均速度
  /// </summary>
  public double Speed
  {
    get
    {
      // Reports speed only after a fetch ended with StatsNone. A busy, PseudoPosition or error
      // status gives 0.0, and so does a null or non-positive speed.
      if (EStatus == EStatusType.StatsNone)
      {
        if (_location.Speed is not null && _location.Speed > 0.0)
        {
          return (double)_location.Speed;
        }
        else
        {
          return 0.0;
        }
      }
      else
      {
        return 0.0;
      }
    }
  }

  /// <summary>
  /// デバイスで取得した位置情報を取得する
  /// </summary>
  public Task<Location> GetLastKnownLocation
  {
    get
    {
      // Each read asks the geofence service again and returns a new task.
      return DependencyService.Get<IGeofenceService>().GetLastKnownLocation();
    }
  }

  /// <summary>
  /// The public setter lets callers reset the status, but each fetch overwrites it.
  /// </summary>
  public EStatusType EStatus { get { return _estatus; } set { _estatus = value; } }

  public EAccuracy ELocationAccuracy { get => _eAccuracy; set => _eAccuracy = value; }

  /// <summary>
  /// GPS情報取得
  /// </summary>
  /// <param name="aCallBckFunction">aCallBack Function</param>
  public void GetCurrentLocation(Action aCallBckFunction)
  {
    // Status and callback are set synchronously before the background task starts, so a caller
    // polling EStatus sees StatsBusy at once.
    _estatus = EStatusType.StatsBusy;
    _callbackaction = aCallBckFunction;
    if (SynchronizationContext.Current != null)
    {
      _locationContext = SynchronizationContext.Current;
    }
    Task.Run(() => { getCurrentLocation(); });
  }

  /// <summary>
  /// GPS取得実行中情報のキャンセル
  /// </summary>
  public void CancelCurrentLocation()
  {
    // Cancels only a live source and then drops it; a source that is already cancelled stays in
    // _cts.
    if (_cts != null && !_cts.IsCancellationRequested)
    {
      _cts.Cancel();
      _cts = null;
    }
  }

  /// <summary>
  /// GPS情報取得 非同期メソッド
  /// </summary>
  /// <returns></returns>
  private async void getCurrentLocation()
  {
    // GetLocations cancels and recreates _cts, so the checks after the await test the source of
    // the platform request, not the one made here.
    CancelCurrentLocation();
    _cts = new CancellationTokenSource();
    DateTime startDt = DateTime.Now;
    // A null result keeps the previous position rather than clearing it.
    _location = await GetLocations(locationTimeOut) ?? _location;
    DateTime endDt = DateTime.Now;
    TimeSpan ts = endDt - startDt;

    // If CancelCurrentLocation ran during the await, _cts is null: status is forced to StatsNone
    // and no callback is posted. Otherwise an error status set by GetLocations is kept and the
    // callback still runs.
    if (_cts != null && !_cts.IsCancellationRequested)
    {
      _estatus = _estatus == EStatusType.StatsBusy ? EStatusType.StatsNone : _estatus;
      if (_callbackaction is not null)
      {
        // Posting runs the callback on the caller's captured context instead of the background
        // task's thread.
        _locationContext.Post(_ => { _callbackaction.Invoke(); }, null);
      }
      ConsoleLog.WriteLine("getCurrentLocation() end. Time:" + ts.ToString());
    }
    else
    {
      _estatus = EStatusType.StatsNone;
      ConsoleLog.WriteLine("getCurrentLocation() Cancel end. Time:" + ts.ToString());
    }
  }

  /// <summary>
  /// GPS情報取得　2回取得して移動平均を計算する
  /// </summary>
  /// <param name="aCallBckFunction">aCallBck Function</param>
  public void CalculationMovingSpeed(Action aCallBckFunction)
  {
    // Uses the same setup as GetCurrentLocation. The resulting speed is written into
    // CurrentLocation.Speed before the callback is posted.
    _estatus = EStatusType.StatsBusy;
    _callbackaction = aCallBckFunction;
    if (SynchronizationContext.Current != null)
    {
      _locationContext = SynchronizationContext.Current;
    }
    Task.Run(() => { getMovingSpeed(locationTimeOut); });
  }

  /// <summary>
  /// GPS情報取得　2回取得して移動平均を計算する
  /// </summary>
  /// <returns></returns>
  private async void getMovingSpeed(int timeout)
  {
    ConsoleLog.WriteLine("getMovingSpeed() Start.");
    bool flgCancel = true;
    CancelCurrentLocation();
    _cts = new CancellationTokenSource();
    DateTime startDt = DateTime.Now;
    DateTime midDt = DateTime.Now;
    DateTime endDt = DateTime.Now;
    // A failed first fetch skips the second one and leaves flgCancel true, so the error status
    // from GetLocations reaches the callback through the else branch below.
    Location? fstlocation = await GetLocations(timeout);
    Location? endLocation = new Location();
    if (fstlocation != null)
    {
      if (_cts != null && !_cts.IsCancellationRequested)
      {
        midDt = DateTime.Now;
        // Reads the Seconds component of the elapsed span. When it is under three, the method
        // waits 3000 ms so the two fixes are spaced apart.
        if ((midDt - startDt).Seconds < 3)
        {
          await Task.Delay(3000);
        }
        endLocation = await GetLocations(timeout);

        if (endLocation != null && _cts != null && !_cts.IsCancellationRequested)
        {
          _location = endLocation;  //現在地に画面表示側からアクセスされるので、取得完了までは取らない。
          flgCancel = false;
        }
      }
    }
    endDt = DateTime.Now;
    TimeSpan ts = endDt - startDt;
    string tsstr = ts.ToString();

    if (!flgCancel)
    {
      _estatus = _estatus == EStatusType.StatsBusy ? EStatusType.StatsNone : _estatus;
      double totalseconds = ts.TotalSeconds;
      // Metres between the two fixes divided by the total seconds from the start of the first
      // fetch, delay included. Example: 30 m over 10 s gives 3.0 m/s; identical fixes give 0.0.
      double distacne = Location.CalculateDistance(fstlocation!, endLocation!, DistanceUnits.Kilometers) * 1000;
      _location.Speed = (distacne == 0 ? 0.0 : ((double)(distacne / totalseconds)));
      if (_callbackaction is not null)
      {
        _locationContext.Post(_ => { _callbackaction.Invoke(); }, null);
      }
      ConsoleLog.WriteLine("\n First Locations   :" + fstlocation!.ToString() +
                          "\n Next  Locations   :" + endLocation!.ToString() +
                          "\n ----------------------------------------------" +
                          "\n Accuracy          :" + EAccuracyTostring +
                          "\n Moving distance   :" + distacne.ToString() + " m" +
                          "\n Total seconds     :" + totalseconds.ToString() + " sec" +
                          "\n Meter par Seconds :" + _location.Speed.ToString() + " m/sec");
      ConsoleLog.WriteLine("FST:" + startDt.ToString() + "\n");
      ConsoleLog.WriteLine("NEX:" + midDt.ToString() + "\n");
      ConsoleLog.WriteLine("END:" + endDt.ToString() + "\n");
    }
    else
    {
      // A failed fetch whose source is still live posts the callback so the caller can read the
      // error status. Only a cancelled run ends without a callback and with StatsNone.
      if (_cts != null && !_cts.IsCancellationRequested)
      {
        if (_callbackaction is not null)
        {
          _locationContext.Post(_ => { _callbackaction.Invoke(); }, null);
        }
      }
      else
      {
        _estatus = EStatusType.StatsNone;
      }
      ConsoleLog.WriteLine("getMovingSpeed() Cancel end. Status: [" + EStatusTostring + "] Time:" + tsstr);
    }
  }

  /// <summary>
  /// 位置情報取得
  /// </summary>
  /// <returns>位置情報</returns>
  private async Task<Location?> GetLocations(int timeout = 0)
  {
    // Every failure returns null with _estatus set to NotSupported, NotEnabled or NoPermission;
    // any other exception counts as UnableGetlocation.
    try
    {
      //設定する前に前回のリクエストは解除する
      CancelCurrentLocation();
      DateTime startDt = DateTime.Now;
      // The timeout is in seconds; 0 is only the parameter default, since both callers pass
      // locationTimeOut.
      GeolocationRequest request = new GeolocationRequest(_geolocationAccuracy, TimeSpan.FromSeconds(timeout));
      _cts = new CancellationTokenSource();
      Location? locations = await Geolocation.GetLocationAsync(request, _cts.Token);
      DateTime endDt = DateTime.Now;
      Console.WriteLine("GetLocations _cts.Token:" + _cts.Token.WaitHandle.SafeWaitHandle?.ToString() + " time :" + (endDt - startDt).ToString() + " location lat:" + locations?.Latitude.ToString() + " lon:" + locations?.Longitude.ToString() + " spped:" + locations?.Speed.ToString());

      if (locations != null)
      {
        // A mock fix is still returned and used, and only the status marks it. PseudoPosition then
        // survives the StatsBusy-to-StatsNone step in the callers, so Speed reports 0.0.
        if (locations.IsFromMockProvider)
        {
          Console.WriteLine("location is from a mock provider");
          _estatus = EStatusType.PseudoPosition;          // 画面上から位置情報が擬似的に設定された位置にあると判断できる。
                                                          //ただし、位置情報の取得処理自体は正常に行われており、正常に行われているフォアグラウンドの位置情報が通常のものになる。
        }
      }
      else
      {
        Console.WriteLine("Unable to get location");
        _estatus = EStatusType.UnableGetlocation;
      }
      return locations;
    }
    catch (FeatureNotSupportedException)
    {
      // Handle not supported on device exception
      Console.WriteLine("Not Supported");
      _estatus = EStatusType.NotSupported;
    }
    catch (FeatureNotEnabledException)
    {
      // Handle not enabled on device exception
      Console.WriteLine("Not Enabled");
      _estatus = EStatusType.NotEnabled;
    }
    catch (PermissionException)
    {
      // Handle permission exception
      Console.WriteLine("No Permission");
      _estatus = EStatusType.NoPermission;
    }
    catch (Exception)
    {
      // Unable to get location
      Console.WriteLine("Grr Error");
      _estatus = EStatusType.UnableGetlocation;
    }
    return null;
  }
  #endregion

  #region ジオフェンス[チェックイン/チェックアウト検知起動]専用

  /// <summary>
  /// BAMH50521
  /// チェックイン/チェックアウト自動検知処理のスタート
  /// </summary>
  public void StartMonitorLocationSelfCheckInOut()
  {
    ConsoleLog.WriteLine("[GeolocationController]StartMonitorLocationSelfCheckInOut()");
    // Starts monitoring only with background permission; without it the call does nothing beyond
    // the log line.
    if (DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
    {
      ConsoleLog.WriteLine("[GeolocationController]StartMonitorLocationSelfCheckInOut() : AllowedPermission");
      DependencyService.Get<IGeofenceService>().StartMonitorLocation();
    }
  }

  /// <summary>
  ///　BAMH50521
  /// チェックイン/チェックアウト自動検知処理のストップ
  /// </summary>
  public void StopMonitorLocationSelfCheckInOut()
  {
    ConsoleLog.WriteLine("[GeolocationController]StopMonitorLocation()");
    // Stops monitoring without any permission check, unlike the start method.
    DependencyService.Get<IGeofenceService>().StopMonitorLocation();
  }
  #endregion

}
