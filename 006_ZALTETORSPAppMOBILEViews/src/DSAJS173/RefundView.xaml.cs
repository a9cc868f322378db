/*
 * Code-behind for a XAML content view whose layout is defined entirely in its compiled markup.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.PdfViewer;
using CommunityToolkit.Maui;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RefundView : ContentView
{
    public RefundView()
    {
        // Builds the XAML-declared elements, so named children are null until this call runs.
        InitializeComponent();
    }
}
