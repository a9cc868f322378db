/*
 * Partial content view whose layout is defined in its XAML, which is compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRTicketFrameView : ContentView
    {
        public QRTicketFrameView()
        {
            // Builds the XAML-defined content; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
