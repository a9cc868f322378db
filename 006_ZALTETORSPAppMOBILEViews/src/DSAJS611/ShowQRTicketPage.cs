/*
 * Builds a semi-transparent modal page in code: a header with outbound and return tabs and a close
 * icon, then a body whose sections appear or hide through bound flags. Every tap sends a string
 * parameter to the bound ExecuteCommand, so the binding context must supply that command and the
 * EntScreenData paths.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.ListView;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

/// <summary>
/// 乗車券QR表示画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShowQRTicketPage : ContentPageBase
{
    /// <summary>
    /// Registered under the name "rootView" in the list item template's name scope, so rows can
    /// look up this page.
    /// </summary>
    private ShowQRTicketPage rootView;
    private StackLayout RoundTripTabStackLayout;
    private BoxView OutboundBoxView;
    private Frame OutboundFrame;
    private CustomLabel OutboundCustomLabel;
    private BoxView ReturnTripBoxView;
    private Frame ReturnTripFrame;
    private CustomLabel ReturnTripCustomLabel;

    /// <summary>
    /// Initializes a new instance of the <see cref="ShowQRTicketPage"/> class.
    /// </summary>
    public ShowQRTicketPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// アプリケーションリソースから値を取得する
    /// </summary>
    private static object GetStaticResource(string key) => Application.Current.Resources[key];

    /// <summary>
    /// 画面レイアウトを構築する
    /// </summary>
    private void InitializeComponent()
    {
        rootView = this;
        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.ModalPresentationStyleProperty,
            Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle.OverFullScreen);
        BackgroundColor = new Color(0f, 0f, 0f, 0.5019608f);

        var rootContentView = new ContentView
        {
            Margin = new Thickness(0),
            Padding = new Thickness(0),
        };
        AbsoluteLayout.SetLayoutBounds(rootContentView, new Rect(0, 0, 1, 1));
        AbsoluteLayout.SetLayoutFlags(rootContentView, AbsoluteLayoutFlags.All);
        rootContentView.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));

        var mainStackLayout = new StackLayout
        {
            Margin = new Thickness(16, 0, 16, 0),
            Padding = new Thickness(0, 0, 0, 0),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        mainStackLayout.SetBinding(VisualElement.IsVisibleProperty, "PageIsVisible");

        // ヘッダー（タブ・閉じるボタン）
        var headerStackLayout = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.Fill,
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            VerticalOptions = LayoutOptions.Center,
        };
        headerStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));

        RoundTripTabStackLayout = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.Fill,
            InputTransparent = false,
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        RoundTripTabStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));
        RoundTripTabStackLayout.SetBinding(VisualElement.IsVisibleProperty, "EntScreenData.IsVisibleOufukukbn");

        // 行きタブ
        var outboundGrid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(0),
            ColumnSpacing = 0,
            HeightRequest = 39,
            HorizontalOptions = LayoutOptions.Start,
            InputTransparent = false,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
            WidthRequest = 132,
        };
        outboundGrid.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));
        outboundGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var outboundDisabledTrigger = new DataTrigger(typeof(Grid))
        {
            Binding = new Binding("EntScreenData.IsEnabledOutboundTab"),
            Value = "False",
        };
        outboundDisabledTrigger.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
        outboundGrid.Triggers.Add(outboundDisabledTrigger);

        var outboundEnabledTrigger = new DataTrigger(typeof(Grid))
        {
            Binding = new Binding("EntScreenData.IsEnabledOutboundTab"),
            Value = "True",
        };
        outboundEnabledTrigger.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = false });
        outboundGrid.Triggers.Add(outboundEnabledTrigger);

        var outboundGridTap = new TapGestureRecognizer { CommandParameter = "OutboundBtnTab" };
        outboundGridTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteCommand");
        outboundGrid.GestureRecognizers.Add(outboundGridTap);

        OutboundBoxView = new BoxView
        {
            Margin = new Thickness(0, 0, 0, 0),
            CornerRadius = new CornerRadius(8, 8, 0, 0),
            HeightRequest = 39,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            InputTransparent = false,
            VerticalOptions = LayoutOptions.FillAndExpand,
            WidthRequest = 132,
        };
        OutboundBoxView.SetBinding(BoxView.ColorProperty, "EntScreenData.OutbounTabBackgroundColor");
        outboundGrid.Children.Add(OutboundBoxView);

        OutboundFrame = new Frame
        {
            Margin = new Thickness(38, 8, 38, 8),
            Padding = new Thickness(12, 2, 12, 2),
            CornerRadius = 11,
            HasShadow = false,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.CenterAndExpand,
        };
        OutboundFrame.SetBinding(VisualElement.BackgroundColorProperty, "EntScreenData.OutbounTabTextFrameBackgroundColor");

        var outboundFrameTap = new TapGestureRecognizer { CommandParameter = "OutboundBtnTab" };
        outboundFrameTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteCommand");
        OutboundFrame.GestureRecognizers.Add(outboundFrameTap);

        OutboundCustomLabel = new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            HeightRequest = 23,
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "行き",
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
        };
        OutboundCustomLabel.SetBinding(Label.TextColorProperty, "EntScreenData.OutbounTabTextColor");
        OutboundFrame.Content = OutboundCustomLabel;
        outboundGrid.Children.Add(OutboundFrame);
        RoundTripTabStackLayout.Children.Add(outboundGrid);

        // 帰りタブ
        var returnTripGrid = new Grid
        {
            Margin = new Thickness(4, 0, 0, 0),
            Padding = new Thickness(0),
            ColumnSpacing = 0,
            HeightRequest = 39,
            HorizontalOptions = LayoutOptions.Start,
            InputTransparent = false,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
            WidthRequest = 132,
        };
        returnTripGrid.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));
        returnTripGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var returnTripGridTap = new TapGestureRecognizer { CommandParameter = "ReturnTripBtnTab" };
        returnTripGridTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteCommand");
        returnTripGrid.GestureRecognizers.Add(returnTripGridTap);

        ReturnTripBoxView = new BoxView
        {
            Margin = new Thickness(0, 0, 0, 0),
            CornerRadius = new CornerRadius(8, 8, 0, 0),
            HeightRequest = 39,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            InputTransparent = false,
            VerticalOptions = LayoutOptions.FillAndExpand,
            WidthRequest = 132,
        };
        ReturnTripBoxView.SetBinding(BoxView.ColorProperty, "EntScreenData.ReturnTabBackgroundColor");
        returnTripGrid.Children.Add(ReturnTripBoxView);

        ReturnTripFrame = new Frame
        {
            Margin = new Thickness(38, 8, 38, 8),
            Padding = new Thickness(12, 2, 12, 2),
            CornerRadius = 11,
            HasShadow = false,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.CenterAndExpand,
        };
        ReturnTripFrame.SetBinding(VisualElement.BackgroundColorProperty, "EntScreenData.ReturnTabTextFrameBackgroundColor");

        var returnTripFrameTap = new TapGestureRecognizer { CommandParameter = "ReturnTripBtnTab" };
        returnTripFrameTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteCommand");
        ReturnTripFrame.GestureRecognizers.Add(returnTripFrameTap);

        ReturnTripCustomLabel = new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            HeightRequest = 23,
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "帰り",
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
        };
        ReturnTripCustomLabel.SetBinding(Label.TextColorProperty, "EntScreenData.ReturnTabTextColor");
        ReturnTripFrame.Content = ReturnTripCustomLabel;
        returnTripGrid.Children.Add(ReturnTripFrame);
        RoundTripTabStackLayout.Children.Add(returnTripGrid);
        headerStackLayout.Children.Add(RoundTripTabStackLayout);

        // 閉じるボタン
        var closeStackLayout = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(0),
            HeightRequest = 32,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
            WidthRequest = 20,
        };
        closeStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));

        var closeTap = new TapGestureRecognizer { CommandParameter = "BtnClose" };
        closeTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteCommand");
        closeStackLayout.GestureRecognizers.Add(closeTap);

        var closeImage = new Image
        {
            Margin = new Thickness(0, 2, 0, 0),
            HeightRequest = 20,
            HorizontalOptions = LayoutOptions.End,
            Source = ImageSource.FromFile("cancel_icon.png"),
            VerticalOptions = LayoutOptions.Center,
            WidthRequest = 20,
        };
        closeImage.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));
        closeStackLayout.Children.Add(closeImage);
        headerStackLayout.Children.Add(closeStackLayout);
        mainStackLayout.Children.Add(headerStackLayout);

        // 本体
        var bodyGrid = new Grid
        {
            Padding = new Thickness(0, 0, 0, 0),
            ColumnSpacing = 6,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 6,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        bodyGrid.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));

        var bodyStackLayout = new StackLayout
        {
            Margin = new Thickness(0),
            Padding = new Thickness(0),
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        bodyStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));

        var topBoxView = new BoxView
        {
            CornerRadius = new CornerRadius(8, 8, 0, 0),
            HeightRequest = 20,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Start,
        };
        topBoxView.SetValue(BoxView.ColorProperty, GetStaticResource("colorCustom#F0F5F4"));

        var topBoxViewTrigger = new DataTrigger(typeof(BoxView))
        {
            Binding = new Binding("EntScreenData.IsVisibleOufukukbn"),
            Value = "True",
        };
        topBoxViewTrigger.Setters.Add(new Setter { Property = BoxView.CornerRadiusProperty, Value = new CornerRadius(0, 8, 0, 0) });
        topBoxView.Triggers.Add(topBoxViewTrigger);
        bodyStackLayout.Children.Add(topBoxView);

        // 乗車券
        var trainTicketStackLayout = new StackLayout
        {
            Spacing = 6,
        };
        trainTicketStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustom#F0F5F4"));
        trainTicketStackLayout.SetBinding(VisualElement.IsVisibleProperty, "EntScreenData.DispReservationtInfo.IsVisibleTrainTicket");
        trainTicketStackLayout.Children.Add(new DataTemplate.TrainTicketTemplate());
        bodyStackLayout.Children.Add(trainTicketStackLayout);

        // チケットエリア
        var ticketAreaStackLayout = new StackLayout
        {
            Margin = new Thickness(0),
            Padding = new Thickness(0, 0, 0, 0),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 6,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        ticketAreaStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));
        ticketAreaStackLayout.SetBinding(VisualElement.IsVisibleProperty, "EntScreenData.DispReservationtInfo.IsVisibleTicketArea");

        var ticketAreaInnerStackLayout = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(0),
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        ticketAreaInnerStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorWhite"));

        var ticketListStackLayout = new StackLayout
        {
            Spacing = 6,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };

        var ticketListView = new SfListView
        {
            Margin = new Thickness(0),
            Padding = new Thickness(0),
            AutoFitMode = AutoFitMode.Height,
            ItemSpacing = new Thickness(0, 0, 0, 8),
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        ticketListView.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorTransparent"));
        ticketListView.SetBinding(SfListView.ItemsSourceProperty, "EntScreenData.DispReservationtInfo.TicketAreaEntityList");
        ticketListView.SetValue(SfListView.SelectionBackgroundProperty, GetStaticResource("colorTransparent"));
        // 行のテンプレートは rootView（この画面）を名前で引く
        var ticketTemplate = new DataTemplate.ExpressTicketTemplate();
        var ticketTemplateScope = new Microsoft.Maui.Controls.Internals.NameScope();
        Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(ticketTemplate, ticketTemplateScope);
        ((Microsoft.Maui.Controls.Internals.INameScope)ticketTemplateScope).RegisterName("rootView", rootView);
        ticketListView.ItemTemplate = new Microsoft.Maui.Controls.DataTemplate(ticketTemplate.LoadTicketAreaTemplate);
        ticketListStackLayout.Children.Add(ticketListView);
        ticketAreaInnerStackLayout.Children.Add(ticketListStackLayout);
        ticketAreaStackLayout.Children.Add(ticketAreaInnerStackLayout);
        bodyStackLayout.Children.Add(ticketAreaStackLayout);

        // 二重使用防止
        var reusePreventionStackLayout = new StackLayout
        {
            Margin = new Thickness(0),
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        reusePreventionStackLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustom#F0F5F4"));
        reusePreventionStackLayout.SetBinding(VisualElement.IsVisibleProperty, "EntScreenData.DispReservationtInfo.IsVisibleReusePrevention");

        var reusePreventionLabel1 = new CustomLabel
        {
            Margin = new Thickness(0, 85.59, 0, 0),
            BackgroundColor = Colors.Transparent,
            FontAttributes = FontAttributes.Bold,
            FontSize = 13,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "別の端末でチケットを使用中のため",
        };
        reusePreventionLabel1.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        reusePreventionStackLayout.Children.Add(reusePreventionLabel1);

        var reusePreventionLabel2 = new CustomLabel
        {
            Margin = new Thickness(0, 0, 0, 0),
            BackgroundColor = Colors.Transparent,
            FontAttributes = FontAttributes.Bold,
            FontSize = 13,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "表示できません。",
        };
        reusePreventionLabel2.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        reusePreventionStackLayout.Children.Add(reusePreventionLabel2);
        bodyStackLayout.Children.Add(reusePreventionStackLayout);

        var bottomBoxView = new BoxView
        {
            CornerRadius = new CornerRadius(0, 0, 8, 8),
            HeightRequest = 16,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            MinimumHeightRequest = 16,
            VerticalOptions = LayoutOptions.End,
        };
        bottomBoxView.SetValue(BoxView.ColorProperty, GetStaticResource("colorWhite"));

        var bottomBoxViewTrigger = new DataTrigger(typeof(BoxView))
        {
            Binding = new Binding("EntScreenData.DispReservationtInfo.IsVisibleReusePrevention"),
            Value = "true",
        };
        bottomBoxViewTrigger.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = GetStaticResource("colorCustom#F0F5F4") });
        bottomBoxView.Triggers.Add(bottomBoxViewTrigger);
        bodyStackLayout.Children.Add(bottomBoxView);

        bodyGrid.Children.Add(bodyStackLayout);
        mainStackLayout.Children.Add(bodyGrid);
        rootContentView.Content = mainStackLayout;
        Content = rootContentView;
    }
}
