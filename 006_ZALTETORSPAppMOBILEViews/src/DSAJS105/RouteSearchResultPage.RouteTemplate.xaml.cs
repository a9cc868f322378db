/*
 * Builds in code the control template for one route search result card: a header, the stations
 * passed, a route information area with ticket and browser actions, and a handling message. The
 * template factory looks up styles, converters and colors in the page resources first and falls
 * back to the application resources. Displayed values bind through the templated parent's
 * BindingContext, so each card shows its own route item. The ticket and browser commands instead
 * bind to the BindingContext of the element named "Parent", which is where the commands are taken
 * from rather than the item.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105;

public partial class RouteSearchResultPage
{
    public RouteSearchResultPage()
    {
        // Runs before RegisterCodeTemplates because the template factory reads this.Resources and
        // calls FindByName("Parent"), and both need the loaded XAML.
        this.InitializeComponent();

        RegisterCodeTemplates();
    }

    /// <summary>
    /// Builds the template of one route search result.
    /// </summary>
    private ControlTemplate CreateRouteTemplate()
    {
        // The lambda runs each time the template is applied, so every result card gets its own new
        // element tree, and the resource and "Parent" lookups happen at that moment.
        return new ControlTemplate(() =>
        {
            // A key found in the page dictionary wins. Otherwise the application dictionary's
            // indexer is used, and it throws if the key is in neither dictionary.
            object Resource(string key) =>
                this.Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];

            // Relative to TemplatedParent, a path such as "BindingContext.NumOfTransfers" reads
            // NumOfTransfers from the BindingContext of the control that uses this template. The
            // converter runs before stringFormat is applied.
            Binding TemplateBinding(string path, IValueConverter converter = null, string stringFormat = null) =>
                new Binding(path, converter: converter, stringFormat: stringFormat, source: RelativeBindingSource.TemplatedParent);

            // Commands bind to this element's BindingContext, while their parameters and all
            // displayed data come from the item.
            var parent = this.FindByName("Parent");

            var routeFrame = new Frame();
            routeFrame.Style = (Style)Resource("contents105FrameRoute");

            var routeStack = new StackLayout();
            routeStack.Style = (Style)Resource("contents105StackVertical");

            // Departure/arrival, time required and number of transfers
            var headerGrid = new Grid
            {
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
            };
            // Three equal star columns give each header label one third of the row width.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var departureArrivalLabel = new CustomLabel();
            Grid.SetColumn(departureArrivalLabel, 0);
            departureArrivalLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            // Visibility comes from the same DepartureAndArrival string passed through the
            // stringToBool resource converter, and the text is bound to it separately.
            departureArrivalLabel.SetBinding(VisualElement.IsVisibleProperty,
                TemplateBinding("BindingContext.DepartureAndArrival", (IValueConverter)Resource("stringToBool")));
            departureArrivalLabel.Style = (Style)Resource("contents105LabelMediumBlackCenter");
            departureArrivalLabel.SetBinding(Label.TextProperty, TemplateBinding("BindingContext.DepartureAndArrival"));
            headerGrid.Children.Add(departureArrivalLabel);

            var timeRequiredLabel = new CustomLabel();
            Grid.SetColumn(timeRequiredLabel, 1);
            timeRequiredLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            timeRequiredLabel.Style = (Style)Resource("contentsLabelSmallBlack");
            timeRequiredLabel.SetBinding(Label.TextProperty,
                TemplateBinding("BindingContext.TimeRequiredForHour", (IValueConverter)Resource("timeRequiredFormatConv"), "（{0}）"));
            headerGrid.Children.Add(timeRequiredLabel);

            var transfersLabel = new CustomLabel();
            Grid.SetColumn(transfersLabel, 2);
            transfersLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            transfersLabel.SetBinding(VisualElement.IsVisibleProperty, TemplateBinding("BindingContext.IsVisiableNumOfTransfers"));
            transfersLabel.Style = (Style)Resource("contentsLabelSmallBlack");
            // Only the middle span is bound, so the bold fixed text around the transfer count
            // stays the same while the count updates.
            var transfersText = new FormattedString();
            transfersText.Spans.Add(new Span { FontAttributes = FontAttributes.Bold, Text = "乗換" });
            var transfersCountSpan = new Span { FontAttributes = FontAttributes.None };
            transfersCountSpan.SetBinding(Span.TextProperty, TemplateBinding("BindingContext.NumOfTransfers"));
            transfersText.Spans.Add(transfersCountSpan);
            transfersText.Spans.Add(new Span { FontAttributes = FontAttributes.Bold, Text = "回" });
            transfersLabel.FormattedText = transfersText;
            headerGrid.Children.Add(transfersLabel);

            routeStack.Children.Add(headerGrid);

            // Stations passed
            var viaInformationView = new TrainViaInfomationView();
            // The view receives the whole route item as its own BindingContext, so its bindings
            // resolve against the item directly.
            viaInformationView.SetBinding(BindableObject.BindingContextProperty, TemplateBinding("BindingContext"));
            routeStack.Children.Add(viaInformationView);

            // Route information area
            var routeInformationStack = new StackLayout();
            routeInformationStack.SetBinding(VisualElement.IsVisibleProperty, TemplateBinding("BindingContext.IsVisiableRouteInformationArea"));
            routeInformationStack.Style = (Style)Resource("contents105StackVertical");

            var underLine = new BoxView { Margin = new Thickness(0, 10, 0, 10) };
            underLine.Style = (Style)Resource("contents105UnderLineBoxGray");
            routeInformationStack.Children.Add(underLine);

            var lineInformationView = new ContentView();
            // The item supplies a ready-made view, and it is shown here as the content.
            lineInformationView.SetBinding(ContentView.ContentProperty, TemplateBinding("BindingContext.RosenJouhouEriaView"));
            routeInformationStack.Children.Add(lineInformationView);

            // No rows or columns are defined, so the ticket button and the inactive frame share
            // cell 0,0. Their separate visibility flags decide which one is seen.
            var ticketGrid = new Grid
            {
                ColumnSpacing = 6,
                RowSpacing = 6,
            };

            var ticketButton = new Button { Padding = new Thickness(12) };
            // The command comes from "Parent", and the parameter is the route item, so the handler
            // knows which route was tapped.
            ticketButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.TicketCommand", source: parent));
            ticketButton.SetBinding(Button.CommandParameterProperty, TemplateBinding("BindingContext"));
            ticketButton.SetBinding(VisualElement.IsVisibleProperty, TemplateBinding("BindingContext.IsVisiableTicket"));
            ticketButton.Style = (Style)Resource("footerButtonBgGreen");
            ticketButton.SetBinding(Button.TextProperty, TemplateBinding("BindingContext.ProceedToTicketText"));
            ticketGrid.Children.Add(ticketButton);

            // This frame appears in the button's place and shows the same ProceedToTicketText, but
            // on gray and with no command.
            var inactiveTicketFrame = new Frame { Padding = new Thickness(8) };
            inactiveTicketFrame.BackgroundColor = (Color)Resource("colorCustomGray");
            inactiveTicketFrame.BorderColor = (Color)Resource("colorTransparent");
            inactiveTicketFrame.CornerRadius = 20f;
            inactiveTicketFrame.HasShadow = false;
            inactiveTicketFrame.SetBinding(VisualElement.IsVisibleProperty, TemplateBinding("BindingContext.IsDisActiveBtnTicket"));

            var inactiveTicketLabel = new Label { HorizontalOptions = LayoutOptions.Center };
            inactiveTicketLabel.Style = (Style)Resource("contentsLabelMediumWhite");
            inactiveTicketLabel.SetBinding(Label.TextProperty, TemplateBinding("BindingContext.ProceedToTicketText"));
            inactiveTicketFrame.Content = inactiveTicketLabel;
            ticketGrid.Children.Add(inactiveTicketFrame);

            routeInformationStack.Children.Add(ticketGrid);

            // Launch browser area
            var launchBrowserStack = new StackLayout();
            // This stack is nested in routeInformationStack, so it stays hidden whenever
            // IsVisiableRouteInformationArea is false, whatever IsLaunchBrowser says.
            launchBrowserStack.SetBinding(VisualElement.IsVisibleProperty, TemplateBinding("BindingContext.IsLaunchBrowser"));
            launchBrowserStack.Style = (Style)Resource("contents105StackVertical");

            var launchBrowserLabel = new Label();
            launchBrowserLabel.Style = (Style)Resource("contents105LabelPink");
            launchBrowserLabel.Text = "この経路はえきねっとモバイルアプリでは取扱いできません。\nブラウザを起動しますか？";
            launchBrowserStack.Children.Add(launchBrowserLabel);

            var launchBrowserButton = new Button();
            // It shares ExecuteCommand with other callers, so the handler tells this action apart
            // by the fixed "btnLaunchBrowser" parameter, not by the route item.
            launchBrowserButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteCommand", source: parent));
            launchBrowserButton.CommandParameter = "btnLaunchBrowser";
            launchBrowserButton.Style = (Style)Resource("contents105ButtonPink");
            launchBrowserButton.Text = "ブラウザを起動する";
            launchBrowserStack.Children.Add(launchBrowserButton);

            routeInformationStack.Children.Add(launchBrowserStack);
            routeStack.Children.Add(routeInformationStack);

            // Handling message
            var handlingMessageFrame = new Frame();
            // The frame is added to routeStack directly, outside the route information area, so it
            // can be shown even when that area is hidden.
            handlingMessageFrame.SetBinding(VisualElement.IsVisibleProperty, TemplateBinding("BindingContext.IsVisiableHandleMessageButton"));
            handlingMessageFrame.Style = (Style)Resource("contents105FrameHandlingMessage");

            var handlingMessageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            handlingMessageLabel.Style = (Style)Resource("contentsLabelMediumWhite");
            handlingMessageLabel.SetBinding(Label.TextProperty, TemplateBinding("BindingContext.HandleMessageText"));
            handlingMessageFrame.Content = handlingMessageLabel;
            routeStack.Children.Add(handlingMessageFrame);

            // The outer frame with the filled stack is the root that the template returns for each
            // result.
            routeFrame.Content = routeStack;
            return routeFrame;
        });
    }
}
