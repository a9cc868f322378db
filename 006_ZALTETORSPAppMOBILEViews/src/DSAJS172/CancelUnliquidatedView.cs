/*
 * Code-behind for a MAUI view whose constructor just builds the view's declared controls.
 */
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS172
{
    /// <summary>
    /// 取消未清算View
    /// </summary>
    public partial class CancelUnliquidatedView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CancelUnliquidatedView()
        {
            // Must run before any code touches the controls it creates.
            InitializeComponent();
        }
    }
}
