using ZALTETOR.SPApp.MOBILE.Common.Base;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103;

/// <summary>
/// 駅名検索
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StationNameSearchPage : ContentPageBase
{
    private sealed partial class it
    {
    }
}
