/*
 * Lays out children from left to right and wraps to a new row when the next child would go past
 * the width inside the padding. The layout creates a manager whose Measure walks the visible
 * children to find the widest row and the total height. Its ArrangeChildren repeats the same walk
 * using each child's DesiredSize from that measure pass, so the two passes must keep the same
 * break rule. Changing Spacing invalidates the measure so both passes run again, and the spacing
 * is used both between items in a row and between rows.
 */
using Microsoft.Maui.Layouts;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomView
{
    /// <summary>
    /// 折り返しレイアウト
    /// 子要素を横に並べ、幅が足りない場合は次の行へ折り返す（経路の駅名・路線アイコン表示用）
    /// </summary>
    public class RepeatableWrapLayout : Layout
    {
        /// <summary>
        /// 子要素間の間隔（横・縦共通）
        /// </summary>
        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(nameof(Spacing), typeof(double), typeof(RepeatableWrapLayout), 0.0,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeatableWrapLayout)bindable).InvalidateMeasure());

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        /// <summary>
        /// Every measure and arrange of this layout goes through the manager created here.
        /// </summary>
        protected override ILayoutManager CreateLayoutManager() => new WrapLayoutManager(this);

        /// <summary>
        /// 折り返し配置の計算
        /// </summary>
        private class WrapLayoutManager : LayoutManager
        {
            private readonly RepeatableWrapLayout _layout;

            public WrapLayoutManager(RepeatableWrapLayout layout) : base(layout)
            {
                _layout = layout;
            }

            public override Size Measure(double widthConstraint, double heightConstraint)
            {
                var padding = _layout.Padding;
                // This is the width left for children; when the constraint is infinite no child
                // ever wraps.
                double maxWidth = widthConstraint - padding.HorizontalThickness;
                double x = 0, y = 0, rowHeight = 0, usedWidth = 0;

                foreach (var child in _layout)
                {
                    if (child.Visibility == Visibility.Collapsed)
                    {
                        continue;
                    }
                    // Each child may use up to the full row width, and its height is unbounded.
                    var size = child.Measure(maxWidth, double.PositiveInfinity);
                    // The x > 0 check keeps a child that is wider than the row on a row of its
                    // own, instead of wrapping before the first item and leaving an empty row.
                    if (x > 0 && x + size.Width > maxWidth)
                    {
                        // 次の行へ折り返す
                        y += rowHeight + _layout.Spacing;
                        x = 0;
                        rowHeight = 0;
                    }
                    x += size.Width + _layout.Spacing;
                    // x carries a trailing spacing after each child, so that spacing is taken off
                    // when the row width is recorded. Example: widths 40 and 30 with spacing 5
                    // give x = 80 and usedWidth = 75.
                    usedWidth = Math.Max(usedWidth, x - _layout.Spacing);
                    rowHeight = Math.Max(rowHeight, size.Height);
                }

                // The height is all finished rows plus the current row; with no visible children
                // only the padding remains.
                return new Size(usedWidth + padding.HorizontalThickness, y + rowHeight + padding.VerticalThickness);
            }

            public override Size ArrangeChildren(Rect bounds)
            {
                var padding = _layout.Padding;
                double maxWidth = bounds.Width - padding.HorizontalThickness;
                double x = 0, y = 0, rowHeight = 0;

                foreach (var child in _layout)
                {
                    if (child.Visibility == Visibility.Collapsed)
                    {
                        continue;
                    }
                    // Uses the size stored by the preceding Measure call instead of measuring the
                    // child again.
                    var size = child.DesiredSize;
                    // This is the same break rule as Measure, but maxWidth comes from the final
                    // bounds, which can differ from the width constraint given to Measure.
                    if (x > 0 && x + size.Width > maxWidth)
                    {
                        y += rowHeight + _layout.Spacing;
                        x = 0;
                        rowHeight = 0;
                    }
                    child.Arrange(new Rect(bounds.X + padding.Left + x, bounds.Y + padding.Top + y, size.Width, size.Height));
                    x += size.Width + _layout.Spacing;
                    rowHeight = Math.Max(rowHeight, size.Height);
                }

                return bounds.Size;
            }
        }
    }
}
