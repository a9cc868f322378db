using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Main.ViewModels;
using System.Timers;
using Syncfusion.Maui.ListView;
using ZALTETOR.SPApp.MOBILE.Main.Models;
using ZALTETOR.SPApp.MOBILE.Main.CommonOperations;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Main.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.Outbound;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.Inbound;
using System.Reflection.Metadata.Ecma335;
using Microsoft.Extensions.Logging;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;

public partial class HomePage : ContentPageBase
{
}
