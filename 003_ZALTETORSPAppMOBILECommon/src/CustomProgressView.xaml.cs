/*
 * Code-behind for a MAUI ContentView whose constructor only loads its XAML layout.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Common
{
    public partial class CustomProgressView : ContentView
    {
        public CustomProgressView()
        {
            InitializeComponent();
        }
    }
}
