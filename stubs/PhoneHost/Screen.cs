// Stand-in for the phone's screen: reads the page on top (pop-up, modal page, navigation page,
// tab) and writes it as text, one line an element, numbering what a finger can reach. Not part of
// the app.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common;

namespace PhoneHost;

/// <summary>Something on the screen that a finger can tap or type into.</summary>
public sealed class Target
{
    public int Number;
    public string Name;          // x:Name, AutomationId or StyleId
    public string Parameter;     // CommandParameter (or the row's text)
    public string Text;          // what the element shows
    public Element Element;
    public Action Tap;           // null when the element takes no tap
    public Action<string> Type;  // null when the element takes no text
}

/// <summary>One reading of the screen: its text and its targets.</summary>
public sealed class ScreenShot
{
    public string Text;
    public List<Target> Targets = new();
    public Page Top;             // the page that is shown on top (pop-up, modal or current page)
    public TabbedPage Tabs;      // the tab host under the top page, if any

    public Target Find(string key)
    {
        if (int.TryParse(key, out var n)) return Targets.FirstOrDefault(t => t.Number == n);
        return Targets.FirstOrDefault(t => string.Equals(t.Name, key, StringComparison.OrdinalIgnoreCase))
            ?? Targets.FirstOrDefault(t => t.Parameter == key)
            ?? Targets.FirstOrDefault(t => t.Text == key)
            ?? Targets.FirstOrDefault(t => t.Text != null && t.Text.Contains(key, StringComparison.OrdinalIgnoreCase));
    }
}

public static class Screen
{
    /// <summary>Pages under the top one: the window's page, its navigation stacks and tab.</summary>
    public static ScreenShot Read(Application app)
    {
        var shot = new ScreenShot();
        var sb = new StringBuilder();
        var window = app?.Windows.Count > 0 ? app.Windows[0] : null;
        var root = window?.Page;
        if (root is null)
        {
            shot.Text = "(no page)";
            return shot;
        }

        var reader = new Reader(shot, sb);
        // The page chain under the top: navigation page → its current page → tabs → tab's page.
        var page = Current(root, reader, sb);
        shot.Top = page;
        var modal = window.Navigation.ModalStack;
        if (modal.Count > 0)
        {
            sb.AppendLine($"-- modal page {modal.Count} of {modal.Count} --");
            page = shot.Top = Current(modal[^1], reader, sb);
        }
        var popups = MopupService.Instance.PopupStack;
        if (popups.Count > 0)
        {
            // The page under the pop-up stays visible behind it; only its title is given.
            sb.AppendLine($"   (under it: {Title(page)})");
            page = shot.Top = popups[^1];
            sb.AppendLine($"-- pop-up {popups.Count} of {popups.Count}: {Describe(page)} --");
        }
        else
        {
            sb.AppendLine($"== {Title(page)} ==");
        }
        reader.Walk(page, 1);
        shot.Text = sb.ToString().TrimEnd();
        return shot;
    }

    private static Page Current(Page page, Reader reader, StringBuilder sb)
    {
        while (true)
        {
            switch (page)
            {
                case NavigationPage nav when nav.CurrentPage is not null:
                    page = nav.CurrentPage;
                    continue;
                case TabbedPage tabs:
                    reader.Shot.Tabs = tabs;
                    sb.Append("tabs:");
                    for (int i = 0; i < tabs.Children.Count; i++)
                    {
                        var child = tabs.Children[i];
                        sb.Append(child == tabs.CurrentPage ? $"  [tab {i}*] " : $"  [tab {i}] ").Append(child.Title);
                    }
                    sb.AppendLine(tabs.IsEnabled ? "" : "  (tab bar disabled)");
                    if (tabs.CurrentPage is null) return tabs;
                    page = tabs.CurrentPage;
                    continue;
                default:
                    return page;
            }
        }
    }

    private static string Describe(Page page) => $"{page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"")}";

    private static string Title(Page page)
    {
        var vm = page.BindingContext;
        var id = vm?.GetType().GetProperty("ViewModelScreenId")?.GetValue(vm) as string;
        return Describe(page) + (string.IsNullOrEmpty(id) ? "" : $" [{id}]") + (page.IsEnabled ? "" : " (disabled)");
    }

    /// <summary>Walks a visual tree and writes what it shows.</summary>
    private sealed class Reader
    {
        public readonly ScreenShot Shot;
        private readonly StringBuilder _sb;
        private readonly Dictionary<Element, string> _names = new(ReferenceEqualityComparer.Instance);

        public Reader(ScreenShot shot, StringBuilder sb) { Shot = shot; _sb = sb; }

        public void Walk(Element element, int depth)
        {
            if (element is null) return;
            CollectNames(element);
            if (element is VisualElement ve && !ve.IsVisible) return;

            var line = Line(element, out var target);
            if (line != null)
            {
                line = line.Replace("\r", "").Replace("\n", " / ");
                if (target != null)
                {
                    target.Number = Shot.Targets.Count + 1;
                    target.Element = element;
                    target.Name ??= NameOf(element);
                    Shot.Targets.Add(target);
                    line = $"[{target.Number}] {line}";
                    if (target.Name != null) line += $"  #{target.Name}";
                    if (target.Parameter != null && target.Parameter != target.Text) line += $"  ({target.Parameter})";
                    if (element is VisualElement v && !v.IsEnabled) line += "  (disabled)";
                }
                _sb.Append(' ', depth * 2).AppendLine(line);
            }

            switch (element)
            {
                case ListView list:
                    Rows(list, depth + 1);
                    return;
                case ItemsView items:
                    Rows(items, depth + 1);
                    return;
                case Button or Label or Entry or Editor or SearchBar or Picker or DatePicker or TimePicker or CheckBox or Switch:
                    return;
            }
            // A tap area's caption is already on its line: its children are listed only when a finger
            // can reach one of them.
            int mark = _sb.Length, targets = Shot.Targets.Count;
            foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            {
                Walk(child, depth + (line != null ? 1 : 0));
            }
            if (target?.Tap != null && line.Contains("(tap area)") && Shot.Targets.Count == targets)
            {
                _sb.Length = mark;
            }
        }

        private string Line(Element e, out Target target)
        {
            target = null;
            switch (e)
            {
                case Button b:
                    // A tap here only calls SendClicked, which raises Clicked and runs the
                    // Command. A finger on a phone also raises Pressed and Released first, so
                    // handlers of those two events never run here.
                    target = new Target { Text = b.Text, Parameter = ParamText(b.CommandParameter), Tap = () => ((IButtonController)b).SendClicked() };
                    return $"(button) {b.Text}";
                case ImageButton ib:
                    target = new Target { Text = Source(ib.Source), Parameter = ParamText(ib.CommandParameter), Tap = () => ib.SendClicked() };
                    return $"(image button) {Source(ib.Source)}";
                case Entry en:
                    // The whole text is set in one step, so TextChanged is raised once, and then
                    // Completed is raised straight away. On a phone the text changes key by key,
                    // and Completed comes only when the user presses the return key.
                    target = new Target { Text = en.Placeholder, Type = t => { en.Text = t; en.SendCompleted(); } };
                    return $"<entry{(en.IsPassword ? " password" : "")} \"{(en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text)}\"{Hint(en.Placeholder)}>";
                case Editor ed:
                    // The whole text is set in one step and no Completed is raised. On a phone the
                    // text changes key by key, and an Editor raises Completed when it loses focus.
                    target = new Target { Text = ed.Placeholder, Type = t => ed.Text = t };
                    return $"<editor \"{ed.Text}\"{Hint(ed.Placeholder)}>";
                case SearchBar sbar:
                    // As with an entry, the text is set in one step and the search button is
                    // pressed straight away, which raises SearchButtonPressed and runs
                    // SearchCommand. On a phone that happens only when the user presses the search
                    // key.
                    target = new Target { Text = sbar.Placeholder, Type = t => { sbar.Text = t; ((ISearchBarController)sbar).OnSearchButtonPressed(); } };
                    return $"<search \"{sbar.Text}\"{Hint(sbar.Placeholder)}>";
                case Picker p:
                    var items = p.Items.Count > 0 ? p.Items.ToList() : (p.ItemsSource?.Cast<object>().Select(o => p.ItemDisplayBinding is null ? o?.ToString() : ItemText(o)).ToList() ?? new());
                    // A phone offers only the listed items. Here a number is taken as the index as
                    // it stands, and any other text is looked up among the items. With items "A"
                    // and "B", "B" gives index 1, while "C" gives -1, which clears the choice.
                    target = new Target { Text = p.Title, Type = t => p.SelectedIndex = int.TryParse(t, out var i) ? i : items.IndexOf(t) };
                    return $"<picker {p.Title}: \"{(p.SelectedIndex >= 0 && p.SelectedIndex < items.Count ? items[p.SelectedIndex] : "")}\" of {string.Join(" | ", items.Select((x, i) => i + "=" + x))}>";
                case DatePicker dp:
                    target = new Target { Type = t => dp.Date = DateTime.Parse(t) };
                    return $"<date {dp.Date:yyyy-MM-dd}>";
                case TimePicker tp:
                    target = new Target { Type = t => tp.Time = TimeSpan.Parse(t) };
                    return $"<time {tp.Time:hh\\:mm}>";
                case CheckBox cb:
                    target = new Target { Tap = () => cb.IsChecked = !cb.IsChecked };
                    return $"(checkbox) [{(cb.IsChecked ? "x" : " ")}]";
                case Switch sw:
                    target = new Target { Tap = () => sw.IsToggled = !sw.IsToggled };
                    return $"(switch) {(sw.IsToggled ? "on" : "off")}";
                case RadioButton rb:
                    target = new Target { Text = rb.Content?.ToString(), Tap = () => rb.IsChecked = true };
                    return $"(radio) ({(rb.IsChecked ? "o" : " ")}) {rb.Content}";
            }

            if (e is CustomHybridWebView web)
            {
                return WebEngine.Show(web, Shot, _sb);
            }
            if (e is WebView plain)
            {
                return plain.Source switch
                {
                    HtmlWebViewSource html => "(web view) " + WebEngine.PlainText(html.Html ?? "").Replace("\n", " / "),
                    UrlWebViewSource url => "(web view) " + url.Url,
                    _ => null,
                };
            }

            string text = e switch
            {
                Label l => l.FormattedText is { } ft ? string.Concat(ft.Spans.Select(s => s.Text)) : l.Text,
                Span s => s.Text,
                ActivityIndicator ai => ai.IsRunning ? "(busy…)" : null,
                Image img when img.GestureRecognizers.Count > 0 => $"(image) {Source(img.Source)}",
                _ => null,
            };

            var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null)
            {
                var view = (View)e;
                target = new Target { Text = text ?? FirstText(view), Parameter = ParamText(tap.CommandParameter), Tap = () => Tapped(tap, view) };
                return text ?? $"(tap area) {target.Text}";
            }
            return string.IsNullOrWhiteSpace(text) ? null : text.Replace("\n", " / ");
        }

        /// <summary>
        /// The tap is raised by calling the recognizer's SendTapped directly, with null in place of
        /// the function that gives the touch position. A handler that asks the tap for its position
        /// therefore gets none, where a phone passes the point that was touched.
        /// </summary>
        private static void Tapped(TapGestureRecognizer tap, View view)
            => typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(tap, new object[] { view, null });

        private void Rows(ListView list, int depth)
        {
            var rows = list.ItemsSource?.Cast<object>().ToList() ?? new();
            _sb.Append(' ', (depth - 1) * 2).AppendLine($"(list, {rows.Count} rows{(NameOf(list) is { } n ? ", #" + n : "")})");
            var cells = list.TemplatedItems;
            for (int i = 0; i < rows.Count; i++)
            {
                var cell = cells[i];
                var index = i;
                var t = new Target { Text = RowText(cell), Parameter = $"row{i}", Tap = () => list.NotifyRowTapped(index, cell) };
                Row(t, cell is ViewCell vc ? vc.View : null, depth);
            }
        }

        private void Rows(ItemsView items, int depth)
        {
            var rows = items.ItemsSource?.Cast<object>().ToList() ?? new();
            _sb.Append(' ', (depth - 1) * 2).AppendLine($"(list, {rows.Count} rows{(NameOf(items) is { } n ? ", #" + n : "")})");
            for (int i = 0; i < rows.Count; i++)
            {
                var item = rows[i];
                var view = RowView(items, item);
                Action tap = null;
                if (items is SelectableItemsView sel && sel.SelectionMode != SelectionMode.None)
                {
                    // In Multiple mode a tap here only adds the item, even when it is already
                    // selected, whereas on a phone tapping a selected row in that mode deselects
                    // it. In Single mode a tap sets SelectedItem.
                    tap = () => { if (sel.SelectionMode == SelectionMode.Multiple) sel.SelectedItems.Add(item); else sel.SelectedItem = item; };
                }
                var t = new Target { Text = view is null ? item?.ToString() : FirstText(view), Parameter = $"row{i}", Tap = tap };
                Row(t, view, depth);
            }
        }

        private void Row(Target t, View view, int depth)
        {
            if (t.Tap != null)
            {
                t.Number = Shot.Targets.Count + 1;
                Shot.Targets.Add(t);
                _sb.Append(' ', depth * 2).AppendLine($"[{t.Number}] row: {t.Text}  ({t.Parameter})");
            }
            else
            {
                _sb.Append(' ', depth * 2).AppendLine($"row: ({t.Parameter})");
            }
            if (view != null)
            {
                // The row's own elements are listed only when a finger can reach one of them.
                int mark = _sb.Length, targets = Shot.Targets.Count;
                Walk(view, depth + 1);
                if (Shot.Targets.Count == targets && t.Tap != null) _sb.Length = mark;
            }
        }

        // The platform builds a CollectionView's rows; here each row's view is built once from the
        // template and kept with the item, inside the list, so that its bindings and state hold.
        private static readonly ConditionalWeakTable<object, View> RowViews = new();

        private static View RowView(ItemsView items, object item)
        {
            if (item is null || items.ItemTemplate is null) return null;
            if (RowViews.TryGetValue(item, out var view) && view.Parent == items) return view;
            var template = items.ItemTemplate is DataTemplateSelector s ? s.SelectTemplate(item, items) : items.ItemTemplate;
            view = template.CreateContent() as View;
            if (view is null) return null;
            view.BindingContext = item;
            view.Parent = items;
            RowViews.AddOrUpdate(item, view);
            return view;
        }

        private static string RowText(Cell cell) => cell switch
        {
            TextCell tc => tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail),
            ViewCell vc => FirstText(vc.View),
            _ => cell?.ToString(),
        };

        /// <summary>All label texts under a view, joined: a row's or a tap area's caption.</summary>
        private static string FirstText(Element view)
        {
            var texts = new List<string>();
            void Collect(Element e)
            {
                if (e is VisualElement ve && !ve.IsVisible) return;
                var lt = e is Label l ? (l.FormattedText is { } ft ? string.Concat(ft.Spans.Select(s => s.Text)) : l.Text) : null;
                if (!string.IsNullOrWhiteSpace(lt)) texts.Add(lt.Replace("\n", " "));
                if (e is Button b && !string.IsNullOrWhiteSpace(b.Text)) texts.Add(b.Text);
                foreach (var c in ((IVisualTreeElement)e).GetVisualChildren().OfType<Element>()) Collect(c);
            }
            if (view != null) Collect(view);
            return string.Join(" | ", texts);
        }

        private string ItemText(object o) => o?.ToString();

        private static string Hint(string placeholder) => string.IsNullOrEmpty(placeholder) ? "" : $" hint \"{placeholder}\"";

        private static string ParamText(object p) => p switch { null => null, string s => s, _ => p.ToString() };

        private static string Source(ImageSource src) => src switch { FileImageSource f => f.File, UriImageSource u => u.Uri?.ToString(), null => "", _ => src.GetType().Name };

        /// <summary>The x:Name of each element: the generated fields of the page and of the views it holds.</summary>
        private void CollectNames(Element owner)
        {
            if (owner is not (Page or ContentView or Layout)) return;
            var type = owner.GetType();
            if (type.Assembly == typeof(Element).Assembly) return;
            for (var t = type; t != null && t.Assembly != typeof(Element).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Element).IsAssignableFrom(f.FieldType) && f.GetValue(owner) is Element el && !_names.ContainsKey(el))
                    {
                        _names[el] = f.Name;
                    }
                }
            }
        }

        private string NameOf(Element e)
            => _names.TryGetValue(e, out var n) ? n
             : !string.IsNullOrEmpty(e.AutomationId) ? e.AutomationId
             : !string.IsNullOrEmpty(e.StyleId) && e.StyleId != e.GetType().FullName ? e.StyleId
             : null;
    }
}
