/*
 * Builds the calendar's view tree in code: a vertical stack lists this control's MonthInfoList
 * through a month template, day cells use a shared control template, and week-title colors bind to
 * this control's color properties.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using ZALTETOR.SPApp.MOBILE.Common;
namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;

public partial class CustomCalendar : ContentView
{
    /// <summary>
    /// Must run before customCalendar or calendarArea are read. Both template loaders receive
    /// identical scope assignments, so names in day and month templates land in the same scopes.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("customCalendar")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("calendarArea")]
    private void InitializeComponent()
    {
        NameScope nameScope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);
        ((INameScope)nameScope).RegisterName("customCalendar", this);
        if (this.StyleId == null)
            this.StyleId = "customCalendar";
        StackLayout view1 = new StackLayout();
        ((INameScope)nameScope).RegisterName("calendarArea", view1);
        if (view1.StyleId == null)
            view1.StyleId = "calendarArea";
        NameScope child1 = new NameScope();
        NameScope child2 = new NameScope();
        NameScope child3 = new NameScope();
        NameScope child4 = new NameScope();
        NameScope child5 = new NameScope();
        NameScope child6 = new NameScope();
        NameScope child7 = new NameScope();
        NameScope child8 = new NameScope();
        NameScope child9 = new NameScope();
        NameScope child10 = new NameScope();
        this.customCalendar = this;
        this.calendarArea = view1;
        this.IsEnabled = true;
        this.calendarArea.Orientation = StackOrientation.Vertical;
        this.calendarArea.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("MonthInfoList", source: this));
        this.calendarArea.Resources.Add("dayInfListConv", new DayInfoListToCalendarListConverter());

        ControlTemplate controlTemplate = new ControlTemplate();
        DayTemplateLoader dayTemplateLoader = new DayTemplateLoader()
        {
            root = this,
            parentValues = new object[] { controlTemplate, view1, this },
            _scope0 = nameScope,
            _scope1 = nameScope,
            _scope2 = nameScope,
            _scope3 = nameScope,
            _scope4 = nameScope,
            _scope5 = nameScope,
            _scope6 = nameScope,
            _scope7 = nameScope,
            _scope8 = nameScope,
            _scope9 = nameScope,
            _scope10 = nameScope,
            _scope11 = nameScope,
            _scope12 = nameScope,
            _scope13 = nameScope,
            _scope14 = nameScope,
            _scope15 = nameScope,
            _scope16 = nameScope,
            _scope17 = nameScope,
            _scope18 = nameScope,
            _scope19 = child1,
            _scope20 = child1,
            _scope21 = child1,
            _scope22 = child2,
            _scope23 = child2,
            _scope24 = child2,
            _scope25 = nameScope,
            _scope26 = nameScope,
            _scope27 = nameScope,
            _scope28 = child3,
            _scope29 = child3,
            _scope30 = child4,
            _scope31 = child4,
            _scope32 = child4,
            _scope33 = child4,
            _scope34 = child4,
            _scope35 = child4,
            _scope36 = nameScope,
            _scope37 = nameScope,
            _scope38 = nameScope,
            _scope39 = child5,
            _scope40 = child5,
            _scope41 = child6,
            _scope42 = child6,
            _scope43 = child6,
            _scope44 = child6,
            _scope45 = child6,
            _scope46 = child6,
            _scope47 = nameScope,
            _scope48 = nameScope,
            _scope49 = nameScope,
            _scope50 = child7,
            _scope51 = child7,
            _scope52 = child8,
            _scope53 = child8,
            _scope54 = child8,
            _scope55 = child8,
            _scope56 = child8,
            _scope57 = child8,
            _scope58 = nameScope,
            _scope59 = nameScope,
            _scope60 = child9,
            _scope61 = child9,
            _scope62 = child9,
            _scope63 = child9,
            _scope64 = child10,
            _scope65 = child10,
            _scope66 = child10,
            _scope67 = nameScope
        };
        controlTemplate.LoadTemplate = new Func<object>(dayTemplateLoader.LoadDataTemplate);
        view1.Resources.Add("DayTemplate", controlTemplate);

        Style weekTitleBaseStyle = new Style(typeof(Label));
        weekTitleBaseStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
        weekTitleBaseStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
        view1.Resources.Add("WeekTitleBaseStyle", weekTitleBaseStyle);

        Style sundayTitleStyle = new Style(typeof(Label));
        sundayTitleStyle.BasedOn = weekTitleBaseStyle;
        sundayTitleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Binding("HolidayTextColor", source: this) });
        view1.Resources.Add("SundayTitleStyle", sundayTitleStyle);

        Style saturdayTitleStyle = new Style(typeof(Label));
        saturdayTitleStyle.BasedOn = weekTitleBaseStyle;
        saturdayTitleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Binding("SaturdayTextColor", source: this) });
        view1.Resources.Add("SaturdayTitleStyle", saturdayTitleStyle);

        Style weekdayTitleStyle = new Style(typeof(Label));
        weekdayTitleStyle.BasedOn = weekTitleBaseStyle;
        weekdayTitleStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new Binding("DayTextColor", source: this) });
        view1.Resources.Add("WeekdayTitleStyle", weekdayTitleStyle);

        Style dayViewStyle = new Style(typeof(TemplatedView));
        dayViewStyle.Setters.Add(new Setter { Property = TemplatedView.ControlTemplateProperty, Value = controlTemplate });
        dayViewStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
        view1.Resources.Add(dayViewStyle);

        DataTemplate dataTemplate = new DataTemplate();
        MonthTemplateLoader monthTemplateLoader = new MonthTemplateLoader()
        {
            root = this,
            parentValues = new object[] { dataTemplate, view1, this },
            _scope0 = nameScope,
            _scope1 = nameScope,
            _scope2 = nameScope,
            _scope3 = nameScope,
            _scope4 = nameScope,
            _scope5 = nameScope,
            _scope6 = nameScope,
            _scope7 = nameScope,
            _scope8 = nameScope,
            _scope9 = nameScope,
            _scope10 = nameScope,
            _scope11 = nameScope,
            _scope12 = nameScope,
            _scope13 = nameScope,
            _scope14 = nameScope,
            _scope15 = nameScope,
            _scope16 = nameScope,
            _scope17 = nameScope,
            _scope18 = nameScope,
            _scope19 = child1,
            _scope20 = child1,
            _scope21 = child1,
            _scope22 = child2,
            _scope23 = child2,
            _scope24 = child2,
            _scope25 = nameScope,
            _scope26 = nameScope,
            _scope27 = nameScope,
            _scope28 = child3,
            _scope29 = child3,
            _scope30 = child4,
            _scope31 = child4,
            _scope32 = child4,
            _scope33 = child4,
            _scope34 = child4,
            _scope35 = child4,
            _scope36 = nameScope,
            _scope37 = nameScope,
            _scope38 = nameScope,
            _scope39 = child5,
            _scope40 = child5,
            _scope41 = child6,
            _scope42 = child6,
            _scope43 = child6,
            _scope44 = child6,
            _scope45 = child6,
            _scope46 = child6,
            _scope47 = nameScope,
            _scope48 = nameScope,
            _scope49 = nameScope,
            _scope50 = child7,
            _scope51 = child7,
            _scope52 = child8,
            _scope53 = child8,
            _scope54 = child8,
            _scope55 = child8,
            _scope56 = child8,
            _scope57 = child8,
            _scope58 = nameScope,
            _scope59 = nameScope,
            _scope60 = child9,
            _scope61 = child9,
            _scope62 = child9,
            _scope63 = child9,
            _scope64 = child10,
            _scope65 = child10,
            _scope66 = child10,
            _scope67 = nameScope
        };
        dataTemplate.LoadTemplate = new Func<object>(monthTemplateLoader.LoadDataTemplate);
        this.calendarArea.SetValue(BindableLayout.ItemTemplateProperty, dataTemplate);
        this.Content = this.calendarArea;
    }
}
