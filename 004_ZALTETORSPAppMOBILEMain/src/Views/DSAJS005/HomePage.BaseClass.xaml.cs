using ZALTETOR.SPApp.MOBILE.Common.Base;
using System.Timers;
using Syncfusion.Maui.ListView;
using System.Reflection.Metadata.Ecma335;
using Microsoft.Extensions.Logging;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;

public partial class HomePage : ContentPageBase
{
}
