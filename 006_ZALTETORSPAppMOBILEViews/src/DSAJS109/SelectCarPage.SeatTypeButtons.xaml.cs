/*
 * Builds the code templates of the car-list screen: six seat-type buttons, a car row and a
 * facility icon. Each seat-type button binds its background and text colors to properties named
 * after its type on the templated parent's BindingContext. Each button's command comes from the
 * page's BindingContext, with a fixed parameter naming the button.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS109;

/// <summary>
/// 号車一覧画面View：座席種別ボタン・号車行・設備アイコンのテンプレート
/// </summary>
public partial class SelectCarPage : ContentPageBase
{
    // 座席種別ボタン（ViewModel が画面リソースから TemplatedView に設定する。BindingContext は SelectCarPageEntity）
    private object CreateNormalSeatTemplate() => CreateSeatTypeButton("普通席", "NormalSeat", "BtnNormalSeat");
    private object CreateFirstFloorTemplate() => CreateSeatTypeButton("1階席", "FirstFloor", "BtnFirstFloor");
    private object CreateSecondFloorTemplate() => CreateSeatTypeButton("2階席", "SecondFloor", "BtnSecondFloor");
    private object CreateFlatSeatTemplate() => CreateSeatTypeButton("フラットシート", "FlatSeat", "BtnFlatSeat");
    private object CreateRoomATemplate() => CreateSeatTypeButton("A室", "RoomA", "BtnRoomA");
    private object CreateRoomBTemplate() => CreateSeatTypeButton("B室", "RoomB", "BtnRoomB");

    /// <summary>
    /// 座席種別ボタン：選択中の種別は背景色・文字色で示す
    /// </summary>
    private View CreateSeatTypeButton(string text, string name, string commandParameter)
    {
        var button = new Button { Text = text, CommandParameter = commandParameter };
        // For "RoomA", the button reads BindingContext.RoomABgColor and
        // BindingContext.RoomATextColor from the templated parent, so those properties must exist
        // there for the color to change.
        button.SetBinding(VisualElement.BackgroundColorProperty, new Binding($"BindingContext.{name}BgColor", source: RelativeBindingSource.TemplatedParent));
        button.SetBinding(Button.TextColorProperty, new Binding($"BindingContext.{name}TextColor", source: RelativeBindingSource.TemplatedParent));
        // The command is bound through the page, not the templated item, so all six buttons share
        // one command and are told apart only by CommandParameter.
        button.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteCommand", source: this));
        return button;
    }

    /// <summary>
    /// 号車一覧の1行
    /// </summary>
    private object CreateRouteTrainTemplate() => LoadCarTemplate().View;

    /// <summary>
    /// 号車の設備アイコン（Facilities の画像ファイル名）
    /// </summary>
    private object LoadFacilityTemplate()
    {
        var icon = new Image { HeightRequest = 16, WidthRequest = 16, VerticalOptions = LayoutOptions.Center };
        // The path "." binds Source to the whole BindingContext, so that context must be the image
        // file name itself.
        icon.SetBinding(Image.SourceProperty, new Binding("."));
        return icon;
    }
}
