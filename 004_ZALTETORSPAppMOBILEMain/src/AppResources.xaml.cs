/*
 * Resource dictionary whose constructor loads the resources declared in its paired XAML.
 */
namespace ZALTETOR.SPApp.MOBILE.Main;

/// <summary>
/// アプリ共通リソース（App.xaml が取り込む）
/// </summary>
public partial class AppResources : ResourceDictionary
{
    public AppResources()
    {
        InitializeComponent();
    }
}
