/*
 * Holds the display state for the IDi information link page: visibility and enabled flags, which
 * guide message to show, the reservation list and a content view for the reservations. Only
 * IdiGuidMessageType and ReservationsView raise PropertyChanged through OnPropertyChanged. The
 * other properties are plain auto-properties, so bindings are not told when they change after
 * binding.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using System.ComponentModel;
using Microsoft.Maui.Graphics;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS302
{
    /// <summary>
    /// IDi情報連携画面用データエンティティ
    /// </summary>
    public class IDiInformationLinkPageEntity : INotifyPropertyChanged
    {
        /// <summary> IDiメッセージ表示種類 </summary>
        private IDiInformationLinkPageViewModel.IdiGuidMessageType _idiGuidMessageType = IDiInformationLinkPageViewModel.IdiGuidMessageType.ReservedSeat;

        /// <summary>
        /// IDiの表示状態変更通知イベント
        /// </summary>
#pragma warning disable CS8612
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore CS8612

        /// <summary>
        /// プロパティ変更通知
        /// <param name="propertyName">変更したオブジェクト名</param>
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] String propertyName = "")
        {
            // 変更通知イベントによ通知
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// IDiボタン表示
        /// </summary>
        public bool IsVisibleUseICCardChangeButton { get; set; }

        /// <summary>
        /// IDiメッセージ表示種類
        /// </summary>
        public IDiInformationLinkPageViewModel.IdiGuidMessageType IdiGuidMessageType
        {
            get
            {
                return _idiGuidMessageType;
            }

            set
            {
                // Assigning the value it already holds raises no event. The field starts at
                // ReservedSeat, so setting ReservedSeat on a new instance notifies nothing.
                if (_idiGuidMessageType != value)
                {
                    _idiGuidMessageType = value;
                    // CallerMemberName passes "IdiGuidMessageType", the name that bindings on this
                    // property listen for.
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// チケット状態文言
        /// </summary>
        public bool IsVisibleTicketStatus { get; set; }

        /// <summary>
        /// 確定ボタンの状態
        /// </summary>
        public bool IsEnabledConfirmButton { get; set; }

        /// <summary>
        /// 予約情報Entityリスト
        /// </summary>
        public ObservableCollection<ReservationEntity> ReservationList { get; set; }

        /// <summary>
        /// IDi情報連携画面用予約情報の画面情報
        /// </summary>
        private ContentView? _reservationsView;
        public ContentView? ReservationsView
        {
            get
            {
                return _reservationsView;
            }
            set
            {
                // There is no equality check here, so every assignment raises PropertyChanged,
                // even the same view or null.
                _reservationsView = value;
                // CallerMemberName passes "ReservationsView" as the changed property name.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 自由Imgビジビリティステータス
        /// </summary>
        public bool IsVisibleFree { get; set; }

    }
}
