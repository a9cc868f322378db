// Stand-in for Mopups' MopupService: the one popup navigation of the app.
using Mopups.Interfaces;

namespace Mopups.Services;

/// <summary>Gives the app's popup navigation.</summary>
public static class MopupService
{
    private static readonly Lazy<IPopupNavigation> instance = new(() => new PopupNavigation());

    public static IPopupNavigation Instance => instance.Value;
}
