/*
 * Footer view whose content is declared in XAML and compiled at build time.
 */
#pragma warning disable CS8669 // コメント ブロック内に、Null 許容可参照型の注釈が表示されました

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QREquipmentCommodityPageFooter : ContentView
{

    public QREquipmentCommodityPageFooter()
    {
        // Loads the controls declared in the XAML; without this call the view stays empty.
        InitializeComponent();
    }
}
