/*
 * Binds the injected view model and copies its mode and id from the shared search condition during
 * construction. Back presses choose one of three routes: a reissue view in refer mode returns with
 * the id, an edit with changed values opens the confirm popup, and anything else simply goes back.
 */
using CommunityToolkit.Maui;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS502;
using ONPREModel = ZALTETOR.SPApp.ONPRE.Common.API.Model;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnusedTicketDetailsPage : ContentPageBase
{
    public UnusedTicketDetailsPage(UnusedTicketDetailsViewModel viewModel)
    {
        InitializeComponent();
        this.BindingContext = viewModel;

        // Set IsVisible for HeaderHeight here.
        // Because, HeaderView is initialized in the base class (ContentPageBase.cs) and it can't load "IsVisibleC" property.
        // To set the Visiblity for HeaderHeight, it need to wait the Page is appeared on display.
        this.Appearing += (sender, args) =>
        {
            viewModel.IsVisibleC = (this.Shell.HeaderHeight == 0) ? false : true;
        };

        // CommonSearchCondition must already be set at this point, or this line throws.
        viewModel.NotalId = viewModel.CommonSearchCondition!.NotalId;
        viewModel.Mode = viewModel.CommonSearchCondition!.Mode;
    }

    protected override bool OnBackButtonPressed()
    {
        // A missing condition counts as MODIFY, so the page is treated as editable.
        var mode = (GetViewModel<UnusedTicketDetailsViewModel>().CommonSearchCondition?.Mode) ?? PageConstant.Mode.MODIFY;
        var isEdit = (mode != PageConstant.Mode.REFER) ? true : false;
        // Reissue applies only when BackMenu is exactly "ReissueMenu".
        var isReissue = GetViewModel<UnusedTicketDetailsViewModel>().CommonSearchCondition != null && GetViewModel<UnusedTicketDetailsViewModel>().CommonSearchCondition.BackMenu == "ReissueMenu";
        if (!isEdit && isReissue)
        {
            var navigationParam = new Dictionary<string, object>() { { "notalId", GetViewModel<UnusedTicketDetailsViewModel>().CommonSearchCondition!.NotalId } };
            _ = Shell.Current.GoToAsync("..", navigationParam);
            return true;
        }

        var vm = GetViewModel<UnusedTicketDetailsViewModel>();
        var param = new Dictionary<string, object>()
        {
            { "viewModel", vm }
        };
        var ticket = vm.Ticket;
        var notalDraft = ticket.NotalDraft;
        // The draft values are compared with the current inputs, and any single difference (e.g.
        // DraftPts 100 vs UsedPoints 120) opens the popup instead of leaving.
        if (isEdit && !isReissue &&
            (notalDraft.DraftJusin != vm.UsedJusin.Value ||
            notalDraft.DraftJvalue != vm.UsedJvalueYmd ||
            notalDraft.DraftKingaku != vm.UsedPrice.Value ||
            notalDraft.DraftPts != vm.UsedPoints.Value))
        {
            _ = Shell.Current.GoToAsync($"//{nameof(ConfirmPopup)}", param);
        }
        else
        {
            _ = Shell.Current.GoToAsync("..");
        }

        // Returning true suppresses the default back handling, because navigation was already
        // started above without being awaited.
        return true;
    }
}
