using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103;

/// <summary>
/// ステーション名検索画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StationNameSearchPage : ContentPageBase
{
}
