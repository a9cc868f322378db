/*
 * A modal popup shows a message and a checkbox, and tapping the checkbox's label also toggles it.
 * The hardware back button is swallowed, and the upper button only logs. The lower button is
 * throttled by a timer, removes every ShogaishaInfoPage from the popup stack, and then reports the
 * stored result code and the checkbox state to the dialog interface. Any exception is logged and
 * triggers the error callback.
 */
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using Mopups.Pages;
using Syncfusion.Maui.PdfViewer;

namespace ZALTETOR.SPApp.MOBILE.Views.POPUP;

public partial class ShogaishaInfoPage : PopupPage
{

    private IShogaishaInfoDialog _ishogaishaInfoDialog;
    private string iUrlstaring { get; set; } = string.Empty;

    /// <summary>
    /// The result code is passed back unchanged and defaults to 1 when the caller omits it.
    /// </summary>
    private int iUnderResultCode;

    private Action _errorHandlingCallBack;

    PopUpTimer _popUpTimer = new PopUpTimer();


    public ShogaishaInfoPage(Action errorHandlingCallBack, IShogaishaInfoDialog shogaishaInfoDialog, string message, int underResultCode = 1)
    {
        InitializeComponent();

        _errorHandlingCallBack = errorHandlingCallBack;

        _ishogaishaInfoDialog = shogaishaInfoDialog;
        iUnderResultCode = underResultCode;

        ShogaishaInfoMassage.Text = message;

        ShogaishaInfo.IsVisible = true;


        Microsoft.Maui.Controls.TapGestureRecognizer tapGestureRecognizer = new Microsoft.Maui.Controls.TapGestureRecognizer();

        // This makes tapping the label behave like tapping the checkbox itself.
        tapGestureRecognizer.Tapped += (s, e) =>
        {
            ShogaishaInfoCheckBox.IsChecked = !ShogaishaInfoCheckBox.IsChecked;
        };

        ShogaishaInfoCheckBoxLabel.GestureRecognizers.Add(tapGestureRecognizer);

        ConsoleLog.WriteLineOsv("7-17", "ShogaishaInfoPage", 57);
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press, so the popup closes only through its buttons.
        return true;
    }
    private void UpperButton_Clicked(object sender, EventArgs e)
    {
        ConsoleLog.WriteLine("CommonErrorConfirmationPage Selected UpperButton_Clicked.");
    }

    private async void UnderButton_Clicked(object sender, EventArgs e)
    {
        try
        {
            // A rejected tap exits before anything is closed or reported.
            if (!_popUpTimer.PopUpIsExecuteCommand("UnderButton_Clicked", 0.5))
            {
                return;
            }

            ConsoleLog.WriteLine("CommonErrorConfirmationPage Selected UnderButton_Clicked ["
                                        + ShogaishaInfoUnderButton.Text + "]");

            // All instances are removed, not just this one, so stacked duplicates close together.
            var iPopups = MopupService.Instance.PopupStack.Where(p => p is ShogaishaInfoPage).ToList();

            if (iPopups != null && iPopups.Count() > 0)
            {
                foreach (var iPopup in iPopups)
                {
                    await MopupService.Instance.RemovePageAsync(iPopup);
                }
            }


            // This runs only after removal succeeds. If removal throws, no result is reported and
            // the error callback runs instead.
            _ishogaishaInfoDialog!.ShogaishaDialogResult(iUnderResultCode, ShogaishaInfoCheckBox.IsChecked);
        }
        catch (Exception ex)
        {
            ConsoleLog.WriteLine(ex.ToString());
            _errorHandlingCallBack?.Invoke();
        }
    }
}
