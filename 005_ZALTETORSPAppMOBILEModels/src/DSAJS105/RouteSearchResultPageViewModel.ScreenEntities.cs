/*
 * Builds the screen entities for a route search result view model from data held in the local data
 * store, and sets which ticket tabs, routes and section items are shown. In the normal flow,
 * CopyWebApiToEntity copies search conditions from DtaPHCond by matching property names and builds
 * path and section entities from DtaPHRslt. EditRouteSearchResultScreen then sets the tab state
 * and per-path and per-section flags. In the EarlyReservation flow,
 * CopyWebApiToEarlyReservationEntity returns empty entities, and
 * EditRouteSearchResultScreenEarlyReservation fills them from DtaSokiVacRst and DtaSokiVacCond,
 * giving one path with one section per train. The tab flags live in EntityQRData and are shared by
 * initTabView, EditQRTab and CheckQrRouteExists, so the tab setup must run before
 * CheckQrRouteExists reads IsSelectQRTab.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.ONPRE.Common.API;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using Newtonsoft.Json;
using System.Reflection;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// Thhbu^[Ib
    /// </summary>
    public partial class RouteSearchResultPageViewModel : BusinessViewModel
    {
        /// <summary>
        /// @gύX{^NbNΎ
        /// </summary>
        public void ChangeConditions()
        {
            // Each listed store entry is replaced by a freshly constructed instance, which
            // discards the previous conditions and results of both search flows before the screen
            // state is recorded.
            this.localDataStore.SetDataStore(new DtaPHCond());
            this.localDataStore.SetDataStore(new DtaPHRslt());
            this.localDataStore.SetDataStore(new DtaTRList());
            this.localDataStore.SetDataStore(new DtaItems());
            this.localDataStore.SetDataStore(new DtaSokiVacCond());
            this.localDataStore.SetDataStore(new DtaSokiVacRst());
            this.localDataStore.SetDataStore(new DtaSokiTrList());
            this.localDataStore.SetDataStore(new DtaSokiItems());
            this.localDataStore.SetDataStore(new DtaOBCond());
            this.localDataStore.SetDataStore(new DtaRTCond());
            this.localDataStore.SetDataStore(new DtaFOBTlt());
            this.localDataStore.SetDataStore(new DtaFOBItm());
            this.localDataStore.SetDataStore(new DtaObSokiVacCond());
            this.localDataStore.SetDataStore(new DtaObSokiTrList());
            this.localDataStore.SetDataStore(new DtaObSokiItems());
            // Runs only after every store has been reset, so anything reacting to the
            // CHANGE_CONDITIONS state sees empty search data.
            this.SetDtaScRstt(CHANGE_CONDITIONS);
        }

        /// <summary>
        /// MCult[WXV[U
        /// [T[oɃANZXAT[oZXPF`F[NAL[擾
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            // gd̊ṽCxgΎ
            this.ViewModelSelfEvent(EVENT_CB_AFTER_SERVER_BUSINESS_DATE);
        }

        /// <summary>
        /// l
        /// </summary>
        private EntityStruct CopyWebApiToEntity()
        {
            // The condition part and the result part are built independently, one from DtaPHCond
            // and one from DtaPHRslt.
            return new EntityStruct
            {
                entCondition = CopyWebApiToEntityCond(),
                entResult = CopyWebApiToEntityDetail(),
            };
        }

        /// <summary>
        /// liMlj
        /// </summary>
        private RouteSearchResultPageEntity CopyWebApiToEntityCond()
        {
            var entityCond = new RouteSearchResultPageEntity();
            // Reflection over the entity's public properties drives the copy, so a new entity
            // property is filled automatically when DtaPHCond has a property of the same name.
            var entityCondProperties = entityCond.GetType().GetProperties();
            var dtaPhCond = this.localDataStore.GetDataStore<DtaPHCond>();

            foreach (var property in entityCondProperties)
            {
                // Skips entity properties that have no same-named property on DtaPHCond. If the
                // store returns null, the null-conditional chain yields null rather than 0, so
                // nothing is skipped here, but the value read below is then null and nothing is
                // set.
                if (dtaPhCond?.GetType()?.GetProperties()?.Where(p => p.Name == property.Name)?.Count() == 0)
                {
                    continue;
                }

                // Reads the same-named property from the stored condition by name at run time.
                var value = dtaPhCond?.GetType()?.GetProperty(property.Name)?.GetValue(dtaPhCond);

                // A null source value is not copied, so the entity keeps its own default for that
                // property rather than being overwritten with null.
                if (value != null)
                {
                    // The entity property must be writable and must accept the stored value's
                    // type, because PropertyInfo.SetValue throws otherwise.
                    property.SetValue(entityCond, value);
                }

            }

            // The result is a new entity, so later edits to it do not touch the stored DtaPHCond
            // object itself.
            return entityCond;
        }

        /// <summary>
        /// lioׁj
        /// </summary>
        private RouteInformationAreaViewEntity CopyWebApiToEntityDetail()
        {
            var entityResult = new RouteInformationAreaViewEntity();
            // The stored result is read directly below without a null check, so a DtaPHRslt
            // instance must be present in the store when this runs.
            var dtaPhRslt = this.localDataStore.GetDataStore<DtaPHRslt>();

            entityResult.KeiroCnt = dtaPhRslt.KeiroCnt;
            entityResult.TokaiKohoFlg = dtaPhRslt.TokaiKohoFlg;

            // When Paths is null, the ForEach never runs and the result has no paths added.
            // Otherwise each path adds exactly one entity, in the source order.
            dtaPhRslt.Paths?.ToList()
                       .ForEach(
                        path =>
                        {
                            // 経路（DTA-PHRSLT.paths）を画面Entityへ写す
                            RouteInformationDetailAreaViewEntity entityPath = CopyProperties(path, new RouteInformationDetailAreaViewEntity());

                            // 区間（列車）ごとの画面Entity：表示項目は EditRouteSearchResultScreen で設定する
                            entityPath.EntitySections = (path.Sections ?? Array.Empty<PHRsltSection>())
                                .Select(section => CopyProperties(section, new TrainInformationAreViewEntity()))
                                .ToList();
                            // 新幹線（予約対象列車）の区間の数
                            entityPath.ResshaCount = entityPath.EntitySections.Count(item => item.StrainIsHcTrain == EnumProccessor.EnumToString(eStrainIsHcTrain.HonorTrain));
                            // 運休・遅延区間があれば経路に設定する
                            entityPath.EntitySections.ForEach(item => Functions.IsYusoSyogaiPath(item.YusoStatus, entityPath));

                            // Every path starts out visible. EditRouteSearchResultScreen later
                            // hides some of them when the QR tab is selected.
                            entityPath.IsVisibleRoute = true;
                            entityResult.EntityPaths.Add(entityPath);
                        });

            return entityResult;
        }

        /// <summary>
        /// 通信データの値を同じ名前の画面Entityのプロパティへ写す（画面Entityは通信データの派生クラス）
        /// </summary>
        private static TEntity CopyProperties<TData, TEntity>(TData aData, TEntity aEntity) where TEntity : TData
        {
            // Only properties declared on the static type TData that are both readable and
            // writable are copied. The same PropertyInfo is valid on the entity because TEntity
            // derives from TData, and properties that exist only on TEntity are left as
            // constructed.
            foreach (var property in typeof(TData).GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                property.SetValue(aEntity, property.GetValue(aData));
            }
            // The same entity instance that was passed in is returned, which allows the call to be
            // written inline as a new object.
            return aEntity;
        }

        /// <summary>
        /// l
        /// </summary>
        private EntityStruct CopyWebApiToEarlyReservationEntity()
        {
            // Both parts start empty here. EditRouteSearchResultScreenEarlyReservation later
            // replaces both fields of the struct passed to it.
            return new EntityStruct
            {
                entCondition = new RouteSearchResultPageEntity(),
                entResult = new RouteInformationAreaViewEntity()
            };
        }

        /// <summary>
        /// `FbNAvArgݒ
        /// </summary>
        /// <param name="tabOpeFlg">^uĂt
        /// <param name="screenData">Oʃf[^
        /// <param name="entResult">ʓf[^
        /// <returns></returns>
        private void EditRouteSearchResultScreen(bool tabOpeFlg, DtaScrStt screenData, RouteInformationAreaViewEntity entResult)
        {
            //^uݒ
            if (tabOpeFlg)
            {
                // Must run before CheckQrRouteExists, which reads the IsSelectQRTab value set
                // here. When tabOpeFlg is false, the tab state from the previous call is kept.
                this.initTabView(screenData, entResult);
            }

            //QR[hێt[UR[h\
            this._isQrCtl = this.CheckQrRouteExists(entResult);

            foreach (var itemPath in entResult?.EntityPaths)
            {
                // A path is hidden and its sections are not edited only when all three conditions
                // hold: QR routes exist, the QR tab is selected, and the path's QrCtl is "2". For
                // example, with the QR tab selected, a path with QrCtl "1" stays visible and one
                // with QrCtl "2" is hidden.
                if (this._isQrCtl && this.EntityQRData.IsSelectQRTab && itemPath.QrCtl == "2")
                {
                    itemPath.IsVisibleRoute = false;
                    continue;
                }

                // Paths that are not excluded are made visible again, which undoes a hide from an
                // earlier call on the same entities.
                itemPath.IsVisibleRoute = true;

                itemPath?.EntitySections?.ToList()
                                         .ForEach(itemSection =>
                                         {
                                             // 13213 OkCEܔECȔ̃xg
                                             if (screenData.OperationMode == "3" && screenData.StartKbn == START_KBN_APP)
                                             {
                                                 // [[g[UIڂݒ
                                                 this.ControlRouteReservation(screenData, itemPath, itemSection);
                                                 // Leaves only the lambda for this section, so the
                                                 // ForEach carries on with the next section, and
                                                 // EditRouteInformation and SettingEquipmentType are
                                                 // skipped in this mode.
                                                 return;
                                             }

                                             // Ԍڏݒ
                                             EditRouteInformation(screenData, itemSection);

                                             // [[g[UIڂݒ
                                             this.ControlRouteReservation(screenData, itemPath, itemSection);

                                             // eނ
                                             SettingEquipmentType(screenData, itemPath, itemSection);
                                         });

                // Runs once per visible path after all its sections have been edited.
                CheckYusoShogaiModeView(itemPath);
            }
        }

        /// <summary>
        /// QRf[^ݒ
        /// </summary>
        /// <param name="entResult">ʃf[^
        /// <returns></returns>
        private void EditQRTab(RouteInformationAreaViewEntity entResult)
        {
            // All on an empty path list returns true, so a result with no paths also gets only the
            // e-ticket tab. A null result falls through to enable both tabs.
            if (entResult != null && entResult.EntityPaths.All(x => x.QrCtl == "2"))
            {
                //QR[hĂȂꍇ͓I1^
                this.EntityQRData.IsSelectQRTab = false;
                this.EntityQRData.IsEnableETicketTab = true;
                this.EntityQRData.IsEnableQRTab = false;
                return;
            }

            // In this branch IsSelectQRTab keeps whatever value it already had, and only the
            // enabled states change.
            this.EntityQRData.IsEnableETicketTab = true;
            this.EntityQRData.IsEnableQRTab = true;
        }

        /// <summary>
        /// Ő/b`FbNAvArgݒ
        /// </summary>
        /// <param name="tabOpeFlg">^uĂt
        /// <returns></returns>
        private EntityStruct EditRouteSearchResultScreenEarlyReservation(bool tabOpeFlg, EntityStruct entData)
        {
            // ^uݒ
            if (tabOpeFlg)
            {
                // The EarlyReservation tab setup takes no screen data. Its result does not depend
                // on the search result.
                this.InitTabViewEarlyReservation();
            }

            // A new condition entity is built here rather than using entData.entCondition, which
            // is overwritten at the end.
            var entityCond = new RouteSearchResultPageEntity();

            // ʍڂݒ
            this.SetScreenItemsEarlyReservation(entityCond);

            // Ԍڂݒ
            // f[^Ő
            var data = this.localDataStore.GetDataStore<DtaSokiVacRst>();
            // Both stored objects are dereferenced without null checks, so DtaSokiVacRst and
            // DtaSokiVacCond must already be in the store.
            var cond = this.localDataStore.GetDataStore<DtaSokiVacCond>();

            // ʊeԍׂ̓ݒ֐
            var entityPathList = new List<RouteInformationDetailAreaViewEntity>();

            // f[^vf̐Aׂ̍쐬
            foreach (var trainInfo in data.TrainInfoArray)
            {
                
                #region [[g߂̌Ŗ茳
                // Each train in the result becomes its own route path.
                var entityPath = new RouteInformationDetailAreaViewEntity();

                // @ύXƂĂ͂܂
                // g p
                string rideYear = data.JoshaYy.ToString();
                // Month, day, hour and minute are left-padded to two digits, so a month of 3
                // becomes "03". The year is used unpadded.
                var rideMonth = data.JoshaMm.ToString().PadLeft(2, '0');
                var rideDay = data.JoshaDd.ToString().PadLeft(2, '0');
                var departHour = trainInfo.DeparTtHh.ToString().PadLeft(2, '0');
                var departMinute = trainInfo.DeparTtMm.ToString().PadLeft(2, '0');
                // For example, a year Y, month 3, day 7, hour 9 and minute 5 give Y + "0307" +
                // "0905" + "00". With a four-digit year this is a 14-character year-to-seconds
                // string, with seconds always "00".
                entityPath.DateTimeOfUse = rideYear + rideMonth + rideDay + departHour + departMinute + "00";

                // g Ԕ̔hp
                var arrivalHour = trainInfo.ArrivalThh.ToString().PadLeft(2, '0');
                var arrivalMinute = trainInfo.ArrivalTmm.ToString().PadLeft(2, '0');
                // The arrival string reuses the boarding date, so only its hour and minute differ
                // from DateTimeOfUse.
                entityPath.DateTimeOfArrival = rideYear + rideMonth + rideDay + arrivalHour + arrivalMinute + "00";

                // v
                entityPath.TimeRequired = SubFunction.GetRequiredTime(trainInfo.DeparTtHh, trainInfo.DeparTtMm, trainInfo.ArrivalThh, trainInfo.ArrivalTmm);

                // Ԕ̔hp
                entityPath.ProceedToTicketText = OPE_LOG_DSAJS105_SORT_TICKET_BUTTON;

                // 敪
                entityPath.TrainGroupno1 = cond.TrainGroupno1;

                // ̂ 
                entityPath.Comment = trainInfo.KaitoCmnt;

                // [^ܔЈƂ̏ꍇ͂܂݂ŕ\Ȃ悤ɂ ̒
                // [\Ȃ悤ɐݒ肵Ԃ̏ꍇ̂ݕ\ɂ H͈Ⴄ邯ǂ
                // ƂɈقȂڒǉH [^܂݂ϐ쐬₵Ԃ܂
                entityPath.WarningMarkdaytrain = trainInfo.ChuiFlgHiMatagari.Value;

                // ̐̓`FbNzJv͔悤ɂ
                entityPath.IsVisiableNumOfTransfers = false;

                // 
                entityPath.ResshaCount = trainInfo.ResshaCount;

                // @ReNp̕ύXɐ
                // @@Eȉ͂Neb^R[hƂɂӖsH̕RŊȊ炳Ă₵͂܂݂
                // @@xɌZ߂ƃo`킯̂Ȃ̂Í폜ƂɂƂɏKƂ
                // Ԍڂ~쐬
                var entitySection = new TrainInformationAreViewEntity();

                // rK؂(Ԍڈꗗ)l
                entitySection.DepStation = data.HatuEkimeiKanji;
                // Departure and destination station names come from the result as a whole, so
                // every train's section shows the same pair.
                entitySection.DestStation = data.ChakuEkimeiKanji;
                // Ԍڈꗗݒ

                // Ɠy̗pf[^W₵ȂlǂƂ܂݂ƕK∵ ԌڈꗗͩĂȂł]ꐴkĂ
                entityCond.JousyaTimeOfUse = rideYear
                    + cond.JoshaMm.ToString().PadLeft(2, '0')
                    + cond.JoshaDd.ToString().PadLeft(2, '0')
                    + cond.DeparTtHh.ToString().PadLeft(2, '0')
                    + cond.DeparTtMm.ToString().PadLeft(2, '0');

                // Ԍๆݒ

                entityPath.IsSouki = true;
                // The departure string is passed on so the service-status check can compare it
                // with the server date. The condition's JousyaTimeOfUse, assembled above, is
                // rewritten on each train with identical values and, unlike DateTimeOfUse, has no
                // seconds part.
                this.SetKeiroInfoAreaItemsEarlyReservation(entitySection, trainInfo, entityPath.DateTimeOfUse);
                entitySection.YusoStatus = trainInfo.YusoStatus;
                // Status "1" and "2" pass through unchanged, and any other value, including null,
                // becomes an empty string.
                entitySection.SectionYusoStatus = trainInfo.YusoStatus == "1" ? "1" :
                                                      (trainInfo.YusoStatus == "2" ? "2" : "");

                // eނ
                entitySection.RoutOrTrainName = trainInfo.LTrainName; // LgV[hp~p
                entitySection.TrainTypeName = trainInfo.TrainSbtName; // LgV[hp~p
                this.ControlRouteReservationEarlyReservation(entityPath);
                // gp̎擾
                var dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
                // The screen state is fetched again for each train and passed to the
                // equipment-type setup together with that train's facility list.
                this.SettingEquipmentTypeEarlyReservation(dtaScrStt, entityPath, entitySection, trainInfo.FacilityInfoArray);
                var list = new List<TrainInformationAreViewEntity>();
                list.Add(entitySection);
                // Each EarlyReservation path always holds exactly one section.
                entityPath.EntitySections = list;
                entityPathList.Add(entityPath);

                #endregion

            }

            // Only the first path feeds the previous and next button control. With no trains, that
            // step is skipped and the result carries an empty path list.
            if (entityPathList.Count > 0)
            {
                // ŖOڕύX
                this.ControlNextAndPreviousButtonEarlyReservation(entityPathList[0], entityCond);
            }
            else
            {
                // The empty case is only logged, together with the current stack trace, and
                // processing continues.
                ConsoleLog.WriteLine(
                    "entityPathList.Count is 0. ScreenID: DSAJS105");
                ConsoleLog.WriteLine(Environment.StackTrace);
            }

            // f[^Zbg
            // Lipς~ɃRs[邱ƂŖObl[hȂóݒ肪
            // 厯̃Rs[܂ݐÄׁBItarng\ɂ
            var entResult = new RouteInformationAreaViewEntity
            {
                EntityPaths = entityPathList
            };

            // Both fields of the incoming struct are replaced, so the empty entities created by
            // CopyWebApiToEarlyReservationEntity are not reused.
            entData.entResult = entResult;
            entData.entCondition = entityCond;

            return entData;
        }

        /// <summary>
        /// Ő\ʂ̍ڍݒ
        /// </summary>
        /// <param name="entData">ʃf[^
        /// <returns></returns>
        private void SetScreenItemsEarlyReservation(RouteSearchResultPageEntity entData)
        {
            // These four labels and buttons are always shown in the EarlyReservation screen.
            entData.IsVisiableBackButton = true; //߂{^
            entData.IsShowLableRoundTrip = true; //y㉺z
            entData.IsShowLableBoardingDate = true; //
            entData.IsActiveBtnChangeCondition = true; //@gύXNbN

            // 揊̓
            entData.IsShowRoundTripLable = false;
            // These items are always hidden in the EarlyReservation screen.
            entData.IsVisiableBtnStopSpecifying = false;
            entData.IsShowLableNumberOfBoardingDays = false;
        }


        /// <summary>
        /// Ԍڈn݈͂ꗗǂݎp\󔒒l
        /// </summary>
        /// <param name="entitySection">\[^
        /// <param name="trainInfo">ԏ
        /// <param name="dateTimeOfDeparture">
        private void SetKeiroInfoAreaItemsEarlyReservation(TrainInformationAreViewEntity entitySection, TrainInfoArray trainInfo, string dateTimeOfDeparture)
         {
            // 炳Ă悤
            if (Functions.IsYusoSyogai(trainInfo.YusoStatus))
            {
                // The departure-exceeded icon is evaluated only for sections whose status counts
                // as affected. For other sections the icon flag is left as it was.
                entitySection.IsSectionYusoshogai = true;
                // The server date from DtaSVDate, not the device clock, is used as the current
                // time.
                DateTime systemTime = Functions.StringToDateTime(this.localDataStore.GetDataStore<DtaSVDate>().SvDate);
                DateTime departureTime = Functions.StringToDateTime(dateTimeOfDeparture);
                // The icon is shown only when the server time is past the train's departure
                // according to CheckOverDepatureTime.
                if (SubFunction.CheckOverDepatureTime(systemTime, departureTime))
                {
                    entitySection.IsVisibleDepartureTimeExceededIcon = true;
                }
                else
                {
                    entitySection.IsVisibleDepartureTimeExceededIcon = false;
                }
            }
            else
            {
                entitySection.IsSectionYusoshogai = false;
            }

            // These section items are always fixed for EarlyReservation sections, regardless of
            // the train.
            entitySection.IsVisiableSectionNumber = false;

            entitySection.IsShowGreatValue = false; //D͌D
            entitySection.IsShowSuperTicketless = false; //X[p[̕H}bNᕉ
            entitySection.IsVisibleHcTrain = true;
            entitySection.IsShowSeatReserved = false; //[
            entitySection.IsReserved = false; // [[g
        }

        /// <summary>
        /// ^uݒ
        /// </summary>
        /// <param name="dtaScrStt">ʃf[^
        /// <returns></returns>
        private void initTabView(DtaScrStt dtaScrStt, RouteInformationAreaViewEntity entResult)
        {
            // LAZR[hhċNΏۊȌꍇ
            if (localDataStore.GetDataStore<AppLocalData>().QrCloseFlg)
            {
                // The rules are checked in priority order, and this flag wins over all the others.
                // The QR tab is disabled and the ticket tab is hidden, which no later rule does.
                this.EntityQRData.IsSelectQRTab = false;
                this.EntityQRData.IsEnableETicketTab = true;
                this.EntityQRData.IsEnableQRTab = false;
                this.EntityQRData.IsVisibleTicketTab = false;
                return;
            }
            // QRpӂpLAȂꍇ
            if (localDataStore.GetDataStore<DtaPHCond>().HikitsugiHgkSiteiUmu == "1")
            {
                // When HikitsugiHgkSiteiUmu is "1", TicketType decides the tabs. "0" gives the
                // e-ticket tab only, "1" selects the QR tab and disables the e-ticket tab, and any
                // other value falls back to the path-based rule in EditQRTab.
                if (dtaScrStt.TicketType == "0")
                {
                    this.EntityQRData.IsSelectQRTab = false;
                    this.EntityQRData.IsEnableETicketTab = true;
                    this.EntityQRData.IsEnableQRTab = false;
                }
                else if (dtaScrStt.TicketType == "1")
                {
                    this.EntityQRData.IsSelectQRTab = true;
                    this.EntityQRData.IsEnableETicketTab = false;
                    this.EntityQRData.IsEnableQRTab = true;
                }
                else
                {
                    this.EditQRTab(entResult);
                }
                return;
            }

            //@PrW@H͌
            if (dtaScrStt.OperationMode == "2"
                 || dtaScrStt.OperationMode == "4"
                     || dtaScrStt.ReservationKbn == "2")
            {
                // OperationMode "2" or "4", or ReservationKbn "2", always limits the screen to the
                // e-ticket tab.
                this.EntityQRData.IsSelectQRTab = false;
                this.EntityQRData.IsEnableETicketTab = true;
                this.EntityQRData.IsEnableQRTab = false;
            }
            else
            {
                ////i˂
                if (localDataStore.GetDataStore<DtaPHCond>().KaitashiFlg == true
                    || localDataStore.GetDataStore<DtaPHCond>().KaishiFlg == true)
                {
                    // When either KaitashiFlg or KaishiFlg in the stored condition is true, the QR
                    // tab is forced and the e-ticket tab is disabled.
                    this.EntityQRData.IsSelectQRTab = true;
                    this.EntityQRData.IsEnableETicketTab = false;
                    this.EntityQRData.IsEnableQRTab = true;
                }
                else
                {
                    // i˂ȊO(倽i˂Ɋ܂܂)
                    //y㉺z 㔼(WyROUND_TRIP_OUBOUNDz) 9(WROUND_TRIP_INBOUNDz))(+)
                    if (dtaScrStt.RoundTripKbn == "3")
                    {
                        // Only when RoundTripKbn is "3" does TicketType "0" or "1" fix the tabs as
                        // in the HikitsugiHgkSiteiUmu rule. Every other combination is decided by
                        // EditQRTab.
                        if (dtaScrStt.TicketType == "0"
                                || dtaScrStt.TicketType == "1")
                        {
                            if (dtaScrStt.TicketType == "0")
                            {
                                this.EntityQRData.IsSelectQRTab = false;
                                this.EntityQRData.IsEnableETicketTab = true;
                                this.EntityQRData.IsEnableQRTab = false;
                            }
                            else
                            {
                                this.EntityQRData.IsSelectQRTab = true;
                                this.EntityQRData.IsEnableETicketTab = false;
                                this.EntityQRData.IsEnableQRTab = true;
                            }
                        }
                        else
                        {
                            this.EditQRTab(entResult);
                        }
                    }
                    else
                    {
                        // Falls back to the path-based rule, so the QR tab is enabled unless every
                        // path has QrCtl "2".
                        this.EditQRTab(entResult);
                    }
                }
            }
        }

        /// <summary>
        /// QRŏēQRAbv邩ǂ`FbNB
        /// </summary>
        /// <param name="entResult">ʃf[^
        /// <returns>QR</returns>
        private bool CheckQrRouteExists(RouteInformationAreaViewEntity entResult)
        {
            // The result is false only when RoundTripKbn is "3", the QR tab is selected, and no
            // path has QrCtl "1". For example, with both paths at QrCtl "2", the result is false.
            // Every other case returns true.
            if (this.localDataStore.GetDataStore<DtaScrStt>().RoundTripKbn == "3")
            {
                if (this.EntityQRData.IsSelectQRTab == true)
                {
                    if (!entResult.EntityPaths.Any(x => x.QrCtl == "1"))
                    {
                        // M샏QRŏ珊݂Ȃꍇ͕\s
                        return false;
                    }
                }
            }

            // L
            return true;
        }

        /// <summary>
        /// ^uݒ
        /// </summary>
        /// <param name="entResult">ʃf[^
        /// <returns></returns>
        // CTDE105_003@Ő^uݒ菈
        private void InitTabViewEarlyReservation()
        {
            // CTDE105_003 LAZR[hhċNΏۊȌꍇ
            if (localDataStore.GetDataStore<AppLocalData>().QrCloseFlg)
            {
                // There is no return after this branch, so the three assignments below always run.
                // The net effect is that all three tab flags end up false, and IsVisibleTicketTab
                // is cleared only when QrCloseFlg is set.
                EntityQRData.IsSelectQRTab = false;
                EntityQRData.IsEnableETicketTab = false;
                EntityQRData.IsEnableQRTab = false;
                EntityQRData.IsVisibleTicketTab = false;
            }

            EntityQRData.IsSelectQRTab = false;
            EntityQRData.IsEnableETicketTab = false;
            EntityQRData.IsEnableQRTab = false;

            return;
        }

        /// <summary>
        /// Ԍڂݒ
        /// </summary>
        /// <param name="screenData">ʃf[^
        /// <param name="itemSection">
        private void EditRouteInformation(DtaScrStt screenData, TrainInformationAreViewEntity itemSection)
        {
            // 13213 xNĂ̏
            if (screenData.OperationMode == "5"
                || screenData.OperationMode == "8")
            {
                // RXe[WMClꍇ
                if (itemSection.StrainSeatNumInput == "1"
                    || itemSection.StrainSeatNumInput == "2")
                {
                    // A seat is shown as reserved only in OperationMode "5" or "8", and only when
                    // StrainSeatNumInput is "1" or "2". All other cases clear both flags.
                    itemSection.IsShowSeatReserved = true; //[
                    itemSection.SeatReservedText = DSAJS105_STRING_SEAT_RESERVED; //[
                    itemSection.IsReserved = true; // [[g
                }
                else
                {
                    itemSection.IsShowSeatReserved = false; //[
                    itemSection.IsReserved = false; // [[g
                }
            }
            else
            {
                // Outside modes "5" and "8", both flags are cleared, so no section shows the
                // reserved label.
                itemSection.IsShowSeatReserved = false; //[
                itemSection.IsReserved = false; // [[g
            }
        }
    }
}
