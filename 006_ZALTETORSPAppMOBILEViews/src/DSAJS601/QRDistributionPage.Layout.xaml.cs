/*
 * Builds the QR ticket page's view tree in code. A header with a back tap sits above a scrolling
 * QR area, which stays hidden until a data trigger on the bound flag shows it.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS601;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QRDistributionPage : ContentPageBase
{
    /// <summary>
    /// レイアウト構築
    /// </summary>
    private void InitializeComponent()
    {
        this.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

        var rootLayout = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
        };
        rootLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorWhite"));

        // ヘッダー
        var headerGrid = new Grid
        {
            Margin = new Thickness(0, 5, 0, 5),
            ColumnSpacing = 0,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.Start,
        };
        headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });

        var backArea = new StackLayout
        {
            Margin = new Thickness(16, 0, 0, 0),
            Spacing = 0,
            VerticalOptions = LayoutOptions.Center,
        };
        Grid.SetRow(backArea, 0);
        Grid.SetColumn(backArea, 0);
        var backTap = new TapGestureRecognizer { CommandParameter = "BackOnClicked" };
        backTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand"));
        backArea.GestureRecognizers.Add(backTap);
        var backImage = new Image();
        backImage.SetValue(VisualElement.StyleProperty, GetStaticResource("BackButtonImage"));
        backArea.Children.Add(backImage);
        headerGrid.Children.Add(backArea);

        var titleLabel = new CustomLabel
        {
            HeightRequest = 24,
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            HorizontalOptions = LayoutOptions.Center,
            Text = "QRチケット表示・配布",
        };
        Grid.SetRow(titleLabel, 0);
        Grid.SetColumn(titleLabel, 1);
        titleLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorBlack"));
        headerGrid.Children.Add(titleLabel);
        rootLayout.Children.Add(headerGrid);

        var scrollView = new ScrollView
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
        };

        // QR表示エリア
        var qrArea = new StackLayout
        {
            Padding = new Thickness(32, 0, 32, 0),
            IsVisible = false,
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
        };
        var qrAreaTrigger = new DataTrigger(typeof(StackLayout))
        {
            Binding = new Binding("EntScreenData.IsVisibleQrArea"),
            Value = "True",
        };
        qrAreaTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
        qrArea.Triggers.Add(qrAreaTrigger);

        var reservationNumberLabel = new CustomLabel
        {
            HeightRequest = 21,
            Margin = new Thickness(0, 8, 0, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 14,
            HorizontalOptions = LayoutOptions.Center,
        };
        reservationNumberLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.TextReservationNumber"));
        reservationNumberLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#9FA1A0"));
        qrArea.Children.Add(reservationNumberLabel);

        var qrTicketLabel = new CustomLabel
        {
            HeightRequest = 24,
            Margin = new Thickness(0, 16, 0, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
        };
        qrTicketLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.QrTicketText"));
        qrTicketLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        qrArea.Children.Add(qrTicketLabel);

        var showQrFrame = new Frame
        {
            HeightRequest = 44,
            Margin = new Thickness(0, 16, 0, 0),
            Padding = new Thickness(0),
            HasShadow = false,
            CornerRadius = 20,
        };
        showQrFrame.SetValue(TouchEffect.ColorProperty, GetStaticResource("colorLightGray"));
        showQrFrame.SetValue(Microsoft.Maui.Controls.Frame.BorderColorProperty, GetStaticResource("colorCustom#007F58"));
        var showQrTap = new TapGestureRecognizer { CommandParameter = "BtnShowQrCode" };
        showQrTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand"));
        showQrFrame.GestureRecognizers.Add(showQrTap);
        var showQrLabel = new Label
        {
            Margin = new Thickness(0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            VerticalOptions = LayoutOptions.Fill,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        showQrLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.ShowQrTicketText"));
        showQrLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#007F58"));
        showQrFrame.Content = showQrLabel;
        qrArea.Children.Add(showQrFrame);

        // 同行者エリア
        var fellowArea = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
        };
        fellowArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsVisibleFellow"));

        var separator = new BoxView
        {
            Margin = new Thickness(0, 32, 0, 0),
            HeightRequest = 1,
        };
        separator.SetValue(BoxView.ColorProperty, GetStaticResource("colorCustom#C0C0C0"));
        fellowArea.Children.Add(separator);

        var fellowQrTicketLabel = new CustomLabel
        {
            HeightRequest = 24,
            Margin = new Thickness(0, 32, 0, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
        };
        fellowQrTicketLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.FellowQrTicketText"));
        fellowQrTicketLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        fellowArea.Children.Add(fellowQrTicketLabel);

        var fellowGuideLabel = new Label
        {
            HeightRequest = 38,
            Margin = new Thickness(0, 16, 0, 0),
            FontSize = 13,
        };
        fellowGuideLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.FellowAnnaiText"));
        fellowGuideLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        fellowArea.Children.Add(fellowGuideLabel);

        var descriptionArea = new StackLayout
        {
            HeightRequest = 90,
            Margin = new Thickness(0, 16, 0, 32),
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
        };

        // 譲渡の説明
        var transferArea = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
        };
        transferArea.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustom#F0F5F4"));

        var transferDescriptionLabel = new CustomLabel
        {
            Margin = new Thickness(8, 8, 8, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 11,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        transferDescriptionLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.DescriptionText"));
        transferDescriptionLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        transferArea.Children.Add(transferDescriptionLabel);

        var transferDescriptionLabel1 = new CustomLabel
        {
            Margin = new Thickness(8, 0, 8, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 11,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        transferDescriptionLabel1.SetBinding(Label.TextProperty, new Binding("EntScreenData.DescriptionText1"));
        transferDescriptionLabel1.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        transferArea.Children.Add(transferDescriptionLabel1);

        var transferArrow = new Image
        {
            Margin = new Thickness(0, 2, 0, 0),
            HorizontalOptions = LayoutOptions.Center,
            Source = ImageSource.FromFile("arrow_downward.png"),
        };
        transferArea.Children.Add(transferArrow);

        var transferLabel = new CustomLabel
        {
            Margin = new Thickness(8, 2, 8, 8),
            FontAttributes = FontAttributes.Bold,
            FontSize = 13,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        transferLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.TransferText"));
        transferLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#007F58"));
        transferArea.Children.Add(transferLabel);
        descriptionArea.Children.Add(transferArea);

        // 印刷の説明
        var printArea = new StackLayout
        {
            Margin = new Thickness(8, 0, 0, 0),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
        };
        printArea.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustom#F0F5F4"));

        var printDescriptionLabel = new CustomLabel
        {
            Margin = new Thickness(8, 8, 8, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 11,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        printDescriptionLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.DescriptionText"));
        printDescriptionLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        printArea.Children.Add(printDescriptionLabel);

        var printDescriptionLabel2 = new CustomLabel
        {
            Margin = new Thickness(8, 0, 8, 0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 11,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        printDescriptionLabel2.SetBinding(Label.TextProperty, new Binding("EntScreenData.DescriptionText2"));
        printDescriptionLabel2.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#222222"));
        printArea.Children.Add(printDescriptionLabel2);

        var printArrow = new Image
        {
            Margin = new Thickness(0, 2, 0, 0),
            HorizontalOptions = LayoutOptions.Center,
            Source = ImageSource.FromFile("arrow_downward.png"),
        };
        printArea.Children.Add(printArrow);

        var printLabel = new CustomLabel
        {
            Margin = new Thickness(8, 2, 8, 8),
            FontAttributes = FontAttributes.Bold,
            FontSize = 13,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        printLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.PrintText"));
        printLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#007F58"));
        printArea.Children.Add(printLabel);
        descriptionArea.Children.Add(printArea);
        fellowArea.Children.Add(descriptionArea);

        // 配布ボタンリスト
        var distributionList = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Spacing = 0,
        };
        distributionList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("EntScreenData.FellowDistributionEntity"));
        BindableLayout.SetItemTemplate(distributionList, new DataTemplate(CreateDistributionEntityTemplate));
        fellowArea.Children.Add(distributionList);

        // 一括印刷ボタン
        var printAllFrame = new Frame
        {
            HeightRequest = 44,
            Margin = new Thickness(0, 0, 0, 79),
            Padding = new Thickness(0),
            HasShadow = false,
            CornerRadius = 20,
        };
        printAllFrame.SetValue(TouchEffect.ColorProperty, GetStaticResource("colorLightGray"));
        printAllFrame.SetValue(Microsoft.Maui.Controls.Frame.BorderColorProperty, GetStaticResource("colorCustom#007F58"));
        var printAllTap = new TapGestureRecognizer { CommandParameter = "BtnPrintAll" };
        printAllTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PrintAllOnClickedCommand", source: this));
        printAllFrame.GestureRecognizers.Add(printAllTap);
        var printAllLabel = new Label
        {
            Margin = new Thickness(0),
            FontAttributes = FontAttributes.Bold,
            FontSize = 16,
            VerticalOptions = LayoutOptions.Fill,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        printAllLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.PrintAllText"));
        printAllLabel.SetValue(Label.TextColorProperty, GetStaticResource("colorCustom#007F58"));
        printAllFrame.Content = printAllLabel;
        fellowArea.Children.Add(printAllFrame);

        qrArea.Children.Add(fellowArea);
        scrollView.Content = qrArea;
        rootLayout.Children.Add(scrollView);
        this.Content = rootLayout;
    }

    /// <summary>
    /// アプリケーションリソース取得
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private static object GetStaticResource(string key)
    {
        // A missing key leaves value null, so callers get null rather than an exception.
        Application.Current.Resources.TryGetValue(key, out var value);
        return value;
    }
}
