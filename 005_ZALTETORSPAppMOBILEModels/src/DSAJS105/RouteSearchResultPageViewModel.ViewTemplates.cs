/*
 * Prepares the route search result screen. It works out seat availability icon names, the next and
 * previous train button states, transport disruption flags and modal warning text from route data,
 * and it builds the nested MAUI view tree for the result. The template builders wrap each visible
 * path in a route template, whose inner area stacks one template per section, and each section
 * carries a two-by-two grid of equipment templates. The next and previous train handlers clear
 * stored data and then start API communication with a screen update callback, choosing the API by
 * the stored operation mode. The discount transfer checks compare the route's facilities with
 * stored reservation data and can report a mismatch only under operation mode "5" with
 * HikitsugiHgkSiteiUmu set to "1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Path = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.Path;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// ルート検索結果画面表示処理
    /// </summary>
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        #region 座席アイコン表示処理
        /// <summary>
        /// 座席空席状態により、アイコンの値を返却する。(先着資料)
        /// 全座席を見て、状態がもっとも良い値がアイコン名として返却される。
        /// Modelの値はstringではあるが、数字として存在するため、intにパースし数値を取得する。
        /// - vacantSeatStat 1：空席・・・空席あり
        /// - vacantSeatStat 2：△・・・残席あり
        /// - vacantSeatStat 3：×・・・満席（又は止）
        /// - vacantSeatStat 4：非表示・・・状態が不明、又はインターネットの指定・発売締切である
        /// 処理番号：000001
        /// </summary>
        /// <param name="itemFacility">設備情報</param>
        /// <param name="currentIcon">現在のアイコン名</param>
        private string GetSeatIconNameEarlyReservation(FacilityInfoArray itemFacility, string currentIcon)
        {
            // The comparison starts from element zero, so VacantSeatInfoArray must hold at least
            // one entry; an empty array throws IndexOutOfRangeException. Each status string is
            // converted to eSeatsVctType by EnumProccessor before it is compared.
            eSeatsVctType worstStatus = EnumProccessor.GetEnumType<eSeatsVctType>(itemFacility.VacantSeatInfoArray[0].VacantSeatStat);
            foreach (var vacantSeatInfo in itemFacility.VacantSeatInfoArray)
            {
                eSeatsVctType vacantStatus = EnumProccessor.GetEnumType<eSeatsVctType>(vacantSeatInfo.VacantSeatStat);

                // Despite the variable's name, the loop keeps the lowest underlying enum value it
                // sees, so the declared numeric order of eSeatsVctType decides which seat state
                // wins.
                if (worstStatus > vacantStatus)
                {
                    worstStatus = vacantStatus;
                }
            }
            // The result is merged with currentIcon so that, across several facilities, an icon is
            // never downgraded. For example, currentIcon "cycle_green.png" plus OnlyAFewLeft stays
            // green, and "yellow_triangle.png" plus NoVacant stays a triangle. AvailableSeats always
            // returns green. NotSet and any unlisted value return an empty string and discard
            // currentIcon.
            switch (worstStatus)
            {
                case eSeatsVctType.AvailableSeats:
                    return "cycle_green.png";
                case eSeatsVctType.OnlyAFewLeft:
                    // Only an existing green icon outranks the triangle; any other current value,
                    // including drunk.png, is replaced by the triangle.
                    if (string.IsNullOrEmpty(currentIcon))
                        return "yellow_triangle.png";
                    else if (currentIcon == "cycle_green.png")
                        return currentIcon;
                    else
                        return "yellow_triangle.png";
                case eSeatsVctType.NoVacant:
                    // drunk.png is returned only when neither of the two other icons is already
                    // shown; either of those is passed through unchanged.
                    if (string.IsNullOrEmpty(currentIcon))
                        return "drunk.png";
                    else if (currentIcon == "cycle_green.png")
                        return currentIcon;
                    else if (currentIcon == "yellow_triangle.png")
                        return currentIcon;
                    else
                        return "drunk.png";
                case eSeatsVctType.NotSet:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region 前列車・次列車ボタン制御
        /// <summary>
        /// 前列車・次列車ボタン制御
        /// (011710対応)
        /// </summary>
        /// <param name="entityPath">Path情報</param>
        /// <param name="pageEntity">ルート検索結果画面情報</param>
        private void ControlNextAndPreviousButtonEarlyReservation(RouteInformationDetailAreaViewEntity entityPath, RouteSearchResultPageEntity pageEntity)
        {
            // Only Comment decides the buttons. The next train button is enabled on every path,
            // and only ANSWER_COMMENT_11 or ANSWER_COMMENT_36 disable the previous train button. A
            // Comment equal to InitialValue enables both buttons, as any other comment does.
            if (entityPath.Comment != InitialValue)
            {
                if (entityPath.Comment == ANSWER_COMMENT_11)
                {
                    // 前列車ボタンを非活性化
                    pageEntity.IsEnabledPreviousTrainButton = false;
                    // 次列車ボタンを活性化
                    pageEntity.IsEnabledNextTrainButton = true;
                }
                else if (entityPath.Comment == ANSWER_COMMENT_36)
                {
                    // 前列車ボタンを非活性化
                    pageEntity.IsEnabledPreviousTrainButton = false;
                    // 次列車ボタンを活性化
                    pageEntity.IsEnabledNextTrainButton = true;
                }
                else
                {
                    // 前列車ボタンを活性化
                    pageEntity.IsEnabledPreviousTrainButton = true;
                    // 次列車ボタンを活性化
                    pageEntity.IsEnabledNextTrainButton = true;
                }
            }
            else
            {
                // 前列車ボタンを活性化
                pageEntity.IsEnabledPreviousTrainButton = true;
                // 次列車ボタンを活性化
                pageEntity.IsEnabledNextTrainButton = true;
            }
        }
        #endregion

        #region 輸送障害モード値取得
        /// <summary>
        /// 輸送障害時準備処理
        /// トレインAPI関連処理
        /// 輸送障害区間表示系処理	000001
        /// </summary>
        /// <param name="aItemPath">Path情報</param>
        private void CheckYusoShogaiModeView(RouteInformationDetailAreaViewEntity aItemPath)
        {
            // firstSection receives every flag written below, so the outcome is shown on the
            // path's first section even when the disrupted section comes later in the list.
            TrainInformationAreViewEntity firstSection = aItemPath?.EntitySections?.FirstOrDefault();

            // Only sections whose StrainIsHcTrain is "1" are examined. The null-conditional chain
            // yields null when the path or its sections are null, which skips the loop. An empty
            // match list also leaves firstSection untouched.
            List<TrainInformationAreViewEntity> entities = aItemPath?.EntitySections?.Where(x => x?.StrainIsHcTrain == "1")?.ToList();
            if (entities != null)
            {
                // Each matching section overwrites the same flags, so the last one wins. For
                // example, with A disrupted and then B not disrupted, IsSectionYusoshogai ends
                // false and SectionYusoStatus follows B's status.
                foreach (var sectionsEntity in entities)
                {
                    if (Functions.IsYusoSyogai(sectionsEntity.YusoStatus))
                    {
                        firstSection.IsSectionYusoshogai = true;
                        // Both timestamps are parsed from strings: the server date kept in
                        // DtaSVDate and the section's DateTimeOfUse. CheckOverDepatureTime
                        // compares them to decide whether the departure time exceeded icon is
                        // shown.
                        DateTime ymdNow = Functions.StringToDateTime(localDataStore.GetDataStore<DtaSVDate>().SvDate);
                        DateTime ymdDetail = Functions.StringToDateTime(sectionsEntity.DateTimeOfUse);
                        if (SubFunction.CheckOverDepatureTime(ymdNow, ymdDetail))
                        {
                            firstSection.IsVisibleDepartureTimeExceededIcon = true;
                        }
                        else
                        {
                            firstSection.IsVisibleDepartureTimeExceededIcon = false;
                        }
                    }
                    else
                    {
                        // For a section without disruption, IsVisibleDepartureTimeExceededIcon
                        // keeps whatever an earlier iteration set.
                        firstSection.IsSectionYusoshogai = false;
                    }

                    // Only the status codes "1" and "2" are copied. Any other value, including
                    // null, clears SectionYusoStatus to an empty string.
                    if (sectionsEntity.YusoStatus == "1")
                    {
                        firstSection.SectionYusoStatus = "1";
                    }
                    else if (sectionsEntity.YusoStatus == "2")
                    {
                        firstSection.SectionYusoStatus = "2";
                    }
                    else
                    {
                        firstSection.SectionYusoStatus = string.Empty;
                    }
                }
            }
        }
        #endregion

        #region メッセージエリア（モーダル）
        /// <summary>
        /// 「要注意」及び「春季飲酒物使用注記」をモーダルダイアル表示の為にメッセージを作成する
        /// </summary>
        /// <param name="path">パス情報</param>
        private string MessagesModally(Path path)
        {
            // AppendLine ends each message with Environment.NewLine. With both flags set the
            // result holds two terminated lines; with neither flag it is an empty string.
            StringBuilder sb = new StringBuilder();

            if (path.WarningMark)
            {
                // Message texts are looked up by ID in the CommentSetting store on every call.
                sb.AppendLine(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018027"));
            }

            if (path.WarningMarkdaytrain)
            {
                sb.AppendLine(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018028"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 「要注意」及び「春季飲酒物使用注記」をモーダルダイアル表示の為にメッセージを作成する 先着資料
        /// </summary>
        /// <param name="chuiFlgHimatagari">注意フラグ</param>
        private string MessagesModallyEarlyReservation(bool? chuiFlgHimatagari)
        {
            StringBuilder sb = new StringBuilder();

            // A null flag counts as false, so the result is empty unless the flag is explicitly
            // true. Only the second message ID used by MessagesModally appears here.
            if (chuiFlgHimatagari.HasValue && chuiFlgHimatagari.Value)
            {
                sb.AppendLine(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018028"));
            }

            return sb.ToString();
        }
        #endregion

        #region テンプレート動的追加処理
        /// <summary>
        /// 画面表示設定
        /// </summary>
        /// <param name="data">ルート情報エリア</param>
        /// <returns>設定後のルート情報エリア</returns>
        private RouteInformationAreaViewEntity AddViewTemplate(RouteInformationAreaViewEntity data)
        {
            // If data or its EntityPaths is null, data is returned unchanged and keeps any view
            // already stored in KaeiroJouhouEriaView.
            if (data?.EntityPaths != null)
            {
                // Top-level stack that receives one route template per visible path and finally
                // becomes data.KaeiroJouhouEriaView.
                var routeStackLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    Spacing = 6
                };

                foreach (var entityPath in data.EntityPaths)
                {
                    // A hidden path gets no template and keeps whatever RosenJouhouEriaView it
                    // already had.
                    if (entityPath.IsVisibleRoute)
                    {
                        // 路線内情報エリア
                        var transferStackLayout = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.Fill,
                            Spacing = 8
                        };
                        // 路線内情報エリアが作成済みの場合
                        if (entityPath?.EntitySections != null)
                        {
                            // Each section gets its own grid and its own route section template.
                            // The grid is stored in SetsubiEriaView before the section becomes the
                            // template's BindingContext, so the equipment view is already in place
                            // when binding starts.
                            foreach (var entitySection in entityPath.EntitySections)
                            {
                                var equipmentGrid = new Grid
                                {
                                    RowSpacing = 6,
                                    ColumnSpacing = 6
                                };

                                //　各設備情報 アイコン名＋アイコン値＋コメント
                                equipmentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                                // Two auto-height rows and two equal star columns give four cells
                                // for equipment items.
                                equipmentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                                //　左右2分割
                                equipmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                equipmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                                // position counts the items already placed and picks the next cell
                                // in row-major order: 0 is row 0 column 0, 1 is row 0 column 1, 2
                                // is row 1 column 0, and 3 is row 1 column 1.
                                int position = 0;
                                // 指定席
                                if (entitySection.IsShowHaza)
                                {
                                    var hazaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = "equipment_type.png",
                                        Title = "指定席",
                                        IconValue = entitySection.HazaSeatAvailabilityIcon,
                                    };
                                    var hazaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = hazaModel
                                    };
                                    // At position 0 or 1 the row is 0 and the column equals
                                    // position.
                                    equipmentGrid.Add(hazaSetsubi, row: position > 1 ? 1 : 0, column: position);
                                    position++;
                                }

                                // 指定席有人対応
                                if (entitySection.IsShowHazaTrainDesk)
                                {
                                    var hazaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = "equipment_type.png",
                                        Title = "指定席",
                                        IconValue = entitySection.HazaSeatAvailabilityIconOfficeSeat,
                                        Comment = "TRAIN DESK"
                                    };
                                    var hazaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = hazaModel
                                    };
                                    // The column here is position without wrapping. With only the
                                    // reserved seat item before it, this item lands at row 0
                                    // column 1.
                                    equipmentGrid.Add(hazaSetsubi, row: position > 1 ? 1 : 0, column: position);
                                    position++;
                                }

                                // グリーン車
                                if (entitySection.IsShowRoza)
                                {
                                    var rozaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = "icon.png",
                                        Title = "グリーン",
                                        IconValue = entitySection.RozaSeatAvailabilityIcon
                                    };
                                    var rozaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = rozaModel
                                    };
                                    // Here the column wraps. With both reserved seat items shown,
                                    // position is 2 and this item goes to row 1 column 0.
                                    equipmentGrid.Add(rozaSetsubi, row: position > 1 ? 1 : 0, column: (position < 2) ? position : position - 2);
                                    position++;
                                }

                                // グリーン車有人対応
                                if (entitySection.IsShowRozaTrainDesk)
                                {
                                    var rozaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = "icon.png",
                                        Title = "グリーン",
                                        IconValue = entitySection.RozaSeatAvailabilityIconOfficeSeat,
                                        Comment = "TRAIN DESK"
                                    };
                                    var rozaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = rozaModel
                                    };
                                    // If the reserved seat, the train desk reserved seat and the
                                    // green item are all shown, position is 3 and this item goes
                                    // to row 1 column 1.
                                    equipmentGrid.Add(rozaSetsubi, row: position > 1 ? 1 : 0, column: (position < 2) ? position : position - 2);
                                    position++;
                                }

                                // 座席
                                if (entitySection.IsShowAza)
                                {
                                    var azaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = entitySection.AzaIcon,
                                        Title = entitySection.AzaTitle,
                                        IconValue = entitySection.AzaSeatAvailabilityIcon,
                                        Comment = entitySection.AzaComment
                                    };
                                    // SetPosition maps position to a cell. Its Item1 is used as
                                    // the column and Item2 as the row, the reverse of the
                                    // row-first order in the calls above.
                                    var azaPosition = SetPosition(position);
                                    var azaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = azaModel
                                    };
                                    equipmentGrid.Add(
                                        azaSetsubi,
                                        row: azaPosition.Item2,
                                        column: azaPosition.Item1);
                                    position++;
                                }

                                // 自由席
                                if (entitySection.IsShowUnreservedSeat)
                                {
                                    var jiyuModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = "jibun.png",
                                        Title = "自由席",
                                        IconValue = entitySection.UnreservedSeatIcon
                                    };
                                    // No item follows, so position is not advanced after this one.
                                    var jiyuPosition = SetPosition(position);
                                    var jiyuSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = jiyuModel
                                    };
                                    equipmentGrid.Add(
                                        jiyuSetsubi,
                                        row: jiyuPosition.Item2,
                                        column: jiyuPosition.Item1);
                                }


                                // 設備情報エリア
                                entitySection.SetsubiEriaView = new ContentView
                                {
                                    Content = equipmentGrid
                                };
                                // The section template is bound to the section itself, whose
                                // SetsubiEriaView now holds the grid.
                                transferStackLayout.Children.Add(new TemplatedView
                                {
                                    ControlTemplate = context.Resources[KEY_RESOURCE_ROSEN_JOUHOU] as ControlTemplate,
                                    BindingContext = entitySection
                                });
                            }

                            // Assigned only when the path has sections. Otherwise the path still
                            // gets a route template but keeps its previous RosenJouhouEriaView.
                            entityPath.RosenJouhouEriaView = new ContentView
                            {
                                Content = transferStackLayout
                            };
                        }

                        routeStackLayout.Children.Add(new TemplatedView
                        {
                            ControlTemplate = context.Resources[KEY_RESOURCE_KAEIRO_JOUHOU] as ControlTemplate,
                            BindingContext = entityPath
                        });
                    }
                }

                // data is changed in place and is also returned to the caller.
                data.KaeiroJouhouEriaView = new ContentView
                {
                    Content = routeStackLayout
                };
            }

            return data;
        }

        /// <summary>
        /// 画面表示設定（先着資料）
        /// </summary>
        /// <param name="data">ルート情報エリア</param>
        /// <returns>設定後のルート情報エリア</returns>
        private RouteInformationAreaViewEntity AddViewTemplateEarlyReservation(RouteInformationAreaViewEntity data)
        {
            // Builds the same view tree as AddViewTemplate, but each section's grid holds at most
            // three items: reserved seat, green and the section-specific seat. There are no train
            // desk or unreserved seat entries.
            if (data?.EntityPaths != null)
            {
                var routeStackLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    Spacing = 6
                };

                foreach (var entityPath in data.EntityPaths)
                {
                    if (entityPath.IsVisibleRoute)
                    {
                        // 路線内情報エリア
                        var transferStackLayout = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.Fill,
                            Spacing = 8
                        };
                        // 路線内情報エリアが作成済みの場合
                        if (entityPath?.EntitySections != null)
                        {
                            foreach (var entitySection in entityPath.EntitySections)
                            {
                                var equipmentGrid = new Grid
                                {
                                    RowSpacing = 6,
                                    ColumnSpacing = 6
                                };

                                //　各設備情報 アイコン名＋アイコン値＋コメント
                                equipmentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                                equipmentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                                //　左右2分割
                                equipmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                equipmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                                // With the reserved seat and green items both shown, positions 0
                                // and 1 fill row 0, and the seat item is placed through
                                // SetPosition(2).
                                int position = 0;
                                // 指定席
                                if (entitySection.IsShowHaza)
                                {
                                    var hazaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = "equipment_type.png",
                                        Title = "指定席",
                                        IconValue = entitySection.HazaSeatAvailabilityIcon,
                                    };
                                    var hazaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = hazaModel
                                    };
                                    equipmentGrid.Add(hazaSetsubi, row: position > 1 ? 1 : 0, column: position);
                                    position++;
                                }

                                // グリーン車
                                if (entitySection.IsShowRoza)
                                {
                                    var rozaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = "icon.png",
                                        Title = "グリーン",
                                        IconValue = entitySection.RozaSeatAvailabilityIcon
                                    };
                                    var rozaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = rozaModel
                                    };
                                    // At most one item comes before this one, so position is 0 or
                                    // 1 and the item stays in row 0.
                                    equipmentGrid.Add(rozaSetsubi, row: position > 1 ? 1 : 0, column: (position < 2) ? position : position - 2);
                                    position++;
                                }

                                // 座席
                                if (entitySection.IsShowAza)
                                {
                                    var azaModel = new TrainInformationAreViewEntity.Setsubi()
                                    {
                                        Icon = entitySection.AzaIcon,
                                        Title = entitySection.AzaTitle,
                                        IconValue = entitySection.AzaSeatAvailabilityIcon,
                                        Comment = entitySection.AzaComment
                                    };
                                    var azaPosition = SetPosition(position);
                                    var azaSetsubi = new TemplatedView
                                    {
                                        ControlTemplate = context.Resources[KEY_RESOURCE_SETSUBI_JOUHOU] as ControlTemplate,
                                        BindingContext = azaModel
                                    };
                                    equipmentGrid.Add(
                                        azaSetsubi,
                                        row: azaPosition.Item2,
                                        column: azaPosition.Item1);
                                    position++;
                                }

                                // 設備情報エリア
                                entitySection.SetsubiEriaView = new ContentView
                                {
                                    Content = equipmentGrid
                                };
                                transferStackLayout.Children.Add(new TemplatedView
                                {
                                    ControlTemplate = context.Resources[KEY_RESOURCE_ROSEN_JOUHOU] as ControlTemplate,
                                    BindingContext = entitySection
                                });
                            }

                            // Assigned only when the path has sections, as in AddViewTemplate.
                            entityPath.RosenJouhouEriaView = new ContentView
                            {
                                Content = transferStackLayout
                            };
                        }

                        routeStackLayout.Children.Add(new TemplatedView
                        {
                            ControlTemplate = context.Resources[KEY_RESOURCE_KAEIRO_JOUHOU] as ControlTemplate,
                            BindingContext = entityPath
                        });
                    }
                }

                // data is changed in place and is also returned.
                data.KaeiroJouhouEriaView = new ContentView
                {
                    Content = routeStackLayout
                };
            }

            return data;
        }
        #endregion

        #region 処理
        /// <summary>
        /// Clears stored data through ClearDtcIfDataByLeavingOperationLog before communication
        /// starts. It then passes the single API ID group for "AI-202" and
        /// UpdateViewRouteSearchResult to ScreenUpDateStartCommunication.
        /// </summary>
        private void CallApiNextAndPreviousRouteSearch()
        {
            // 次列車検索
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            ScreenUpDateStartCommunication(
            _modelInstance,
            new List<List<string>>() { Constant.WebApiIdCollection["AI-202"] },
            UpdateViewRouteSearchResult);
        }

        /// <summary>
        /// Follows the same steps as CallApiNextAndPreviousRouteSearch, but the API ID group
        /// depends on the stored operation mode, and both branches pass
        /// UpdateViewRouteSearchResultEarlyReservation.
        /// </summary>
        private void CallApiNextAndPreviousEarlyProcessUnitInquiry()
        {
            // 次列車検索（先着資料）
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // 指定席再検索の場合
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5")
            {
                // Operation mode "5" selects the "AI-203_C" ID group. Any other mode, including
                // null, selects "AI-203".
                ScreenUpDateStartCommunication(
                    _modelInstance,
                    new List<List<string>>() { Constant.WebApiIdCollection["AI-203_C"] },
                    UpdateViewRouteSearchResultEarlyReservation);
            }
            // 指定席再検索の場合以外は先着資料検索
            else
            {
            ScreenUpDateStartCommunication(
            _modelInstance,
                new List<List<string>>() { Constant.WebApiIdCollection["AI-203"] },
                UpdateViewRouteSearchResultEarlyReservation);
        }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 乗り継ぎ割引条件(日単位以外)ミスマッチかどうか
        /// </summary>
        /// <param name="data">乗り継ぎ割引情報</param>
        /// <returns>乗り継ぎ割引条件(日単位以外)ミスマッチどうか</returns>
        private bool IsDiscountTransferMismatch(RouteInformationDetailAreaViewEntity data)
        {
            // The && operator short-circuits, so GetDiscountTransfer runs only under operation
            // mode "5" with HikitsugiHgkSiteiUmu "1". That call can throw ArgumentNullException.
            // In every other case the method returns false without reading data.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" &&
                localDataStore.GetDataStore<DtaPHCond>().HikitsugiHgkSiteiUmu == "1" &&
                GetDiscountTransfer(data).Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 乗り継ぎ割引条件に一致する設備情報を取得する
        /// </summary>
        /// <param name="data">乗り継ぎ割引情報</param>
        /// <returns>条件に一致した設備情報</returns>
        private List<PHRsltFacility> GetDiscountTransfer(RouteInformationDetailAreaViewEntity data)
        {
            // Only the first reservation's sections are compared. A null or empty Reservations
            // list gives null here.
            var nADtilSections = localDataStore.GetDataStore<DtaNadtil>().Reservations?.FirstOrDefault()?.Sections?.ToList();
            // Each match is added separately, so the same facility can appear more than once when
            // several stored sections match it. IsDiscountTransferMismatch only checks whether the
            // count is zero.
            var discountTransfers = new List<PHRsltFacility>();

            // Null when Sections is null or contains no section with StrainIsHcTrain "1"; the check
            // below then returns the empty list.
            var resultSection = data.Sections?.FirstOrDefault((x) => x?.StrainIsHcTrain == "1");

            // When there is no matching section, or that section has no facilities, the empty list
            // makes IsDiscountTransferMismatch report a mismatch.
            if (resultSection?.Facilities == null)
            {
                return discountTransfers;
            }

            // This is reached only when the route has facilities to compare. Missing reservation
            // sections then throw ArgumentNullException instead of giving an empty list.
            ArgumentNullException.ThrowIfNull(nADtilSections, nameof(nADtilSections));
            foreach (var nADtilSection in nADtilSections)
            {
                // 設備情報がnullならスキップ
                if (nADtilSection?.Facility == null) continue;

                foreach (var itemFacility in resultSection.Facilities)
                {
                    // A facility matches when a stored section has the same departure and arrival
                    // station codes as the route section, and the same facility type,
                    // NonSmokingEtc value, Incidental value and GC type. A null stored GC type
                    // compares as an empty string.
                    if (nADtilSection.JekiCd == resultSection.StrainFromStationId &&
                        nADtilSection.KekiCd == resultSection.StrainToStationId &&
                        nADtilSection.Facility.SetsubiSbt == itemFacility.FacilityType &&
                        nADtilSection.Facility.KinKitu == itemFacility.NonSmokingEtc &&
                        nADtilSection.Facility.KosituFutai == itemFacility.Incidental &&
                        (nADtilSection.Facility.GcSkbt ?? string.Empty) == itemFacility.GcType)
                    {
                        discountTransfers.Add(itemFacility);
                    }
                }
            }

            return discountTransfers;
        }

        /// <summary>
        /// 乗り継ぎ割引条件(日単位以外)ミスマッチかどうか
        /// </summary>
        /// <param name="data">乗り継ぎ割引情報</param>
        /// <returns>乗り継ぎ割引条件(日単位以外)ミスマッチどうか</returns>
        private bool IsDiscountTransferMismatchEarlyReservation(RouteInformationDetailAreaViewEntity data)
        {
            // Reads the flag from DtaSokiVacCond, unlike IsDiscountTransferMismatch, which reads
            // DtaPHCond.
            if (localDataStore.GetDataStore<DtaScrStt>().OperationMode == "5" &&
                localDataStore.GetDataStore<DtaSokiVacCond>().HikitsugiHgkSiteiUmu == "1")
            {
                //先着空席API resshaCount とデータ.resshaCount を比較して、データを取得
                var trainInfo = localDataStore.GetDataStore<DtaSokiVacRst>()
                    .TrainInfoArray.First((item) => item.ResshaCount == data.ResshaCount);

                // trainInfo is the first stored train whose ResshaCount equals data's. First
                // throws InvalidOperationException when no train has that count. An empty result
                // from GetDiscountTransferEarlyReservation counts as a mismatch.
                if (GetDiscountTransferEarlyReservation(trainInfo).Count == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
    #endregion
}
