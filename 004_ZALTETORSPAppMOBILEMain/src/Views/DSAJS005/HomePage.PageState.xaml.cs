namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;

using ZALTETOR.SPApp.MOBILE.Common.Base;

public partial class HomePage : ContentPageBase
{
    private sealed partial class PageState
    {
    }
}
