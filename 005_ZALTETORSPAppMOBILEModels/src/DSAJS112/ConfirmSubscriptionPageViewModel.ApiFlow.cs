/*
 * Runs the confirm-subscription screen's chain of reservation API calls and builds its
 * payment-card list, reading and writing the shared `localDataStore` stores such as `DtaScrStt`,
 * `DtaNadtil`, `DtaTAMilt` and `DtaRSRute`. After the membership-information callback, the code
 * runs the suspended-section check and then the deadline check. It then either calls the
 * member-number check directly (when the screen came from DSAJS111) or calls `CallNextApiFlow`.
 * `CallNextApiFlow` picks an API from `GetInitApiCallType` and stores that choice in
 * `_initApiCallType`, and `CallBackApiProcess` switches on the same field. So `CallNextApiFlow`
 * must run before the callback. The callback saves results, may repeat AI-403 or chain AI-423
 * after AI-401, and finally goes to the member-number check, DSAJS111 or `CallBackAfterProcess`.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;


using ZALTETOR.SPApp.ONPRE.Common.API.Model.Enum;
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112;

public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
{
    /// <summary>
    /// Returns the number of reservations in the `DtaTAMilt` store, or 0 when the store or its
    /// `Reservations` array is null.
    /// </summary>
    private int GetTicketlessAdvenceMultiInfoListCount()
    {
        return localDataStore.GetDataStore<DtaTAMilt>()?.Reservations?.Length ?? 0;
    }

    /// <summary>
    /// Checks whether the current combination of `BusinessKbn`, `ReservationKbn` and
    /// `OperationMode` in `DtaScrStt` is rejected. A `BusinessKbn` outside "1" to "5" matches no
    /// case and leaves the result false.
    /// </summary>
    private bool IsErrorOperationReservationKbnKentei()
    {
        string errorStr;
        var result = false;

        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        switch (dtaScrStt.BusinessKbn)
        {
            // For `BusinessKbn` "1", an early reservation passes only in normal-application mode.
            // Any other reservation kind passes in normal application, ticketless advance
            // reservation, favorite or use-point mode.
            case "1":
                if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
                {
                    if (dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION)
                    {
                        result = true;
                    }
                }
                else if (dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION && dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_TICKETLESS_ADVANCE_RESERVATION && dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_FAVORITE && dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_USE_POINT)
                {
                    result = true;
                }
                break;
            // "3" and "4" reject only the normal reservation kind, whatever the operation mode.
            case "3":
            case "4":
                if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION)
                {
                    result = true;
                }
                break;
            // "2" accepts only the two ride-change operation modes, ride change and ride change of
            // the return trip only.
            case "2":
                if (dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_RIDE_CHANGE && dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY)
                {
                    result = true;
                }
                break;
            // "5" accepts only the normal or early reservation kinds.
            case "5":
                if (dtaScrStt.ReservationKbn != DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION && dtaScrStt.ReservationKbn != DTASCRSTT_RESERVATIONKBN_EARLY_RESERVATION)
                {
                    result = true;
                }
                break;
        }

        // On rejection the spinner is closed and error code "8006" is recorded before the message
        // is fetched, so the dialog shows the comment text stored under "018069".
        if (result)
        {
            _modelInstance.ClosePopUpActivityIndicator();

            SetDtaScrSttErrorCodeRenban("8006");
            errorStr = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018069");

            // The dialog is started on a thread-pool task through a discard, so this method
            // returns true without waiting for the user to answer it.
            _ = Task.Run(() => AfteConfirmationReturnToHOMEDialogDisplay(errorStr, MessageIdGeneratorCode(), "ホーム画面に戻る", 1));
        }

        return result;
    }

    /// <summary>
    /// Rebuilds `parentEntity.PaymentWayList`. Null means no payment section is shown. Otherwise
    /// the list holds either the single card of the refund payment or the registered cards with the
    /// newest `CardHenDate` first, and then one unexpired card may be marked checked.
    /// </summary>
    private void SetCreditInformationList(ConfirmSubscriptionPageEntity parentEntity)
    {
        // Cleared first so that every early return below leaves the list null rather than holding
        // entries from a previous call.
        parentEntity.PaymentWayList = null;
        switch (this.ViewPageType)
        {
            case ViewPageType.FreeTicket:
            case ViewPageType.RideChangeSeat:
            case ViewPageType.CancelAdvanceReception:
            case ViewPageType.CancelAdvanceTicketless:
            case ViewPageType.CancelNightReception:
            case ViewPageType.CancelUnliquidated:
            case ViewPageType.EarlyRideChangeSeatZawariAfter:
                return;
        }

        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
        // In ride-change mode, a payment whose `PriyoFlg` is "2" or "3" can suppress the card
        // list.
        var hidePointUseFlgList = new string[] { "2", "3" };

        var labelDisplayFlg = false;
        if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
        {
            // A null `Payments` array counts as having no such payment.
            var isHidePoint = dtaNadtil.Payments?.Any(x => hidePointUseFlgList.Contains(x.PriyoFlg)) ?? false;
            switch (dtaScrStt.BusinessKbn)
            {
                case "2":
                    if (dtaScrStt.JoshahenkoKbn == DTASCRSTT_JOSHAHENKOKBN_CHANGE_DATE && isHidePoint)
                    {
                        return;
                    }

                    break;
                // For `BusinessKbn` "5" the list is also skipped when the first confirm entry has
                // no refund details; otherwise the cards are shown with labeling on. `First()`
                // throws if `ConfirmSubscriptionList` is empty.
                case "5":
                    if (isHidePoint)
                    {
                        return;
                    }

                    if (!parentEntity.ConfirmSubscriptionList.First().RefundAmountDetailList.Any())
                    {
                        return;
                    }

                    labelDisplayFlg = true;
                    break;
            }
        }

        parentEntity.PaymentWayList = new ObservableCollection<PaymentWayEntity>();
        // Expiry is judged against `StartUriDay` for advance reservations, and otherwise against
        // the first eight characters of the server date.
        var todayStr = dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION ? dtaScrStt.StartUriDay : localDataStore.GetDataStore<DtaSVDate>().SvDate.Substring(0, 8);

        // 定期四券情報_R券種別抜き出し
        int? ticketKind = null;
        if (IsSelectOtokyu())
        {
            if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_YOYAKU && (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_NOMAL_APPLICATION || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_TICKETLESS_ADVANCE_RESERVATION || dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE) ||
                (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU || dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_KESSAI))
            {
                // `ticketKind` becomes 2 for the middle selection and 1 for any other selection.
                // It stays null when no Otokyu is selected or the business and mode pair is not
                // listed, and then no card is filtered out below.
                ticketKind = dtaScrStt.SelectOtokyuSyoKbn == DTASCRSTT_SELECTOTOKYUSYOKBN_MIDDLE ? 2 : 1;
            }
        }

        //画面内カード情報リストを取得
        var creditListFromDtuCredit = localDataStore.GetDataStore<DtuCredit>();

        // For the refund business only the card of the payment whose `KiboNo` equals
        // `DtaNadtil.KiboNo` is listed, and it is already checked. `First` throws when no payment
        // matches, and `.Value` throws when the card expiry year or month is null.
        if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HARAIMODOSI)
        {
            var payment = dtaNadtil.Payments.First(x => x.KiboNo == dtaNadtil.KiboNo);
            var paymentWayEntity = new PaymentWayEntity(parentEntity)
            {
                IsChecked = true,
                IsLabeling = labelDisplayFlg,
                CreditNo = payment.CardToken,
                YukokigenYY = payment.CardKigenYY!.Value,
                YukokigenMM = payment.CardKigenMM!.Value
            };
            // When the payment's token matches a registered card, the name, logo and expiry come
            // from that registration. Otherwise only the payment's brand is shown and expiry is
            // computed from the server date.
            var dtuCredit = creditListFromDtuCredit.CreditCards?.FirstOrDefault(x => x.CardCnt == payment.CardToken);
            if (dtuCredit != null)
            {
                paymentWayEntity.CreditName = dtuCredit.Aisho;
                paymentWayEntity.CreditLogoImageFileName = Functions.GetCardBrandImg(localDataStore, Functions.Toint(dtuCredit.CardSbt));
                paymentWayEntity.IsCreditExpired = !Functions.CheckCreditCardExpirationDate(localDataStore, todayStr, creditListFromDtuCredit, paymentWayEntity.CreditNo);
            }
            else
            {
                paymentWayEntity.CreditBrandName = payment.CardBrand;
                // This holds the two-digit year of the server date, for example 2031 % 100 = 31, to
                // compare with the two-digit expiry year.
                var serverYear = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate).Year % 100;

                // 条件式の判定を行う
                if (serverYear < paymentWayEntity.YukokigenYY || (serverYear == paymentWayEntity.YukokigenYY && Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate).Month <= paymentWayEntity.YukokigenMM))
                {
                    paymentWayEntity.IsCreditExpired = false;
                }
                else
                {
                    paymentWayEntity.IsCreditExpired = true;
                }
            }

            parentEntity.PaymentWayList.Add(paymentWayEntity);
        }
        else
        {
            // With no registered cards, or with a `ticketKind` that no card's `ViewSbtShosai`
            // equals, the list stays empty but not null.
            if (creditListFromDtuCredit.CreditCards != null && creditListFromDtuCredit.CreditCards.Length >= 1)
            {
                var appSettings = localDataStore.GetDataStore<AppSettings>();
                foreach (var creditCard in creditListFromDtuCredit.CreditCards.OrderByDescending(x => x.CardHenDate))
                {
                    // 定期四券情報_R券種別で使用済かどうかで判定。
                    if (ticketKind != null)
                    {
                        if (ticketKind != creditCard.ViewSbtShosai)
                        {
                            continue;
                        }
                    }

                    // A security code is asked for only when the app setting
                    // `SecCodeUnnecessaryFlg` is exactly "0".
                    var paymentWayEntity = new PaymentWayEntity(parentEntity)
                    {
                        IsLabeling = labelDisplayFlg,
                        CreditName = creditCard.Aisho,
                        CreditLogoImageFileName = Functions.GetCardBrandImg(localDataStore, Functions.Toint(creditCard.CardSbt)),
                        CreditNo = creditCard.CardCnt,
                        YukokigenYY = creditCard.YukokigenYY,
                        YukokigenMM = creditCard.YukokigenMM,
                        IsSecurityCode = "0" == appSettings.GetAppSettingData("SecCodeUnnecessaryFlg"),
                        IsCreditExpired = !Functions.CheckCreditCardExpirationDate(localDataStore, todayStr, creditListFromDtuCredit, creditCard.CardCnt)
                    };

                    parentEntity.PaymentWayList.Add(paymentWayEntity);
                }
            }

            // The card to preselect is chosen by priority. First comes the only listed card, then
            // the card stored in `DtaScrStt.CreditCardNo`. For HENKOU or KESSAI it is next the
            // card of the payment with the matching `KiboNo`, then the favorite's card, and last
            // the card in `DtaBaifst`.
            var creditNo = string.Empty;

            if (parentEntity.PaymentWayList.Count == 1)
            {
                creditNo = parentEntity.PaymentWayList.First().CreditNo;
            }
            else if (!string.IsNullOrEmpty(dtaScrStt.CreditCardNo))
            {
                // 前画面で選択したクレジットカード
                creditNo = dtaScrStt.CreditCardNo;
            }
            else if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_HENKOU || dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_KESSAI)
            {
                var kiboNo = dtaNadtil.KiboNo;
                // For these two cancel pages the payment of `KiboNo` 1 is used instead of the
                // current `KiboNo`.
                if (this.ViewPageType == ViewPageType.CancelNightReception || this.ViewPageType == ViewPageType.CancelUnliquidated)
                {
                    kiboNo = 1;
                }

                // `creditNo` becomes null when no payment has that `KiboNo`.
                creditNo = dtaNadtil.Payments.FirstOrDefault(x => x.KiboNo == kiboNo)?.CardToken;
            }
            else if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE)
            {
                var favoriteData = localDataStore.GetDataStore<DtuSdfvrt>().FavoriteDatas.FirstOrDefault(x => x.Id == dtaScrStt.FavoritNo);
                creditNo = favoriteData?.CardCnt;
            }
            else if (!string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().CardCnt))
            {
                creditNo = localDataStore.GetDataStore<DtaBaifst>().CardCnt;
            }

            // An expired card is never checked, even when it is the only one listed, so the list
            // can end with no checked entry.
            var paymentWay = parentEntity.PaymentWayList.FirstOrDefault(x => x.CreditNo == creditNo && !x.IsCreditExpired);
            if (paymentWay != null)
            {
                paymentWay.IsChecked = true;
            }
        }
    }

    /// <summary>
    /// 会員証表示画面への遷移元ビューが確認画面の場合のコールバック処理
    /// </summary>
    private void CallBackGetMembershipManagementInformationProcess()
    {
        // 指定席停止区間チェック
        if (!CheckReturnSeetMap())
        {
            // A false result means `CheckReturnSeetMap` has already sent the flow through
            // `CallBackAfterProcess`, so only the spinner is closed here.
            _modelInstance.ClosePopUpActivityIndicator();
        }
        else
        {
            //締切チェック
            if (IsShimekiriTimeError())
            {
                _modelInstance.ClosePopUpActivityIndicator();

                // Error code "8028" is recorded before the comment text "018078" is fetched and
                // shown.
                SetDtaScrSttErrorCodeRenban("8028");
                // エラーメッセージ取得
                var commentSetting = localDataStore.GetDataStore<CommentSetting>();
                var errorStr = commentSetting.GetCommentStore("018078");

                // After OK is pressed, the app switches to tab index 3 and pops the modal stack
                // back to its root.
                ShowDisplayAlert(errorStr, "OK",
                    () =>
                    {
                        navigationService.TabPageMove(3);
                        navigationService.PopToRootModalAsync();
                    });
            }
            else
            {

                // 遷移元によってコールする以下のAPIが異なる.
                var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

                // A screen reached from DSAJS111 goes straight to the member-number check and
                // skips the API chain.
                if (dtaScrStt.TransitionParent == "DSAJS111")
                {
                    // API「オトク会員番号チェックAPI(AI-406)」をコールする.
                    CallApiOtokyuMenberNoCheck();
                }
                else
                {
                    // API「指定特急予約登録API(AI-400)」、「事前予約申込み(回数券定期含む)(AI-403)」、
                    // 「乗車変更(回数券定期含む)API（AI-412）」 or「窓口受取予約API(AI-411)」
                    CallNextApiFlow();
                }
            }
        }
    }

    /// <summary>
    /// 運休区間チェック
    /// </summary>
    /// <returns>変更の有無(true：変更あり/false：変更なし)</returns>
    public bool CheckReturnSeetMap()
    {
        // Each row is a rule in which `ReservationKbn` must match. An empty `SeetChangeKbn` or
        // `DesiredProcessCancelFlg` matches anything; otherwise it must equal the value in
        // `DtaScrStt`. The first matching row wins.
        var items = new[]
        {
            new
            {
                ReservationKbn = "0", SeetChangeKbn = "0", DesiredProcessCancelFlg = string.Empty,
                IsSetDtaScrStt = true
            },
            new
            {
                ReservationKbn = "0", SeetChangeKbn = "1", DesiredProcessCancelFlg = string.Empty,
                IsSetDtaScrStt = false
            },
            new
            {
                ReservationKbn = "2", SeetChangeKbn = "0", DesiredProcessCancelFlg = string.Empty,
                IsSetDtaScrStt = true
            },
            new
            {
                ReservationKbn = "1", SeetChangeKbn = string.Empty, DesiredProcessCancelFlg = "0",
                IsSetDtaScrStt = true
            },
        };

        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        var result = items.FirstOrDefault(x =>
        {
            if (x.ReservationKbn == dtaScrStt.ReservationKbn)
            {
                // `&&` binds tighter than `||`, so this reads as (non-empty and equal) or empty,
                // and the next condition has the same shape.
                if (!string.IsNullOrEmpty(x.SeetChangeKbn) && x.SeetChangeKbn == dtaScrStt.SeetChangeKbn
                    || string.IsNullOrEmpty(x.SeetChangeKbn))
                {
                    if (!string.IsNullOrEmpty(x.DesiredProcessCancelFlg)
                        && x.DesiredProcessCancelFlg == dtaScrStt.DesiredProcessCancelFlg
                        || string.IsNullOrEmpty(x.DesiredProcessCancelFlg))
                    {
                        return true;
                    }
                }
            }

            return false;
        });

        // Example: `ReservationKbn` "0" with `SeetChangeKbn` "1" matches the second row, so
        // `CallBackAfterProcess` runs without the seat-map state being set. Any match returns
        // false to stop the caller's flow, and no match returns true so it continues.
        if (result != null)
        {
            // 座席案内図画面遷移
            if (result.IsSetDtaScrStt)
            {
                // 遷移先メソッド名
                SetDtaScrSttReturnSeatMap();
            }

            CallBackAfterProcess();
            return false;
        }

        return true;
    }

    /// <summary>
    /// 締切時刻が過ぎていないかチェックを行う。
    /// </summary>
    /// <returns>true：エラーあり/false：エラーなし</returns>
    private bool IsShimekiriTimeError()
    {
        // Only ride-change mode can produce an error here; every other operation mode returns
        // false.
        var result = false;

        // 業務日付
        var gyomuDate = localDataStore.GetDataStore<DtaSVDate>().SvDate[..8];

        // システム時刻
        var sysTime = Functions.StringToTimeSpan(localDataStore.GetDataStore<DtaSVDate>().SvDate[8..]);

        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        var taMilt = localDataStore.GetDataStore<DtaTAMilt>();
        var appSettings = localDataStore.GetDataStore<AppSettings>();

        if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE)
        {
            // 前日受取
            if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION
                && taMilt.Reservations?.Length > 0)
            {
                //窓口受取期限
                var shimekiriTime = Functions.GetTicketlessAdvanceReceptionDeadline(appSettings);

                switch (dtaScrStt.BusinessKbn)
                {
                    case "2":
                        if (taMilt.Reservations.Any(x => x.YoyakuJt == null
                                && x.UkeJt == "01"
                                && Functions.BusinessRelatedDateCalculation(x.DateTimeOfUse[..8], PastOrFutureFlag.Past, 1) ==
                                gyomuDate))
                        {
                            result = sysTime > shimekiriTime;
                        }

                        break;
                    case "4":
                        // For "4", `SelectRideDate` is a comma-separated list. Only the first date
                        // whose previous business day equals `gyomuDate` is used, and a
                        // reservation must fall on that date.
                        var rideDate = dtaScrStt.SelectRideDate.Split(',')
                            .FirstOrDefault(x => Functions.BusinessRelatedDateCalculation(x, PastOrFutureFlag.Past, 1) == gyomuDate);
                        if (!string.IsNullOrEmpty(rideDate) && taMilt.Reservations.Any(x => x.YoyakuJt == null
                                && x.UkeJt == "01"
                                && x.DateTimeOfUse[..8] == rideDate))
                        {
                            result = sysTime > shimekiriTime;
                        }

                        break;
                }

                // Returns here so the checks below for the other reservation kinds are skipped; a
                // `BusinessKbn` other than "2" or "4" leaves the result false.
                return result;
            }

            switch (dtaScrStt.BusinessKbn)
            {
                case "2":
                case "4":
                    // 前日予約
                    var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                    switch (dtaScrStt.ReservationKbn)
                    {
                        // Kind "1" is checked only when `YoyakujtKbn` is the JIZEN value, using
                        // the reservation with `KiboNo` 1 and `OfukuKbn` "1". The `!` means a
                        // missing reservation throws `NullReferenceException`.
                        case "1":
                            // 前日夜間予約有無確認
                            if (dtaNadtil.YoyakujtKbn != DTANADTIL_YOYAKUJTKBN_JIZEN)
                                break;

                            // 第一希望日の業務日付を取得する。
                            var dateOfUse = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == 1 && x.OfukuKbn == "1")!.DateTimeOfUse[..8];

                            var zenzitsuYoyakuTime = Functions.GetAdvanceReceptionDeadline(appSettings);
                            result = Functions.BusinessRelatedDateCalculation(dateOfUse, PastOrFutureFlag.Past, 1) == gyomuDate
                                && sysTime > zenzitsuYoyakuTime;

                            break;
                        // Kind "2" is checked only when `YoyakujtKbn` is the YAKAN value, using
                        // the reservation with `KiboNo` 0 and the end of the night window.
                        case "2":
                            // 前日夜間予約有無確認
                            if (dtaNadtil.YoyakujtKbn != DTANADTIL_YOYAKUJTKBN_YAKAN)
                                break;

                            // 第一希望日の業務日付を取得する。
                            var datetimeOfUse = dtaNadtil.Reservations.FirstOrDefault(x => x.KiboNo == 0 && x.OfukuKbn == "1")!.DateTimeOfUse[..8];

                            var shimekiriNightTime = Functions.GetNightAvailableTime(appSettings).EndTime;
                            // Only the time of day of the night window's end is compared with
                            // `sysTime`; its date part is ignored.
                            result = Functions.BusinessRelatedDateCalculation(datetimeOfUse, PastOrFutureFlag.Past, 1) == gyomuDate
                                && sysTime > shimekiriNightTime.TimeOfDay;
                            break;
                    }
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// APIを順次呼び出すメソッド
    /// </summary>
    public void CallNextApiFlow()
    {
        // The choice is kept in `_initApiCallType` because `CallBackApiProcess` switches on it
        // again. A value not listed here calls nothing.
        _initApiCallType = GetInitApiCallType();
        switch (_initApiCallType)
        {
            //指定特急予約登録API
            case InitApiCallType.AI400:
                //指定特急予約登録API
                CallApiYoyakuRegist();
                break;

            //予約関連計算API
            case InitApiCallType.AI401:
            // Both cases start with AI-401. For `AI401AndAI423`, `CallBackApiProcess` then chains
            // AI-423.
            case InitApiCallType.AI401AndAI423:
                //予約関連計算API
                CallApiResevationRelation();
                break;

            //早得予定作成API
            case InitApiCallType.AI402:
                //早得予定作成API
                CallApiYakanYoyakuMoshikomi();
                break;

            // 事前予約申込み(回数券定期含む)工程
            case InitApiCallType.AI403:
                // 事前予約申込み(回数券定期含む)API(AI-403)
                CallApiJizenYoyakuMoshikomi(true);
                break;

            // 窓口受取
            case InitApiCallType.AI411:
                // 窓口受取予約
                CallApiEarlyReservation();
                break;

            // 乗車変更
            case InitApiCallType.AI412:
                // API 「乗車変更(回数券定期含む)API（AI-412）」
                CallApiEarlyRideChangeDatetime();
                break;

            // 予約変更
            case InitApiCallType.AI422:
                // 予約変更API
                CallApiYoyakuChange();
                break;

            // 払戻後の予約作成
            case InitApiCallType.AI423:
                // 払戻API(AI-423)
                CallApiHaraimodoshi();
                break;

            case InitApiCallType.NoCallApi:
                // コールするAPIなし
                CallBackApiProcess();
                break;
        }
    }

    /// <summary>
    /// APIコール後のコールバック処理
    /// </summary>
    private void CallBackApiProcess()
    {
        // Recomputed first because the Otokyu branch below compares `ViewPageType` with
        // `RideChangeDatetimeFukuroOnly` and `QuickReservation`.
        this.ViewPageType = GetZawariViewPageType();

        switch (_initApiCallType)
        {
            // 指定特急予約登録API、事前予約申込み(回数券定期含む)API(AI-403)、
            // 窓口受取予約API(AI-411)、乗車変更(回数券定期含む)API（AI-412）
            case InitApiCallType.AI400:
            case InitApiCallType.AI403:
            case InitApiCallType.AI411:
            case InitApiCallType.AI412:
                // Only these four call types record the temporary reservation time.
                SetDtaScrSttTemporaryReservationTableTime();
                break;
        }

        switch (_initApiCallType)
        {
            // 指定特急予約登録API (AI-400)
            case InitApiCallType.AI400:
                // 指定特急予約登録API AI-400
                SetDtaScrSttByCallApiYoyakuRegist();
                break;

            // 事前予約申込み(回数券定期含む)API(AI-403)
            case InitApiCallType.AI403:
                // 事前予約申込み(回数券定期含む)API(AI-403)
                SetDtaPYDtilByCallApiJizenYoyakuMoshikomi();
                SetDtaRARConByCallApiJizenYoyakuMoshikomi();
                // Example: with a largest `DesiredOrder` of 3 and `OrderHope` "1", AI-403 is
                // called again and this pass returns early. The rest of the callback runs only on
                // a pass where `OrderHope` is no longer below 3. `Max` throws on empty
                // `RouteInfos`, and `.Value` throws on a null `DesiredOrder`.
                if (IsMultiCallApiJizenYoyakuMoshikomi())
                {
                    // 希望順序私の全プロパティに値を詰めている予約情報の最大値に一致していない
                    var maxDesiredOrder = localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Max(x => x.DesiredOrder!.Value);
                    if (Functions.ToInt(localDataStore.GetDataStore<DtaScrStt>().OrderHope) < maxDesiredOrder)
                    {
                        // 事前予約申込み(回数券定期含む)API(AI-403)再度コール
                        CallApiJizenYoyakuMoshikomi(false);
                        return;
                    }
                }

                break;

            case InitApiCallType.AI401AndAI423:
                // `_initCallApiId` separates the two passes of the combined case. On the AI-401
                // pass it is cleared, results are stored and AI-423 is called. The next pass
                // stores the refund results and replaces `DtaRRInfo` with a new empty instance.
                if (_initCallApiId == "AI-401")
                {
                    // 予約関連計算後のAPIコール
                    _initCallApiId = string.Empty;
                    SetDtaRRInfo();
                    SetDtaRFInfo();

                    CallApiHaraimodoshi();
                    return;
                }
                else
                {
                    // 払戻API後のAPIコール
                    SetDtaRLInfoByAfterCallApiHaraimodoshi();
                    localDataStore.SetDataStore(new DtaRRInfo());
                }

                break;

        }

        // With Otokyu in use, the passenger count (adults plus children) decides whether member
        // numbers can be filled automatically. A fill leads to the member-number check API, and no
        // fill leads to DSAJS111. Without Otokyu, `CallBackAfterProcess` ends the flow.
        if (DoOtokyuCheck() && IsSelectOtokyu())
        {
            // 利用人数を取得
            var yoyakuCnt = 0;
            if (this.ViewPageType == ViewPageType.RideChangeDatetimeFukuroOnly)
            {
                // For the return-only ride change the count comes from the `DtaNadtil` reservation
                // found by 0 and "1"; otherwise it comes from `DtaRSRute`.
                var reservation = GetReservationByDtaNadtil(0, "1");
                yoyakuCnt = reservation.NumOfPassengers.AdultCnt + reservation.NumOfPassengers.ChildCnt;
            }
            else
            {
                var dtaRute = localDataStore.GetDataStore<DtaRSRute>();
                yoyakuCnt = dtaRute.NumOfPassengers.AdultCnt + dtaRute.NumOfPassengers.ChildCnt;
            }

            var needSaveData = false; // 自動で入力するかどうか

            // クイック予約
            if (this.ViewPageType == ViewPageType.QuickReservation)
            {
                // Quick reservation first tries the favorite-based fill and falls back to the
                // single-person `DtaBaifst` fill; other page types try only the latter.
                if (IsSameYoyakuCntAndSettingOtokyuMenberCntByDtuSdfvrt(yoyakuCnt)) // かつ、「DTU-SDFVRT(4-12)_メニュー用」.「人数種別」 のループカウントが画面入力された 予約情報.「利用人数」と同じ
                {
                    SetDtaOKKchkToDtaRPRute();

                    needSaveData = true;
                }
                else if (IsYoyakuCntOnePersonAndSettingOtokyuMengerNoByDtaBaifst(yoyakuCnt)) // かつ、利用人数が1人で「DTA-BAIFST.「オトク会員番号」に値があり、
                {
                    SetDtaOKKchkToDtaRSRute();

                    needSaveData = true;
                }
            }
            else
            {
                if (IsYoyakuCntOnePersonAndSettingOtokyuMengerNoByDtaBaifst(yoyakuCnt))
                {
                    SetDtaOKKchkToDtaRSRute();

                    needSaveData = true;
                }
            }

            if (needSaveData)
            {
                CallApiOtokyuMenberNoCheck();
            }
            else
            {
                // DSAJS111 に遷移する
                TransferDSAJS111();
            }
        }
        else
        {
            CallBackAfterProcess();
        }
    }

    /// <summary>
    /// APIコール後のコールバック処理(AI-411)
    /// </summary>
    private void CallBackApiProcessByAi411()
    {
        // Unlike `CallBackApiProcess`, this path has no Otokyu check and no
        // `CallBackAfterProcess`. It records the time and the AI-411 results and sets the
        // transition parent before `ShowInitScreen` runs.
        SetDtaScrSttTemporaryReservationTableTime();

        // 窓口受取予約API (AI-411)
        SetDtaRLInfoByAfterCallApi411();

        // 遷移元画面を作成
        SetDtaScrSttTransitionParent();

        // 遷移処理
        ShowInitScreen();
    }

    /// <summary>
    /// APIコール後のコールバック処理(AI-412)
    /// </summary>
    private void CallBackApiProcessByAi412()
    {
        // Same sequence as the AI-411 callback, but `ViewPageType` is recomputed first.
        this.ViewPageType = GetZawariViewPageType();
        SetDtaScrSttTemporaryReservationTableTime();

        // 乗車変更(回数券定期含む)API (AI-412)
        SetDtaRLInfoByAfterCallApi412();

        // 遷移元画面を作成
        SetDtaScrSttTransitionParent();

        // 遷移処理
        ShowInitScreen();
    }

    // 予約数は作成が1名(おとく会員番号入力された予約件数->予約数)であり、会員番号が事前予約情報（共通).「オトク会員番号」に値が入っている
    private bool IsYoyakuCntOnePersonAndSettingOtokyuMengerNoByDtaBaifst(int yoyakuCnt)
    {
        // True only for exactly one passenger with a non-empty `OtokyuNo` in `DtaBaifst`; 0 or 2
        // or more passengers always return false.
        var result = false;
        if (yoyakuCnt == 1 && !string.IsNullOrEmpty(localDataStore.GetDataStore<DtaBaifst>().OtokyuNo))
        {
            result = true;
        }

        return result;
    }
}
