/*
 * Shows a help image in a popup. The constructor loads the image for the given id. The hardware
 * back button and the on-screen back button both close it by popping the top Mopups page.
 */
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Microsoft.Maui.Controls;
namespace ZALTETOR.SPApp.MOBILE.Common.PopUp;

public partial class PopUpHelpPage : PopupPage
{
    
    public PopUpHelpPage(string aHelpId)
    {
        InitializeComponent();

        setImage(aHelpId);

        ConsoleLog.WriteLineOsv("7-9", "PopUpHelpPage", 20);
    }
    #region Overrides
    // 物理的な戻るボタンを有効化
    protected override bool OnBackButtonPressed() 
    {
        MopupService.Instance.PopAsync();
        // Returning true marks the press as handled, so the default back handling does not also
        // run.
        return true;
    }
    #endregion

    private void setImage(string aHelpId)
    {
        helpImage.Source =
            (ImageSource) aHelpId;
                        
    }


    /// <summary>
    ///   戻るボタン制御
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

}
