// Stand-in for Mopups' PopupNavigation: the stack of popups shown over the app's pages.
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Services;

/// <summary>
/// Keeps the popup stack. As in Mopups, a popup lies over the app's pages and is not put on their
/// navigation or modal stack: whoever shows the app shows the top of <see cref="PopupStack"/> over
/// the current page.
/// </summary>
internal sealed class PopupNavigation : IPopupNavigation
{
    private readonly object locker = new();
    private readonly List<PopupPage> popupStack = new();

    public IReadOnlyList<PopupPage> PopupStack
    {
        get
        {
            lock (locker)
            {
                return popupStack.ToArray();
            }
        }
    }

    public Task PushAsync(PopupPage page, bool aIsAnimate = true)
    {
        ArgumentNullException.ThrowIfNull(page);
        lock (locker)
        {
            if (popupStack.Contains(page))
            {
                return Task.FromException(new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again"));
            }
            popupStack.Add(page);
        }
        return Task.CompletedTask;
    }

    public Task PopAsync(bool shouldAnimate = true)
    {
        lock (locker)
        {
            if (popupStack.Count == 0)
            {
                return Task.FromException(new InvalidOperationException("No page in PopupStack"));
            }
            popupStack.RemoveAt(popupStack.Count - 1);
        }
        return Task.CompletedTask;
    }

    public Task PopAllAsync(bool animate = true)
    {
        lock (locker)
        {
            popupStack.Clear();
        }
        return Task.CompletedTask;
    }

    public Task RemovePageAsync(PopupPage page, bool animate = true)
    {
        ArgumentNullException.ThrowIfNull(page);
        lock (locker)
        {
            if (!popupStack.Remove(page))
            {
                return Task.FromException(new InvalidOperationException("The page has not been pushed yet or has been removed already"));
            }
        }
        return Task.CompletedTask;
    }
}
