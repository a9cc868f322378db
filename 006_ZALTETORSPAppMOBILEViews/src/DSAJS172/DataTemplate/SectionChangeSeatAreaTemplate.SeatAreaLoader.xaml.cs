/*
 * Builds the view for each seat area item in the template.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

public partial class SectionChangeSeatAreaTemplate : ContentView
{
	/// <summary>
	/// 座席番号エリアテンプレート（SeatAreaのDataTemplateが項目ごとに呼ぶ）
	/// </summary>
	private object LoadSeatAreaTemplate()
	{
		// Each call creates a new view, so items never share one.
		return new SeatNumberAreaTemplate();
	}
}
