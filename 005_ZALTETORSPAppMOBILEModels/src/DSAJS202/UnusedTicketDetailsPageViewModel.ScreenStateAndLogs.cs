/*
 * Keeps the ticket-details (top) page's shared screen state, DtaScrStt, in step with page events,
 * and prepares other data held in the local data store. SetDtaScrStt loads the state object,
 * changes fields according to the event name and writes the object back. Other members mark a
 * push-notice row as read, merge two inquiry replies into one date-sorted reservation list, build
 * operation-log records and copy route info before the page is left. Some members read fields that
 * SetDtaScrStt resets, so the order of calls matters. One example is the push-notice id that the
 * read-mark step looks up.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using MOBILE = ZALTETOR.SPApp.MOBILE.Common;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 乗車券詳細（トップ)
/// </summary>
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
    /// <summary>
    /// 乗車券詳細（トップ)ページの画面の状態を保持するViewModel
    /// </summary>
    public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// 現在取り扱っている「DtaScrStt」にデータを追加・更新する
        /// </summary>
        /// <param name="aEventName">画面名とイベント名をつなげたイベント名</param>
        public void SetDtaScrStt(string aEventName)
        {
            // All branches change this one instance, and the write-back after the switch stores it
            // again. An unknown event falls to default and stores the state unchanged.
            DtaScrStt lDtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

            switch (aEventName)
            {
                case @"DialogResult":
                    // Only StartKbn "01" or "03" clears the launch fields, returning StartKbn to
                    // START_KBN_NORMAL. Any other StartKbn leaves PushtrsId, ScreenId and
                    // Parameter as they are.
                    if (lDtaScrStt.StartKbn == "01" || lDtaScrStt.StartKbn == "03")
                    {
                        lDtaScrStt.StartKbn = START_KBN_NORMAL;
                        lDtaScrStt.PushtrsId = null;
                        lDtaScrStt.ScreenId = null;
                        lDtaScrStt.Parameter = null;
                    }
                    break;

                case @"CheckNextProcess":
                    // This case, and the other ErrCodeRenban cases below, only set the error
                    // sequence code and touch no other field.
                    lDtaScrStt.ErrCodeRenban = "8026";
                    break;

                case @"CheckNotAvailableAppProcess":
                    lDtaScrStt.ErrCodeRenban = "8027";
                    break;

                case @"ChangeReservationDetails_Clicked":
                    DtaNadtil lDtaNadtilChangeClicked = localDataStore.GetDataStore<DtaNadtil>();
                    lDtaScrStt.TransitionParent = ScreenId.DSAJS202;
                    // The changeable check takes the business date from the app settings, the
                    // _kiboNo field and the stored reservation list. A result of "1" gives
                    // OperationMode "5" and "2" gives "8". Any other result gives "5" only when
                    // YusoJhohenKahi is true, and otherwise leaves OperationMode at its earlier
                    // value.
                    var lChangeableKbn = Functions.CheckChangeable(localDataStore, lDtaNadtilChangeClicked, Functions.GetBusinessDate(localDataStore.GetDataStore<MOBILE.Common.DataStore.Setting.AppSetting.AppSettings>()), _kiboNo, localDataStore.GetDataStore<DtaTAMilt>());
                    if (lChangeableKbn == "1")
                    {
                        lDtaScrStt.OperationMode = "5";
                    }
                    else if (lChangeableKbn == "2")
                    {
                        lDtaScrStt.OperationMode = "8";
                    }
                    else if (lDtaNadtilChangeClicked.YusoJhohenKahi == true)
                    {
                        lDtaScrStt.OperationMode = "5";
                    }
                    lDtaScrStt.BusinessKbn = "2";
                    // A non-null SokiyoyakuStatus gives ReservationKbn "3", and null gives "0".
                    // Refund uses the same rule.
                    if (lDtaNadtilChangeClicked.SokiyoyakuStatus != null)
                    {
                        lDtaScrStt.ReservationKbn = "3";
                    }
                    else
                    {
                        lDtaScrStt.ReservationKbn = "0";
                    }
                    break;

                case EVT_JUDGE_REFUND_PROCESS:
                    DtaNadtil lDtaNadtilRefund = localDataStore.GetDataStore<DtaNadtil>();
                    lDtaScrStt.TransitionParent = ScreenId.DSAJS202;
                    // A refund always gets OperationMode "5" and BusinessKbn "5", whatever the
                    // reservation state is.
                    lDtaScrStt.OperationMode = "5";
                    lDtaScrStt.BusinessKbn = "5";
                    if (lDtaNadtilRefund.SokiyoyakuStatus != null)
                    {
                        lDtaScrStt.ReservationKbn = "3";
                    }
                    else
                    {
                        lDtaScrStt.ReservationKbn = "0";
                    }

                    break;

                case EVT_JUDGE_CANCELLATION_PROCESS:

                    DtaNadtil lDtaNadtilCancellation = localDataStore.GetDataStore<DtaNadtil>();
                    lDtaScrStt.TransitionParent = ScreenId.DSAJS202;
                    lDtaScrStt.OperationMode = "5";
                    lDtaScrStt.BusinessKbn = "4";
                    // The first test wins. For example, YoyakujtKbn "2" with a non-empty
                    // TicketListReqUkeNo still yields "1", not "2". YoyakujtKbn "0" with an empty
                    // TicketListReqUkeNo matches neither test and keeps the previous
                    // ReservationKbn.
                    if (lDtaScrStt.TicketListReqUkeNo != string.Empty ||
                       ((lDtaNadtilCancellation.YoyakujtKbn == "1" || lDtaNadtilCancellation.YoyakujtKbn == "3")))
                    {
                        lDtaScrStt.ReservationKbn = "1";
                    }
                    else if (lDtaNadtilCancellation.YoyakujtKbn == "2" || lDtaNadtilCancellation.YoyakujtKbn == "4")
                    {
                        lDtaScrStt.ReservationKbn = "2";
                    }
                    break;

                case @"SettlementChangeCreditCard_Clicked":

                    DtaNadtil lDtaNadtilSetChangeClicked = localDataStore.GetDataStore<DtaNadtil>();

                    lDtaScrStt.TransitionParent = ScreenId.DSAJS202;
                    lDtaScrStt.OperationMode = "5";
                    // This is true only when at least one stored reservation has UkeJt "01". A
                    // null Reservations array gives false.
                    bool isIncludedInContentsOfUse = localDataStore.GetDataStore<DtaTAMilt>().Reservations?.Any(x => x.UkeJt == "01") == true;
                    // YoyakujtKbn "0" or "4" always gives "3". YoyakujtKbn "3" gives "3" only when
                    // no stored reservation has UkeJt "01". For example, "3" with such a
                    // reservation falls to BusinessKbn "2", as do "1", "2" and any other value.
                    if (lDtaNadtilSetChangeClicked.YoyakujtKbn == "0"
                        || (lDtaNadtilSetChangeClicked.YoyakujtKbn == "3" && !isIncludedInContentsOfUse)
                        || lDtaNadtilSetChangeClicked.YoyakujtKbn == "4")
                    {
                        lDtaScrStt.BusinessKbn = "3";
                    }
                    else
                    {
                        lDtaScrStt.BusinessKbn = "2";
                    }
                    lDtaScrStt.ReservationKbn = JudgeYoyakuKbn();
                    string lSelectOtokyuSyoKbn = null;
                    // Flag "1" takes precedence: payments with both "1" and "2" give "1". Null
                    // Payments, or no payment with either flag, leave SelectOtokyuSyoKbn null.
                    if (lDtaNadtilSetChangeClicked.Payments?.Any(x => x.OtokyusyoFlg == "1") == true)
                    {
                        lSelectOtokyuSyoKbn = "1";
                    }
                    else if (lDtaNadtilSetChangeClicked.Payments?.Any(x => x.OtokyusyoFlg == "2") == true)
                    {
                        lSelectOtokyuSyoKbn = "2";
                    }
                    lDtaScrStt.SelectOtokyuSyoKbn = lSelectOtokyuSyoKbn;
                    break;

                case @"ShowTicketDetailsScreen":
                case @"ShowTicketDetailsFromSecondScreen":
                    {
                        var lDtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                        // Both the direct and the second-screen entry reset OperationMode to "0"
                        // before the payment-derived fields are filled.
                        lDtaScrStt.OperationMode = "0";
                        if (lDtaScrStt.StartKbn == "01"
                            || lDtaScrStt.StartKbn == "03")
                        {
                            // Unlike DialogResult, this reset also clears BusinessKbn, so the
                            // launch-origin state does not carry into later work.
                            lDtaScrStt.BusinessKbn = string.Empty;
                            lDtaScrStt.StartKbn = START_KBN_NORMAL;
                            lDtaScrStt.PushtrsId = null;
                            lDtaScrStt.ScreenId = null;
                            lDtaScrStt.Parameter = null;
                        }
                        lDtaScrStt.YoyakuJtKbn = lDtaNadtil.YoyakujtKbn;
                        // For YoyakujtKbn "0", "3" or "4" the payment whose KiboNo matches the
                        // detail's KiboNo is used. Any other value uses the first payment.
                        // KessaiKbn and StartUriDay below follow the same choice, so all three
                        // fields come from one payment.
                        if (lDtaNadtil.YoyakujtKbn == "0"
                            || lDtaNadtil.YoyakujtKbn == "3"
                            || lDtaNadtil.YoyakujtKbn == "4")
                        {
                            lDtaScrStt.PriyoFlg = lDtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == lDtaNadtil.KiboNo).PriyoFlg;
                        }
                        else
                        {
                            lDtaScrStt.PriyoFlg = lDtaNadtil.Payments[0].PriyoFlg;
                        }
                        // FavFlg is forced to "0" only when the detail was opened from DSAJS201. A
                        // "1" set by the favorite callback is kept, while null or any other value
                        // becomes "0".
                        if (lDtaScrStt.SyosaiSeniId == ScreenId.DSAJS201 && lDtaScrStt.FavFlg != "1")
                        {
                            lDtaScrStt.FavFlg = "0";
                        }
                        if (lDtaNadtil.YoyakujtKbn == "0"
                            || lDtaNadtil.YoyakujtKbn == "3"
                            || lDtaNadtil.YoyakujtKbn == "4")
                        {
                            // Only KessaiFlg true maps to "1". False or null gives "0".
                            lDtaScrStt.KessaiKbn = lDtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == lDtaNadtil.KiboNo).KessaiFlg == true ? "1" : "0";
                        }
                        else
                        {
                            lDtaScrStt.KessaiKbn = lDtaNadtil.Payments[0].KessaiFlg == true ? "1" : "0";
                        }
                        if (lDtaNadtil.YoyakujtKbn == "0"
                            || lDtaNadtil.YoyakujtKbn == "3"
                            || lDtaNadtil.YoyakujtKbn == "4")
                        {
                            lDtaScrStt.StartUriDay = lDtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == lDtaNadtil.KiboNo).StartUriDay;
                        }
                        else
                        {
                            lDtaScrStt.StartUriDay = lDtaNadtil.Payments[0].StartUriDay;
                        }
                        break;
                    }

                case EVT_BACK_BUTTON_PROCESS:
                    // Leaving the page sets TransitionParent to this screen and clears the
                    // favorite, ticket-list request number, settlement and reservation fields, so
                    // the next entry starts from defaults.
                    lDtaScrStt.TransitionParent = ScreenId.DSAJS202;
                    lDtaScrStt.FavFlg = "0";
                    lDtaScrStt.TicketListReqUkeNo = string.Empty;
                    lDtaScrStt.KessaiKbn = "0";
                    lDtaScrStt.ReservationKbn = string.Empty;
                    break;

                case @"FavoriteRegisterProcess":
                    lDtaScrStt.ErrCodeRenban = "8013";
                    break;

                case EVT_CALLBACK_DEVICE_APP_FAVORITE_INFO_MAINTE_PROCESS:
                    // Set after the favorite-maintenance callback. A later ShowTicketDetails event
                    // keeps it as "1".
                    lDtaScrStt.FavFlg = "1";
                    break;

                case @"CancelAPreOrder_Clicked":
                    var lDtaTAMilt = localDataStore.GetDataStore<DtaTAMilt>();
                    var rideDateList = new System.Collections.Generic.List<string>();

                    // Only entries with no YoyakuJt and UkeJt "01" are taken. SetDtaTAMilt fills
                    // YoyakuJt only for entries built from the usage-content reply, so matches
                    // come from the ticket-inquiry side.
                    for (var i = 0; i < lDtaTAMilt.Reservations.Length; i++)
                    {
                        var data = lDtaTAMilt.Reservations[i];
                        if (data.YoyakuJt == null
                            && data.UkeJt == "01")
                        {
                            // Each matching use date becomes an eight-digit yyyyMMdd string.
                            rideDateList.Add(Functions.StringToDateTime(data.DateTimeOfUse).ToString("yyyyMMdd"));
                        }
                    }
                    // Two matching entries give two eight-digit values joined by one comma. No
                    // match gives an empty string.
                    lDtaScrStt.SelectRideDate = string.Join(",", rideDateList);
                    lDtaScrStt.TransitionParent = ScreenId.DSAJS202;
                    lDtaScrStt.OperationMode = "5";
                    lDtaScrStt.BusinessKbn = "4";
                    lDtaScrStt.ReservationKbn = "1";
                    break;

                case @"CheckChangeICCard_Clicked":
                case @"IssueReceipt_Clicked":
                    // Both buttons only record the parent screen and clear the business and
                    // reservation kinds. OperationMode is left unchanged.
                    lDtaScrStt.TransitionParent = ScreenId.DSAJS202;
                    lDtaScrStt.BusinessKbn = string.Empty;
                    lDtaScrStt.ReservationKbn = string.Empty;
                    break;

                case @"OnShareProcessing":
                    lDtaScrStt.ErrCodeRenban = "8029";
                    break;

                default:
                    break;
            }
            //ローカルデータストアを再設定する
            localDataStore.SetDataStore(lDtaScrStt);
        }

        /// <summary>
        /// NADTA_HISTORY詳細から遷移してきたとき、データを更新する。
        /// </summary>
        public void SetPushNotificationHistoryDetailsTable()
        {
            // Works only for StartKbn "01". SetDtaScrStt resets StartKbn and clears PushtrsId on
            // DialogResult and the ticket-details events, so this must run before those events to
            // find the notice.
            if (localDataStore.GetDataStore<DtaScrStt>().StartKbn == "01")
            {
                var lDtcNotificationSaveItems = new System.Collections.Generic.List<MOBILE.Common.DB.Table.PushNoticeReadManage>();

                // Matches the notice whose id equals the stored PushtrsId and whose Recno is 0. No
                // match leaves the table untouched.
                var lPushnoticeReadManage = localDataBase
                .GetDataTable<MOBILE.Common.DB.Table.PushNoticeReadManage>()
                .FirstOrDefault(x => x.NotificationInfoId == localDataStore.GetDataStore<DtaScrStt>().PushtrsId
                                && x.Recno == 0);

                if (lPushnoticeReadManage is not null)
                {
                    lPushnoticeReadManage.ReadFlg = "1";
                    // The read time is the server date kept in DtaSVDate, not the device clock.
                    lPushnoticeReadManage.LastUpdateTime = localDataStore.GetDataStore<DtaSVDate>().SvDate;
                    lDtcNotificationSaveItems.Add(lPushnoticeReadManage);

                    //テーブル更新
                    localDataBase.Delete<MOBILE.Common.DB.Table.PushNoticeReadManage>(lDtcNotificationSaveItems);
                    // The row was deleted just before, so writing it back replaces the stored copy
                    // with the one marked read.
                    localDataBase.SetDataTable<MOBILE.Common.DB.Table.PushNoticeReadManage>(lDtcNotificationSaveItems);
                }
            }
        }
        

        /// <summary>
        /// 「DtaTAMilt」にデータを保持する。
        /// </summary>
        /// <param name="aDtaNAHtry">乗車券照会応答</param>
        /// <param name="aContentsOfUse">利用内容照会応答</param>
        public void SetDtaTAMilt(List<Reservation> aDtaNAHtry, List<ContentsOfUse> aContentsOfUse)
        {
            // Starts from the list already stored and appends to it. Nothing removes duplicates,
            // so passing the same replies twice stores their entries twice.
            DtaTAMilt laCurrentMilt = localDataStore.GetDataStore<DtaTAMilt>();
            List<TAMiltReservation> laTAMilt = new List<TAMiltReservation>();

            // A null or empty stored array adds nothing here. The new entries then make up the
            // whole list.
            if (laCurrentMilt.Reservations != null && laCurrentMilt.Reservations.Length != 0)
            {
                foreach (var item in laCurrentMilt.Reservations)
                {
                    laTAMilt.Add(item);
                }
            }
            if (aDtaNAHtry != null)
            {
                foreach (var laReserve in aDtaNAHtry)
                {
                    // Entries from the ticket-inquiry reply get KessaiKbn "1" when KessaiFlg is
                    // true and "2" otherwise, null included. They carry UkeJt but no YoyakuJt.
                    laTAMilt.Add(new TAMiltReservation
                    {
                        ReqUkeNo = laReserve.ReqUkeNo,
                        YoyakuNo = laReserve.YoyakuNo,
                        PnrRef = laReserve.PnrRef,
                        YoyakujyunNo = laReserve.YoyakujyunNo,
                        JiukeNo = laReserve.JiukeNo,
                        YaukeNo = laReserve.YaukeNo,
                        DepartEki = laReserve.DepartEki,
                        ArrivalEki = laReserve.ArrivalEki,
                        DateTimeOfUse = laReserve.DateTimeOfUse,
                        DateTimeOfArrival = laReserve.DateTimeOfArrival,
                        KessaiKbn = laReserve.KessaiFlg == true ? "1" : "2",
                        UkeJt = laReserve.UkeJt
                    });
                }
                // The array is rebuilt only when this list is given. If both arguments are null,
                // the stored reservations keep their earlier contents.
                laCurrentMilt.Reservations = laTAMilt.ToArray();
            }

            if (aContentsOfUse != null)
            {
                foreach (var laReserve in aContentsOfUse)
                {
                    // Usage-content entries always get KessaiKbn "3", which sets them apart from
                    // ticket-inquiry entries. They carry YoyakuJt but no UkeJt.
                    laTAMilt.Add(new TAMiltReservation
                    {
                        ReqUkeNo = laReserve.ReqUkeNo,
                        YoyakuNo = laReserve.YoyakuNo,
                        PnrRef = laReserve.PnrRef,
                        YoyakujyunNo = laReserve.YoyakujyunNo,
                        JiukeNo = laReserve.JiukeNo,
                        YaukeNo = laReserve.YaukeNo,
                        DepartEki = laReserve.DepartEki,
                        ArrivalEki = laReserve.ArrivalEki,
                        DateTimeOfUse = laReserve.DateTimeOfUse,
                        DateTimeOfArrival = laReserve.DateTimeOfArrival,
                        KessaiKbn = "3",
                        YoyakuJt = laReserve.YoyakuJt
                    });
                }
                // laTAMilt already holds the earlier entries and the ticket-inquiry ones, so this
                // assignment includes both.
                laCurrentMilt.Reservations = laTAMilt.ToArray();
            }
            // Orders the merged list by DateTimeOfUse, compared as strings. The null-conditional
            // keeps a list that is still null as null, for example when nothing was stored and
            // both arguments are null.
            laCurrentMilt.Reservations = laCurrentMilt.Reservations?.OrderBy(x => x.DateTimeOfUse).ToArray();
            localDataStore.SetDataStore(laCurrentMilt);
        }

        /// <summary>
        /// オペレーションログ
        /// 払戻/キャンセル判定処理用
        /// </summary>
        public void SetDtcIfdataOpeLogJudgeRefundOrCancellation(string oldTransitionParent)
        {
            // The refund/cancel judge events in SetDtaScrStt overwrite TransitionParent with
            // DSAJS202, so the caller passes the earlier parent in as the previous screen name.
            DtcIfdata lDtcIfdata = new DtcIfdata();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // The log records local device time with milliseconds. It always names DSAJS112 as the
            // next screen and uses the refund operation and parameter strings.
            lDtcIfdata.OperationLog = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC.OperationLog
            {
                StartDateTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                ScreenName = ScreenId.DSAJS202,
                PrevScreenName = oldTransitionParent,
                NextScreenName = ScreenId.DSAJS112,
                OperationName = OPELOG_STR_REFUND_BUTTNON,
                Param01 = OPELOG_STR_REFUND,
                //乗車券詳細
                Param02 = (dtaNadtil.SansyKiboNo == 2 ? dtaNadtil.UkeNo2 : (dtaNadtil.SansyKiboNo == 3 ? dtaNadtil.UkeNo3 : dtaNadtil.UkeNo1)),
                Param03 = dtaNadtil.UkeNo1,
                Param04 = dtaNadtil.UkeNo2,
                Param05 = dtaNadtil.UkeNo3,
                Param06 = dtaNadtil.YoyakuNo,
                Param07 = dtaNadtil.PnrRef,
                Param08 = dtaNadtil.YoyakujyunNo.ToString(),
                Param09 = dtaNadtil.JiukeNo,
                Param10 = dtaNadtil.YaukeNo,
                //先頭の乗車券
                Param11 = (localDataStore.GetDataStore<DtaWkHtry>().Reservations?.Count() > 0
                        ? localDataStore.GetDataStore<DtaWkHtry>().Reservations.FirstOrDefault(x => x.JiukeNo == dtaNadtil.JiukeNo)?.ReqUkeNo
                        : dtaScrStt.TicketListReqUkeNo),
                Param12 = dtaNadtil.YusoStatus,
                Param13 = dtaNadtil.SokiyoyakuStatus,
                Param14 = dtaNadtil.YusoJhohenKahi.ToString(),
                Param15 = dtaNadtil.ZawarikokaiFlg.ToString()
            };

            //ローカルデータストアにセット
            localDataStore.SetDataStore(lDtcIfdata);
        }

        /// <summary>
        /// オペレーションログ
        /// お気に入りに登録ボタン押下時用
        /// </summary>
        public void SetDtcIfdataOpeLogFavoriteRegisterProcess()
        {
            // Builds the same fifteen parameters as the refund log, except for Param01 and the
            // operation name. The next screen is this page itself.
            DtcIfdata lDtcIfdata = new DtcIfdata();
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();

            lDtcIfdata.OperationLog = new ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC.OperationLog
            {
                StartDateTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"),
                ScreenName = ScreenId.DSAJS202,
                PrevScreenName = dtaScrStt.TransitionParent,
                NextScreenName = ScreenId.DSAJS202,
                OperationName = OPELOG_STR_FAVORITE_BUTTNON,
                Param01 = "お気に入り登録する",
                //乗車券詳細
                Param02 = (dtaNadtil.SansyKiboNo == 2 ? dtaNadtil.UkeNo2 : (dtaNadtil.SansyKiboNo == 3 ? dtaNadtil.UkeNo3 : dtaNadtil.UkeNo1)),
                Param03 = dtaNadtil.UkeNo1,
                Param04 = dtaNadtil.UkeNo2,
                Param05 = dtaNadtil.UkeNo3,
                Param06 = dtaNadtil.YoyakuNo,
                Param07 = dtaNadtil.PnrRef,
                Param08 = dtaNadtil.YoyakujyunNo.ToString(),
                Param09 = dtaNadtil.JiukeNo,
                Param10 = dtaNadtil.YaukeNo,
                //先頭の乗車券
                Param11 = (localDataStore.GetDataStore<DtaWkHtry>().Reservations?.Count() > 0
                        ? localDataStore.GetDataStore<DtaWkHtry>().Reservations.FirstOrDefault(x => x.JiukeNo == dtaNadtil.JiukeNo)?.ReqUkeNo
                        : dtaScrStt.TicketListReqUkeNo),
                Param12 = dtaNadtil.YusoStatus,
                Param13 = dtaNadtil.SokiyoyakuStatus,
                Param14 = dtaNadtil.YusoJhohenKahi.ToString(),
                Param15 = dtaNadtil.ZawarikokaiFlg.ToString()
            };

            //ローカルデータストアにセット
            localDataStore.SetDataStore(lDtcIfdata);
        }

        /// <summary>
        /// 「DtaRRInfo」にデータを保持する。
        /// </summary>
        public void SetDtaRRInfo()
        {
            // Reads the parent screen recorded in the current screen state, so the value depends
            // on which SetDtaScrStt events ran before.
            string laTransitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;

            //初回遷移かつ遷移元にデータを残してあることが条件
            if (laTransitionParent == "DSAJS201"
                || laTransitionParent == "DSAJS005")
            {
                DtaRRInfo lDtaRRInfo = new DtaRRInfo();
                // A deep copy is stored, so later edits to the stored DtaRLInfo do not show
                // through the new DtaRRInfo. Any other parent screen leaves DtaRRInfo as it was.
                lDtaRRInfo.Rrinfo = localDataStore.GetDataStore<DtaRLInfo>().DeepCopy<DtaRLInfo>();
                localDataStore.SetDataStore(lDtaRRInfo);
            }
        }
    }
}
