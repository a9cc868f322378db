using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui;
using Syncfusion.Maui.Buttons; //SfButton
using Syncfusion.Maui.Inputs; //SfDatePicker, SfTimePicker
using ZXing.QrCode.Internal; //Version
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using Syncfusion.Maui.PdfViewer;
using Mopups.Services;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Object = System.Object;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS102;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DateTimeChangePage : ContentPageBase
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DateTimeChangePage()
	{
		InitializeComponent();
	}
}
