using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS501
{
    /// <summary>
    /// 宛名入力
    /// </summary>
    public class ReceiptAddressInputEntity
    {
        /// <summary>
        /// １行目
        /// </summary>
        public string FirstLineInputText { get; set; }

        /// <summary>
        /// ２行目
        /// </summary>
        public string SecondLineInputText { get; set; }

        /// <summary>
        /// Error 1
        /// </summary>
        public string FirstRowError {  get; set; }

        /// <summary>
        /// Error 2
        /// </summary>
        public string SecondRowError {  get; set; }

        /// <summary>
        /// Error1 Visible
        /// </summary>
        public bool ErrorOneVisible { get; set; }

        /// <summary>
        /// Error2 Visible
        /// </summary>
        public bool ErrorTwoVisible { get; set; }


        /// <summary>
        /// 発行ボタンが押下可能か
        /// </summary>
        public bool IssueButtonEnabled { get; set; }

        
            
        /// <summary>
        /// to set Issue Button BackGround Color
        /// </summary>
        public Color IssueButtonBG { get; set; }

        /// <summary>
        ///  1 Row Input Error
        /// </summary>
        public bool IsVisibleErrorOne { get; set; }

        /// <summary>
        /// 2 Row Input Error
        /// </summary>
        public bool IsVisibleErrorTwo { get; set; }

    }
}
