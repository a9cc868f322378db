/*
 * Builds in code the views for each section item of the seat type selection page: the train name,
 * a departure → arrival line, seat preference buttons, and two collapsible areas. One area holds
 * more conditions and an A–F seat row; the other holds vehicle-position check boxes. Values come
 * from two sources: Detail reads the item through the templated parent's BindingContext, and Page
 * reads commands from the page's own BindingContext. Every button passes the item as its
 * CommandParameter, so one page command serves all sections. Selection shows as a border through
 * SelectedToBorder, while the check boxes write back to the item directly.
 */
using Microsoft.Maui.Controls.Internals;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS110;

/// <summary>
/// 座席種別選択画面：ラベル・区間ごとの座席希望・下部ボタンのテンプレート
/// </summary>
public partial class SeatTypeSelectionPage : ContentPageBase
{
    /// <summary>
    /// 下部ボタン（申込へ進む・申込内容を確認する）のテンプレート
    /// </summary>
    private sealed partial class gh
    {
        /// <summary>名前（"Parent"）の検索先</summary>
        private readonly INameScope _scope0;
        private readonly INameScope _scope4 = null;
        private readonly INameScope _scope15 = null;

        /// <summary>リソース検索対象（画面の Resources を優先する）</summary>
        private readonly object[] parentValues;

        /// <summary>
        /// Takes the page it builds for: the page's name scope goes into _scope0, and the page
        /// itself is the only entry of parentValues.
        /// </summary>
        public gh(SeatTypeSelectionPage aRoot)
        {
            // Read once here, so a name scope attached to the page after construction is not seen.
            _scope0 = NameScope.GetNameScope(aRoot);
            parentValues = new object[] { aRoot };
        }
    }

    /// <summary>
    /// 緑背景のラベル（行きの列車・帰りの列車）
    /// </summary>
    private object LoadGreenLabelTemplate() => LoadDataTemplate().CreateContent();

    /// <summary>
    /// 下部ボタン
    /// </summary>
    private object LoadBottomTemplate() => new gh(this).LoadDataTemplate();

    /// <summary>
    /// 区間ごとの列車名・時刻と座席希望（BindingContext は SeatTypeSelectionPageDetailEntity）
    /// </summary>
    private object LoadTrainNameTimeEquipmentTemplate()
    {
        // One stack per section item; the returned layout reaches its item only through the
        // templated parent's BindingContext.
        var layout = new VerticalStackLayout { Spacing = 6, Padding = new Thickness(10, 5) };

        var trainName = new Label { FontAttributes = FontAttributes.Bold };
        trainName.SetBinding(Label.TextProperty, Detail("Section.RosenTrainName"));
        layout.Children.Add(trainName);
        var section = new Label();
        // Joins the two station names, e.g. departure X and arrival Y show as "X → Y".
        section.SetBinding(Label.TextProperty, new MultiBinding
        {
            StringFormat = "{0} → {1}",
            Bindings = { Detail("Section.DepartEkiName"), Detail("Section.ArriveEkiName") },
        });
        layout.Children.Add(section);

        // The text is a Binding here, so Option binds it; e.g. this button's visibility, border
        // and command come from LeaveItButtonIsVisible, LeaveItButtonIsSelected and the page's
        // LeaveItButtonCommand.
        layout.Children.Add(Option("LeaveItButton", "LeaveItButtonCommand", Detail("LeaveItButtonText")));
        layout.Children.Add(Option("LimitedAdjacentButton", "LimitedAdjacentButtonCommand", Detail("LimitedAdjacentButtonText")));

        // ほかの条件指定（開閉）
        var other = new Button { Text = "ほかの条件を指定" };
        other.SetBinding(Button.CommandProperty, Page("OtherConfigrationsButtonCommand"));
        // An empty path makes Detail bind to "BindingContext" itself, so the command receives the
        // whole section item rather than one of its properties.
        other.SetBinding(Button.CommandParameterProperty, Detail(string.Empty));
        layout.Children.Add(other);
        var otherArea = new VerticalStackLayout { Spacing = 6 };
        // The extra conditions stay hidden until the item's OtherConfigrationsButtonIsExpand is
        // true.
        otherArea.SetBinding(VisualElement.IsVisibleProperty, Detail("OtherConfigrationsButtonIsExpand"));
        otherArea.Children.Add(Option("CanLeaveSeatButton", "CanLeaveSeatButtonCommand", "座席が離れてもよい"));
        otherArea.Children.Add(Option("LimitedTwoRowSeatButton", "LimitedTwoRowSeatButtonCommand", "2列席に限定"));
        otherArea.Children.Add(Option("WindowSideButton", "WindowSideButtonCommand", "窓側に限定"));
        otherArea.Children.Add(Option("PassageSideButton", "PassageSideButtonCommand", "通路側に限定"));
        var seats = new HorizontalStackLayout { Spacing = 6 };
        // This row sits inside otherArea, so it shows only when that area is visible and
        // DirectDesinationLayoutIsVisible is also true.
        seats.SetBinding(VisualElement.IsVisibleProperty, Detail("DirectDesinationLayoutIsVisible"));
        // For seat "A" the bindings read ASeatInfomation.IsVisible and ASeatInfomation.IsSelected
        // and call the page's AseatCommand; the other five letters follow the same pattern.
        foreach (string seat in new[] { "A", "B", "C", "D", "E", "F" })
        {
            var button = new Button { Text = seat };
            button.SetBinding(VisualElement.IsVisibleProperty, Detail($"{seat}SeatInfomation.IsVisible"));
            button.SetBinding(Button.BorderWidthProperty, Detail($"{seat}SeatInfomation.IsSelected", new SelectedToBorder()));
            button.SetBinding(Button.CommandProperty, Page($"{seat}seatCommand"));
            button.SetBinding(Button.CommandParameterProperty, Detail(string.Empty));
            seats.Children.Add(button);
        }
        otherArea.Children.Add(seats);
        layout.Children.Add(otherArea);

        // 車両位置の指定（開閉）
        var position = new Button { Text = "車両位置を指定" };
        position.SetBinding(Button.CommandProperty, Page("VehiclePositionDesignationsButtonCommand"));
        position.SetBinding(Button.CommandParameterProperty, Detail(string.Empty));
        layout.Children.Add(position);
        var positionArea = new VerticalStackLayout { Spacing = 6 };
        // Same pattern as the other conditions: the area shows only while
        // VehiclePositionDesignationsBtnExpand is true.
        positionArea.SetBinding(VisualElement.IsVisibleProperty, Detail("VehiclePositionDesignationsBtnExpand"));
        // These are two-way check boxes, not commands, so ticking one writes straight to the
        // item's property.
        positionArea.Children.Add(Check("CanAnyPositionIsChecked", "指定しない"));
        positionArea.Children.Add(Check("BothEndsIsChecked", "車両の端の席"));
        positionArea.Children.Add(Check("OtherBothEndsIsChecked", "車両の端以外の席"));
        layout.Children.Add(positionArea);
        return layout;
    }

    /// <summary>区間データ（テンプレートを当てた要素の BindingContext）へのバインディング</summary>
    private static Binding Detail(string aPath, IValueConverter aConverter = null)
        => new Binding(string.IsNullOrEmpty(aPath) ? "BindingContext" : "BindingContext." + aPath, converter: aConverter, source: RelativeBindingSource.TemplatedParent);

    /// <summary>画面の ViewModel のコマンドへのバインディング</summary>
    private Binding Page(string aCommand) => new Binding("BindingContext." + aCommand, source: this);

    /// <summary>選べる座席希望1つ：選択中は枠で示す</summary>
    private View Option(string aName, string aCommand, object aText)
    {
        var button = new Button();
        // A BindingBase binds the text; any other value is cast to string, so a value that is
        // neither a binding nor a string throws InvalidCastException.
        if (aText is BindingBase text) button.SetBinding(Button.TextProperty, text); else button.Text = (string)aText;
        button.SetBinding(VisualElement.IsVisibleProperty, Detail(aName + "IsVisible"));
        // A selected option gets a border 3 wide; an unselected one gets none.
        button.SetBinding(Button.BorderWidthProperty, Detail(aName + "IsSelected", new SelectedToBorder()));
        button.SetBinding(Button.CommandProperty, Page(aCommand));
        button.SetBinding(Button.CommandParameterProperty, Detail(string.Empty));
        return button;
    }

    /// <summary>車両位置のチェック</summary>
    private static View Check(string aProperty, string aText)
    {
        var check = new CheckBox();
        check.SetBinding(CheckBox.IsCheckedProperty, new Binding("BindingContext." + aProperty, BindingMode.TwoWay, source: RelativeBindingSource.TemplatedParent));
        return new HorizontalStackLayout { Spacing = 6, Children = { check, new Label { Text = aText, VerticalTextAlignment = TextAlignment.Center } } };
    }

    /// <summary>選択中の枠の太さ</summary>
    private sealed class SelectedToBorder : IValueConverter
    {
        /// <summary>
        /// Only a boxed true gives 3.0; false, null or any non-bool value gives 0.0. For example,
        /// IsSelected true gives 3.0 and false gives 0.0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => value is true ? 3.0 : 0.0;
        /// <summary>
        /// Only conversion toward the view is supported; a write-back through this converter
        /// throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
    }
}
