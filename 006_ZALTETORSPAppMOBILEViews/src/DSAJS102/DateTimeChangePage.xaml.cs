using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Camera;
using Syncfusion.Maui.Buttons; //SfButton
using Syncfusion.Maui.Inputs; //SfDatePicker, SfTimePicker
using Syncfusion.Maui.Popup; //SfPopup
using ZXing.QrCode.Internal; //Version
using Syncfusion.Maui.Toolkit.Popup;
using Syncfusion.Maui.Core.Popup;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessServices;
using ZALTETOR.SPApp.MOBILE.Common.Dialogs.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Common.Dialogs;
using ZALTETOR.SPApp.MOBILE.Common.Interface.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Common.ViewModels.DSAJS102;
using ZALTETOR.SPApp.MOBILE.Common.Dialogs.DSAJS101;
using ZALTETOR.SPApp.MOBILE.Common.Models.ExportExcel;
using ZALTETOR.SPApp.MOBILE.Common.ViewModels.DSAJS101;
using ZALTETOR.SPApp.MOBILE.Common.Tools;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Dispatching;
using Syncfusion.Maui.Picker;
using ZALTETOR.SPApp.MOBILE.Common.Models;
using Microsoft.Maui.Media;
using ZALTETOR.SPApp.MOBILE.Common.Models.WorkManagement;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using ZALTETOR.SPApp.MOBILE.Common.Resources.SPApp;
using System;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using Syncfusion.Maui.PdfViewer;
using SkiaSharp.Views.Maui;
using Mopups.Services;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Interactive;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Object = System.Object;
using ThisApp = ZALTETOR.SPApp.MOBILE.System.App;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS102;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DateTimeChangePage : ContentPageBase
{
}
