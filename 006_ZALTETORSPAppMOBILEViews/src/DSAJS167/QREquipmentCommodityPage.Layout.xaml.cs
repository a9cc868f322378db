/*
 * Builds the page layout in code: a title bar, a scrolling body bound to EntScreenData, and a
 * footer. Taps pass a string parameter to the bound ExecuteCommand.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

public partial class QREquipmentCommodityPage : ContentPageBase
{
    private void InitializeComponent()
    {
        var objectToBool = new ObjectToBoolConverter();
        var intToBool = new IntToBoolConverter();
        var stringToBool = new StringToBoolConverter();
        var resources = new ResourceDictionary();
        resources.Add("objectToBool", objectToBool);
        resources.Add("intToBool", intToBool);
        resources.Add("stringToBool", stringToBool);
        Resources = resources;

        // Root grid
        var rootGrid = new Grid
        {
            ColumnSpacing = 6,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        rootGrid.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorCustomBubbles"));
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        // Title bar
        var titleGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
        };
        Grid.SetRow(titleGrid, 0);
        titleGrid.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorWhite"));
        titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
        titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
        titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });

        var backStack = new StackLayout
        {
            Margin = new Thickness(10, 0, 10, 0),
            Spacing = 6,
        };
        Grid.SetRow(backStack, 0);
        Grid.SetColumn(backStack, 0);
        backStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));
        backStack.Style = (Style)FindStaticResource("BackButtonStackLayOut");
        var backTap = new TapGestureRecognizer { CommandParameter = "btnBack" };
        backTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand"));
        backStack.GestureRecognizers.Add(backTap);

        var backImage = new Image { Margin = new Thickness(5) };
        backImage.Style = (Style)FindStaticResource("BackButtonImage");
        backStack.Children.Add(backImage);
        titleGrid.Children.Add(backStack);

        var titleLabel = new Label();
        Grid.SetColumn(titleLabel, 1);
        titleLabel.Style = (Style)FindStaticResource("titleBarTitleNameLabelBgWhite");
        titleLabel.Text = "設備・商品選択";
        titleGrid.Children.Add(titleLabel);
        rootGrid.Children.Add(titleGrid);

        // Main content
        var mainStack = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        Grid.SetRow(mainStack, 1);
        mainStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));

        var scrollView = new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand };
        var scrollStack = new StackLayout { Spacing = 6 };

        // Station header
        var stationStack = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
        };

        var emergencyMessageArea = new EmergencyMessageArea();
        emergencyMessageArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsShowEmergencyMessage"));
        stationStack.Children.Add(emergencyMessageArea);

        var stationGrid = new Grid
        {
            Margin = new Thickness(0, 5, 0, 5),
            ColumnSpacing = 6,
            RowSpacing = 6,
        };
        stationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        stationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
        stationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        stationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

        var departureLabel = new CustomLabel { HorizontalOptions = LayoutOptions.Center };
        Grid.SetColumn(departureLabel, 0);
        departureLabel.Style = (Style)FindStaticResource("contents105LabelMediumBlackCenter");
        departureLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.jEkiMei"));
        departureLabel.SetValue(Label.TextColorProperty, FindStaticResource("colorBlack"));
        stationGrid.Children.Add(departureLabel);

        var arrowStack = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 6,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetColumn(arrowStack, 1);
        var arrowButton = new ImageButton
        {
            Rotation = 180,
            Scale = 0.5,
            Source = "back.png",
        };
        arrowButton.Style = (Style)FindStaticResource("contentsImageButton");
        arrowStack.Children.Add(arrowButton);
        stationGrid.Children.Add(arrowStack);

        var arrivalLabel = new CustomLabel { HorizontalOptions = LayoutOptions.Center };
        Grid.SetColumn(arrivalLabel, 2);
        arrivalLabel.Style = (Style)FindStaticResource("contents105LabelMediumBlackCenter");
        arrivalLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.KEkiMei"));
        stationGrid.Children.Add(arrivalLabel);
        stationStack.Children.Add(stationGrid);

        var stationUnderLine = new BoxView { HeightRequest = 1 };
        stationUnderLine.Style = (Style)FindStaticResource("contents105UnderLineBoxGray");
        stationStack.Children.Add(stationUnderLine);
        scrollStack.Children.Add(stationStack);

        // Search conditions
        var conditionOuterStack = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Spacing = 6,
        };

        var conditionStack = new StackLayout { Padding = new Thickness(0, 5, 0, 5) };
        conditionStack.Style = (Style)FindStaticResource("contents107StackVertical");

        var dateTimeStack = new StackLayout { Spacing = 1 };
        dateTimeStack.Style = (Style)FindStaticResource("contents105StackHorizontal");

        var boardingDaysLabel = new Label
        {
            Margin = new Thickness(0, 0, 10, 0),
            HorizontalOptions = LayoutOptions.Start,
        };
        boardingDaysLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsShowLableNumberOfBoardingDays"));
        boardingDaysLabel.Style = (Style)FindStaticResource("contentsLabelSmallBlack");
        boardingDaysLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.BoardingDays", stringFormat: "計{0}日選択中"));
        dateTimeStack.Children.Add(boardingDaysLabel);

        var oufukuKubunLabel = new Label { HorizontalOptions = LayoutOptions.Start };
        oufukuKubunLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsShowOufukuKubun"));
        oufukuKubunLabel.Style = (Style)FindStaticResource("contentsLabelSmallBlack");
        oufukuKubunLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.TextOufukuKubun"));
        dateTimeStack.Children.Add(oufukuKubunLabel);

        var boardingDateLabel = new Label { HorizontalOptions = LayoutOptions.Start };
        boardingDateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsShowLableBoardingDate"));
        boardingDateLabel.Style = (Style)FindStaticResource("contentsLabelSmallBlack");
        boardingDateLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.BoardingDate"));
        dateTimeStack.Children.Add(boardingDateLabel);

        var searchTimeLabel = new Label { HorizontalOptions = LayoutOptions.Start };
        searchTimeLabel.Style = (Style)FindStaticResource("contentsLabelSmallBlack");
        searchTimeLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.SearchTimeConfigration"));
        dateTimeStack.Children.Add(searchTimeLabel);

        var boardingTimeLabel = new Label { HorizontalOptions = LayoutOptions.Start };
        boardingTimeLabel.Style = (Style)FindStaticResource("contentsLabelSmallBlack");
        boardingTimeLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.BoardingTime"));
        dateTimeStack.Children.Add(boardingTimeLabel);
        conditionStack.Children.Add(dateTimeStack);

        var passengerGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
        };
        passengerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        passengerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        passengerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        var passengerStack = new StackLayout { Spacing = 10 };
        Grid.SetColumn(passengerStack, 0);
        passengerStack.Style = (Style)FindStaticResource("contents105StackHorizontal");
        passengerStack.VerticalOptions = LayoutOptions.FillAndExpand;

        var adultLabel = new Label();
        adultLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.adult", converter: intToBool));
        adultLabel.Style = (Style)FindStaticResource("contentsLabelSmallBlack");
        adultLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.adult", stringFormat: "おとな{0}人"));
        passengerStack.Children.Add(adultLabel);

        var childLabel = new Label();
        childLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.child", converter: intToBool));
        childLabel.Style = (Style)FindStaticResource("contentsLabelSmallBlack");
        childLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.child", stringFormat: "こども{0}人"));
        passengerStack.Children.Add(childLabel);
        passengerGrid.Children.Add(passengerStack);

        var changeConditionStack = new StackLayout();
        Grid.SetColumn(changeConditionStack, 1);
        changeConditionStack.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorTransparent"));
        changeConditionStack.HorizontalOptions = LayoutOptions.End;
        changeConditionStack.Style = (Style)FindStaticResource("contents105StackHorizontal");

        var changeConditionGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
        };
        changeConditionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        changeConditionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var disabledChangeFrame = new Frame { Padding = new Thickness(15, 5, 15, 5) };
        Grid.SetRow(disabledChangeFrame, 0);
        Grid.SetColumn(disabledChangeFrame, 0);
        disabledChangeFrame.SetValue(TouchEffect.ColorProperty, Colors.LightGray);
        disabledChangeFrame.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorTransparent"));
        disabledChangeFrame.SetValue(Microsoft.Maui.Controls.Frame.BorderColorProperty, FindStaticResource("colorGray"));
        disabledChangeFrame.CornerRadius = 20f;
        disabledChangeFrame.HasShadow = false;
        disabledChangeFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
        disabledChangeFrame.IsEnabled = false;
        disabledChangeFrame.VerticalOptions = LayoutOptions.FillAndExpand;

        var disabledChangeLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
        disabledChangeLabel.Style = (Style)FindStaticResource("contentsLabelSmallGray");
        disabledChangeLabel.Text = "条件を変更する";
        disabledChangeFrame.Content = disabledChangeLabel;
        changeConditionGrid.Children.Add(disabledChangeFrame);

        var changeFrame = new Frame { Padding = new Thickness(15, 5, 15, 5) };
        Grid.SetRow(changeFrame, 0);
        Grid.SetColumn(changeFrame, 0);
        changeFrame.SetValue(TouchEffect.ColorProperty, Colors.LightGray);
        changeFrame.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorTransparent"));
        changeFrame.SetValue(Microsoft.Maui.Controls.Frame.BorderColorProperty, FindStaticResource("colorCustomGreen"));
        changeFrame.CornerRadius = 20f;
        changeFrame.HasShadow = false;
        changeFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
        changeFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsShowBtnChangeCondition"));
        changeFrame.VerticalOptions = LayoutOptions.FillAndExpand;
        var changeTap = new TapGestureRecognizer { CommandParameter = "btnChangeConditions" };
        changeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand"));
        changeFrame.GestureRecognizers.Add(changeTap);

        var changeLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
        changeLabel.Style = (Style)FindStaticResource("contentsLabelSmallGreen");
        changeLabel.Text = "条件を変更する";
        changeFrame.Content = changeLabel;
        changeConditionGrid.Children.Add(changeFrame);

        changeConditionStack.Children.Add(changeConditionGrid);
        passengerGrid.Children.Add(changeConditionStack);
        conditionStack.Children.Add(passengerGrid);
        conditionOuterStack.Children.Add(conditionStack);

        // Ticket information
        var informationStack = new StackLayout();
        informationStack.Style = (Style)FindStaticResource("contents105StackVertical");

        var topUnderLine = new BoxView();
        topUnderLine.Style = (Style)FindStaticResource("contents105UnderLineBoxGray");
        informationStack.Children.Add(topUnderLine);

        var cautionInfoArea = new SuspendOrDelayCautionInfoArea();
        cautionInfoArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsShowCautionIcon"));
        informationStack.Children.Add(cautionInfoArea);
        informationStack.Children.Add(new RoundTripOrderHopeLabelInfoArea());
        informationStack.Children.Add(new TicketInformationArea());

        var ticketUnderLine = new BoxView();
        ticketUnderLine.Style = (Style)FindStaticResource("contents105UnderLineBoxGray");
        informationStack.Children.Add(ticketUnderLine);

        var discountRateArea = new DiscountRateInformationArea();
        discountRateArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.DiscountRateInformationAreaList", converter: objectToBool));
        informationStack.Children.Add(discountRateArea);

        var discountUnderLine = new BoxView();
        discountUnderLine.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.QRTicketDepartureStationReturnText", converter: stringToBool));
        discountUnderLine.Style = (Style)FindStaticResource("contents105UnderLineBoxGray");
        informationStack.Children.Add(discountUnderLine);

        var ticketReturnArea = new TicketInformationReturnArea();
        ticketReturnArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.QRTicketDepartureStationReturnText", converter: stringToBool));
        informationStack.Children.Add(ticketReturnArea);

        var ticketReturnUnderLine = new BoxView();
        ticketReturnUnderLine.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.QRTicketDepartureStationReturnText", converter: stringToBool));
        ticketReturnUnderLine.Style = (Style)FindStaticResource("contents105UnderLineBoxGray");
        informationStack.Children.Add(ticketReturnUnderLine);

        var discountRateReturnArea = new DiscountRateInformationReturnArea();
        discountRateReturnArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.DiscountRateInformationAreaReturnList", converter: objectToBool));
        informationStack.Children.Add(discountRateReturnArea);
        informationStack.Children.Add(new RouteContentInfomationArea());

        conditionOuterStack.Children.Add(informationStack);
        scrollStack.Children.Add(conditionOuterStack);
        scrollView.Content = scrollStack;
        mainStack.Children.Add(scrollView);
        rootGrid.Children.Add(mainStack);

        // Footer
        var footer = new QREquipmentCommodityPageFooter();
        Grid.SetRow(footer, 2);
        rootGrid.Children.Add(footer);

        Content = rootGrid;
    }

    private object FindStaticResource(string key)
    {
        // Page resources are checked before application resources, so a key defined on the page
        // hides an app-wide one.
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        // A key missing from both dictionaries throws instead of returning null.
        throw new KeyNotFoundException(key);
    }
}
