/*
 * Code-behind for an ahead-of-time compiled XAML page whose only work is building its declared
 * interface.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS302
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IDiInformationLinkPage : ContentPageBase
    {
        public IDiInformationLinkPage()
        {
            // Creates the controls declared in the XAML; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
