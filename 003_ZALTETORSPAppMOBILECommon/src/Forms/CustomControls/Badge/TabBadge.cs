/*
 * Declares the badge position values and attached bindable properties that let any bindable object
 * carry badge text, colours, position and margin. Each property has a static getter and setter
 * that simply read or write the value on the given object. Unset values fall back to the defaults
 * given at creation: null text, red background, white text, top-right and zero margin.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.Badge
{
    /// <summary>
    /// バッジの表示位置
    /// </summary>
    public enum BadgePosition
    {
        /// <summary>
        /// The members take the implicit values 0 to 8 in order, so any stored numeric value
        /// depends on this order and inserting a member shifts those after it.
        /// </summary>
        PositionTopRight,
        PositionTopLeft,
        PositionBottomRight,
        PositionBottomLeft,
        PositionCenter,
        PositionTopCenter,
        PositionBottomCenter,
        PositionLeftCenter,
        PositionRightCenter,
    }

    /// <summary>
    /// タブのバッジ（未読数など）の添付プロパティ
    /// 描画は端末側のタブのハンドラーが行う。
    /// </summary>
    public static class TabBadge
    {
        /// <summary>
        /// Defaults to null when nothing is set on a view.
        /// </summary>
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), default(string));

        /// <summary>
        /// Red is what GetBadgeColor returns for a view that never set a colour.
        /// </summary>
        public static readonly BindableProperty BadgeColorProperty = BindableProperty.CreateAttached("BadgeColor", typeof(Color), typeof(TabBadge), Colors.Red);

        /// <summary>
        /// White is the default text colour.
        /// </summary>
        public static readonly BindableProperty BadgeTextColorProperty = BindableProperty.CreateAttached("BadgeTextColor", typeof(Color), typeof(TabBadge), Colors.White);

        /// <summary>
        /// Top-right is the default position.
        /// </summary>
        public static readonly BindableProperty BadgePositionProperty = BindableProperty.CreateAttached("BadgePosition", typeof(BadgePosition), typeof(TabBadge), BadgePosition.PositionTopRight);

        /// <summary>
        /// default(Thickness) is zero on all four sides.
        /// </summary>
        public static readonly BindableProperty BadgeMarginProperty = BindableProperty.CreateAttached("BadgeMargin", typeof(Thickness), typeof(TabBadge), default(Thickness));

        /// <summary>
        /// Each accessor casts GetValue to the declared type and needs a non-null view; an unset
        /// view yields the default above.
        /// </summary>
        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);
        public static void SetBadgeText(BindableObject view, string value) => view.SetValue(BadgeTextProperty, value);

        public static Color GetBadgeColor(BindableObject view) => (Color)view.GetValue(BadgeColorProperty);
        public static void SetBadgeColor(BindableObject view, Color value) => view.SetValue(BadgeColorProperty, value);

        public static Color GetBadgeTextColor(BindableObject view) => (Color)view.GetValue(BadgeTextColorProperty);
        public static void SetBadgeTextColor(BindableObject view, Color value) => view.SetValue(BadgeTextColorProperty, value);

        public static BadgePosition GetBadgePosition(BindableObject view) => (BadgePosition)view.GetValue(BadgePositionProperty);
        public static void SetBadgePosition(BindableObject view, BadgePosition value) => view.SetValue(BadgePositionProperty, value);

        public static Thickness GetBadgeMargin(BindableObject view) => (Thickness)view.GetValue(BadgeMarginProperty);
        public static void SetBadgeMargin(BindableObject view, Thickness value) => view.SetValue(BadgeMarginProperty, value);
    }
}
