using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103;

public partial class StationNameSearchPage : ContentPageBase
{
    #region プロパティ

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StationNameSearchPage()
    {
        // Builds the XAML tree; NavigationService binds the view model after creating the page.
        InitializeComponent();
    }

    #endregion
}
