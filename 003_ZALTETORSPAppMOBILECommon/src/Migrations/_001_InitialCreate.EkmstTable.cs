/*
 * Defines an Entity Framework Core migration, tied by its attributes to SPAppMobaileDbContext and
 * identified by the string in MigrationAttribute, whose Up method creates the TR_M_APP_EKMST table
 * in the local database. EF Core calls Up when it applies this migration, and the migration
 * identifier fixes its place in the order of migrations. The table it builds has string and
 * nullable integer columns and a three-column composite primary key. The IDE1006 naming-style rule
 * is disabled for the rest of the file, where the class name and the column names do not follow
 * the usual naming conventions.
 */
#pragma warning disable IDE1006 // 命名スタイル

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
    
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(global::ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB.SPAppMobaileDbContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20200929030616_001_InitialCreate")]
    public partial class _001_InitialCreate : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The returned CreateTableBuilder is discarded with `_ =` because nothing further,
            // such as an index, is chained onto it. RTCD, EKCD and RIYOUKANOUKUBUN are
            // non-nullable strings with no maxLength, so their length is left to the provider's
            // default. Together, in that order, they form the key PK_APPEKEKIMST, so a row is
            // unique only by the combination of all three, and inserting the same triple twice
            // fails. The only other non-nullable columns are 登録者ＩＤ, 更新者ＩＤ, 登録年月日 and 更新年月日, so
            // every insert must supply all seven. The twelve int columns are nullable, and the
            // remaining strings allow null. The maxLength values are recorded in the model for the
            // provider, and how strictly they are enforced depends on that provider.
            _ = migrationBuilder.CreateTable(
                    name: "TR_M_APP_EKMST",
                    columns: table => new
                    {
                        RTCD = table.Column<string>(nullable: false),
                        EKCD = table.Column<string>(nullable: false),
                        RIYOUKANOUKUBUN = table.Column<string>(nullable: false),
                        S場所グループＣＤ = table.Column<string>(maxLength: 10, nullable: true),
                        施工会社ＣＤ = table.Column<string>(maxLength: 3, nullable: true),
                        製品群ＣＤ = table.Column<string>(maxLength: 5, nullable: true),
                        型式ＣＤ = table.Column<string>(maxLength: 20, nullable: true),
                        羽口番号 = table.Column<string>(maxLength: 20, nullable: true),
                        型式名称 = table.Column<string>(maxLength: 40, nullable: true),
                        規格区分 = table.Column<string>(maxLength: 1, nullable: true),
                        補何要設備区分 = table.Column<string>(maxLength: 1, nullable: true),
                        リース区分 = table.Column<string>(maxLength: 1, nullable: true),
                        重量区分 = table.Column<string>(maxLength: 2, nullable: true),
                        主原料区分 = table.Column<string>(maxLength: 1, nullable: true),
                        仕入先ＣＤ = table.Column<string>(maxLength: 64, nullable: true),
                        メーカー = table.Column<string>(maxLength: 15, nullable: true),
                        金抜き区分 = table.Column<string>(maxLength: 1, nullable: true),
                        製作図番 = table.Column<string>(maxLength: 20, nullable: true),
                        回転方向記号 = table.Column<string>(maxLength: 1, nullable: true),
                        購入年月日 = table.Column<string>(maxLength: 6, nullable: true),
                        製造年月 = table.Column<string>(maxLength: 6, nullable: true),
                        耐火物寸法１ = table.Column<int>(nullable: true),
                        耐火物寸法２ = table.Column<int>(nullable: true),
                        耐火物寸法３ = table.Column<int>(nullable: true),
                        耐火物寸法４ = table.Column<int>(nullable: true),
                        耐火物寸法５ = table.Column<int>(nullable: true),
                        耐火物寸法６ = table.Column<int>(nullable: true),
                        耐火物寸法７ = table.Column<int>(nullable: true),
                        耐火物寸法８ = table.Column<int>(nullable: true),
                        厚さ１ = table.Column<int>(nullable: true),
                        厚さ２ = table.Column<int>(nullable: true),
                        使用温度 = table.Column<int>(nullable: true),
                        月別パターン = table.Column<string>(maxLength: 1, nullable: true),
                        管理上使用期限 = table.Column<string>(maxLength: 6, nullable: true),
                        出荷日 = table.Column<string>(maxLength: 6, nullable: true),
                        メンテ予定日 = table.Column<string>(maxLength: 6, nullable: true),
                        解体日 = table.Column<string>(maxLength: 6, nullable: true),
                        判定 = table.Column<string>(maxLength: 1, nullable: true),
                        状態 = table.Column<string>(maxLength: 1, nullable: true),
                        備考文１ = table.Column<string>(maxLength: 15, nullable: true),
                        備考文２ = table.Column<string>(maxLength: 15, nullable: true),
                        備考文３ = table.Column<string>(maxLength: 15, nullable: true),
                        貼付写真ファイル = table.Column<string>(maxLength: 64, nullable: true),
                        登録者ＩＤ = table.Column<string>(maxLength: 20, nullable: false),
                        更新者ＩＤ = table.Column<string>(maxLength: 20, nullable: false),
                        登録年月日 = table.Column<string>(maxLength: 6, nullable: false),
                        更新年月日 = table.Column<string>(maxLength: 6, nullable: false),
                        備考９ = table.Column<string>(maxLength: 128, nullable: true),
                        管理担当部署 = table.Column<string>(maxLength: 8, nullable: true),
                        作成管理番号 = table.Column<string>(maxLength: 17, nullable: true),
                        使用回数 = table.Column<int>(nullable: true),
                        個人負担額 = table.Column<string>(maxLength: 3, nullable: true),
                        製作図名称 = table.Column<string>(maxLength: 20, nullable: true),
                        耐火物寸法９ = table.Column<string>(maxLength: 64, nullable: true),
                        評価日 = table.Column<string>(maxLength: 6, nullable: true),
                        恒久化 = table.Column<string>(maxLength: 1, nullable: true),
                        複合系別区分 = table.Column<string>(maxLength: 1, nullable: true),
                        表１ = table.Column<string>(maxLength: 128, nullable: true),
                        表２ = table.Column<string>(maxLength: 128, nullable: true),
                        表３ = table.Column<string>(maxLength: 128, nullable: true),
                        裏１ = table.Column<string>(maxLength: 128, nullable: true),
                        裏２ = table.Column<string>(maxLength: 128, nullable: true),
                        裏３ = table.Column<string>(maxLength: 128, nullable: true),
                        備考１ = table.Column<string>(maxLength: 128, nullable: true),
                        備考２ = table.Column<string>(maxLength: 128, nullable: true),
                        備考３ = table.Column<string>(maxLength: 128, nullable: true)
                    },
                    constraints: table => table.PrimaryKey("PK_APPEKEKIMST", x => new { x.RTCD, x.EKCD, x.RIYOUKANOUKUBUN }));
        }
    }
}
