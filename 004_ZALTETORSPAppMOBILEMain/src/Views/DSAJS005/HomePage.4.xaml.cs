using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using ZALTETOR.SPApp.MOBILE.Common.Loggers;
using ZALTETOR.SPApp.MOBILE.Common.Models;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.UserControls;
using ZALTETOR.SPApp.MOBILE.Common.Utility;
using ZALTETOR.SPApp.MOBILE.Contracts.Services;
using ZALTETOR.SPApp.MOBILE.Contracts.Validations;
using ZALTETOR.SPApp.MOBILE.Core.Exceptions;
using ZALTETOR.SPApp.MOBILE.Core.Messages;
using ZALTETOR.SPApp.MOBILE.Core.Services;
using ZALTETOR.SPApp.MOBILE.Main.AppStartUp;
using ZALTETOR.SPApp.MOBILE.Models.Entities.Common;
using ZALTETOR.SPApp.MOBILE.Models.Entities.Message;
using ZALTETOR.SPApp.MOBILE.Models.Messages;
using ZALTETOR.SPApp.MOBILE.Models.Requests.DSAJS005.HomePageQRScreenData;
using ZALTETOR.SPApp.MOBILE.Models.Responses;
using ZALTETOR.SPApp.MOBILE.Models.Results;
using ZALTETOR.SPApp.MOBILE.Models.ViewModel.DSAJS005;
using ZALTETOR.SPApp.MOBILE.Views;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.Enums;
using ZALTETOR.SPApp.ONPRE.Common.Constants;
using ZALTETOR.SPApp.ONPRE.Common.Enums;
using ZALTETOR.SPApp.ONPRE.Common.Extentions;
using ZALTETOR.SPApp.ONPRE.Common.Messages;
using ZALTETOR.SPApp.ONPRE.Common.Models;
using ZALTETOR.SPApp.ONPRE.Common.Resources.Constants;
using Microsoft.Maui.Controls;
using System;
using Syncfusion.Maui.Buttons;
using CommunityToolkit.Maui.Animations;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.HomePageStockTabs;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.UserControl;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Constants.Approve;
using Microsoft.Maui.Storage;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS010;
using ZALTETOR.SPApp.MOBILE.Contracts.Models;
using ZALTETOR.SPApp.MOBILE.Main.Views.Popups;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.PopupPages;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Constants.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Entity;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Enums;
using Exception = System.Exception;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Constants.WaitingReceiveStock;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Constants.ApproveSingle;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Constants.ApproveMulti;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.HomePageApproveTabs;
using ZALTETOR.SPApp.MOBILE.Common.Resources.Constants.WithdrawnStock;
using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.HomePageWithdrawnTabs;
using ZALTETOR.SPApp.MOBILE.MockTools;
using ZALTETOR.SPApp.MOBILE.MockTools.Loggers;
using ZALTETOR.SPApp.MOBILE.MockTools.Resources.Entities;
using Microsoft.Maui.Dispatching;
using ZALTETOR.SPApp.MOBILE.Contracts.Forms;
using System.Runtime.InteropServices.JavaScript;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005;

public partial class HomePage
{
    private sealed partial class bw
    {
        /// <summary>
        /// Sets nothing itself; field initializers declared in any part of this partial class still
        /// run before this empty body.
        /// </summary>
        public bw() { }
    }
}
