using ZALTETOR.SPApp.MOBILE.Common.Core.Common.Configuration;
using ZALTETOR.SPApp.MOBILE.Common.Core.Core.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmSubscriptionPage : ZALTETOR.SPApp.MOBILE.Common.Base.ContentPageBase
{
    public ConfirmSubscriptionPage()
    {
        InitializeComponent();
        modelPopUp = new Mopups.PreBuild.ModelPopUp();
        // aiMenu shares the page's dsajsCommon, so the menu and the page read the same view model
        // state.
        this.aiMenu.dsajsCommon = this.dsajsCommon;
        this.aiMenu.aiMenuEvent = () =>
        {
            this.aiMenu.IsVisible = false;
            // Clearing isPopup with the hide keeps the page from still treating a popup as open
            // once the menu closes.
            this.dsajsCommon.ViewModel.isPopup = false;
        };
    }
}
