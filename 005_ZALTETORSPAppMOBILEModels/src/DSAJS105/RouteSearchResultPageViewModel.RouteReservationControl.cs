/*
 * Sets the display state for one route and one of its train sections on the route search results
 * screen: discount badges, section-number visibility, the handle-message button and its text, and
 * the ticket button's enabled state and label. ControlRouteReservation runs a fixed sequence of
 * checks. Later checks overwrite IsVisiableHandleMessageButton, IsDisActiveBtnTicket and
 * ProceedToTicketText set by earlier ones, so the order of the blocks decides the result. It reads
 * shared state from localDataStore (message texts by code from CommentSetting, QrCloseFlg,
 * TicketOnlyFlg, stored routes and reservations), from EntityQRData.IsSelectQRTab and from
 * _isQrCtl. ControlRouteReservationEarlyReservation maps a route's comment value to a message code
 * and shows or hides the message button.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using Path = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// Works on one route and one section at a time. The local isOnlyTicket records that an
        /// earlier step has already set ProceedToTicketText, so the default round-trip label
        /// further down does not replace it.
        /// </summary>
        private void ControlRouteReservation(DtaScrStt aDtaScrStt, RouteInformationDetailAreaViewEntity aItemPath, TrainInformationAreViewEntity aItemSection)
        {
            // Discount text is built only when the tooltip is not hidden and Kiwari has at least
            // one entry. With a null or empty Kiwari, the texts and IsShow flags keep whatever
            // values they already had.
            if (!IsHideToolTip(aDtaScrStt, aItemPath) && (aItemSection.Kiwari != null) && (aItemSection.Kiwari.Length != 0))
            {
                aItemSection.GreatValueText =  "この列車に設定されているトクだ値\nトクだ値";
                aItemSection.SuperTicketlessText = "この列車に設定されている割引（ﾁｹｯﾄﾚｽ）\n割引（ﾁｹｯﾄﾚｽ）";

                if (aItemSection.Kiwari != null)
                {
                    foreach (Kiwari item in aItemSection.Kiwari)
                    {
                        // A Value discount counts only while the QR tab is not selected, but
                        // Chiqueres entries count on either tab. Each matching entry appends " |
                        // rate%OFF", so rates 10 and 20 give "... | 10%OFF | 20%OFF". Other
                        // discount names are ignored.
                        if (EnumProccessor.GetEnumType<eDiscountName>(item.DiscountName) == eDiscountName.Value && (!EntityQRData.IsSelectQRTab))
                        {
                            aItemSection.IsShowGreatValue = true;
                            aItemSection.GreatValueText += (" | " + item.DiscountRate + "%OFF");
                        }
                        else if (EnumProccessor.GetEnumType<eDiscountName>(item.DiscountName) == eDiscountName.Chiqueres)
                        {
                            aItemSection.IsShowSuperTicketless = true;
                            aItemSection.SuperTicketlessText += (" | " + item.DiscountRate + "%OFF");
                        }
                    }

                    // After the loop, GreatValueText is replaced with stored comment 018170.
                    // IsShowGreatValue keeps the value the loop set.
                    aItemSection.GreatValueText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018170");
                }

            }




            // 未発売
            aItemPath.IsSouki = false;
            // Section numbers are hidden only in operation mode "2" and shown in every other mode.
            if (aDtaScrStt.OperationMode == "2")
            {

                aItemSection.IsVisiableSectionNumber = false;
            }
            else
            {
                aItemSection.IsVisiableSectionNumber = true;
            }

            // 早特
            if (aItemPath.Comment != InitialValue && aItemPath.Comment != ANSWER_COMMENT_21)
            {
                // In mode "2", a DepartAfter1monthAnd7days comment hides the button. Otherwise the
                // text key is "0189" followed by the comment value, so a comment of "09" looks up
                // "018909".
                if (!((aDtaScrStt.OperationMode == "2") && (aItemPath.Comment == DepartAfter1monthAnd7days)))
                {
                    aItemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("0189" + aItemPath.Comment);
                    // If the lookup gives an empty text, the generic message 018999 is used
                    // instead.
                    if (aItemPath.HandleMessageText == string.Empty)
                    {
                        aItemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018999");
                    }
                    aItemPath.IsVisiableHandleMessageButton = true;
                }
                else
                {
                    aItemPath.IsVisiableHandleMessageButton = false;
                }
            }
            else
            {
                aItemPath.IsVisiableHandleMessageButton = false;
            }

            // When QrCloseFlg is false, this check applies only to routes with QrCtl "2". When it
            // is true, it applies to every route. In both cases, a route with no HonorTrain
            // section loses the message button and gets a disabled ticket button.
            if (!localDataStore.GetDataStore<AppLocalData>().QrCloseFlg)
            {
                if (aItemPath.QrCtl == "2")
                {
                    if (!aItemPath.Sections.Any((x) => x.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)))
                    {
                        aItemPath.IsVisiableHandleMessageButton = false;
                        aItemPath.IsDisActiveBtnTicket = true;
                    }
                }
            }
            else
            {
                if (!aItemPath.Sections.Any((x) => x.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)))
                {
                    aItemPath.IsVisiableHandleMessageButton = false;
                    aItemPath.IsDisActiveBtnTicket = true;
                }
            }

            //乗車券類のみ案内処理
            bool isOnlyTicket = false;
            // Read once here and used again in the QR-only check near the end.
            bool ticketOnlyFlg = localDataStore.GetDataStore<DtaPHCond>().TicketOnlyFlg;
            // Routes with QrCtl "1" are exempt from the ticket-only handling.
            if (ticketOnlyFlg && aItemPath.QrCtl != "1")
            {
                aItemPath.IsVisiableHandleMessageButton = false;
                aItemPath.IsDisActiveBtnTicket = true;
                aItemPath.ProceedToTicketText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020076");
                isOnlyTicket = true;
            }

            // For RoundTripKbn "3", a route flagged ReservedInAdvanceFlg is matched by KeiroNo
            // against the stored route list. Message 018023 is shown only if the stored route
            // exists and lacks the flag; if no route matches, nothing changes.
            if (aDtaScrStt.RoundTripKbn == "3" && aItemPath.ReservedInAdvanceFlg)
            {
                Path? storedPath = localDataStore.GetDataStore<DtaOBRslt>().Obrslt.Paths.Where((item) => item.KeiroNo == aItemPath.KeiroNo).FirstOrDefault();
                if (storedPath != null && !storedPath.ReservedInAdvanceFlg)
                {
                    aItemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018023");
                    aItemPath.IsVisiableHandleMessageButton = true;
                }
            }

            // When _isQrCtl is false, the button is shown with text 020076, overriding any earlier
            // hide in this method.
            if (!_isQrCtl)
            {
                aItemPath.IsVisiableHandleMessageButton = true;
                aItemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020076");

            }


            // Modes "5" and "8" require at least one HonorTrain entity section, with every
            // HonorTrain section reserved. For example, two honor sections that are both reserved
            // give 2 > 0 and 2 == 2, so the check passes. If one of them is unreserved, 2 != 1 and
            // it fails.
            switch (aDtaScrStt.OperationMode)
            {
                // 変更完了
                case "5":
                    if (aItemPath?.EntitySections is not null &&
                        aItemPath?.EntitySections?.ToList().Where((item) => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)).Count() > 0 &&
                        aItemPath?.EntitySections?.ToList().Where((item) => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)).Count() == aItemPath?.EntitySections?.ToList().Where((item) => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain) && item.IsReserved == true).Count())
                    {
                        // RoundTripKbn "1" disables the button and sets the 018024 label. "2"
                        // re-enables it. "3" does the same as "1" only when KhenkoKbnOuro is "0".
                        // Any other combination leaves the button unchanged.
                        if (aDtaScrStt.RoundTripKbn == "1")
                        {
                            aItemPath.IsDisActiveBtnTicket = true;
                            aItemPath.ProceedToTicketText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018024");
                            isOnlyTicket = true;
                        }
                        // OW区分 2:往復
                        else if (aDtaScrStt.RoundTripKbn == "2")
                        {
                            // Setting false here undoes any disable applied by earlier steps for
                            // this route.
                            aItemPath.IsDisActiveBtnTicket = false;
                        }
                        else if (aDtaScrStt.RoundTripKbn == "3" && aDtaScrStt.KhenkoKbnOuro == "0")
                        {
                            aItemPath.IsDisActiveBtnTicket = true;
                            aItemPath.ProceedToTicketText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018024");
                            isOnlyTicket = true;
                        }
                    }
                    break;
                // 席変更完了
                case "8":
                    if (aItemPath?.EntitySections is not null &&
                        aItemPath?.EntitySections?.ToList().Where((item) => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)).Count() > 0 &&
                        aItemPath?.EntitySections?.ToList().Where((item) => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)).Count() == aItemPath?.EntitySections?.ToList().Where((item) => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain) && item.IsReserved == true).Count())
                    {
                        aItemPath.IsDisActiveBtnTicket = true;
                        aItemPath.ProceedToTicketText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018024");
                        isOnlyTicket = true;
                    }
                    break;
                default:
                    break;
            }

            if (aDtaScrStt.OperationMode == "5" || aDtaScrStt.OperationMode == "8")
            {
                // Uses Sections rather than EntitySections. It passes when the count of HonorTrain
                // sections equals the count of sections with StrainIsHcTrain "1" and
                // StrainDtKknJsHnkFlg true, and that count is above zero. If Sections is null, the
                // "> 0" comparison is false, so the block is skipped.
                if (aItemPath.Sections?.Where((item) => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain)).Count() == aItemPath.Sections?.Where((x) => x.StrainIsHcTrain == "1" && x.StrainDtKknJsHnkFlg == true)?.Count() &&
                    aItemPath.Sections?.Where((x) => x.StrainIsHcTrain == "1" && x.StrainDtKknJsHnkFlg == true)?.Count() > 0
                    )
                {
                    // hasQr is true if any stored reservation has KippuQr set. The button is
                    // disabled when the tab choice and hasQr disagree: the QR tab is unselected
                    // with a QR reservation, or selected without one.
                    bool hasQr = localDataStore.GetDataStore<DtaNadtil>().Reservations.Any((x) => x.KippuQr);
                    bool isSetBtn = false;

                    if (EntityQRData.IsSelectQRTab == false && hasQr == true)
                    {
                        isSetBtn = true;
                    }
                    else if (EntityQRData.IsSelectQRTab == true && hasQr == false)
                    {
                        isSetBtn = true;
                    }

                    if (isSetBtn == true)
                    {
                        aItemPath.IsDisActiveBtnTicket = true;
                        aItemPath.ProceedToTicketText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018024");
                        isOnlyTicket = true;
                    }
                }
            }

            // 案内表示フラグ
            if (aDtaScrStt.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_ZASEKISITEI ||
                aDtaScrStt.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_MOUSIKOMI ||
                aDtaScrStt.DesiredProcessing == DTASCRSTT_DESIREDPROCESSING_HENKOU
                )
            {
                // For the three listed desired-processing values, a route without
                // ReservedInAdvanceFlg shows message 010209. This overwrites any message text set
                // earlier.
                if (!aItemPath.ReservedInAdvanceFlg)
                {
                    aItemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010209");
                    aItemPath.IsVisiableHandleMessageButton = true;
                }
            }


            // 新規・枝変更・席変更処理のみ
            if (!isOnlyTicket)
            {
                // 乗車券選択画面へのボタンラベル
                switch (aDtaScrStt.RoundTripKbn)
                {
                    // OW区分 1:片道
                    case "1":
                        // These default labels apply only when no earlier step set isOnlyTicket.
                        // Any RoundTripKbn other than "1", "2" or "3" leaves ProceedToTicketText
                        // as it was.
                        aItemPath.ProceedToTicketText = OPE_LOG_DSAJS105_SORT_TICKET_BUTTON;
                        break;
                    // OW区分 2:往復
                    case "2":
                        aItemPath.ProceedToTicketText = "行きの座席の種類選択へ進む";
                        break;
                    // OW区分 3:周遊
                    case "3":
                        aItemPath.ProceedToTicketText = "帰りの座席の種類選択へ進む";
                        break;
                    default:
                        break;
                }
            }

            // IsVisibleHcTrain simply mirrors whether this section is a HonorTrain.
            if (aItemSection.StrainIsHcTrain == EnumProccessor.EnumToString<eStrainIsHcTrain>(eStrainIsHcTrain.HonorTrain))
            {
                aItemSection.IsVisibleHcTrain = true;
            }
            else
            {
                aItemSection.IsVisibleHcTrain = false;
            }

            if (localDataStore.GetDataStore<AppLocalData>().QrCloseFlg)
            {
                // When QrCloseFlg is set, the QR-only checks below are skipped, so the labels
                // chosen above are final.
                return;
            }
            else
            {

                if (!(EntityQRData.IsSelectQRTab == true))
                {
                    // On the non-QR tab, a QrCtl "1" route with no section whose StrainIsHcTrain
                    // is "1" gets the QR-only label. This overwrites the default label because
                    // isOnlyTicket is not consulted here.
                    if (!(aItemPath.Sections.Any((x) => x.StrainIsHcTrain == "1")) && aItemPath.QrCtl == "1")
                    {
                        aItemPath.IsDisActiveBtnTicket = true;
                        aItemPath.ProceedToTicketText = DEF_BUTTON_STRING_QR_ONLY;
                    }
                }    
                //画面制御情報.「乗車券類フラグ」が「true」（表示）かつ選択しているタブが「mobileSuica」の場合に購入可能なきっぷが「QR乗車券類のみ」かどうか判定
                if (EntityQRData.IsSelectQRTab == false && ticketOnlyFlg == true && aItemPath.QrCtl == "1")
                {
                    // With the ticket-only flag on, the non-QR tab and QrCtl "1", the QR-only
                    // label applies whatever the sections are.
                    aItemPath.IsDisActiveBtnTicket = true;
                    aItemPath.ProceedToTicketText = DEF_BUTTON_STRING_QR_ONLY;
                }

                //画面制御情報.「特定特急列車指定席特急券類フラグ」が「true」かつ取得した経路配列の「着駅当日まで予約」が「true」か
                if (aItemPath.ReservedInAdvanceFlg && !aItemPath.Sections.Any((x) => x.StrainIsHcTrain == "1"))
                {
                    // Runs on either tab and comes last, so for a reserved-in-advance route with
                    // no "1" section, text 020075 replaces any QR-only label set just above.
                    aItemPath.IsDisActiveBtnTicket = true;
                    aItemPath.ProceedToTicketText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020075");
                }
            }
        }

        /// <summary>
        /// 経路ごとに予約可能性検査表示情報を設定を行います。
        /// 
        /// </summary>
        /// <param name="aItemPath"></param>
        private void ControlRouteReservationEarlyReservation(RouteInformationDetailAreaViewEntity aItemPath)
        {

            // Only four comment values map to a message code. Any other non-initial value looks up
            // an empty code and falls back to 018999 if that gives empty text. The button is shown
            // for every non-initial comment.
            if (aItemPath.Comment != InitialValue)
            {

                string commentCode = string.Empty;
                switch (aItemPath.Comment)
                {
                    case ANSWER_COMMENT_9:
                        commentCode = "018909";
                        break;
                    case ANSWER_COMMENT_11:
                        commentCode = "018911";
                        break;
                    case ANSWER_COMMENT_17:
                        commentCode = "018917";
                        break;
                    case ANSWER_COMMENT_36:
                        commentCode = "018936";
                        break;
                }

                aItemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore(commentCode);
                if (aItemPath.HandleMessageText == string.Empty)
                {
                    aItemPath.HandleMessageText = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018999");
                }
                aItemPath.IsVisiableHandleMessageButton = true;

            }
            else
            {
                // An initial comment value hides the message button.
                aItemPath.IsVisiableHandleMessageButton = false;
            }
        }

    }
}
