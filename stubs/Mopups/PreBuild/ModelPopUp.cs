// Stand-in for the popup named Mopups.PreBuild.ModelPopUp (ConfirmSubscriptionPage.Constructor): a plain popup page.
using Mopups.Pages;

namespace Mopups.PreBuild;

/// <summary>A popup page with no content of its own.</summary>
public class ModelPopUp : PopupPage
{
}
