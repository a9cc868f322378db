/*
 * These partial-class methods prepare data for the next step of the subscription confirmation
 * screen. They read typed records from localDataStore with GetDataStore, change some fields, and
 * write them back with SetDataStore. Most of them update the shared screen-control record
 * DtaScrStt before a transition or an API call. One builds a DtaPYDtil payment record from
 * early-hold, ride-change or route-load data, and another fills a DtaOKKchk check record from
 * route and DtaBaifst data. Two methods return early without saving when their mode condition
 * fails.
 */
using System;
using System.Linq;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS112;
public partial class ConfirmSubscriptionPageViewModel : BusinessViewModel
{
    /// <summary>
    /// 座席状況取得データより支払データを作成
    /// </summary>
    private void SetDtaPYDtilByEarlyReservation()
    {
        // 支払データ
        var dtaPYDtil = new DtaPYDtil
        {
            AdditionalInfo = new()
        };
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // アプリ設定データ
        var appSettings = localDataStore.GetDataStore<AppSettings>();
        // 支払い情報
        var receipt = new Receipt();

        // 決済種別
        dtaPYDtil.KessaiSbt = "1";
        // This stays null unless the business/ride-change branch reads the checked entry of
        // EntScreenData.PaymentWayList, so those branches leave the card number null when nothing
        // is checked.
        PaymentWayEntity? selectedPaymentWayEntity = null;
        // Declared outside the switch and assigned only in case "1"; the other branches never read
        // it.
        DtaSokiRsRst dtaSokiRsRst;
        // BusinessKbn chooses where the receipt number and card come from. For any value other
        // than "1" or "2", the saved payment data has KessaiSbt "1" and one Receipt whose UkeNo is
        // never set.
        switch (dtaScrStt.BusinessKbn)
        {
            // The Length > 0 test is false both when the array is empty and when the early-hold
            // record or its array is null, because a null result of ?. compares false. In either
            // case UkeNo comes from the first DtaRLInfo.ReceiptInfo entry, and it stays null if
            // that data is absent too.
            case "1":
                // 早期押さえ済み取得データ
                dtaSokiRsRst = localDataStore.GetDataStore<DtaSokiRsRst>();

                // 画面の選択クレジットカード情報
                selectedPaymentWayEntity = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
                // 決済結果.受付番号 = 早期押さえ済み状況取得データ.受付番号関連情報[0].受付番号
                // 早期押さえのない新規申込（通常入場など、AI-401 で予約）は早期押さえ済み取得データを持たないため、
                // 乗車変更（"2"/"2"）と同じく R列車Load情報.受付番号関連情報[0] の受付番号を使う
                receipt.UkeNo = dtaSokiRsRst?.UketsukeBangoKanrenInfoArray?.Length > 0
                    ? dtaSokiRsRst.UketsukeBangoKanrenInfoArray[0].UkeNo!
                    : localDataStore.GetDataStore<DtaRLInfo>()?.ReceiptInfo?.FirstOrDefault()?.ReceiptNumber;
                // 支払情報.追加情報.カード番号 = 画面で選択したカード番号
                dtaPYDtil.AdditionalInfo!.CardCnt = selectedPaymentWayEntity?.CreditNo;

                // セキュリティコード不要フラグが「0」の場合
                if (appSettings.GetAppSettingData("SecCodeUnnecessaryFlg") == "0")
                {
                    // 支払情報.追加情報.セキュリティコード = カード情報.セキュリティコード
                    dtaPYDtil.AdditionalInfo!.SecCode = selectedPaymentWayEntity?.SecurityCode;
                }
                break;

            // Only JoshahenkoKbn "1" and "2" are handled here. Any other value leaves the card and
            // receipt number unset, but the receipt is still saved below.
            case "2":
                switch (dtaScrStt.JoshahenkoKbn)
                {
                    // Unlike case "1", there is no fallback. This branch requires
                    // UketsukeBangoKanrenInfoArray to hold at least one element; an empty array
                    // throws when index 0 is read.
                    case "1":
                        // 早期押さえ変更取得データ
                        var dtaSokiRsChgRst = localDataStore.GetDataStore<DtaSokiRsChgRst>();

                        // 画面の選択クレジットカード情報
                        selectedPaymentWayEntity = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
                        // 決済結果.受付番号 = 早期押さえ変更取得データ.受付番号関連情報[0].受付番号
                        receipt.UkeNo = dtaSokiRsChgRst.UketsukeBangoKanrenInfoArray![0].UkeNo!;
                        // 支払情報.追加情報.カード番号 = 画面で選択したカード番号
                        dtaPYDtil.AdditionalInfo!.CardCnt = selectedPaymentWayEntity?.CreditNo;

                        // セキュリティコード不要フラグが「0」の場合
                        if (appSettings.GetAppSettingData("SecCodeUnnecessaryFlg") == "0")
                        {
                            // 支払情報.追加情報.セキュリティコード = カード情報.セキュリティコード
                            dtaPYDtil.AdditionalInfo!.SecCode = selectedPaymentWayEntity?.SecurityCode;
                        }
                        break;

                    // In this branch the card value is the CardToken of the NA payment whose
                    // KiboNo equals dtaNadtil.KiboNo, and no security code is set. ReceiptInfo?[0]
                    // yields null for a null list but throws for an empty one.
                    case "2":
                        // R列車Load取得データ
                        var dtaRLInfo = localDataStore.GetDataStore<DtaRLInfo>();
                        // NA代行取得マッピング
                        var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
                        // 使用中の支払情報
                        var payment = dtaNadtil.Payments?.FirstOrDefault(x => x.KiboNo == dtaNadtil.KiboNo);

                        // 決済結果.受付番号 = R列車Load情報.受付番号関連情報[0].受付番号
                        receipt.UkeNo = dtaRLInfo.ReceiptInfo?[0]?.ReceiptNumber;
                        // 支払情報.追加情報.カード番号 = NA代行取得.支払データワークのカード番号
                        dtaPYDtil.AdditionalInfo!.CardCnt = payment?.CardToken;
                        break;
                }
                break;
        }

        // 決済結果に関して
        dtaPYDtil.Receipts = [receipt];

        // 取得データより支払データを作成する
        localDataStore.SetDataStore(dtaPYDtil);
    }

    /// <summary>
    /// 座席状況照会処理用のエラーコードを設定する
    /// </summary>
    /// <param name="errorCodeRenban"></param>
    private void SetDtaScrSttErrorCodeRenban(string errorCodeRenban)
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // 親画面フラグ
        dtaScrStt.TransitionParent = "DSAJS112";
        // エラーコード
        dtaScrStt.ErrCodeRenban = errorCodeRenban;
        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 座席/シートマップ画面へ戻る場合のdtaScrSttクラスの値を設定する
    /// </summary>
    private void SetDtaScrSttReturnSeatMap()
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // 予約区分が「0」または「2」の場合
        if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION ||
            dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NIGHT_RESERVATION)
        {
            // 座席変更区分
            dtaScrStt.SeetChangeKbn = DTASCRSTT_SEETCHANGEKBN_NO_SEAT_CHANGE;
        }
        else if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_ADVANCE_RESERVATION)
        {
            // 希望処理中取消フラグ
            dtaScrStt.DesiredProcessCancelFlg = DTASCRSTT_DESIREDPROCESSCANCELFLG_NOCANCEL;
        }

        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 座席状況照会処理命令の「order_hope 」と駅情報取得データの「station_name」にデータを設定する
    /// 事前予約申し込み処理を複数回呼び出している場合は、希望順も設定する。
    /// </summary>
    /// <param name="initOrderHope">希望順初期化フラグ</param>
    private void SetDtaScrSttByCallApiJizenYoyakuMoshikomi(bool initOrderHope)
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        // 駅名
        dtaScrStt.StationName = dtaScrStt.StationName?.Replace("　", "");

        // 事前予約申し込み処理を複数回呼び出していない場合は終了
        if (!IsMultiCallApiJizenYoyakuMoshikomi()) return;

        // 座席状況照会処理命令の「order_hope 」
        // 初期化フラグ
        dtaScrStt.OrderHope = initOrderHope
            // 初期値（初回コールの場合）
            ? "1"
            // 取得データの値+1
            : (Functions.ToInt(dtaScrStt.OrderHope) + 1).ToString();

        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 「座席状況照会処理_sukの変更」の実行後に、「予約登録」処理に渡す受付番号を取得する
    /// </summary>
    private void SetDtaScrSttByCallApiYoyakuRegist()
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        // Outside favorite mode the method returns before saving, so ReceiptOldNumber keeps
        // whatever value it had.
        if (dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_FAVORITE) return;

        // First() throws if ReceiptInfo is empty; only the first receipt's number is carried into
        // the registration call.
        dtaScrStt.ReceiptOldNumber = localDataStore.GetDataStore<DtaRLInfo>().ReceiptInfo!.First().ReceiptNumber;
        // The record is saved only in favorite mode, after ReceiptOldNumber is set.
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 親画面を識別するIDを設定
    /// </summary>
    private void SetDtaScrSttTransitionParent()
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        // 親画面フラグ
        dtaScrStt.TransitionParent = "DSAJS112";

        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 座席変更ボタンをクリックの際必要なdtaScrSttクラスの値を設定する
    /// </summary>
    private void SetDtaScrSttBtnChangeSeetClick(SectionEntity section)
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        // 依頼モードが「3」の場合
        if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE)
        {
            // 往復区分に「1」：片道を設定
            dtaScrStt.RoundTripKbn = DTASCRSTT_ROUNDTRIPKBN_ONE_WAY;

        }
        // 経路情報に往復区分「2」が無ければ往復区分は「1」（片道）を設定
        else if (!localDataStore.GetDataStore<DtaRSRute>().RouteInfos.Any(x => x.OfukuKbn == "2"))
        {
            // 往復区分に「1」：片道を設定
            dtaScrStt.RoundTripKbn = DTASCRSTT_ROUNDTRIPKBN_ONE_WAY;
        }
        else
        {
            // 座席指定する区間の往復区分
            dtaScrStt.RoundTripKbn = section.OfukuKbn == "2" ? "3" : "2";
        }

        // クレジットカード番号
        var selectedPaymentWayEntity = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
        // This is null when the payment list is null or no entry is checked; only the first
        // checked entry is used.
        dtaScrStt.CreditCardNo = selectedPaymentWayEntity?.CreditNo;

        // 路線番号
        if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_FAVORITE)
        {
            // ◆座席変更時は「1」(先頭)固定
            dtaScrStt.RosenNo = 1;
        }
        else
        {
            // ●路線は路線順
            dtaScrStt.RosenNo = section.RosenNo;
        }

        // 座席変更区分
        dtaScrStt.SeetChangeKbn = DTASCRSTT_SEETCHANGEKBN_SEAT_CHANGE;

        // 親画面フラグ
        dtaScrStt.TransitionParent = "DSAJS112";

        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// ご予定内容確認ボタンをクリックの際必要なdtaScrSttクラスの値を設定する
    /// </summary>
    private void SetDtaScrSttBtnConfirmContentClick()
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        // お気に入りフラグ
        dtaScrStt.FavFlg = DTASCRSTT_FAVFLG_BEFORW;
        // Defaults to "2" and becomes "1" only for a normal reservation where at least one
        // section's SeatRequest.Zasekihojisitei differs from "1". Any other reservation type
        // always saves "2".
        var seetChangeKbn = "2";
        // 予約区分が「0」の場合
        if (dtaScrStt.ReservationKbn == DTASCRSTT_RESERVATIONKBN_NOMAL_RESERVATION)
        {
            // 座席保持指定が「1」以外の区間があるかの確認
            var dtaRCSeat = localDataStore.GetDataStore<DtaRCSeat>();
            // The comparison with true turns the nullable result of the ?. chain into false when
            // DtaRCSeat or its RouteInfos is null. For example, sections with Zasekihojisitei "1"
            // and "0" give true, so "1" is saved.
            if (dtaRCSeat?.RouteInfos?.Any(x =>
                    x.Sections.Any(y =>
                        y.HcTrain.SeatRequest.Zasekihojisitei != "1")) == true)
            {
                seetChangeKbn = "1";
            }
        }

        // 座席変更区分
        dtaScrStt.SeetChangeKbn = seetChangeKbn;

        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// ご利用を中止するをクリックの際必要なdtaScrSttクラスの値を設定する
    /// </summary>
    private void SetDtaScrSttBtnCancelClick()
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        // 親画面フラグ
        dtaScrStt.TransitionParent = "DSAJS112";

        // 予約キー情報・予約キー情報区分・予約日付       依頼モードが「5」or「8」の場合
        if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE ||
            dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE_RETURN_TRIPONLY)
        {
            // 入力用データ.取消予約予約キー情報
            string yoyakuKeyInfo = string.Empty;
            // 入力用データ.取消予約予約キー情報区分
            string yoyakuKeyInfoKbn = string.Empty;
            // 入力用データ.取消予約日付
            string dateOfUse = string.Empty;

            // 利用日時が最も早い予約情報の日付（先頭 8桁）を取得する
            var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
            // The lambda is evaluated only in the branches that call it. It sorts Reservations
            // ascending by DateTimeOfUse, takes the earliest one, and keeps its first 8
            // characters, so a 12-character value yields its leading 8. It throws if there are no
            // reservations or the value is shorter than 8 characters.
            Func<string> GetDateOfUseFunc = () => dtaNadtil.Reservations.OrderBy(x => x.DateTimeOfUse).First().DateTimeOfUse.Substring(0, 8);

            // ReservationKbn decides which key and key type are sent. For values outside "0" to
            // "3", or when a branch's inner condition fails, all three strings stay empty and are
            // still written below.
            switch (dtaScrStt.ReservationKbn)
            {
                // 予約区分が「0」「3」の場合
                case "0":
                // Reservation types "0" and "3" share one rule: key type "1" with the PNR, applied
                // only when BusinessKbn is "2" or "5".
                case "3":
                    // 業務区分が「2」「5」の場合
                    if (dtaScrStt.BusinessKbn is "2" or "5")
                    {
                        // NA代行取得マッピング(GET予約情報取得).列車案内用PNR
                        yoyakuKeyInfo = dtaNadtil.PnrRef!;
                        // 予約キー情報区分
                        yoyakuKeyInfoKbn = "1";
                        // NA代行取得マッピング(GET予約情報取得).日時
                        // （NA代行取得マッピング(GET予約情報取得).日時の先頭 8桁）
                        dateOfUse = GetDateOfUseFunc();
                    }
                    break;

                // 予約区分が「1」の場合
                case "1":
                    // 依頼モードが「5」以外の場合は対象外
                    if (dtaScrStt.OperationMode != DTASCRSTT_OPERATIONMODE_RIDE_CHANGE) break;

                    // 業務区分が「3」の場合
                    if (dtaScrStt.BusinessKbn == DTASCRSTT_BUSINESSKBN_KESSAI)
                    {
                        // NA代行取得マッピング(GET予約情報取得).おトク用特急券・乗車票控え番号
                        yoyakuKeyInfo = dtaNadtil.JiukeNo!;
                        // 予約キー情報区分
                        yoyakuKeyInfoKbn = "3";
                        // NA代行取得マッピング(GET予約情報取得).日時
                        // （NA代行取得マッピング(GET予約情報取得).日時の先頭 8桁）
                        dateOfUse = GetDateOfUseFunc();
                    }
                    // 業務区分が「2」「4」の場合
                    else if (dtaScrStt.BusinessKbn is "2" or "4")
                    {
                        // 乗車日付が異なるeチケットが申し込まれているか
                        if (GetTicketlessAdvenceMultiInfoListCount() == 0)
                        {
                            // NA代行取得マッピング(GET予約情報取得).おトク用特急券・乗車票控え番号
                            yoyakuKeyInfo = dtaNadtil.JiukeNo!;
                            // 予約キー情報区分
                            yoyakuKeyInfoKbn = "3";
                            // NA代行取得マッピング(GET予約情報取得).日時
                            // （NA代行取得マッピング(GET予約情報取得).日時の先頭 8桁）
                            dateOfUse = GetDateOfUseFunc();
                        }
                        else
                        {
                            // ｅチケット多重申込情報のうち利用日時が最も遅いもの
                            var eTicketMultiReservation = localDataStore.GetDataStore<DtaTAMilt>().
                                                      Reservations.OrderBy(x => x.DateTimeOfUse).
                                                      Last();
                            // 受付状態が「01」のものがあれば、その中で利用日時が最も遅いもの
                            if (localDataStore.GetDataStore<DtaTAMilt>().Reservations.Where(x => x.UkeJt == "01").Count() > 0)
                            {
                                // Reservations with UkeJt "01" take precedence over the overall
                                // latest one. For example, with three reservations where the
                                // latest has UkeJt "02" and the two earlier have "01", the later
                                // of the two "01" entries is used.
                                eTicketMultiReservation = localDataStore.GetDataStore<DtaTAMilt>().
                                                      Reservations.Where(x => x.UkeJt == "01").
                                                      OrderBy(x => x.DateTimeOfUse).
                                                      Last();
                            }

                            // An empty JiukeNo means the key is the PNR with type "2"; otherwise
                            // the JiukeNo is used with type "4". Both use the first 8 characters
                            // of that reservation's DateTimeOfUse.
                            if (string.IsNullOrEmpty(eTicketMultiReservation.JiukeNo))
                            {
                                // PNR
                                yoyakuKeyInfo = eTicketMultiReservation.PnrRef!;
                                // 予約キー情報区分
                                yoyakuKeyInfoKbn = "2";
                                // ｅチケット多重申込情報.日時（ｅチケット多重申込情報.日時の先頭 8桁）
                                dateOfUse = eTicketMultiReservation.DateTimeOfUse.Substring(0, 8);
                            }
                            else
                            {
                                // おトク用特急券・乗車票控え番号
                                yoyakuKeyInfo = eTicketMultiReservation.JiukeNo;
                                // 予約キー情報区分
                                yoyakuKeyInfoKbn = "4";
                                // ｅチケット多重申込情報.日時（ｅチケット多重申込情報.日時の先頭 8桁）
                                dateOfUse = eTicketMultiReservation.DateTimeOfUse.Substring(0, 8);
                            }
                        }
                    }
                    break;

                // 予約区分が「2」の場合
                case "2":
                    // 依頼モードが「5」かつ業務区分が「3」「2」「4」の場合
                    if (dtaScrStt.OperationMode == DTASCRSTT_OPERATIONMODE_RIDE_CHANGE &&
                        dtaScrStt.BusinessKbn is "3" or "2" or "4")
                    {
                        // NA代行取得マッピング(GET予約情報取得).引換証番号
                        yoyakuKeyInfo = dtaNadtil.YaukeNo!;
                        // 予約キー情報区分
                        yoyakuKeyInfoKbn = "5";
                        // NA代行取得マッピング(GET予約情報取得).日時
                        // （NA代行取得マッピング(GET予約情報取得).日時の先頭 8桁）
                        dateOfUse = GetDateOfUseFunc();
                    }
                    break;
            }

            // 「座席状況照会(sukの変更)」用の値を設定
            dtaScrStt.StartKbn = "01";
            // These three are assigned whenever the mode is 5 or 8. When no branch above produced
            // a key, they are overwritten with empty strings rather than kept from earlier values.
            dtaScrStt.YoyakuKeyInfo = yoyakuKeyInfo;
            dtaScrStt.YoyakuKeyInfoKbn = yoyakuKeyInfoKbn;
            dtaScrStt.DateOfUse = dateOfUse;
        }

        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 申込内容追加ボタン(btnAddApplication_OnClicked)、申込内容変更ボタン(btnChangeApplicationDetails_OnClicked)をクリックの際必要なdtaScrSttクラスの値を設定する
    /// </summary>
    /// <param name="callBtnEventName">ボタン名</param>
    private void SetDtaScrSttBtnAddApplicationOrChangeApplicationDetails(string callBtnEventName)
    {
        // 画面制御用データ
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();

        // 往復区分
        var dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();
        // 経路情報に往復区分「2」が含まれていれば「2」、それ以外は「1」（片道）を設定する
        dtaScrStt.RoundTripKbn = dtaRSRute.RouteInfos.Any(x => x.OfukuKbn == "2")
                            ? "2"
                            : "1";

        // Any button name other than BTN_ADD_APPLICATION is treated as a change.
        if (callBtnEventName == BTN_ADD_APPLICATION)
        {
            // 追加の場合
            var maxOrderHope = dtaRSRute.RouteInfos.Max(x => x.DesiredOrder!.Value);
            // (「追加する」を押下した場合はMAX+1)
            dtaScrStt.OrderHope = (maxOrderHope + 1).ToString();
            dtaScrStt.DesiredProcessing = DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI;
        }
        else
        {
            // 変更の場合
            // (「変更する」を押下した場合は上部で選択した申し込み番号)
            dtaScrStt.OrderHope = EntScreenData.SelectedHopeTabNo.ToString();
            // In the change branch OrderHope is the tab number selected on screen rather than a
            // computed value.
            dtaScrStt.DesiredProcessing = DTASCRSTT_DESIREDPROCESSING_HENKOU;
        }

        // クレジットカード番号
        var selectedPaymentWayEntity = EntScreenData.PaymentWayList?.FirstOrDefault(x => x.IsChecked);
        // Uses the same checked-card lookup as the seat-change button, so this is null when no
        // card is checked.
        dtaScrStt.CreditCardNo = selectedPaymentWayEntity?.CreditNo;

        // 画面制御用データの変更内容を保存
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 暫定予約テーブルの時間を設定する。
    /// </summary>
    private void SetDtaScrSttTemporaryReservationTableTime()
    {
        // The business date is derived by Functions.GetBusinessDate from AppSettings, logged, and
        // saved on the screen-control record.
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.TemporaryReservationTableTime = Functions.GetBusinessDate(localDataStore.GetDataStore<AppSettings>());
        ConsoleLog.WriteLine("dtaScrStt.TemporaryReservationTableTime : " + dtaScrStt.TemporaryReservationTableTime);
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 暫定予約テーブルの時間をクリアする
    /// </summary>
    private void ClearDtaScrSttTemporaryReservationTableTime()
    {
        // This resets the stored time to an empty string, the counterpart of
        // SetDtaScrSttTemporaryReservationTableTime, and logs the cleared value.
        var dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
        dtaScrStt.TemporaryReservationTableTime = string.Empty;
        ConsoleLog.WriteLine("ClearDtaScrSttTemporaryReservationTableTime : " + dtaScrStt.TemporaryReservationTableTime);
        localDataStore.SetDataStore(dtaScrStt);
    }

    /// <summary>
    /// 経路情報の内容をdtaOKKchkに設定する
    /// </summary>
    private void SetDtaOKKchkToDtaRSRute()
    {
        // Only dtaOKKchk is written; the route data is read only.
        var dtaOKKchk = localDataStore.GetDataStore<DtaOKKchk>();
        var dtaRSRute = localDataStore.GetDataStore<DtaRSRute>();

        // 「経路情報」内のおトク証区分が「1」または「2」のチケット
        var exTicket = dtaRSRute.RouteInfos
                                .SelectMany(x => x.ExTickets)
                                .FirstOrDefault(x => x.OtokyuSyoKbn == "1" ||
                                                     x.OtokyuSyoKbn == "2");

        // 使用条件
        dtaOKKchk.Ryowari = exTicket?.OtokyuSyoKbn;
        // OtokyuKaiinNoCnt and MaxCnt are fixed at 1, matching the single member entry built
        // below.
        dtaOKKchk.OtokyuKaiinNoCnt = 1;
        // The date comes from the first route only and is null when RouteInfos is empty.
        dtaOKKchk.Jousyayymmdd = dtaRSRute.RouteInfos.FirstOrDefault()?.DepartYYMMDD;
        dtaOKKchk.MaxCnt = 1;

        // OpCode is reset to null on every call, so no value from an earlier check is carried
        // over.
        dtaOKKchk.OpCode = null;

        // The member number comes from DtaBaifst.OtokyuNo.
        var dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();
        // The existing list is replaced by one new entry rather than appended to.
        dtaOKKchk.OtokyuKaiinNos =
        [
            new OKKchkOtokyuKaiinNo
                {
                    OtokyuKaiinNo = dtaBaifst.OtokyuNo,
                },
            ];

        // The updated check record is written back so the next read of DtaOKKchk gets these
        // values.
        localDataStore.SetDataStore(dtaOKKchk);
    }
}
