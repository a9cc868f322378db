using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS201
{
    /// <summary>
    /// Custom control for displaying application history section.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationHistoryCustomControl : ContentView
    {
        /// <summary>
        /// Default contructor.
        /// </summary>
        public ApplicationHistoryCustomControl()
        {
            // Builds the child views declared in the XAML markup; until this runs the control has
            // no content and named elements are null.
            this.InitializeComponent();
        }
    }
}
