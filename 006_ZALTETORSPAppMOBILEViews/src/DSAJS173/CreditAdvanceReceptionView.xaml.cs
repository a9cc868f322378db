namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS173;

/// <summary>
/// 【「Code Behindソースコード」の説明】
/// 2025/04/23 DSAJS173 立替金受付 CodeBehind;
/// 
/// 処理概要：立替金受付画面表示処理を行う
/// </summary>
public partial class CreditAdvanceReceptionView : ContentView
{
	#region コンストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
    public CreditAdvanceReceptionView()
	{
		// Builds the XAML children, whose bindings resolve against the inherited BindingContext.
		InitializeComponent();
	}
	#endregion // コンストラクタ
}
