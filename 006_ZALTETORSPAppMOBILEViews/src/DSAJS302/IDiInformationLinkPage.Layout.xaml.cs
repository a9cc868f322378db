/*
 * Builds the IC card and seat linking screen in code: a title bar with a back button and a
 * card-change link, a scrolling area of guide messages, a bound reservations view and a confirm
 * button. Taps and the button pass string parameters such as "btnBack" to the bound
 * ExecuteCommand. Visibility and enabled state are bound to EntScreenData. Styles come from
 * GetStaticResource, so the page's Resources are set before any lookup.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS302;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS302;

/// <summary>
/// ICカードと座席紐づけ画面のコードビハインド
/// </summary>
public partial class IDiInformationLinkPage : ContentPageBase
{
    #region コンストラクタ

    /// <summary>
    /// ICカードと座席紐づけ画面のコンストラクタ
    /// </summary>
    public IDiInformationLinkPage()
    {
        InitializeComponent();
    }

    #endregion

    #region 画面構築

    /// <summary>
    /// 画面のレイアウトを構築する
    /// </summary>
    private void InitializeComponent()
    {
        Resources = new ResourceDictionary
        {
            { "objectToBoolConv", new ObjectToBoolConverter() },
            { "ReservationSeatArea", CreateICCardLinkTemplate(this) },
            { "UnreservationSeatArea", CreateICCardLinkTemplate(this) },
            { "TrainTicketArea", CreateTicketTemplate() },
            { "ReservationArea", CreateSectionsTemplate() },
        };
        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

        var rootGrid = new Grid
        {
            BackgroundColor = (Color)GetStaticResource("colorWhite"),
            ColumnSpacing = 6,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        // タイトルバー
        var titleGrid = new Grid
        {
            BackgroundColor = (Color)GetStaticResource("colorWhite"),
            ColumnSpacing = 6,
            RowSpacing = 0,
        };
        Grid.SetRow(titleGrid, 0);
        titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
        titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
        titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });

        // 戻るボタン
        var backButton = new StackLayout
        {
            Margin = new Thickness(10, 0, 10, 0),
            Spacing = 6,
        };
        Grid.SetRow(backButton, 0);
        Grid.SetColumn(backButton, 0);
        backButton.SetBinding(VisualElement.IsVisibleProperty, "PageIsVisible");
        backButton.Style = (Style)GetStaticResource("BackButtonStackLayOut");
        var backTap = new TapGestureRecognizer { CommandParameter = "btnBack" };
        backTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteCommand");
        backButton.GestureRecognizers.Add(backTap);
        backButton.Children.Add(new Image
        {
            Margin = new Thickness(16),
            Style = (Style)GetStaticResource("BackButtonImage"),
        });
        titleGrid.Children.Add(backButton);

        // 画面タイトル
        var titleLabel = new Label
        {
            FontAutoScalingEnabled = false,
            FontSize = 17,
            Style = (Style)GetStaticResource("titleBarTitleNameLabelBgWhite"),
            Text = "ICカードと座席紐づけ",
        };
        Grid.SetColumn(titleLabel, 1);
        titleGrid.Children.Add(titleLabel);

        // 使用するICカードを変更するリンク
        var useICCardChangeLabel = new Label
        {
            Margin = new Thickness(0, 0, 10, 10),
            FontAutoScalingEnabled = false,
            HorizontalOptions = LayoutOptions.End,
            Text = "使用するICカードを変更する",
            TextColor = (Color)GetStaticResource("colorCustomGreen"),
        };
        Grid.SetRow(useICCardChangeLabel, 1);
        Grid.SetColumnSpan(useICCardChangeLabel, 3);
        useICCardChangeLabel.SetBinding(VisualElement.IsVisibleProperty, "EntScreenData.IsVisibleUseICCardChangeButton");
        var useICCardChangeTap = new TapGestureRecognizer { CommandParameter = "lblUseICCardChange" };
        useICCardChangeTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteCommand");
        useICCardChangeLabel.GestureRecognizers.Add(useICCardChangeTap);
        titleGrid.Children.Add(useICCardChangeLabel);

        rootGrid.Children.Add(titleGrid);

        // コンテンツ
        var scrollView = new ScrollView
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
        };
        Grid.SetRow(scrollView, 1);
        scrollView.SetBinding(VisualElement.IsVisibleProperty, "PageIsVisible");

        var contentsStack = new StackLayout
        {
            Padding = new Thickness(10, 0, 10, 0),
            Spacing = 10,
            Style = (Style)GetStaticResource("contents105StackVertical"),
        };

        var guideGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
        };
        guideGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var guideStack = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Style = (Style)GetStaticResource("contents105StackHorizontal"),
            VerticalOptions = LayoutOptions.Start,
        };

        // 指定席の案内
        var reservedSeatGuide = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false,
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
        };
        reservedSeatGuide.Triggers.Add(CreateGuidMessageTrigger("ReservedSeat"));
        reservedSeatGuide.Children.Add(new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 17,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)GetStaticResource("contentsLabelMediumBlack"),
            Text = "座席とICカード情報を紐づけ",
            TextColor = (Color)GetStaticResource("colorRed"),
        });
        reservedSeatGuide.Children.Add(new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 17,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)GetStaticResource("contentsLabelMediumBlack"),
            Text = "してください。",
        });
        guideStack.Children.Add(reservedSeatGuide);

        // 自由席の案内
        var unreservedSeatGuide = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false,
            Orientation = StackOrientation.Horizontal,
            Spacing = 6,
        };
        unreservedSeatGuide.Triggers.Add(CreateGuidMessageTrigger("UnreservedSeat"));
        unreservedSeatGuide.Children.Add(new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 17,
            Style = (Style)GetStaticResource("contentsLabelMediumBlack"),
            Text = "以下の内容で確定してよろしいでしょうか。",
        });
        guideStack.Children.Add(unreservedSeatGuide);

        // 変更なしの案内
        var unchangedGuide = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false,
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
        };
        unchangedGuide.Triggers.Add(CreateGuidMessageTrigger("Uncahnged"));
        unchangedGuide.Children.Add(new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 17,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)GetStaticResource("contentsLabelMediumBlack"),
            Text = "座席とICカード情報を確認",
            TextColor = (Color)GetStaticResource("colorRed"),
        });
        unchangedGuide.Children.Add(new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 17,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = (Style)GetStaticResource("contentsLabelMediumBlack"),
            Text = "してください。",
        });
        guideStack.Children.Add(unchangedGuide);

        // 自由席の注意書き
        var freeSeatNoteLabel = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 17,
        };
        freeSeatNoteLabel.SetBinding(VisualElement.IsVisibleProperty, "EntScreenData.IsVisibleFree");
        var freeSeatNoteTrigger = new DataTrigger(typeof(Label))
        {
            Binding = new Binding("EntScreenData.IdiGuidMessageType"),
            Value = "UnreservedSeat",
        };
        freeSeatNoteTrigger.Setters.Add(new Setter
        {
            Property = Label.TextProperty,
            Value = "※自由席のため、ICカードと座席の紐づけは必要ありません。",
        });
        freeSeatNoteTrigger.Setters.Add(new Setter
        {
            Property = Label.FontSizeProperty,
            Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
        });
        var freeSeatNoteStyle = new Style(typeof(Label))
        {
            BasedOn = (Style)GetStaticResource("contentsLabelMediumBlack"),
        };
        freeSeatNoteStyle.Triggers.Add(freeSeatNoteTrigger);
        freeSeatNoteLabel.Style = freeSeatNoteStyle;
        guideStack.Children.Add(freeSeatNoteLabel);

        guideGrid.Children.Add(guideStack);
        contentsStack.Children.Add(guideGrid);

        // 予約情報
        var reservationsView = new ContentView();
        reservationsView.SetBinding(ContentView.ContentProperty, "EntScreenData.ReservationsView");
        contentsStack.Children.Add(reservationsView);

        // 確定ボタン
        var confirmButton = new CustomButton
        {
            Margin = new Thickness(20),
            Padding = new Thickness(0, 13, 0, 13),
            CommandParameter = "btnConfirm",
            FontAutoScalingEnabled = false,
            FontSize = 17,
        };
        confirmButton.SetBinding(Button.CommandProperty, "ExecuteCommand");
        confirmButton.SetValue(CustomButton.DisabledTextColorProperty, Color.FromArgb("#016045"));
        confirmButton.SetValue(CustomButton.EnabledTextColorProperty, GetStaticResource("colorWhite"));
        confirmButton.SetBinding(VisualElement.IsEnabledProperty, "EntScreenData.IsEnabledConfirmButton");
        confirmButton.Style = (Style)GetStaticResource("footerButtonBgGreen");
        confirmButton.Text = "確定する";
        contentsStack.Children.Add(confirmButton);

        scrollView.Content = contentsStack;
        rootGrid.Children.Add(scrollView);

        Content = rootGrid;
    }

    /// <summary>
    /// 案内メッセージ種別が指定値のときに表示するトリガーを生成する
    /// </summary>
    /// <param name="messageType">案内メッセージ種別</param>
    /// <returns>トリガー</returns>
    private static MultiTrigger CreateGuidMessageTrigger(string messageType)
    {
        // While EntScreenData.IdiGuidMessageType equals messageType, the guide's IsVisible=false
        // is overridden to true. Each guide gets a different value, so at most one shows.
        var trigger = new MultiTrigger(typeof(StackLayout));
        trigger.Conditions.Add(new BindingCondition
        {
            Binding = new Binding("EntScreenData.IdiGuidMessageType"),
            Value = messageType,
        });
        trigger.Setters.Add(new Setter
        {
            Property = VisualElement.IsVisibleProperty,
            Value = true,
        });
        return trigger;
    }

    /// <summary>
    /// 画面またはアプリケーションのリソースから値を取得する
    /// </summary>
    /// <param name="key">リソースキー</param>
    /// <returns>リソースの値</returns>
    private object GetStaticResource(string key)
    {
        // Looks in the page dictionary first, then the application's, and throws if neither has
        // the key.
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }

    #endregion
}
