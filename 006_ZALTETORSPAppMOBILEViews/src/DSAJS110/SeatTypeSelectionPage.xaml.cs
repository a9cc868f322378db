/*
 * Defines a page derived from ContentPageBase whose constructor only builds its XAML-defined
 * layout.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS110;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.PdfViewer;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS110;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatTypeSelectionPage : ContentPageBase
{
    /// <summary>
    /// 親画面
    /// </summary>
    private ContentPageBase Parent;



    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SeatTypeSelectionPage()
    {
        // Creates the controls from the compiled XAML; any code touching those controls must run
        // after this call.
        InitializeComponent();
    }
    }
