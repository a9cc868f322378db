using Microsoft.Maui.Controls.Shapes;
using System;
using System.Collections.Generic;

namespace ZALTETOR.SPApp.MOBILE.Common.Extensions // Hoặc namespace khác phù hợp với ApplicationLayout
{
    /// <summary>
    /// Extension methods that show or hide one child of a stack layout while moving that child's
    /// margin onto the next sibling.
    /// </summary>
    public static class StackLayoutExtensions
    {
        /// <summary>
        /// Hiển thị hoặc ẩn một phần tử con trong StackChildren và tự động điều chỉnh margin của phần tử sau nó.
        /// </summary>
        /// <param name="stackChildren">Tập hợp các phần tử con của StackLayout.</param>
        /// <param name="element">Phần tử con cần hiển thị/ẩn.</param>
        /// <param name="visible">True để hiển thị, False để ẩn.</param>
        public static void SetElementVisible(this IList<Microsoft.Maui.IView> stackChildren, View element, bool visible)
        {
            // A null collection or element is ignored silently, so callers need no guard.
            if (stackChildren is null || element is null)
            {
                return;
            }

            int index = stackChildren.IndexOf(element);

            // IndexOf compares by reference; an element from another layout is only logged in
            // debug output and nothing changes.
            if (index == -1) // Phần tử không tồn tại trong StackChildren
            {
                System.Diagnostics.Debug.WriteLine($"Warning: Element '{element.GetType().Name}' not found in StackLayout children collection.");
                return;
            }

            // Each branch returns early when the element is already in the requested state, so
            // repeated calls never add or subtract a margin twice.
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
                    Thickness currentMargin = element.Margin;

                    // Xác định lại margin cho phần tử sau nó NẾU NÓ TỒN TẠI
                    if (index + 1 < stackChildren.Count && stackChildren[index + 1] is View nextElement)
                    {
                        Thickness elementMargin = element.Margin;
                        Thickness nextOriginalMargin = nextElement.Margin;
                        // Adds the shown element's margin onto the next sibling. Example: element
                        // 10 top, next 4 top gives next 14 top.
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
                    Thickness elementMargin = element.Margin;

                    // Điều chỉnh margin của phần tử sau nó (nếu nó tồn tại và là View)
                    // Phải làm TRƯỚC khi thay đổi margin của phần tử bị ẩn
                    if (index + 1 < stackChildren.Count && stackChildren[index + 1] is View nextElement)
                    {
                        Thickness nextOriginalMargin = nextElement.Margin;
                        // Subtracts the hidden element's margin from the next sibling. Example:
                        // element 10 top, next 14 top gives next 4 top.
                        nextElement.Margin = new Thickness(
                            nextOriginalMargin.Left - elementMargin.Left,
                            nextOriginalMargin.Top - elementMargin.Top,
                            nextOriginalMargin.Right - elementMargin.Right,
                            nextOriginalMargin.Bottom - elementMargin.Bottom
                        );
                    }
                    // The hidden element keeps its margin, so showing it later adds that margin back
                    // to the next sibling.
                    element.Margin = new Thickness(
                             elementMargin.Left,
                             elementMargin.Top,
                             elementMargin.Right,
                             elementMargin.Bottom);
                    element.IsVisible = false; // Ẩn phần tử sau khi xử lý margin
                }
            }
        }
    }
}
