/*
 * Builds the MAUI app with App as its root and registers nothing else here.
 */
namespace ZALTETOR.SPApp.MOBILE.Main;

/// <summary>
/// アプリの構成：App と使用するパッケージを登録する（各プラットフォームの起動処理から呼ばれる）
/// </summary>
public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>();

        return builder.Build();
    }
}
