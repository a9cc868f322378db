using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-WEBCHECKINOUTRESULT
    /// </summary>
    [DataContract()]
    [Description("DTA-WEBCHECKINOUTRESULT")]
    public class DtaWebCheckinOutResult
    {
        /// <summary>
        /// チケット情報
        /// </summary>
        [DataMember(Name = "tickets")]
        public CheckInOutTicket[] Tickets { get; set; }

        /// <summary>
        /// 処理情報
        /// </summary>
        [DataMember(Name = "processes")]
        public CheckInOutProcess[] Processes { get; set; }
    }
}
