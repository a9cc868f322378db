namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS106;

/// <summary>
/// 夜間受付のご案内 ページ
/// </summary>
public partial class NightReceptionPage : ContentView
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NightReceptionPage()
	{
		// Loads the XAML; bindings to ExecuteCommand and PageIsVisible resolve against the
		// inherited BindingContext.
		InitializeComponent();
	}
}
