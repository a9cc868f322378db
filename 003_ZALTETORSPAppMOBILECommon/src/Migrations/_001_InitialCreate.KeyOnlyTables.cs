/*
 * Creates three tables in the upgrade step. Each table has two integer columns that together form
 * a composite primary key, so every row is only a unique pair of codes with no other data.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    public partial class _001_InitialCreate : Migration
    {
        /// <summary>
        /// アップグレード
        /// </summary>
        /// <param name="migrationBuilder">マイグレーションビルダー</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // One RTCD value may appear with several RIYOUKANOUKUBUN values, but inserting the
            // same pair twice is rejected by the key.
            migrationBuilder.CreateTable(
                name: "APPEKROSEN",
                columns: table => new {
                    RTCD = table.Column<int>(),
                    RIYOUKANOUKUBUN = table.Column<int>()
                },
                constraints: table => {
                    // RTCD is listed first in the key, so the key's index is ordered by RTCD, then
                    // by RIYOUKANOUKUBUN.
                    table.PrimaryKey("PK_APPEKROSEN", x => new { x.RTCD, x.RIYOUKANOUKUBUN });
                }
            );
            migrationBuilder.CreateTable(
                name: "KIWARIDISP",
                columns: table => new {
                    KIKAKUCD = table.Column<int>(),
                    KIWARIKBN = table.Column<int>()
                },
                constraints: table => {
                    table.PrimaryKey("PK_KIWARIDISP", x => new { x.KIKAKUCD, x.KIWARIKBN });
                }
            );
            migrationBuilder.CreateTable(
                name: "STATIONSEARCHHIST",
                columns: table => new {
                    SEARCHSBT = table.Column<int>(),
                    EKCD = table.Column<int>()
                },
                constraints: table => {
                    // Each SEARCHSBT and EKCD pair is stored once, so recording the same pair
                    // again conflicts with the key instead of adding a row.
                    table.PrimaryKey("PK_STATIONSEARCHHIST", x => new { x.SEARCHSBT, x.EKCD });
                }
            );
        }
    }
}
