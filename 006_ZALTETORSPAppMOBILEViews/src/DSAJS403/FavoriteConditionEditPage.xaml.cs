using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Configs;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.Statics;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using ZALTETOR.SPApp.MOBILE.Views.Common;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Picker;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS403;
public partial class FavoriteConditionEditPage : ContentPageBase
{
    private sealed partial class EditContext
    {
        /// <summary>
        /// Public parameterless constructor with an empty body, so creating an instance runs no
        /// logic and has no side effects.
        /// </summary>
        public EditContext(){}
    }
}
