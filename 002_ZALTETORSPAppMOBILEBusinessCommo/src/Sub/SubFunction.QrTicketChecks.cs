/*
 * Builds the check-in record and the operation log for QR-ticket processing, and provides the
 * small decisions around them: QR ticket presence, reissue timing, expiry date, location
 * permission and when geofence monitoring starts. The two setters read shared objects from the
 * local data store, fill them in and write them back. Both pick the current direction's tickets by
 * matching each row against DtaQrTicketDeviceInfo.RoundTripType. The log setter reads
 * DtaWebCheckinOut.ShoriKishu, which the check-in setter sets to "90". What Param05 holds
 * therefore depends on whether the check-in setter ran first.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub
{
    public static partial class SubFunction
    {
        /// <summary>
        /// Fills the stored DtaWebCheckinOut with this direction's QR data and the position, then
        /// saves it back. errFlg decides between the location values and the -1 placeholders.
        /// </summary>
        private static void SetDtaWebCheckInOutCommon(Location location, ModelBase aBaseModel, bool errFlg)
        {
            // ロカルデータ取得
            var webCheckIn = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();
            // RoundTripType from this object selects which QrTicketInfo rows belong to the current
            // direction.
            var deviceInfo = aBaseModel.localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();

            // 処理区分の設定
            webCheckIn.ShoriKishu = "90";

            // QrTicketInfoの問合せ
            var qrTickets = aBaseModel.localDataStore.GetDataStore<DtaQrTicketInfo>()
                .QrTicketInfo.Where(v => v.RoundTripType == deviceInfo.RoundTripType);

            // With ShoriShubetsu "01", every ticket of the direction is copied. Any other value
            // sends only the row flagged SelfFlg.
            if (webCheckIn.ShoriShubetsu == "01")
            {
                // PNRレコード
                webCheckIn.QrDatas = new QrDataInfo[qrTickets.Count()];
                // qrTickets is a deferred Where query, so Count() and this loop each run the
                // filter. Because both passes see the same rows, idx never passes the array
                // length.
                var idx = 0;
                // Order follows the stored QrTicketInfo order. Example: three matching rows fill
                // QrDatas[0..2] in that order.
                foreach (var qrItem in qrTickets)
                {
                    webCheckIn.QrDatas[idx] = new QrDataInfo();
                    webCheckIn.QrDatas[idx].IsSelf = qrItem.SelfFlg;
                    webCheckIn.QrDatas[idx].QrData = qrItem.QrData;
                    webCheckIn.QrDatas[idx].QrTicketNo = qrItem.QrTicketNo;
                    idx++;
                }
            }
            else
            {
                // FirstOrDefault picks the first self ticket among the direction's rows, and the
                // result is always a one-element array.
                var selfQr = qrTickets.FirstOrDefault(v => v.SelfFlg);
                webCheckIn.QrDatas = new QrDataInfo[1];
                webCheckIn.QrDatas[0] = new QrDataInfo()
                {
                    IsSelf = selfQr.SelfFlg,
                    QrData = selfQr.QrData,
                    QrTicketNo = selfQr.QrTicketNo
                };
            }

            // On error the -1 values replace real coordinates and speed, so the receiver can tell
            // a failed position fix apart from a real one.
            if (errFlg)
            {
                // 緯度、経度、速度に処理エラー用の値を設定
                webCheckIn.Latitude = -1;
                webCheckIn.Longitude = -1;
                webCheckIn.Speed = -1;
            }
            else
            {
                // 緯度、経度、速度の取得
                webCheckIn.Latitude = (float)location.Latitude;
                webCheckIn.Longitude = (float)location.Longitude;
                // A missing Speed on the location is sent as 0 rather than left unset.
                webCheckIn.Speed = (float)((location == null || (location != null && location.Speed == null)) ? 0 : location.Speed);
            }

            // The modified object is written back so later steps read the updated check-in data.
            aBaseModel.localDataStore.SetDataStore(webCheckIn);
        }
        // 【EKI-05　AS検索】AS検索（WEBCHK―SCAN） QRチケット認証端末情報取得_「集団用登録領域の内容」に設定
        public static void SetDtcIfdataOpeLog(Location location, ModelBase aBaseModel, ForgetEnterTempEkiPattern ekiPattern, bool errFlg)
        {
            // All three objects come from the shared local store, and only outLogData is written
            // back at the end.
            var scrStt = aBaseModel.localDataStore.GetDataStore<DtaScrStt>();
            var outLogData = aBaseModel.localDataStore.GetDataStore<DtcIfdata>();
            var webCheckIn = aBaseModel.localDataStore.GetDataStore<DtaWebCheckinOut>();

            // ローカルデータ取得
            outLogData.OperationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            // The start time uses the device clock with millisecond precision. The previous screen
            // comes from the screen-transition state.
            outLogData.OperationLog.PrevScreenName = scrStt.TransitionParent;
            // QrTicketInfo中の自分データ取得
            var qrInfos = aBaseModel.localDataStore.GetDataStore<DtaQrTicketInfo>();
            var deviceInfo = aBaseModel.localDataStore.GetDataStore<DtaQrTicketDeviceInfo>();

            // Param01 gets the first self ticket of the current direction, or null when there is
            // none.
            var selfQrTicketInfo = qrInfos.QrTicketInfo
                .Where(v => v.RoundTripType == deviceInfo.RoundTripType)
                .FirstOrDefault(V => V.SelfFlg == true);

            // 操作ログ「参照（Param 01）」
            outLogData.OperationLog.Param01 = selfQrTicketInfo?.QrTicketNo;

            // The selected surrounding station and the reservation matching the direction feed the
            // station-code choice below.
            var dtaChkSta = aBaseModel.localDataStore.GetDataStore<DtaChkSta>();
            var dtaResult = aBaseModel.localDataStore.GetDataStore<DtaNadtil>();
            // The reservation is matched on OfukuKbn against the same RoundTripType used for the
            // tickets.
            var reservation = dtaResult.Reservations?.FirstOrDefault(v => v.OfukuKbn == deviceInfo.RoundTripType);

            //乗車駅選択状態により処理を分岐
            var ekiCode = string.Empty;
            // The pattern decides where the station code comes from. A pattern not listed leaves
            // ekiCode empty, so no station name is found.
            switch (ekiPattern)
            {
                // Both non-temporary patterns use the EkiCd of the surrounding station at
                // SurroundEkiSelectIndex.
                case ForgetEnterTempEkiPattern.NotTempEki:
                case ForgetEnterTempEkiPattern.ExitProcessNotTempEki:
                    ekiCode = dtaChkSta.SurroundEkiInfos?[(int)dtaChkSta.SurroundEkiSelectIndex].EkiCd;
                    break;
                // Temporary-station patterns use the replacement code of the same selected station
                // instead of EkiCd.
                case ForgetEnterTempEkiPattern.TempEki:
                case ForgetEnterTempEkiPattern.ExitProcessTempEki:
                    ekiCode = dtaChkSta.SurroundEkiInfos?[(int)dtaChkSta.SurroundEkiSelectIndex].EkiCdTempReplace;
                    break;
                // In the forget-enter case the reservation's departure station is used directly.
                case ForgetEnterTempEkiPattern.ForgetEnterNotTempEki:
                    ekiCode = reservation?.DepartEkiCd;
                    break;
                // The temporary variant maps the departure station through Appekekiqrinfo to its
                // Ekcdtempreplace. A missing row gives a null code.
                case ForgetEnterTempEkiPattern.ForgetEnterTempEki:
                    var eki = aBaseModel.localDataBase.GetDataTable<Appekekiqrinfo>();
                    var appeki = eki?.FirstOrDefault(v => v.Ekcd == reservation?.DepartEkiCd);
                    ekiCode = appeki?.Ekcdtempreplace;
                    break;
                default:
                    break;
            }

            // Only station-master rows with Riyoukanoukubun "3" or "4" count. The first such row
            // supplies the trimmed name for Param02, and no match leaves Param02 null.
            var appekiMst = aBaseModel.localDataBase.GetDataTable<Appekekimst>()
                .Where(v => v.Ekcd == ekiCode)
                .Where(v => v.Riyoukanoukubun == "3" || v.Riyoukanoukubun == "4")
                .FirstOrDefault();
            //駅名
            outLogData.OperationLog.Param02 = appekiMst?.Eknk?.Trim();

            // 緯度経度
            if (errFlg)
            {
                // The -1 strings mirror the numeric placeholders written by the check-in setter on
                // error.
                outLogData.OperationLog.Param03 = "-1";
                outLogData.OperationLog.Param04 = "-1";
            }
            else
            {
                // Coordinates are written with double.ToString, so the format follows the current
                // culture.
                outLogData.OperationLog.Param03 = location.Latitude.ToString();
                outLogData.OperationLog.Param04 = location.Longitude.ToString();
            }

            // 操作ログ「BORDING PASSのType情報（Param 05）」
            if (webCheckIn.ShoriShubetsu == "01")
            {
                // For ShoriShubetsu "01" only the processing kind is logged. Param06 and Param07
                // are then left as they were.
                outLogData.OperationLog.Param05 = webCheckIn.ShoriKishu;
            }
            else
            {
                // The minimum JininNo is taken over all QrNinshoKanri rows, before any direction
                // filter.
                var minJininNo = dtaResult.QrNinshoKanri?.Min(v => v.JininNo);
                // The row needs OfukuKbn matching the direction, KoteiSbt 3 and that global
                // minimum JininNo. If the minimum belongs to another direction, no row matches and
                // Param06/Param07 become null.
                var qrNinshoVal = dtaResult.QrNinshoKanri?.Where(v => v.OfukuKbn == deviceInfo.RoundTripType).Where(v => v.KoteiSbt == 3).Where(v => v.JininNo == minJininNo).FirstOrDefault();
                //使用状態(Param 06)
                outLogData.OperationLog.Param06 = qrNinshoVal?.UsedStatus;
                // 入場状態(Param 07)
                outLogData.OperationLog.Param07 = qrNinshoVal?.NyuStatus;
            }

            //操作ログ更新
            aBaseModel.localDataStore.SetDataStore(outLogData);
        }



        /// <summary>
        /// QRチケットが存在するかチェックする
        /// </summary>
        public static bool IsExistQRTicket(RouteInfo[]? routeInfos)
        {
            // A null array counts as no QR ticket.
            if (routeInfos == null) return false;

            // The method returns true at the first route with an ExTickets entry whose HakkenKbn
            // is "4". Routes without ExTickets are skipped.
            foreach (var routeInfo in routeInfos)
            {
                if (routeInfo.ExTickets != null)
                {
                    if (routeInfo.ExTickets.Any(item => item.HakkenKbn.Equals("4")))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// QRチケットが存在するかチェックする
        /// </summary>
        public static bool IsExistQRTicket(RouteInfo[]? routeInfos, int kiboujun)
        {
            // Same check as the one-argument overload, restricted to routes whose DesiredOrder
            // equals kiboujun.
            if (routeInfos == null) return false;

            foreach (var routeInfo in routeInfos)
            {
                // When several routes share the same DesiredOrder, any one of them with a matching
                // ticket is enough.
                if (routeInfo.DesiredOrder == kiboujun && routeInfo.ExTickets != null)
                {
                    if (routeInfo.ExTickets.Any(item => item.HakkenKbn.Equals("4")))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// QRチケットが存在するかチェックする
        /// </summary>
        public static bool IsExistQRTicket(NADtilReservation[]? reservations)
        {
            // Checks reservation Tickets by KippuKbn "4" instead of route ExTickets. A null array
            // or null Tickets counts as no ticket.
            if (reservations == null) return false;

            foreach (var reservation in reservations)
            {
                if (reservation.Tickets != null)
                {
                    if (reservation.Tickets.Any(item => item.KippuKbn.Equals("4")))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks in route Tickets by JoshaHakkenKbn "4", whereas the overloads above use ExTickets
        /// or reservation tickets.
        /// </summary>
        public static bool IsExistQRTicketSearchInTicket(RouteInfo[]? routeInfos)
        {
            if (routeInfos == null) return false;

            foreach (var routeInfo in routeInfos)
            {
                if (routeInfo.Tickets != null)
                {
                    if (routeInfo.Tickets.Any(item => item.JoshaHakkenKbn == "4"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 現在日時とチケットの発券時刻が適切かどうかを判定する
        /// </summary>
        /// <param name="localDataStore"></param>
        /// <param name="reservation"></param>
        /// <param name="sVDate"></param>
        /// <returns></returns>
        public static bool CheckDepartureDate(ILocalDataStore localDataStore, NADtilReservation reservation, string sVDate)
        {
            // The threshold is the date part of DateTimeOfUse (first 8 characters) followed by the
            // QrTicketIssueTime setting and "00". With a setting of 0500, the threshold becomes
            // yyyyMMdd050000. The result is false only when sVDate sorts before it.
            bool checkResult = true;

            //アプリ設定値より発券可能判断する時刻の取得
            var issueTime = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QrTicketIssueTime");

            //座席情報から発駅の発車時刻を取得
            string departureDate = reservation.DateTimeOfUse.Substring(0, 8);

            //hh:mm → hhmmssの形に変更
            departureDate = departureDate + issueTime + "00";

            //判定
            if (sVDate.CompareTo(departureDate) < 0)
            {
                // The comparison is a string compare, so it orders correctly only when sVDate uses
                // the same fixed-width digit layout as the built threshold.
                checkResult = false;
            }

            return checkResult;
        }

        /// <summary>
        /// QRチケットを連続して再発行できるかどうか判定する
        /// </summary>
        /// <param name="localDataStore"></param>
        /// <param name="qrNinsho"></param>
        /// <param name="sVDate"></param>
        /// <returns></returns>
        public static bool CheckAlreadyUsed(ILocalDataStore localDataStore, QrNinshoKanri qrNinsho, string sVDate)
        {
            // Reissue is allowed by default. Only a row with UsedStatus "20" can block it.
            bool checkResult = true;

            //アプリ設定値のQR情報更新ステータスインターバルの取得
            var statusInterval = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QRTicketDetailsUpdateStatusInterval");

            // A null qrNinsho skips every check and allows reissue.
            if (qrNinsho != null)
            {
                //QR認証情報の使用状態が使用済の場合
                if (qrNinsho.UsedStatus == "20")
                {
                    //QR認証情報にて判定した「入場時刻」「出場時刻」の時刻情報の取得状態を判定
                    string useTime;
                    // JudgeUseTime returns false when neither gate time is recorded.
                    if(!JudgeUseTime(qrNinsho, out useTime))
                    {
                        return checkResult; //改札通過の形跡がないので、無条件に再発行を許す
                    }
                    
                    //QR認証情報の「入場時刻」「出場時刻」により時刻情報の最新情報を取得
                    if (string.IsNullOrEmpty(useTime))
                    {
                        // An empty useTime after a true result means both times exist, so the
                        // later of the two is taken.
                        useTime = GetLatestTime(qrNinsho);
                    }

                    // The result is false once the server time is past the chosen gate time plus
                    // QRTicketDetailsUpdateStatusInterval minutes.
                    checkResult = CheckElapsedTime(useTime, statusInterval, sVDate);
                }
            }

            return checkResult;
        }

        /// <summary>
        /// Returns false when both times are empty, and returns the one present time when only one
        /// exists. When both exist it returns true with useTime empty, leaving the choice to
        /// GetLatestTime.
        /// </summary>
        private static bool JudgeUseTime(QrNinshoKanri qrNinsho, out string useTime)
        {
            useTime = string.Empty;

            // Both times empty means no gate passage is recorded.
            if(string.IsNullOrEmpty(qrNinsho.NyujoTime) && string.IsNullOrEmpty(qrNinsho.ShutsujoTime))
            {
                return false;   //入場もしくは出場していない
            }
            if(!string.IsNullOrEmpty(qrNinsho.NyujoTime) && string.IsNullOrEmpty(qrNinsho.ShutsujoTime))
            {
                useTime = qrNinsho.NyujoTime;
                return true;
            }
            else if(string.IsNullOrEmpty(qrNinsho.NyujoTime) && !string.IsNullOrEmpty(qrNinsho.ShutsujoTime))
            {
                useTime = qrNinsho.ShutsujoTime;
                return true;
            }

            // Reached only when both times are set. useTime stays empty as the signal for the
            // caller.
            return true;
        }

        /// <summary>
        /// QR認証情報の「入場時刻」「出場時刻」より最新の時刻を取得
        /// </summary>
        /// <param name="qrNinsho"></param>
        /// <returns></returns>
        private static string GetLatestTime(QrNinshoKanri qrNinsho)
        {
            //入場時刻と出場時刻の最新情報を取得

            if(qrNinsho.ShutsujoTime.CompareTo(qrNinsho.NyujoTime) >= 0)
            {
                // Ties go to the exit time. The string comparison picks the later time only when
                // both strings share one format.
                return qrNinsho.ShutsujoTime;
            }
            else
            {
                return qrNinsho.NyujoTime;
            }
        }

        /// <summary>
        /// 経過時間チェック
        /// </summary>
        /// <param name="latestTime"></param>
        /// <param name="statusInterval"></param>
        /// <param name="sVDate"></param>
        /// <returns></returns>
        private static bool CheckElapsedTime(string latestTime, string statusInterval, string sVDate)
        {
            // Example: a gate time of 12:00 with interval "10" gives a limit of 12:10. sVDate
            // 12:05 returns true and 12:11 returns false.
            bool checkResult = true;

            //最新時間にインターバル時間を足算する
            DateTime dt = Functions.StringToDateTime(latestTime);
            // statusInterval is parsed as minutes with double.Parse. A non-numeric setting throws
            // here.
            dt = dt.AddMinutes(double.Parse(statusInterval));

            //現在時刻 > 入場時刻/出場時刻+インターバル時間の場合はfalseとする
            if (Functions.StringToDateTime(sVDate) > dt)
            {
                checkResult = false;
            }

            return checkResult;
        }

        /// <summary>
        /// 有効終了日の取得
        /// </summary>
        /// <param name="departureDate"></param>
        /// <param name="validTo"></param>
        /// <param name="validFrom"></param>
        /// <returns></returns>
        public static string GetTicketExpirationDate(string departureDate, string validTo, string validFrom)
        {
            // Only the year is taken from the departure date. Month and day come from validTo.
            var year = Functions.ToInt(departureDate.Substring(0, 4));
            DateTime validFromDate = Functions.StringToDateTime(validFrom, "yyyyMMdd");
            DateTime validToDate = Functions.StringToDateTime(validTo, "yyyyMMdd");

            // 「有効開始」>「有効終了」だった場合、乗車日の翌年の年で計算を行う
            if (validFromDate > validToDate)
            {
                // A validFrom later than validTo means the validity period crosses a year end, so
                // the expiry falls in the year after departure. Example: departure in year Y with
                // validTo month-day 0105 gives Y+1 followed by 0105.
                year += 1;
            }

            // The result is the four-digit year followed by validTo's characters from index 4 on,
            // keeping validTo's layout.
            return year.ToString() + validTo.Substring(4);
        }

        /// <summary>
        /// ジオフェンス用のパーミッションを利用可能かどうか
        /// ただし、この機能はAndroidのみ
        /// </summary>
        /// <returns>
        /// フォアグラウンドパーミッションしか取得していない：2
        /// パーミッションが拒否されている：0
        /// パーミッションを取得している：1
        /// </returns>
        public static int CheckLocationPermission()
        {
            // Starts at 2, the foreground-only value, which the else branch also sets explicitly.
            int permissionState = 2;
            // The platform implementation is resolved through DependencyService on each call.
            var locationPermission = DependencyService.Get<ILocationPermission>();

            // An undetermined authority maps to 0 without querying background permission.
            if (!locationPermission.IsLocationAuthorityDetermined())
            {
                // パーミッションが拒否されている
                permissionState = 0;
            }
            else
            {
                // 1 only when background location is allowed; otherwise foreground-only gives 2.
                if (locationPermission.AllowedBackgroundLocationPermission())
                {
                    // パーミッションを取得している
                    permissionState = 1;
                }
                else
                {
                    // フォアグラウンドパーミッションのみ取得している
                    permissionState = 2;
                }
            }

            return permissionState;
        }

        /// <summary>
        /// RouteInfoから終点駅と始点駅の差が一番大きいTicket情報を取得
        /// </summary>
        /// <param name="routeInfo"></param>
        /// <returns></returns>
        public static RSRuteTicket? GetLargestDiffRosenNoTicket(RouteInfo routeInfo)
        {
            // Null Tickets returns null. Otherwise the first ticket seeds the maximum.
            RSRuteTicket? resultRSRuteTicket = null;
            if (routeInfo.Tickets != null)
            {
                foreach (var ticket in routeInfo.Tickets)
                {
                    // The first ticket is taken without computing its difference.
                    if (resultRSRuteTicket == null)
                    {
                        resultRSRuteTicket = ticket;
                    } else
                    {
                        // The difference is RosenNoE minus RosenNoB. It can be negative, and a
                        // larger signed value wins.
                        int currentTicketDiff = ticket.RosenNoE - ticket.RosenNoB;
                        int maxTicketDiff = resultRSRuteTicket.RosenNoE - resultRSRuteTicket.RosenNoB;

                        // The strict comparison keeps the earlier ticket on ties. Example:
                        // differences 3, 5, 5 select the second ticket.
                        if(currentTicketDiff > maxTicketDiff)
                        {
                            resultRSRuteTicket = ticket;
                        }
                    }
                }
            }
            return resultRSRuteTicket;
        }

        /// <summary>
        /// NADtilReservationから終点駅と始点駅の差が一番大きいTicket情報を取得
        /// </summary>
        /// <param name="reservation"></param>
        /// <returns></returns>
        public static NADtilTicket? GetLargestDiffRosenNoTicket(NADtilReservation reservation)
        {
            // Same selection as the RouteInfo overload, but for NADtilTicket with RosenNoS as the
            // start.
            NADtilTicket? resultNADtilTicket = null;
            if (reservation.Tickets != null)
            {
                foreach (var ticket in reservation.Tickets)
                {
                    if (resultNADtilTicket == null)
                    {
                        resultNADtilTicket = ticket;
                    }
                    else
                    {
                        // The signed difference RosenNoE minus RosenNoS is compared against the
                        // current best.
                        int currentTicketDiff = ticket.RosenNoE - ticket.RosenNoS;
                        int maxTicketDiff = resultNADtilTicket.RosenNoE - resultNADtilTicket.RosenNoS;

                        // Ties keep the ticket found first.
                        if (currentTicketDiff > maxTicketDiff)
                        {
                            resultNADtilTicket = ticket;
                        }
                    }
                }
            }
            return resultNADtilTicket;
        }

        /// <summary>
        /// ジオフェンス処理を止めたかどうか確認
        /// </summary>
        /// <param name="alocalDataBase"></param>
        /// <returns></returns>
        public static bool CheckStopLocationMonitoring(LocalDB.ILocalDataBase alocalDataBase)
        {
            // Returns true when no Checkinoutmanage row has GeofenceFlg "1", meaning no check-in
            // geofence is registered.
            var checkGeoInfos = alocalDataBase.GetDataTable<Checkinoutmanage>().Where(x => x.GeofenceFlg.Equals("1"));
            if (checkGeoInfos == null || checkGeoInfos.Count() == 0)
            {
                return true; //：チェックインジオフェンス情報なし
            }
            
            return false;
        }

        /// <summary>
        /// ジオフェンス監視を開始できるかどうか判定する
        /// </summary>
        /// <param name="aNaviService"></param>
        /// <param name="aLocalDataBase"></param>
        /// <param name="aLocalDataStore"></param>
        /// <param name="pnrRef"></param>
        /// <param name="aDtilReservation"></param>
        /// <returns>0: 監視の開始 1：監視の開始し OSのチェックインを促す通知を行う 2：監視を行わない</returns>
        public static int CheckStartImmediateMonitoring(INavigationService aNaviService, LocalDB.ILocalDataBase? aLocalDataBase, ILocalDataStore aLocalDataStore, string pnrRef, NADtilReservation aDtilReservation)
        {
            //ローカルDBが空だった場合は取得しに行かない
            if (aLocalDataBase == null || pnrRef == null || aDtilReservation == null){
                // Return value 2 means no monitoring. Missing database, PNR reference or
                // reservation ends here before any lookup.
                return 2;
            }
            
            var ekekiinfos = aLocalDataBase.GetDataTable<Appekekiqrinfo>().Where(x => x.Ekcd == aDtilReservation.DepartEkiCd).Where(x => x.Ekflautocheckin == "1");
            // Monitoring needs an Appekekiqrinfo row for the departure station with
            // Ekflautocheckin "1".
            if (ekekiinfos == null ||　(ekekiinfos != null && ekekiinfos.Count() == 0))
            {
                return 2;   //監視できない
            }
            //既に通知を行ったか判定
            bool isNotificationSent = Functions.isOSNotificationReservationRegistration(aNaviService, pnrRef, aDtilReservation.DepartEkiCd, "0");

            //SV日付
            var svDate = aLocalDataStore.GetDataStore<DtaSVDate>().SvDate;
            // With no server date stored, the device clock in the same yyyyMMddHHmmss layout is
            // used instead.
            if (string.IsNullOrEmpty(svDate))
            {
                //念のため、SV日付が空の場合の処理
                svDate = DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            // Both values go through Functions.StringToDateTime, so DateTimeOfUse must be in a
            // format it accepts.
            var reservtionDate = Functions.StringToDateTime(svDate);
            var departureDate = Functions.StringToDateTime(aDtilReservation.DateTimeOfUse);

            // The span is positive while departure lies ahead of the server time.
            TimeSpan span = departureDate - reservtionDate; //出発時刻と現在時刻の経過時間

            // The time checks come before the notification flag, so the window from 30 minutes
            // before departure onward starts monitoring even if a notification was already sent.
            // Example: 20 minutes before departure returns 0.
            if(departureDate <= reservtionDate){
                //出発時刻を過ぎた場合も監視を開始する
                return 0;   //監視の開始
            }else if(span.TotalMinutes <= 30)
            {
                //出発時刻の30分前以降に監視開始できるようにする
                return 0;   //監視の開始
            }
            else if(isNotificationSent){
                // More than 30 minutes ahead with the notification already sent means no
                // monitoring yet.
                return 2;   //監視できない
            }

            // More than 30 minutes ahead with no notification sent: monitoring starts and a
            // check-in prompt is raised. Example: 45 minutes ahead, not notified, returns 1.
            return 1;   //監視の開始し OSのチェックインを促す通知を行う
        }

        /// <summary>
        /// 16進数の文字列をバイナリ文字列に変換して返却
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static string? ConvertHexStringToBinaryString(string? hexString)
        {
            // The input, or the text "null", is written to the console log before validation.
            ConsoleLog.WriteLine("ConvertHexStringToBinaryString hexSring : " + (hexString == null ? "null" : hexString));
            // Null and empty input both return null.
            if (string.IsNullOrEmpty(hexString))
            {
                return null;
            }

            // ISO-8859-1 maps each byte to the character with the same code, so the result has one
            // character per decoded byte.
            var bytes = StringToBytes(hexString);
            ConsoleLog.WriteLine("GetEncoding (ISO-8859-1) : " + Encoding.GetEncoding("ISO-8859-1").GetString(bytes));

            // The encoding is looked up again, and the same conversion runs once for the log and
            // once for the result.
            return Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
        }

        /// <summary>
        /// Each character pair is parsed with Convert.ToByte using FLAG_C as the radix.
        /// </summary>
        private static byte[] StringToBytes(string hexStr)
        {
            // Integer division drops a trailing single character when the input length is odd.
            var bytes = new byte[hexStr.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                // A pair that is invalid for the radix makes Convert.ToByte throw.
                bytes[i] = Convert.ToByte(hexStr.Substring(i * 2, 2), FLAG_C);
            }
            return bytes;
        }

    }
}
