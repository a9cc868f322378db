/*
 * Part of the static partial SubFunction: shared steps for master sync, notices, emergency
 * guidance, push notification read management and reception periods, plus small display and time
 * helpers. Each server step follows one order: put the request object in the local data store,
 * clear the shared message data except its operation log, then have the model call the API by ID
 * with a callback. Master sync is split into _001 and _002. _002 chooses between the QR-close and
 * the normal preparation and sync routines. Push notifications from the stored result are merged
 * into the local read-management table, and read flags already stored are kept.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using Reservation = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Reservation;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub
{
    /// <summary>
    /// 汎用機能共通（マスタ同期・お知らせ・緊急案内・受付期間）
    /// </summary>
    public static partial class SubFunction
    {
        #region 定数
        /// <summary>16進数の基数</summary>
        private const int FLAG_C = 16;
        /// <summary>お知らせ種別：通常</summary>
        private const string TYPE_OF_NOTICE_NORMAL = "normal";
        /// <summary>お知らせ種別：マイページ通知</summary>
        private const string TYPE_OF_NOTICE_USER = "user";
        /// <summary>プッシュ通知種別：案内</summary>
        public const string NOTIFICATION_INFO_TYPE_GUIDANCE = "1";
        /// <summary>プッシュ通知種別：予約</summary>
        public const string NOTIFICATION_INFO_TYPE_RESERVATION = "2";
        #endregion

        #region BizComParts09_緊急案内情報取得
        /// <summary>
        /// 緊急案内情報（AI-603）を取得する
        /// </summary>
        /// <remarks>正常時は結果コード（RESULT_OK）を渡してコールバックを呼ぶ。異常時はモデルの通信エラー処理へ</remarks>
        public static void BizComParts09_GetEmergencyGuidanceInformation(ModelBase aBaseModel, ModelBase.WebApiAction aFunction)
        {
            // A new empty DtaEmerNc replaces earlier guidance, so nothing from a previous call
            // remains in the store before this request.
            aBaseModel.localDataStore.SetDataStore(new DtaEmerNc());
            // The controller builds the outgoing message from the stored DtcIfdata, so clearing
            // must come before the call; only the operation log carries over.
            aBaseModel.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // The lambda always passes RESULT_OK as a fixed value, so aFunction cannot tell
            // outcomes apart from this argument.
            aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-603"], () => aFunction?.Invoke((int)ModelBase.WebApiResult.RESULT_OK));
        }
        #endregion

        #region BizComParts10_事前受付期間取得
        /// <summary>
        /// 事前受付の受付期間：通常予約の受付最終日の翌日から、事前受付の受付最終日まで
        /// </summary>
        public static Functions.ResultAdvanceReceptionDateObject? BizComParts10_GetAdvanceReception(ILocalDataStore localDataStore, string businessDate)
        {
            AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();
            // Only the first 8 characters are used, so a yyyyMMdd value followed by a time keeps
            // just the yyyyMMdd part; a string shorter than 8 throws ArgumentOutOfRangeException.
            string baseDate = businessDate.Substring(0, 8);
            // The month and day offsets are read from app settings as strings, converted with
            // ToInt, and passed as future offsets from the base date.
            var normalLast = Functions.BusinessRelatedDateCalculation(baseDate, PastOrFutureFlag.Future,
                appSettings.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_MONTH).ToInt(),
                appSettings.GetAppSettingData(Constant.AppSettingConstant.APP_SETTING_KEY_RESERVE_RANGE_BY_DAY).ToInt()).StringToDateTime();
            // The end of advance reception uses the same calculation, with PreReqRangeByMonth and
            // PreReqRangeByDay given as literal setting keys.
            var preReqLast = Functions.BusinessRelatedDateCalculation(baseDate, PastOrFutureFlag.Future,
                appSettings.GetAppSettingData("PreReqRangeByMonth").ToInt(),
                appSettings.GetAppSettingData("PreReqRangeByDay").ToInt()).StringToDateTime();
            // FromDate is the day after the end of normal reservation, so the two periods do not
            // overlap; if the advance end is not later, FromDate comes after ToDate.
            return new Functions.ResultAdvanceReceptionDateObject
            {
                FromDate = normalLast.AddDays(1),
                ToDate = preReqLast
            };
        }
        #endregion

        #region BizComParts37_利用不可判定（一覧データ）
        /// <summary>
        /// 購入履歴・利用履歴のうち予約に該当する行が、アプリで扱えない券種か支払方法かを判定する
        /// </summary>
        /// <returns>"1"：利用不可、"0"：利用可</returns>
        public static string BizComParts37_CheckNotAvailableAppForListData(DtaNAHtry dtaNAHtry, DtaTKHtry dtaTKHtry, DtaNadtil dtaNadtil)
        {
            // Any of the three numbers on the detail can identify the row. Empty ones are skipped,
            // so a null detail gives no keys and returns "0".
            string[] keys = { dtaNadtil?.YoyakuNo, dtaNadtil?.JiukeNo, dtaNadtil?.YaukeNo };
            foreach (var key in keys.Where(x => !string.IsNullOrEmpty(x)))
            {
                // A row matches when any of its three numbers equals the key, so a key taken from
                // one field can also match a different field of the row.
                foreach (var item in dtaTKHtry?.ContentsOfUses ?? Array.Empty<ContentsOfUse>())
                {
                    // The check returns a string flag; any value other than "0" counts as not
                    // available, and the first such match ends the search.
                    if ((item.YoyakuNo == key || item.JiukeNo == key || item.YaukeNo == key) && CheckDataContentsOfUse(item) != "0")
                    {
                        return "1";
                    }
                }
                // Reservations are scanned after ContentsOfUses for each key; the order changes
                // only which check runs first, because any hit returns "1".
                foreach (var item in dtaNAHtry?.Reservations ?? Array.Empty<Reservation>())
                {
                    if ((item.YoyakuNo == key || item.JiukeNo == key || item.YaukeNo == key) && CheckDataReservation(item) != "0")
                    {
                        return "1";
                    }
                }
            }
            // With no keys, or no matching row flagged, the result is "0".
            return "0";
        }
        #endregion

        #region BizComParts43_プッシュ通知既読管理
        /// <summary>
        /// プッシュ通知の一覧（AI-605）を取得する
        /// </summary>
        public static void BizComParts43_UpdatePushNotificationReadManagementTable(ModelBase aBaseModel, ModelBase.WebApiAction aFunction)
        {
            DtuNlgCond dtuNlgCond = aBaseModel.localDataStore.GetDataStore<DtuNlgCond>();
            // DeviceType is copied from the stored device info into the request; a null result
            // from either GetDataStore call throws here.
            dtuNlgCond.DeviceType = aBaseModel.localDataStore.GetDataStore<DtdDvInfo>().DeviceType;
            aBaseModel.localDataStore.SetDataStore(dtuNlgCond);
            aBaseModel.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // Unlike the Action-based steps, this variant passes the response code to aFunction,
            // and the API ID list is wrapped in an outer list.
            aBaseModel.CommunicateResponseCodeDuringInitializationProcess(new List<List<string>> { Constant.WebApiIdCollection["AI-605"] }, aFunction);
        }

        /// <summary>
        /// 取得したプッシュ通知（DtuNlgRslt）を通知管理テーブルに登録する。既存の行は既読状態を残し、一覧に無くなった行は削除する
        /// </summary>
        public static void BizComParts43_RegisterPushNotificationReadManagementTable(ILocalDataBase aLocalDataBase, ILocalDataStore aLocalDataStore, string aReadFlg)
        {
            // The result must be non-null; its NewsInforDatas and ReservationRetDatas may be null
            // and then add no rows.
            DtuNlgRslt dtuNlgRslt = aLocalDataStore.GetDataStore<DtuNlgRslt>();
            List<PushNoticeReadManage> table = aLocalDataBase.GetDataTable<PushNoticeReadManage>();
            // rows collects the full new set, guidance notices first and then reservation notices,
            // each tagged with its type.
            var rows = new List<PushNoticeReadManage>();
            AddPushNotice(rows, table, dtuNlgRslt.NewsInforDatas, NOTIFICATION_INFO_TYPE_GUIDANCE, aReadFlg);
            AddPushNotice(rows, table, dtuNlgRslt.ReservationRetDatas, NOTIFICATION_INFO_TYPE_RESERVATION, aReadFlg);

            // Stored rows whose NotificationInfoId and Recno pair is not in the new set are
            // deleted, so a notice no longer in the result loses its row.
            var removed = table.Where(x => !rows.Any(y => y.NotificationInfoId == x.NotificationInfoId && y.Recno == x.Recno)).ToList();
            // Each write is skipped when its list is empty; with no notices at all, every stored
            // row is deleted and nothing is written.
            if (removed.Count > 0)
            {
                aLocalDataBase.Delete(removed);
            }
            if (rows.Count > 0)
            {
                // Every current row is written, including ones that already existed, each with a
                // refreshed LastUpdateTime.
                aLocalDataBase.SetDataTable(rows);
            }
        }

        private static void AddPushNotice(List<PushNoticeReadManage> aRows, List<PushNoticeReadManage> aTable, NoticeData[] aNotices, string aType, string aReadFlg)
        {
            foreach (var notice in aNotices ?? Array.Empty<NoticeData>())
            {
                // Matching uses both NotificationInfoId and Recno, so the same ID with another
                // Recno is a separate row.
                var existing = aTable.FirstOrDefault(x => x.NotificationInfoId == notice.NotificationInfoId && x.Recno == notice.RecNo);
                // Null text fields become empty strings. ReadFlg prefers the stored row's flag,
                // then the notice's own flag, then aReadFlg, so a notice already read locally
                // stays read even if the notice reports it as unread. LastUpdateTime is local time
                // formatted as yyyyMMddHHmmss.
                aRows.Add(new PushNoticeReadManage
                {
                    NotificationInfoId = notice.NotificationInfoId,
                    Recno = notice.RecNo,
                    EndDate = notice.EndDate ?? string.Empty,
                    LastUpdateTime = DateTime.Now.ToString("yyyyMMddHHmmss"),
                    Message = notice.Message ?? string.Empty,
                    NotificationInfoType = aType,
                    Parameter = notice.Parameter ?? string.Empty,
                    ReadFlg = existing?.ReadFlg ?? (string.IsNullOrEmpty(notice.ReadFlg) ? aReadFlg : notice.ReadFlg),
                });
            }
        }
        #endregion

        #region BizComParts44_マスタ同期
        /// <summary>
        /// マスタ同期（1）：共通情報（AI-001）を取得する
        /// </summary>
        public static void BizComParts44_MasterSynchronizationProcess_001(ModelBase aBaseModel, Action aFunction)
        {
            // Step _001 stores no request object; only the message data is reset before AI-001.
            aBaseModel.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-001"], aFunction);
        }

        /// <summary>
        /// マスタ同期（2）：更新のあるマスタ（AI-002）を取得し、ローカルDBに反映する
        /// </summary>
        public static void BizComParts44_MasterSynchronizationProcess_002(ModelBase aBaseModel, Action aFunction)
        {
            ILocalDataStore localDataStore = aBaseModel.localDataStore;
            ILocalDataBase localDataBase = aBaseModel.localDataBase;
            // The flag is read once and captured by the lambda, so preparation and post-response
            // sync use the same branch even if QrCloseFlg changes during the call.
            bool closeQr = localDataStore.GetDataStore<AppLocalData>().QrCloseFlg;
            if (closeQr)
            {
                // Preparation runs before the message data is cleared, so anything it puts in
                // DtcIfdata other than the operation log is dropped before the call.
                SetMasterSyncRequiredInformationCloseQr(localDataStore, localDataBase);
            }
            else
            {
                SetMasterSyncRequiredInformation(localDataStore, localDataBase);
            }
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-002"], () =>
            {
                // The local DB sync runs inside the callback passed to the call, and aFunction is
                // invoked only after it finishes.
                if (closeQr)
                {
                    LocalDBSyncCloseQr(localDataStore, localDataBase);
                }
                else
                {
                    LocalDBSync(localDataStore, localDataBase);
                }
                aFunction?.Invoke();
            });
        }
        #endregion

        #region お知らせ取得
        /// <summary>
        /// 通常のお知らせ（AI-601）を取得する
        /// </summary>
        public static void UpdateNormalNotificationData(ModelBase aBaseModel, Action aFunction)
        {
            DtuNotice dtuNotice = aBaseModel.localDataStore.GetDataStore<DtuNotice>();
            // Contents is nulled before the call, so results held in this object from an earlier
            // call do not remain.
            dtuNotice.TypeOfNotice = TYPE_OF_NOTICE_NORMAL;
            dtuNotice.Contents = null;
            aBaseModel.localDataStore.SetDataStore(dtuNotice);
            aBaseModel.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-601"], aFunction);
        }

        /// <summary>
        /// マイページ通知（AI-604）を取得する
        /// </summary>
        public static void UpdateMyPageNotificationData(ModelBase aBaseModel, Action aFunction)
        {
            DtuNtcMyp dtuNtcMyp = aBaseModel.localDataStore.GetDataStore<DtuNtcMyp>();
            // The same steps as the normal notice, with the user notice type and AI-604.
            dtuNtcMyp.TypeOfNotice = TYPE_OF_NOTICE_USER;
            dtuNtcMyp.Contents = null;
            aBaseModel.localDataStore.SetDataStore(dtuNtcMyp);
            aBaseModel.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            aBaseModel.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-604"], aFunction);
        }

        /// <summary>
        /// お知らせ既読処理の後、プッシュ通知からの遷移情報を消す
        /// </summary>
        public static void UpdateDtaScrStt(ILocalDataStore aLocalDataStore)
        {
            DtaScrStt dtaScrStt = aLocalDataStore.GetDataStore<DtaScrStt>();
            // Both fields are set to empty strings, not null.
            dtaScrStt.PushtrsId = string.Empty;
            dtaScrStt.Parameter = string.Empty;
            aLocalDataStore.SetDataStore(dtaScrStt);
        }
        #endregion

        #region 所要時分取得処理（日時）
        /// <summary>
        /// 出発日時と到着日時から所要時分を求める
        /// </summary>
        public static int GetRequiredTime(DateTime aDeparture, DateTime aArrival)
        {
            // Only hours and minutes are passed, so seconds and dates are dropped. For example,
            // 23:50 to 00:20 the next day is passed as 23, 50, 0, 20.
            return GetRequiredTime(aDeparture.Hour, aDeparture.Minute, aArrival.Hour, aArrival.Minute);
        }
        #endregion

        #region チケットレス・QR記号
        /// <summary>
        /// 経路のQRコード可否（QrCtl）から表示記号を決める
        /// </summary>
        public static string CheckTiketLessOrTickOff(string aQrCtl)
        {
            // Only the exact strings "1" and "2" match; null, empty or any other value gives an
            // empty string.
            switch (aQrCtl)
            {
                case "1":
                    return "チケットレス";
                case "2":
                    return "QR";
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
