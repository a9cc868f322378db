/*
 * Declares a sealed class nested two levels inside ConfirmSubscriptionPage; all three classes are
 * partial, so further members may be declared elsewhere.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Mopups.Services;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;

using ZALTETOR.SPApp.MOBILE.Common.Base;

using ZALTETOR.SPApp.MOBILE.Models;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS112;

public partial class ConfirmSubscriptionPage : ContentPageBase
{
    private sealed partial class SubscriptonEntryPage
    {
        internal sealed partial class ConfirmBlogPage
        {
            /// <summary>
            /// Does nothing of its own; because the enclosing class is private, only code inside
            /// ConfirmSubscriptionPage can call it.
            /// </summary>
            public ConfirmBlogPage()
            {
            }
        }
    }
}
