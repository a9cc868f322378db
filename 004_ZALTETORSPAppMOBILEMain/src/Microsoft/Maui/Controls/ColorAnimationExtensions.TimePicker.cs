using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Diagnostics;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Extensions for animating a TimePicker's colours smoothly
    /// </summary>
    internal static class ColorAnimationExtensions_TimePicker
    {
        /// <summary>
        /// Animate a TimePicker's text colour smoothly to a new value
        /// </summary>
        /// <param name="element">The element to animate.</param>
        /// <param name="color">The color to animate to.</param>
        /// <param name="rate">The frame rate for this animation.</param>
        /// <param name="length">The length in milliseconds of the animation.</param>
        /// <param name="easing">The easing function to use for the animation.</param>
        /// <returns><see langword="true"/> if the target function signalled the end of the asynchronous operation, and the operation needs to be committed;<see langword="false"/> if the target function will execute the operation itself.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="element"/> or <paramref name="color"/> is <see langword="null"/>.</exception> 
        public static Task<bool> TextColorTo(this TimePicker element, Color color, uint rate = 16, uint length = 250, Easing? easing = null)
        {
            // The returned task always completes: true once the animation finishes, false if
            // setting it up throws an ArgumentException.
            ArgumentNullException.ThrowIfNull(element);
            ArgumentNullException.ThrowIfNull(color);

            // TimePicker already implements ITextStyle in MAUI, so this check only matters if the
            // parameter type is ever widened.
            if (element is not ITextStyle)
            {
                throw new ArgumentException($"Element must implement {nameof(ITextStyle)}", nameof(element));
            }

            // Nothing is converted here; the variable is the same TimePicker, used so the
            // null-coalescing assignment below reads as an ITextStyle step.
            var elementAsITextStyle = element;

            //Ensure the object /actually has/ a property TextColor to animate
            elementAsITextStyle.TextColor ??= Colors.Transparent;

            // Completion is reported through this source because Commit returns immediately and
            // only signals the end through its finished callback.
            TaskCompletionSource<bool> animationCompletionSource = new();

            try
            {
                // 1. Create an animation with 4 BaseAnimations. 1 animation for 
                // RGBA for the first 4 for the length
                Animation animation = new();
                // Each channel animation reads the start value from TextColor now, so the four
                // must be built before the first frame changes the colour.
                animation.Add(0, 1, CreateAnimationForRed(element, color.Red));
                animation.Add(0, 1, CreateAnimationForGreen(element, color.Green));
                animation.Add(0, 1, CreateAnimationForBlue(element, color.Blue));
                animation.Add(0, 1, CreateAnimationForAlpha(element, color.Alpha));

                // 2. Do the Animation
                animation.Commit(element,
                    "TextColorTo",
                    rate,
                    length,
                    easing,
                    (d, b) => animationCompletionSource.SetResult(true));
            }
            catch (ArgumentException ae)
            {
                // Because of this https://github.com/dotnet/maui/issues/11475 we are just catching if we are animating using CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions.WithAlpha()
                System.Diagnostics.Trace.WriteLine($"{ae.GetType().Name} thrown in {typeof(ColorAnimationExtensions_TimePicker).FullName}: {ae.Message}");
                // A failed setup still completes the task with false, so awaiting callers never
                // hang.
                animationCompletionSource.SetResult(false);
            }

            return animationCompletionSource.Task;
        }

        internal static Animation CreateAnimationForRed(TimePicker element, float targetRed)
        {
            return new Animation(v =>
            {
                // Every channel rebuilds the whole colour from the current TextColor, so the four
                // children running together each keep the others' latest values.
                element.TextColor = element.TextColor.WithRed(v);
            },
            element.TextColor.Red,
            targetRed);
        }




        internal static Animation CreateAnimationForGreen(TimePicker element, float targetGreen)
        {
            return new Animation(v =>
            {
                element.TextColor = element.TextColor.WithGreen(v);
            },
            element.TextColor.Green,
            targetGreen);
        }

        internal static Animation CreateAnimationForBlue(TimePicker element, float targetBlue)
        {
            return new Animation(v =>
            {
                element.TextColor = element.TextColor.WithBlue(v);
            },
            element.TextColor.Blue,
            targetBlue);
        }

        internal static Animation CreateAnimationForAlpha(TimePicker element, float targetAlpha)
        {
            return new Animation(v =>
            {
                // The value is cast to float before WithAlpha, unlike the other channels.
                element.TextColor = element.TextColor.WithAlpha((float)v);
            },
            element.TextColor.Alpha,
            targetAlpha);
        }
    }
}
