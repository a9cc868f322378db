/*
 * Static helpers that a search-condition view calls to reach the ReservationPageViewModel behind
 * its BindingContext. Notify wraps a picker change in a ComboBoxSelectionResult and runs the view
 * model's ComboboxSelectionCommand. CloseTimePicker clears both time-picker flags on its
 * BindingEntity.
 */
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS102;

/// <summary>
/// 検索条件ビューのコンボボックス変更を ReservationPageViewModel に知らせる
/// </summary>
internal static class ReservationViewSelection
{
    /// <summary>
    /// コンボボックスの選択変更を通知する
    /// </summary>
    /// <param name="aView">検索条件ビュー（BindingContext は ReservationPageViewModel）</param>
    /// <param name="aParam">コンボボックスの種類（ReservationPageViewModel.DSAJS102_STRING_*）</param>
    /// <param name="aSender">変更されたピッカー</param>
    internal static void Notify(BindableObject aView, string aParam, object aSender)
    {
        // If BindingContext is not a ReservationPageViewModel, command stays null and Notify does
        // nothing.
        var command = (aView.BindingContext as ReservationPageViewModel)?.ComboboxSelectionCommand;
        // A sender that is not a Picker still produces a result, with SelectedItem null.
        var result = new ComboBoxSelectionResult { SelectedParam = aParam, SelectedItem = (aSender as Picker)?.SelectedItem };
        if (command != null && command.CanExecute(result))
        {
            command.Execute(result);
        }
    }

    /// <summary>
    /// タイムピッカー（往路・復路）を閉じる
    /// </summary>
    /// <param name="aView">検索条件ビュー（BindingContext は ReservationPageViewModel）</param>
    internal static void CloseTimePicker(BindableObject aView)
    {
        var entity = (aView.BindingContext as ReservationPageViewModel)?.BindingEntity;
        if (entity != null)
        {
            entity.IsOpenTimePicker = false;
            entity.IsOpenTimePickerReturn = false;
        }
    }
}
