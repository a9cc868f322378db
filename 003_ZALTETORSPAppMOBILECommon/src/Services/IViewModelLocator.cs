using ZALTETOR.SPApp.MOBILE.Common.Service.Navigation;
using System;

namespace ZALTETOR.SPApp.MOBILE.Common.Services
{
    /// <summary>
    /// 画面遷移時に遷移先ページ、遷移先ビューモデルをDIで取得出来るクラス
    /// </summary>
    public interface IViewModelLocator
    {
        /// <summary>
        /// 画面からビューモデルを返します(ViewからViewModelの取得)
        /// </summary>
        /// <param name="viewType"></param>
        /// <returns></returns>
        public Type GetViewModelFromPage(Type viewType);

        /// <summary>
        /// ビューモデルに紐づく画面を返します(ViewModelからViewへの取得)
        /// </summary>
        /// <param name="modelType"></param>
        /// <returns></returns>
        public Type GetPageFromViewModel(Type modelType);

        /// <summary>
        /// キーでビューモデルを登録します
        /// </summary>
        /// <param name="aKey"></param>
        void RegisterForKeyNavigation(VmLocatorKey aKey);

        /// <summary>
        /// 名前でビューモデルを返します
        /// </summary>
        /// <param name="aViewID"></param>
        /// <returns></returns>
        VmLocatorKey GetViewModelLocator(string aViewID);

        /// <summary>
        /// タブページのビューと、モデルを登録する
        /// </summary>
        void RegisterForTabPage<TView, TViewModel>(int aCount)
               where TView : Microsoft.Maui.Controls.Page
               where TViewModel : class;

        /// <summary>
        /// 表示するタブページ数を登録する
        /// </summary>
        void RegisterTabObject(int aCount, object aObj);

        /// <summary>
        /// 登録した表示するタブページ数を解除する
        /// </summary>
        void RemoveTabObjectAll();

        /// <summary>
        /// 登録した表示するタブページ数のをインスタンスを取得する
        /// </summary>
        object GetTabObject(int aCount);

        /// <summary>
        /// 指定したページタイプのタブ番号取得（ページタイプ指定）(set 配置　先頭 1)
        /// </summary>
        /// <param name="viewType"></param>
        int GetTabpageFromNo(Type viewType);

        /// <summary>
        /// 指定したモデルタイプのタブ番号取得（ページタイプ指定）(set 配置　先頭 1)
        /// </summary>
        /// <param name="modelType"></param>
        int GetTabmodelFromNo(Type modelType);

        /// <summary>
        /// ポップを登録する
        /// </summary>
        void RegisterForPopUpPage<TView>(string aPageName)
               where TView : Microsoft.Maui.Controls.Page;

        /// <summary>
        /// ポップpageを取得する
        /// </summary>
        /// <param name="aPageName"></param>
        Type GetTPopUpPage(string aPageName);
    }
}
