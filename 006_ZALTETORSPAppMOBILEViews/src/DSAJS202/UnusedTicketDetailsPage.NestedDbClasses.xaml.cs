/*
 * Nests a private sealed class db inside the unused ticket details page, and within db an internal
 * sealed class dc whose only member declared here is a constructor.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using System.Text.Json;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Compatibility;
using ZXing;
using Microsoft.Maui.ApplicationModel;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS202;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics.Text;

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
            /// The public parameterless constructor has an empty body, so creating a dc runs no
            /// setup logic of its own.
            /// </summary>
            public dc()
            {
            }
        }
    }
}
