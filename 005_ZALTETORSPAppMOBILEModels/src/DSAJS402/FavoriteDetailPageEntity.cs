namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS402
{
    using ZALTETOR.SPApp.MOBILE.Common.Base;
    using System;

    /// <summary>
    /// Biz.002 Establishing a specific route
    /// </summary>
    public class FavoriteDetailPageEntity
    {
        /// <summary>
        /// user's favorite ID
        /// </summary>
        public int FavoriteNo { get; set; }

        /// <summary>
        /// Favorite's name
        /// </summary>
        public string FavoriteName { get; set; }

        /// <summary>
        /// Station name of departure 
        /// </summary>
        public string DepartureName { get; set; }

        /// <summary>
        /// Station name of arrival 
        /// </summary>
        public string ArrivalName { get; set; }

        /// <summary>
        /// Route Name 
        /// </summary>
        public string RouteName { get; set; }

        /// <summary>
        /// Train Name 
        /// </summary>
        public string TrainName { get; set; }

        /// <summary>
        /// Departure Time  
        /// </summary>
        public string DepartureTime { get; set; }

        /// <summary>
        /// Arrival Time
        /// </summary>
        public string ArrivalTime { get; set; }

        /// <summary>
        /// Is the number of passengers?
        /// </summary>
        public bool IsVisiableNumberOfPassengers { get; set; }

        /// <summary>
        /// Number of children
        /// </summary>
        public string Childs { get; set; }

        /// <summary>
        /// Number of adult
        /// </summary>
        public string Adults { get; set; }

        /// <summary>
        /// Icon of seat
        /// </summary>
        public string SeatIcon { get; set; }

        /// <summary>
        /// Seat Text 
        /// </summary>
        public string SeatText { get; set; }

        /// <summary>
        /// Seat Comment
        /// </summary>
        public string SeatComment { get; set; }

        /// <summary>
        /// Waribiki
        /// </summary>
        public string Waribiki { get; set; }

        /// <summary>
        /// Personnel Category 1
        /// </summary>
        public string PersonnelCategory1 { get; set; }

        /// <summary>
        /// Nickname of IC Card  
        /// </summary>
        public string NicknameOfICCard1 { get; set; }

        /// <summary>
        /// Icon of IC Card
        /// </summary>
        public string ICCardIcon1 { get; set; }

        /// <summary>
        /// IC Card Number 
        /// </summary>
        public string ICCardNumber1 { get; set; }

        /// <summary>
        /// Personnel Category 2
        /// </summary>
        public string PersonnelCategory2 { get; set; }

        /// <summary>
        /// Nickname of IC Card  
        /// </summary>
        public string NicknameOfICCard2 { get; set; }

        /// <summary>
        /// Icon of IC Card
        /// </summary>
        public string ICCardIcon2 { get; set; }

        /// <summary>
        /// IC Card Number 
        /// </summary>
        public string ICCardNumber2 { get; set; }

        /// <summary>
        /// Personnel Category 3 
        /// </summary>
        public string PersonnelCategory3 { get; set; }

        /// <summary>
        /// Nickname of IC Card  
        /// </summary>
        public string NicknameOfICCard3 { get; set; }

        /// <summary>
        /// Icon of IC Card
        /// </summary>
        public string ICCardIcon3 { get; set; }

        /// <summary>
        /// IC Card Number 
        /// </summary>
        public string ICCardNumber3 { get; set; }

        /// <summary>
        /// Personnel Category 4  
        /// </summary>
        public string PersonnelCategory4 { get; set; }

        /// <summary>
        /// Nickname of IC Card  
        /// </summary>
        public string NicknameOfICCard4 { get; set; }

        /// <summary>
        /// Icon of IC Card
        /// </summary>
        public string ICCardIcon4 { get; set; }

        /// <summary>
        /// IC Card Number 
        /// </summary>
        public string ICCardNumber4 { get; set; }

        /// <summary>
        /// Personnel Category 5 
        /// </summary>
        public string PersonnelCategory5 { get; set; }

        /// <summary>
        /// Nickname of IC Card  
        /// </summary>
        public string NicknameOfICCard5 { get; set; }

        /// <summary>
        /// Icon of IC Card
        /// </summary>
        public string ICCardIcon5 { get; set; }

        /// <summary>
        /// IC Card Number 
        /// </summary>
        public string ICCardNumber5 { get; set; }

        /// <summary>
        /// Personnel Category 6 
        /// </summary>
        public string PersonnelCategory6 { get; set; }

        /// <summary>
        /// Nickname of IC Card  
        /// </summary>
        public string NicknameOfICCard6 { get; set; }

        /// <summary>
        /// Icon of IC Card
        /// </summary>
        public string ICCardIcon6 { get; set; }

        /// <summary>
        /// IC Card Number 
        /// </summary>
        public string ICCardNumber6 { get; set; }

        /// <summary>
        /// Is the member number?  
        /// </summary>
        public bool IsVisiableMemberNumber { get; set; }

        /// <summary>
        /// Type Person 1 
        /// </summary>
        public string TypePerson1 { get; set; }

        /// <summary>
        /// Number Of Member 1
        /// </summary>
        public string NumberOfMember1 { get; set; }

        /// <summary>
        /// Type Person 2
        /// </summary>
        public string TypePerson2 { get; set; }

        /// <summary>
        /// Number Of Member  2
        /// </summary>
        public string NumberOfMember2 { get; set; }

        /// <summary>
        /// Type Person 3  
        /// </summary>
        public string TypePerson3 { get; set; }

        /// <summary>
        /// Number Of Member 3  
        /// </summary>
        public string NumberOfMember3 { get; set; }

        /// <summary>
        /// Type Person 4  
        /// </summary>
        public string TypePerson4 { get; set; }

        /// <summary>
        /// Number Of Member 4 
        /// </summary>
        public string NumberOfMember4 { get; set; }

        /// <summary>
        /// Type Person 5  
        /// </summary>
        public string TypePerson5 { get; set; }

        /// <summary>
        /// Number Of Member 5  
        /// </summary>
        public string NumberOfMember5 { get; set; }

        /// <summary>
        /// Type Person 6  
        /// </summary>
        public string TypePerson6 { get; set; }

        /// <summary>
        /// Number Of Member 6  
        /// </summary>
        public string NumberOfMember6 { get; set; }

        /// <summary>
        /// Is the credit card information?  
        /// </summary>
        public bool IsVisiableCreditCard { get; set; }

        /// <summary>
        /// Credit Name 
        /// </summary>
        public string CreditName { get; set; }

        /// <summary>
        /// Credit Logo
        /// </summary>
        public string CreditLogo { get; set; }

        /// <summary>
        /// Credit Number  
        /// </summary>
        public string CreditNumber { get; set; }

        /// <summary>
        /// Expiration Date 
        /// </summary>
        public string ExpirationDate { get; set; }

        /// <summary>
        /// Is the Expired date?
        /// </summary>
        public bool IsVisiableExpired { get; set; }

        public class SuicaInfor
        {
            /// <summary>
            /// iDi
            /// </summary>
            public int IdiKbn { get; set; }

            /// <summary>
            /// iDi
            /// </summary>
            public string iDi { get; set; }
        }
    }
}
