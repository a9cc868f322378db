/*
 * Holds the behaviour half of a calendar view: date-tap selection rules, the week-row and
 * comment-line item templates, and two small loader classes that hand template creation back to
 * the calendar. A tap goes to DayTappedCommand, which applies single or multiple selection over
 * every day in MonthInfoList and then runs DaySelectChangedCommand with the tapped day. Selection
 * state lives on each DayInfo's IsSelected, so the command path and any display bound to those
 * days share it.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.Internals;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar
{
    public partial class CustomCalendar : ContentView
    {
        //名前付き要素
        private CustomCalendar customCalendar;
        private StackLayout calendarArea;

        /// <summary>
        /// 日付タップ時のコマンド（選択状態を切り替えてから DaySelectChangedCommand を呼ぶ）
        /// </summary>
        public Command<DayInfo> DayTappedCommand { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomCalendar()
        {
            // The command is built before InitializeComponent because the property is get-only;
            // bindings read during initialisation would otherwise see null.
            DayTappedCommand = new Command<DayInfo>(OnDayTapped);
            InitializeComponent();
        }

        /// <summary>
        /// 日付タップ：無効な日は何もしない。単一選択は他の日の選択を外す。複数選択は上限（0は無制限）まで。
        /// </summary>
        private void OnDayTapped(DayInfo aDayInfo)
        {
            // Null or disabled days change nothing and DaySelectChangedCommand is not run.
            if (aDayInfo == null || !aDayInfo.IsEnabled)
            {
                return;
            }
            // Materialised from every month in MonthInfoList, so clearing and counting cover all
            // displayed months, not only the month tapped.
            var allDays = MonthInfoList.GetAllDayInfoList().ToList();
            if (SelectionMode == SelectionMode.Single)
            {
                // In single mode, tapping a day that is already selected keeps it selected and
                // still runs the change command.
                allDays.Where(x => x != aDayInfo && x.IsSelected).ToList().ForEach(x => x.IsSelected = false);
                aDayInfo.IsSelected = true;
            }
            else
            {
                // For example, with MaxSelectCount 3 and three days selected, a fourth day is
                // refused, yet a selected day can still be unselected; a value of 0 or below never
                // refuses.
                if (!aDayInfo.IsSelected && MaxSelectCount > 0 && allDays.Count(x => x.IsSelected) >= MaxSelectCount)
                {
                    return;
                }
                // In multiple mode the tap toggles, so a second tap on the same day unselects it.
                aDayInfo.IsSelected = !aDayInfo.IsSelected;
            }
            // Only the tapped day is passed, not the full selection, and a null command is
            // skipped.
            DaySelectChangedCommand?.Execute(aDayInfo);
        }

        /// <summary>
        /// 週の行テンプレート
        /// </summary>
        private object LoadDayInfoItemTemplate()
        {
            // The week rows are built by CreateWeekRow.
            return CreateWeekRow();
        }

        /// <summary>
        /// 日付の下のコメント行テンプレート
        /// </summary>
        private object LoadCommentTemplate()
        {
            // Font size 9 and centring keep the comment text small under each date.
            var commentLabel = new CustomLabel
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 9
            };
            // Binding to "." uses the item itself as the text, so each comment item is expected to
            // be the text to show.
            commentLabel.SetBinding(Label.TextProperty, new Binding("."));
            // The colour binds to the calendar rather than to the item, so changing
            // CommentTextColor recolours every comment label at once.
            commentLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(CommentTextColor), source: this));
            return commentLabel;
        }

        /// <summary>
        /// 日付セルのテンプレートを読み込む
        /// </summary>
        private sealed class DayTemplateLoader
        {
            /// <summary>
            /// root must be set before LoadDataTemplate is called, or the call throws a
            /// NullReferenceException.
            /// </summary>
            public CustomCalendar root;
            public object[] parentValues;
            public NameScope _scope0;
            public NameScope _scope1;
            public NameScope _scope2;
            public NameScope _scope3;
            public NameScope _scope4;
            public NameScope _scope5;
            public NameScope _scope6;
            public NameScope _scope7;
            public NameScope _scope8;
            public NameScope _scope9;
            public NameScope _scope10;
            public NameScope _scope11;
            public NameScope _scope12;
            public NameScope _scope13;
            public NameScope _scope14;
            public NameScope _scope15;
            public NameScope _scope16;
            public NameScope _scope17;
            public NameScope _scope18;
            public NameScope _scope19;
            public NameScope _scope20;
            public NameScope _scope21;
            public NameScope _scope22;
            public NameScope _scope23;
            public NameScope _scope24;
            public NameScope _scope25;
            public NameScope _scope26;
            public NameScope _scope27;
            public NameScope _scope28;
            public NameScope _scope29;
            public NameScope _scope30;
            public NameScope _scope31;
            public NameScope _scope32;
            public NameScope _scope33;
            public NameScope _scope34;
            public NameScope _scope35;
            public NameScope _scope36;
            public NameScope _scope37;
            public NameScope _scope38;
            public NameScope _scope39;
            public NameScope _scope40;
            public NameScope _scope41;
            public NameScope _scope42;
            public NameScope _scope43;
            public NameScope _scope44;
            public NameScope _scope45;
            public NameScope _scope46;
            public NameScope _scope47;
            public NameScope _scope48;
            public NameScope _scope49;
            public NameScope _scope50;
            public NameScope _scope51;
            public NameScope _scope52;
            public NameScope _scope53;
            public NameScope _scope54;
            public NameScope _scope55;
            public NameScope _scope56;
            public NameScope _scope57;
            public NameScope _scope58;
            public NameScope _scope59;
            public NameScope _scope60;
            public NameScope _scope61;
            public NameScope _scope62;
            public NameScope _scope63;
            public NameScope _scope64;
            public NameScope _scope65;
            public NameScope _scope66;
            public NameScope _scope67;

            public object LoadDataTemplate()
            {
                // Each call asks root afresh, so every cell gets its own result from
                // LoadDayCellTemplate.
                return root.LoadDayCellTemplate();
            }
        }

        /// <summary>
        /// 月のテンプレートを読み込む
        /// </summary>
        private sealed class MonthTemplateLoader
        {
            /// <summary>
            /// As with the day loader, root must be set before LoadDataTemplate runs.
            /// </summary>
            public CustomCalendar root;
            public object[] parentValues;
            public NameScope _scope0;
            public NameScope _scope1;
            public NameScope _scope2;
            public NameScope _scope3;
            public NameScope _scope4;
            public NameScope _scope5;
            public NameScope _scope6;
            public NameScope _scope7;
            public NameScope _scope8;
            public NameScope _scope9;
            public NameScope _scope10;
            public NameScope _scope11;
            public NameScope _scope12;
            public NameScope _scope13;
            public NameScope _scope14;
            public NameScope _scope15;
            public NameScope _scope16;
            public NameScope _scope17;
            public NameScope _scope18;
            public NameScope _scope19;
            public NameScope _scope20;
            public NameScope _scope21;
            public NameScope _scope22;
            public NameScope _scope23;
            public NameScope _scope24;
            public NameScope _scope25;
            public NameScope _scope26;
            public NameScope _scope27;
            public NameScope _scope28;
            public NameScope _scope29;
            public NameScope _scope30;
            public NameScope _scope31;
            public NameScope _scope32;
            public NameScope _scope33;
            public NameScope _scope34;
            public NameScope _scope35;
            public NameScope _scope36;
            public NameScope _scope37;
            public NameScope _scope38;
            public NameScope _scope39;
            public NameScope _scope40;
            public NameScope _scope41;
            public NameScope _scope42;
            public NameScope _scope43;
            public NameScope _scope44;
            public NameScope _scope45;
            public NameScope _scope46;
            public NameScope _scope47;
            public NameScope _scope48;
            public NameScope _scope49;
            public NameScope _scope50;
            public NameScope _scope51;
            public NameScope _scope52;
            public NameScope _scope53;
            public NameScope _scope54;
            public NameScope _scope55;
            public NameScope _scope56;
            public NameScope _scope57;
            public NameScope _scope58;
            public NameScope _scope59;
            public NameScope _scope60;
            public NameScope _scope61;
            public NameScope _scope62;
            public NameScope _scope63;
            public NameScope _scope64;
            public NameScope _scope65;
            public NameScope _scope66;
            public NameScope _scope67;

            public object LoadDataTemplate()
            {
                // Each call goes back to root, so every month item gets a fresh result from
                // LoadCalendarTemplate.
                return root.LoadCalendarTemplate();
            }
        }
    }
}
