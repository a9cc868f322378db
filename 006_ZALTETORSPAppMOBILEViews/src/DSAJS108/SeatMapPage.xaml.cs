using static ZALTETOR.SPApp.MOBILE.Common.ConstantValues.MessageCodes.MessageCodeDef;
using static ZALTETOR.SPApp.MOBILE.Common.ConstantValues.PopupIds.PopupIdDef;
using static ZALTETOR.SPApp.MOBILE.Common.ConstantValues.ScreenIds.ScreenIdDef;

using ZALTETOR.SPApp.MOBILE.BusinessCommon.Base;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.ConstantValues.ControlIds;
using ZALTETOR.SPApp.MOBILE.Common.Logger;
using ZALTETOR.SPApp.MOBILE.Models.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS108.ViewOptions;
using Syncfusion.Maui.Buttons;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

public partial class SeatMapPage : ContentPageBase
{
}
