/*
 * Defines a MAUI page whose constructor only loads the controls declared in its XAML markup.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS104;
using Microsoft.Maui.Controls.Shapes;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS104;

public partial class DateSettingPage : ContentPageBase
{
	public DateSettingPage()
	{
        // Must run before any code touches a named XAML control, since those fields are assigned
        // here.
        InitializeComponent();
    }
}
