/*
 * Registers the title-bar menu button for the tab top screens. When it is pressed, the current
 * screen ID is recorded as the transition parent in the local store, and then the main menu opens
 * as a modal view.
 */
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler
{
    /// <summary>
    /// タブのトップ画面：タイトルバーのメニューボタンでメインメニュー（DSAJS008）を開く
    /// </summary>
    public partial class TopViewModelBase
    {
        /// <summary>
        /// タイトルバーのメニューボタン登録
        /// </summary>
        partial void AddMenuCommand()
        {
            AddCommandFunctionTableBtn("MenuButton", ExecButtonFunction(MenuButton_OnClicked));
        }

        /// <summary>
        /// メニューボタン押下：遷移元を記録してメインメニュー画面へ
        /// </summary>
        private async Task MenuButton_OnClicked()
        {
            DtaScrStt dtaScrStt = localDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.TransitionParent = ViewModelScreenId;
            // Written back before navigating, so the stored screen state already names the origin
            // screen when the modal opens.
            localDataStore.SetDataStore(dtaScrStt);

            await navigationService.NavigateModalViewAsync<MainMenuPageViewModel>();
        }
    }
}
