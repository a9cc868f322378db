namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

public partial class SectionChangeSeatAreaTemplate : ContentView
{
	/// <summary>
	/// Fully qualified, since this namespace's name ends in DataTemplate.
	/// </summary>
	private Microsoft.Maui.Controls.DataTemplate LoadDataTemplate()
	{
		// Each realized item gets its own new view.
		return new Microsoft.Maui.Controls.DataTemplate(() => new SeatNumberAreaTemplate());
	}
}
