/*
 * Builds the item template for the distribution button list. It makes sure the page has a name
 * scope with the page registered as "Parent", then hands that scope to FellowItemTemplate, whose
 * LoadDataTemplate produces the template.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS601;

using Microsoft.Maui.Controls.Internals;

public partial class QRDistributionPage
{
    /// <summary>
    /// 配布ボタンリストの項目テンプレート（同行者1人分）
    /// </summary>
    private object CreateDistributionEntityTemplate()
    {
        // 項目のボタンはページ（名前「Parent」）のBindingContextのコマンドにバインドする
        var scope = NameScope.GetNameScope(this) as NameScope;
        // GetNameScope gives null when no scope is attached, so a new scope is created and
        // attached to the page.
        if (scope == null)
        {
            scope = new NameScope();
            NameScope.SetNameScope(this, scope);
        }
        // Registering only when the name is free lets the template be built repeatedly without
        // registering "Parent" twice.
        if (((INameScope)scope).FindByName("Parent") == null)
        {
            ((INameScope)scope).RegisterName("Parent", this);
        }
        return new FellowItemTemplate { _scope0 = scope }.LoadDataTemplate();
    }

    private sealed partial class FellowItemTemplate
    {
        /// <summary>
        /// ページの名前スコープ
        /// </summary>
        internal object _scope0;
    }
}
