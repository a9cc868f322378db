// Stand-in for Syncfusion's list view enums: AutoFitMode, CachingStrategy, SelectionMode, DragStartMode.
namespace Syncfusion.Maui.ListView;

/// <summary>How an item's height is found: the fixed ItemSize (None) or the item's own content.</summary>
public enum AutoFitMode
{
    None,
    Height,
    DynamicHeight,
}

/// <summary>Whether item views are reused while scrolling.</summary>
public enum CachingStrategy
{
    CreateNewTemplate,
    RecycleTemplate,
}

/// <summary>How many items can be selected.</summary>
public enum SelectionMode
{
    None,
    Single,
    SingleDeselect,
    Multiple,
}

/// <summary>What starts dragging an item to reorder the list.</summary>
public enum DragStartMode
{
    None,
    OnHold,
    OnDragIndicator,
}
