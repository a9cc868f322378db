using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.ListView;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Strings;
using ZALTETOR.SPApp.MOBILE.Models.Common.DTO;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.DTO;
using ZALTETOR.SPApp.MOBILE.Validator.Validators.SKZJS303;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Templates;
using ZALTETOR.SPApp.MOBILE.Services.DSAJS108.Functions;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.Download;
using ZALTETOR.SPApp.MOBILE.Common.Attributes;
using ZALTETOR.SPApp.MOBILE.Validator.Contexts;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.CommonDialog;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.URUZ800L;
using ZALTETOR.SPApp.MOBILE.BusinessLogic;
using ZALTETOR.SPApp.MOBILE.BusinessLogic.DSASK105.Functions;
using ZALTETOR.SPApp.MOBILE.BusinessLogic.GMSTR101;
using ZALTETOR.SPApp.MOBILE.BusinessLogic.GMSTR101.Functions;
using ZALTETOR.SPApp.MOBILE.Common.Exceptions;
using ZALTETOR.SPApp.MOBILE.Models.Common.DTO.Responses;
using ZALTETOR.SPApp.MOBILE.Models.Constants;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108.Constants;
using ZALTETOR.SPApp.MOBILE.Views.Common.TopNavBar;
using Syncfusion.Maui.PdfViewer;
using ZXing;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessLogic.ComDateTimeLogic;
using Syncfusion.Maui.Inputs;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
}
