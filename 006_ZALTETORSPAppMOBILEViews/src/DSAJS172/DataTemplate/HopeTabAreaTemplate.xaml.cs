#if ANDROID
using Android.Content;
#endif

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Models;
using System.Security.Cryptography;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Storage;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HopeTabAreaTemplate : ContentView
    {
        public HopeTabAreaTemplate()
        {
            InitializeComponent();
        }
    }
}
