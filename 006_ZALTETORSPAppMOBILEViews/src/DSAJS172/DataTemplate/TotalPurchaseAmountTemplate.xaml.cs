#nullable disable
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

// XAMLの見た目部分と C#コードを繋ぐためのおまじないスイッチ
[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class TotalPurchaseAmountTemplate : global::Microsoft.Maui.Controls.ContentView
{
	// コンストラクタ（初期設定）
	public TotalPurchaseAmountTemplate()
	{
        // XAMLの画面を組み立てる命令
        this.InitializeComponent();
	}
}
