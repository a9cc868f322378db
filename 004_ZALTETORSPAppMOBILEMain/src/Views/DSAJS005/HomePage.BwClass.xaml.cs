/*
 * Declares a private sealed nested class inside HomePage; because it is partial, other
 * declarations may add members, and this part only supplies a public parameterless constructor.
 */
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Views;
using Microsoft.Maui.Controls;
using System;
using Syncfusion.Maui.Buttons;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Storage;
using Exception = System.Exception;
using Microsoft.Maui.Dispatching;
using System.Runtime.InteropServices.JavaScript;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;

public partial class HomePage
{
    private sealed partial class bw
    {
        /// <summary>
        /// The body is empty, so construction runs nothing beyond any field initializers.
        /// </summary>
        public bw() { }
    }
}
