/*
 * Builds the view for a data template: each call to LoadDataTemplate creates a new
 * SeatConditionAreaTemplate, gives it its own name scope and returns it as a plain object.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;

#pragma warning disable CS1591
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate
{
	[Microsoft.Maui.Controls.Xaml.XamlFilePath("DSAJS172\\DataTemplate\\SectionConditionAreaTemplate.xaml")]
	public partial class SectionConditionAreaTemplate : global::Microsoft.Maui.Controls.ContentView
	{
		private sealed partial class SeatAreaTemplateLoader
		{
			/// <summary>
			/// テンプレートの持ち主
			/// </summary>
			internal SectionConditionAreaTemplate root;

			/// <summary>
			/// LoadDataTemplate
			/// </summary>
			/// <returns>LoadDataTemplate</returns>
			internal object LoadDataTemplate()
			{
				SeatConditionAreaTemplate seatConditionAreaTemplate = new SeatConditionAreaTemplate();
				// A fresh NameScope per instance keeps named elements inside each created view
				// separate from those of other instances made by the same template.
				NameScope.SetNameScope(seatConditionAreaTemplate, new NameScope());
				return seatConditionAreaTemplate;
			}
		}
	}
}
#pragma warning restore CS1591
