/*
 * Extension methods that give index-based access to six numbered groups of Suica fields on
 * DtaScrStt, plus one that filters a DtaNadtil's reservations down to the satisfied request.
 * Callers pass a 1-based index from 1 to 6, and each method maps it through a switch to the
 * matching numbered property, so loops can walk passengers instead of naming six fields. Indexes
 * outside that range are not errors: getters return a fallback value and setters do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// ICカード情報入力画面（DSAJS301）が使う画面状態・予約詳細の読み書き
    /// </summary>
    public static class IDiInformationInputPageExtends
    {
        #region DtaScrStt（Suica情報 1～6件目）

        /// <summary>Suica ID（aIndex 件目）を取得する</summary>
        public static string GetSuicaIDNo(this DtaScrStt aScrStt, int aIndex)
        {
            // Index 3 reads SuikaIDNo3. Index 0 or 7 falls to default and returns string.Empty
            // without touching aScrStt, so even a null aScrStt does not throw in that case.
            switch (aIndex)
            {
                case 1: return aScrStt.SuikaIDNo1;
                case 2: return aScrStt.SuikaIDNo2;
                case 3: return aScrStt.SuikaIDNo3;
                case 4: return aScrStt.SuikaIDNo4;
                case 5: return aScrStt.SuikaIDNo5;
                case 6: return aScrStt.SuikaIDNo6;
                default: return string.Empty;
            }
        }

        /// <summary>Suica ID（aIndex 件目）を設定する</summary>
        public static void SetSuicaIDNo(this DtaScrStt aScrStt, int aIndex, string aValue)
        {
            // An out-of-range index is ignored silently, so the value is dropped without any
            // error.
            switch (aIndex)
            {
                case 1: aScrStt.SuikaIDNo1 = aValue; break;
                case 2: aScrStt.SuikaIDNo2 = aValue; break;
                case 3: aScrStt.SuikaIDNo3 = aValue; break;
                case 4: aScrStt.SuikaIDNo4 = aValue; break;
                case 5: aScrStt.SuikaIDNo5 = aValue; break;
                case 6: aScrStt.SuikaIDNo6 = aValue; break;
            }
        }

        /// <summary>Suica ID名称（aIndex 件目）を取得する</summary>
        public static string GetSuicaIDNoName(this DtaScrStt aScrStt, int aIndex)
        {
            // Uses the same 1-to-6 mapping as GetSuicaIDNo, returning string.Empty for any other
            // index.
            switch (aIndex)
            {
                case 1: return aScrStt.SuikaIDNoName1;
                case 2: return aScrStt.SuikaIDNoName2;
                case 3: return aScrStt.SuikaIDNoName3;
                case 4: return aScrStt.SuikaIDNoName4;
                case 5: return aScrStt.SuikaIDNoName5;
                case 6: return aScrStt.SuikaIDNoName6;
                default: return string.Empty;
            }
        }

        /// <summary>Suica ID名称（aIndex 件目）を設定する</summary>
        public static void SetSuicaIDNoName(this DtaScrStt aScrStt, int aIndex, string aValue)
        {
            switch (aIndex)
            {
                case 1: aScrStt.SuikaIDNoName1 = aValue; break;
                case 2: aScrStt.SuikaIDNoName2 = aValue; break;
                case 3: aScrStt.SuikaIDNoName3 = aValue; break;
                case 4: aScrStt.SuikaIDNoName4 = aValue; break;
                case 5: aScrStt.SuikaIDNoName5 = aValue; break;
                case 6: aScrStt.SuikaIDNoName6 = aValue; break;
            }
        }

        /// <summary>子供区分（aIndex 件目）を取得する</summary>
        public static string GetChildFlag(this DtaScrStt aScrStt, int aIndex)
        {
            // Unlike the other getters, an out-of-range index returns null rather than
            // string.Empty, so callers comparing the result must handle null.
            switch (aIndex)
            {
                case 1: return aScrStt.ChildFlag1;
                case 2: return aScrStt.ChildFlag2;
                case 3: return aScrStt.ChildFlag3;
                case 4: return aScrStt.ChildFlag4;
                case 5: return aScrStt.ChildFlag5;
                case 6: return aScrStt.ChildFlag6;
                default: return null;
            }
        }

        /// <summary>子供区分（aIndex 件目）を設定する</summary>
        public static void SetChildFlag(this DtaScrStt aScrStt, int aIndex, string aValue)
        {
            // Writes ChildFlag1 to ChildFlag6 and ignores any other index, matching the other
            // setters.
            switch (aIndex)
            {
                case 1: aScrStt.ChildFlag1 = aValue; break;
                case 2: aScrStt.ChildFlag2 = aValue; break;
                case 3: aScrStt.ChildFlag3 = aValue; break;
                case 4: aScrStt.ChildFlag4 = aValue; break;
                case 5: aScrStt.ChildFlag5 = aValue; break;
                case 6: aScrStt.ChildFlag6 = aValue; break;
            }
        }

        /// <summary>Suica情報テキスト（aIndex 件目）を取得する</summary>
        public static string GetIdiMsgTxt(this DtaScrStt aScrStt, int aIndex)
        {
            // Read-only here, since this class has no matching setter for the message texts; any
            // other index gives string.Empty.
            switch (aIndex)
            {
                case 1: return aScrStt.IdiMsgTxt1;
                case 2: return aScrStt.IdiMsgTxt2;
                case 3: return aScrStt.IdiMsgTxt3;
                case 4: return aScrStt.IdiMsgTxt4;
                case 5: return aScrStt.IdiMsgTxt5;
                case 6: return aScrStt.IdiMsgTxt6;
                default: return string.Empty;
            }
        }

        #endregion

        #region DtaNadtil

        /// <summary>
        /// 成立した希望（DtaNadtil.KiboNo）の予約詳細を返す。aOfukuKbn を指定した場合はその往復区分のみ
        /// </summary>
        public static IEnumerable<NADtilReservation> GetSatisfiedReserveDetail(this DtaNadtil aNadtil, string aOfukuKbn)
        {
            // Reservations is read when the method is called, and a null value is treated as an
            // empty array, so the result is empty instead of throwing. The Where filter is lazy:
            // aNadtil.KiboNo is read each time the result is enumerated, so changing it in between
            // changes what comes out. For example, with reservations whose KiboNo values are A, A
            // and B, aNadtil.KiboNo equal to A and aOfukuKbn "2", only the A entries whose
            // OfukuKbn is "2" are kept. A null aOfukuKbn keeps both A entries in either direction.
            return (aNadtil.Reservations ?? new NADtilReservation[0])
                .Where(x => x.KiboNo == aNadtil.KiboNo && (aOfukuKbn == null || x.OfukuKbn == aOfukuKbn));
        }

        #endregion
    }
}
