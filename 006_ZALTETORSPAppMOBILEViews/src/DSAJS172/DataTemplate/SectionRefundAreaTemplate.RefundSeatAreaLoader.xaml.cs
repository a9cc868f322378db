using Microsoft.Maui.Controls.Internals;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

public partial class SectionRefundAreaTemplate
{
	/// <summary>
	/// 払戻座席エリア（RefundSeatArea）のDataTemplateが項目ごとに呼ぶローダー
	/// </summary>
	private sealed class RefundSeatAreaLoader
	{
		/// <summary>
		/// テンプレートの持ち主
		/// </summary>
		internal SectionRefundAreaTemplate root;

		/// <summary>
		/// 親要素（DataTemplate、ResourceDictionary、持ち主）
		/// </summary>
		internal object[] parentValues;

		/// <summary>
		/// 払戻座席エリアテンプレート
		/// </summary>
		internal object LoadDataTemplate()
		{
			SeatRefundAreaTemplate seatRefundAreaTemplate = new SeatRefundAreaTemplate();
			// Each copy gets its own name scope so element names never collide between copies.
			NameScope.SetNameScope(seatRefundAreaTemplate, new NameScope());
			return seatRefundAreaTemplate;
		}
	}
}
