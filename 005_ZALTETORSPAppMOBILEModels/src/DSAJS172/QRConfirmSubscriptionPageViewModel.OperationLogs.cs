/*
 * Builds one operation-log record for a button press on screen DSAJS172 and stores it on the
 * shared DtcIfdata interface data. Every method follows the same path. It reads DtcIfdata and
 * DtaScrStt from localDataStore, fills the header and Param02–Param06 from screen state, fills the
 * other Param fields from receipt and reservation data, attaches the record, and writes DtcIfdata
 * back with SetDataStore. Each call replaces DtcIfdata.OperationLog, so only the latest press's
 * record stays in the store. The methods differ in their event constants, in how NextScreenName is
 * chosen, and, for ItemTransferToDtcIfdataOpeLog9, in taking Param08–Param15 from DtaNadtil
 * instead of DtaRLInfo and DtaPYDtil.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172
{
    public partial class QRConfirmSubscriptionPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 操作ログ（申込内容を変更するボタン押下）
        /// 操作ログの設定
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog4()
        {
            // DtcIfdata is read first so the new log can be attached to the instance already held
            // in the store. This method changes none of its other members before they are passed
            // to SetDataStore at the end.
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            // DtaScrStt supplies the previous screen (TransitionParent) and the mode codes that
            // are copied into Param02–Param06 and Param16–Param18.
            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>(); 

            // The timestamp is local time to the millisecond. In a .NET custom format the '/' and
            // ':' are the current culture's date and time separators, so the exact text depends on
            // the device culture.
            OperationLog operationLog = new OperationLog 
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = "DSAJS105",
                OperationName = OPE_LOG_CHANGE_APPLICATION_EVENT,
                Param01 = OPE_LOG_CHANGE_APPLICATION_TEXT,
                Param02 = dtaScrStt.OperationMode, //ローカルデータ（00002）の値
                Param03 = dtaScrStt.ReservationKbn, //ローカルデータ（00004）の値
                Param04 = dtaScrStt.BusinessKbn, //ローカルデータ（00007）の値
                Param05 = dtaScrStt.OrderHope, //ローカルデータ（00008）の値
                Param06 = dtaScrStt.RoundTripKbn //ローカルデータ（00009）の値
            };

            // ReceiptInfo[0]
            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // First() takes only the earliest receipt and throws InvalidOperationException when
            // ReceiptInfo is empty, so at least one receipt must be loaded before this runs; in
            // that case nothing is stored.
            var receiptInfo = dtaRLInfo.ReceiptInfo.First();

            // KojinJohoInfo
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();  

            // In this method Param07 and Param11–Param13 are always written as empty strings
            // rather than left unset.
            operationLog.Param07 = string.Empty;
            // Param08–Param10 take the UkeNo of the first receipt whose Kibo is 1, 2 or 3
            // respectively, and become an empty string if Receipts is null or nothing matches. For
            // example, receipts with Kibo 2 and 3 only give Param08 "" while Param09 and Param10
            // get those entries' UkeNo values. A later entry with a repeated Kibo is ignored.
            operationLog.Param08 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 1)?.UkeNo ?? string.Empty;
            operationLog.Param09 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 2)?.UkeNo ?? string.Empty;
            operationLog.Param10 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 3)?.UkeNo ?? string.Empty;
            operationLog.Param11 = string.Empty;
            operationLog.Param12 = string.Empty;
            operationLog.Param13 = string.Empty;
            // Param14 and Param15 come from the first receipt picked above and are copied as they
            // are, null included.
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; //ローカルデータ（00021）
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; //ローカルデータ（00022）
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; //ローカルデータ（00023）

            // When DtaNadtil is null, Param19 and Param20 are not assigned here at all and keep
            // whatever value a new OperationLog starts with.
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                // The ?.ToString() keeps a null YoyakujyunNo as null rather than turning it into
                // an empty string.
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString();
            }

            // 操作ログをセットする
            dtcIfdata.OperationLog = operationLog;
            // DTC電文データを退避
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 操作ログ（申込内容を削除するボタン押下）
        /// 操作ログの設定
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog5()
        {
            // Same sequence as ItemTransferToDtcIfdataOpeLog4; only the event constants and
            // NextScreenName differ.
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // The delete action records DSAJS172 as both ScreenName and NextScreenName, unlike the
            // change and add actions, which name DSAJS105.
            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = "DSAJS172",
                OperationName = OPE_LOG_DELETE_APPLICATION_EVENT,
                Param01 = OPE_LOG_DELETE_APPLICATION_TEXT,
                Param02 = dtaScrStt.OperationMode, //ローカルデータ（00002）の値
                Param03 = dtaScrStt.ReservationKbn, //ローカルデータ（00004）の値
                Param04 = dtaScrStt.BusinessKbn, //ローカルデータ（00007）の値
                Param05 = dtaScrStt.OrderHope, //ローカルデータ（00008）の値
                Param06 = dtaScrStt.RoundTripKbn //ローカルデータ（00009）の値
            };

            // ReceiptInfo[0]
            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // As in the change log, an empty ReceiptInfo makes First() throw before the log is
            // attached or stored.
            var receiptInfo = dtaRLInfo.ReceiptInfo.First();

            // KojinJohoInfo
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();

            operationLog.Param07 = string.Empty;
            operationLog.Param08 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 1)?.UkeNo ?? string.Empty;
            operationLog.Param09 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 2)?.UkeNo ?? string.Empty;
            operationLog.Param10 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 3)?.UkeNo ?? string.Empty;
            operationLog.Param11 = string.Empty;
            operationLog.Param12 = string.Empty;
            operationLog.Param13 = string.Empty;
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; //ローカルデータ（00021）
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; //ローカルデータ（00022）
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; //ローカルデータ（00023）

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString();
            }

            // 操作ログをセットする
            dtcIfdata.OperationLog = operationLog;
            // DTC電文データを退避
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 操作ログ（申込を追加するボタン押下）
        /// 操作ログの設定
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog6()
        {
            // Identical to the change-application log except for the ADD event constant and text;
            // both name DSAJS105 as the next screen.
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = "DSAJS105",
                OperationName = OPE_LOG_ADD_APPLICATION_EVENT,
                Param01 = OPE_LOG_ADD_APPLICATION_TEXT,
                Param02 = dtaScrStt.OperationMode, //ローカルデータ（00002）の値
                Param03 = dtaScrStt.ReservationKbn, //ローカルデータ（00004）の値
                Param04 = dtaScrStt.BusinessKbn, //ローカルデータ（00007）の値
                Param05 = dtaScrStt.OrderHope, //ローカルデータ（00008）の値
                Param06 = dtaScrStt.RoundTripKbn //ローカルデータ（00009）の値
            };

            // ReceiptInfo[0]
            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            var receiptInfo = dtaRLInfo.ReceiptInfo.First();

            // KojinJohoInfo
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();

            operationLog.Param07 = string.Empty;
            operationLog.Param08 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 1)?.UkeNo ?? string.Empty;
            operationLog.Param09 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 2)?.UkeNo ?? string.Empty;
            operationLog.Param10 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 3)?.UkeNo ?? string.Empty;
            operationLog.Param11 = string.Empty;
            operationLog.Param12 = string.Empty;
            operationLog.Param13 = string.Empty;
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; //ローカルデータ（00021）
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; //ローカルデータ（00022）
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; //ローカルデータ（00023）

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString();
            }

            // 操作ログをセットする
            dtcIfdata.OperationLog = operationLog;
            // DTC電文データを退避
            localDataStore.SetDataStore(dtcIfdata);
        }


        /// <summary>
        /// 操作ログ（この内容で確定するボタン押下）
        /// 操作ログの設定
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog7(string nextScreenName)
        {
            // NextScreenName comes from the caller, so the caller must settle it before calling;
            // whatever string is passed, null included, is stored as is.
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = nextScreenName, //申込種別となお書き該当有無の組合せにより、NextScreenNameの値を決める
                OperationName = OPE_LOG_CONFIRM_APPLICATION_EVENT,
                Param01 = OPE_LOG_CONFIRM_APPLICATION_TEXT,
                Param02 = dtaScrStt.OperationMode, //ローカルデータ（00002）の値
                Param03 = dtaScrStt.ReservationKbn, //ローカルデータ（00004）の値
                Param04 = dtaScrStt.BusinessKbn, //ローカルデータ（00007）の値
                Param05 = dtaScrStt.OrderHope, //ローカルデータ（00008）の値
                Param06 = dtaScrStt.RoundTripKbn //ローカルデータ（00009）の値
            };

            // ReceiptInfo[0]
            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            var receiptInfo = dtaRLInfo.ReceiptInfo.First();

            // KojinJohoInfo
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();

            operationLog.Param07 = string.Empty;
            operationLog.Param08 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 1)?.UkeNo ?? string.Empty;
            operationLog.Param09 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 2)?.UkeNo ?? string.Empty;
            operationLog.Param10 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 3)?.UkeNo ?? string.Empty;
            operationLog.Param11 = string.Empty;
            operationLog.Param12 = string.Empty;
            operationLog.Param13 = string.Empty;
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; //ローカルデータ（00021）
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; //ローカルデータ（00022）
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; //ローカルデータ（00023）

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString();
            }

            // 操作ログをセットする
            dtcIfdata.OperationLog = operationLog;
            // DTC電文データを退避
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 操作ログ（申込をキャンセルするボタン押下）
        /// 操作ログの設定
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog8()
        {
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            // NextScreenName is left out of this initializer and filled in afterwards from
            // OperationMode.
            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                OperationName = OPE_LOG_CANCEL_APPLICATION_EVENT,
                Param01 = OPE_LOG_CANCEL_APPLICATION_TEXT,
                Param02 = dtaScrStt.OperationMode, //ローカルデータ（00002）の値
                Param03 = dtaScrStt.ReservationKbn, //ローカルデータ（00004）の値
                Param04 = dtaScrStt.BusinessKbn, //ローカルデータ（00007）の値
                Param05 = dtaScrStt.OrderHope, //ローカルデータ（00008）の値
                Param06 = dtaScrStt.RoundTripKbn //ローカルデータ（00009）の値
            };

            // 画面動作モードにより、NextScreenNameの値を決める
            // 画面動作モード「予約取消(運転) 1」の場合
            if (dtaScrStt.OperationMode == "1") 
            {
                operationLog.NextScreenName = "DSAJS102";
            }
            // 画面動作モード「変更(運転)_潜在ニーズ人流抽出対象 5」画面動作モード「変更(運転)_本人確認省略 8」の場合
            else if (dtaScrStt.OperationMode == "5" || dtaScrStt.OperationMode == "8") 
            {
                operationLog.NextScreenName = "DSAJS201";
            }

            // ReceiptInfo[0]
            var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
            // Any OperationMode other than "1", "5" or "8" leaves NextScreenName unassigned by
            // this method. The receipt lookup below runs in every case and throws if ReceiptInfo
            // is empty.
            var receiptInfo = dtaRLInfo.ReceiptInfo.First();

            // KojinJohoInfo
            var dtaPYDtil = localDataStore.GetDataStore<DtaPYDtil>();

            operationLog.Param07 = string.Empty;
            operationLog.Param08 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 1)?.UkeNo ?? string.Empty;
            operationLog.Param09 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 2)?.UkeNo ?? string.Empty;
            operationLog.Param10 = dtaPYDtil.Receipts?.FirstOrDefault(x => x.Kibo == 3)?.UkeNo ?? string.Empty;
            operationLog.Param11 = string.Empty;
            operationLog.Param12 = string.Empty;
            operationLog.Param13 = string.Empty;
            operationLog.Param14 = receiptInfo.ReservedInAdvanceNumber;
            operationLog.Param15 = receiptInfo.ReservedInNightyNumber;
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; //ローカルデータ（00021）
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; //ローカルデータ（00022）
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; //ローカルデータ（00023）

            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString();
            }

            // 操作ログをセットする
            dtcIfdata.OperationLog = operationLog;
            // DTC電文データを退避
            localDataStore.SetDataStore(dtcIfdata);
        }

        /// <summary>
        /// 操作ログ（この内容で確定するボタン押下）
        /// 操作ログの設定
        /// </summary>
        public void ItemTransferToDtcIfdataOpeLog9(string nextScreenName)
        {
            // Uses the same confirm event constants as ItemTransferToDtcIfdataOpeLog7, but fills
            // Param08–Param15 from DtaNadtil alone. DtaRLInfo and DtaPYDtil are not read, so an
            // empty ReceiptInfo does not stop this log from being stored.
            var dtcIfdata = localDataStore.GetDataStore<DtcIfdata>();

            var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            OperationLog operationLog = new OperationLog
            {
                StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                PrevScreenName = dtaScrStt.TransitionParent,
                ScreenName = "DSAJS172",
                NextScreenName = nextScreenName, //申込種別となお書き該当有無の組合せにより、NextScreenNameの値を決める
                OperationName = OPE_LOG_CONFIRM_APPLICATION_EVENT,
                Param01 = OPE_LOG_CONFIRM_APPLICATION_TEXT,
                Param02 = dtaScrStt.OperationMode, //ローカルデータ（00002）の値
                Param03 = dtaScrStt.ReservationKbn, //ローカルデータ（00004）の値
                Param04 = dtaScrStt.BusinessKbn, //ローカルデータ（00007）の値
                Param05 = dtaScrStt.OrderHope, //ローカルデータ（00008）の値
                Param06 = dtaScrStt.RoundTripKbn //ローカルデータ（00009）の値
            };

            // Nadtil
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            // Only Param07 is a fixed empty string here; the following fields depend on DtaNadtil.
            operationLog.Param07 = string.Empty;
            // Each ?. yields null, not an empty string, when DtaNadtil is absent, so
            // Param08–Param15 are all null in that case.
            operationLog.Param08 = dtaNadtil?.UkeNo1;
            operationLog.Param09 = dtaNadtil?.UkeNo2;
            operationLog.Param10 = dtaNadtil?.UkeNo3;
            operationLog.Param11 = dtaNadtil?.YoyakuNo;
            operationLog.Param12 = dtaNadtil?.PnrRef;
            // Param12 and Param13 hold the same PnrRef and YoyakujyunNo text that Param19 and
            // Param20 receive below when DtaNadtil is present.
            operationLog.Param13 = dtaNadtil?.YoyakujyunNo?.ToString();
            // Param14 and Param15 take JiukeNo and YaukeNo here, where the other logs use
            // ReservedInAdvanceNumber and ReservedInNightyNumber from the first receipt.
            operationLog.Param14 = dtaNadtil?.JiukeNo;
            operationLog.Param15 = dtaNadtil?.YaukeNo;
            operationLog.Param16 = dtaScrStt.JoshahenkoKbn; //ローカルデータ（00021）
            operationLog.Param17 = dtaScrStt.ChangeAfterStartUseFlg; //ローカルデータ（00022）
            operationLog.Param18 = dtaScrStt.AdditionalTicketsFlg; //ローカルデータ（00023）

            // When DtaNadtil is null, Param19 and Param20 are left unassigned, unlike
            // Param08–Param15, which were explicitly set to null above.
            if (dtaNadtil != null)
            {
                operationLog.Param19 = dtaNadtil.PnrRef;
                operationLog.Param20 = dtaNadtil.YoyakujyunNo?.ToString();
            }

            // 操作ログをセットする
            dtcIfdata.OperationLog = operationLog;
            // DTC電文データを退避
            localDataStore.SetDataStore(dtcIfdata);
        }
    }
}
