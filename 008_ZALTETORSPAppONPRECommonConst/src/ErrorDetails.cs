/*
 * Error details whose codes are stored as EnumTextAttribute text, so GetText on C_018052 returns
 * "018052".
 */
namespace ZALTETOR.SPApp.ONPRE.Common.Const
{
    public enum ErrorDetails
    {
        /// <summary>
        /// A_Empty gives an empty string, which differs from the null that GetText returns on
        /// failure.
        /// </summary>
        [EnumTextAttribute("")]
        A_Empty = 0,

        [EnumTextAttribute("010076")]
        C_010076 = 1,

        [EnumTextAttribute("018052")]
        C_018052 = 2,

        [EnumTextAttribute("018059")]
        C_018059 = 3,

        [EnumTextAttribute("018060")]
        C_018060 = 4,

        [EnumTextAttribute("018061")]
        C_018061 = 5,

        [EnumTextAttribute("018064")]
        C_018064 = 6,

        [EnumTextAttribute("018065")]
        C_018065 = 7,

        [EnumTextAttribute("018066")]
        C_018066 = 8,

        [EnumTextAttribute("018077")]
        C_018077 = 9,

    }
}
