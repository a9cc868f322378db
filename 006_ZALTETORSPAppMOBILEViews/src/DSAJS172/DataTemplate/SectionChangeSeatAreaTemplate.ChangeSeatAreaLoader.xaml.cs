/*
 * Creates a new seat-number-change area template, gives it its own name scope, and returns it.
 */
using Microsoft.Maui.Controls.Internals;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// 座席番号変更画面（区画変更)ー座席番号変更エリアテンプレート
/// </summary>
public partial class SectionChangeSeatAreaTemplate
{
	/// <summary>
	/// 座席番号変更エリアテンプレート
	/// </summary>
	public SeatNumberChangeAreaTemplate LoadChangeSeatAreaTemplate()
	{
        SeatNumberChangeAreaTemplate seatNumberChangeAreaTemplate = new();
        // Each template gets a fresh name scope, so element names registered inside it are kept
        // apart from other instances.
        NameScope.SetNameScope(seatNumberChangeAreaTemplate, new NameScope());

        return seatNumberChangeAreaTemplate;
	}
}
