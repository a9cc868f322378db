/*
 * Builds one list row, a ViewCell, entirely in C#, for a ticket list. The row holds a train ticket
 * block, an express ticket block, a no-ticket message and a service message, and each is shown or
 * hidden by a boolean binding on the row's item. ExpressTicketTemplate creates a
 * TicketCellTemplate tied to itself and calls LoadDataTemplate, which assembles nested
 * StackLayouts and Grids from the top down and returns the finished cell. Colors and styles are
 * resolved once, while the cell is built, by FindResource, which searches the owning view and its
 * ancestors before the application resources. Text and visibility bind to the row item, while the
 * gate-guide link binds to a command on the BindingContext of the element named "rootView".
 */
#pragma warning disable

using Microsoft.Extensions.Configuration;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS611;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611.DataTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpressTicketTemplate : ContentView
    {
        /// <summary>
        /// チケットエリア1行分のテンプレート（乗車券QR表示画面の一覧が使う）
        /// </summary>
        internal object LoadTicketAreaTemplate() => new TicketCellTemplate(this).LoadDataTemplate();

        /// <summary>
        /// Holds only the owner reference and creates every control anew on each LoadDataTemplate
        /// call, so two cells built from it never share a control instance.
        /// </summary>
        private sealed class TicketCellTemplate
        {
            /// <summary>
            /// The view whose parent chain FindResource searches and whose name scope supplies
            /// "rootView" for the gate-guide command; both uses check for null, so a null owner
            /// falls back to application resources and a null command source.
            /// </summary>
            private readonly ExpressTicketTemplate owner;

            internal TicketCellTemplate(ExpressTicketTemplate owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Assembles the row top-down: rootLayout gets four sibling blocks in fixed order
            /// (train, express, no-ticket message, service message), each with its own visibility
            /// binding, so more than one can show at once if the item sets several flags true. Each
            /// control is configured, then added to its parent; the finished tree becomes the
            /// cell's View only at the end.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                // Each cell gets its own name scope because the same names are registered for
                // every cell built; in a shared scope the second row's registrations would clash
                // with the first.
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);

                var rootLayout = new StackLayout
                {
                    Spacing = 6,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // SetValue stores the resource value found now, not a dynamic resource reference,
                // so changing that dictionary entry later does not reach cells already built; the
                // same holds for every FindResource call below.
                rootLayout.SetValue(VisualElement.BackgroundProperty, FindResource("colorCustom#F0F5F4"));

                // Train ticket
                var trainLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Spacing = 6,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The whole train block, including the QR number and the gate-guide link, follows
                // the item's IsVisibleTrain.
                trainLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleTrain"));

                // A centered horizontal line with zero spacing, so the validity text sits directly
                // after the departure date with no gap other than what the strings contain.
                var dateLayout = new StackLayout
                {
                    Margin = new Thickness(0, 8, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center
                };

                var departureDateLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                departureDateLabel.SetBinding(Label.TextProperty, new Binding("DepartureDate"));
                departureDateLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                dateLayout.Children.Add(departureDateLabel);

                var expirationDateLabel = new Label
                {
                    FontSize = 12,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    StyleId = "TicketExpirationDateLabel"
                };
                // Registered under the same string as its StyleId so lookups through the cell's
                // name scope can reach it; the other named controls below follow the same pairing.
                nameScope.RegisterName("TicketExpirationDateLabel", expirationDateLabel);
                // The StringFormat wraps the bound number, so TermOfValidity = 3 shows "から3日間有効",
                // read as a continuation of the date label before it.
                expirationDateLabel.SetBinding(Label.TextProperty, new Binding("TermOfValidity", stringFormat: "から{0}日間有効"));
                expirationDateLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                dateLayout.Children.Add(expirationDateLabel);
                trainLayout.Children.Add(dateLayout);

                // Station line for the train ticket; the 8 side margins inset it from the row
                // edges.
                var stationGrid = new Grid
                {
                    Margin = new Thickness(8, 0, 8, 0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                // Two Star columns around an Auto column split the leftover width equally, keeping
                // the arrow centered whatever the name lengths. On a 375-wide row: 375 − 16
                // margins = 359, minus the arrow's 40 leaves 319, so each station gets 159.5.
                stationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                stationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                stationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                stationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // Starts the boarding-station name, bold at size 20, centered within the left Star
                // column.
                var boardingStationLabel = new CustomLabel
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Row 0 and column 0 are the defaults anyway; set explicitly so the column
                // placement reads the same as for the other two children.
                Grid.SetRow(boardingStationLabel, 0);
                Grid.SetColumn(boardingStationLabel, 0);
                boardingStationLabel.SetBinding(Label.TextProperty, new Binding("BoardingStation"));
                boardingStationLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                stationGrid.Children.Add(boardingStationLabel);

                // A 24×24 image with 8 on each side makes the Auto column exactly 40 wide.
                var stationArrowImage = new Image
                {
                    Margin = new Thickness(8, 0, 8, 0),
                    HeightRequest = 24,
                    Source = ImageSource.FromFile("arrow_forward.png"),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = 24
                };
                Grid.SetRow(stationArrowImage, 0);
                Grid.SetColumn(stationArrowImage, 1);
                // The style is applied after the initializer; locally set values such as the size
                // requests keep precedence over the style's setters.
                stationArrowImage.SetValue(VisualElement.StyleProperty, FindResource("contentsImage"));
                stationGrid.Children.Add(stationArrowImage);

                // Mirror of the boarding label, placed in the right Star column so both names get
                // equal width.
                var arrivalStationLabel = new CustomLabel
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(arrivalStationLabel, 0);
                Grid.SetColumn(arrivalStationLabel, 2);
                arrivalStationLabel.SetBinding(Label.TextProperty, new Binding("ArrivalStation"));
                arrivalStationLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                stationGrid.Children.Add(arrivalStationLabel);
                trainLayout.Children.Add(stationGrid);

                // Full-width band behind the passenger line; the inner layout below centers the
                // counts within it.
                var passengerArea = new StackLayout
                {
                    Margin = new Thickness(0, 8, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center
                };
                // The band's color comes from the resource chain, like the text colors throughout.
                passengerArea.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorCustom#D4F2E9"));

                var passengerLayout = new StackLayout
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Start
                };

                // Caption box for the adult count. HeightRequest 14 plus vertical margins 9 and 9
                // gives this line a height of 32, and the count labels reuse the 9/9 margins so
                // text and boxes line up.
                var adultFrame = new Frame
                {
                    Margin = new Thickness(0, 9, 0, 9),
                    Padding = new Thickness(0),
                    CornerRadius = 0,
                    HasShadow = false,
                    HeightRequest = 14
                };
                adultFrame.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorTransparent"));
                // The border color comes from the same resource as the text, and CornerRadius 0
                // makes the box square.
                adultFrame.SetValue(Microsoft.Maui.Controls.Frame.BorderColorProperty, FindResource("colorCustom#222222"));
                var adultCaptionLabel = new Label
                {
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "おとな",
                    VerticalTextAlignment = TextAlignment.Center
                };
                adultCaptionLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                adultFrame.Content = adultCaptionLabel;
                passengerLayout.Children.Add(adultFrame);

                // Left margin 6 separates the count from its caption box.
                var adultNumLabel = new Label
                {
                    Margin = new Thickness(6, 9, 0, 9),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleId = "AdultNumLabel"
                };
                nameScope.RegisterName("AdultNumLabel", adultNumLabel);
                // AdultNum = 2 shows as "2人"; the child count uses the same format.
                adultNumLabel.SetBinding(Label.TextProperty, new Binding("AdultNum", stringFormat: "{0}人"));
                adultNumLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                passengerLayout.Children.Add(adultNumLabel);

                // Left margin 14 opens a visible gap between the adult count and the child group;
                // otherwise it matches the adult box.
                var childFrame = new Frame
                {
                    Margin = new Thickness(14, 9, 0, 9),
                    Padding = new Thickness(0),
                    CornerRadius = 0,
                    HasShadow = false,
                    HeightRequest = 14
                };
                childFrame.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorTransparent"));
                childFrame.SetValue(Microsoft.Maui.Controls.Frame.BorderColorProperty, FindResource("colorCustom#222222"));
                var childCaptionLabel = new Label
                {
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "こども",
                    VerticalTextAlignment = TextAlignment.Center
                };
                childCaptionLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                childFrame.Content = childCaptionLabel;
                passengerLayout.Children.Add(childFrame);

                // The child count sits 6 to the right of its caption box, with the same vertical
                // margins as the adult count.
                var childNumLabel = new Label
                {
                    Margin = new Thickness(6, 9, 0, 9),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleId = "ChildNumLabel"
                };
                nameScope.RegisterName("ChildNumLabel", childNumLabel);
                childNumLabel.SetBinding(Label.TextProperty, new Binding("ChildNum", stringFormat: "{0}人"));
                childNumLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                passengerLayout.Children.Add(childNumLabel);

                // Transfer count follows the passenger counts on the same line, 12 to the right of
                // the child count.
                var transferNumLabel = new Label
                {
                    Margin = new Thickness(12, 9, 0, 9),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleId = "TransferNumLabel"
                };
                nameScope.RegisterName("TransferNumLabel", transferNumLabel);
                // TransferNum = 1 shows as "乗換1回".
                transferNumLabel.SetBinding(Label.TextProperty, new Binding("TransferNum", stringFormat: "乗換{0}回"));
                transferNumLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                passengerLayout.Children.Add(transferNumLabel);
                passengerArea.Children.Add(passengerLayout);
                trainLayout.Children.Add(passengerArea);

                // Starts visible; only the trigger below hides it, so its visibility isn't bound
                // directly like the other blocks.
                var qrTicketLayout = new StackLayout
                {
                    Margin = new Thickness(0, 8, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.Center,
                    IsVisible = true,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center
                };
                // The trigger watches the item's IsVisibleQrTicketNum and applies its setter while
                // the value matches "False". When the value stops matching, the setter is reverted
                // and the layout returns to the initial IsVisible = true.
                var qrTicketTrigger = new DataTrigger(typeof(StackLayout))
                {
                    Binding = new Binding("IsVisibleQrTicketNum"),
                    Value = "False"
                };
                qrTicketTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
                qrTicketLayout.Triggers.Add(qrTicketTrigger);

                // Fixed caption "QRチケット番号" in front of the bound number; it hides together with
                // the number when the trigger fires.
                var qrTicketCaptionLabel = new Label
                {
                    Margin = new Thickness(0),
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "QRチケット番号",
                    VerticalTextAlignment = TextAlignment.Center
                };
                qrTicketCaptionLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                qrTicketLayout.Children.Add(qrTicketCaptionLabel);

                var qrTicketCodeLabel = new Label
                {
                    Margin = new Thickness(8, 0, 0, 0),
                    FontSize = 11,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleId = "QRTicketCodeLabel"
                };
                // Bound without a format, so the QR ticket number shows exactly as the item
                // supplies it, 8 to the right of the caption.
                nameScope.RegisterName("QRTicketCodeLabel", qrTicketCodeLabel);
                qrTicketCodeLabel.SetBinding(Label.TextProperty, new Binding("QrTicketNum"));
                qrTicketCodeLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                qrTicketLayout.Children.Add(qrTicketCodeLabel);
                trainLayout.Children.Add(qrTicketLayout);

                // EndAndExpand with a right margin of 16 pushes the icon and link to the right
                // edge of the train block.
                var linkButtonArea = new StackLayout
                {
                    Margin = new Thickness(0, 10, 16, 10),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    StyleId = "LinkButtonAreaStackLayout"
                };
                // Registered so the link area can be found through the cell's name scope.
                nameScope.RegisterName("LinkButtonAreaStackLayout", linkButtonArea);

                // Info icon placed before the link text, 20 high; no width request is set.
                var infoIconImage = new Image
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Source = ImageSource.FromFile("i_icon.png")
                };
                infoIconImage.SetValue(VisualElement.StyleProperty, FindResource("contentsImage"));
                linkButtonArea.Children.Add(infoIconImage);

                // Underlined fixed text acting as a link; tapping it is handled by the recognizer
                // attached below.
                var gateGuideLabel = new Label
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    BackgroundColor = Colors.Transparent,
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "QRチケットでの改札の通り方",
                    TextDecorations = TextDecorations.Underline,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The "browserLabel" style is applied after the initializer, whose explicit values
                // keep precedence over the style's setters.
                gateGuideLabel.SetValue(VisualElement.StyleProperty, FindResource("browserLabel"));
                var gateGuideTap = new TapGestureRecognizer();
                // The command comes from the BindingContext of whatever element the owner's name
                // scope holds as "rootView", not from the row item, so the tap reaches logic above
                // the list. With no owner the binding source is null.
                gateGuideTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.BtnQrTicketGuideCommand", source: owner?.FindByName("rootView")));
                // The "." path passes the row's own item as the parameter, so the command receives
                // the ticket whose link was tapped.
                gateGuideTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                gateGuideLabel.GestureRecognizers.Add(gateGuideTap);
                linkButtonArea.Children.Add(gateGuideLabel);
                trainLayout.Children.Add(linkButtonArea);
                rootLayout.Children.Add(trainLayout);

                // Express ticket
                var expressLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0),
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The express block follows IsVisibleExpress independently of the train block's
                // flag.
                expressLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleExpress"));

                // Ticket type on its own centered line at the top of the express block.
                var ticketTypeLabel = new Label
                {
                    Margin = new Thickness(0, 8, 0, 0),
                    FontSize = 13,
                    HorizontalOptions = LayoutOptions.Center
                };
                ticketTypeLabel.SetBinding(Label.TextProperty, new Binding("TicketType"));
                ticketTypeLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                expressLayout.Children.Add(ticketTypeLabel);

                // Same equal-Star, centered-arrow scheme as the train stations. Here the arrow is
                // 16 wide with no margin, so the Auto column is 16, and a top margin of 8
                // separates the line from the ticket type.
                var expressStationGrid = new Grid
                {
                    Margin = new Thickness(8, 8, 8, 0),
                    Padding = new Thickness(0),
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                expressStationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                expressStationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                expressStationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                expressStationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // Bold size-16 departure name, smaller than the train ticket's size-20 station
                // names.
                var departureStationLabel = new CustomLabel
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(departureStationLabel, 0);
                Grid.SetColumn(departureStationLabel, 0);
                // Bound to TicketHatuEkiNm; the right-hand label below binds TicketChakuEkiNm.
                departureStationLabel.SetBinding(Label.TextProperty, new Binding("TicketHatuEkiNm"));
                departureStationLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                expressStationGrid.Children.Add(departureStationLabel);

                // No margin and a 16×16 size keep the arrow column narrow.
                var expressArrowImage = new Image
                {
                    HeightRequest = 16,
                    Source = ImageSource.FromFile("arrow_forward.png"),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = 16
                };
                Grid.SetRow(expressArrowImage, 0);
                Grid.SetColumn(expressArrowImage, 1);
                expressArrowImage.SetValue(VisualElement.StyleProperty, FindResource("contentsImage"));
                expressStationGrid.Children.Add(expressArrowImage);

                var destinationStationLabel = new CustomLabel
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(destinationStationLabel, 0);
                Grid.SetColumn(destinationStationLabel, 2);
                destinationStationLabel.SetBinding(Label.TextProperty, new Binding("TicketChakuEkiNm"));
                destinationStationLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                expressStationGrid.Children.Add(destinationStationLabel);
                expressLayout.Children.Add(expressStationGrid);

                // Colored band holding the departure date and time on the left and the train name
                // on the right.
                var departureArea = new StackLayout
                {
                    Margin = new Thickness(0, 8, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0
                };
                departureArea.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorCustom#D4F2E9"));

                // Padding of 40 on both sides insets the band's content; seatArea below uses the
                // same 40 margins so the two lines align.
                var departureGrid = new Grid
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(40, 4, 40, 4),
                    ColumnSpacing = 0,
                    RowSpacing = 6,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // One Star row. Column 0 is Auto, sized to the date/time group, and column 1 is
                // Star, taking the rest for the train name.
                departureGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                departureGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                departureGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // No Grid.SetColumn call, so this group stays in the default column 0.
                var departureTimeLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };

                // Right margin 4 separates the date from the time.
                var hatsuDateLabel = new Label
                {
                    Margin = new Thickness(0, 0, 4, 0),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                hatsuDateLabel.SetBinding(Label.TextProperty, new Binding("HatsuDate"));
                hatsuDateLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                departureTimeLayout.Children.Add(hatsuDateLabel);

                var hatsuTimeLabel = new Label
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The "{0:HH:mm}" format gives 24-hour time, so a DateTime at 2:05 pm shows as
                // 14:05.
                hatsuTimeLabel.SetBinding(Label.TextProperty, new Binding("HatsuTime", stringFormat: "{0:HH:mm}"));
                hatsuTimeLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                departureTimeLayout.Children.Add(hatsuTimeLabel);

                // The fixed "発" suffix, one size smaller than the date and time, closes the
                // departure group.
                var departureSuffixLabel = new Label
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    Text = "発",
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                departureSuffixLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                departureTimeLayout.Children.Add(departureSuffixLabel);
                departureGrid.Children.Add(departureTimeLayout);

                var trainNameLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The train name goes to the Star column; its label aligns text to the End,
                // pressing the name against the band's right padding.
                Grid.SetColumn(trainNameLayout, 1);

                var trainNameLabel = new CustomLabel
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                trainNameLabel.SetBinding(Label.TextProperty, new Binding("TrainNm"));
                trainNameLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                trainNameLayout.Children.Add(trainNameLabel);
                departureGrid.Children.Add(trainNameLayout);
                departureArea.Children.Add(departureGrid);
                expressLayout.Children.Add(departureArea);

                // Margins 40 on the sides match departureGrid's horizontal padding, so the
                // facility and seat columns line up under the date and the train name.
                var seatArea = new StackLayout
                {
                    Margin = new Thickness(40, 4.5, 40, 8.5),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                // This group expands into whatever width the fixed 90-wide seat group leaves.
                var facilityLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                // A fixed 16×16 icon slot whose source comes only from the binding below.
                var facilityIconImage = new Image
                {
                    Margin = new Thickness(0),
                    HeightRequest = 16,
                    WidthRequest = 16
                };
                // Whatever the item exposes as FacilityIconType is used as the image source; no
                // converter is given here.
                facilityIconImage.SetBinding(Image.SourceProperty, new Binding("FacilityIconType"));
                facilityLayout.Children.Add(facilityIconImage);

                // Left margin 4 separates the facility text from the icon; the text stacks
                // vertically beneath the name.
                var facilityTextLayout = new StackLayout
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                var facilityNameLabel = new CustomLabel
                {
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                facilityNameLabel.SetBinding(Label.TextProperty, new Binding("FacilityName"));
                facilityNameLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                facilityTextLayout.Children.Add(facilityNameLabel);

                // A second facility line, shown only when GranClassSeatIsVisible is true, in the
                // "colorDarkGray" resource instead of the standard text color.
                var granClassSeatLabel = new CustomLabel
                {
                    FontSize = 14,
                    VerticalOptions = LayoutOptions.Center
                };
                granClassSeatLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("GranClassSeatIsVisible"));
                granClassSeatLabel.SetBinding(Label.TextProperty, new Binding("GranClassSeatFacility"));
                granClassSeatLabel.SetValue(Label.TextColorProperty, FindResource("colorDarkGray"));
                facilityTextLayout.Children.Add(granClassSeatLabel);
                facilityLayout.Children.Add(facilityTextLayout);
                seatArea.Children.Add(facilityLayout);

                // WidthRequest 90 reserves space at the right for car, row and seat; the facility
                // group gets the remaining width.
                var seatNumberLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    WidthRequest = 90
                };

                // EndAndExpand lets this first label absorb spare width inside the 90, pushing all
                // three labels to the right edge; the next two use plain End.
                var carNumberLabel = new CustomLabel
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Gosha, Bango and Seki are shown side by side with zero spacing, so any separator
                // between them has to come from the bound values.
                carNumberLabel.SetBinding(Label.TextProperty, new Binding("Gosha"));
                carNumberLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                seatNumberLayout.Children.Add(carNumberLabel);

                var rowNumberLabel = new CustomLabel
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                rowNumberLabel.SetBinding(Label.TextProperty, new Binding("Bango"));
                rowNumberLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                seatNumberLayout.Children.Add(rowNumberLabel);

                var seatLabel = new CustomLabel
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0, 0, 0, 0),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                seatLabel.SetBinding(Label.TextProperty, new Binding("Seki"));
                seatLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                seatNumberLayout.Children.Add(seatLabel);
                seatArea.Children.Add(seatNumberLayout);
                expressLayout.Children.Add(seatArea);
                rootLayout.Children.Add(expressLayout);

                // No ticket message
                var messageLayout = new StackLayout
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Spacing = 0
                };
                // White background for the message block, visible when IsVisibleMessage is true.
                messageLayout.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorWhite"));
                messageLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleMessage"));

                // Fixed text saying no express tickets are currently held; only its visibility
                // depends on the item.
                var noTicketLabel = new CustomLabel
                {
                    Margin = new Thickness(0, 8, 0, 0),
                    Padding = new Thickness(0),
                    FontSize = 12,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "現在、お持ちの特急券はありません",
                    VerticalOptions = LayoutOptions.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                noTicketLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                messageLayout.Children.Add(noTicketLabel);
                rootLayout.Children.Add(messageLayout);

                // Service message
                var serviceMessageLayout = new StackLayout
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Spacing = 0
                };
                serviceMessageLayout.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorWhite"));
                // Visibility and text both come from the item: IsVisibleGsWebOpMessage and
                // GsWebOpMessageText.
                serviceMessageLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleGsWebOpMessage"));

                // WidthRequest 343 is combined with FillAndExpand; the text is centered and may be
                // any length the item supplies.
                var serviceMessageLabel = new CustomLabel
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    WidthRequest = 343,
                    Padding = new Thickness(0),
                    FontSize = 12,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                serviceMessageLabel.SetBinding(Label.TextProperty, new Binding("GsWebOpMessageText"));
                serviceMessageLabel.SetValue(Label.TextColorProperty, FindResource("colorCustom#222222"));
                serviceMessageLayout.Children.Add(serviceMessageLabel);
                rootLayout.Children.Add(serviceMessageLayout);

                // The tree is attached to the cell only after all four blocks are complete, and
                // the cell is what the caller receives.
                cell.View = rootLayout;
                return cell;
            }

            /// <summary>
            /// Resolves a resource key by walking from owner up through each Parent and taking the
            /// first match. A key defined on both an ancestor and the application resolves to the
            /// ancestor's value.
            /// </summary>
            private object FindResource(string key)
            {
                // A null owner skips the loop entirely and goes straight to the application
                // lookup; the chain is whatever owner's parents are when the cell is built.
                for (Element element = owner; element != null; element = element.Parent)
                {
                    // Elements in the chain that are not VisualElements are passed over, since the
                    // Resources dictionary is read only through VisualElement here.
                    if (element is VisualElement visual && visual.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }
                // The fallback uses the indexer instead of TryGetValue, so a key found nowhere
                // throws instead of returning null. A null Application.Current fails here as well.
                return Application.Current.Resources[key];
            }
        }
    }
}
