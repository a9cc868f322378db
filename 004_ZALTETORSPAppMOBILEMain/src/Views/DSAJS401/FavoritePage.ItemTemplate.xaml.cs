/*
 * Gives the favourites page its back-button handling and builds, entirely in code, the list cell
 * that shows one favourite. FavoriteItemTemplate holds the page so it can look up the element
 * named Parent and search the page's resources. LoadDataTemplate composes a three-column row (sort
 * icon, details, buttons) plus a divider, and binds every changing value to properties of the row
 * item. The active button frames route taps through bindings on that page element's BindingContext
 * and pass the item's ListIndex. Resource lookups fall back from the page to the application.
 */
using System;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using CustomLabel = ZALTETOR.SPApp.MOBILE.Common.CustomLabel;
using TouchEffect = ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects.TouchEffect;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS401;

/// <summary>
/// お気に入り画面クラス
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FavoritePage : ContentPageBase
{
    #region 定数
    // 定数

    #endregion

    #region フィールド
    // フィールド

    #endregion

    #region プロパティ
    // プロパティ

    #endregion

    #region コンストラクタ
    // コンストラクタ

    #endregion

    #region イベント
    #endregion

    #region メソッド

    #region オーバーライド
    /// <summary>
    /// 戻るボタン押下時
    /// </summary>
    /// <returns></returns>
    protected override bool OnBackButtonPressed()
    {
        // The command is awaited on a thread-pool task instead of here, because this override must
        // return a bool synchronously, so the press is reported as handled before the command
        // finishes.
        Task.Run(async () =>
        {
            await OnBackButtonCommand();
        });
        // Returning true marks the press as handled, which suppresses the platform's default back
        // navigation for it.
        return true;
    }
    #endregion

    #endregion

    #region データテンプレート
    /// <summary>
    /// お気に入り一覧の明細テンプレート
    /// </summary>
    private sealed class FavoriteItemTemplate
    {
        /// <summary>
        /// Owning page, used for the Parent lookup and as the first resource dictionary searched.
        /// </summary>
        private readonly FavoritePage page;

        internal FavoriteItemTemplate(FavoritePage page)
        {
            this.page = page;
        }

        /// <summary>
        /// 明細セルを生成する
        /// </summary>
        /// <returns></returns>
        internal object LoadDataTemplate()
        {
            // Looked up once per cell; the active button bindings use it as their source, so their
            // command paths resolve against this page element rather than against the row item.
            object commandSource = page.FindByName("Parent");

            // 並び替えアイコン
            var sortImage = new Image
            {
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = ImageSource.FromFile("toolba_notice_list.png"),
            };
            // The attached row value has no effect while the image's parent is a StackLayout
            // rather than a Grid.
            Grid.SetRow(sortImage, 0);
            SetResource(sortImage, VisualElement.BackgroundColorProperty, "colorTransparent");
            // Bound to the item's IsVisableSort, so rows whose item reports false keep an empty
            // first column.
            sortImage.SetBinding(VisualElement.IsVisibleProperty, "IsVisableSort");

            var sortLayout = new StackLayout
            {
                Margin = new Thickness(0),
                Spacing = 6,
            };
            // Places the sort icon in column 0 of rowGrid, the 0.1-star column.
            Grid.SetColumn(sortLayout, 0);
            sortLayout.Children.Add(sortImage);

            // お気に入り名
            var favoriteNameLabel = new CustomLabel
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            SetResource(favoriteNameLabel, VisualElement.StyleProperty, "contentsLabelMediumBlack");
            favoriteNameLabel.SetBinding(Label.TextProperty, "FavoriteName");

            var favoriteNameGrid = new Grid
            {
                Margin = new Thickness(0),
                ColumnSpacing = 6,
                RowSpacing = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            // With a single row, the star weight 30 has nothing to be weighed against, so it only
            // marks the row as proportional.
            favoriteNameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30, GridUnitType.Star) });
            favoriteNameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            favoriteNameGrid.Children.Add(favoriteNameLabel);

            // 列車名・号数
            var trainLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            SetResource(trainLabel, VisualElement.StyleProperty, "contentsLabelSmallBlack");
            trainLabel.SetBinding(Label.TextProperty, "TrainNameAndNum");

            var trainLayout = new StackLayout
            {
                Margin = new Thickness(15, 5, 0, 5),
                Spacing = 6,
            };
            trainLayout.Children.Add(trainLabel);

            // 駅名
            var stationLabel = new CustomLabel
            {
                Margin = new Thickness(15, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            SetResource(stationLabel, VisualElement.StyleProperty, "contents202LabelMediumBlackBold");
            stationLabel.SetBinding(Label.TextProperty, "StationName");

            var stationGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
            };
            // Unlike the name grid, the station row has a fixed height of 30 device-independent
            // units.
            stationGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            stationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            stationGrid.Children.Add(stationLabel);

            // 発着時刻
            var departureSpan = new Span();
            departureSpan.SetBinding(Span.TextProperty, "DepartureTime");
            // The three spans render as one line, for example DepartureTime 10:00 and ArrivalTime
            // 12:30 show as 10:00→12:30; only the outer two change with the item.
            var arrowSpan = new Span { Text = "→" };
            var arrivalSpan = new Span();
            arrivalSpan.SetBinding(Span.TextProperty, "ArrivalTime");

            var timeLabel = new CustomLabel
            {
                Margin = new Thickness(15, 0, 0, 0),
            };
            Grid.SetRow(timeLabel, 0);
            Grid.SetColumn(timeLabel, 0);
            // Spans all three columns (Star, Auto, Star) of timeGrid, so the single label gets the
            // whole width.
            Grid.SetColumnSpan(timeLabel, 3);
            SetResource(timeLabel, VisualElement.StyleProperty, "contentsLabelSmallBlack");
            var timeText = new FormattedString();
            timeText.Spans.Add(departureSpan);
            timeText.Spans.Add(arrowSpan);
            timeText.Spans.Add(arrivalSpan);
            timeLabel.FormattedText = timeText;

            var timeGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
            };
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            timeGrid.Children.Add(timeLabel);

            // 座席種別
            var seatTypeIcon = new Image
            {
                Margin = new Thickness(15, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
            };
            seatTypeIcon.SetBinding(Image.SourceProperty, "SeatTypeIcon");

            var seatTypeNameLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.Start,
            };
            SetResource(seatTypeNameLabel, VisualElement.StyleProperty, "contentsLabelCaptionBlack");
            seatTypeNameLabel.SetBinding(Label.TextProperty, "SeatTypeName");

            var seatTypeCommentLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.Start,
            };
            // The comment line is hidden when the item's IsVisibleSeatTypeComment is false,
            // leaving only the seat type name beside the icon.
            seatTypeCommentLabel.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSeatTypeComment");
            SetResource(seatTypeCommentLabel, VisualElement.StyleProperty, "contentsLabelCaptionBlack");
            seatTypeCommentLabel.SetBinding(Label.TextProperty, "SeatTypeComment");

            var seatTypeTextLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 6,
            };
            seatTypeTextLayout.Children.Add(seatTypeNameLabel);
            seatTypeTextLayout.Children.Add(seatTypeCommentLabel);

            var seatTypeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 1,
            };
            SetResource(seatTypeLayout, VisualElement.StyleProperty, "stackLayoutVCenter");
            seatTypeLayout.Children.Add(seatTypeIcon);
            seatTypeLayout.Children.Add(seatTypeTextLayout);

            // 人数
            var numberOfPeopleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            SetResource(numberOfPeopleLabel, VisualElement.StyleProperty, "contentsLabelCaptionBlack");
            numberOfPeopleLabel.SetBinding(Label.TextProperty, "NumberOfPeople");

            var numberOfPeopleLayout = new StackLayout
            {
                Margin = new Thickness(15, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
            };
            SetResource(numberOfPeopleLayout, VisualElement.StyleProperty, "stackLayoutVCenter");
            numberOfPeopleLayout.Children.Add(numberOfPeopleLabel);

            // 明細情報
            var detailLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // Middle column of rowGrid, the 0.7-star one.
            Grid.SetColumn(detailLayout, 1);
            SetResource(detailLayout, VisualElement.BackgroundColorProperty, "colorWhite");
            detailLayout.Children.Add(favoriteNameGrid);
            detailLayout.Children.Add(trainLayout);
            detailLayout.Children.Add(stationGrid);
            detailLayout.Children.Add(timeGrid);
            detailLayout.Children.Add(seatTypeLayout);
            detailLayout.Children.Add(numberOfPeopleLayout);

            // ボタン（活性）
            var buyQuicklyActiveFrame = CreateButtonFrame("colorCustomGreen", "content401GreenLabelForButton", "クイック申込");
            // Tapping invokes the page element's BindingContext.BuyQuicklyButtonClickedCommand
            // with the item's ListIndex as parameter; the detail button below works the same way
            // with DetailButtonClickedCommand.
            AddTapCommand(buyQuicklyActiveFrame, commandSource, "BindingContext.BuyQuicklyButtonClickedCommand");
            var detailActiveFrame = CreateButtonFrame("colorCustomGreen", "content401GreenLabelForButton", "詳細確認");
            AddTapCommand(detailActiveFrame, commandSource, "BindingContext.DetailButtonClickedCommand");

            var activeButtonLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 20,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            Grid.SetColumn(activeButtonLayout, 2);
            // The active and inactive layouts share column 2 and are switched by two separate item
            // flags, IsVisableByeQuicklyActive and IsVisableByeQuicklyInactive, so which set shows
            // depends entirely on those two values.
            activeButtonLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisableByeQuicklyActive");
            activeButtonLayout.Children.Add(buyQuicklyActiveFrame);
            activeButtonLayout.Children.Add(detailActiveFrame);

            // ボタン（非活性）
            var buyQuicklyInactiveFrame = CreateButtonFrame("colorCustomDeepGray", "content401GrayLabelForButton", "クイック申込");
            var detailInactiveFrame = CreateButtonFrame("colorCustomDeepGray", "content401GrayLabelForButton", "詳細確認");

            var inactiveButtonLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 20,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            Grid.SetColumn(inactiveButtonLayout, 2);
            inactiveButtonLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisableByeQuicklyInactive");
            inactiveButtonLayout.Children.Add(buyQuicklyInactiveFrame);
            inactiveButtonLayout.Children.Add(detailInactiveFrame);

            // The top margin of 20 separates consecutive rows, and the right padding of 10 keeps
            // the buttons off the cell edge.
            var rowGrid = new Grid
            {
                Margin = new Thickness(0, 20, 0, 0),
                Padding = new Thickness(0, 0, 10, 0),
                ColumnSpacing = 0,
                RowSpacing = 0,
            };
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // Star weights 0.1, 0.7 and 0.5 total 1.3, so the columns take about 7.7%, 53.8% and
            // 38.5% of the width left after padding; for 390 units that is 30, 210 and 150.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            rowGrid.Children.Add(sortLayout);
            rowGrid.Children.Add(detailLayout);
            rowGrid.Children.Add(activeButtonLayout);
            // Both button layouts sit in the same cell; if both flags were true, the later-added
            // inactive one would be drawn on top.
            rowGrid.Children.Add(inactiveButtonLayout);

            // 区切り線
            var underLine = new BoxView
            {
                Margin = new Thickness(20, 0, 10, 10),
            };
            SetResource(underLine, VisualElement.StyleProperty, "contents105UnderLineBoxGray");

            var rootLayout = new StackLayout
            {
                Spacing = 6,
            };
            SetResource(rootLayout, VisualElement.BackgroundColorProperty, "colorWhite");
            rootLayout.Children.Add(rowGrid);
            rootLayout.Children.Add(underLine);

            // Each call returns a new ViewCell with its own control tree, so rows never share
            // views; the object return type matches the Func<object> a DataTemplate can be built
            // from.
            return new ViewCell
            {
                View = rootLayout,
            };
        }

        /// <summary>
        /// ボタン用フレームを生成する
        /// </summary>
        private Microsoft.Maui.Controls.Frame CreateButtonFrame(string borderColorKey, string labelStyleKey, string text)
        {
            // With zero frame padding, this 10-unit vertical margin is what gives the button its
            // height around the text.
            var label = new CustomLabel
            {
                Margin = new Thickness(0, 10, 0, 10),
            };
            SetResource(label, VisualElement.StyleProperty, labelStyleKey);
            label.Text = text;

            var frame = new Microsoft.Maui.Controls.Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = Colors.White,
                CornerRadius = 30f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // The attached TouchEffect colour is set directly to light gray on every button frame,
            // active or inactive alike.
            frame.SetValue(TouchEffect.ColorProperty, Colors.LightGray);
            // Only the border colour comes from resources; the fill stays white in both states.
            SetResource(frame, Microsoft.Maui.Controls.Frame.BorderColorProperty, borderColorKey);
            frame.Content = label;
            return frame;
        }

        /// <summary>
        /// フレームにタップ時のコマンドを設定する
        /// </summary>
        private static void AddTapCommand(Microsoft.Maui.Controls.Frame frame, object source, string commandPath)
        {
            // A new recognizer per frame: the command binding names an explicit source, while the
            // parameter binding names none, so ListIndex is read from the frame's own binding
            // context, the row item.
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: source));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, "ListIndex");
            frame.GestureRecognizers.Add(tapGesture);
        }

        /// <summary>
        /// リソースの値をプロパティに設定する
        /// </summary>
        private void SetResource(BindableObject target, BindableProperty property, string key)
        {
            // Whatever FindResource returns is written, null included, so a missing key writes
            // null rather than leaving the property untouched.
            target.SetValue(property, FindResource(key));
        }

        /// <summary>
        /// リソースを検索する
        /// </summary>
        private object FindResource(string key)
        {
            // Page resources take precedence: a key defined in both dictionaries yields the page's
            // value.
            if (page.Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // Application.Current is checked for null before the application dictionary is
            // searched.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            // Reached when neither dictionary holds the key.
            return null;
        }
    }
    #endregion
}
