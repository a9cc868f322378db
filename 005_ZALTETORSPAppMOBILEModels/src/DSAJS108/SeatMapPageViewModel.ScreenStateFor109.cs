/*
 * Prepares the shared screen-state record in the local data store before screen DSAJS108 moves to
 * another screen. For the 109 transition, it picks a seat-map flag from one of three sources,
 * chosen by the seat-change mode. Only when that flag is "1" and the first seat map's HenseiKahi
 * is "1" does it keep GoshaNo and Zohyoji as the last selection; otherwise it clears both. Both
 * methods set the parent screen ID and write the record back.
 */
using System;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public partial class SeatMapPageViewModel : BusinessViewModel
    {
        #region メソッド

        /// <summary>
        /// 108 遷移前スクリーン情報設定処理
        /// </summary>
        private void SetScrSttBeforeTransitionTo109()
        {
            var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            var seatmapKahi = string.Empty;

            // In early-reservation seat change the seat maps must exist, so a null or empty array
            // is logged with a stack trace and throws InvalidOperationException.
            if (IsChangeSeatEarlyReservation())
            {
                if (this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps == null) 
                {
                    ConsoleLog.WriteLine("DtaSTMapSeatMaps are null. ScreenID: DSAJS108");
                    ConsoleLog.WriteLine(Environment.StackTrace);
                    throw new InvalidOperationException();
                }
                else if (this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length == 0)
                {
                    ConsoleLog.WriteLine("DtaSTMapSeatMaps are empty. ScreenID: DSAJS108");
                    ConsoleLog.WriteLine(Environment.StackTrace);
                    throw new InvalidOperationException();
                }
                else
                {
                    // The flag becomes "1" only when SeatmapFuka is not "1" and HenseiKahi is "1".
                    if (this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].SeatmapFuka != "1" && this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "1")
                    {
                        seatmapKahi = "1";
                    }
                }
            }
            else if (!IsChangeSeat())
            {
                // Null or empty Facilities leave the flag empty, which leads to the clearing
                // branch below.
                if(GetDtaItemsSection().Facilities != null && GetDtaItemsSection().Facilities.Length > 0)
                {
                    seatmapKahi = GetDtaItemsSection().Facilities[0].SeatMapKahi;
                }
            }
            else
            {
                if(GetNADtilSection().Facility != null)
                {
                    seatmapKahi = GetNADtilSection().Facility.SeetmapKahi;
                }
            }

            // Seat maps are checked again because the other two branches never verify them. For
            // example, a flag of "1" with an empty SeatMaps array still clears the selection.
            if (seatmapKahi == "1" && this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps != null && this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps.Length > 0 && this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].HenseiKahi == "1")
            {
                //前回指定値の設定
                dtaScrStt.LastSelectionCarNo = this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].GoshaNo.ToString();
                dtaScrStt.LastSelectionZo = this.localDataStore.GetDataStore<DtaSTMap>().SeatMaps[0].Zohyoji;
            }
            else
            {
                //前回指定値の再設定
                dtaScrStt.LastSelectionCarNo = string.Empty;
                dtaScrStt.LastSelectionZo = string.Empty;
            }

            //遷移元画面IDを設定する。
            dtaScrStt.TransitionParent = "DSAJS108";

            this.localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// 107 遷移前スクリーン情報設定処理
        /// </summary>
        private void SetScrSttTransionDtaTo107()
        {
            var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            // Only the parent ID changes here, and the last-selection values are left as they are.
            dtaScrStt.TransitionParent = "DSAJS108";
            this.localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        #endregion メソッド
    }
}
