/*
 * Refreshes the per-direction reservation entries shown on the QR ticket page from locally stored
 * data, and records operation logs. Each update reads DtaNadtil from localDataStore, keeps the
 * KoteiSbt 3 authentication records of the lowest JininNo, and walks Reservations, matching each
 * one to the page's existing ReservationInfo of the same OfukuKbn. Matched entries are updated in
 * place and gathered into a new list, which replaces ReservationInfoList; the displayed entry is
 * then re-found by direction. The updates never create entries, so ReservationInfoList must
 * already hold them. Timer text comes from GetQrCodeTime together with the _qrCodeOutboundTimerCnt
 * and _qrCodeReturnTimerCnt counters.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// QR乗車券表示画面Model
    /// </summary>
    public partial class ShowQRTicketPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 使用中のQR乗車券情報を画面に反映する。
        /// </summary>
        /// <param name="pageEntity"></param>
        private void UpdateDispReloadBtntAndOnResume(ShowQRTicketPageEntity pageEntity)
        {
            //DB情報取得
            DtaNadtil DtaModel = localDataStore.GetDataStore<DtaNadtil>();
            QrNinshoKanri[] qrNinshoKanri = DtaModel.QrNinshoKanri;
            // The minimum is taken over all records, whatever their KoteiSbt, so if the lowest
            // JininNo has no KoteiSbt 3 record, currentQrNinshoData is empty and every lookup
            // below yields null.
            int? minJininNo = qrNinshoKanri?.Min(v => v.JininNo);
            // The query is deferred, so it runs again for each reservation's lookup in the loop.
            IEnumerable<QrNinshoKanri> currentQrNinshoData = DtaModel.QrNinshoKanri?.Where(v => v.KoteiSbt == 3)
                                                                                            .Where(v => v.JininNo == minJininNo);
            DtaQrTicketInfo dtaQrTicketInfo = localDataStore.GetDataStore<DtaQrTicketInfo>();

            ObservableCollection<ReservationInfo> oldReservationInfoList = new ObservableCollection<ReservationInfo>();
            // This now refers to the page's own collection, not a copy, so entries found below are
            // the same objects the page shows and are changed in place.
            oldReservationInfoList = pageEntity.ReservationInfoList;

            // Filled in Reservations order; a reservation with no existing entry of its direction
            // adds nothing, and an existing entry whose direction is absent from Reservations is
            // dropped.
            ObservableCollection<ReservationInfo> newReservationInfoList = new ObservableCollection<ReservationInfo>();

            foreach (NADtilReservation reservation in DtaModel.Reservations)
            {
                // First record with this direction, or null when none matches or QrNinshoKanri is
                // null.
                QrNinshoKanri currentQrNinshoRecord = currentQrNinshoData != null ? currentQrNinshoData.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn) : null;
                ReservationInfo oldReservationInfo = oldReservationInfoList.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);
                if (oldReservationInfo is not null)
                {
                    // Only this direction's entry flagged SelfFlg is used; with none, or a null
                    // QrTicketInfo, qrInfo is null and null is passed on.
                    var qrInfo = dtaQrTicketInfo.QrTicketInfo?.Where(x => x.RoundTripType == reservation.OfukuKbn)
                                                                          .FirstOrDefault(x => x.SelfFlg);
                    oldReservationInfo.QrCode = SubFunction.ConvertHexStringToBinaryString(qrInfo?.QrData);
                    // OfukuKbn "1" reads the outbound counter; any other value, e.g. "2" or null,
                    // reads the return counter.
                    int qrCodeOutboundTimerCnt = reservation.OfukuKbn == "1" ? _qrCodeOutboundTimerCnt : _qrCodeReturnTimerCnt;
                    string displayTimerValue;
                    GetQrCodeTime(reservation.OfukuKbn, qrCodeOutboundTimerCnt, out displayTimerValue);
                    // Status "20" writes ElapsedTime; any other status, or no matching record,
                    // writes ExpirationDateTime, so only one of the two fields changes per call.
                    if (currentQrNinshoRecord?.UsedStatus == "20")
                    {
                        oldReservationInfo.ElapsedTime = displayTimerValue;
                    }
                    else
                    {
                        oldReservationInfo.ExpirationDateTime = displayTimerValue;
                    }
                    // GetQrTicketNumber returns null when there is no ticket info, so the shown
                    // number is cleared.
                    oldReservationInfo.QrTicketNum = GetQrTicketNumber(qrInfo?.QrTicketNo);
                    newReservationInfoList.Add(oldReservationInfo);
                }
            }

            // Clearing has to follow the loop because oldReservationInfoList is this same
            // collection; clearing first would make every lookup miss. The gathered entries
            // survive in newReservationInfoList and are copied into a fresh collection.
            pageEntity.ReservationInfoList.Clear();
            pageEntity.ReservationInfoList = new ObservableCollection<ReservationInfo>(newReservationInfoList);
            // The shown ticket is matched again by direction in the new list; if that direction is
            // gone, DispReservationtInfo becomes null, and the next call here then finds no entry.
            pageEntity.DispReservationtInfo = newReservationInfoList.FirstOrDefault(x => x.OfukuKbn == pageEntity.DispReservationtInfo?.OfukuKbn);
        }

        /// <summary>
        /// QRタイマーで使うイベント
        /// </summary>
        /// <param name="pageEntity"></param>
        private void UpdateDispExpiredTimerEvent(ShowQRTicketPageEntity pageEntity)
        {
            DtaNadtil DtaModel = localDataStore.GetDataStore<DtaNadtil>();
            QrNinshoKanri[] qrNinshoKanri = DtaModel.QrNinshoKanri;
            int? minJininNo = qrNinshoKanri?.Min(v => v.JininNo);
            IEnumerable<QrNinshoKanri> currentQrNinshoData = DtaModel.QrNinshoKanri?.Where(v => v.KoteiSbt == 3)
                                                                                            .Where(v => v.JininNo == minJininNo);
            DtaQrTicketInfo dtaQrTicketInfo = localDataStore.GetDataStore<DtaQrTicketInfo>();

            ObservableCollection<ReservationInfo> oldReservationInfoList = new ObservableCollection<ReservationInfo>();
            oldReservationInfoList = pageEntity.ReservationInfoList;

            ObservableCollection<ReservationInfo> newReservationInfoList = new ObservableCollection<ReservationInfo>();

            foreach (NADtilReservation reservation in DtaModel.Reservations)
            {
                QrNinshoKanri currentQrNinshoRecord = currentQrNinshoData != null ? currentQrNinshoData.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn) : null;
                ReservationInfo oldReservationInfo = oldReservationInfoList.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);
                if (oldReservationInfo is not null)
                {
                    var qrInfo = dtaQrTicketInfo.QrTicketInfo?.Where(x => x.RoundTripType == reservation.OfukuKbn)
                                                                          .FirstOrDefault(x => x.SelfFlg);
                    // QR code and ticket number are refreshed on each timer event, as in
                    // UpdateDispReloadBtntAndOnResume.
                    oldReservationInfo.QrCode = SubFunction.ConvertHexStringToBinaryString(qrInfo?.QrData);
                    int qrCodeOutboundTimerCnt = reservation.OfukuKbn == "1" ? _qrCodeOutboundTimerCnt : _qrCodeReturnTimerCnt;
                    string displayTimerValue;
                    GetQrCodeTime(reservation.OfukuKbn, qrCodeOutboundTimerCnt, out displayTimerValue);
                    //未使用
                    if (currentQrNinshoRecord is not null && currentQrNinshoRecord.UsedStatus != "20")
                    {
                        // ExpirationDateTime is written only when a record exists and its status
                        // is not "20"; with no record or status "20" neither timer field changes,
                        // unlike the resume update, which writes ExpirationDateTime for a missing
                        // record.
                        oldReservationInfo.ExpirationDateTime = displayTimerValue;
                    }
                    oldReservationInfo.QrTicketNum = GetQrTicketNumber(qrInfo?.QrTicketNo);
                    newReservationInfoList.Add(oldReservationInfo);
                }
            }

            pageEntity.ReservationInfoList.Clear();
            pageEntity.ReservationInfoList = new ObservableCollection<ReservationInfo>(newReservationInfoList);
            // Re-selects the displayed entry by its previous direction, null if that direction is
            // gone.
            pageEntity.DispReservationtInfo = newReservationInfoList.FirstOrDefault(x => x.OfukuKbn == pageEntity.DispReservationtInfo?.OfukuKbn);
        }

        /// <summary>
        /// QRコード表示切替用タイマーの経過時間
        /// </summary>
        /// <param name="pageEntity"></param>
        private void UpdateDispQrTimeCnt(ShowQRTicketPageEntity pageEntity)
        {
            DtaNadtil DtaModel = localDataStore.GetDataStore<DtaNadtil>();
            QrNinshoKanri[] qrNinshoKanri = DtaModel.QrNinshoKanri;
            int? minJininNo = qrNinshoKanri?.Min(v => v.JininNo);
            IEnumerable<QrNinshoKanri> currentQrNinshoData = DtaModel.QrNinshoKanri?.Where(v => v.KoteiSbt == 3)
                                                                                            .Where(v => v.JininNo == minJininNo);

            ObservableCollection<ReservationInfo> oldReservationInfoList = new ObservableCollection<ReservationInfo>();
            oldReservationInfoList = pageEntity.ReservationInfoList;

            ObservableCollection<ReservationInfo> newReservationInfoList = new ObservableCollection<ReservationInfo>();

            foreach (NADtilReservation reservation in DtaModel.Reservations)
            {
                QrNinshoKanri tempCurrentQrNinshoRecord = currentQrNinshoData != null ? currentQrNinshoData.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn) : null;
                ReservationInfo oldReservationInfo = oldReservationInfoList.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);
                if (oldReservationInfo is not null)
                {
                    // Only timer text is refreshed here; QR code and ticket number stay as they
                    // are and DtaQrTicketInfo is not read.
                    int qrCodeOutboundTimerCnt = reservation.OfukuKbn == "1" ? _qrCodeOutboundTimerCnt : _qrCodeReturnTimerCnt;
                    string displayTimerValue;
                    GetQrCodeTime(reservation.OfukuKbn, qrCodeOutboundTimerCnt, out displayTimerValue);
                    // Same choice as in the resume update: "20" writes ElapsedTime, anything else,
                    // including no record, writes ExpirationDateTime.
                    if (tempCurrentQrNinshoRecord?.UsedStatus == "20")
                    {
                        oldReservationInfo.ElapsedTime = displayTimerValue;
                    }
                    else
                    {
                        oldReservationInfo.ExpirationDateTime = displayTimerValue;
                    }
                    newReservationInfoList.Add(oldReservationInfo);
                }
            }

            pageEntity.ReservationInfoList.Clear();
            pageEntity.ReservationInfoList = new ObservableCollection<ReservationInfo>(newReservationInfoList);
            pageEntity.DispReservationtInfo = newReservationInfoList.FirstOrDefault(x => x.OfukuKbn == pageEntity.DispReservationtInfo?.OfukuKbn);
        }

        /// <summary>
        /// QRタイマーで使うイベント(経過時間経過後)
        /// </summary>
        /// <param name="pageEntity"></param>
        private void UpdateDispElapsedTimeEvent(ShowQRTicketPageEntity pageEntity)
        {
            DtaNadtil DtaModel = localDataStore.GetDataStore<DtaNadtil>();
            QrNinshoKanri[] qrNinshoKanri = DtaModel.QrNinshoKanri;
            int? minJininNo = qrNinshoKanri?.Min(v => v.JininNo);
            IEnumerable<QrNinshoKanri> currentQrNinshoData = DtaModel.QrNinshoKanri?.Where(v => v.KoteiSbt == 3)
                                                                                            .Where(v => v.JininNo == minJininNo);

            ObservableCollection<ReservationInfo> oldReservationInfoList = new ObservableCollection<ReservationInfo>();
            oldReservationInfoList = pageEntity.ReservationInfoList;

            ObservableCollection<ReservationInfo> newReservationInfoList = new ObservableCollection<ReservationInfo>();

            foreach (NADtilReservation reservation in DtaModel.Reservations)
            {
                QrNinshoKanri currentQrNinshoRecord = currentQrNinshoData != null ? currentQrNinshoData.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn) : null;
                ReservationInfo oldReservationInfo = oldReservationInfoList.FirstOrDefault(x => x.OfukuKbn == reservation.OfukuKbn);
                if (oldReservationInfo is not null)
                {
                    int qrCodeOutboundTimerCnt = reservation.OfukuKbn == "1" ? _qrCodeOutboundTimerCnt : _qrCodeReturnTimerCnt;
                    string displayTimerValue;
                    // Only the returned string decides the switch below; the display value written
                    // to displayTimerValue is not used in this method.
                    string qrTimerLeftMinute = GetQrCodeTime(reservation.OfukuKbn, qrCodeOutboundTimerCnt, out displayTimerValue);
                    // Any return other than "1", e.g. "3" or null, passes the entry through
                    // unchanged; "1" switches it to the used view.
                    if (qrTimerLeftMinute != "1")
                    {
                        newReservationInfoList.Add(oldReservationInfo);
                        continue;
                    }

                    //上記の処理に引っかからずここにきたQR乗車券は切り替え済み
                    oldReservationInfo.IsVisibleQRTicket = false;
                    oldReservationInfo.IsVisibleUsedQRTicket = true;

                    if (currentQrNinshoRecord != null)
                    {
                        // If GetLatestTime of the record equals ShutsujoTime, ShutsujoEki is
                        // shown; otherwise NyujoEki.
                        oldReservationInfo.StationName = GetLatestTime(currentQrNinshoRecord) == currentQrNinshoRecord.ShutsujoTime ? currentQrNinshoRecord.ShutsujoEki : currentQrNinshoRecord.NyujoEki;
                        oldReservationInfo.StatusText = EXIT_TEXT; //出場
                    }
                    else
                    {
                        // Without a record for this direction, the status stamp is hidden and both
                        // texts are blanked.
                        oldReservationInfo.IsVisableStatusStamp = false;
                        oldReservationInfo.StatusText = string.Empty;
                        oldReservationInfo.StationName = string.Empty;
                    }
                    // Unlike the lookup above, this takes every record of this direction
                    // regardless of JininNo or KoteiSbt; refund is shown when any has
                    // MoshideStatus "1", and a null QrNinshoKanri gives false.
                    var moshideStatus = DtaModel.QrNinshoKanri?.Where(x => x.OfukuKbn == reservation.OfukuKbn);
                    oldReservationInfo.IsVisableRefund = moshideStatus is not null && moshideStatus.Any(x => x.MoshideStatus == "1");
                    newReservationInfoList.Add(oldReservationInfo);
                }
            }

            pageEntity.ReservationInfoList.Clear();
            pageEntity.ReservationInfoList = new ObservableCollection<ReservationInfo>(newReservationInfoList);
            // Re-selects the displayed entry by its previous direction, null if that direction is
            // gone.
            pageEntity.DispReservationtInfo = newReservationInfoList.FirstOrDefault(x => x.OfukuKbn == pageEntity.DispReservationtInfo?.OfukuKbn);
        }

        /// <summary>
        /// QR乗車券券番の製造
        /// </summary>
        /// <param name="qrTicketNo"></param>
        /// <returns></returns>
        private string GetQrTicketNumber(string? qrTicketNo = null)
        {
            // A null number yields null, which clears the shown ticket number.
            if (qrTicketNo is null)
            {
                return null;
            }

            // The first 22 characters are split 6-4-4-4-4, e.g. "ABCDEF0123456789012345" becomes
            // "ABCDEF-0123-4567-8901-2345"; characters past 22 are dropped, and a shorter string,
            // including an empty one, makes Substring throw ArgumentOutOfRangeException.
            string first = qrTicketNo.Substring(0, 6);
            string second = qrTicketNo.Substring(6, 4);
            string third = qrTicketNo.Substring(10, 4);
            string fourth = qrTicketNo.Substring(14, 4);
            string fifth = qrTicketNo.Substring(18, 4);
            return $"{first}-{second}-{third}-{fourth}-{fifth}";
        }

        /// <summary>
        /// 操作ログ更新
        /// </summary>
        /// <param name="aOperationID"></param>
        private void UpdateOperationLog(DSAJS611_ItemTransferID aOperationID, ShowQRTicketPageEntity pageEntity = null)
        {
            DtcIfdata DtcModel = localDataStore.GetDataStore<DtcIfdata>();
            OperationLog operationLog = new OperationLog();

            // Local time, to the millisecond.
            operationLog.StartDateTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.ScreenName = "DSAJS611";

            DtaScrStt DtaModel = localDataStore.GetDataStore<DtaScrStt>();
            operationLog.PrevScreenName = DtaModel.TransitionParent;
            // The enum value cast to int indexes both name arrays, so every ID passed in must be a
            // valid index into DSAJS611_TransitionDestinationScreenName and
            // DSAJS611_OperationName.
            operationLog.NextScreenName = DSAJS611_TransitionDestinationScreenName[(int)aOperationID];

            operationLog.OperationName = DSAJS611_OperationName[(int)aOperationID];

            // pageEntity may be null, its default, and is passed on as is.
            operationLog.Param01 = GetOpeLogButtonName(aOperationID, pageEntity);
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // Only ID_006 records the reservation number and PnrRef, with null or empty turned
            // into an empty string; other IDs leave Param02 and Param03 unset.
            if (aOperationID == DSAJS611_ItemTransferID.DSAJS611_ItemTransferID_006)
            {
                operationLog.Param02 = string.IsNullOrEmpty(dtaNadtil.YoyakuNo) ? string.Empty : dtaNadtil.YoyakuNo;
                operationLog.Param03 = string.IsNullOrEmpty(dtaNadtil.PnrRef) ? string.Empty : dtaNadtil.PnrRef;
            }

            // Replaces any OperationLog already held in DtcIfdata, then writes the store back.
            DtcModel.OperationLog = operationLog;
            localDataStore.SetDataStore(DtcModel);
        }
    }
}
