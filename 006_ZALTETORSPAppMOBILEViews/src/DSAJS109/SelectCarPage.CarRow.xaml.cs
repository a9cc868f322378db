/*
 * Builds, in code, the list cell for one car row, bound to a car item. The grid shows the car
 * number with its image, the car's facilities and an optional remaining-seat icon, with an
 * underline beneath. Selection is driven by the item's IsEnabledCarSelection flag. When it is
 * false, the row is disabled, ignores taps and shows only a dimmed copy of the car number. A tap
 * runs the command found on the binding context of the element named "Parent". GetStaticResource
 * resolves style and colour keys for the cell.
 */
using CommunityToolkit.Maui.Core.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS109;

public partial class SelectCarPage : ContentPageBase
{
	private ViewCell LoadCarTemplate()
	{
		var cell = new ViewCell();

		var layout = new StackLayout
		{
			Spacing = 6,
			VerticalOptions = LayoutOptions.StartAndExpand,
			HeightRequest = 45
		};
		// The whole row is enabled or disabled by the same per-item flag that the triggers and the
		// bright car number use.
		layout.SetBinding(VisualElement.IsEnabledProperty, "IsEnabledCarSelection");

		var grid = new Grid
		{
			BackgroundColor = (Color)GetStaticResource("colorWhite")
		};
		// Sets the light-gray colour of the touch effect attached to the grid.
		grid.SetValue(TouchEffect.ColorProperty, GetStaticResource("colorLightGray"));
		grid.ColumnSpacing = 0;
		grid.RowSpacing = 0;

		// When the flag is false, the grid becomes input transparent, so the tap recognizer below
		// cannot fire; the second trigger sets it back explicitly when the flag is true.
		grid.Triggers.Add(new DataTrigger(typeof(Grid))
		{
			Binding = new Binding("IsEnabledCarSelection"),
			Value = "False",
			Setters = { new Setter { Property = VisualElement.InputTransparentProperty, Value = true } }
		});
		grid.Triggers.Add(new DataTrigger(typeof(Grid))
		{
			Binding = new Binding("IsEnabledCarSelection"),
			Value = "True",
			Setters = { new Setter { Property = VisualElement.InputTransparentProperty, Value = false } }
		});

		var tap = new TapGestureRecognizer();
		// The row's own binding context is the car item, so the command is taken from the context
		// of the element named "Parent" instead.
		tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CarSelectionCommand", source: FindByName("Parent")));
		// The "." path passes the bound car item itself as the command parameter.
		tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		grid.GestureRecognizers.Add(tap);

		// Star weights are relative: 0.2, 0.5 and 0.2 sum to 0.9, so the columns get 2/9, 5/9 and
		// 2/9 of the width.
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
		grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
		// A fixed 1-unit second row holds only the underline.
		grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

		// Car number shown dimmed while selection is disabled
		var disabledCarNum = new StackLayout
		{
			Spacing = 5,
			Padding = new Thickness(10, 10, 0, 10),
			Opacity = 0.3,
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Orientation = StackOrientation.Horizontal
		};
		// Both car-number stacks sit in column 0. This dimmed one is always visible; the
		// full-opacity one added later draws over it only while selection is enabled.
		Grid.SetColumn(disabledCarNum, 0);

		var disabledCarNumLabel = new CustomLabel
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand,
			WidthRequest = 40,
			FontAttributes = FontAttributes.Bold,
			Style = (Style)GetStaticResource("contentsLabelSmallGray")
		};
		disabledCarNumLabel.SetBinding(Label.TextProperty, "CarNumText");
		disabledCarNum.Children.Add(disabledCarNumLabel);

		var disabledCarNumImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			HeightRequest = 24,
			WidthRequest = 24
		};
		disabledCarNumImage.SetBinding(Image.SourceProperty, "CarNumImage");
		disabledCarNum.Children.Add(disabledCarNumImage);
		grid.Children.Add(disabledCarNum);

		var carNum = new StackLayout
		{
			Spacing = 5,
			Padding = new Thickness(10, 10, 0, 10),
			VerticalOptions = LayoutOptions.FillAndExpand,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			Orientation = StackOrientation.Horizontal
		};
		// Hidden when selection is disabled, which leaves just the 0.3-opacity copy showing.
		Grid.SetColumn(carNum, 0);
		carNum.SetBinding(VisualElement.IsVisibleProperty, "IsEnabledCarSelection");

		var carNumLabel = new CustomLabel
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			WidthRequest = 40,
			VerticalOptions = LayoutOptions.FillAndExpand,
			FontAttributes = FontAttributes.Bold,
			Style = (Style)GetStaticResource("contentsLabelSmallBlack")
		};
		carNumLabel.SetBinding(Label.TextProperty, "CarNumText");
		carNum.Children.Add(carNumLabel);

		var carNumImage = new Image
		{
			Aspect = Aspect.AspectFit,
			HorizontalOptions = LayoutOptions.EndAndExpand,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			HeightRequest = 24,
			WidthRequest = 24
		};
		carNumImage.SetBinding(Image.SourceProperty, "CarNumImage");
		carNum.Children.Add(carNumImage);
		grid.Children.Add(carNum);

		// Facilities of the car
		var facilityGrid = new Grid
		{
			ColumnSpacing = 6,
			RowSpacing = 6,
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		Grid.SetColumn(facilityGrid, 1);
		// The Auto column sizes to the 1-wide separator plus its margins, and the star column
		// takes the rest for the icons.
		facilityGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
		facilityGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

		var separator = new ContentView
		{
			BackgroundColor = (Color)GetStaticResource("colorCustomGray"),
			WidthRequest = 1,
			HeightRequest = 25,
			Margin = new Thickness(5, 0, 5, 0)
		};
		Grid.SetColumn(separator, 0);
		facilityGrid.Children.Add(separator);

		var facilities = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Spacing = 6
		};
		Grid.SetColumn(facilities, 1);
		// One child is created per entry in the item's Facilities collection, each built by
		// LoadFacilityTemplate.
		facilities.SetBinding(BindableLayout.ItemsSourceProperty, "Facilities");
		BindableLayout.SetItemTemplate(facilities, new DataTemplate(LoadFacilityTemplate));
		facilityGrid.Children.Add(facilities);
		grid.Children.Add(facilityGrid);

		// Remaining seats
		var seat = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Padding = new Thickness(0, 10, 10, 10),
			Spacing = 6,
			VerticalOptions = LayoutOptions.CenterAndExpand,
			HorizontalOptions = LayoutOptions.EndAndExpand
		};
		Grid.SetColumn(seat, 2);
		seat.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSeat");

		var seatLabel = new CustomLabel
		{
			Text = "残席",
			Style = (Style)GetStaticResource("contentsLabelSmallBlack")
		};
		seat.Children.Add(seatLabel);

		var seatImage = new Image
		{
			HeightRequest = 24,
			WidthRequest = 24,
			Aspect = Aspect.AspectFit
		};
		seatImage.SetBinding(Image.SourceProperty, "SeatIconImage");
		seat.Children.Add(seatImage);
		grid.Children.Add(seat);

		var underLine = new BoxView
		{
			Style = (Style)GetStaticResource("contents105UnderLineBoxGray")
		};
		Grid.SetColumn(underLine, 0);
		// The underline spans all three columns in the thin second row.
		Grid.SetColumnSpan(underLine, 3);
		Grid.SetRow(underLine, 1);
		grid.Children.Add(underLine);

		layout.Children.Add(grid);
		cell.View = layout;
		return cell;
	}

	/// <summary>
	/// Page-level resources shadow application-level ones with the same key. When neither has the
	/// key, the method returns null, which callers cast directly to Color or Style.
	/// </summary>
	private object GetStaticResource(string key)
	{
		if (Resources != null && Resources.TryGetValue(key, out var value))
			return value;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;
		return null;
	}
}
