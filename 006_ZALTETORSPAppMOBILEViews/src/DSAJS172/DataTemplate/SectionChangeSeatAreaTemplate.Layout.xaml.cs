/*
 * Builds in code a view that shows one ticket: a header with the train name and type, the ticket
 * kind and name, the departure and arrival stations, a date band, and two seat lists filled from
 * bound collections. Bound IsQrTicket picks the content: "False" shows the train type and the
 * departure and arrival times, "True" shows the validity period. Every style lookup goes through
 * GetStaticResource, so the local Resources dictionary must be assigned before any lookup.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

public partial class SectionChangeSeatAreaTemplate : ContentView
{
	public SectionChangeSeatAreaTemplate()
	{
		InitializeComponent();
	}

	private void InitializeComponent()
	{
		var objectToBoolConverter = new ObjectToBoolConverter();
		var seatAreaTemplate = new Microsoft.Maui.Controls.DataTemplate(LoadSeatAreaTemplate);
		var changeSeatAreaTemplate = new Microsoft.Maui.Controls.DataTemplate(LoadChangeSeatAreaTemplate);

		Resources = new ResourceDictionary
		{
			{ "stringToBool", new StringToBoolConverter() },
			{ "objectToBoolConv", objectToBoolConverter },
			{ "SeatArea", seatAreaTemplate },
			{ "ChangeSeatArea", changeSeatAreaTemplate },
		};

		var rootStack = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			Spacing = 6,
		};

		// Train header
		var headerArea = new StackLayout
		{
			Padding = new Thickness(0),
		};
		headerArea.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustomGainsboro"));

		var headerGrid = new Grid
		{
			Padding = new Thickness(10, 15, 10, 15),
			ColumnSpacing = 5,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
				new ColumnDefinition { Width = GridLength.Star },
			},
		};

		var trainNameLabel = new CustomLabel
		{
			FontAttributes = FontAttributes.Bold,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Style = (Style)GetStaticResource("contentsLabelLargeBlack"),
		};
		Grid.SetColumn(trainNameLabel, 0);
		trainNameLabel.SetBinding(Label.TextProperty, "TrainName");
		headerGrid.Children.Add(trainNameLabel);

		var trainTypeLabel = new CustomLabel
		{
			FontAttributes = FontAttributes.Bold,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			IsVisible = false,
			Style = (Style)GetStaticResource("contentsLabelSmallBlack"),
			VerticalOptions = LayoutOptions.End,
		};
		Grid.SetColumn(trainTypeLabel, 1);
		trainTypeLabel.SetBinding(Label.TextProperty, "TrainTypeName");
		trainTypeLabel.Triggers.Add(CreateDataTrigger(typeof(CustomLabel), new Binding("IsQrTicket"), "False", VisualElement.IsVisibleProperty, true));
		headerGrid.Children.Add(trainTypeLabel);

		headerArea.Children.Add(headerGrid);
		rootStack.Children.Add(headerArea);

		// Ticket
		var ticketFrame = new Frame
		{
			Margin = new Thickness(20, 5, 20, 0),
			Style = (Style)GetStaticResource("ticketFrameStyle"),
		};

		var ticketStack = new StackLayout
		{
			Spacing = 6,
		};

		var kippuGrid = new Grid
		{
			ColumnSpacing = 6,
			RowSpacing = 6,
			Style = (Style)GetStaticResource("ticketKippuAreaStyle"),
		};

		var kippuKbnFrame = new Frame
		{
			Style = (Style)GetStaticResource("ticketKippuKbnFrameStyle"),
		};
		Grid.SetRow(kippuKbnFrame, 0);
		Grid.SetColumn(kippuKbnFrame, 1);
		var kippuKbnLabel = new CustomLabel
		{
			Style = (Style)GetStaticResource("ticketKippuKbnStyle"),
		};
		kippuKbnLabel.SetBinding(Label.TextProperty, "KippuKbn");
		kippuKbnFrame.Content = kippuKbnLabel;
		kippuGrid.Children.Add(kippuKbnFrame);

		var kippuNameLabel = new CustomLabel
		{
			Style = (Style)GetStaticResource("ticketKippuNameStyle"),
		};
		Grid.SetRow(kippuNameLabel, 0);
		Grid.SetColumn(kippuNameLabel, 2);
		kippuNameLabel.SetBinding(Label.TextProperty, "KippuName");
		kippuGrid.Children.Add(kippuNameLabel);

		ticketStack.Children.Add(kippuGrid);

		// Section
		var sectionGrid = new Grid
		{
			ColumnSpacing = 6,
			RowSpacing = 6,
			Style = (Style)GetStaticResource("ticketSectionAreaStyle"),
		};

		var departEkiLabel = new CustomLabel
		{
			Style = (Style)GetStaticResource("ticketEkiNameStyle"),
		};
		departEkiLabel.SetBinding(Label.TextProperty, "DepartEkiName");
		sectionGrid.Children.Add(departEkiLabel);

		var arrowImage = new Image
		{
			HeightRequest = 15.18,
			WidthRequest = 15.58,
		};
		Grid.SetColumn(arrowImage, 1);
		arrowImage.SetBinding(Image.SourceProperty, "ArrowOrVectorImage");
		var roundTripTrigger = new DataTrigger(typeof(Image))
		{
			Binding = new Binding("ArrowOrVectorImage"),
			Value = "round_trip_vector.png",
		};
		roundTripTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 14.58 });
		roundTripTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 19.58 });
		arrowImage.Triggers.Add(roundTripTrigger);
		sectionGrid.Children.Add(arrowImage);

		var arrivalEkiLabel = new CustomLabel
		{
			Style = (Style)GetStaticResource("ticketEkiNameStyle"),
		};
		Grid.SetColumn(arrivalEkiLabel, 2);
		arrivalEkiLabel.SetBinding(Label.TextProperty, "ArrivalEkiName");
		sectionGrid.Children.Add(arrivalEkiLabel);

		ticketStack.Children.Add(sectionGrid);

		// Date and time band
		var dateTimeBand = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			Spacing = 6,
			Style = (Style)GetStaticResource("ticketDateTimeBandAreaStyle"),
		};

		var departArrivalArea = new StackLayout
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			IsVisible = false,
			Style = (Style)GetStaticResource("ticketDateTimeTextAreaStyle"),
		};
		departArrivalArea.Triggers.Add(CreateDataTrigger(typeof(StackLayout), new Binding("IsQrTicket"), "False", VisualElement.IsVisibleProperty, true));

		var departArrivalGrid = new Grid
		{
			Style = (Style)GetStaticResource("limitedExpressTicketGridStyle"),
		};
		AddDateTimeValue(departArrivalGrid, 0, "DeraptDateTime.Year");
		AddDateTimeText(departArrivalGrid, 1, "年");
		AddDateTimeValue(departArrivalGrid, 2, "DeraptDateTime.Month");
		AddDateTimeText(departArrivalGrid, 3, "月");
		AddDateTimeValue(departArrivalGrid, 4, "DeraptDateTime.Day");
		AddDateTimeText(departArrivalGrid, 5, "日");
		AddDateTimeValue(departArrivalGrid, 7, "DeraptDateTime", "{0:HH:mm}");
		AddDateTimeText(departArrivalGrid, 8, "出発");
		AddDateTimeText(departArrivalGrid, 9, "～", "ticketTimeFromSymbolStyle");
		AddDateTimeValue(departArrivalGrid, 10, "ArrivalDateTime", "{0:HH:mm}");
		AddDateTimeText(departArrivalGrid, 11, "到着");
		departArrivalArea.Children.Add(departArrivalGrid);
		dateTimeBand.Children.Add(departArrivalArea);

		var ticketPeriodArea = new StackLayout
		{
			HorizontalOptions = LayoutOptions.FillAndExpand,
			IsVisible = false,
			Style = (Style)GetStaticResource("ticketDateTimeTextAreaStyle"),
		};
		ticketPeriodArea.Triggers.Add(CreateDataTrigger(typeof(StackLayout), new Binding("IsQrTicket"), "True", VisualElement.IsVisibleProperty, true));

		var ticketPeriodGrid = new Grid
		{
			Style = (Style)GetStaticResource("ticketGridStyle"),
		};
		AddDateTimeValue(ticketPeriodGrid, 0, "TicketPeriodStartDateTime.Year");
		AddDateTimeText(ticketPeriodGrid, 1, "年");
		AddDateTimeValue(ticketPeriodGrid, 2, "TicketPeriodStartDateTime.Month");
		AddDateTimeText(ticketPeriodGrid, 3, "月");
		AddDateTimeValue(ticketPeriodGrid, 4, "TicketPeriodStartDateTime.Day");
		AddDateTimeText(ticketPeriodGrid, 5, "日");
		AddDateTimeText(ticketPeriodGrid, 6, "から");
		AddDateTimeValue(ticketPeriodGrid, 7, "TicketPeriodEndDateTime.Year");
		AddDateTimeText(ticketPeriodGrid, 8, "年");
		AddDateTimeValue(ticketPeriodGrid, 9, "TicketPeriodEndDateTime.Month");
		AddDateTimeText(ticketPeriodGrid, 10, "月");
		AddDateTimeValue(ticketPeriodGrid, 11, "TicketPeriodEndDateTime.Day");
		AddDateTimeText(ticketPeriodGrid, 12, "日");
		AddDateTimeText(ticketPeriodGrid, 13, "まで有効");
		ticketPeriodArea.Children.Add(ticketPeriodGrid);
		dateTimeBand.Children.Add(ticketPeriodArea);

		ticketStack.Children.Add(dateTimeBand);

		// Seats
		var seatListArea = new StackLayout
		{
			Spacing = 6,
		};
		var seatListsEmptyTrigger = new MultiTrigger(typeof(StackLayout));
		seatListsEmptyTrigger.Conditions.Add(new BindingCondition
		{
			Binding = new Binding("SeatList", converter: (IValueConverter)GetStaticResource("objectToBoolConv")),
			Value = "False",
		});
		seatListsEmptyTrigger.Conditions.Add(new BindingCondition
		{
			Binding = new Binding("ChangeSeatList", converter: (IValueConverter)GetStaticResource("objectToBoolConv")),
			Value = "False",
		});
		seatListsEmptyTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 75d });
		seatListArea.Triggers.Add(seatListsEmptyTrigger);

		var seatStack = new StackLayout
		{
			Spacing = 6,
		};
		BindableLayout.SetItemTemplate(seatStack, seatAreaTemplate);
		seatStack.SetBinding(BindableLayout.ItemsSourceProperty, "SeatList");
		seatStack.Triggers.Add(CreateDataTrigger(typeof(StackLayout), new Binding("SeatList", converter: objectToBoolConverter), "False", VisualElement.IsVisibleProperty, false));
		seatListArea.Children.Add(seatStack);

		var changeSeatStack = new StackLayout
		{
			Spacing = 6,
		};
		BindableLayout.SetItemTemplate(changeSeatStack, changeSeatAreaTemplate);
		changeSeatStack.SetBinding(BindableLayout.ItemsSourceProperty, "ChangeSeatList");
		changeSeatStack.Triggers.Add(CreateDataTrigger(typeof(StackLayout), new Binding("ChangeSeatList", converter: objectToBoolConverter), "False", VisualElement.IsVisibleProperty, false));
		seatListArea.Children.Add(changeSeatStack);

		ticketStack.Children.Add(seatListArea);

		ticketFrame.Content = ticketStack;
		rootStack.Children.Add(ticketFrame);

		Content = rootStack;
	}

	private object GetStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
		{
			return value;
		}
		// Falls back to application-wide resources only when the key is not in this view's own
		// dictionary.
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
		{
			return value;
		}
		// A missing key throws here, so a misspelled style key makes the constructor fail.
		throw new KeyNotFoundException($"StaticResource not found for key {key}");
	}

	private static DataTrigger CreateDataTrigger(Type targetType, BindingBase binding, object value, BindableProperty property, object setterValue)
	{
		var trigger = new DataTrigger(targetType)
		{
			Binding = binding,
			Value = value,
		};
		trigger.Setters.Add(new Setter { Property = property, Value = setterValue });
		return trigger;
	}

	private void AddDateTimeValue(Grid grid, int column, string path, string stringFormat = null)
	{
		var label = new CustomLabel
		{
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			Style = (Style)GetStaticResource("ticketDateTimeValueStyle"),
		};
		Grid.SetColumn(label, column);
		// With a null stringFormat the bound value is shown unformatted, e.g.
		// "DeraptDateTime.Year" gives "2024".
		label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
		grid.Children.Add(label);
	}

	private void AddDateTimeText(Grid grid, int column, string text, string styleKey = "ticketDateTimeTextStyle")
	{
		var label = new CustomLabel
		{
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			Style = (Style)GetStaticResource(styleKey),
			Text = text,
		};
		Grid.SetColumn(label, column);
		grid.Children.Add(label);
	}
}
