/*
 * Registers templates built in code into the page Resources under the view model's keys, and
 * handles taps on the two discount labels of a route section. Each tap toggles a visibility flag
 * on the tapped section entity. An alert with the discount text is shown only when the flag has
 * just turned on and the text is non-empty.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS105;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105;

public partial class RouteSearchResultPage : ContentPageBase
{
    /// <summary>
    /// 経路1件分のテンプレート（路線情報エリア）の生成元
    /// </summary>
    private sealed partial class il
    {
        /// <summary>テンプレートを保持する画面</summary>
        private readonly RouteSearchResultPage root;

        /// <summary>リソース検索対象（画面の Resources を優先する）</summary>
        private readonly object[] parentValues;

        public il(RouteSearchResultPage aRoot)
        {
            root = aRoot;
            // Only the page is searched when resources are looked up.
            parentValues = new object[] { aRoot };
        }
    }

    /// <summary>
    /// コードで組み立てるテンプレートを画面リソースへ登録する（ViewModel が context.Resources から参照する）
    /// </summary>
    private void RegisterCodeTemplates()
    {
        Resources[RouteSearchResultPageViewModel.KEY_RESOURCE_KAEIRO_JOUHOU] = CreateRouteTemplate();
        // The factory runs each time the template is applied, so each use gets a new il built on
        // this page and calls its LoadDataTemplate.
        Resources[RouteSearchResultPageViewModel.KEY_RESOURCE_ROSEN_JOUHOU] = new ControlTemplate(() => new il(this).LoadDataTemplate());
    }

    /// <summary>
    /// 「トクだ値 対象列車」タップ：設定されている割引の案内を表示する
    /// </summary>
    private void OnDiscountSetting1Tapped(object sender, TappedEventArgs e)
    {
        // Taps whose parameter is not a TrainInformationAreViewEntity are ignored.
        if (e.Parameter is TrainInformationAreViewEntity section)
        {
            section.IsVisibleDisCountText = !section.IsVisibleDisCountText;
            if (section.IsVisibleDisCountText && !string.IsNullOrEmpty(section.GreatValueText))
            {
                // DisplayAlert is not awaited, so the handler returns while the alert is still
                // open.
                DisplayAlert(string.Empty, section.GreatValueText, "OK");
            }
        }
    }

    /// <summary>
    /// 「割引（ﾁｹｯﾄﾚｽ） 対象列車」タップ：設定されている割引の案内を表示する
    /// </summary>
    private void OnDiscountSetting2Tapped(object sender, TappedEventArgs e)
    {
        if (e.Parameter is TrainInformationAreViewEntity section)
        {
            section.IsShowSuperTicketlessText = !section.IsShowSuperTicketlessText;
            if (section.IsShowSuperTicketlessText && !string.IsNullOrEmpty(section.SuperTicketlessText))
            {
                DisplayAlert(string.Empty, section.SuperTicketlessText, "OK");
            }
        }
    }
}
