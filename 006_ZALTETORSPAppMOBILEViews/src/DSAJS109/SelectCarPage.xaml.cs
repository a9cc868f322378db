/*
 * Builds the car-selection page entirely in code: a title bar with a back button, a heading, and a
 * gray content area. The content area holds a direction frame above and below, a bound car-diagram
 * view, an icon-help tap target and a multi-select car list. Taps send "BtnBack" or
 * "BtnDescription" to the bound ExecuteCommand. Most sections show or hide with PageIsVisible.
 * Style and color lookups go through FindStaticResource, so page Resources are assigned before any
 * lookup runs.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS109;
using Microsoft.Extensions.Configuration;
using Mopups.Pages;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using System.Buffers.Text;
using System.Collections.Generic;


namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS109;

/// <summary>
/// 号車一覧画面View
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectCarPage : ContentPageBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SelectCarPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 画面レイアウトの構築
    /// </summary>
    private void InitializeComponent()
    {
        var nameScope = Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new Microsoft.Maui.Controls.Internals.NameScope();
        Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("Parent", this);
        if (StyleId == null)
        {
            StyleId = "Parent";
        }

        // リソース
        var stringToBool = new StringToBoolConverter();
        var resources = new ResourceDictionary
        {
            { "stringToBool", stringToBool },
            { "BtnNormalSeat", new ControlTemplate(CreateNormalSeatTemplate) },
            { "BtnFirstFloor", new ControlTemplate(CreateFirstFloorTemplate) },
            { "BtnSecondFloor", new ControlTemplate(CreateSecondFloorTemplate) },
            { "BtnFlatSeat", new ControlTemplate(CreateFlatSeatTemplate) },
            { "BtnRoomA", new ControlTemplate(CreateRoomATemplate) },
            { "BtnRoomB", new ControlTemplate(CreateRoomBTemplate) },
        };
        Resources = resources;
        SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

        var root = new StackLayout
        {
            BackgroundColor = (Color)FindStaticResource("colorWhite"),
            VerticalOptions = LayoutOptions.FillAndExpand,
            Spacing = 6,
        };

        var mainGrid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 0),
            ColumnSpacing = 0,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.01, GridUnitType.Star)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(0.01, GridUnitType.Star)),
            },
        };

        // タイトルバー
        var titleBar = new Grid
        {
            BackgroundColor = (Color)FindStaticResource("colorWhite"),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowSpacing = 0,
            ColumnSpacing = 6,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(1.5, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(4, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1.5, GridUnitType.Star)),
            },
        };
        Grid.SetColumn(titleBar, 0);
        Grid.SetColumnSpan(titleBar, 3);

        var backButton = new StackLayout
        {
            Margin = new Thickness(10, 0, 10, 0),
            Spacing = 6,
            Style = (Style)FindStaticResource("BackButtonStackLayOut"),
        };
        Grid.SetRow(backButton, 0);
        Grid.SetColumn(backButton, 0);
        backButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));
        var backTap = new TapGestureRecognizer { CommandParameter = "BtnBack" };
        backTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand"));
        backButton.GestureRecognizers.Add(backTap);
        backButton.Children.Add(new Image
        {
            Style = (Style)FindStaticResource("BackButtonImage"),
            Margin = new Thickness(5),
        });
        titleBar.Children.Add(backButton);

        var titleLabel = new Label
        {
            Style = (Style)FindStaticResource("titleBarTitleNameLabelBgWhite"),
            Margin = new Thickness(0, 15, 0, 15),
            Text = "号車の変更",
        };
        Grid.SetColumn(titleLabel, 1);
        titleBar.Children.Add(titleLabel);
        mainGrid.Children.Add(titleBar);

        var titleUnderLine = new BoxView
        {
            HeightRequest = 0.5,
            Style = (Style)FindStaticResource("contents105UnderLineBoxGray"),
        };
        Grid.SetRow(titleUnderLine, 1);
        Grid.SetColumnSpan(titleUnderLine, 3);
        titleUnderLine.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));
        mainGrid.Children.Add(titleUnderLine);

        // 見出し
        var headingArea = new StackLayout
        {
            Spacing = 6,
            Margin = new Thickness(5, 10, 0, 10),
        };
        Grid.SetRow(headingArea, 2);
        Grid.SetColumn(headingArea, 1);
        headingArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));
        headingArea.Children.Add(new Label
        {
            Text = "号車を選択",
            BackgroundColor = (Color)FindStaticResource("colorWhite"),
            FontAttributes = FontAttributes.Bold,
            Style = (Style)FindStaticResource("contentsLabelSmallBlack"),
        });
        mainGrid.Children.Add(headingArea);

        // 号車選択エリア
        var contentGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 0,
            BackgroundColor = (Color)FindStaticResource("colorCustomLightGray"),
            ColumnSpacing = 6,
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(8, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.1, GridUnitType.Star)),
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto),
            },
        };
        Grid.SetRow(contentGrid, 3);
        Grid.SetColumn(contentGrid, 1);
        contentGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));

        // 起点側の方面表示
        var startDirectionArea = new StackLayout { Spacing = 6 };
        Grid.SetColumn(startDirectionArea, 1);
        Grid.SetRow(startDirectionArea, 0);
        startDirectionArea.Children.Add(CreateDirectionFrame("EntScreenData.KekiCd", "{0}方面↑", new Thickness(20, 15, 20, 10), stringToBool));
        contentGrid.Children.Add(startDirectionArea);

        // 号車図
        var selectCarView = new ContentView
        {
            Margin = new Thickness(0, 0, 0, 25),
        };
        Grid.SetColumn(selectCarView, 1);
        Grid.SetRow(selectCarView, 1);
        selectCarView.SetBinding(ContentView.ContentProperty, new Binding("EntScreenData.SelectCarView"));
        selectCarView.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsShowSelectCarView"));
        contentGrid.Children.Add(selectCarView);

        // アイコンの説明
        var descriptionArea = new StackLayout
        {
            BackgroundColor = Colors.Transparent,
            Spacing = 6,
        };
        Grid.SetColumn(descriptionArea, 1);
        Grid.SetRow(descriptionArea, 2);

        var descriptionButton = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.End,
            Spacing = 6,
        };
        var descriptionTap = new TapGestureRecognizer { CommandParameter = "BtnDescription" };
        descriptionTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand"));
        descriptionButton.GestureRecognizers.Add(descriptionTap);
        descriptionButton.Children.Add(new Image
        {
            Margin = new Thickness(0, 0, 0, 0),
            BackgroundColor = (Color)FindStaticResource("colorTransparent"),
            Source = ImageSource.FromFile("ts_resulttrainseat_help_icon.png"),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = 16,
            WidthRequest = 16,
        });
        descriptionButton.Children.Add(new Label
        {
            Margin = new Thickness(0, 0, 0, 0),
            Style = (Style)FindStaticResource("browserLabel"),
            Text = "アイコンの説明",
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
        });
        descriptionArea.Children.Add(descriptionButton);
        contentGrid.Children.Add(descriptionArea);

        var listUnderLine = new BoxView
        {
            HeightRequest = 0.5,
            Margin = new Thickness(0, 5, 0, 10),
            Color = (Color)FindStaticResource("colorWhite"),
            Style = (Style)FindStaticResource("contents105UnderLineBoxGray"),
        };
        Grid.SetRow(listUnderLine, 3);
        Grid.SetColumnSpan(listUnderLine, 3);
        contentGrid.Children.Add(listUnderLine);

        // 号車一覧
        var routeTrainList = new SfListView
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            AutoFitMode = AutoFitMode.DynamicHeight,
            CachingStrategy = CachingStrategy.RecycleTemplate,
            SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple,
            ItemTemplate = new DataTemplate(CreateRouteTrainTemplate),
        };
        Grid.SetRow(routeTrainList, 4);
        Grid.SetColumn(routeTrainList, 1);
        routeTrainList.SetBinding(SfListView.ItemsSourceProperty, new Binding("EntScreenData.RouteTrains"));
        contentGrid.Children.Add(routeTrainList);

        // 終点側の方面表示
        var endDirectionArea = new StackLayout { Spacing = 6 };
        Grid.SetRow(endDirectionArea, 5);
        Grid.SetColumn(endDirectionArea, 1);
        endDirectionArea.Children.Add(CreateDirectionFrame("EntScreenData.JekiCd", "{0}方面", new Thickness(20, 15, 20, 30), stringToBool));
        contentGrid.Children.Add(endDirectionArea);

        mainGrid.Children.Add(contentGrid);
        root.Children.Add(mainGrid);
        Content = root;
    }

    /// <summary>
    /// 方面表示枠の生成
    /// </summary>
    private Frame CreateDirectionFrame(string path, string stringFormat, Thickness margin, IValueConverter stringToBool)
    {
        var frame = new Frame
        {
            CornerRadius = 15,
            Margin = margin,
            Style = (Style)FindStaticResource("grayFrame"),
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Padding = new Thickness(18, 3, 18, 3),
            BorderColor = (Color)FindStaticResource("colorCustomThickGray"),
        };

        // When the bound code, passed through the converter, matches "False", the border turns
        // transparent. The label below hides on the same converted value, so the frame leaves no
        // empty outline.
        var noDirectionTrigger = new DataTrigger(typeof(Frame))
        {
            Binding = new Binding(path, converter: stringToBool),
            Value = "False",
        };
        noDirectionTrigger.Setters.Add(new Setter
        {
            Property = Microsoft.Maui.Controls.Frame.BorderColorProperty,
            Value = FindStaticResource("colorTransparent"),
        });
        frame.Triggers.Add(noDirectionTrigger);

        var directionLabel = new Label
        {
            MinimumHeightRequest = 30,
            Style = (Style)FindStaticResource("contentsLabelSmallGray"),
            TextColor = (Color)FindStaticResource("colorCustomThickGray"),
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center,
        };
        // The format wraps the bound value, so a code of "X" with "{0}方面↑" displays "X方面↑".
        directionLabel.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
        directionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(path, converter: stringToBool));
        frame.Content = directionLabel;

        return frame;
    }

    /// <summary>
    /// 画面またはアプリケーションのリソースを取得
    /// </summary>
    private object FindStaticResource(string key)
    {
        // Page-level resources win over application resources with the same key.
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }
        // Throwing surfaces a mistyped or missing key at page construction rather than yielding a
        // null style or color.
        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }
}
