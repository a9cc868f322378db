/*
 * Rebuilds a wrapping row that shows a route, section by section, each time the view's binding
 * context changes. Each section adds its departure station, then a connector group with a vehicle
 * icon or name, and the last section also adds the final destination.
 */
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomView;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105
{
	/// <summary>
	/// 経路連絡線の情報ビュー
	/// 列車による経路の情報の為DSAJS105限定で使用
	/// 再利用はしないのでフォルダもDSAJS105で生成
	/// </summary>
	public class TrainViaInfomationView : ContentView
{
		public TrainViaInfomationView()
		{
			// BindingContext受け取り時に発火
			this.BindingContextChanged += (sender, args) =>
			{
				// UpdateView also runs when the context changes to null, and then it returns
				// without changing the view.
				UpdateView();
			};
		}
		public void UpdateView()
		{
			// The cast throws if BindingContext is another type; a null context (the view cleared
			// or detached) leaves the view as it is.
			RouteInformationDetailAreaViewEntity entity = (RouteInformationDetailAreaViewEntity)this.BindingContext;
			if (entity == null)
			{
				return;
			}

			var layout = new RepeatableWrapLayout
			{
				Padding = new Thickness(0, 0, 0, 0),
				Margin = new Thickness(0,5,0,0),
				Spacing = 3,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
			};

			// For sections A→B, B→C and C→D, the children are A, group, B, group, C, group, D,
			// because only the last pass adds a destination.
			for (int i = 0; i < entity.EntitySections.Count; i++)
			{
				layout.Children.Add(new Label() { Style = (Style)Application.Current.Resources["contents105LabelSmallBlackCenter"], Text = ((PHRsltSection)entity.EntitySections[i]).DepStation });
				StackLayout st = new StackLayout()
				{
							Style = (Style)Application.Current.Resources["contents105StackHorizontal"],
							HorizontalOptions = LayoutOptions.Start,
							Spacing = 3,
				};
				st.Children.Add(new Image() { Source = "transfer_line.png",VerticalOptions =LayoutOptions.Fill });
				// When IsSouki is true, it decides the icon for every section, and each section's
				// TrainKbn is not checked.
				if (entity.IsSouki)
				{
					//種別が臨時考査列車
					if(entity.TrainGroupno1 == "7")
					{
						st.Children.Add(new Image() { Source = "train_2.png", VerticalOptions = LayoutOptions.Center });
					}
					else
					{
						st.Children.Add(new Image() { Source = "shinkansen_2.png", VerticalOptions = LayoutOptions.Center });
					}
				}
				else if (((PHRsltSection)entity.EntitySections[i]).TrainKbn == EnumProccessor.EnumToString(eTrainKbn.Shinkansen))
				{
					//新幹線である
					st.Children.Add(new Image() { Source = "shinkansen_2.png", VerticalOptions = LayoutOptions.Center });
				}
				else if (((PHRsltSection)entity.EntitySections[i]).TrainKbn == EnumProccessor.EnumToString(eTrainKbn.Express))
				{
					//在来線である
					st.Children.Add(new Image() { Source = "train_2.png", VerticalOptions = LayoutOptions.Center });
				}
				else
				{
					st.Children.Add(new Label() { Style = (Style)Application.Current.Resources["contents105LabelSmallBlackCenter"], Text = ((PHRsltSection)entity.EntitySections[i]).RoutOrTrainName });
				}
				st.Children.Add(new Image() { Source = "transfer_line.png", VerticalOptions = LayoutOptions.Center });
				layout.Children.Add(st);
				// Count - 1 == i already covers the single-section case, so only the last pass
				// adds a destination.
				if (entity.EntitySections.Count == 1 || entity.EntitySections.Count - 1 == i)
				{
					if (entity.IsSouki)
					{
						layout.Children.Add(new Label() { Style = (Style)Application.Current.Resources["contents105LabelSmallBlackCenter"], Text = ((PHRsltSection)entity.EntitySections[i]).DestStation });
					}
					else
						layout.Children.Add(new Label() { Style = (Style)Application.Current.Resources["contents105LabelSmallBlackCenter"], Text = entity.Sections[i].DestStation });
				}
			}

			// A new layout replaces the old one on every non-null context, so rows never accumulate.
			this.Content = layout;
		}

	}
}
