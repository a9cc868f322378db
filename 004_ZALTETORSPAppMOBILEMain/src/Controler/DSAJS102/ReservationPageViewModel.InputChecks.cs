/*
 * Validates reservation-page input in two stages and reports the results through the bound entity
 * and pop-up dialogs. The Input… methods mark each missing field on _bindingEntity with a message
 * looked up by code, a visibility flag and a pink background; the Consistency… methods compare
 * fields with each other, with the business date and with configured limits, and gather every
 * message into one alert. The OperationMode string in DtaScrStt ("1", "2" or "4") selects which
 * checks run, and the Souki variants give a fixed rule set for the case IsSouki detects. Every
 * assignment to _errorFlg in this file sets it to true, so the caller must clear it beforehand and
 * read it afterwards. The remaining helpers choose the initial ride date for the Souki case and
 * normalize a route's RouteFree value.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Views;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;

/// <summary>
/// 予約ページのViewModelクラス
/// </summary>
public partial class ReservationPageViewModel : TopViewModelBase
{
    #region InputErrorCheck()
    /// <summary>
    /// Marks every empty required field for the current operation mode, not just the first one, so
    /// the user sees all problems at once. For each failing field it sets four things together: the
    /// message, its visibility flag, _errorFlg and the pink background. Modes other than "1", "2"
    /// and "4" fall through the switch and are not checked.
    /// </summary>
    private void InputErrorCheck()
    {
        // OperationMode is compared as a string, so the cases must match the stored text exactly
        // ("1", not 1).
        var operationmode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;

        switch (operationmode)
        {
            //①【入力エラーチェック_予約ページ(片道)】
            case "1":
                {
                    // The station buttons still show their placeholder prompt until a station is
                    // picked, so matching that literal text means "no station chosen". Changing
                    // the placeholder in the view without changing it here would let an empty
                    // station pass.
                    if (_bindingEntity.DepartureStationButtonText.Equals("駅名を入力してください"))
                    {
                        _bindingEntity.DepartureStationErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018053");
                        _bindingEntity.IsVisibleDepartureStationError = true;
                        _errorFlg = true;
                        _bindingEntity.DepartureStationButtonBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    if (_bindingEntity.DestinationStationButtonText.Equals("駅名を入力してください"))
                    {
                        _bindingEntity.DestinationStationErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018054");
                        _bindingEntity.IsVisibleDestinationStationError = true;
                        _errorFlg = true;
                        _bindingEntity.DestinationStationButtonBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    // An empty display string is what marks an unset outbound date. The string
                    // must not be null, because Equals is called on it.
                    if (_bindingEntity.RideDateAndMode.Equals(string.Empty))
                    {
                        _bindingEntity.GoingStartDateErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018019"); _bindingEntity.IsVisibleGoingStartDateError = true;
                        _errorFlg = true;
                        _bindingEntity.RideDateBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    // The return date is required only when RoundTripKbn is "2"; for any other
                    // value an empty return date is accepted.
                    if (_bindingEntity.RoundTripKbn == "2" && _bindingEntity.RideDateReturn.Equals(string.Empty))
                    {
                        _bindingEntity.ReturnDateErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018019"); _bindingEntity.IsVisibleReturnDateError = true;
                        _errorFlg = true;
                        _bindingEntity.RideDateReturnBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                }
                break;
            //②【入力エラーチェック_経路入力ページ(片道)】
            case "2":
                {
                    // A selected index of -1 means nothing is chosen in the picker. The same
                    // convention is used for the stations and the adult count below.
                    if (_bindingEntity.RouteSelectedIndex.Equals(-1))
                    {
                        _bindingEntity.RouteNameErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018018"); _bindingEntity.IsVisibleRouteNameError = true;
                        _errorFlg = true;
                        _bindingEntity.RouteNameSelectedIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    if (_bindingEntity.DepartureStationSelectedIndex.Equals(-1))
                    {
                        _bindingEntity.DepartureStationSelectRouteErrorMassage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018053");
                        _bindingEntity.IsVisibleDepartureStationSelectRouteError = true;
                        _errorFlg = true;
                        _bindingEntity.DepartureStationIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    if (_bindingEntity.DestinationStationSelectedIndex.Equals(-1))
                    {
                        _bindingEntity.DestinationStationSelectRouteErrorMassage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018054");
                        _bindingEntity.IsVisibleDestinationStationSelectRouteError = true;
                        _errorFlg = true;
                        _bindingEntity.ArriveStationIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    if (_bindingEntity.RideDateMultiple.Equals(string.Empty))
                    {
                        _bindingEntity.RideDateMultipleErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018019"); _bindingEntity.IsVisibleRideDateMultipleError = true;
                        _errorFlg = true;
                        _bindingEntity.RideDateMultipleBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    // In this mode the adult picker index is checked for -1 as well; mode "4" does
                    // not check the passenger count here.
                    if (_bindingEntity.AdultIndex.Equals(-1))
                    {
                        _bindingEntity.PeopleNumberErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010027"); _bindingEntity.IsVisiblePeopleNumberError = true;
                        _errorFlg = true;
                        _bindingEntity.AdultLabelBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                }
                break;
            //④【入力エラーチェック_経路入力ページ(往復)】
            case "4":
                {
                    // Mode "4" runs the same outbound-date, route and station checks as mode "2".
                    // It does not check the multiple-day date or the adult count.
                    if (_bindingEntity.RideDateAndMode.Equals(string.Empty))
                    {
                        _bindingEntity.GoingStartDateErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018019"); _bindingEntity.IsVisibleGoingStartDateError = true;
                        _errorFlg = true;
                        _bindingEntity.RideDateBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    if (_bindingEntity.RouteSelectedIndex.Equals(-1))
                    {
                        _bindingEntity.RouteNameErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018018"); _bindingEntity.IsVisibleRouteNameError = true;
                        _errorFlg = true;
                        _bindingEntity.RouteNameSelectedIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    if (_bindingEntity.DepartureStationSelectedIndex.Equals(-1))
                    {
                        _bindingEntity.DepartureStationSelectRouteErrorMassage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018053");
                        _bindingEntity.IsVisibleDepartureStationSelectRouteError = true;
                        _errorFlg = true;
                        _bindingEntity.DepartureStationIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                    if (_bindingEntity.DestinationStationSelectedIndex.Equals(-1))
                    {
                        _bindingEntity.DestinationStationSelectRouteErrorMassage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018054");
                        _bindingEntity.IsVisibleDestinationStationSelectRouteError = true;
                        _errorFlg = true;
                        _bindingEntity.ArriveStationIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
                    }
                }
                break;
        }
    }
    #endregion

    #region InputErrorCheckForSouki() 捜査のみ用バリデーションチェック
    /// <summary>
    /// Runs the same four required-field checks as mode "4", but regardless of OperationMode. As
    /// with InputErrorCheck, it only adds error state and never clears it.
    /// </summary>
    private void InputErrorCheckForSouki()
    {
        if (_bindingEntity.RideDateAndMode.Equals(string.Empty))
        {
            _bindingEntity.GoingStartDateErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018019"); _bindingEntity.IsVisibleGoingStartDateError = true;
            _errorFlg = true;
            _bindingEntity.RideDateBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
        }

        if (_bindingEntity.RouteSelectedIndex.Equals(-1))
        {
            _bindingEntity.RouteNameErrorMessage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018018"); _bindingEntity.IsVisibleRouteNameError = true;
            _errorFlg = true;
            _bindingEntity.RouteNameSelectedIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
        }
        if (_bindingEntity.DepartureStationSelectedIndex.Equals(-1))
        {
            _bindingEntity.DepartureStationSelectRouteErrorMassage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018053");
            _bindingEntity.IsVisibleDepartureStationSelectRouteError = true;
            _errorFlg = true;
            _bindingEntity.DepartureStationIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
        }
        if (_bindingEntity.DestinationStationSelectedIndex.Equals(-1))
        {
            _bindingEntity.DestinationStationSelectRouteErrorMassage = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018054");
            _bindingEntity.IsVisibleDestinationStationSelectRouteError = true;
            _errorFlg = true;
            _bindingEntity.ArriveStationIndexBGColor = (Color)Application.Current.Resources["inputErrorBgColorLightPink"];
        }
    }
    #endregion

    #region ConsistencyCheckAsync()
    /// <summary>
    /// Runs synchronously despite its name. It appends each failed rule's message to one string and
    /// shows that string in a single alert at the end. Checks do not stop at the first failure, so
    /// a single input can produce several messages.
    /// </summary>
    private void ConsistencyCheckAsync()
    {
        // Messages are joined with a blank line ("\n\n"), which is added only when _errorFlg is
        // already true. The combined text therefore starts without a separator only if the flag
        // was false on entry.
        var commstr = string.Empty;
        // The configured maximum is used here only as the value substituted into the "018144"
        // message. The limit test itself is done by CheckMaxReqNum.
        var maxReqNum = Functions.ToInt(_appSettingData.GetAppSettingData("MaxReqNum"));
        // This local business date drives the "date is in the past" checks. The advance-period
        // judgments below use the _businessDate field instead.
        var businessDate = GetbusinessDate();

        var operationmode = localDataStore.GetDataStore<DtaScrStt>().OperationMode;

        switch (operationmode)
        {
            //①【整合性エラーチェック_予約ページ(片道)】
            case "1":
                {
                    #region 1.①【整合性エラーチェック_予約ページ(片道)】
                    // Compares the displayed station names, so two unselected buttons showing the
                    // same placeholder also count as equal.
                    if (_bindingEntity.DepartureStationButtonText.Equals(_bindingEntity.DestinationStationButtonText))
                    {
                        commstr += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018055");//出発駅と到着駅は異なる駅名を指定してください。
                        _errorFlg = true;
                    }

                    // The departure or destination name must not also appear as transit station 1,
                    // 2 or 3. Each slot has its own message code.
                    if (_bindingEntity.DepartureStationButtonText.Equals(_bindingEntity.TransitStName1) || _bindingEntity.DestinationStationButtonText.Equals(_bindingEntity.TransitStName1))
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018147");
                        _errorFlg = true;
                    }

                    if (_bindingEntity.DepartureStationButtonText.Equals(_bindingEntity.TransitStName2) || _bindingEntity.DestinationStationButtonText.Equals(_bindingEntity.TransitStName2))
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018148");
                        _errorFlg = true;
                    }
                    if (_bindingEntity.DepartureStationButtonText.Equals(_bindingEntity.TransitStName3) || _bindingEntity.DestinationStationButtonText.Equals(_bindingEntity.TransitStName3))
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018149");
                        _errorFlg = true;
                    }
                    //↑↑↑出発駅、到着駅は経由内容と同じ値がセットされている場合にエラー


                    if (_bindingEntity.IsUseDirectTrainChecked && !_bindingEntity.TransitStName1.Equals(string.Empty))
                    {
                        // Reached when a direct train is requested while transit station 1 is
                        // filled in. Only slot 1 is tested; names in slots 2 and 3 alone do not
                        // trigger this message.
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018017");
                        _errorFlg = true;
                    }

                    // The tankyoriy flag records that "018145" has already been added, so a past
                    // outbound date and a past return date produce only one copy of that message.
                    bool tankyoriy = false;
                    if (_bindingEntity.RideDateTimeAndMode.Date < businessDate.Date)
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018145");
                        _errorFlg = true;
                        tankyoriy = true;
                    }
                    if (_bindingEntity.RoundTripKbn == "2")
                    {
                        if (_bindingEntity.RideDateTimeReturn.Date < businessDate.Date)
                        {
                            // When the outbound date already triggered "018145", the return-date
                            // check only sets _errorFlg and adds no second message.
                            if (!tankyoriy)
                            {
                                commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018145");
                                tankyoriy = true;
                            }
                            _errorFlg = true;
                        }
                        // The return must come strictly after the outbound trip. For example, both
                        // on the same day with outbound 10:00 and return 10:00 fails because <=
                        // includes equal times; a return at 10:01 passes.
                        if (_bindingEntity.RideDateTimeReturn.Date < _bindingEntity.RideDateTimeAndMode.Date
                            || (_bindingEntity.RideDateTimeReturn.Date == _bindingEntity.RideDateTimeAndMode.Date && _bindingEntity.RideTimeReturn <= _bindingEntity.RideTime))
                        {
                            commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018146");
                            _errorFlg = true;
                        }
                        #region  判定分岐の追加
                        // Each date is passed to the period judgment as a yyyyMMdd string,
                        // together with the _businessDate field.
                        string outboundRideDay = _bindingEntity.RideDateTimeAndMode.ToString("yyyyMMdd");
                        bool outboundInAdvancePeriod = Functions.AdvanceReceptionPeriodJudgment(localDataStore, outboundRideDay, _businessDate);
                        string returnRideDay = _bindingEntity.RideDateTimeReturn.ToString("yyyyMMdd");
                        bool returnInAdvancePeriod = Functions.AdvanceReceptionPeriodJudgment(localDataStore, returnRideDay, _businessDate);

                        // Resulting rule: both legs in the advance period requires the same date;
                        // exactly one leg in the period always fails; neither in the period
                        // passes. All failures use message "018150".
                        if (outboundInAdvancePeriod == true && returnInAdvancePeriod == true)
                        {
                            if (_bindingEntity.RideDateTimeAndMode.Date != _bindingEntity.RideDateTimeReturn.Date)
                            {
                                commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018150");
                                _errorFlg = true;
                            }
                        }
                        else
                        {
                            if (outboundInAdvancePeriod == true || returnInAdvancePeriod == true)
                            {
                                commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018150");
                                _errorFlg = true;
                            }
                        }
                        #endregion
                    }
                    // The passenger count is adults plus children taken directly from the picker
                    // indexes. Mode "2" instead adds 1 to the adult index.
                    if (CheckMaxReqNum(_bindingEntity.AdultIndex + _bindingEntity.ChildIndex))
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
                        _errorFlg = true;
                    }
                    // A total of zero raises the same "018144" message as the upper-limit case, so
                    // both limits share one text formatted with maxReqNum.
                    if (_bindingEntity.AdultIndex + _bindingEntity.ChildIndex == 0)
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
                        _errorFlg = true;
                    }
                    #endregion
                }
                break;
            //②【整合性エラーチェック（処理順番404）_予約ページ(片道)】
            case "2":
                {
                    // In the route-input modes the stations are compared by picker index rather
                    // than by name. The same index means the same station.
                    if (_bindingEntity.DepartureStationSelectedIndex == _bindingEntity.DestinationStationSelectedIndex)
                    {
                        commstr += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018055");
                        _errorFlg = true;
                    }
                    // Stops at the first past date in _listDays, so several past days produce one
                    // message. An empty list adds nothing.
                    for (int i = 0; i < _listDays.Count; i++)
                    {
                        if (_listDays[i].Date < businessDate.Date)
                        {
                            commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018145");
                            _errorFlg = true;
                            break;
                        }
                    }

                    // Here the adult index is offset by 1 before adding children. For example,
                    // AdultIndex 0 and ChildIndex 2 pass 3 to CheckMaxReqNum.
                    if (CheckMaxReqNum(_bindingEntity.AdultIndex + 1 + _bindingEntity.ChildIndex))
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
                        _errorFlg = true;
                    }
                    // With the +1 offset, the total reaches zero only when AdultIndex is -1 and
                    // ChildIndex is 0. InputErrorCheck also flags that case in mode "2".
                    if (_bindingEntity.AdultIndex + 1 + _bindingEntity.ChildIndex == 0)
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
                        _errorFlg = true;
                    }
                }
                break;
            //④【整合性エラーチェック（処理順番707）_予約ページ(往復)】
            case "4":
                {
                    // Mode "4" checks only the outbound date against the business date. The
                    // route-input round trip has no return-date comparison here.
                    if (_bindingEntity.DepartureStationSelectedIndex == _bindingEntity.DestinationStationSelectedIndex)
                    {
                        commstr += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018055");
                        _errorFlg = true;
                    }

                    if (_bindingEntity.RideDateTimeAndMode.Date < businessDate.Date)
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018145");
                        _errorFlg = true;
                    }

                    if (CheckMaxReqNum(_bindingEntity.AdultIndex + _bindingEntity.ChildIndex))
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
                        _errorFlg = true;
                    }
                    if (_bindingEntity.AdultIndex + _bindingEntity.ChildIndex == 0)
                    {
                        commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
                        _errorFlg = true;
                    }
                }
                break;
        }

        // These two ticket-type rules run for every operation mode, including modes the switch
        // above does not handle. At least one of Shinkansen, limited express or ticket-only
        // purchase must be selected.
        if (!_bindingEntity.IsUseShinkansenChecked && !_bindingEntity.IsUseLimitedExpressChecked && !_bindingEntity.IsTicketOnlyPurchaseChecked)
        {
            commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018016");
            _errorFlg = true;
        }

        // The HayabusaKomachi option depends on the Shinkansen option and is rejected without it.
        if (!_bindingEntity.IsUseShinkansenChecked && _bindingEntity.IsUseHayabusaKomachiChecked)
        {
            commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018056");
            _errorFlg = true;
        }

        // Applies only in the route-input modes. RouteSelectedIndex must point at an existing
        // RouteItem entry here, so the route's required-field check has to pass before this runs.
        if (operationmode == "2" || operationmode == "4")
        {
            //経路入力用のチェック　ここから
            if (_bindingEntity.RouteItem[_bindingEntity.RouteSelectedIndex].RouteFree == EnumProccessor.EnumToString(eFreeTicket.TankyoriFreePrepaidcard))
            {
                if (_bindingEntity.IsUseShinkansenChecked)
                {
                    commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018057");
                    _errorFlg = true;
                }
            }
            // A Souki-type route cannot be combined with the limited-express option, just as a
            // TankyoriFreePrepaidcard route above cannot be combined with Shinkansen.
            if (_bindingEntity.RouteItem[_bindingEntity.RouteSelectedIndex].RouteFree == EnumProccessor.EnumToString(eFreeTicket.Souki))
            {
                if (_bindingEntity.IsUseLimitedExpressChecked)
                {
                    commstr += ((_errorFlg == true) ? "\n\n" : string.Empty) + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018058");
                    _errorFlg = true;
                }
            }
            //ここまで
        }

        // _errorFlg may already be true from the input check, so the alert can open even when this
        // method added no text.
        if (_errorFlg)
        {
            // The alert is shown only when nothing but progress dialogs is on the Mopups stack, so
            // it is never stacked over another open dialog. In that case the messages are not
            // displayed, but _errorFlg stays set.
            if (MopupService.Instance.PopupStack.Where(p => !(p is ProgressDialogPage)).Count() == 0)
            {
                PopUpAlertDlog popup = new PopUpAlertDlog(null, commstr, "OK", null, ShowSystemAlertDialog);
                // The push is not awaited, so the method returns before the user dismisses the
                // alert. Callers must rely on _errorFlg, not on the dialog's result.
                _ = MopupService.Instance.PushAsync(popup);
            }
        }
    }
    #endregion
    #region ConsistencyCheckAsyncForSouki() 捜査のみ用バリデーションチェック
    /// <summary>
    /// A reduced version of mode "4" of ConsistencyCheckAsync: same stations, past date and
    /// passenger count rules. It runs without the ticket-type and route-type rules and regardless
    /// of OperationMode.
    /// </summary>
    private void ConsistencyCheckAsyncForSouki()
    {
        var commstr = string.Empty;
        var maxReqNum = Functions.ToInt(_appSettingData.GetAppSettingData("MaxReqNum"));
        var businessDate = GetbusinessDate();


        // This is the first rule, so its message takes no separator, as in the other modes.
        if (_bindingEntity.DepartureStationSelectedIndex == _bindingEntity.DestinationStationSelectedIndex)
        {
            commstr += localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018055");
            _errorFlg = true;
        }

        if (_bindingEntity.RideDateTimeAndMode.Date < businessDate.Date)
        {
            commstr += ((_errorFlg == true) ? "\n\n" : string.Empty)
                + localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018145");
            _errorFlg = true;
        }

        if (CheckMaxReqNum(_bindingEntity.AdultIndex + _bindingEntity.ChildIndex))
        {
            commstr += ((_errorFlg == true) ? "\n\n" : string.Empty)
                + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
            _errorFlg = true;
        }

        if (_bindingEntity.AdultIndex + _bindingEntity.ChildIndex == 0)
        {
            commstr += ((_errorFlg == true) ? "\n\n" : string.Empty)
                + string.Format(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018144"), maxReqNum);
            _errorFlg = true;
        }

        // Uses the same dialog-stack guard and unawaited push as ConsistencyCheckAsync.
        if (_errorFlg)
        {
            if (MopupService.Instance.PopupStack.Where(p => !(p is ProgressDialogPage)).Count() == 0)
            {
                PopUpAlertDlog popup = new PopUpAlertDlog(null, commstr, "OK", null, ShowSystemAlertDialog);
                _ = MopupService.Instance.PushAsync(popup);
            }
        }
    }
    #endregion



    #region TicketOptionCheck()
    /// <summary>
    /// ②【整合性エラーチェック（処理順番404）_予約ページ(片道)】
    /// </summary>
    private void TicketOptionCheck()
    {
        var appsetting = localDataStore.GetDataStore<AppSettings>();

        // Uses the same advance-period judgment as the round-trip rule, but only for the outbound
        // date.
        bool last1Dayflg = Functions.AdvanceReceptionPeriodJudgment(localDataStore, _bindingEntity.RideDateTimeAndMode.ToString("yyyyMMdd"), _businessDate);

        // Ticket-only purchase is rejected when the outbound date falls within the advance period.
        if (last1Dayflg && _bindingEntity.IsTicketOnlyPurchaseChecked)
        {
            string commstr = string.Empty;
            commstr = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("020026");
            PopUpAlertDlog popup = new PopUpAlertDlog(null, commstr, "OK", null, ShowSystemAlertDialog);
            // Unlike the consistency checks, this alert is pushed without checking the dialog
            // stack, so it can appear on top of another pop-up.
            _ = MopupService.Instance.PushAsync(popup);
            _errorFlg = true;
        }
    }
    #endregion

    #region IsSouki()
    /// <summary>
    /// 捜査のみの予約かどうかを判定する
    /// </summary>
    private bool IsSouki()
    {
        // Souki status depends only on ReservationKbn being exactly "3". Any other value,
        // including empty, counts as not Souki.
        if (localDataStore.GetDataStore<DtaScrStt>().ReservationKbn == "3")
        {
            //捜査のみ
            return true;
        }
        return false;
    }

    #endregion

    #region SetSoukiStartdate()
    /// <summary>
    /// Sets the initial outbound date for the Souki case to the later of two values: the start of
    /// the early-reserve range and the optional EarlyReserveStartDate setting. It updates both the
    /// DateTime and its display string.
    /// </summary>
    private void SetSoukiStartdate()
    {
        // The stored SvDate and the current operation mode are the inputs from which
        // CalcDateEarlyReserve derives the range start.
        var date = localDataStore.GetDataStore<DtaSVDate>().SvDate;

        // The stored OperationMode string is converted to eOperationMode here, because the range
        // calculation takes the enum.
        eOperationMode opMode = EnumProccessor.GetEnumType<eOperationMode>(localDataStore.GetDataStore<DtaScrStt>().OperationMode);

        var earlyReserveRange = SubFunction.CalcDateEarlyReserve(localDataStore,
            _businessDate,
            PastOrFutureFlag.Future,
            opMode,
            date);

        var startDateStr = string.Empty;
        // A failure to read the setting is only logged. startDateStr then stays empty and the
        // range start is used.
        try
        {
            startDateStr = _appSettingData.GetAppSettingData("EarlyReserveStartDate");
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine("EarlyReserveStartDate" + ex.Message);
        }

        // An empty setting means no configured lower bound, and the range's FromDate is used as
        // is.
        if (!string.IsNullOrEmpty(startDateStr))
        {
            // ParseExact throws if the setting is not exactly eight digits in yyyyMMdd form. Such
            // an exception is not caught here.
            DateTime startDateTime = DateTime.ParseExact(startDateStr, "yyyyMMdd", null);
            // The configured date wins only when the range starts earlier. For example, if the
            // range begins three days before the configured start, the configured start becomes
            // the ride date; if the range begins on or after it, the range start is used.
            if (earlyReserveRange.FromDate < startDateTime)
            {
                string date2ymd = startDateTime.ToString("yyyyMMdd");
                string dayyobi = string.Empty;
                // Formatting to yyyyMMdd and parsing back yields the date at midnight with no time
                // part.
                _bindingEntity.RideDateTimeAndMode = DateTime.ParseExact(date2ymd, "yyyyMMdd", null);
                dayyobi = Functions.EditDateWording(localDataBase.GetDataTable<Daterelation>(), localDataStore, date2ymd, _businessDate);
                // Unlike SetSoukiDateWithEarlyReserveDateFromDate, this branch assigns the wording
                // even when it is empty, which clears the displayed date.
                _bindingEntity.RideDateAndMode = dayyobi;
            }
            else
            {
                SetSoukiDateWithEarlyReserveDateFromDate(earlyReserveRange);
            }
        }
        else
        {
            SetSoukiDateWithEarlyReserveDateFromDate(earlyReserveRange);
        }
    }

    /// <summary>
    /// Sets the ride date to the start of the given early-reserve range and refreshes its display
    /// wording. It is used by SetSoukiStartdate whenever the configured start date does not apply.
    /// </summary>
    public void SetSoukiDateWithEarlyReserveDateFromDate(Functions.ResultAdvanceReceptionDateObject earlyReserveDate)
    {
        string date2ymd = earlyReserveDate.FromDate.ToString("yyyyMMdd");
        string dayyobi = string.Empty;

        // Going through the yyyyMMdd string drops any time of day from FromDate, leaving midnight.
        _bindingEntity.RideDateTimeAndMode = DateTime.ParseExact(date2ymd, "yyyyMMdd", null);
        dayyobi = Functions.EditDateWording(localDataBase.GetDataTable<Daterelation>(), localDataStore, date2ymd, _businessDate);

        // If EditDateWording returns empty, the previous display text is kept and only a log line
        // is written. The DateTime has already been updated at this point.
        if (!string.IsNullOrEmpty(dayyobi))
        {
            _bindingEntity.RideDateAndMode = dayyobi;
        }
        else
        {
            ConsoleLog.WriteLine("EarlyReserveStartDate.From is NULLL!");
        }

    }
    #endregion

    #region GetRiyoukanoukubun()
    /// <summary>
    /// 連絡可能利用の文言を取得する
    /// </summary>
    private string GetRiyoukanoukubun(string routefree)
    {
        string ret = "";
        // Ippanwariate and Haaisyacalender values are returned unchanged.
        if (routefree == EnumProccessor.EnumToString(ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.eRiyoukanoukubun.Ippanwariate))
        {
            ret = routefree;
        }
        else if (routefree == EnumProccessor.EnumToString(ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.eRiyoukanoukubun.Haaisyacalender))
        {
            ret = routefree;
        }
        else
        {
            // Every other input, including empty or null, is mapped to the TokuteiS value.
            ret = EnumProccessor.EnumToString(ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.eRiyoukanoukubun.TokuteiS);
        }
        return ret;
    }
    #endregion
}
