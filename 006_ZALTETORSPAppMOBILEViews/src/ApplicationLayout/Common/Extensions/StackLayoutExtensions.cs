using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Shapes;

namespace ApplicationLayout.Common.Extensions // Hoặc namespace khác phù hợp với ApplicationLayout
{
    /// <summary>
    /// Same show or hide rule as the collection form, but it takes the layout itself as an IView
    /// and treats it as its children list.
    /// </summary>
    public static class StackLayoutExtensions
    {
        private static readonly ConditionalWeakTable<View, StrongBox<Thickness>> HiddenMargins = new();
        /// <summary>
        /// Hiển thị hoặc ẩn một phần tử con trong StackChildren và tự động điều chỉnh margin của phần tử sau nó.
        /// </summary>
        /// <param name="stackChildren">Tập hợp các phần tử con của StackLayout.</param>
        /// <param name="element">Phần tử con cần hiển thị/ẩn.</param>
        /// <param name="visible">True để hiển thị, False để ẩn.</param>
        public static void SetElementVisible(this Microsoft.Maui.IView? stackChildren, View? element, bool visible)
        {
            // A null layout or element is ignored silently.
            if (stackChildren is null || element is null) 
            {
                return;
            }
            // A direct cast: an IView that does not implement IList<IView> throws
            // InvalidCastException here instead of returning.
            var stackChildData = (IList<Microsoft.Maui.IView>)stackChildren;
            int index = stackChildData.IndexOf(element);

            // Reference lookup; a child of another layout is only logged in debug output and
            // nothing changes.
            if (index == -1) // Phần tử không tồn tại trong StackChildren
            {
                System.Diagnostics.Debug.WriteLine($"Warning: Element '{element.GetType().Name}' not found in StackLayout children collection.");
                return;
            }

            // Returning early when the state already matches keeps the margin shift from being
            // applied twice.
            if (visible)
            {
                // --- Logic Hiển thị ---
                if (element.IsVisible)
                {
                    return; // Đã hiển thị rồi
                }
                else
                {
                    element.IsVisible = true; // Hiển thị phần tử
                    if (HiddenMargins.TryGetValue(element, out var savedMargin))
                    {
                        element.Margin = savedMargin.Value;
                        HiddenMargins.Remove(element);
                    }
                    Thickness currentMargin = element.Margin;

                    // Xác định lại margin cho phần tử sau nó NẾU NÓ TỒN TẠI
                    if (index + 1 < stackChildData.Count && stackChildData[index + 1] is View nextElement)
                    {
                        Thickness elementMargin = element.Margin;
                        Thickness nextOriginalMargin = nextElement.Margin;
                        // Adds the element's margin onto the next sibling. Example: element 8
                        // bottom, next 2 bottom gives next 10 bottom.
                        nextElement.Margin = new Thickness(
                            nextOriginalMargin.Left + elementMargin.Left,
                            nextOriginalMargin.Top + elementMargin.Top,
                            nextOriginalMargin.Right + elementMargin.Right,
                            nextOriginalMargin.Bottom + elementMargin.Bottom
                        );
                    }
                }
            }
            else
            {
                // --- Logic Ẩn ---
                if (!element.IsVisible)
                {
                    return; // Đã ẩn rồi
                }
                else
                {
                    // Captured before the element's margin is zeroed below, since the subtraction
                    // needs the old value.
                    Thickness elementMargin = element.Margin;

                    // Điều chỉnh margin của phần tử sau nó (nếu nó tồn tại và là View)
                    // Phải làm TRƯỚC khi thay đổi margin của phần tử bị ẩn
                    if (index + 1 < stackChildData.Count && stackChildData[index + 1] is View nextElement)
                    {
                        Thickness nextOriginalMargin = nextElement.Margin;
                        // Takes the element's margin back off the next sibling. Example: element 8
                        // bottom, next 10 bottom gives next 2 bottom.
                        nextElement.Margin = new Thickness(
                            nextOriginalMargin.Left - elementMargin.Left,
                            nextOriginalMargin.Top - elementMargin.Top,
                            nextOriginalMargin.Right - elementMargin.Right,
                            nextOriginalMargin.Bottom - elementMargin.Bottom
                        );
                    }
                    HiddenMargins.AddOrUpdate(element, new StrongBox<Thickness>(elementMargin));
                    element.Margin = new Thickness(
                             0,
                             0,
                             0,
                             0);
                    // Hiding comes last, after the margin has been moved to the sibling and
                    // cleared.
                    element.IsVisible = false; // Ẩn phần tử sau khi xử lý margin
                }
            }
        }
    }
}
