using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Context;
using ZALTETOR.SPApp.MOBILE.Common.Control;
using ZALTETOR.SPApp.MOBILE.Common.Enums;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using ZALTETOR.SPApp.MOBILE.Common.Global;
using ZALTETOR.SPApp.MOBILE.Common.Manager;
using ZALTETOR.SPApp.MOBILE.Common.ViewModel.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Binders;
using Syncfusion.Maui.Popup;
using CommunityToolkit.Maui.Storage;
using CommunityToolkit.Maui.Alerts;
using ZALTETOR.SPApp.MOBILE.Common.Constants;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Managers;
using Syncfusion.Maui.Inputs;
using ZALTETOR.SPApp.MOBILE.Common.Events;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.ONPRE_METADATA;
using ZALTETOR.SPApp.MOBILE.Common.Variable;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using Microsoft.Maui.Graphics;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.ONPRE_MASTER;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.ONPRE_META;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.ONPRE_PROJ;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.ONPRE_HIST;
using static Microsoft.Maui.ApplicationModel.Permissions;
using static ZALTETOR.SPApp.MOBILE.Common.Utils.IntervalBarcodeGenerator;
using ZALTETOR.SPApp.MOBILE.Common.Dialog;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Command;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS007;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BasicConditionSettingPage : ContentPageBase
{
	/// <summary>
	/// Parameterless constructor, so the page can be created without arguments; it only loads the
	/// markup-defined layout and controls.
	/// </summary>
	public BasicConditionSettingPage()
	{
		// Builds the controls declared in the page's compiled markup and assigns its named
		// elements, which stay null until this call, so any code touching them must run after it.
		InitializeComponent();
	}
}
