using System.Collections.ObjectModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.CancelUnliquidated
{
    /// <summary>
    ///     エンティティ：キャンセル未精算画面
    /// </summary>
    public class CancelUnliquidatedEntity
    {
        /// <summary>
        ///     経路リスト
        /// </summary>
        public ObservableCollection<RouteEntity> RouteList { get; set; }
    }
}
