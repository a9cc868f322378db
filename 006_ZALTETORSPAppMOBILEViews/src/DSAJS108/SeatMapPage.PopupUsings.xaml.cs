using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constant;
using ZALTETOR.SPApp.MOBILE.Common.Messenger;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Languages;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Controls.CustomControls;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.ServiceFactories;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS305;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Media;
using Mopups.Interfaces;
using Mopups.Services;
using Syncfusion.Maui.Popup;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108
{
    public partial class SeatMapPage : ContentPageBase
    {
    }
}
