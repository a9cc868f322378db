/*
 * Adds to a partial page class deriving from ContentPageBase, whose XAML compiles at build time, a
 * private nested class that holds no fields.
 */
using CommunityToolkit.Maui.Core;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Microsoft.Maui.Graphics.Platform;
using Syncfusion.Maui.PdfViewer;
using System.Formats.Tar;
using ZALTETOR.SPApp.ONPRE.Common.API;
using Mopups.Services;
using Font = Microsoft.Maui.Graphics.Font;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRTicketDetailsPage : ContentPageBase
{
    /// <summary>
    /// Private and sealed, so only QRTicketDetailsPage can create it and nothing can derive from
    /// it.
    /// </summary>
    private sealed class ck
    {
        /// <summary>
        /// Takes no arguments and does no work.
        /// </summary>
        public ck()
        {
        }
    }
}
