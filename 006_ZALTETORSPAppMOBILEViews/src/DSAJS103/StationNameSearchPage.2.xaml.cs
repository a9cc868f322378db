using ZALTETOR.SPApp.MOBILE.Common.Base;
using Syncfusion.Maui.Data;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103;

/// <summary>
/// ステーション名検索画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StationNameSearchPage : ContentPageBase
{
}
