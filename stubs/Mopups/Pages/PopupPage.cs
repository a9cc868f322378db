// Stand-in for Mopups' PopupPage: a ContentPage that MopupService shows over the current page.
using Mopups.Interfaces;

namespace Mopups.Pages;

/// <summary>A page shown as a popup through <see cref="Mopups.Services.MopupService"/>.</summary>
public class PopupPage : ContentPage
{
    public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
        BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

    public static readonly BindableProperty AnimationProperty =
        BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage), null);

    public PopupPage()
    {
    }

    /// <summary>Whether a tap on the background outside the content closes the popup.</summary>
    public bool CloseWhenBackgroundIsClicked
    {
        get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
        set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
    }

    /// <summary>The animation played when the popup appears and disappears.</summary>
    public IPopupAnimation Animation
    {
        get => (IPopupAnimation)GetValue(AnimationProperty);
        set => SetValue(AnimationProperty, value);
    }
}
