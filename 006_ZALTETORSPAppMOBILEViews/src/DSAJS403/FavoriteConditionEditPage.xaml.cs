/*
 * Nests a private, sealed, partial EditContext type inside the FavoriteConditionEditPage class.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using Syncfusion.Maui.Core;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS403;
public partial class FavoriteConditionEditPage : ContentPageBase
{
    private sealed partial class EditContext
    {
        /// <summary>
        /// Constructing an EditContext sets no state here, since the constructor body is empty.
        /// </summary>
        public EditContext(){}
    }
}
