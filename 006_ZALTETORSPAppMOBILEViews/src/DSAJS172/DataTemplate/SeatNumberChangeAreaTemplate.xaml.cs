namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;
/// <summary>
/// 座席番号変更エリア テンプレート
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatNumberChangeAreaTemplate : ContentView
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SeatNumberChangeAreaTemplate()
    {
        // Loads the XAML layout, whose bindings expect before/after seat properties on the
        // BindingContext.
        InitializeComponent();
    }
}
