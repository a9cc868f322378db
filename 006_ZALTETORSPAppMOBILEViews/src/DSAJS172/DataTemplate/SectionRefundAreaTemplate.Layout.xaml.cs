/*
 * Builds the view tree for one refund ticket entry in code: a shaded header with the train names,
 * then a framed card with ticket kind, stations, a date band and a seat list bound to SeatList.
 * Triggers on IsQrTicket show either travel times or the validity period, and styles and colors
 * come from application-level resources.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

public partial class SectionRefundAreaTemplate : ContentView
{
	private void InitializeComponent()
	{
		var stringToBool = new StringToBoolConverter();
		var objectToBoolConv = new ObjectToBoolConverter();
		var refundSeatArea = new Microsoft.Maui.Controls.DataTemplate();

		var resources = new ResourceDictionary();
		Resources = resources;
		resources.Add("stringToBool", stringToBool);
		resources.Add("objectToBoolConv", objectToBoolConv);
		var refundSeatAreaLoader = new RefundSeatAreaLoader
		{
			root = this,
			parentValues = new object[] { refundSeatArea, resources, this },
		};
		refundSeatArea.LoadTemplate = refundSeatAreaLoader.LoadDataTemplate;
		resources.Add("RefundSeatArea", refundSeatArea);
		Resources = resources;

		// Train name header
		var trainNameLabel = new CustomLabel
		{
			FontAttributes = FontAttributes.Bold,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Style = FindStyle("contentsLabelLargeBlack"),
		};
		Grid.SetColumn(trainNameLabel, 0);
		trainNameLabel.SetBinding(Label.TextProperty, new Binding("TrainName"));

		var trainTypeNameLabel = new CustomLabel
		{
			FontAttributes = FontAttributes.Bold,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			IsVisible = false,
			Style = FindStyle("contentsLabelSmallBlack"),
			VerticalOptions = LayoutOptions.End,
		};
		Grid.SetColumn(trainTypeNameLabel, 1);
		trainTypeNameLabel.SetBinding(Label.TextProperty, new Binding("TrainTypeName"));
		var trainTypeNameTrigger = new DataTrigger(typeof(CustomLabel))
		{
			Binding = new Binding("IsQrTicket"),
			Value = "False",
		};
		trainTypeNameTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
		trainTypeNameLabel.Triggers.Add(trainTypeNameTrigger);

		var headerGrid = new Grid
		{
			Padding = new Thickness(10, 15, 10, 15),
			ColumnSpacing = 5,
			HorizontalOptions = LayoutOptions.StartAndExpand,
		};
		headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
		headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		headerGrid.Children.Add(trainNameLabel);
		headerGrid.Children.Add(trainTypeNameLabel);

		var headerArea = new StackLayout { Padding = new Thickness(0) };
		headerArea.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorCustomGainsboro"));
		headerArea.Children.Add(headerGrid);

		// Ticket kind
		var kippuKbnLabel = new CustomLabel { Style = FindStyle("ticketKippuKbnStyle") };
		kippuKbnLabel.SetBinding(Label.TextProperty, new Binding("KippuKbn"));
		var kippuKbnFrame = new Frame { Style = FindStyle("ticketKippuKbnFrameStyle") };
		Grid.SetColumn(kippuKbnFrame, 1);
		kippuKbnFrame.Content = kippuKbnLabel;

		var kippuNameLabel = new CustomLabel { Style = FindStyle("ticketKippuNameStyle") };
		Grid.SetColumn(kippuNameLabel, 2);
		kippuNameLabel.SetBinding(Label.TextProperty, new Binding("KippuName"));

		var kippuArea = new Grid
		{
			ColumnSpacing = 6,
			RowSpacing = 6,
			Style = FindStyle("ticketKippuAreaStyle"),
		};
		kippuArea.Children.Add(kippuKbnFrame);
		kippuArea.Children.Add(kippuNameLabel);

		// Section (departure / arrival stations)
		var departEkiNameLabel = new CustomLabel { Style = FindStyle("ticketEkiNameStyle") };
		departEkiNameLabel.SetBinding(Label.TextProperty, new Binding("DepartEkiName"));

		var arrowImage = new Image { HeightRequest = 15.18, WidthRequest = 15.58 };
		Grid.SetColumn(arrowImage, 1);
		arrowImage.SetBinding(Image.SourceProperty, new Binding("ArrowOrVectorImage"));
		var roundTripTrigger = new DataTrigger(typeof(Image))
		{
			Binding = new Binding("ArrowOrVectorImage"),
			Value = "round_trip_vector.png",
		};
		roundTripTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 14.58 });
		roundTripTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 19.58 });
		arrowImage.Triggers.Add(roundTripTrigger);

		var arrivalEkiNameLabel = new CustomLabel { Style = FindStyle("ticketEkiNameStyle") };
		Grid.SetColumn(arrivalEkiNameLabel, 2);
		arrivalEkiNameLabel.SetBinding(Label.TextProperty, new Binding("ArrivalEkiName"));

		var sectionArea = new Grid
		{
			ColumnSpacing = 6,
			RowSpacing = 6,
			Style = FindStyle("ticketSectionAreaStyle"),
		};
		sectionArea.Children.Add(departEkiNameLabel);
		sectionArea.Children.Add(arrowImage);
		sectionArea.Children.Add(arrivalEkiNameLabel);

		// Travel date and times (non-QR tickets)
		var travelGrid = new Grid { Style = FindStyle("limitedExpressTicketGridStyle") };
		AddDateTimeValue(travelGrid, 0, new Binding("DeraptDateTime.Year"));
		AddDateTimeText(travelGrid, 1, "年");
		AddDateTimeValue(travelGrid, 2, new Binding("DeraptDateTime.Month"));
		AddDateTimeText(travelGrid, 3, "月");
		AddDateTimeValue(travelGrid, 4, new Binding("DeraptDateTime.Day"));
		AddDateTimeText(travelGrid, 5, "日");
		AddDateTimeValue(travelGrid, 7, new Binding("DeraptDateTime", stringFormat: "{0:HH:mm}"));
		AddDateTimeText(travelGrid, 8, "出発");
		AddDateTimeText(travelGrid, 9, "～", "ticketTimeFromSymbolStyle");
		AddDateTimeValue(travelGrid, 10, new Binding("ArrivalDateTime", stringFormat: "{0:HH:mm}"));
		AddDateTimeText(travelGrid, 11, "到着");

		var travelArea = new StackLayout
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			IsVisible = false,
			Style = FindStyle("ticketDateTimeTextAreaStyle"),
		};
		var travelAreaTrigger = new DataTrigger(typeof(StackLayout))
		{
			Binding = new Binding("IsQrTicket"),
			Value = "False",
		};
		travelAreaTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
		travelArea.Triggers.Add(travelAreaTrigger);
		travelArea.Children.Add(travelGrid);

		// Validity period (QR tickets)
		var periodGrid = new Grid { Style = FindStyle("ticketGridStyle") };
		AddDateTimeValue(periodGrid, 0, new Binding("TicketPeriodStartDateTime.Year"));
		AddDateTimeText(periodGrid, 1, "年");
		AddDateTimeValue(periodGrid, 2, new Binding("TicketPeriodStartDateTime.Month"));
		AddDateTimeText(periodGrid, 3, "月");
		AddDateTimeValue(periodGrid, 4, new Binding("TicketPeriodStartDateTime.Day"));
		AddDateTimeText(periodGrid, 5, "日");
		AddDateTimeText(periodGrid, 6, "から");
		AddDateTimeValue(periodGrid, 7, new Binding("TicketPeriodEndDateTime.Year"));
		AddDateTimeText(periodGrid, 8, "年");
		AddDateTimeValue(periodGrid, 9, new Binding("TicketPeriodEndDateTime.Month"));
		AddDateTimeText(periodGrid, 10, "月");
		AddDateTimeValue(periodGrid, 11, new Binding("TicketPeriodEndDateTime.Day"));
		AddDateTimeText(periodGrid, 12, "日");
		AddDateTimeText(periodGrid, 13, "まで有効");

		var periodArea = new StackLayout
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			IsVisible = false,
			Style = FindStyle("ticketDateTimeTextAreaStyle"),
		};
		var periodAreaTrigger = new DataTrigger(typeof(StackLayout))
		{
			Binding = new Binding("IsQrTicket"),
			Value = "True",
		};
		periodAreaTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
		periodArea.Triggers.Add(periodAreaTrigger);
		periodArea.Children.Add(periodGrid);

		var dateTimeBandArea = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Spacing = 6,
			Style = FindStyle("ticketDateTimeBandAreaStyle"),
		};
		dateTimeBandArea.Children.Add(travelArea);
		dateTimeBandArea.Children.Add(periodArea);

		// Seats
		var seatList = new StackLayout { Spacing = 6 };
		BindableLayout.SetItemTemplate(seatList, refundSeatArea);
		seatList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SeatList"));
		var seatListTrigger = new DataTrigger(typeof(StackLayout))
		{
			Binding = new Binding("SeatList", converter: objectToBoolConv),
			Value = "False",
		};
		seatListTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
		seatList.Triggers.Add(seatListTrigger);

		var seatArea = new StackLayout { Spacing = 6 };
		var seatAreaTrigger = new DataTrigger(typeof(StackLayout))
		{
			Binding = new Binding("SeatList", converter: objectToBoolConv),
			Value = "False",
		};
		seatAreaTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 75d });
		seatArea.Triggers.Add(seatAreaTrigger);
		seatArea.Children.Add(seatList);

		var ticketContent = new StackLayout { Spacing = 6 };
		ticketContent.Children.Add(kippuArea);
		ticketContent.Children.Add(sectionArea);
		ticketContent.Children.Add(dateTimeBandArea);
		ticketContent.Children.Add(seatArea);

		var ticketFrame = new Frame
		{
			Margin = new Thickness(20, 5, 20, 0),
			Style = FindStyle("ticketFrameStyle"),
		};
		ticketFrame.Content = ticketContent;

		var rootLayout = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			Spacing = 6,
		};
		rootLayout.Children.Add(headerArea);
		rootLayout.Children.Add(ticketFrame);

		Content = rootLayout;
	}

	private static CustomLabel CreateDateTimeLabel(int column, string styleKey)
	{
		var label = new CustomLabel { HorizontalOptions = LayoutOptions.CenterAndExpand };
		Grid.SetColumn(label, column);
		label.Style = FindStyle(styleKey);
		return label;
	}

	private static void AddDateTimeValue(Grid grid, int column, BindingBase binding)
	{
		var label = CreateDateTimeLabel(column, "ticketDateTimeValueStyle");
		label.SetBinding(Label.TextProperty, binding);
		grid.Children.Add(label);
	}

	/// <summary>
	/// Callers rely on the default text style, except the "～" separator, which passes its own style
	/// key.
	/// </summary>
	private static void AddDateTimeText(Grid grid, int column, string text, string styleKey = "ticketDateTimeTextStyle")
	{
		var label = CreateDateTimeLabel(column, styleKey);
		label.Text = text;
		grid.Children.Add(label);
	}

	private static Style FindStyle(string key)
	{
		return FindResource(key) as Style;
	}

	private static object FindResource(string key)
	{
		object value = null;
		// When Application.Current is null or the key is absent, value stays null, so FindStyle
		// returns null as well.
		Application.Current?.Resources.TryGetValue(key, out value);
		return value;
	}
}
