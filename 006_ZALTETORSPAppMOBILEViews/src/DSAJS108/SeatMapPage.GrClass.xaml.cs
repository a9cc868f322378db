/*
 * Enables Trace calls and silences compiler warnings for this file, then declares a private sealed
 * nested type inside the seat map page.
 */
#define TRACE

#pragma warning disable

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108
{
    using ZALTETOR.SPApp.MOBILE.Common.Base;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using System.Runtime.CompilerServices;

    public partial class SeatMapPage : ContentPageBase
    {
        private sealed partial class gr
        {
            /// <summary>
            /// The parameterless constructor does no initialization of its own.
            /// </summary>
            public gr()
            {
            }
        }
    }
}
