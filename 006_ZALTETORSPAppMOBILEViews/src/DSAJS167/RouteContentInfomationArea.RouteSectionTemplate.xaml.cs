/*
 * Builds in code the layout for one route section of the route detail area. The top part is a
 * three-column grid with four pieces: a vertical direction line with a station-type icon, the
 * times, the station and train names, and a suspension/delay status row. Below it sits a
 * two-column equipment/product area. Every resource is looked up through GetResource, which checks
 * this control's own resources before the application's. Every shown value comes from a binding or
 * trigger on the section's BindingContext, so the view shows no data until such a context is
 * present. Triggers switch styles, texts and control templates by comparing bound values with the
 * strings "1" or "True".
 */
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167
{
    /// <summary>
    /// TOP-経路詳細表示エリア
    /// </summary>
    /// <remarks>
    /// 共通コンポーネント
    /// </remarks>
    public partial class RouteContentInfomationArea : ContentView
    {
        /// <summary>
        /// リソース取得
        /// </summary>
        /// <param name="key">リソースキー</param>
        /// <returns>リソース</returns>
        private object GetResource(string key)
        {
            // The control's own dictionary is checked first, so a key defined here wins over an
            // application-wide resource with the same name.
            if (Resources.TryGetValue(key, out var value))
                return value;

            // Fallback to the application dictionary; a key found in neither place makes this
            // indexer throw instead of returning null.
            return Application.Current!.Resources[key];
        }

        /// <summary>
        /// 経路区間テンプレート生成
        /// </summary>
        /// <returns>区間表示レイアウト</returns>
        private View CreateRouteSectionView()
        {
            // Resolved once and shared by every IsVisible binding below, so each label's
            // visibility is derived from the same string it displays.
            var stringToBool = (IValueConverter)GetResource("stringToBool");

            // Holds the section grid above the equipment grid with no gap, so the coloured
            // direction lines of both parts join up.
            var root = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
            };

            // 区間情報
            var sectionGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                    new ColumnDefinition(new GridLength(8, GridUnitType.Star)),
                },
            };
            // The columns split the width 1:2:8, so at 330 units the line/icon, time and name
            // columns get 30, 60 and 240. Rows 0 and 1 hold the section information and row 2 the
            // status badges. The background is a fixed value, not a binding.
            sectionGrid.SetValue(VisualElement.BackgroundColorProperty, GetResource("colorCustomGainsboro"));

            // 進行方向ライン・駅種別アイコン
            var directionGrid = new Grid
            {
                ColumnSpacing = 6,
                RowSpacing = 6,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                },
            };
            // Spans rows 0–1 of column 0. Its two star rows split that height evenly, so the
            // previous-direction line fills the upper half and the present-direction line the
            // lower half.
            Grid.SetRow(directionGrid, 0);
            Grid.SetRowSpan(directionGrid, 2);
            Grid.SetColumn(directionGrid, 0);

            var previousLine = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 6,
                WidthRequest = 2,
            };
            // The upper half takes the colour of the preceding direction, so a change of line or
            // direction shows as a colour change at the icon.
            previousLine.SetBinding(VisualElement.BackgroundColorProperty, "PreviousDirectionsColor");
            directionGrid.Children.Add(previousLine);

            var presentLine = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 6,
                WidthRequest = 2,
            };
            // Only the lower line needs an explicit row; previousLine stays in the default row 0.
            Grid.SetRow(presentLine, 1);
            presentLine.SetBinding(VisualElement.BackgroundColorProperty, "PresentDirectionsColor");
            directionGrid.Children.Add(presentLine);

            var iconStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 6,
                VerticalOptions = LayoutOptions.Center,
            };
            // Spanning both rows and centred, the icon sits on the point where the two line halves
            // meet. It is added after them, so it is drawn over the lines.
            Grid.SetRowSpan(iconStack, 2);
            var stationTypeIcon = new Image();
            stationTypeIcon.SetBinding(Image.SourceProperty, "DepartureStationTypeIcon");
            iconStack.Children.Add(stationTypeIcon);
            directionGrid.Children.Add(iconStack);
            sectionGrid.Children.Add(directionGrid);

            // 時刻
            var timeStack = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 5),
                Orientation = StackOrientation.Vertical,
                Spacing = 5,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // Placed in the same two rows as the direction grid, so the times stay level with the
            // icon.
            Grid.SetRow(timeStack, 0);
            Grid.SetRowSpan(timeStack, 2);
            Grid.SetColumn(timeStack, 1);

            var previousArrivalLabel = new CustomLabel
            {
                Style = (Style)GetResource("contentsLabelLargeBlack"),
                VerticalOptions = LayoutOptions.End,
            };
            // If the previous arrival text is absent, the converter can hide this label, and the
            // remaining time label is then the only entry in the stack.
            previousArrivalLabel.SetBinding(VisualElement.IsVisibleProperty, "TextForPreviousDateTimeOfArrival", converter: stringToBool);
            previousArrivalLabel.SetBinding(Label.TextProperty, "TextForPreviousDateTimeOfArrival");
            timeStack.Children.Add(previousArrivalLabel);

            var timeOfUseLabel = new CustomLabel
            {
                Style = (Style)GetResource("contentsLabelLargeBlack"),
                VerticalOptions = LayoutOptions.Start,
            };
            // Same pattern as the arrival label: text and visibility come from TextForTimeOfUse
            // alone.
            timeOfUseLabel.SetBinding(VisualElement.IsVisibleProperty, "TextForTimeOfUse", converter: stringToBool);
            timeOfUseLabel.SetBinding(Label.TextProperty, "TextForTimeOfUse");
            timeStack.Children.Add(timeOfUseLabel);
            sectionGrid.Children.Add(timeStack);

            // 駅名・路線名
            var nameStack = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 5),
                Orientation = StackOrientation.Vertical,
                Spacing = 5,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // Occupies the widest column (8 of 11 parts) across rows 0–1.
            Grid.SetRow(nameStack, 0);
            Grid.SetRowSpan(nameStack, 2);
            Grid.SetColumn(nameStack, 2);

            var stationNameLabel = new CustomLabel
            {
                FontAttributes = FontAttributes.Bold,
                Style = (Style)GetResource("contentsLabelLargeBlack"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // The departure station name is shown in bold over the shared large black style.
            stationNameLabel.SetBinding(VisualElement.IsVisibleProperty, "DepartEkiName", converter: stringToBool);
            stationNameLabel.SetBinding(Label.TextProperty, "DepartEkiName");
            nameStack.Children.Add(stationNameLabel);

            var trainNameLabel = new Label
            {
                Style = (Style)GetResource("contentsLabelCaptionBlack"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // The train or line name uses the smaller caption style and is hidden through the same
            // converter when its text calls for it.
            trainNameLabel.SetBinding(VisualElement.IsVisibleProperty, "RosenTrainName", converter: stringToBool);
            trainNameLabel.SetBinding(Label.TextProperty, "RosenTrainName");
            nameStack.Children.Add(trainNameLabel);
            sectionGrid.Children.Add(nameStack);

            // 運休・遅延情報ライン
            var statusLine = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 6,
                WidthRequest = 2,
            };
            // Carries the present-direction colour down through the status row. statusLine and
            // statusGrid share IsShowSuspendOrDelayInfo, so when it is false nothing in row 2 is
            // visible and that Auto row adds no height.
            Grid.SetRow(statusLine, 2);
            Grid.SetColumn(statusLine, 0);
            statusLine.SetBinding(VisualElement.BackgroundColorProperty, "PresentDirectionsColor");
            statusLine.SetBinding(VisualElement.IsVisibleProperty, "IsShowSuspendOrDelayInfo");
            sectionGrid.Children.Add(statusLine);

            // 運休・遅延・出発時刻超過アイコン
            var statusGrid = new Grid
            {
                Margin = new Thickness(0, 10),
                Padding = new Thickness(0),
                ColumnSpacing = 5,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                },
            };
            // Spans the time and name columns. Its inner Auto column sizes to the suspension/delay
            // badge, and the Star column takes the rest for the exceeded badge.
            Grid.SetRow(statusGrid, 2);
            Grid.SetColumn(statusGrid, 1);
            Grid.SetColumnSpan(statusGrid, 2);
            statusGrid.SetBinding(VisualElement.IsVisibleProperty, "IsShowSuspendOrDelayInfo");

            // Starts with the delay style. The trigger below swaps in the suspension style only
            // while SectionYusoStatus equals "1"; any other value keeps the delay look.
            var yusoIconBorder = new Border
            {
                Style = (Style)GetResource("delayIconBorder"),
            };
            Grid.SetColumn(yusoIconBorder, 0);
            yusoIconBorder.Triggers.Add(new DataTrigger(typeof(Border))
            {
                Binding = new Binding("SectionYusoStatus"),
                Value = "1",
                Setters =
                {
                    new Setter { Property = VisualElement.StyleProperty, Value = GetResource("suspensionIconBorder") },
                },
            });

            var yusoIconLabel = new CustomLabel
            {
                Style = (Style)GetResource("yusoIconLabelBase"),
            };
            // Set as a plain value so the trigger can override it. When SectionYusoStatus stops
            // equalling "1", the trigger's setters are undone and the delay message returns.
            yusoIconLabel.SetValue(Label.TextProperty, GetResource("delayIconMessage"));
            yusoIconLabel.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("SectionYusoStatus"),
                Value = "1",
                Setters =
                {
                    new Setter { Property = Label.TextProperty, Value = GetResource("suspensionIconMessage") },
                },
            });
            yusoIconBorder.Content = yusoIconLabel;
            statusGrid.Children.Add(yusoIconBorder);

            // Start alignment keeps this badge at its natural width next to the first badge
            // instead of stretching across the star column.
            var exceededIconBorder = new Border
            {
                HorizontalOptions = LayoutOptions.Start,
                Style = (Style)GetResource("departureTimeExceededIconBorder"),
            };
            Grid.SetColumn(exceededIconBorder, 1);
            // Visibility is independent of the suspension/delay badge, although the whole
            // statusGrid is still hidden when IsShowSuspendOrDelayInfo is false.
            exceededIconBorder.SetBinding(VisualElement.IsVisibleProperty, "IsShowDepartureTimeExceedIcon");

            var exceededIconLabel = new CustomLabel
            {
                Style = (Style)GetResource("yusoIconLabelBase"),
            };
            exceededIconLabel.SetValue(Label.TextProperty, GetResource("departureTimeExceededIconMessage"));
            // White text is set explicitly on top of yusoIconLabelBase for this badge only.
            exceededIconLabel.SetValue(Label.TextColorProperty, GetResource("colorWhite"));
            exceededIconBorder.Content = exceededIconLabel;
            statusGrid.Children.Add(exceededIconBorder);
            sectionGrid.Children.Add(statusGrid);
            root.Children.Add(sectionGrid);

            // 設備・商品エリア
            var equipmentGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(10, GridUnitType.Star)),
                },
            };
            // Columns split 1:10, which leaves the line column at 1/11 of the width, the same
            // share as in the section grid (at 330 units, 30 in both). This keeps the vertical
            // line aligned with the one above.
            equipmentGrid.SetValue(VisualElement.BackgroundColorProperty, GetResource("colorWhite"));

            var equipmentLineGrid = new Grid
            {
                ColumnSpacing = 6,
                RowSpacing = 6,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                },
            };
            Grid.SetRow(equipmentLineGrid, 0);
            Grid.SetRowSpan(equipmentLineGrid, 2);
            Grid.SetColumn(equipmentLineGrid, 0);

            var equipmentLine = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 6,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 2,
            };
            // Continues the present-direction colour so the line runs unbroken through the
            // equipment area.
            equipmentLine.SetBinding(VisualElement.BackgroundColorProperty, "PresentDirectionsColor");
            equipmentLineGrid.Children.Add(equipmentLine);
            equipmentGrid.Children.Add(equipmentLineGrid);

            // This view has no content of its own. It shows something only when a trigger below
            // assigns one of the EquipmentProductArea control templates. If no flag equals "True",
            // only the white background and the line remain.
            var equipmentContent = new ContentView();
            Grid.SetColumn(equipmentContent, 1);
            equipmentContent.SetValue(VisualElement.BackgroundColorProperty, GetResource("colorWhite"));
            // Each trigger compares its flag with the string "True". It sets the matching template
            // and also a binding for BindingContext relative to the templated parent.
            equipmentContent.Triggers.Add(new DataTrigger(typeof(ContentView))
            {
                Binding = new Binding("EquipmentProductArea1"),
                Value = "True",
                Setters =
                {
                    new Setter { Property = TemplatedView.ControlTemplateProperty, Value = GetResource("EquipmentProductArea1") },
                    new Setter { Property = BindableObject.BindingContextProperty, Value = new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent) },
                },
            });
            equipmentContent.Triggers.Add(new DataTrigger(typeof(ContentView))
            {
                Binding = new Binding("EquipmentProductArea2"),
                Value = "True",
                Setters =
                {
                    new Setter { Property = TemplatedView.ControlTemplateProperty, Value = GetResource("EquipmentProductArea2") },
                    new Setter { Property = BindableObject.BindingContextProperty, Value = new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent) },
                },
            });
            // The third variant additionally adds a top margin of 10 and Start alignment, which
            // the first two leave at their defaults.
            equipmentContent.Triggers.Add(new DataTrigger(typeof(ContentView))
            {
                Binding = new Binding("EquipmentProductArea3"),
                Value = "True",
                Setters =
                {
                    new Setter { Property = TemplatedView.ControlTemplateProperty, Value = GetResource("EquipmentProductArea3") },
                    new Setter { Property = BindableObject.BindingContextProperty, Value = new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent) },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 10, 0, 0) },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start },
                },
            });
            equipmentGrid.Children.Add(equipmentContent);
            root.Children.Add(equipmentGrid);

            // The returned tree has no BindingContext of its own and shows data once one is
            // inherited from its parent.
            return root;
        }
    }
}
