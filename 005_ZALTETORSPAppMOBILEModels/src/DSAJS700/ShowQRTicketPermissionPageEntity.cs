/*
 * Holds bindable state for a QR ticket permission screen: four button-visibility flags, a "don't
 * show next time" check state with a color derived from it, and a guidance text.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS700
{
	public class ShowQRTicketPermissionPageEntity : BaseEntity
	{
		/// <summary>
		/// Each visibility setter raises PropertyChanged even when the value is unchanged.
		/// </summary>
		private bool _isVisibleUseAutoCheckInBtn;
		public bool IsVisibleUseAutoCheckInBtn
		{
			get => _isVisibleUseAutoCheckInBtn;
			set
			{
				_isVisibleUseAutoCheckInBtn = value;
				OnPropertyChanged(nameof(IsVisibleUseAutoCheckInBtn));
			}
		}
		
		private bool _isVisibleConfiguredAutoCheckInBtn;
		public bool IsVisibleConfiguredAutoCheckInBtn
		{
			get => _isVisibleConfiguredAutoCheckInBtn;
			set
			{
				_isVisibleConfiguredAutoCheckInBtn = value;
				OnPropertyChanged(nameof(IsVisibleConfiguredAutoCheckInBtn));
			}
		}
		
		private bool _isVisibleUsePushNotificationBtn;
		public bool IsVisibleUsePushNotificationBtn
		{
			get => _isVisibleUsePushNotificationBtn;
			set
			{
				_isVisibleUsePushNotificationBtn = value;
				OnPropertyChanged(nameof(IsVisibleUsePushNotificationBtn));
			}
		}
		
		private bool _isVisibleConfiguredPushNotificationBtn;
		public bool IsVisibleConfiguredPushNotificationBtn
		{
			get => _isVisibleConfiguredPushNotificationBtn;
			set
			{
				_isVisibleConfiguredPushNotificationBtn = value;
				OnPropertyChanged(nameof(IsVisibleConfiguredPushNotificationBtn));
			}
		}
		
		private bool _isCheckedNextNotShow;
		public bool IsCheckedNextNotShow
		{
			get => _isCheckedNextNotShow;
			set
			{
				// Unlike the visibility flags, this setter notifies only on a real change. It also
				// raises NextNotShowCheckBoxColor, because that color is computed from this field.
				if (_isCheckedNextNotShow != value)
				{
					_isCheckedNextNotShow = value;
                    OnPropertyChanged(nameof(IsCheckedNextNotShow));
                    OnPropertyChanged(nameof(NextNotShowCheckBoxColor));
                }
            }
		}

		/// <summary>
		/// The color is looked up in the application resources on every read, so the keys
		/// colorCustom#007F58 and colorGray must exist in Application.Current.Resources.
		/// </summary>
		public Color NextNotShowCheckBoxColor
        {
			get
            {
                if (_isCheckedNextNotShow == true)
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current!.Resources["colorCustom#007F58"]!;
                }
                else
                {
                    return (Color)Microsoft.Maui.Controls.Application.Current!.Resources["colorGray"]!;
                }
            }
        }

		/// <summary>こちらのQRは複数回使えます案内テキスト</summary>
		public string AutoCheckInGuidanceText { get; set; }
	}
}
