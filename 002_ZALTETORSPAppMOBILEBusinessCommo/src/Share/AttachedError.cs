/*
 * Defines an attached boolean property, false unless set, that any bindable object can carry, with
 * static accessors to read and write it on that object.
 */
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    public class AttachedError
    {
        public static readonly BindableProperty IsErrorProperty =
            BindableProperty.CreateAttached
            (
                "IsError",
                typeof(bool),
                typeof(AttachedError),
                false
            );

        public static bool GetIsError(BindableObject obj)
        {
            // Returns false for an object on which the value was never set.
            return ((bool)obj.GetValue(IsErrorProperty));
        }

        public static void SetIsError(BindableObject obj, bool value)
        {
            obj.SetValue(IsErrorProperty, value);
        }
    }
}
