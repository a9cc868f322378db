/*
 * Adds a single KaishiFlg string to the inherited NADtilSection data.
 */
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS264
{
    public class ShowScreenEntity : NADtilSection
    {
        //予約開始区分
        public string KaishiFlg { get; set; }
    }
}
