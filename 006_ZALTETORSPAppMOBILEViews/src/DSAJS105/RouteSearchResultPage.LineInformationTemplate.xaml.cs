/*
 * Builds in code the view tree for one item of the route search result list. The tree is a
 * vertical stack holding status icons, a section-status banner, number and discount badges, route
 * and train names, a seat-reservation label and a facility area. Each data-driven value uses a
 * template binding from CreateTemplateBinding, so every item shows its own BindingContext. Styles,
 * texts and colours are resolved once through FindResource, which throws when a key is missing.
 * CreateSuspensionTrigger adds data triggers that replace the default resources while
 * SectionYusoStatus equals "1". Taps run the page view model's ExecuteCommand or call handlers on
 * root with the item as parameter.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105 {
    
    
    /// <summary>
    ///   検索経路結果画面
    /// </summary>
    public partial class RouteSearchResultPage : global::ZALTETOR.SPApp.MOBILE.Common.Base.ContentPageBase {
        private sealed partial class il {
            /// <summary>
            /// Returns the root StackLayout of the template. Children are added in display order,
            /// so reordering the Children.Add calls reorders the item on screen. Any missing
            /// resource key makes this method throw before a view is returned.
            /// </summary>
            internal object LoadDataTemplate() {
                StackLayout itemStack = new StackLayout();
                // Gives each created item its own name scope, so names inside one item cannot
                // clash with the page or with other items.
                global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(itemStack, new global::Microsoft.Maui.Controls.Internals.NameScope());
                itemStack.Margin = new Thickness(0, 0, 0, 10);
                itemStack.HorizontalOptions = LayoutOptions.FillAndExpand;
                itemStack.SetValue(VisualElement.StyleProperty, FindResource("contents105StackVertical"));

                // 遅延・運休アイコン
                Grid statusIconGrid = new Grid();
                // Thickness(0, 10) means 0 on the left and right and 10 on the top and bottom.
                statusIconGrid.Margin = new Thickness(0, 10);
                statusIconGrid.Padding = new Thickness(0);
                statusIconGrid.ColumnSpacing = 5;
                // This grid and sectionStatusStack bind to the same IsSectionYusoshogai flag, so
                // the icon row and the section banner always appear and disappear together.
                statusIconGrid.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsSectionYusoshogai"));
                statusIconGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                statusIconGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The Auto column sizes to the status icon, and the Star column takes the
                // remaining width for the departure-exceeded icon.
                statusIconGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                Border statusIconBorder = new Border();
                Grid.SetColumn(statusIconBorder, 0);
                statusIconBorder.SetValue(VisualElement.StyleProperty, FindResource("delayIconBorder"));
                // The trigger overrides the style set just above only while the item's
                // SectionYusoStatus equals "1". When the value changes back, the border returns to
                // the delayIconBorder style.
                statusIconBorder.Triggers.Add(CreateSuspensionTrigger(typeof(Border), VisualElement.StyleProperty, "suspensionIconBorder"));

                global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel statusIconLabel = new global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel();
                statusIconLabel.SetValue(VisualElement.StyleProperty, FindResource("yusoIconLabelBase"));
                statusIconLabel.SetValue(Label.TextProperty, FindResource("delayIconMessage"));
                // Same switch as for the border, applied to the label text, so the icon's style
                // and wording always change in step.
                statusIconLabel.Triggers.Add(CreateSuspensionTrigger(typeof(Label), Label.TextProperty, "suspensionIconMessage"));
                statusIconBorder.Content = statusIconLabel;
                statusIconGrid.Children.Add(statusIconBorder);

                // 出発時刻超過アイコン
                Border departureExceededBorder = new Border();
                Grid.SetColumn(departureExceededBorder, 1);
                // Start keeps the border at its natural width at the left of its Star column, next
                // to the status icon, instead of stretching across the row.
                departureExceededBorder.HorizontalOptions = LayoutOptions.Start;
                // Visible only when both this flag and the parent grid's IsSectionYusoshogai are
                // true, because a hidden grid hides its children.
                departureExceededBorder.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsVisibleDepartureTimeExceededIcon"));
                departureExceededBorder.SetValue(VisualElement.StyleProperty, FindResource("departureTimeExceededIconBorder"));

                global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel departureExceededLabel = new global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel();
                departureExceededLabel.SetValue(VisualElement.StyleProperty, FindResource("yusoIconLabelBase"));
                departureExceededLabel.SetValue(Label.TextProperty, FindResource("departureTimeExceededIconMessage"));
                // Sets the text colour directly after the style, so this value takes precedence
                // over any text colour the shared yusoIconLabelBase style supplies.
                departureExceededLabel.SetValue(Label.TextColorProperty, FindResource("colorWhite"));
                departureExceededBorder.Content = departureExceededLabel;
                statusIconGrid.Children.Add(departureExceededBorder);
                itemStack.Children.Add(statusIconGrid);

                // 遅延・運休中区間
                StackLayout sectionStatusStack = new StackLayout();
                sectionStatusStack.Padding = new Thickness(5);
                // Sets the padding area around the bordered banner to the colorWhite resource.
                sectionStatusStack.SetValue(VisualElement.BackgroundColorProperty, FindResource("colorWhite"));
                sectionStatusStack.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsSectionYusoshogai"));

                Border sectionStatusBorder = new Border();
                sectionStatusBorder.SetValue(VisualElement.StyleProperty, FindResource("delayBackgroundColorBorder"));
                // Swaps the whole border style, not only its colour, while SectionYusoStatus
                // equals "1".
                sectionStatusBorder.Triggers.Add(CreateSuspensionTrigger(typeof(Border), VisualElement.StyleProperty, "suspensionBackgroundColorBorder"));

                Grid sectionStatusGrid = new Grid();
                sectionStatusGrid.SetValue(VisualElement.StyleProperty, FindResource("yusoChuikankiGrid"));
                sectionStatusGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The three star weights 1.5, 7.5 and 1 add up to 10, so the columns get 15%, 75%
                // and 10% of the width. For example, 300 units become 45, 225 and 30.
                sectionStatusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
                sectionStatusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.5, GridUnitType.Star) });
                sectionStatusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                Image sectionStatusIcon = new Image();
                Grid.SetRow(sectionStatusIcon, 0);
                Grid.SetColumn(sectionStatusIcon, 0);
                sectionStatusIcon.SetValue(VisualElement.StyleProperty, FindResource("yusoChuikankiIconImage"));
                sectionStatusGrid.Children.Add(sectionStatusIcon);

                Label sectionStatusLabel = new Label();
                Grid.SetRow(sectionStatusLabel, 0);
                Grid.SetColumn(sectionStatusLabel, 1);
                sectionStatusLabel.SetValue(VisualElement.StyleProperty, FindResource("yusoChuikankiLabel"));
                sectionStatusLabel.SetValue(Label.TextProperty, FindResource("delayChuikankiMessage"));
                sectionStatusLabel.Triggers.Add(CreateSuspensionTrigger(typeof(Label), Label.TextProperty, "suspensionChuikankiMessage"));
                sectionStatusGrid.Children.Add(sectionStatusLabel);

                Image helpImage = new Image();
                Grid.SetRow(helpImage, 0);
                Grid.SetColumn(helpImage, 2);
                helpImage.SetValue(VisualElement.StyleProperty, FindResource("yusoHelpImage"));
                TapGestureRecognizer helpTap = new TapGestureRecognizer();
                // The item's own BindingContext is the line model, so the command is found by
                // walking up the ancestors to the first BindingContext of type
                // RouteSearchResultPageViewModel and taking its ExecuteCommand.
                helpTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(global::ZALTETOR.SPApp.MOBILE.Models.DSAJS105.RouteSearchResultPageViewModel))));
                // A fixed string that ExecuteCommand receives as its parameter when the help image
                // is tapped.
                helpTap.CommandParameter = "btnYusoshogaiHelp";
                helpImage.GestureRecognizers.Add(helpTap);
                sectionStatusGrid.Children.Add(helpImage);

                sectionStatusBorder.Content = sectionStatusGrid;
                sectionStatusStack.Children.Add(sectionStatusBorder);
                itemStack.Children.Add(sectionStatusStack);

                // 列車番号・割引対象
                Grid badgeGrid = new Grid();
                badgeGrid.ColumnSpacing = 6;
                badgeGrid.RowSpacing = 6;
                badgeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                badgeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                badgeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                badgeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // No Grid.SetColumn call is made here, so the label stays in the default column 0,
                // the first Auto column.
                global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel sectionNumberLabel = new global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel();
                sectionNumberLabel.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsVisiableSectionNumber"));
                sectionNumberLabel.SetValue(VisualElement.StyleProperty, FindResource("contents105LabelSmallBlackCenter"));
                // The string format inserts the number before the suffix. For example, a
                // SectionNumber of 2 shows as "2列車目".
                sectionNumberLabel.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.SectionNumber", "{0}列車目"));
                badgeGrid.Children.Add(sectionNumberLabel);

                Frame greatValueFrame = new Frame();
                Grid.SetColumn(greatValueFrame, 1);
                greatValueFrame.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsShowGreatValue"));
                greatValueFrame.SetValue(VisualElement.StyleProperty, FindResource("contents105FrameGreenDiscount"));
                TapGestureRecognizer greatValueTap = new TapGestureRecognizer();
                // Binds the whole item as the gesture's parameter, so OnDiscountSetting1Tapped can
                // read which item was tapped from the event arguments.
                greatValueTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, CreateTemplateBinding("BindingContext"));
                // Uses the Tapped event rather than a command. The handler therefore lives on
                // root, not on the view model.
                greatValueTap.Tapped += root.OnDiscountSetting1Tapped;
                greatValueFrame.GestureRecognizers.Add(greatValueTap);

                global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel greatValueLabel = new global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel();
                greatValueLabel.HeightRequest = 15;
                greatValueLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                greatValueLabel.MaxLines = 1;
                greatValueLabel.SetValue(VisualElement.StyleProperty, FindResource("contents105LableDiscount"));
                greatValueLabel.Text = "トクだ値\u3000対象列車";
                greatValueFrame.Content = greatValueLabel;
                badgeGrid.Children.Add(greatValueFrame);

                Frame ticketlessFrame = new Frame();
                Grid.SetColumn(ticketlessFrame, 2);
                ticketlessFrame.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsShowSuperTicketless"));
                ticketlessFrame.SetValue(VisualElement.StyleProperty, FindResource("contents105FramePurpleDiscount"));
                TapGestureRecognizer ticketlessTap = new TapGestureRecognizer();
                ticketlessTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, CreateTemplateBinding("BindingContext"));
                // The same pattern as the first badge, with the item passed as the parameter to a
                // separate handler on root.
                ticketlessTap.Tapped += root.OnDiscountSetting2Tapped;
                ticketlessFrame.GestureRecognizers.Add(ticketlessTap);

                global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel ticketlessLabel = new global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel();
                ticketlessLabel.HeightRequest = 15;
                ticketlessLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                ticketlessLabel.MaxLines = 1;
                ticketlessLabel.SetValue(VisualElement.StyleProperty, FindResource("contents105LableDiscount"));
                ticketlessLabel.Text = "割引（ﾁｹｯﾄﾚｽ）\u3000対象列車";
                ticketlessLabel.VerticalOptions = LayoutOptions.FillAndExpand;
                ticketlessFrame.Content = ticketlessLabel;
                badgeGrid.Children.Add(ticketlessFrame);
                itemStack.Children.Add(badgeGrid);

                // 路線名・列車名
                StackLayout routeNameStack = new StackLayout();
                // Only the top margin is set, which puts 10 units between the badge row and the
                // names.
                routeNameStack.Margin = new Thickness(0, 10, 0, 0);
                routeNameStack.Spacing = 3;
                routeNameStack.SetValue(VisualElement.StyleProperty, FindResource("contents105StackHorizontal"));

                Label routeNameLabel = new Label();
                routeNameLabel.SetValue(VisualElement.StyleProperty, FindResource("contents105LabelSmallBlackCenter"));
                routeNameLabel.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.RoutOrTrainName"));
                // Aligns the name to the bottom edge, so it lines up with the neighbouring
                // train-type label when their font sizes differ.
                routeNameLabel.VerticalTextAlignment = TextAlignment.End;
                routeNameStack.Children.Add(routeNameLabel);

                Label trainTypeLabel = new Label();
                // The train type appears beside the route name only when IsVisibleHcTrain is true.
                trainTypeLabel.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsVisibleHcTrain"));
                trainTypeLabel.SetValue(VisualElement.StyleProperty, FindResource("contents105LabelMicroGrayEnd"));
                trainTypeLabel.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.TrainTypeName"));
                routeNameStack.Children.Add(trainTypeLabel);
                itemStack.Children.Add(routeNameStack);

                // 座席予約
                Label seatReservedLabel = new Label();
                // The label gets 30 units of space above and below it whenever it is shown.
                seatReservedLabel.Margin = new Thickness(0, 30, 0, 30);
                seatReservedLabel.FontAttributes = FontAttributes.Bold;
                seatReservedLabel.HorizontalOptions = LayoutOptions.Center;
                seatReservedLabel.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsShowSeatReserved"));
                seatReservedLabel.SetValue(VisualElement.StyleProperty, FindResource("contentsLabelLargeGray"));
                seatReservedLabel.SetBinding(Label.TextProperty, CreateTemplateBinding("BindingContext.SeatReservedText"));
                itemStack.Children.Add(seatReservedLabel);

                // 設備エリア
                ContentView facilityAreaView = new ContentView();
                facilityAreaView.Margin = new Thickness(0, 10, 0, 0);
                // The item supplies a ready-made view through SetsubiEriaView, and that view
                // becomes the content of this ContentView.
                facilityAreaView.SetBinding(ContentView.ContentProperty, CreateTemplateBinding("BindingContext.SetsubiEriaView"));
                facilityAreaView.SetBinding(VisualElement.IsVisibleProperty, CreateTemplateBinding("BindingContext.IsVisiableSetsubiEria"));
                itemStack.Children.Add(facilityAreaView);

                return itemStack;
            }

            /// <summary>
            /// Builds a binding the same way the TemplateBinding markup extension would, with no
            /// service provider. Paths start with BindingContext so they read from the templated
            /// parent's data. A null stringFormat leaves the value unformatted.
            /// </summary>
            private static BindingBase CreateTemplateBinding(string path, string stringFormat = null) {
                TemplateBindingExtension extension = new TemplateBindingExtension();
                extension.Path = path;
                extension.StringFormat = stringFormat;
                return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
            }

            /// <summary>
            /// Makes a data trigger for the given target type that watches SectionYusoStatus. While
            /// that value equals the string "1", the trigger sets property to the resource under
            /// resourceKey. The resource is resolved once, here, so a missing key throws while the
            /// template is being built rather than when the trigger fires.
            /// </summary>
            private DataTrigger CreateSuspensionTrigger(Type targetType, BindableProperty property, string resourceKey) {
                DataTrigger trigger = new DataTrigger(targetType);
                trigger.Binding = CreateTemplateBinding("BindingContext.SectionYusoStatus");
                trigger.Value = "1";
                Setter setter = new Setter();
                setter.Property = property;
                // The setter holds the resolved object, not the key, so later changes to the
                // resource dictionaries do not reach this trigger.
                setter.Value = FindResource(resourceKey);
                trigger.Setters.Add(setter);
                return trigger;
            }

            /// <summary>
            /// Works like a static resource lookup. The first VisualElement in parentValues whose
            /// Resources contain the key wins, and entries that are not VisualElement are skipped.
            /// The result is read once and never updated.
            /// </summary>
            private object FindResource(string key) {
                foreach (object parent in parentValues) {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value)) {
                        return value;
                    }
                }
                // If no parent has the key, the application-wide resources are searched next. This
                // step is skipped when there is no current Application, and the lookup then falls
                // through to the exception.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object applicationValue)) {
                    return applicationValue;
                }
                // A missing key is an error rather than a null value, so a misspelled style or
                // text key stops the whole template from loading.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
