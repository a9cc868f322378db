/*
 * Defines the page's parameterless constructor, whose only work is building the controls declared
 * in the page's XAML markup.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS262;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.PdfViewer;
using System.Threading;        // For CancellationTokenSource
using System.Text.RegularExpressions; // For Regex validation
using Syncfusion.Maui.Inputs;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262
{
    /// <summary>
    /// QRTicketDetailsPage
    /// </summary>
    public partial class QRTicketDetailsPage : ContentPageBase
    {

        /// <summary>
        /// QRTicketDetailsPage
        /// </summary>
        public QRTicketDetailsPage()
        {
            // InitializeComponent is generated from the page's XAML and creates its named
            // controls, so any code that uses those control fields must run after this call.
            this.InitializeComponent();
        }
    }
}
