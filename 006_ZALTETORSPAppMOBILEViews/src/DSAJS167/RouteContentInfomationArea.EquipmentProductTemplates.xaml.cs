/*
 * Supplies three static factory methods, each building a new instance of one of the equipment
 * product area templates from the DataTemplate namespace, so every call yields its own view
 * object.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using Templates = ZALTETOR.SPApp.MOBILE.Views.DSAJS167.DataTemplate;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167
{
    public partial class RouteContentInfomationArea : ContentView
    {
        /// <summary>
        /// このエリア自身（x:Name「routeInfo」）
        /// </summary>
        private RouteContentInfomationArea routeInfo;

        /// <summary>
        /// 設備商品エリア1（ControlTemplateが表示のたびに呼ぶ）
        /// </summary>
        private static object LoadEquipmentProductArea1()
        {
            // A new object is built on each call rather than cached, so callers never share one
            // view instance.
            return new Templates.EquipmentProductArea1();
        }

        /// <summary>
        /// Follows the same pattern as area 1, building the second equipment product template.
        /// </summary>
        private static object LoadEquipmentProductArea2()
        {
            return new Templates.EquipmentProductArea2();
        }

        /// <summary>
        /// Same pattern again, for the third template.
        /// </summary>
        private static object LoadEquipmentProductArea3()
        {
            return new Templates.EquipmentProductArea3();
        }
    }
}
