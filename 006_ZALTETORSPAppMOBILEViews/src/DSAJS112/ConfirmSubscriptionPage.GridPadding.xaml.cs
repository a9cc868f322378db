/*
 * Gives the page's root grid padding that clears only the bottom safe-area inset, leaving the top
 * and sides at zero.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using ZALTETOR.SPApp.MOBILE.Common.Logs;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Views.ValidationErrorPopup;
using Syncfusion.Maui.PdfViewer;
using System.Reflection.PortableExecutable;
using System.Text.Json;
using ResMessages = ZALTETOR.SPApp.MOBILE.Common.Constants.MessageConst;
using ResTitles = ZALTETOR.SPApp.MOBILE.Common.Constants.PgTitle;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

public partial class ConfirmSubscriptionPage : ContentPageBase
{

    #region || Padding for root grid ||

    /// <summary>
    /// The value is recomputed from the page's current insets on every read, so a binding sees new
    /// insets only when it reads the property again.
    /// </summary>
    public Thickness GridPadding
    {
        get
        {
            var insets = SafeAreaHelper.GetSafeInsets(this);
            // With a bottom inset of 34, this yields Thickness(0, 0, 0, 34).
            return new Thickness(0, 0, 0, insets.Bottom);
        }
    }
    #endregion
}
