// Stand-in for Mopups' IPopupNavigation: the popup stack service behind MopupService.Instance.
using Mopups.Pages;

namespace Mopups.Interfaces;

/// <summary>Pushes and removes popup pages and keeps them in a stack.</summary>
public interface IPopupNavigation
{
    /// <summary>The popups shown, the first pushed first.</summary>
    IReadOnlyList<PopupPage> PopupStack { get; }

    Task PushAsync(PopupPage page, bool aIsAnimate = true);

    Task PopAsync(bool shouldAnimate = true);

    Task PopAllAsync(bool animate = true);

    Task RemovePageAsync(PopupPage page, bool animate = true);
}
