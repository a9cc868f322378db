/*
 * Defines a content view whose layout lives entirely in its paired XAML markup, compiled at build
 * time, with no behaviour of its own in code.
 */
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

using Mopups.Pages;
using Mopups.Services;

using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Core;

using ZALTETOR.SPApp.MOBILE.Common.Message;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SectionNumberAreaTemplate : ContentView {
    public SectionNumberAreaTemplate() {
        // Builds the child elements declared in the XAML and assigns any named fields; without
        // this call the view shows nothing.
        InitializeComponent();
    }
}
