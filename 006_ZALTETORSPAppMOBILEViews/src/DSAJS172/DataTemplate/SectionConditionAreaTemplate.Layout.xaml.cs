/*
 * Builds the section condition view in code: a train name band, then a ticket frame whose date
 * band and seat list are shown or hidden by IsQrTicket and SeatList triggers.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172.DataTemplate;

/// <summary>
/// 区間条件エリアの表示UIです
/// </summary>
public partial class SectionConditionAreaTemplate : ContentView
{
    private void InitializeComponent()
    {
        var objectToBoolConv = new ObjectToBoolConverter();
        Resources ??= [];
        Resources.Add("objectToBoolConv", objectToBoolConv);
        var stringToBool = new StringToBoolConverter();
        Resources ??= [];
        Resources.Add("stringToBool", stringToBool);

        var seatAreaLoader = new SeatAreaTemplateLoader();
        seatAreaLoader.root = this;
        var seatAreaTemplate = new Microsoft.Maui.Controls.DataTemplate(seatAreaLoader.LoadDataTemplate);
        Resources.Add("SeatArea", seatAreaTemplate);

        CustomLabel CreateGridLabel(Grid grid, int column, string styleKey)
        {
            var label = new CustomLabel();
            Grid.SetColumn(label, column);
            label.HorizontalOptions = LayoutOptions.CenterAndExpand;
            label.SetValue(VisualElement.StyleProperty, GetStaticResource(styleKey));
            grid.Children.Add(label);
            return label;
        }

        void AddValueLabel(Grid grid, int column, BindingBase binding)
        {
            var label = CreateGridLabel(grid, column, "ticketDateTimeValueStyle");
            label.SetBinding(Label.TextProperty, binding);
        }

        void AddTextLabel(Grid grid, int column, string styleKey, string text)
        {
            var label = CreateGridLabel(grid, column, styleKey);
            label.Text = text;
        }

        var rootLayout = new StackLayout();
        rootLayout.Orientation = StackOrientation.Vertical;
        rootLayout.Spacing = 6d;

        // 列車名エリア
        var trainArea = new StackLayout();
        trainArea.Padding = new Thickness(0d);
        trainArea.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustomGainsboro"));

        var trainGrid = new Grid();
        trainGrid.Padding = new Thickness(10d, 15d, 10d, 15d);
        trainGrid.ColumnSpacing = 5d;
        trainGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
        trainGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(2d, GridUnitType.Star)));
        trainGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

        var trainNameLabel = new CustomLabel();
        Grid.SetColumn(trainNameLabel, 0);
        trainNameLabel.FontAttributes = FontAttributes.Bold;
        trainNameLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        trainNameLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("contentsLabelLargeBlack"));
        trainNameLabel.SetBinding(Label.TextProperty, new Binding("TrainName"));
        trainGrid.Children.Add(trainNameLabel);

        var trainTypeNameLabel = new CustomLabel();
        Grid.SetColumn(trainTypeNameLabel, 1);
        trainTypeNameLabel.FontAttributes = FontAttributes.Bold;
        trainTypeNameLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        trainTypeNameLabel.IsVisible = false;
        trainTypeNameLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("contentsLabelSmallBlack"));
        trainTypeNameLabel.SetBinding(Label.TextProperty, new Binding("TrainTypeName"));
        trainTypeNameLabel.VerticalOptions = LayoutOptions.End;
        var trainTypeNameTrigger = new DataTrigger(typeof(CustomLabel));
        trainTypeNameTrigger.Binding = new Binding("IsQrTicket");
        trainTypeNameTrigger.Value = "false";
        trainTypeNameTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
        trainTypeNameLabel.Triggers.Add(trainTypeNameTrigger);
        trainGrid.Children.Add(trainTypeNameLabel);

        trainArea.Children.Add(trainGrid);
        rootLayout.Children.Add(trainArea);

        // 券面
        var ticketFrame = new Frame();
        ticketFrame.Margin = new Thickness(20d, 5d, 20d, 0d);
        ticketFrame.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketFrameStyle"));

        var ticketLayout = new StackLayout();
        ticketLayout.Spacing = 6d;

        // 券種
        var kippuGrid = new Grid();
        kippuGrid.ColumnSpacing = 6d;
        kippuGrid.RowSpacing = 6d;
        kippuGrid.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketKippuAreaStyle"));

        var kippuKbnFrame = new Frame();
        Grid.SetColumn(kippuKbnFrame, 1);
        kippuKbnFrame.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketKippuKbnFrameStyle"));
        var kippuKbnLabel = new CustomLabel();
        kippuKbnLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketKippuKbnStyle"));
        kippuKbnLabel.SetBinding(Label.TextProperty, new Binding("KippuKbn"));
        kippuKbnFrame.Content = kippuKbnLabel;
        kippuGrid.Children.Add(kippuKbnFrame);

        var kippuNameLabel = new CustomLabel();
        Grid.SetColumn(kippuNameLabel, 2);
        kippuNameLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketKippuNameStyle"));
        kippuNameLabel.SetBinding(Label.TextProperty, new Binding("KippuName"));
        kippuGrid.Children.Add(kippuNameLabel);

        ticketLayout.Children.Add(kippuGrid);

        // 区間
        var sectionGrid = new Grid();
        sectionGrid.ColumnSpacing = 6d;
        sectionGrid.RowSpacing = 6d;
        sectionGrid.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketSectionAreaStyle"));

        var departEkiLabel = new CustomLabel();
        departEkiLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketEkiNameStyle"));
        departEkiLabel.SetBinding(Label.TextProperty, new Binding("DepartEkiName"));
        sectionGrid.Children.Add(departEkiLabel);

        var arrowImage = new Image();
        Grid.SetColumn(arrowImage, 1);
        arrowImage.HeightRequest = 15.18d;
        arrowImage.SetBinding(Image.SourceProperty, new Binding("ArrowOrVectorImage"));
        arrowImage.WidthRequest = 15.58d;
        var arrowImageTrigger = new DataTrigger(typeof(Image));
        arrowImageTrigger.Binding = new Binding("ArrowOrVectorImage");
        arrowImageTrigger.Value = "round_trip_vector.png";
        arrowImageTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 14.58d });
        arrowImageTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 19.58d });
        arrowImage.Triggers.Add(arrowImageTrigger);
        sectionGrid.Children.Add(arrowImage);

        var arrivalEkiLabel = new CustomLabel();
        Grid.SetColumn(arrivalEkiLabel, 2);
        arrivalEkiLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketEkiNameStyle"));
        arrivalEkiLabel.SetBinding(Label.TextProperty, new Binding("ArrivalEkiName"));
        sectionGrid.Children.Add(arrivalEkiLabel);

        ticketLayout.Children.Add(sectionGrid);

        // 日時帯
        var dateTimeBand = new StackLayout();
        dateTimeBand.Orientation = StackOrientation.Horizontal;
        dateTimeBand.Spacing = 6d;
        dateTimeBand.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketDateTimeBandAreaStyle"));

        // 乗車日時（QRチケット以外）
        var departArea = new StackLayout();
        departArea.HorizontalOptions = LayoutOptions.FillAndExpand;
        departArea.IsVisible = false;
        departArea.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketDateTimeTextAreaStyle"));
        var departAreaTrigger = new DataTrigger(typeof(StackLayout));
        departAreaTrigger.Binding = new Binding("IsQrTicket");
        departAreaTrigger.Value = "False";
        departAreaTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
        departArea.Triggers.Add(departAreaTrigger);

        var departGrid = new Grid();
        departGrid.SetValue(VisualElement.StyleProperty, GetStaticResource("limitedExpressTicketGridStyle"));
        AddValueLabel(departGrid, 0, new Binding("DeraptDateTime.Year"));
        AddTextLabel(departGrid, 1, "ticketDateTimeTextStyle", "年");
        AddValueLabel(departGrid, 2, new Binding("DeraptDateTime.Month"));
        AddTextLabel(departGrid, 3, "ticketDateTimeTextStyle", "月");
        AddValueLabel(departGrid, 4, new Binding("DeraptDateTime.Day"));
        AddTextLabel(departGrid, 5, "ticketDateTimeTextStyle", "日");
        AddValueLabel(departGrid, 7, new Binding("DeraptDateTime", stringFormat: "{0:HH:mm}"));
        AddTextLabel(departGrid, 8, "ticketDateTimeTextStyle", "出発");
        AddTextLabel(departGrid, 9, "ticketTimeFromSymbolStyle", "～");
        AddValueLabel(departGrid, 10, new Binding("ArrivalDateTime", stringFormat: "{0:HH:mm}"));
        AddTextLabel(departGrid, 11, "ticketDateTimeTextStyle", "到着");
        departArea.Children.Add(departGrid);
        dateTimeBand.Children.Add(departArea);

        // 有効期間（QRチケット）
        var periodArea = new StackLayout();
        periodArea.HorizontalOptions = LayoutOptions.FillAndExpand;
        periodArea.IsVisible = false;
        periodArea.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketDateTimeTextAreaStyle"));
        var periodAreaTrigger = new DataTrigger(typeof(StackLayout));
        periodAreaTrigger.Binding = new Binding("IsQrTicket");
        periodAreaTrigger.Value = "True";
        periodAreaTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
        periodArea.Triggers.Add(periodAreaTrigger);

        var periodGrid = new Grid();
        periodGrid.SetValue(VisualElement.StyleProperty, GetStaticResource("ticketGridStyle"));
        AddValueLabel(periodGrid, 0, new Binding("TicketPeriodStartDateTime.Year"));
        AddTextLabel(periodGrid, 1, "ticketDateTimeTextStyle", "年");
        AddValueLabel(periodGrid, 2, new Binding("TicketPeriodStartDateTime.Month"));
        AddTextLabel(periodGrid, 3, "ticketDateTimeTextStyle", "月");
        AddValueLabel(periodGrid, 4, new Binding("TicketPeriodStartDateTime.Day"));
        AddTextLabel(periodGrid, 5, "ticketDateTimeTextStyle", "日");
        AddTextLabel(periodGrid, 6, "ticketDateTimeTextStyle", "から");
        AddValueLabel(periodGrid, 7, new Binding("TicketPeriodEndDateTime.Year"));
        AddTextLabel(periodGrid, 8, "ticketDateTimeTextStyle", "年");
        AddValueLabel(periodGrid, 9, new Binding("TicketPeriodEndDateTime.Month"));
        AddTextLabel(periodGrid, 10, "ticketDateTimeTextStyle", "月");
        AddValueLabel(periodGrid, 11, new Binding("TicketPeriodEndDateTime.Day"));
        AddTextLabel(periodGrid, 12, "ticketDateTimeTextStyle", "日");
        AddTextLabel(periodGrid, 13, "ticketDateTimeTextStyle", "まで有効");
        periodArea.Children.Add(periodGrid);
        dateTimeBand.Children.Add(periodArea);

        ticketLayout.Children.Add(dateTimeBand);

        // 座席一覧
        var seatAreaLayout = new StackLayout();
        seatAreaLayout.Spacing = 6d;
        var seatAreaTrigger = new DataTrigger(typeof(StackLayout));
        seatAreaTrigger.Binding = new Binding("SeatList", converter: objectToBoolConv);
        seatAreaTrigger.Value = "False";
        seatAreaTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 75d });
        seatAreaLayout.Triggers.Add(seatAreaTrigger);

        var seatList = new StackLayout();
        BindableLayout.SetItemTemplate(seatList, seatAreaTemplate);
        seatList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("SeatList"));
        seatList.Spacing = 6d;
        var seatListTrigger = new DataTrigger(typeof(StackLayout));
        seatListTrigger.Binding = new Binding("SeatList", converter: objectToBoolConv);
        seatListTrigger.Value = "False";
        seatListTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
        seatList.Triggers.Add(seatListTrigger);
        seatAreaLayout.Children.Add(seatList);

        ticketLayout.Children.Add(seatAreaLayout);

        ticketFrame.Content = ticketLayout;
        rootLayout.Children.Add(ticketFrame);

        Content = rootLayout;
    }

    private object GetStaticResource(string key)
    {
        // Own resources win over application-wide ones with the same key.
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        // An unknown key gives null instead of throwing.
        return null;
    }
}
