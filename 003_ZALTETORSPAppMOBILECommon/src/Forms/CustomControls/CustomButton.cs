/*
 * Swaps a button's text colour between two bindable colours according to IsEnabled. Changing
 * either colour, or IsEnabled itself, calls the one helper that picks the colour for the current
 * state and writes it to TextColor.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls
{
    /// <summary>
    /// 活性・非活性で文字色を切り替えるボタン
    /// </summary>
    public class CustomButton : Button
    {
        /// <summary>
        /// The default is null, which means leave TextColor as it is for this state.
        /// </summary>
        public static readonly BindableProperty EnabledTextColorProperty = BindableProperty.Create(
            nameof(EnabledTextColor), typeof(Color), typeof(CustomButton), null,
            propertyChanged: (bindable, oldValue, newValue) => (bindable as CustomButton)?.UpdateTextColor());

        public static readonly BindableProperty DisabledTextColorProperty = BindableProperty.Create(
            nameof(DisabledTextColor), typeof(Color), typeof(CustomButton), null,
            propertyChanged: (bindable, oldValue, newValue) => (bindable as CustomButton)?.UpdateTextColor());

        /// <summary>
        /// 活性時の文字色
        /// </summary>
        public Color EnabledTextColor
        {
            get => (Color)GetValue(EnabledTextColorProperty);
            set => SetValue(EnabledTextColorProperty, value);
        }

        /// <summary>
        /// 非活性時の文字色
        /// </summary>
        public Color DisabledTextColor
        {
            get => (Color)GetValue(DisabledTextColorProperty);
            set => SetValue(DisabledTextColorProperty, value);
        }

        /// <summary>
        /// IsEnabled has no separate callback here, so its change is caught through the
        /// property-changed notification.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsEnabled))
            {
                UpdateTextColor();
            }
        }

        /// <summary>
        /// If only EnabledTextColor is set, disabling keeps the enabled colour, since a null colour
        /// skips the assignment; a TextColor set directly is overwritten on the next toggle.
        /// </summary>
        private void UpdateTextColor()
        {
            var color = IsEnabled ? EnabledTextColor : DisabledTextColor;
            if (color != null)
            {
                TextColor = color;
            }
        }
    }
}
