/*
 * Builds, in code, the control template for one ticket card: a train header, a ticket frame and a
 * seat frame stacked vertically. Data-driven elements bind through the templated parent's
 * BindingContext, so the card reads its train, station, time, ticket-kind and facility values from
 * whatever object the templated control carries. Data triggers keyed on FacilityIconType switch
 * the facility icon, name and caption labels, using the two static lookup tables. Styles and
 * colors come from GetResource, which searches page resources first and then application
 * resources.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS302;
using Mopups.Pages;
using Microsoft.Maui.Graphics;
using System.Net.Http.Json;
using System.Runtime.Serialization.Json;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS302;

/// <summary>
/// 発券情報リンクページ
/// </summary>
public partial class IDiInformationLinkPage : ContentPageBase
{
    #region private変数
    private int _previousSelectedCarouselViewPosition;  //前回選択されていたカルーセルビューの位置

    /// <summary>
    /// 設備種別ごとのアイコン
    /// </summary>
    private static readonly (string Value, string File)[] FacilityIcons =
    {
        ("Green", "icon.png"),
        ("GreenTrainDesk", "icon.png"),
        ("Reserved", "equipment_type.png"),
        ("ReservedTrainDesk", "equipment_type.png"),
        ("GranClass", "granclass.png"),
        ("GranClassSeat", "granclass.png"),
        ("PremiumGreen", "ts_resulttrainseatspec_pgreen_icon.png"),
        ("Unreserved", "jibun.png"),
    };

    /// <summary>
    /// 設備種別ごとの表示名
    /// </summary>
    private static readonly (string Value, string Text)[] FacilityNames =
    {
        ("Green", "グリーン"),
        ("GreenTrainDesk", "グリーン"),
        ("Reserved", "指定席"),
        ("ReservedTrainDesk", "指定席"),
        ("GranClass", "グランクラス"),
        ("GranClassSeat", "グランクラス"),
        ("PremiumGreen", "プレミアムグリーン"),
        ("Unreserved", "自由席"),
    };
    #endregion

    #region テンプレート

    /// <summary>
    /// 乗車券情報のテンプレートを生成する
    /// </summary>
    private ControlTemplate CreateTicketTemplate()
    {
        // The factory lambda runs each time the template is applied, so every templated control
        // gets its own element tree. That is why the helper builders are called inside the lambda
        // rather than once.
        return new ControlTemplate(() =>
        {
            var root = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 10),
                Orientation = StackOrientation.Vertical,
                Spacing = 6,
            };
            // The order of these calls sets the top-to-bottom order on screen: header, ticket
            // details, then seat area.
            root.Children.Add(CreateTrainHeader());
            root.Children.Add(CreateTicketFrame());
            root.Children.Add(CreateSeatFrame());
            return root;
        });
    }

    /// <summary>
    /// 列車名ヘッダー
    /// </summary>
    private View CreateTrainHeader()
    {
        var header = new StackLayout
        {
            BackgroundColor = GetResource<Color>("colorCustomGainsboro"),
            Spacing = 0,
            Style = GetResource<Style>("contents105StackHorizontal"),
        };

        // The two star columns split the title width 2:1 between the large train name and the
        // smaller train type name.
        var titleGrid = new Grid
        {
            Padding = new Thickness(10, 14, 10, 14),
            ColumnSpacing = 5,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                new ColumnDefinition(GridLength.Star),
            },
        };
        Grid.SetRow(titleGrid, 1);
        Grid.SetColumn(titleGrid, 2);

        var trainName = new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 22,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = GetResource<Style>("contentsLabelLargeBlack"),
        };
        Grid.SetColumn(trainName, 0);
        // The source is the templated parent, so the path starts with BindingContext to reach that
        // control's data object. If there is no context or no TrainName, the label shows nothing.
        trainName.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.TrainName"));
        titleGrid.Children.Add(trainName);

        // EndAndExpand pushes the 14pt type name to the bottom of its cell, so it lines up under
        // the baseline area of the 22pt train name beside it.
        var trainTypeName = new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 14,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Style = GetResource<Style>("contentsLabelSmallBlack"),
            VerticalOptions = LayoutOptions.EndAndExpand,
        };
        Grid.SetColumn(trainTypeName, 1);
        trainTypeName.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.TrainTypeName"));
        titleGrid.Children.Add(trainTypeName);

        header.Children.Add(titleGrid);
        return header;
    }

    /// <summary>
    /// 乗車券枠
    /// </summary>
    private View CreateTicketFrame()
    {
        var frame = new Frame
        {
            Margin = new Thickness(0, 4, 0, 4),
            Style = GetResource<Style>("ticketFrameStyle"),
        };
        var content = new StackLayout { Spacing = 6 };

        // 券種
        var kippuGrid = new Grid
        {
            ColumnSpacing = 6,
            IsVisible = false,
            RowSpacing = 6,
            Style = GetResource<Style>("ticketKippuAreaStyle"),
        };
        // The ticket-kind row starts hidden. It is shown only while the bound KippuKbn matches
        // "2"; any other value, or none, keeps it hidden.
        kippuGrid.Triggers.Add(CreateDataTrigger(typeof(Grid), "BindingContext.KippuKbn", "2", VisualElement.IsVisibleProperty, true));

        // The badge text is fixed and only becomes visible together with its parent grid.
        var kippuKbnFrame = new Frame
        {
            Style = GetResource<Style>("ticketKippuKbnFrameStyle"),
            Content = new CustomLabel
            {
                FontAutoScalingEnabled = false,
                Style = GetResource<Style>("ticketKippuKbnStyle"),
                Text = "新幹線eチケット",
            },
        };
        Grid.SetRow(kippuKbnFrame, 0);
        Grid.SetColumn(kippuKbnFrame, 1);
        kippuGrid.Children.Add(kippuKbnFrame);

        var kippuName = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 14,
            Style = GetResource<Style>("ticketKippuNameStyle"),
        };
        Grid.SetRow(kippuName, 0);
        Grid.SetColumn(kippuName, 2);
        // The ticket name shares row 0 with the badge and sits in the next column to its right.
        kippuName.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.KippuName"));
        kippuGrid.Children.Add(kippuName);
        content.Children.Add(kippuGrid);

        // 区間
        var sectionGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
            Style = GetResource<Style>("ticketSectionAreaStyle"),
        };

        // Departure station, arrow and arrival station occupy columns 0, 1 and 2 of one row, all
        // at 22pt.
        var departEki = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 22,
            Style = GetResource<Style>("ticketEkiNameStyle"),
        };
        Grid.SetColumn(departEki, 0);
        departEki.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.DepartEkiName"));
        sectionGrid.Children.Add(departEki);

        var arrow = new Label
        {
            FontAutoScalingEnabled = false,
            FontSize = 22,
            Style = GetResource<Style>("ticketEkiNameStyle"),
            Text = "→",
        };
        Grid.SetColumn(arrow, 1);
        sectionGrid.Children.Add(arrow);

        var arrivalEki = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 22,
            Style = GetResource<Style>("ticketEkiNameStyle"),
        };
        Grid.SetColumn(arrivalEki, 2);
        arrivalEki.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.ArrivalEkiName"));
        sectionGrid.Children.Add(arrivalEki);
        content.Children.Add(sectionGrid);

        // 日時
        var dateTimeBand = new StackLayout
        {
            Spacing = 6,
            Style = GetResource<Style>("ticketDateTimeBandAreaStyle"),
        };
        var dateTimeTextArea = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Style = GetResource<Style>("ticketDateTimeTextAreaStyle"),
        };
        // Column 6 is left empty as a gap between the date and the departure time. Columns 0 to 5
        // alternate bound values with fixed unit texts, 7 to 8 hold the departure time, 9 the
        // tilde, and 10 to 11 the arrival time.
        var dateTimeGrid = new Grid { Style = GetResource<Style>("limitedExpressTicketGridStyle") };
        // Year, Month and Day are read as separate members of DeraptDateTime, each printed with no
        // format, for example Month 7 gives "7".
        dateTimeGrid.Children.Add(CreateDateTimeValueLabel(0, "BindingContext.DeraptDateTime.Year"));
        dateTimeGrid.Children.Add(CreateDateTimeTextLabel(1, "年"));
        dateTimeGrid.Children.Add(CreateDateTimeValueLabel(2, "BindingContext.DeraptDateTime.Month"));
        dateTimeGrid.Children.Add(CreateDateTimeTextLabel(3, "月"));
        dateTimeGrid.Children.Add(CreateDateTimeValueLabel(4, "BindingContext.DeraptDateTime.Day"));
        dateTimeGrid.Children.Add(CreateDateTimeTextLabel(5, "日"));
        // The whole DeraptDateTime is formatted with {0:HH:mm}, a 24-hour clock, so a 14:05:30
        // departure shows "14:05".
        dateTimeGrid.Children.Add(CreateDateTimeValueLabel(7, "BindingContext.DeraptDateTime", "{0:HH:mm}"));
        dateTimeGrid.Children.Add(CreateDateTimeTextLabel(8, "出発"));

        var fromSymbol = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 14,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Style = GetResource<Style>("ticketTimeFromSymbolStyle"),
            Text = "～",
        };
        Grid.SetColumn(fromSymbol, 9);
        dateTimeGrid.Children.Add(fromSymbol);

        // Only the time of arrival is shown, in the same HH:mm format. The arrival date never
        // appears on the card.
        dateTimeGrid.Children.Add(CreateDateTimeValueLabel(10, "BindingContext.ArrivalDateTime", "{0:HH:mm}"));
        dateTimeGrid.Children.Add(CreateDateTimeTextLabel(11, "到着"));

        dateTimeTextArea.Children.Add(dateTimeGrid);
        dateTimeBand.Children.Add(dateTimeTextArea);
        content.Children.Add(dateTimeBand);

        // 設備
        var facilityArea = new StackLayout
        {
            Margin = new Thickness(30, 9, 30, 9),
            Spacing = 10,
            Style = GetResource<Style>("contents105StackHorizontal"),
        };

        var facilityIcon = new Image();
        // One trigger is added per table entry. Because the keys are distinct, at most one trigger
        // matches at a time. Each ImageSource is created once, when the template builds this
        // element.
        foreach (var (value, file) in FacilityIcons)
        {
            facilityIcon.Triggers.Add(CreateDataTrigger(typeof(Image), "BindingContext.FacilityIconType", value, Image.SourceProperty, ImageSource.FromFile(file)));
        }
        facilityArea.Children.Add(facilityIcon);

        var facilityTextArea = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Style = GetResource<Style>("contents105StackVertical"),
        };

        var facilityName = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            VerticalOptions = LayoutOptions.Center,
        };
        // Same pattern as the icon: one trigger per entry sets the label text for the matching
        // type.
        foreach (var (value, text) in FacilityNames)
        {
            facilityName.Triggers.Add(CreateDataTrigger(typeof(CustomLabel), "BindingContext.FacilityIconType", value, Label.TextProperty, text));
        }
        facilityTextArea.Children.Add(facilityName);

        var noDrinkLabel = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            IsVisible = false,
            Style = GetResource<Style>("contentsLabelCaptionBlack"),
            Text = "飲料・軽食なし",
            VerticalOptions = LayoutOptions.Center,
        };
        // The "no drinks or snacks" caption shows only for "GranClassSeat", not for plain
        // "GranClass".
        noDrinkLabel.Triggers.Add(CreateDataTrigger(typeof(CustomLabel), "BindingContext.FacilityIconType", "GranClassSeat", VisualElement.IsVisibleProperty, true));
        facilityTextArea.Children.Add(noDrinkLabel);

        var trainDeskLabel = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            IsVisible = false,
            Style = GetResource<Style>("contentsLabelCaptionBlack"),
            Text = "TRAIN DESK",
            VerticalOptions = LayoutOptions.Center,
        };
        // The two triggers act as an OR: either train-desk type shows the caption. When neither
        // matches, visibility returns to the initial false.
        trainDeskLabel.Triggers.Add(CreateDataTrigger(typeof(CustomLabel), "BindingContext.FacilityIconType", "GreenTrainDesk", VisualElement.IsVisibleProperty, true));
        trainDeskLabel.Triggers.Add(CreateDataTrigger(typeof(CustomLabel), "BindingContext.FacilityIconType", "ReservedTrainDesk", VisualElement.IsVisibleProperty, true));
        facilityTextArea.Children.Add(trainDeskLabel);

        facilityArea.Children.Add(facilityTextArea);
        content.Children.Add(facilityArea);

        frame.Content = content;
        return frame;
    }

    /// <summary>
    /// 座席表示枠
    /// </summary>
    private View CreateSeatFrame()
    {
        // Holds a view supplied by the data object together with a separator bar under it.
        var frame = new Frame { Style = GetResource<Style>("content302FrameReservation") };
        var content = new StackLayout { Style = GetResource<Style>("contents105StackVertical") };

        var seatView = new ContentView { Padding = new Thickness(3) };
        // Content is bound rather than built here, so the data object's SeatView decides what seat
        // layout appears. If it is null, the padded area stays empty.
        seatView.SetBinding(ContentView.ContentProperty, CreateTemplateBinding("BindingContext.SeatView"));
        content.Children.Add(seatView);

        // A 5-unit bar using the same gainsboro resource as the train header.
        var separator = new BoxView
        {
            HeightRequest = 5,
            Color = GetResource<Color>("colorCustomGainsboro"),
        };
        content.Children.Add(separator);

        frame.Content = content;
        return frame;
    }

    /// <summary>
    /// 日時の値ラベル
    /// </summary>
    private CustomLabel CreateDateTimeValueLabel(int column, string path, string? stringFormat = null)
    {
        // Value labels are 17pt and centered in their column. The style may override the look, but
        // the column comes from the caller.
        var label = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 17,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Style = GetResource<Style>("ticketDateTimeValueStyle"),
        };
        Grid.SetColumn(label, column);
        // A null stringFormat means the bound value is shown through its plain string conversion.
        label.SetBinding(Label.TextProperty, CreateTemplateBinding(path, stringFormat));
        return label;
    }

    /// <summary>
    /// 日時の文言ラベル
    /// </summary>
    private CustomLabel CreateDateTimeTextLabel(int column, string text)
    {
        // Unit texts are fixed strings with no binding. Only their column position varies.
        var label = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Style = GetResource<Style>("ticketDateTimeTextStyle"),
            Text = text,
        };
        Grid.SetColumn(label, column);
        return label;
    }

    /// <summary>
    /// テンプレート親へのバインディング
    /// </summary>
    private static Binding CreateTemplateBinding(string path, string? stringFormat)
    {
        // TemplatedParent resolves against the control the template is applied to, not against the
        // element's own BindingContext. Paths must therefore start with BindingContext to reach
        // the data.
        return new Binding(path, stringFormat: stringFormat, source: RelativeBindingSource.TemplatedParent);
    }

    /// <summary>
    /// データトリガー
    /// </summary>
    private static DataTrigger CreateDataTrigger(Type targetType, string path, string value, BindableProperty property, object propertyValue)
    {
        // The setter applies while the bound value equals Value. When the value stops matching,
        // the property falls back to what it was before. targetType must match the type of the
        // element the trigger is attached to.
        return new DataTrigger(targetType)
        {
            Binding = CreateTemplateBinding(path),
            Value = value,
            Setters = { new Setter { Property = property, Value = propertyValue } },
        };
    }

    /// <summary>
    /// リソースの取得
    /// </summary>
    private T? GetResource<T>(string key) where T : class
    {
        // Page resources win over application resources with the same key. The `?? false` treats a
        // missing Application.Current as not found. The same out variable receives the second
        // lookup's result.
        if (Resources.TryGetValue(key, out var value) || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
        {
            // A resource found under the key but of another type yields null here, just like a
            // missing key. Callers pass that null straight into Style or color properties.
            return value as T;
        }

        return null;
    }
    #endregion
}
