/*
 * Holds four public fields as a plain data carrier, with no behavior.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.PopUp
{
    public class SelectViewDialog
    {
        public string IDiLogo;
        public string IDiNickname;
        public string IDiNo;
        public int? IDiJininKbn;
    }
}
