using System.Collections.Generic;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.Models;
using Page = Microsoft.Maui.Controls.Page;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201;

/// <summary>
/// Holds the texts, counts and visibility flags for the two reservation tabs; the Show methods are
/// the ones that keep at most one list or message per tab visible.
/// </summary>
public class ReservationListPageListEntity
{
    #region リスト非表示のテキスト

    /// <summary>
    /// テキスト. 搭乗前の予約情報がありません.
    /// </summary>
    public string Text_ItineraryBeingApplied_AllNone { get; set; } =
        Constant.str_Guidance_DSAJS201_1_1;

    /// <summary>
    /// テキスト. 搭乗前の予約情報の詳細.
    /// </summary>
    public string Text_ItineraryBeingApplied_AllNoneDtails { get; set; } =
        Constant.str_Guidance_DSAJS201_2;

    /// <summary>
    /// テキスト. 該当無し.
    /// </summary>
    public string Text_List_NotApplicable { get; set; } =
        Constant.str_Guidance_DSAJS201_1_2;

    /// <summary>
    /// テキスト. 該当無し.
    /// </summary>
    public string Text_List_NotApplicable2 { get; set; } =
        Constant.str_Guidance_DSAJS201_3_2;

    /// <summary>
    /// テキスト. 乗船済みの予約情報がありません.
    /// </summary>
    public string Text_RideCancelledItinerary_AllNone { get; set; } =
        Constant.str_Guidance_DSAJS201_3_1;

    /// <summary>
    /// テキスト. 乗船済みの予約情報の詳細.
    /// </summary>
    public string Text_RideCancelledItinerary_AllNoneDtails { get; set; } =
        Constant.str_Guidance_DSAJS201_4;

    #endregion

    #region 搭乗前の予約情報リスト

    /// <summary>
    ///     搭乗前の予約情報リスト の総数
    /// </summary>
    public int ItineraryBeingApplied_AllCount { get; set; } = 0;

    /// <summary>
    ///     搭乗前の予約情報リスト の今回絞込み数
    /// </summary>
    public int ItineraryBeingApplied_NowRefineCount { get; set; } = 0;

    /// <summary>
    ///     搭乗前の予約情報リスト の追加リンク予約リスト件数
    /// </summary>
    public int ItineraryBeingApplied_AdditionsReservedListNum { get; set; } = 0;

    /// <summary>
    ///     搭乗前の予約情報リスト の追加後の件数
    /// </summary>
    /// <param name="aNowIndex"></param>
    /// <returns></returns>
    public int AddListCount_ItineraryBeingApplied(int aNowIndex)
    {
        // Starts from the extra-link count plus the current index, e.g. 10 + 20 = 30, and keeps
        // that while it does not exceed the total.
        int rtn = ItineraryBeingApplied_AdditionsReservedListNum + aNowIndex;
        // When the sum exceeds the total, the total wins instead: with a total of 25 and an index
        // of 20 the result is 25.
        if (ItineraryBeingApplied_AllCount < rtn)
        {
            // The result is capped at the total, so it never exceeds it.
            rtn = ItineraryBeingApplied_AllCount;
        }
        return rtn;
    }

    /// <summary>
    /// 搭乗前の予約情報リストを作る
    /// </summary>
    /// <param name="aType">0 : 基本搭乗前の予約情報リスト表示, 1 : 搭乗済みの予約情報のせして、</param>
    public void ShowItineraryBeingApplied(int aType)
    {
        // Every flag is reset first so the flags left over from the other tab cannot stay visible
        // next to this one.
        this.IsVisible_RideCancelledItinerary_AllNone = false;
        this.IsVisible_RideCancelledItinerary_List = false;

        this.IsVisible_ItineraryBeingApplied_AllNone = false;
        // The list is assumed visible; only a zero total below swaps it for a message.
        this.IsVisible_ItineraryBeingApplied_List = true;

        this.IsVisible_List_NotApplicable = false;
        this.IsVisible_List_NotApplicable2 = false;

        // Any value other than 0 takes the second branch, not just 1.
        if (aType == 0)
        {
            // 予約リスト表示切換え
            if (this.ItineraryBeingApplied_AllCount == 0)
            {
                // With type 0 and no reservations, the "no reservations before boarding" text is
                // shown in place of the list.
                this.IsVisible_ItineraryBeingApplied_AllNone = true;
                this.IsVisible_ItineraryBeingApplied_List = false;

                this.IsVisible_List_NotApplicable = false;
                this.IsVisible_List_NotApplicable2 = false;
            }
        }
        else
        {
            // 使用済予約リスト表示切換え
            if (this.ItineraryBeingApplied_AllCount == 0)
            {
                // With any other type and no reservations, the list and its none text both stay
                // hidden and the first not-applicable text is shown.
                this.IsVisible_ItineraryBeingApplied_AllNone = false;
                this.IsVisible_ItineraryBeingApplied_List = false;

                this.IsVisible_List_NotApplicable = true;
                this.IsVisible_List_NotApplicable2 = false;
            }
        }
    }

    #endregion

    #region 乗船済みの予約情報リスト

    /// <summary>
    ///     乗船済みの予約情報リスト の総数
    /// </summary>
    public int RideCancelledItinerary_AllCount { get; set; } = 0;

    /// <summary>
    ///     乗船済みの予約情報リスト の今回絞込み数
    /// </summary>
    public int RideCancelledItinerary_NowRefineCount { get; set; } = 0;

    /// <summary>
    ///     乗船済みの予約情報リスト の追加リンク予約リスト件数
    /// </summary>
    public int RideCancelledItinerary_AdditionsUsedReservationsListNum { get; set; } = 0;

    /// <summary>
    ///     乗船済みの予約情報リスト の追加後の件数
    /// </summary>
    /// <param name="aNowIndex"></param>
    /// <returns></returns>
    public int AddListCount_RideCancelledItinerary(int aNowIndex)
    {
        // Same rule as the list before boarding: the used-reservations extra count plus the index,
        // e.g. 10 + 20 = 30, while that does not exceed the total.
        int rtn = RideCancelledItinerary_AdditionsUsedReservationsListNum + aNowIndex;
        // A total smaller than the sum replaces it, e.g. a total of 25 with an index of 20
        // gives 25.
        if (RideCancelledItinerary_AllCount < rtn)
        {
            rtn = RideCancelledItinerary_AllCount;
        }
        return rtn;
    }

    /// <summary>
    /// 乗船済みの予約情報リストを作る
    /// </summary>
    /// <param name="aType">0 : 基本乗船済みの予約情報リスト表示, 1 : 乗船済みの予約情報の該当無し表示</param>
    public void ShowRideCancelledItinerary(int aType)
    {
        // Clears the other tab's flags first, mirroring the method for the list before boarding,
        // so only one list or message remains visible.
        this.IsVisible_ItineraryBeingApplied_AllNone = false;
        this.IsVisible_ItineraryBeingApplied_List = false;

        this.IsVisible_RideCancelledItinerary_AllNone = false;
        // The boarded list is assumed visible until a zero total below says otherwise.
        this.IsVisible_RideCancelledItinerary_List = true;

        this.IsVisible_List_NotApplicable = false;
        this.IsVisible_List_NotApplicable2 = false;

        // Only 0 selects the basic display; every other value falls to the not-applicable branch.
        if (aType == 0)
        {
            // 予約リスト表示切換え
            if (this.RideCancelledItinerary_AllCount == 0)
            {
                // Type 0 with no boarded reservations shows the "no boarded reservations" text
                // instead of the list.
                this.IsVisible_RideCancelledItinerary_AllNone = true;
                this.IsVisible_RideCancelledItinerary_List = false;

                this.IsVisible_List_NotApplicable = false;
                this.IsVisible_List_NotApplicable2 = false;
            }
        }
        else
        {
            // 使用済予約リスト表示切換え
            if (this.RideCancelledItinerary_AllCount == 0)
            {
                // Any other type with a zero total hides both and shows the second not-applicable
                // text, so each tab keeps its own message.
                this.IsVisible_RideCancelledItinerary_AllNone = false;
                this.IsVisible_RideCancelledItinerary_List = false;

                this.IsVisible_List_NotApplicable = false;
                this.IsVisible_List_NotApplicable2 = true;
            }
        }
    }

    #endregion

    #region 非表示制御

    /// <summary>
    /// Gets or sets a value indicating whether the エレメントの表示状態。予約リスト.
    /// </summary>
    /// <value>
    /// <c>true</c> if 予約リストを表示状態; otherwise, <c>false</c>.
    /// </value>
    public bool IsVisible_ItineraryBeingApplied_List { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the エレメントの表示状態。該当無し.
    /// </summary>
    /// <value>
    /// <c>true</c> if 搭乗前の予約無し表示の表示状態; otherwise, <c>false</c>.
    /// </value>
    public bool IsVisible_ItineraryBeingApplied_AllNone { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the エレメントの表示状態。該当無し.
    /// </summary>
    /// <value>
    /// <c>true</c> if 予約使用済みリストの表示状態; otherwise, <c>false</c>.
    /// </value>
    public bool IsVisible_List_NotApplicable { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the エレメントの表示状態。該当無し.
    /// </summary>
    /// <value>
    /// <c>true</c> if 予約使用済みリストの表示状態; otherwise, <c>false</c>.
    /// </value>
    public bool IsVisible_List_NotApplicable2 { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the エレメントの表示状態。乗船済の予約情報リスト.
    /// </summary>
    /// <value>
    /// <c>true</c> if 予約リスト使用済みを表示状態; otherwise, <c>false</c>.
    /// </value>
    public bool IsVisible_RideCancelledItinerary_List { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the エレメントの表示状態。搭乗済みの予約情報無し表示.
    /// </summary>
    /// <value>
    /// <c>true</c> if 予約使用済み無し表示を表示状態; otherwise, <c>false</c>.
    /// </value>
    public bool IsVisible_RideCancelledItinerary_AllNone { get; set; }

    #endregion
}
/// <summary>
///     予約リストオブジェクトクラス
/// </summary>
public class ReservationListPageListObject : List<ApplicationHistoryCustomControlEntity>
{
    /// <summary>
    /// 月ラベルテクスト
    /// </summary>
    public string MonthLabel { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReservationListPageListObject"/> class using
    /// コンストラクター
    /// </summary>
    /// <param name="aList"> リスト</param>
    public ReservationListPageListObject(List<ApplicationHistoryCustomControlEntity> aList)
    {
        // Copies the given entries into this group; a null list would throw here, and an empty one
        // gives a group with only the month label.
        this.AddRange(aList);
    }
}
