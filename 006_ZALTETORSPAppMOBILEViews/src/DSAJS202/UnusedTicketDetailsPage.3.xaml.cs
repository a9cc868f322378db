using ZALTETOR.SPApp.MOBILE.BusinessCommon.Models;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Parameters;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ViewModels;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Layout;
using ZALTETOR.SPApp.MOBILE.Common.Validator;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.API;
using ZALTETOR.SPApp.MOBILE.Services;
using ZALTETOR.SPApp.MOBILE.Services.API;
using ZALTETOR.SPApp.MOBILE.Services.DSAJS200;
using ZALTETOR.SPApp.MOBILE.Services.DSAJS200.Utils;
using ZALTETOR.SPApp.MOBILE.Services.DSAJS200.ViewModels;
using ZALTETOR.SPApp.MOBILE.Views.Components.AlertDialog;
using ZALTETOR.SPApp.MOBILE.Views.Converters;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS202.ViewModels;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS301;
using ZALTETOR.SPApp.MOBILE.Views.SupportPage;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Syncfusion.Maui.Popup;
using System.Text.Json;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using ZALTETOR.SPApp.MOBILE.Views.Components;
using Microsoft.Maui.Controls.Compatibility;
using ZXing;
using ZALTETOR.SPApp.MOBILE.Views.Components.Popup;
using Microsoft.Maui.ApplicationModel;
using ZXing.Net.Maui;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics.Text;
using ZALTETOR.SPApp.MOBILE.Services.DSAJS200.Models;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

/// <summary>
/// Represent the Unused Ticket details page
/// </summary>
public partial class UnusedTicketDetailsPage : ContentPageBase
{
    private sealed partial class db
    {
        internal sealed partial class dc
        {
            /// <summary>
            /// Explicit public parameterless constructor with an empty body, so creating an
            /// instance sets no state. Because the enclosing type is private and nested in
            /// UnusedTicketDetailsPage, only code inside that page can create it, even though the
            /// constructor itself is public.
            /// </summary>
            public dc()
            {
            }
        }
    }
}
