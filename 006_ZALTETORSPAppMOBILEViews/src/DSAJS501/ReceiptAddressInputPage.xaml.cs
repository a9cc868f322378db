/*
 * Receipt addressee input page: after the XAML loads, each of the two entry fields forwards every
 * TextChanged event to its own check method on the view model.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS501;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS501;

/// <summary>
/// DSAJS501 ご利用票兼領収書の宛名入力画面
/// </summary>
public partial class ReceiptAddressInputPage : ContentPageBase
{
    public ReceiptAddressInputPage()
    {
        // This call must come first, because it assigns firstLineEntry and secondLineEntry;
        // attaching handlers before it would dereference null fields.
        InitializeComponent();
        // 入力のたびに発行ボタンの活性を切り替える（ビューモデルの入力チェック）
        firstLineEntry.TextChanged += (sender, e) => (BindingContext as ReceiptAddressInputPageViewModel)?.CheckFirstInputText(sender, e);
        // If the BindingContext is not that view model, or is not set yet, the as cast gives null
        // and the check is skipped.
        secondLineEntry.TextChanged += (sender, e) => (BindingContext as ReceiptAddressInputPageViewModel)?.CheckSecondInputText(sender, e);
    }
}
