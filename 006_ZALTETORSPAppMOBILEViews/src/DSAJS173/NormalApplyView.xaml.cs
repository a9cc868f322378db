using ZALTETOR.SPApp.MOBILE.Views.DSAJS173.Template;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;
/// <summary>
/// 単発申込コンテントビュー
/// </summary>

public partial class NormalApplyView : ContentView
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NormalApplyView()
	{
		// Loads the XAML layout; bindings resolve against NormalApplyPageEntity from the inherited
		// BindingContext.
		InitializeComponent();
	}
}
