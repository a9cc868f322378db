/*
 * Holds the display state and button texts for switching between two itinerary lists,
 * ItineraryBeingApplied and EndAndExpand. Each SetView method sets one selection-line flag true
 * and the other false. The initial values show the ItineraryBeingApplied line.
 */
namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201
{
    /// <summary>
    /// 表示切換用文言一式
    /// </summary>
    public class ReservationListPageHeaderEntity
    {
        /// <summary>
        /// 申込中の旅程情報の選択線表示
        /// </summary>
        public bool ItineraryBeingApplied_SelectionLineDisplay_IsVisible { get; set; } = true;

        /// <summary>
        /// 申込中の旅程情報の選択文言
        /// </summary>
        public string ItineraryBeingApplied_button_text { get; set; } = "申込中の旅程";

        /// <summary>
        /// 乗車/取消済の旅程情報の選択線表示
        /// </summary>
        public bool EndAndExpand_SelectionLineDisplay_IsVisible { get; set; } = false;

        /// <summary>
        /// 乗車/取消済の旅程情報の選択文言
        /// </summary>
        public string EndAndExpand_button_text { get; set; } = "乗車/取消済の旅程";

        /// <summary>
        /// ドメインの保存文言
        /// </summary>
        public string Selected_text { get; set; } = "すべて";

        /// <summary>
        /// 選択された行の保持
        /// </summary>
        public int CollectionIndex { get; set; }

        /// <summary>
        /// 申込中の旅程情報の表示情報
        /// </summary>
        /// <returns>表示中：true</returns>
        public bool IsVisible_ItineraryBeingApplied()
        {
            // Reports only the first flag. After either SetView call, false means the EndAndExpand
            // line is the visible one.
            return ItineraryBeingApplied_SelectionLineDisplay_IsVisible == true;
        }

        /// <summary>
        /// 申込中の旅程情報の表示
        /// </summary>
        public void SetViewItineraryBeingApplied()
        {
            // Both flags are set together so that exactly one selection line shows after the call.
            ItineraryBeingApplied_SelectionLineDisplay_IsVisible = true;
            EndAndExpand_SelectionLineDisplay_IsVisible = false;
        }

        /// <summary>
        /// 乗車/取り消し済の旅程情報の表示
        /// </summary>
        public void SetViewEndAndExpand()
        {
            ItineraryBeingApplied_SelectionLineDisplay_IsVisible = false;
            EndAndExpand_SelectionLineDisplay_IsVisible = true;
        }
    }
}
