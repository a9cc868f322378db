/*
 * Holds one seat-map entry for a MAUI screen: train and car details, block numbers and flags as
 * strings and ints, and a list of seat blocks. Each block carries six fixed seat positions. Each
 * Seki exposes bindable booleans that are worked out from its strSeki code together with
 * IsReleasedSeat and IsSelected. Setters raise PropertyChanged for every derived flag that reads
 * them, so bound controls refresh without the caller raising events itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS108
{
    public class SeatMapEntity
    {
        /// <summary>
        /// Holds a MAUI view for the block; nothing in this file assigns or reads it.
        /// </summary>
        public ContentView SeatBlockView { get; set; }
        public string strRTrainName { get; set; }
        public string strZohyoji { get; set; }
        public int iGoshaNo { get; set; }
        public string strZasekiKeishiki { get; set; }
        public string strZasekiHairetsu { get; set; }
        public int iZakeiSBlockNo { get; set; }
        public int iZakeiMBlockNo { get; set; }
        public string strVacantSeatStat { get; set; }
        public int iSBlockNo { get; set; }
        public int iMBlockNo { get; set; }
        public string strHenseiKahi { get; set; }
        public string strGyakutenFlg { get; set; }
        public string strSinkohoko { get; set; }
        public string strdanretsuGyaku { get; set; }
        public string strblockGyaku { get; set; }
        public string strBoxSbt { get; set; }
        public string strRetsuFuka { get; set; }
        public string strSharyoFuka { get; set; }
        public string strSeatmapFuka { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add blocks without a null check.
        /// </summary>
        public List<cSeats> cSeatss { get; set; } = new List<cSeats>();
        public class cSeats
        {
            public int iBlockNo { get; set; }

            /// <summary>
            /// All six positions are created up front, so a block never holds a null seat; a
            /// position whose strSeki stays null reports false for all three derived flags.
            /// </summary>
            public Seki aSeki { get; set; } = new Seki();
            public Seki bSeki { get; set; } = new Seki();
            public Seki cSeki { get; set; } = new Seki();
            public Seki dSeki { get; set; } = new Seki();
            public Seki eSeki { get; set; } = new Seki();
            public Seki fSeki { get; set; } = new Seki();

            public class Seki : INotifyPropertyChanged
            {
                /// <summary>
                /// Backing field, so the IsSelected setter can raise change events.
                /// </summary>
                private bool _isSelected;

                private bool _isReleasedSeat;

                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// CallerMemberName fills in the caller's name when it is omitted; every call here
                /// passes nameof explicitly.
                /// </summary>
                protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }

                /// <summary>
                /// Plain auto-property, so setting it raises no change event, not even for the
                /// derived flags that read it.
                /// </summary>
                public string strSeki { get; set; }

                /// <summary>
                /// Drops the last character of strSeatText; for example "12A" gives "12", a
                /// one-character "A" gives an empty string, and null or empty gives an empty
                /// string.
                /// </summary>
                public string iBlockNo
                {
                    get
                    {
                        if (!string.IsNullOrEmpty(strSeatText))
                            return strSeatText.Substring(0, strSeatText.Length - 1);
                        return string.Empty;
                    }
                }

                public bool IsSelected
                {
                    get
                    {
                        return _isSelected;
                    }
                    set
                    {
                        _isSelected = value;
                        // Both flags below read IsSelected, so bindings on them would stay stale
                        // without these two notifications.
                        OnPropertyChanged(nameof(IsSelected));
                        OnPropertyChanged(nameof(IsUnreleasedSeatUnSelected));
                        OnPropertyChanged(nameof(IsUnreleasedSeatSelected));
                    }
                }

                public string strSeatText { get; set; }

                public bool IsReleasedSeat
                {
                    get
                    {
                        return _isReleasedSeat;
                    }
                    // IsNoSeat reads IsReleasedSeat, so its change event is raised here as well and
                    // controls bound to IsNoSeat are refreshed when this value changes.
                    set
                    {
                        _isReleasedSeat = value;
                        OnPropertyChanged(nameof(IsReleasedSeat));
                        OnPropertyChanged(nameof(IsNoSeat));
                    }
                }

                /// <summary>
                /// True only for code "1" while the seat is not released.
                /// </summary>
                public bool IsNoSeat
                {
                    get
                    {
                        if (strSeki == "1" && !IsReleasedSeat)
                            return true;
                        return false;
                    }

                }

                /// <summary>
                /// For code "2" exactly one of this flag and IsUnreleasedSeatSelected is true,
                /// chosen by IsSelected; for any other code both are false.
                /// </summary>
                public bool IsUnreleasedSeatUnSelected
                {
                    get
                    {
                        if (strSeki == "2" && !IsSelected)
                            return true;
                        return false;
                    }
                }

                public bool IsUnreleasedSeatSelected
                {
                    get
                    {
                        if (strSeki == "2" && IsSelected)
                            return true;
                        return false;
                    }
                }
            }
        }
    }
}
