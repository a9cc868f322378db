// Stand-in for Mopups' IPopupAnimation: the type of PopupPage.Animation.
namespace Mopups.Interfaces;

/// <summary>An animation a popup page plays when it appears and disappears.</summary>
public interface IPopupAnimation
{
}
