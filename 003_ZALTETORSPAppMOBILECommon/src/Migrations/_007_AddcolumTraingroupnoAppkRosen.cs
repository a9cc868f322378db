/*
 * Adds a nullable string TRAINGROUPNO column to APPEKROSEN on upgrade and drops it on downgrade,
 * matching the Traingroupno property in the paired target model.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    public partial class _007_AddcolumTraingroupnoAppkRosen : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get an empty string here, not null.
            migrationBuilder.AddColumn<string>(
                name: "TRAINGROUPNO",
                table: "APPEKROSEN",
                nullable: true,
                defaultValue: "");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values.
            migrationBuilder.DropColumn(
                name: "TRAINGROUPNO",
                table: "APPEKROSEN");
        }
    }
}
