/*
 * Builds one part of a favourite-condition edit page in code: the constructor attaches item
 * templates to the IC card and credit card lists and wires name-field validation, and
 * CreateIcCardItemTemplate assembles each IC card row. Each row shows a personnel category, a
 * tappable card tile with icon, nickname, number and a ▼ marker, and a delete button. Both buttons
 * reach commands on the page's view model, passing the row's item. Every style, colour and
 * converter is fetched by key through FindStaticResource, which looks in the page resources before
 * the application resources.
 */
using System.Collections.ObjectModel;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS403;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FavoriteConditionEditPage : ContentPageBase
{
    /// <summary>óTv̓RXg</summary>
    public FavoriteConditionEditPage()
    {
        // Must run first, because stackIccard, stackCreditCard and entryFavoriteName are only
        // created by it.
        InitializeComponent();
        // 行のテンプレートはコードで作る（ICカード一覧、クレジットカード一覧）
        BindableLayout.SetItemTemplate(stackIccard, CreateIcCardItemTemplate());
        // CreateCreditCardTemplate belongs to this partial class and is declared alongside the
        // other template builder.
        BindableLayout.SetItemTemplate(stackCreditCard, CreateCreditCardTemplate());
        // お気に入り名のフォーカスアウトで入力チェック
        entryFavoriteName.Unfocused += (sender, e) => (BindingContext as ViewModelBase)?.ViewModelSelfEvent("EntryFavoriteNameFocuse");
    }

    /// <summary>Builds the item template of an IC card row.</summary>
    private DataTemplate CreateIcCardItemTemplate()
    {
        // The factory runs once for each item the bindable layout shows, so every row gets its own
        // controls and its own resource lookups.
        return new DataTemplate(() =>
        {
            // The same converter drives both the visibility bindings and the trigger conditions
            // below.
            var stringToBool = (IValueConverter)FindStaticResource("stringToBool");

            var root = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 6d
            };

            var rowGrid = new Grid
            {
                ColumnSpacing = 6d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 6d
            };
            // Outer row layout: with 400 units left after the delete button and spacing, the
            // category column gets 100 and the card tile 300 (1* to 3*).
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Personnel category
            var categoryStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 6d
            };
            var categoryLabel = new CustomLabel
            {
                Style = (Style)FindStaticResource("contentsLabelMediumBlack")
            };
            // The category label is shown only when the converter turns PersonnelCategory into
            // true; the same property fills its text.
            categoryLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("PersonnelCategory", converter: stringToBool));
            categoryLabel.SetBinding(Label.TextProperty, new Binding("PersonnelCategory"));
            categoryStack.Children.Add(categoryLabel);
            // No row or column is set, so the category stack sits in row 0, column 0.
            rowGrid.Children.Add(categoryStack);

            // IC card tile
            var cardFrame = new Frame
            {
                Padding = new Thickness(0d),
                BackgroundColor = (Color)FindStaticResource("colorTransparent"),
                BorderColor = (Color)FindStaticResource("colorGray"),
                CornerRadius = 10f,
                HasShadow = false
            };
            Grid.SetColumn(cardFrame, 1);
            // Sets the touch-feedback colour through the attached property instead of a style.
            cardFrame.SetValue(TouchEffect.ColorProperty, Colors.LightGray);

            var cardTap = new TapGestureRecognizer();
            // The row's BindingContext is the card item, so the source is set to stackIccard to
            // reach the page view model and its IcCardSettingCommand.
            cardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.IcCardSettingCommand", source: stackIccard));
            // "." passes the whole card item as the command parameter, so the command knows which
            // row was tapped.
            cardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            cardFrame.GestureRecognizers.Add(cardTap);

            var cardGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 6d
            };
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The tile splits 9 to 2: at 330 units wide the info area gets 270 and the ▼ column
            // 60.
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9d, GridUnitType.Star) });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2d, GridUnitType.Star) });

            var cardInfoGrid = new Grid
            {
                Margin = new Thickness(5d, 5d, 5d, 5d),
                ColumnSpacing = 6d,
                HeightRequest = 55d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 6d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(cardInfoGrid, 0);
            Grid.SetColumn(cardInfoGrid, 0);
            // Two equal rows: a height request of 55 minus 6 spacing leaves 24.5 for the nickname
            // and 24.5 for the number.
            cardInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Star) });
            cardInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Star) });
            cardInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
            cardInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7d, GridUnitType.Star) });

            var iconStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 6d,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The icon spans both info rows and stays in the narrower 3* column next to the 7*
            // text column.
            Grid.SetRowSpan(iconStack, 2);
            Grid.SetColumn(iconStack, 0);

            var cardIcon = new Image
            {
                Style = (Style)FindStaticResource("contents402ImageSuica"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            cardIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("ICCardIcon", converter: stringToBool));
            cardIcon.SetBinding(Image.SourceProperty, new Binding("ICCardIcon"));
            iconStack.Children.Add(cardIcon);
            cardInfoGrid.Children.Add(iconStack);

            // Nickname
            var nicknameLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = (Style)FindStaticResource("contents402LabelMediumBlackBold"),
                Text = "名前なし",
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(nicknameLabel, 0);
            Grid.SetColumn(nicknameLabel, 1);
            nicknameLabel.SetBinding(Label.TextColorProperty, new Binding("NicknameOfICCardColor"));
            // Until the converted NicknameOfICCard matches "True", the label keeps the fixed
            // placeholder text set above.
            var nicknameTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("NicknameOfICCard", converter: stringToBool),
                Value = "True"
            };
            // The setter's value is a binding, so while the trigger holds, the text follows the
            // nickname.
            nicknameTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = new Binding("NicknameOfICCard") });
            nicknameLabel.Triggers.Add(nicknameTrigger);
            cardInfoGrid.Children.Add(nicknameLabel);

            // Card number
            var numberLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = (Style)FindStaticResource("contents402LabelMediumBlackBold"),
                Text = "IDi情報を選択",
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(numberLabel, 1);
            Grid.SetColumn(numberLabel, 1);
            numberLabel.SetBinding(Label.TextColorProperty, new Binding("ICCardNumberColor"));
            // Works like the nickname trigger: the fixed text is shown until ICCardNumber converts
            // to a match for "True".
            var numberTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("ICCardNumber", converter: stringToBool),
                Value = "True"
            };
            numberTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = new Binding("ICCardNumber") });
            numberLabel.Triggers.Add(numberTrigger);
            cardInfoGrid.Children.Add(numberLabel);

            cardGrid.Children.Add(cardInfoGrid);

            // Plain Label, not CustomLabel; its colour comes from a resource instead of a style.
            var arrowLabel = new Label
            {
                FontSize = 14d,
                HorizontalOptions = LayoutOptions.Center,
                Text = "▼",
                TextColor = (Color)FindStaticResource("colorGray"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(arrowLabel, 0);
            Grid.SetColumn(arrowLabel, 1);
            cardGrid.Children.Add(arrowLabel);

            cardFrame.Content = cardGrid;
            rowGrid.Children.Add(cardFrame);

            // Delete button
            var deleteButton = new ImageButton
            {
                Style = (Style)FindStaticResource("403MembershipCancleImageButton")
            };
            Grid.SetColumn(deleteButton, 2);
            // Uses the same source trick as the tile tap, sending the row item to
            // IcCardDeleteCommand.
            deleteButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.IcCardDeleteCommand", source: stackIccard));
            deleteButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            rowGrid.Children.Add(deleteButton);

            root.Children.Add(rowGrid);
            return root;
        });
    }

    /// <summary>Looks up a resource in the page and then in the application resources.</summary>
    private object FindStaticResource(string key)
    {
        // Page-level resources take priority over application resources with the same key.
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        // Application.Current is checked first, so the lookup can still run when no application
        // object is available.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        // Callers cast the result directly, so an unknown key gives a null style, colour or
        // converter.
        return null;
    }
}
