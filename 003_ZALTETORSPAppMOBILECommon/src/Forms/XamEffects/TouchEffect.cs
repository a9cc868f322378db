/*
 * Lets XAML attach tap commands and a touch colour to views. TouchEffect carries a Command and a
 * CommandParameter. Effects.TouchEffects is an attached list created per view on first read. Each
 * effect added to it receives the view's binding context and a TapGestureRecognizer bound to the
 * effect's command, so tapping the view runs that command. The Color attached property only stores
 * a value here.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects
{
    /// <summary>
    /// タッチ効果
    /// 添付プロパティ Color はタッチ時の色（描画は端末側）。
    /// 要素として Effects.TouchEffects に置くと、タップで Command を実行する。
    /// </summary>
    public class TouchEffect : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.CreateAttached("Color", typeof(Color), typeof(TouchEffect), null);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TouchEffect), null);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TouchEffect), null);

        /// <summary>
        /// Returns null when no colour was set, since the property's default is null.
        /// </summary>
        public static Color GetColor(BindableObject view) => (Color)view.GetValue(ColorProperty);

        public static void SetColor(BindableObject view, Color value) => view.SetValue(ColorProperty, value);

        /// <summary>
        /// タップ時のコマンド
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// タップ時のコマンドのパラメータ
        /// </summary>
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
    }

    /// <summary>
    /// ビューに付けるタッチ効果の一覧
    /// </summary>
    public static class Effects
    {
        /// <summary>
        /// defaultValueCreator runs per bindable object, so each view gets its own collection tied
        /// to that view. A bindable that is not a View gets a collection with no view, which stores
        /// effects but wires no taps.
        /// </summary>
        public static readonly BindableProperty TouchEffectsProperty = BindableProperty.CreateAttached(
            "TouchEffects", typeof(IList<TouchEffect>), typeof(Effects), null,
            defaultValueCreator: bindable => new TouchEffectCollection(bindable as View));

        public static IList<TouchEffect> GetTouchEffects(BindableObject view) => (IList<TouchEffect>)view.GetValue(TouchEffectsProperty);

        /// <summary>
        /// 追加されたタッチ効果をビューのタップに結び付ける
        /// </summary>
        private class TouchEffectCollection : ObservableCollection<TouchEffect>
        {
            private readonly View _view;

            public TouchEffectCollection(View aView)
            {
                _view = aView;
                if (_view != null)
                {
                    // Effects are not part of the visual tree and do not inherit the view's
                    // binding context. This pushes each new context to every effect already in the
                    // list.
                    _view.BindingContextChanged += (s, e) =>
                    {
                        foreach (var effect in this)
                        {
                            BindableObject.SetInheritedBindingContext(effect, _view.BindingContext);
                        }
                    };
                }
            }

            protected override void InsertItem(int index, TouchEffect item)
            {
                base.InsertItem(index, item);
                if (_view == null || item == null) return;
                // Also sets the context at insertion, so bindings on the effect resolve even when
                // the view's context was set before the effect was added.
                BindableObject.SetInheritedBindingContext(item, _view.BindingContext);
                var tap = new TapGestureRecognizer();
                // The bindings use the effect as their source, so later changes to its Command or
                // CommandParameter reach the recognizer.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TouchEffect.Command), source: item));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(TouchEffect.CommandParameter), source: item));
                // A separate recognizer is added to the view for each effect inserted.
                _view.GestureRecognizers.Add(tap);
            }
        }
    }
}
