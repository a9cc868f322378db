namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS103;

public partial class StationNameSearchPage : ContentPageBase
{
    #region プロパティ

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StationNameSearchPage(IContentPageBaseViewModel vm) : base(vm)
    {
        // Builds the XAML tree first so Title and bindings exist before the action is set.
        InitializeComponent();

        // The log runs when the view model invokes BindAction, not here; Title is read at that
        // time, not at construction.
        ViewModel.BindAction = new System.Action(() =>
        {
            // 画面アクセスログ
            ViewModel.LogRepository.Debug($"(View){this.Title}", "Create");
        });
    }

    #endregion
}
