using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-SDFVRT]検索条件お気に入り一覧取得  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-SDFVRT")]
    public class DtuSdfvrt
    {
        /// <summary>
        /// 検索条件お気に入り
        /// </summary>
        [DataMember(Name = "favoriteDatas")]
        public FavoriteData[] FavoriteDatas { get; set; }
    }
}
