/*
 * Builds, in code, the data template for one traveller's IC card entry on this page, with the same
 * layout and triggers a XAML template would declare. The factory lambda creates a new control tree
 * each time the template is used. Most bindings go through the templated parent's BindingContext.
 * The adult or child icon, the matching labels and the card image bind to the IC card combo box's
 * SelectedItem inside the same tree. Colours and styles come from FindStaticResource, which checks
 * the page's resources before the application's.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS301;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS302;
using Syncfusion.Maui.Inputs;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS302
{
    public partial class IDiInformationLinkPage : ContentPageBase
    {
        /// <summary>
        /// Returns a DataTemplate rather than a finished view. Nothing is built until the template
        /// is used, and each use gets its own controls, so triggers bound to cmdICCardList always
        /// refer to the combo box in the same card.
        /// </summary>
        private DataTemplate LoadDataTemplate ()
        {
            // Everything below runs once per realized item. Resource lookups and Binding objects
            // are therefore also repeated for each card.
            return new DataTemplate(() =>
            {
                // Written as a local function, not a single Binding variable, so each status
                // DataTrigger below receives a separate Binding instance instead of sharing one.
                // Every call points at BindingContext.TicketStatus on the templated parent.
                Binding ticketStatusBinding() => new Binding("BindingContext.TicketStatus", source: RelativeBindingSource.TemplatedParent);

                // ICカード選択
                var cmdICCardList = new SfComboBox
                {
                    DropDownBackground  = (Color)FindStaticResource("colorWhite"),
                    Margin              = new Thickness(0,0,0,10),
                    DisplayMemberPath   = "DisplayText",
                    HeightRequest       = 40,
                    IsEnabled           = false,
                    SelectedValuePath   = "ICCardNo",
                    Style               = (Style)FindStaticResource("enableChangeComboBox"),
                    StyleId             = "CmdICCardList",
                };
                // Hides the combo's clear button, so that button cannot reset the selection to
                // nothing. The selected card drives the icon, labels and image further down.
                cmdICCardList.SetValue(Syncfusion.Maui.Core.SfDropdownEntry.IsClearButtonVisibleProperty, false);
                // Items come from the templated parent's ICCardList. Each item is shown through
                // its DisplayText property, and ICCardNo serves as the selected value, as set in
                // the initializer above.
                cmdICCardList.SetBinding(Syncfusion.Maui.Inputs.DropDownControls.DropDownListBase.ItemsSourceProperty,
                    new Binding("BindingContext.ICCardList", source: RelativeBindingSource.TemplatedParent));
                // TwoWay, so a drop-down height the control itself assigns is written back to
                // ICCardListHeight, not only read from it.
                cmdICCardList.SetBinding(Syncfusion.Maui.Core.SfDropdownEntry.MaxDropDownHeightProperty,
                    new Binding("BindingContext.ICCardListHeight", BindingMode.TwoWay, source: RelativeBindingSource.TemplatedParent));
                // TwoWay, so a choice made in the combo flows back to SelectedICCardItemValue. The
                // icon, the adult or child labels and the card image do not read that property;
                // they bind straight to this control's SelectedItem, so they follow the selection
                // even before the view model reacts.
                cmdICCardList.SetBinding(Syncfusion.Maui.Inputs.DropDownControls.DropDownListBase.SelectedItemProperty,
                    new Binding("BindingContext.SelectedICCardItemValue", BindingMode.TwoWay, source: RelativeBindingSource.TemplatedParent));

                // Label 何人目
                var orderLabel = new CustomLabel
                {
                    Margin                  = new Thickness(10,0,0,0),
                    FontAutoScalingEnabled  = false,
                    FontSize                = 17,
                    HorizontalOptions       = LayoutOptions.Start,
                    Style                   = (Style)FindStaticResource("contentsLabelMediumBlack"),
                };
                // Formats the numeric Order into the heading text. For example, Order 2 gives
                // "2人目のICカード", and Order 1 gives "1人目のICカード".
                orderLabel.SetBinding(Label.TextProperty,
                    new Binding("BindingContext.Order", stringFormat: "{0}人目のICカード", source: RelativeBindingSource.TemplatedParent));

                // コンテンツ1行目
                var headerStack = new StackLayout
                {
                    Spacing                 = 5,
                    Style                   = (Style)FindStaticResource("contents105StackHorizontal"),
                    Children                =
                    {
                        // Image
                        new Image
                        {
                            // The icon has no fixed Source; only these two triggers set one.
                            // JininKbn "1" shows the adult image and "2" shows the child image.
                            // Any other value, or no selection, matches neither trigger, so the
                            // image stays empty.
                            Style               = new Style(typeof(Image))
                            {
                                Triggers        =
                                {
                                    new DataTrigger ( typeof ( Image ) )
                                    {
                                        // The source is the combo box itself, not the
                                        // BindingContext. The path therefore reads JininKbn from
                                        // whatever item is currently selected in this card.
                                        Binding     = new Binding("SelectedItem.JininKbn", source: cmdICCardList),
                                        Value       = "1",
                                        Setters     =
                                        {
                                            new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("ic_adult.png") },
                                        }
                                    },
                                    new DataTrigger ( typeof ( Image ) )
                                    {
                                        Binding     = new Binding("SelectedItem.JininKbn", source: cmdICCardList),
                                        Value       = "2",
                                        Setters     =
                                        {
                                            new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("ic_child.png") },
                                        }
                                    },
                                }
                            }
                        },
                        // Label 人員区分
                        new CustomLabel
                        {
                            FontAutoScalingEnabled = false,
                            FontSize= 17,
                            HorizontalOptions = LayoutOptions.Start,
                            IsVisible = false,
                            Text = "おとな",
                            Style = new Style(typeof(CustomLabel))
                            {
                                BasedOn = (Style)FindStaticResource("contentsLabelMediumBlack"),
                                Triggers =
                                {
                                    new DataTrigger (typeof (CustomLabel))
                                    {
                                        // The label starts hidden and becomes visible only when
                                        // the selected item's JininKbn equals "1". The next label
                                        // does the same for "2", so at most one of the two can
                                        // show at a time.
                                        Binding     = new Binding("SelectedItem.JininKbn", source: cmdICCardList),
                                        Value       = "1",
                                        Setters     =
                                        {
                                            new Setter {Property = CustomLabel.IsVisibleProperty, Value = true},
                                        }
                                    },
                                }
                            }
                        },
                        // Label 人員区分
                        new CustomLabel
                        {
                            FontAutoScalingEnabled = false,
                            FontSize= 17,
                            HorizontalOptions = LayoutOptions.Start,
                            IsVisible = false,
                            Text = "こども",
                            Style = new Style(typeof(CustomLabel))
                            {
                                BasedOn = (Style)FindStaticResource("contentsLabelMediumBlack"),
                                Triggers =
                                {
                                    new DataTrigger (typeof (CustomLabel))
                                    {
                                        // The companion of the "1" trigger above. With no
                                        // selection, or a value other than "1" or "2", both
                                        // classification labels stay hidden.
                                        Binding     = new Binding("SelectedItem.JininKbn", source: cmdICCardList),
                                        Value       = "2",
                                        Setters     =
                                        {
                                            new Setter {Property = CustomLabel.IsVisibleProperty, Value = true},
                                        }
                                    },
                                }
                            }
                        },
                        // Label
                        orderLabel,
                    }
                };

                // ステータス
                var statusFrame = new Frame
                {
                    Style              = new Style(typeof(Frame))
                    {
                        BasedOn        = (Style)FindStaticResource("content302FrameStatusBase"),
                        Triggers       =
                        {
                            // 未入場
                            new DataTrigger ( typeof ( Frame ) )
                            {
                                // The status badge colour is chosen by TicketStatus. NotEntered
                                // gives lime green. Entered, Participated, Issued and Refunded all
                                // give the same purple red. Hide sets IsVisible to false. Any
                                // other status matches no trigger and keeps the look of the
                                // content302FrameStatusBase style.
                                Binding     = ticketStatusBinding(),
                                Value       = "NotEntered",
                                Setters     =
                                {
                                    new Setter {Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = FindStaticResource("colorCustomLimeGreen")},
                                    new Setter {Property = BackgroundColorProperty, Value = FindStaticResource("colorCustomLimeGreen")},
                                }
                            },
                            // 入場済み
                            new DataTrigger ( typeof ( Frame ) )
                            {
                                Binding     = ticketStatusBinding(),
                                Value       = "Entered",
                                Setters     =
                                {
                                    new Setter {Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                    new Setter {Property = BackgroundColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                }
                            },
                            // 利用中
                            new DataTrigger ( typeof ( Frame ) )
                            {
                                Binding     = ticketStatusBinding(),
                                Value       = "Participated",
                                Setters     =
                                {
                                    new Setter {Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                    new Setter {Property = BackgroundColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                }
                            },
                            // 発券済
                            new DataTrigger ( typeof ( Frame ) )
                            {
                                Binding     = ticketStatusBinding(),
                                Value       = "Issued",
                                Setters     =
                                {
                                    new Setter {Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                    new Setter {Property = BackgroundColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                }
                            },
                            // 払戻設定済
                            new DataTrigger ( typeof ( Frame ) )
                            {
                                Binding     = ticketStatusBinding(),
                                Value       = "Refunded",
                                Setters     =
                                {
                                    new Setter {Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                    new Setter {Property = BackgroundColorProperty, Value = FindStaticResource("colorCustomLivelyPurpleRed")},
                                }
                            },
                            // 非表示
                            new DataTrigger ( typeof ( Frame ) )
                            {
                                Binding     = ticketStatusBinding(),
                                Value       = "Hide",
                                Setters     =
                                {
                                    new Setter {Property = Microsoft.Maui.Controls.Frame.IsVisibleProperty, Value = false},
                                }
                            },
                        }
                    },
                    Content     = new StackLayout
                    {
                        Spacing = 6,
                        Children =
                        {
                            // 未入場
                            new CustomLabel
                            {
                                // Each status text below starts hidden and is switched on by its
                                // own trigger. Since the statuses tested by the labels are all
                                // different, at most one text is visible. NotEntered shows only
                                // this label.
                                FontAutoScalingEnabled = false,
                                FontSize = 14,
                                HorizontalOptions = LayoutOptions.Center,
                                IsVisible = false,
                                Text = "未入場",
                                Style = new Style(typeof(CustomLabel))
                                {
                                    BasedOn = (Style)FindStaticResource("contentsLabelSmallWhite"),
                                    Triggers =
                                    {
                                        // 未入場
                                        new DataTrigger ( typeof ( CustomLabel ) )
                                        {
                                            // Compared against the string "NotEntered", the same
                                            // key the frame's first trigger uses to pick its green
                                            // colour.
                                            Binding     = ticketStatusBinding(),
                                            Value       = "NotEntered",
                                            Setters     =
                                            {
                                                new Setter {Property = CustomLabel.IsVisibleProperty, Value = true},
                                            }
                                        },
                                    }
                                }
                            },
                            // 入場済み
                            new CustomLabel
                            {
                                FontAutoScalingEnabled = false,
                                FontSize = 14,
                                HorizontalOptions = LayoutOptions.Center,
                                IsVisible = false,
                                Text = "入場済み",
                                Style = new Style(typeof(CustomLabel))
                                {
                                    BasedOn = (Style)FindStaticResource("contentsLabelSmallWhite"),
                                    Triggers =
                                    {
                                        // 入場済み
                                        new DataTrigger ( typeof ( CustomLabel ) )
                                        {
                                            // This label carries two triggers, so "入場済み" appears
                                            // both for Entered and for Participated. No separate
                                            // text exists for Participated, although the frame
                                            // gives it the same colour as Entered.
                                            Binding     = ticketStatusBinding(),
                                            Value       = "Entered",
                                            Setters     =
                                            {
                                                new Setter {Property = CustomLabel.IsVisibleProperty, Value = true},
                                            }
                                        },
                                        // 利用中
                                        new DataTrigger ( typeof ( CustomLabel ) )
                                        {
                                            Binding     = ticketStatusBinding(),
                                            Value       = "Participated",
                                            Setters     =
                                            {
                                                new Setter {Property = CustomLabel.IsVisibleProperty, Value = true},
                                            }
                                        },
                                    }
                                }
                            },
                            // 発券済み
                            new CustomLabel
                            {
                                FontAutoScalingEnabled = false,
                                FontSize = 14,
                                HorizontalOptions = LayoutOptions.Center,
                                IsVisible = false,
                                Text = "発券済み",
                                Style = new Style(typeof(CustomLabel))
                                {
                                    BasedOn = (Style)FindStaticResource("contentsLabelSmallWhite"),
                                    Triggers =
                                    {
                                        // 発券済み
                                        new DataTrigger ( typeof ( CustomLabel ) )
                                        {
                                            // Shown only for Issued. Like the other status texts,
                                            // it relies on the frame's trigger for its background
                                            // colour.
                                            Binding     = ticketStatusBinding(),
                                            Value       = "Issued",
                                            Setters     =
                                            {
                                                new Setter {Property = CustomLabel.IsVisibleProperty, Value = true},
                                            }
                                        },
                                    }
                                }
                            },
                            // 払戻設定済
                            new CustomLabel
                            {
                                FontAutoScalingEnabled = false,
                                FontSize = 14,
                                HorizontalOptions = LayoutOptions.Center,
                                IsVisible = false,
                                Text = "払戻設定済",
                                Style = new Style(typeof(CustomLabel))
                                {
                                    BasedOn = (Style)FindStaticResource("contentsLabelSmallWhite"),
                                    Triggers =
                                    {
                                        // 払戻設定済
                                        new DataTrigger ( typeof ( CustomLabel ) )
                                        {
                                            // Shown only for Refunded. A status of Hide shows none
                                            // of these texts, and the frame itself is hidden in
                                            // that case as well.
                                            Binding     = ticketStatusBinding(),
                                            Value       = "Refunded",
                                            Setters     =
                                            {
                                                new Setter {Property = CustomLabel.IsVisibleProperty, Value = true},
                                            }
                                        },
                                    }
                                }
                            },
                        }
                    }
                };
                // Places the badge in the narrow right column of the root grid's first row, next
                // to headerStack. No row is set, so the badge stays in row 0.
                Grid.SetColumn(statusFrame, 1);
                // Unlike the other bindings, this one does not read the card's own item. Its
                // source is the element named "Parent" in this page's name scope, read through
                // BindingContext.EntScreenData.IsVisibleTicketStatus. Every card built from this
                // template therefore reads the same flag, whatever value its own item holds.
                statusFrame.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.EntScreenData.IsVisibleTicketStatus", source: FindByName("Parent")));

                // 選択値
                var selectValueLabel = new Label
                {
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = (Color)FindStaticResource("colorBlack"),
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                // Shows SelectValueText from the templated parent in the gray field.
                // TailTruncation cuts long text with an ellipsis, so it does not push the arrow
                // out of its Auto-width column.
                selectValueLabel.SetBinding(Label.TextProperty,
                    new Binding("BindingContext.SelectValueText", BindingMode.TwoWay, source: RelativeBindingSource.TemplatedParent));

                // A plain text arrow with a fixed glyph and no binding. It sits at the end of the
                // inner grid to show that the field opens a list.
                var arrowLabel = new Label
                {
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.End,
                    Text = "▼",
                    TextColor = (Color)FindStaticResource("colorBlack"),
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                // Column 1 of the inner grid is Auto width, so the arrow keeps its natural size.
                // The value label in the star column takes the remaining width.
                Grid.SetColumn(arrowLabel, 1);

                // コンテンツ2行目
                var selectGrid = new Grid
                {
                    ColumnSpacing           = 0,
                    RowSpacing              = 0,
                    Children                =
                    {
                        cmdICCardList,
                        new StackLayout
                        {
                            Margin          = new Thickness(0,0,0,10),
                            Padding         = new Thickness(0,0,0,5),
                            Background      = (Color)FindStaticResource("colorLightGray"),
                            HeightRequest   = 40,
                            IsVisible       = true,
                            Spacing         = 5,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Children        =
                            {
                                new Grid
                                {
                                    // The inner grid has one Auto row and two columns: a star
                                    // column for the value text and an Auto column for the arrow.
                                    // EndAndExpand pushes it towards the bottom of the gray
                                    // StackLayout, just above the one-pixel gray line.
                                    Margin          = new Thickness(5,0),
                                    VerticalOptions = LayoutOptions.EndAndExpand,
                                    RowDefinitions  =
                                    {
                                        new RowDefinition { Height = GridLength.Auto },
                                    },
                                    ColumnDefinitions =
                                    {
                                        new ColumnDefinition { Width = GridLength.Star },
                                        new ColumnDefinition { Width = GridLength.Auto },
                                    },
                                    Children =
                                    {
                                        selectValueLabel,
                                        arrowLabel,
                                    }
                                },
                                new BoxView
                                {
                                    BackgroundColor   = (Color)FindStaticResource("colorGray"),
                                    HeightRequest     = 1,
                                    VerticalOptions   = LayoutOptions.Center,
                                },
                            }
                        },
                    }
                };
                // Puts the selection area in row 1, column 0 of the root grid. Inside selectGrid,
                // neither child sets a row or column, so the combo and the gray StackLayout share
                // the same cell. The StackLayout is added second and is drawn over the combo, so
                // the visible text is SelectValueText rather than the combo's own display text.
                Grid.SetRow(selectGrid, 1);

                // ICカード画像
                var icCardImage = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Style             = (Style)FindStaticResource("contents302ImageICCard"),
                };
                // Row 1 places the card image on the same line as the selection area.
                Grid.SetRow(icCardImage, 1);
                // Column 1 puts the image in the narrow right column, under the status badge.
                Grid.SetColumn(icCardImage, 1);
                // OneWay from the selected item's ICCardImageFileName, so the picture changes
                // whenever the combo's selection changes. When nothing is selected, the binding
                // path has no value.
                icCardImage.SetBinding(Image.SourceProperty,
                    new Binding("SelectedItem.ICCardImageFileName", BindingMode.OneWay, source: cmdICCardList));

                // The root view for each card is a shadowless Frame with 10 units of padding and a
                // 10-unit bottom margin. The margin spaces consecutive cards apart.
                return new Frame
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    Padding = new Thickness(10),
                    HasShadow = false,
                    Content = new StackLayout
                    {
                        Spacing = 6,
                        Children =
                        {
                            new Grid
                            {
                                // A white two-by-two grid holds all four parts: headerStack and
                                // statusFrame in row 0, selectGrid and icCardImage in row 1. The
                                // columns split 4 to 1. For example, an inner width of 306 minus 6
                                // of column spacing leaves 300, giving 240 on the left and 60 on
                                // the right.
                                BackgroundColor = (Color)FindStaticResource("colorWhite"),
                                ColumnSpacing   = 6,
                                RowSpacing      = 6,
                                RowDefinitions  =
                                {
                                    new RowDefinition { Height = GridLength.Auto },
                                    new RowDefinition { Height = GridLength.Auto },
                                },
                                ColumnDefinitions =
                                {
                                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },
                                    new ColumnDefinition { Width = GridLength.Star },
                                },
                                Children =
                                {
                                    headerStack,
                                    statusFrame,
                                    selectGrid,
                                    icCardImage,
                                }
                            },
                        }
                    }
                };
            });
        }

        /// <summary>
        /// Resolves a resource key in two steps: first this page's Resources, then the
        /// application's. Callers cast the result to Color or Style, or pass it to a Setter
        /// unchanged.
        /// </summary>
        private object FindStaticResource(string key)
        {
            // Checking the page dictionary first means a key defined both here and in the
            // application resources resolves to the page's value.
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // The null check on Application.Current lets the lookup fall through to a null result
            // instead of throwing when no application instance is available.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            // A missing key returns null rather than throwing. Because the callers cast to
            // reference types, the cast also yields null, and the setter, style or colour it feeds
            // receives null instead of a value.
            return null;
        }
    }
}
