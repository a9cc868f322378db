// Stand-in for Syncfusion's SfListView: a scrolling list that makes one view a row from ItemTemplate, on a ContentView with a BindableLayout.
using System.Collections;

namespace Syncfusion.Maui.ListView;

/// <summary>
/// A list: one row an item of <see cref="ItemsSource"/>, made from <see cref="ItemTemplate"/>
/// with the item as its BindingContext, then the footer made from <see cref="FooterTemplate"/>.
/// A row is <see cref="ItemSize"/> high when <see cref="AutoFitMode"/> is None, else as high as
/// its content; <see cref="ItemSpacing"/> is the space around each row.
/// </summary>
public class SfListView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => BindableLayout.SetItemsSource(((SfListView)bindable).rows, (IEnumerable)newValue));

    public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).UpdateRowTemplate());

    public static readonly BindableProperty FooterTemplateProperty =
        BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).footer.Content = CreateView((DataTemplate)newValue));

    public static readonly BindableProperty AutoFitModeProperty =
        BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).UpdateRowTemplate());

    public static readonly BindableProperty ItemSizeProperty =
        BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 48d,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).UpdateRowTemplate());

    public static readonly BindableProperty ItemSpacingProperty =
        BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).UpdateRowTemplate());

    public static readonly BindableProperty CachingStrategyProperty =
        BindableProperty.Create(nameof(CachingStrategy), typeof(CachingStrategy), typeof(SfListView), CachingStrategy.RecycleTemplate);

    /// <summary>
    /// In this stub SelectionMode, SelectionBackground, DragStartMode and CachingStrategy are only
    /// stored and nothing reads them, so no row can be selected, dragged or recycled here, unlike
    /// Syncfusion's SfListView, which acts on these settings.
    /// </summary>
    public static readonly BindableProperty SelectionModeProperty =
        BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);

    public static readonly BindableProperty SelectionBackgroundProperty =
        BindableProperty.Create(nameof(SelectionBackground), typeof(Color), typeof(SfListView), null);

    public static readonly BindableProperty DragStartModeProperty =
        BindableProperty.Create(nameof(DragStartMode), typeof(DragStartMode), typeof(SfListView), DragStartMode.None);

    public static readonly BindableProperty AllowGroupExpandCollapseProperty =
        BindableProperty.Create(nameof(AllowGroupExpandCollapse), typeof(bool), typeof(SfListView), false);

    private readonly VerticalStackLayout rows = new();
    private readonly ContentView footer = new();

    public SfListView()
    {
        // This stub builds every row at once in a stack inside a ScrollView, whereas Syncfusion's
        // SfListView virtualizes its rows and makes views only for the items in sight.
        Content = new ScrollView
        {
            Content = new VerticalStackLayout { Children = { rows, footer } },
        };
        UpdateRowTemplate();
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public DataTemplate ItemTemplate
    {
        get => (DataTemplate)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public DataTemplate FooterTemplate
    {
        get => (DataTemplate)GetValue(FooterTemplateProperty);
        set => SetValue(FooterTemplateProperty, value);
    }

    public AutoFitMode AutoFitMode
    {
        get => (AutoFitMode)GetValue(AutoFitModeProperty);
        set => SetValue(AutoFitModeProperty, value);
    }

    /// <summary>The height of a row when <see cref="AutoFitMode"/> is None.</summary>
    public double ItemSize
    {
        get => (double)GetValue(ItemSizeProperty);
        set => SetValue(ItemSizeProperty, value);
    }

    public Thickness ItemSpacing
    {
        get => (Thickness)GetValue(ItemSpacingProperty);
        set => SetValue(ItemSpacingProperty, value);
    }

    public CachingStrategy CachingStrategy
    {
        get => (CachingStrategy)GetValue(CachingStrategyProperty);
        set => SetValue(CachingStrategyProperty, value);
    }

    public SelectionMode SelectionMode
    {
        get => (SelectionMode)GetValue(SelectionModeProperty);
        set => SetValue(SelectionModeProperty, value);
    }

    public Color SelectionBackground
    {
        get => (Color)GetValue(SelectionBackgroundProperty);
        set => SetValue(SelectionBackgroundProperty, value);
    }

    public DragStartMode DragStartMode
    {
        get => (DragStartMode)GetValue(DragStartModeProperty);
        set => SetValue(DragStartModeProperty, value);
    }

    public bool AllowGroupExpandCollapse
    {
        get => (bool)GetValue(AllowGroupExpandCollapseProperty);
        set => SetValue(AllowGroupExpandCollapseProperty, value);
    }

    /// <summary>Makes the rows again from the current template, size and spacing.</summary>
    private void UpdateRowTemplate()
    {
        BindableLayout.SetItemTemplate(rows, new DataTemplate(() => new ContentView
        {
            Padding = ItemSpacing,
            HeightRequest = AutoFitMode == AutoFitMode.None ? ItemSize : -1,
            Content = CreateView(ItemTemplate),
        }));
    }

    private static View CreateView(DataTemplate template)
    {
        var content = template?.CreateContent();
        return content as View ?? (content as ViewCell)?.View;
    }
}
