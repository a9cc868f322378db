/*
 * Keeps the selection, enabled and visibility state of two ticket tabs, a QR ticket tab and an
 * e-ticket tab, and works out which image file each tab shows. The setters for IsSelectQRTab,
 * IsEnableQRTab and IsEnableETicketTab each reassign both image properties, so the last of these
 * setters to change a value decides both images. The order in which they are called therefore
 * matters. String constants are assigned to the ImageSource properties through ImageSource's
 * implicit conversion from a file name.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    public class RouteInformatioQRViewEntity : BaseEntity
    {
        /// <summary>
        /// Image file names for each tab in three states: selected, not selected and disabled. The
        /// setters below choose among them.
        /// </summary>
        public const string DEF_IMAGE_QR_QRTICKETTAB = "qrTicketTab.png";
        public const string DEF_IMAGE_QR_ETICKETTAB = "eTicketTab.png";
        public const string DEF_IMAGE_QR_QRTICKETTAB_NOTSELECT = "qrTicketTab_notSelect.png";
        public const string DEF_IMAGE_QR_ETICKETTAB_NOTSELECT = "eTicketTab_notSelect.png";
        public const string DEF_IMAGE_QR_QRTICKETTAB_DISABLE = "qrTicketTab_disable.png";
        public const string DEF_IMAGE_QR_ETICKETTAB_DISABLE = "eTicketTab_disable.png";

        /// <summary>
        /// 【モデル項目】QR券タブ要素の選択状態
        /// </summary>
        bool _isSelectQRTab;
        public bool IsSelectQRTab
        {
            get => _isSelectQRTab;

            set
            {
                // The setter only acts when the value changes. Setting the same value again does
                // not refresh the images, even if an enable flag has changed since the last time.
                if (_isSelectQRTab != value)
                {
                    _isSelectQRTab = value;
                    // For example, selecting the QR tab while the e-ticket tab is disabled gives
                    // qrTicketTab.png and eTicketTab_disable.png.
                    if (_isSelectQRTab == true)
                    {
                        SetQRTicketTabImage = DEF_IMAGE_QR_QRTICKETTAB;
                        SetETicketTabImage = DEF_IMAGE_QR_ETICKETTAB_NOTSELECT;
                        // This replaces the not-selected image that was assigned just above.
                        if (IsEnableETicketTab == false)
                        {
                            SetETicketTabImage = DEF_IMAGE_QR_ETICKETTAB_DISABLE;
                        }
                    }
                    else
                    {
                        SetQRTicketTabImage = DEF_IMAGE_QR_QRTICKETTAB_NOTSELECT;
                        SetETicketTabImage = DEF_IMAGE_QR_ETICKETTAB;
                        if (IsEnableQRTab == false)
                        {
                            SetQRTicketTabImage = DEF_IMAGE_QR_QRTICKETTAB_DISABLE;
                        }
                    }
                    // The image setters already raise these notifications when their value
                    // changes; these calls raise them again on every change.
                    OnPropertyChanged(nameof(SetQRTicketTabImage));
                    OnPropertyChanged(nameof(SetETicketTabImage));
                    OnPropertyChanged(nameof(IsSelectQRTab));
                }
            }
        }
        /// <summary>
        /// 【モデル項目】QR券タブ要素の選択状態で表示する画像
        /// </summary>
        ImageSource _setQRTicketTabImage = DEF_IMAGE_QR_QRTICKETTAB_NOTSELECT;
        /// <summary>
        /// The starting images match the state where the QR tab is not selected and both tabs are
        /// enabled, so a view bound before any setter runs shows that state.
        /// </summary>
        public ImageSource SetQRTicketTabImage
        {
            get => _setQRTicketTabImage;
            set
            {
                if (_setQRTicketTabImage != value)
                {
                    _setQRTicketTabImage = value;
                    OnPropertyChanged(nameof(SetQRTicketTabImage));
                }
            }
        }
        /// <summary>
        /// 【モデル項目】e券タブ要素の選択状態で表示する画像
        /// </summary>
        ImageSource _setETicketTabImage = DEF_IMAGE_QR_ETICKETTAB;
        public ImageSource SetETicketTabImage
        {
            get => _setETicketTabImage;
            set
            {
                if (_setETicketTabImage != value)
                {
                    _setETicketTabImage = value;
                    OnPropertyChanged(nameof(SetETicketTabImage));
                }
            }
        }

        /// <summary>
        /// 【モデル項目】QR券表示状態（有効フラグ）
        /// </summary>
        bool _isEnableQRTab = true;
        public bool IsEnableQRTab
        {
            get => _isEnableQRTab;

            set
            {
                if (_isEnableQRTab != value)
                {
                    _isEnableQRTab = value;
                    // Disabling the QR tab shows the e-ticket tab as selected, but it does not
                    // change IsSelectQRTab, which can stay true.
                    if (_isEnableQRTab == false)
                    {
                        // 選択不可
                        SetQRTicketTabImage = DEF_IMAGE_QR_QRTICKETTAB_DISABLE;
                        SetETicketTabImage = DEF_IMAGE_QR_ETICKETTAB;
                    }
                    else
                    {
                        // Re-enabling the tab resets only the QR image to not-selected, whatever
                        // IsSelectQRTab holds; the e-ticket image is left as it was.
                        SetQRTicketTabImage = DEF_IMAGE_QR_QRTICKETTAB_NOTSELECT;
                    }
                    OnPropertyChanged(nameof(SetQRTicketTabImage));
                    OnPropertyChanged(nameof(SetETicketTabImage));
                    OnPropertyChanged(nameof(IsEnableQRTab));
                }
            }
        }

        /// <summary>
        /// 【モデル項目】e券表示状態（有効フラグ）
        /// </summary>
        bool _isEnableETab = true;
        public bool IsEnableETicketTab
        {
            get => _isEnableETab;

            set
            {
                if (_isEnableETab != value)
                {
                    _isEnableETab = value;
                    // Mirrors IsEnableQRTab: the QR tab is shown as selected, and IsSelectQRTab is
                    // left unchanged.
                    if (_isEnableETab == false)
                    {
                        // 選択不可
                        SetQRTicketTabImage = DEF_IMAGE_QR_QRTICKETTAB;
                        SetETicketTabImage = DEF_IMAGE_QR_ETICKETTAB_DISABLE;
                    }
                    else
                    {
                        SetETicketTabImage = DEF_IMAGE_QR_ETICKETTAB_NOTSELECT;
                    }
                    OnPropertyChanged(nameof(SetQRTicketTabImage));
                    OnPropertyChanged(nameof(SetETicketTabImage));
                    OnPropertyChanged(nameof(IsEnableETicketTab));
                }
            }
        }

        /// <summary>
        /// QR券・e券を表示するか(表示状態)
        /// </summary>
        bool _isVisibleTicketTab = true;
        /// <summary>
        /// Visibility is separate from the image state and changes neither image.
        /// </summary>
        public bool IsVisibleTicketTab
        {
            get => _isVisibleTicketTab;

            set
            {
                if (_isVisibleTicketTab != value)
                {
                    _isVisibleTicketTab = value;
                    OnPropertyChanged(nameof(IsVisibleTicketTab));
                }
            }
        }

        public RouteInformatioQRViewEntity() : base()
        {
        }
    }
}
