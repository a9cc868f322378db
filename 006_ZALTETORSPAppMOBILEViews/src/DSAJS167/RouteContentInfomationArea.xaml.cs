using ZALTETOR.SPApp.MOBILE.Common.Attributes;
using ZALTETOR.SPApp.MOBILE.Common.Commons;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Controls;
using ZALTETOR.SPApp.MOBILE.Common.Extendeds;
using ZALTETOR.SPApp.MOBILE.Common.FIleModels;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.LayoutFactories;
using ZALTETOR.SPApp.MOBILE.Common.Sqlite.DataAccess;
using ZALTETOR.SPApp.MOBILE.Common.Sqlite.Entity;
using ZALTETOR.SPApp.MOBILE.Common.Sqlite.TableModel;
using ZALTETOR.SPApp.MOBILE.Controllers.DSAJS012;
using ZALTETOR.SPApp.MOBILE.Controllers.DSAJS029;
using ZALTETOR.SPApp.MOBILE.Controllers.DSAJS030;
using ZALTETOR.SPApp.MOBILE.Controllers.DSAJS130;
using ZALTETOR.SPApp.MOBILE.Controllers.DSAJS130.ResponseData;
using ZALTETOR.SPApp.MOBILE.Controllers.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS167;
using ZALTETOR.SPApp.MOBILE.Resouces.Languages;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS012;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS029;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS030;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS130;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DSAJS167;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;
using static ZALTETOR.SPApp.MOBILE.Common.Constants.ZALTETORFieldConstant;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RouteContentInfomationArea : ContentView
{
    /// <summary>
    /// Builds the view from its compiled XAML, so named elements from the markup exist once the
    /// constructor returns and not before.
    /// </summary>
    public RouteContentInfomationArea()
    {
        // Must run before any code touches fields declared in the markup; until it runs those
        // fields are null.
        InitializeComponent();
    }
}
