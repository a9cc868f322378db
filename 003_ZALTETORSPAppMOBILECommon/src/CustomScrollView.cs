/*
 * Adds a bindable flag to ScrollView that jumps the content to its start, without animation, and
 * then clears itself.
 */
namespace ZALTETOR.SPApp.MOBILE.Common
{
    public class CustomScrollView : ScrollView
    {
        /// <summary>
        /// OneWay by default, so the reset to false is not pushed back to a bound source.
        /// </summary>
        public static readonly BindableProperty IsScrollToStartProperty = BindableProperty.Create(
            nameof(IsScrollToStart),
            typeof(bool),
            typeof(CustomScrollView),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay
        );

        public bool IsScrollToStart
        {
            get => (bool)GetValue(IsScrollToStartProperty);
            set => SetValue(IsScrollToStartProperty, value);
        }

        public CustomScrollView()
        {

        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(IsScrollToStart))
            {
                if (this != null && this.IsScrollToStart == true)
                {
                    this.ScrollToAsync(this, ScrollToPosition.Start, false);

                    // Clearing lets the next true register as a change; the nested notification
                    // sees false and skips scrolling.
                    this.IsScrollToStart = false;
                }
            }
        }
    }
}
