/*
 * Page-level model for the IDi input screen. It holds the content view currently shown, the list
 * of IDi entries bound to it, and which title the NextRelation button uses. The view and list
 * setters raise PropertyChanged on every assignment, even when the same value is set again.
 * NextRelationButtonTitle is derived from NextRelationButtonTitleType, which is an auto-property
 * without notification, so changing the type does not by itself refresh a bound title.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// IDi情報入力クラス
    /// </summary>
    public class IDiInformationInputPageEntity : INotifyPropertyChanged
    {
        /// <summary>IDi情報入力デザイン</summary>
        ContentView _idiInfomationView;

        /// <summary>
        /// IDi情報入力デザイン切り替え状態
        /// </summary>
        public enum ButtonTitleType
        {
            /// <summary>複数人の連れ画面</summary>
            NextRelation,
            /// <summary>関連性が複数件ある場合でICカードが未登録の場合の情報を登録して次の遷移を取得する際の画面</summary>
            Confirm
        }

        /// <summary>IDi情報リスト</summary>
        ObservableCollection<IDiInfomationEntity> _idiInfomationList;

        /// <summary>プロパティ変更イベント</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(
                this,
                new PropertyChangedEventArgs(propertyName)
                );
        }

        /// <summary>
        /// IDi情報入力デザインプロパティ
        /// </summary>
        public ContentView IDiInfomationView
        {
            get { return _idiInfomationView; }
            set
            {
                _idiInfomationView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IDi情報リストプロパティ
        /// </summary>
        public ObservableCollection<IDiInfomationEntity> IDiInfomationList
        {
            get { return _idiInfomationList; }
            set
            {
                _idiInfomationList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// NextRelationボタンのタイトル種別
        /// </summary>
        public ButtonTitleType NextRelationButtonTitleType { get; set; }

        /// <summary>
        ///  NextRelationボタンのタイトルプロパティ
        /// </summary>
        public string NextRelationButtonTitle
        {
            get
            {
                // NextRelation gives the text for moving on to linking IC cards with seats.
                // Confirm, and any other value, falls to the default text for using the selected
                // card.
                return NextRelationButtonTitleType switch
                {
                    ButtonTitleType.NextRelation => "ICカードと座席の紐づけへ進む",
                    _ => "選択したICカードを利用する"
                };
            }
        }
    }
}
