/*
 * Backs a XAML-defined content view and only loads its compiled markup when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionChangeSeatAreaTemplate : ContentView
    {
        public SectionChangeSeatAreaTemplate()
        {
            // Without this call, the view's XAML content is never built.
            InitializeComponent();
        }
    }
}
