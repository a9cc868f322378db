using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Const;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS202;
using ZALTETOR.SPApp.MOBILE.ViewUtils;
using CommunityToolkit.Maui.Core.Primitives;
using Mopups.Services;
using Syncfusion.Maui.PdfViewer;
using Microsoft.Maui.Storage;
using Syncfusion.Maui.Inputs;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.Info;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnusedTicketDetailsPage : ContentPageBase
{

}
