/*
 * Keeps the app's registries: VmLocatorKey entries by view ID, page and view-model types by tab
 * number, tab objects by that number, and page types by popup name. Each Register method fills one
 * registry, and each Get method reads it back or throws a plain Exception when nothing matches, so
 * registration must happen before lookup. Only the tab-object registry is a ConcurrentDictionary;
 * the others are plain Dictionary instances. A tab page and its view model are tied only by the
 * shared number they are registered under.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZALTETOR.SPApp.MOBILE.Common.Service.Navigation;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Common.Services
{
    public class ViewModelLocator : IViewModelLocator
    {
        private readonly Dictionary<Type, int> _tabvContainer;
        private readonly Dictionary<Type, int> _tabmContainer;
        private readonly ConcurrentDictionary<int, object> _taboContainer;
        private readonly Dictionary<string,Type>　_popuContainer;

        private readonly Dictionary<string, VmLocatorKey> _viewLocatorContainer;

        public ViewModelLocator()
        {
            _tabvContainer = new Dictionary<Type, int>();
            _tabmContainer = new Dictionary<Type, int>();
            _taboContainer = new ConcurrentDictionary<int, object>();
            _popuContainer = new Dictionary<string, Type>();
            _viewLocatorContainer = new Dictionary<string, VmLocatorKey>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated ViewID and ArgumentNullException
        /// on a null one, so each view ID can be registered once.
        /// </summary>
        public void RegisterForKeyNavigation(VmLocatorKey aKey)
        {
            string key = aKey.ViewID;
            _viewLocatorContainer.Add(key, aKey);
        }
        public VmLocatorKey GetViewModelLocator(string aViewID)
        {
            if (_viewLocatorContainer.ContainsKey(aViewID))
            {
                return _viewLocatorContainer[aViewID];
            }
            throw new Exception("Cannot locate page type for " + aViewID);
        }

        /// <summary>
        /// A linear scan over all registered keys that returns the first entry whose PageName
        /// equals viewType, or null. If several keys share a page type, which one wins depends on
        /// the dictionary's enumeration order.
        /// </summary>
        private VmLocatorKey getViewModelFromPage(Type viewType)
        {
            VmLocatorKey vmLocatorKey = null;
            foreach (VmLocatorKey item in _viewLocatorContainer.Values)
            {
                if (item.PageName == viewType)
                {
                    return item;
                }
            }

            return vmLocatorKey;
        }

        private VmLocatorKey getPageFromViewModel(Type modelType)
        {
            VmLocatorKey vmLocatorKey = null;
            foreach (VmLocatorKey item in _viewLocatorContainer.Values)
            {
                if (item.ViewModelName == modelType)
                {
                    return item;
                }
            }

            return vmLocatorKey;
        }

        /// <summary>
        /// Turns the private scan's null result into an Exception, so callers get either a type or
        /// a throw, never null.
        /// </summary>
        public Type GetViewModelFromPage(Type viewType)
        {
            Type result;
            VmLocatorKey vm = getViewModelFromPage(viewType);
            if (vm != null)
            {
                result = vm.ViewModelName;
            }
            else
            {
                throw new Exception($"Cannot locate page type for {viewType}");
            }
            return result;
        }

        public Type GetPageFromViewModel(Type modelType)
        {
            Type result;
            VmLocatorKey pg = getPageFromViewModel(modelType);
            if (pg != null)
            {
                result = pg.PageName;
            }
            else
            {
                throw new Exception($"Cannot locate ViwModel type for {modelType}");
            }
            return result;
        }

        /// <summary>
        /// Example: RegisterForTabPage&lt;A, AVm&gt;(2) makes GetTabpageFromNo(typeof(A)) and
        /// GetTabmodelFromNo(typeof(AVm)) both return 2. If TView is already registered, the first
        /// Add throws and nothing is stored. If only TViewModel is a duplicate, the view entry
        /// stays registered.
        /// </summary>
        public void RegisterForTabPage<TView, TViewModel>(int aCount) where TView : Page where TViewModel : class
        {
            _tabvContainer.Add(typeof(TView), aCount);
            _tabmContainer.Add(typeof(TViewModel), aCount);

        }
        /// <summary>
        /// Adds the object or replaces the one stored under the same number. TryAdd fails only when
        /// the key exists, so the old value is removed and the add is tried again. Failures are
        /// logged, not thrown.
        /// </summary>
        public void RegisterTabObject(int aCount, object aObj)
        {
            bool iResult = _taboContainer.TryAdd(aCount, aObj);

            if (!iResult)
            {
                if (_taboContainer.TryRemove(aCount, out var o) == false) // もしAKEYが存在しない場合はfalseが返されます
                {
                    ConsoleLog.WriteLine("TryRemove Failed. key = " + aCount.ToString() + " value = " + (o != null ? o.ToString() : null));

                }
                // This second TryAdd can still fail if another thread adds the same number between
                // the remove and this call.
                iResult = _taboContainer.TryAdd(aCount, aObj);

            }
            if (!iResult)
            {
                ConsoleLog.WriteLine("TryAdd Failed. key = " + aCount.ToString() + " value = " + (aObj != null ? aObj.ToString() : null));
            }
        }
        /// <summary>
        /// Clears only the tab objects; tab page and view-model number registrations stay.
        /// </summary>
        public void RemoveTabObjectAll()
        {
            _taboContainer?.Clear();
        }
        public object GetTabObject(int aCount)
        {
            if (_taboContainer.ContainsKey(aCount))
            {
                // 存在するなら返す
                return _taboContainer[aCount];
            }
            // 存在しないなら例外を返す
            throw new Exception($"Cannot Tab model no for {aCount}");
        }

        /// <summary>
        /// Reads the number given to this view-model type by RegisterForTabPage, and throws if the
        /// type was never registered as a tab.
        /// </summary>
        public int GetTabmodelFromNo(Type modelType)
        {
            int result;
            if (_tabmContainer.ContainsKey(modelType))
            {
                result = _tabmContainer[modelType];
            }
            else
            {
                throw new Exception($"Cannot Tab model type for {modelType}");
            }
            return result;
        }

        /// <summary>
        /// Same lookup as GetTabmodelFromNo, but keyed by the page type.
        /// </summary>
        public int GetTabpageFromNo(Type viewType)
        {
            int result;
            if (_tabvContainer.ContainsKey(viewType))
            {
                result = _tabvContainer[viewType];
            }
            else
            {
                throw new Exception($"Cannot Tab page type for {viewType}");
            }
            return result;
        }

        /// <summary>
        /// Add throws on a repeated name, and the default string comparer makes names
        /// case-sensitive.
        /// </summary>
        public void RegisterForPopUpPage<TView>(string aPageName) where TView : Page
        {
            _popuContainer.Add(aPageName, typeof(TView));
        }

        /// <summary>
        /// Returns the page type registered under aPageName, and throws if none was registered.
        /// </summary>
        public Type GetTPopUpPage(string aPageName)
        {
            Type result;
            if (_popuContainer.ContainsKey(aPageName))
            {
                result = _popuContainer[aPageName];
            }
            else
            {
                throw new Exception("Cannot Tab page type for " + aPageName);
            }
            return result;
        }
    }



}
