/*
 * Builds, in code, the control template for one IC card link entry. The top row is a header with
 * seat values, a ticket status badge and a personnel badge. Below it is a combo box of IC cards, a
 * display row with a "▼" arrow and underline, and a card image. CreateICCardLinkTemplate wraps
 * CreateICCardLinkContent in a ControlTemplate, so every templated control gets its own freshly
 * built tree. Most bindings come from CreateTemplateBinding and resolve against the templated
 * parent's BindingContext. The badge visibility instead binds to the passed parentReference, and
 * the personnel badge and card image bind to the combo box's SelectedItem. Colours and styles come
 * from GetTemplateResource, which checks page resources first and then application resources.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS302;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Layouts;
using Mopups.Services;
using Syncfusion.Maui.Inputs;
using System.Drawing;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS302;
public partial class IDiInformationLinkPage : ContentPageBase
{
    /// <summary>
    /// One path shared by the status frame triggers and the status labels; it reads TicketStatus
    /// from the templated control's BindingContext.
    /// </summary>
    private const string TicketStatusPath = "BindingContext.TicketStatus";

    /// <summary>
    /// The factory lambda runs on each template application and captures parentReference, which
    /// becomes the explicit binding source for the status badge's visibility.
    /// </summary>
    private ControlTemplate CreateICCardLinkTemplate(object parentReference)
    {
        return new ControlTemplate(() => CreateICCardLinkContent(parentReference));
    }

    private Frame CreateICCardLinkContent(object parentReference)
    {
        // Created before anything else because the personnel labels and the card image bind to its
        // SelectedItem before it is configured and placed in the layout.
        var iCCardList = new SfComboBox();

        var frame = new Frame { Margin = new Thickness(0), Padding = new Thickness(0), HasShadow = false };
        frame.SetValue(VisualElement.BackgroundColorProperty, GetTemplateResource("colorWhite"));
        // The frame carries its own name scope, so the name registered for the combo box is
        // resolvable within this template instance only.
        var nameScope = new NameScope();
        NameScope.SetNameScope(frame, nameScope);

        var content = new StackLayout { Spacing = 6 };

        var headerGrid = new Grid
        {
            Padding = new Thickness(10, 9, 10, 9),
            ColumnSpacing = 6,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 6,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        headerGrid.SetValue(VisualElement.BackgroundColorProperty, GetTemplateResource("colorCustomBubbles"));
        headerGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        // Columns split 3:1:1, so the seat grid gets three fifths of the width and each badge one
        // fifth; cardGrid repeats the same split so its image lines up under the personnel badge.
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3, GridUnitType.Star)));
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

        // Car, row and seat numbers
        var seatGrid = new Grid { ColumnSpacing = 0, HorizontalOptions = LayoutOptions.Start };
        // Six star columns alternate value and caption; the widths sum to 15, so the first value
        // column gets 1.6/15 of the seat grid's width.
        foreach (var width in new[] { 1.6, 2.5, 4, 1.5, 1.5, 4 })
        {
            seatGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(width, GridUnitType.Star)));
        }
        // Add(view, column) places each label in row 0 of the given column, value and caption side
        // by side.
        seatGrid.Add(CreateSeatValueLabel("BindingContext.GoshaNo"), 0);
        seatGrid.Add(CreateSeatCaptionLabel("号車"), 1);
        seatGrid.Add(CreateSeatValueLabel("BindingContext.BlockNo"), 2);
        seatGrid.Add(CreateSeatCaptionLabel("番"), 3);
        seatGrid.Add(CreateSeatValueLabel("BindingContext.Retsu"), 4);
        seatGrid.Add(CreateSeatCaptionLabel("席"), 5);
        headerGrid.Add(seatGrid, 0);

        // Ticket status badge
        var statusFrame = new Frame();
        // Visibility comes from parentReference's BindingContext, not from the templated parent
        // like the rest of the badge.
        statusFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.EntScreenData.IsVisibleTicketStatus", source: parentReference));
        // A new style is built on the shared base so the status triggers apply to this frame only.
        var statusStyle = new Style(typeof(Frame)) { BasedOn = (Style)GetTemplateResource("content302FrameStatusBase") };
        // NotEntered gets its own colour, while the other four statuses share one colour.
        statusStyle.Triggers.Add(CreateStatusFrameTrigger("NotEntered", "colorCustomLimeGreen"));
        statusStyle.Triggers.Add(CreateStatusFrameTrigger("Entered", "colorCustomLivelyPurpleRed"));
        statusStyle.Triggers.Add(CreateStatusFrameTrigger("Participated", "colorCustomLivelyPurpleRed"));
        statusStyle.Triggers.Add(CreateStatusFrameTrigger("Issued", "colorCustomLivelyPurpleRed"));
        statusStyle.Triggers.Add(CreateStatusFrameTrigger("Refunded", "colorCustomLivelyPurpleRed"));
        // A TicketStatus of "Hide" sets the frame's IsVisible to false through the style.
        var hideTrigger = new DataTrigger(typeof(Frame)) { Binding = CreateTemplateBinding(TicketStatusPath), Value = "Hide" };
        hideTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
        statusStyle.Triggers.Add(hideTrigger);
        statusFrame.Style = statusStyle;

        var statusBaseStyle = (Style)GetTemplateResource("contentsLabelSmallWhite");
        var statusLabels = new StackLayout { Spacing = 6 };
        // Each label starts hidden and appears only when TicketStatus matches one of its values;
        // "Entered" and "Participated" share one label. Any other status, including "Hide", shows
        // none. The lambda gives every trigger a separate Binding instance.
        statusLabels.Add(CreateVisibleOnValueLabel("未入場", statusBaseStyle, () => CreateTemplateBinding(TicketStatusPath), "NotEntered"));
        statusLabels.Add(CreateVisibleOnValueLabel("入場済み", statusBaseStyle, () => CreateTemplateBinding(TicketStatusPath), "Entered", "Participated"));
        statusLabels.Add(CreateVisibleOnValueLabel("発券済み", statusBaseStyle, () => CreateTemplateBinding(TicketStatusPath), "Issued"));
        statusLabels.Add(CreateVisibleOnValueLabel("払戻設定済", statusBaseStyle, () => CreateTemplateBinding(TicketStatusPath), "Refunded"));
        statusFrame.Content = statusLabels;
        headerGrid.Add(statusFrame, 1);

        // Adult / child badge
        var personnelFrame = new Frame();
        personnelFrame.SetValue(VisualElement.StyleProperty, GetTemplateResource("content302FramePersonnelGray"));
        var personnelBaseStyle = (Style)GetTemplateResource("contentsLabelSmallBlack");
        var personnelLabels = new StackLayout { Spacing = 6 };
        // A JininKbn of "1" shows the first label and "2" the second; any other value, or no
        // selection, leaves both hidden.
        personnelLabels.Add(CreateVisibleOnValueLabel("おとな", personnelBaseStyle, () => new Binding("SelectedItem.JininKbn", source: iCCardList), "1"));
        personnelLabels.Add(CreateVisibleOnValueLabel("こども", personnelBaseStyle, () => new Binding("SelectedItem.JininKbn", source: iCCardList), "2"));
        personnelFrame.Content = personnelLabels;
        headerGrid.Add(personnelFrame, 2);

        content.Add(headerGrid);

        // IC card selection
        var cardGrid = new Grid
        {
            Padding = new Thickness(10, 0, 10, 0),
            ColumnSpacing = 6,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 6,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        cardGrid.SetValue(VisualElement.BackgroundColorProperty, GetTemplateResource("colorWhite"));
        cardGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        cardGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3, GridUnitType.Star)));
        cardGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        cardGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

        ((INameScope)nameScope).RegisterName("CmdICCardList", iCCardList);
        iCCardList.StyleId = "CmdICCardList";
        iCCardList.SetValue(SfComboBox.DropDownBackgroundProperty, GetTemplateResource("colorWhite"));
        Grid.SetColumnSpan(iCCardList, 2);
        iCCardList.Margin = new Thickness(0, 0, 0, 10);
        // Items show their DisplayText, and SelectedValue yields ICCardNo.
        iCCardList.DisplayMemberPath = "DisplayText";
        iCCardList.HeightRequest = 40;
        iCCardList.IsClearButtonVisible = false;
        // The list's enabled state, items and drop-down height all come from the templated
        // parent's BindingContext.
        iCCardList.SetBinding(VisualElement.IsEnabledProperty, CreateTemplateBinding("BindingContext.IsEnabledICCardList"));
        iCCardList.SetBinding(SfComboBox.ItemsSourceProperty, CreateTemplateBinding("BindingContext.ICCardList"));
        iCCardList.SetBinding(SfComboBox.MaxDropDownHeightProperty, CreateTemplateBinding("BindingContext.ICCardListHeight", BindingMode.TwoWay));
        // With TwoWay mode, a user selection is written back to SelectedICCardItemValue, and a
        // change there updates the combo box.
        iCCardList.SetBinding(SfComboBox.SelectedItemProperty, CreateTemplateBinding("BindingContext.SelectedICCardItemValue", BindingMode.TwoWay));
        iCCardList.SelectedValuePath = "ICCardNo";
        iCCardList.SetValue(VisualElement.StyleProperty, GetTemplateResource("enableChangeComboBox"));
        cardGrid.Add(iCCardList);

        // Added without a column, like the combo box, so both occupy row 0 across columns 0–1;
        // because it is added later, it is layered above the combo box.
        var selectedValue = new StackLayout
        {
            Margin = new Thickness(0, 0, 0, 10),
            Padding = new Thickness(0, 0, 0, 5),
            HeightRequest = 40,
            IsVisible = true,
            Spacing = 5,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        Grid.SetColumnSpan(selectedValue, 2);
        selectedValue.SetValue(VisualElement.BackgroundProperty, GetTemplateResource("colorWhite"));

        var selectedValueGrid = new Grid { Margin = new Thickness(5, 0), VerticalOptions = LayoutOptions.EndAndExpand };
        selectedValueGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        selectedValueGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        selectedValueGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

        var selectedValueLabel = new Label
        {
            FontSize = 14,
            HorizontalTextAlignment = TextAlignment.Start,
            LineBreakMode = LineBreakMode.TailTruncation,
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        // TwoWay, so the displayed text follows SelectValueText on the BindingContext.
        selectedValueLabel.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.SelectValueText", BindingMode.TwoWay));
        selectedValueLabel.SetValue(Label.TextColorProperty, GetTemplateResource("colorBlack"));
        selectedValueGrid.Add(selectedValueLabel, 0);

        var arrowLabel = new Label
        {
            FontSize = 14,
            HorizontalOptions = LayoutOptions.End,
            Text = "▼",
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        arrowLabel.SetValue(Label.TextColorProperty, GetTemplateResource("colorBlack"));
        selectedValueGrid.Add(arrowLabel, 1);
        selectedValue.Add(selectedValueGrid);

        // A 1-unit-high BoxView drawn under the text row acts as the underline.
        var underline = new BoxView { HeightRequest = 1, VerticalOptions = LayoutOptions.Center };
        underline.SetValue(VisualElement.BackgroundColorProperty, GetTemplateResource("colorGray"));
        selectedValue.Add(underline);
        cardGrid.Add(selectedValue);

        var cardImage = new Microsoft.Maui.Controls.Image { HorizontalOptions = LayoutOptions.CenterAndExpand };
        // The image source follows the selected item's ICCardImageFileName and changes whenever
        // the selection changes.
        cardImage.SetBinding(Microsoft.Maui.Controls.Image.SourceProperty, new Binding("SelectedItem.ICCardImageFileName", source: iCCardList));
        cardImage.SetValue(VisualElement.StyleProperty, GetTemplateResource("contents402ImageSuica"));
        cardGrid.Add(cardImage, 2);

        content.Add(cardGrid);
        frame.Content = content;
        return frame;
    }

    /// <summary>
    /// Value labels bind their text through the templated parent, so they show the BindingContext
    /// values named by path.
    /// </summary>
    private CustomLabel CreateSeatValueLabel(string path)
    {
        var label = new CustomLabel
        {
            Margin = new Thickness(0, 0, 0, 5),
            FontAutoScalingEnabled = false,
            FontSize = 17,
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        label.SetValue(VisualElement.StyleProperty, GetTemplateResource("contents202LabelMediumBlackBold"));
        label.SetBinding(Label.TextProperty, CreateTemplateBinding(path));
        return label;
    }

    /// <summary>
    /// Caption labels carry fixed text and no binding.
    /// </summary>
    private Label CreateSeatCaptionLabel(string text)
    {
        var label = new Label
        {
            FontSize = 13,
            FontAutoScalingEnabled = false,
            HorizontalOptions = LayoutOptions.EndAndExpand
        };
        label.SetValue(VisualElement.StyleProperty, GetTemplateResource("contents202LabelCaptionBlackBold"));
        label.Text = text;
        return label;
    }

    /// <summary>
    /// When TicketStatus equals status, both the border and the background take the same resource
    /// colour.
    /// </summary>
    private DataTrigger CreateStatusFrameTrigger(string status, string colorKey)
    {
        var trigger = new DataTrigger(typeof(Frame)) { Binding = CreateTemplateBinding(TicketStatusPath), Value = status };
        trigger.Setters.Add(new Setter { Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = GetTemplateResource(colorKey) });
        trigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetTemplateResource(colorKey) });
        return trigger;
    }

    /// <summary>
    /// The label is hidden by default, and each value adds a trigger that shows it when the bound
    /// value equals that value. With no values, the label never appears. createBinding is called
    /// once per trigger so no Binding instance is shared.
    /// </summary>
    private static CustomLabel CreateVisibleOnValueLabel(string text, Style basedOn, Func<BindingBase> createBinding, params string[] values)
    {
        var label = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 14,
            HorizontalOptions = LayoutOptions.Center,
            IsVisible = false,
            Text = text
        };
        var style = new Style(typeof(CustomLabel)) { BasedOn = basedOn };
        foreach (var value in values)
        {
            var trigger = new DataTrigger(typeof(CustomLabel)) { Binding = createBinding(), Value = value };
            trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            style.Triggers.Add(trigger);
        }
        label.Style = style;
        return label;
    }

    /// <summary>
    /// The source is RelativeBindingSource.TemplatedParent, so paths start at the templated
    /// control, for example "BindingContext.TicketStatus".
    /// </summary>
    private static Binding CreateTemplateBinding(string path, BindingMode mode = BindingMode.Default)
    {
        return new Binding(path, mode, source: RelativeBindingSource.TemplatedParent);
    }

    /// <summary>
    /// Page resources take precedence over application resources. A missing key returns null, which
    /// the callers pass on as a null colour or a null style base.
    /// </summary>
    private object GetTemplateResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }
}
