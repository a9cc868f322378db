/*
 * Holds the bindable settings of a calendar view whose layout is compiled from a XAML file:
 * selection mode, the months to show, the month title format, an extra title template, a selection
 * limit, text and highlight colors, and a command for selection changes. Each setting is a static
 * BindableProperty with an instance property that reads and writes it through GetValue and
 * SetValue. Two change callbacks push state into the data objects. Assigning MonthInfoList hands
 * this calendar to every DayInfo of every month, and changing MonthTitleFormat hands the new
 * format to every month in the list assigned at that moment. Because the format callback walks
 * only the current list, assign MonthInfoList before changing MonthTitleFormat if those months
 * must receive the new format.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar {
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Forms\\CustomControls\\CustomCalendar\\CustomCalendar.xaml")]
    public partial class CustomCalendar : global::Microsoft.Maui.Controls.ContentView {
        
        /// <summary>
        /// DEFAULT_DAY_TEXT_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_DAY_TEXT_COLOR = global::Microsoft.Maui.Graphics.Colors.Black;
        
        /// <summary>
        /// DEFAULT_SELECT_TEXT_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_SELECT_TEXT_COLOR = global::Microsoft.Maui.Graphics.Colors.White;
        
        /// <summary>
        /// DEFAULT_NOTENABLED_TEXT_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_NOTENABLED_TEXT_COLOR = global::Microsoft.Maui.Graphics.Colors.LightGray;
        
        /// <summary>
        /// DEFAULT_SATURDAY_TEXT_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_SATURDAY_TEXT_COLOR = Colors.Blue;

        /// <summary>
        /// DEFAULT_HOLIDAY_TEXT_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_HOLIDAY_TEXT_COLOR = Colors.Red;

        /// <summary>
        /// DEFAULT_COMMENT_TEXT_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_COMMENT_TEXT_COLOR = Colors.Black;

        /// <summary>
        /// DEFAULT_CIRCLE_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_CIRCLE_COLOR = global::Microsoft.Maui.Graphics.Colors.Transparent;
        
        /// <summary>
        /// DEFAULT_SELECT_CIRCLE_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_SELECT_CIRCLE_COLOR = global::Microsoft.Maui.Graphics.Colors.Green;
        
        /// <summary>
        /// DEFAULT_BACKGROUND_COLOR Field
        /// </summary>
        public static readonly global::Microsoft.Maui.Graphics.Color DEFAULT_BACKGROUND_COLOR = global::Microsoft.Maui.Graphics.Colors.Transparent;
        
        /// <summary>
        /// SelectionMode Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty SelectionModeProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("SelectionMode", typeof(SelectionMode), typeof(CustomCalendar), SelectionMode.Single, global::Microsoft.Maui.Controls.BindingMode.OneWay, null, null, null, null, null);
        
        /// <summary>
        /// MonthInfoList Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty MonthInfoListProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("MonthInfoList", typeof(ObservableCollection<MonthInfo>), typeof(CustomCalendar), null, global::Microsoft.Maui.Controls.BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate((bindable, oldValue, newValue) =>
                {
                    // The callback gets the new value as object, so the as-cast yields null both
                    // for a null assignment and for a value of any other type.
                    ObservableCollection<MonthInfo> list = newValue as ObservableCollection<MonthInfo>;
                    // On a null or wrongly typed value nothing is linked, and oldValue is never
                    // read, so days of a replaced list keep whatever calendar they were given
                    // before.
                    if (!(newValue is ObservableCollection<MonthInfo>))
                    {
                        return;
                    }
                    
                    // ToList copies the months into a new list before ForEach runs. The callback
                    // fires only when the property is replaced, not on collection change events,
                    // so months or days added to the same collection later are not linked here.
                    // Example: a list of two months holding 30 and 31 days produces 61
                    // SetCustomCalendarObject calls, all with this calendar.
                    list.ToList<MonthInfo>().ForEach(x =>
                    {
                        // Each month's DayInfoList is also copied with ToList, and every day in it
                        // receives the same calendar reference.
                        x.DayInfoList.ToList<DayInfo>().ForEach(y =>
                        {
                            // The property is registered for CustomCalendar, so when it is set
                            // through this class the cast yields the calendar that owns the list.
                            y.SetCustomCalendarObject(bindable as CustomCalendar);
                        });
                    });
                }), null, null, null);
        
        /// <summary>
        /// MonthTitleFormat Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty MonthTitleFormatProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("MonthTitleFormat", typeof(string), typeof(CustomCalendar), "yyyy年M月", global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate((bindable, oldValue, newValue) =>
                {
                    // The pattern is passed on as a plain string; nothing here checks that it is a
                    // valid date format.
                    var calendar = bindable as CustomCalendar;
                    var format = newValue as string;
                    // A null or empty format is ignored, so months keep the format they last
                    // received; a bindable that is not a CustomCalendar is ignored as well.
                    if (string.IsNullOrEmpty(format) || calendar is null)
                    {
                        return;
                    }
                    (calendar.MonthInfoList)?.ToList<MonthInfo>()?.ForEach(x =>
                    {
                        // Every month in the current MonthInfoList gets the new format; with no
                        // list assigned the null-conditional skips the loop entirely.
                        x.SetMonthTitleFormat(format);
                    });
                }), null, null, null);
        
        /// <summary>
        /// AppendMonthTitleTemplate Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty AppendMonthTitleTemplateProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("AppendMonthTitleTemplate", typeof(ControlTemplate), typeof(CustomCalendar), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);
        
        /// <summary>
        /// MaxSelectCount Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty MaxSelectCountProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("MaxSelectCount", typeof(int), typeof(CustomCalendar), 0, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate((bindable, oldValue, newValue) =>
                {
                    var calendar = bindable as CustomCalendar;
                    var format = newValue as string;
                    if (string.IsNullOrEmpty(format) || calendar is null)
                    {
                        return;
                    }
                    calendar.MonthInfoList?.ToList<MonthInfo>().ForEach(x =>
                    {
                        x.SetMonthTitleFormat(format);
                    });
                }), null, null, null);
        
        /// <summary>
        /// DayTextColor Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty DayTextColorProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("DayTextColor", typeof(Color), typeof(CustomCalendar), DEFAULT_DAY_TEXT_COLOR, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);
        
        /// <summary>
        /// CommentTextColor Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty CommentTextColorProperty =
                global::Microsoft.Maui.Controls.BindableProperty.Create("CommentTextColor", typeof(Color), typeof(CustomCalendar), DEFAULT_COMMENT_TEXT_COLOR, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// SelectTextColor Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty SelectTextColorProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("SelectTextColor", typeof(Color), typeof(CustomCalendar), DEFAULT_SELECT_TEXT_COLOR, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);
        
        /// <summary>
        /// SelectBackgroundColor Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty SelectBackgroundColorProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("SelectBackgroundColor", typeof(Color), typeof(CustomCalendar), DEFAULT_SELECT_CIRCLE_COLOR, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);
        
        /// <summary>
        /// NotEnabledTextColor Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty NotEnabledTextColorProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("NotEnabledTextColor", typeof(Color), typeof(CustomCalendar), DEFAULT_NOTENABLED_TEXT_COLOR, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);
        
        /// <summary>
        /// SaturdayTextColor Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty SaturdayTextColorProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("SaturdayTextColor", typeof(Color), typeof(CustomCalendar), DEFAULT_SATURDAY_TEXT_COLOR, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// HolidayTextColor Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty HolidayTextColorProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("HolidayTextColor", typeof(Color), typeof(CustomCalendar), DEFAULT_HOLIDAY_TEXT_COLOR, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// DaySelectChangedCommand Bindable Property
        /// </summary>
        public static readonly global::Microsoft.Maui.Controls.BindableProperty DaySelectChangedCommandProperty = 
                global::Microsoft.Maui.Controls.BindableProperty.Create("DaySelectChangedCommand", typeof(Command<DayInfo>), typeof(CustomCalendar), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);
        
        /// <summary>
        /// Registered with SelectionMode.Single as default and OneWay binding, and no change
        /// callback, so a new value is only stored.
        /// </summary>
        public SelectionMode SelectionMode {
            get {
                return ((SelectionMode)(this.GetValue(CustomCalendar.SelectionModeProperty)));
            }
            set {
                this.SetValue(CustomCalendar.SelectionModeProperty, value);
            }
        }
        
        /// <summary>
        /// Defaults to null. Setting a different collection runs the linking callback above;
        /// setting the same instance again raises no change, so its days are not linked a second
        /// time.
        /// </summary>
        public ObservableCollection<MonthInfo> MonthInfoList {
            get {
                return ((ObservableCollection<MonthInfo>)(this.GetValue(CustomCalendar.MonthInfoListProperty)));
            }
            set {
                this.SetValue(CustomCalendar.MonthInfoListProperty, value);
            }
        }
        
        /// <summary>
        /// Until set, the getter returns the default pattern registered above. Only a changed value
        /// reaches the months, through the callback that calls SetMonthTitleFormat.
        /// </summary>
        public string MonthTitleFormat {
            get {
                return ((string)(this.GetValue(CustomCalendar.MonthTitleFormatProperty)));
            }
            set {
                this.SetValue(CustomCalendar.MonthTitleFormatProperty, value);
            }
        }
        
        /// <summary>
        /// Defaults to null and has no change callback; the template is only stored for bindings to
        /// read.
        /// </summary>
        public ControlTemplate AppendMonthTitleTemplate {
            get {
                return ((ControlTemplate)(this.GetValue(CustomCalendar.AppendMonthTitleTemplateProperty)));
            }
            set {
                this.SetValue(CustomCalendar.AppendMonthTitleTemplateProperty, value);
            }
        }
        
        /// <summary>
        /// Registered with 0 as default and TwoWay binding.
        /// </summary>
        public int MaxSelectCount {
            get {
                return ((int)(this.GetValue(CustomCalendar.MaxSelectCountProperty)));
            }
            set {
                this.SetValue(CustomCalendar.MaxSelectCountProperty, value);
            }
        }
        
        /// <summary>
        /// Defaults to black through DEFAULT_DAY_TEXT_COLOR; it has no change callback and is only
        /// stored.
        /// </summary>
        public Color DayTextColor {
            get {
                return ((Color)(this.GetValue(CustomCalendar.DayTextColorProperty)));
            }
            set {
                this.SetValue(CustomCalendar.DayTextColorProperty, value);
            }
        }

        /// <summary>
        /// CommentTextColor
        /// </summary>
        public Color CommentTextColor
        {
            get
            {
                // Defaults to black through DEFAULT_COMMENT_TEXT_COLOR, with no change callback.
                return ((Color)(this.GetValue(CustomCalendar.CommentTextColorProperty)));
            }
            set
            {
                this.SetValue(CustomCalendar.CommentTextColorProperty, value);
            }
        }


        /// <summary>
        /// Defaults to white through DEFAULT_SELECT_TEXT_COLOR.
        /// </summary>
        public Color SelectTextColor {
            get {
                return ((Color)(this.GetValue(CustomCalendar.SelectTextColorProperty)));
            }
            set {
                this.SetValue(CustomCalendar.SelectTextColorProperty, value);
            }
        }
        
        /// <summary>
        /// The default comes from DEFAULT_SELECT_CIRCLE_COLOR, green, not from
        /// DEFAULT_BACKGROUND_COLOR, which is transparent.
        /// </summary>
        public Color SelectBackgroundColor {
            get {
                return ((Color)(this.GetValue(CustomCalendar.SelectBackgroundColorProperty)));
            }
            set {
                this.SetValue(CustomCalendar.SelectBackgroundColorProperty, value);
            }
        }
        
        /// <summary>
        /// NotEnabledTextColor
        /// </summary>
        public Color NotEnabledTextColor {
            get {
                // Defaults to light gray through DEFAULT_NOTENABLED_TEXT_COLOR, with no change
                // callback.
                return ((Color)(this.GetValue(CustomCalendar.NotEnabledTextColorProperty)));
            }
            set {
                this.SetValue(CustomCalendar.NotEnabledTextColorProperty, value);
            }
        }
        
        /// <summary>
        /// SaturdayTextColor
        /// </summary>
        public Color SaturdayTextColor {
            get {
                // Defaults to blue through DEFAULT_SATURDAY_TEXT_COLOR.
                return ((Color)(this.GetValue(CustomCalendar.SaturdayTextColorProperty)));
            }
            set {
                this.SetValue(CustomCalendar.SaturdayTextColorProperty, value);
            }
        }

        /// <summary>
        /// HolidayTextColor
        /// </summary>
        public Color HolidayTextColor {
            get {
                // Defaults to red through DEFAULT_HOLIDAY_TEXT_COLOR.
                return ((Color)(this.GetValue(CustomCalendar.HolidayTextColorProperty)));
            }
            set {
                this.SetValue(CustomCalendar.HolidayTextColorProperty, value);
            }
        }

        /// <summary>
        /// DaySelectChangedCommand
        /// </summary>
        public Command<DayInfo> DaySelectChangedCommand {
            get {
                // The property is registered with type Command<DayInfo> and a null default, so a
                // value bound here must be a Command<DayInfo>, and callers must expect null until
                // one is assigned.
                return ((Command<DayInfo>)(this.GetValue(CustomCalendar.DaySelectChangedCommandProperty)));
            }
            set {
                this.SetValue(CustomCalendar.DaySelectChangedCommandProperty, value);
            }
        }
    }
}
