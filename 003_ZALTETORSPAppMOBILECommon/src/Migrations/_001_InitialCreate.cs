using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20200929030616_001_InitialCreate")]
    public partial class _001_InitialCreate : Migration
    {
        /// <summary>
        /// Applies the first schema. EF Core runs this when the migration id in the attribute above
        /// is not yet recorded in the history table. Renaming the id makes it run again against an
        /// existing database.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No primary key is declared here, so SQLite accepts duplicate rows. Non-nullable
            // columns still reject NULL on insert.
            migrationBuilder.CreateTable(
                name: "APPEKEKIMST",
                columns: table => new
                {
                    EM64KJ00 = table.Column<string>(nullable: false),
                    EM50KCPF = table.Column<string>(nullable: false),
                    EM50KCPT = table.Column<string>(nullable: false),
                    EM50SS01 = table.Column<string>(nullable: true),
                    EM50SS02 = table.Column<string>(nullable: true),
                    EM50SS03 = table.Column<string>(nullable: true),
                    EM50SS04 = table.Column<string>(nullable: true),
                    EM50SS05 = table.Column<string>(nullable: true),
                    EM50SS06 = table.Column<string>(nullable: true),
                    EM50SS07 = table.Column<string>(nullable: true),
                    MASTERPASSWORD = table.Column<string>(nullable: true),
                    EM10SCID = table.Column<string>(nullable: true),
                    EM10SBID = table.Column<string>(nullable: true),
                    EM10STID = table.Column<string>(nullable: true),
                    EM10SGID = table.Column<string>(nullable: true),
                    EM10SYID = table.Column<string>(nullable: false),
                    EM10BIKO = table.Column<string>(nullable: true),
                    XENKENKYU = table.Column<int>(nullable: false),
                    APPTPKB = table.Column<string>(nullable: false)
                },
                constraints: null);

            // The key is the text column, not the numeric one. HAKEN_SECTION's type string is
            // emitted into the DDL as written rather than mapped by the provider.
            migrationBuilder.CreateTable(
                name: "APPEKRKNYSN",
                columns: table => new
                {
                    EKRYKNM2MOJI = table.Column<string>(nullable: false),
                    HAKEN_SECTION = table.Column<long>(type: "Integer IDENTITY(0)", nullable: false),
                    ISPDFWRITING = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // A second row with the same EKRYKNM2MOJI fails with a unique constraint
                    // error.
                    table.PrimaryKey("PK_APPEKRKNYSN", x => x.EKRYKNM2MOJI);
                });

            // There is no key, so nothing stops the same EK01KHKID/EK01KKCID pair from being
            // stored twice.
            migrationBuilder.CreateTable(
                name: "APPEKROSEN",
                columns: table => new
                {
                    EK01KHKID = table.Column<string>(nullable: false),
                    EK01KKCID = table.Column<string>(nullable: false),
                    FUTAIKAISHA = table.Column<string>(nullable: true),
                    KENSYSYARYOHENTEN = table.Column<long>(nullable: true),
                    NEJICOMMENT = table.Column<string>(nullable: true),
                    HENTENCOMMENT = table.Column<string>(nullable: true),
                    KIDOUKAISHAID1 = table.Column<string>(nullable: false),
                    KDKID2 = table.Column<string>(nullable: false),
                    KDKID3 = table.Column<string>(nullable: false)
                },
                constraints: null);

            // One row per DATE string. Dates must use a single consistent text format, or the same
            // day can occupy two rows.
            migrationBuilder.CreateTable(
                name: "DATERELATION",
                columns: table => new
                {
                    DATE = table.Column<string>(nullable: false),
                    HOLIDAY = table.Column<string>(nullable: true, defaultValueSql: "'1'"),
                    IMPORTRIREKI = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    CALENDAR = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    NAIGAI = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    HENCORRECTBZ = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    EM520KNNO = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // The defaults below apply only when an INSERT omits the column. Passing an
                    // explicit NULL stores NULL, because these columns are nullable. For example,
                    // omitting HOLIDAY yields '1', and the other flags yield '0'.
                    table.PrimaryKey("PK_DATERELATION", x => x.DATE);
                });

            // EM51KAI and IDUSERID are limited to 2 and 3 characters in the model. SQLite itself
            // does not enforce these lengths. EM51KRID carries both a SQL default of 0 and the
            // provider's autoincrement annotation.
            migrationBuilder.CreateTable(
                name: "KIWARIDISP",
                columns: table => new
                {
                    EM51KAI = table.Column<string>(maxLength: 2, nullable: false),
                    IDUSERID = table.Column<string>(maxLength: 3, nullable: false),
                    EM51KRID = table.Column<long>(nullable: true, defaultValueSql: "0")
                               .Annotation("Sqlite:Autoincrement", true),
                    NYUKBZ = table.Column<string>(nullable: false, defaultValueSql: "'0'"),
                    TRSKZ = table.Column<string>(nullable: false, defaultValueSql: "'0'"),
                    SRSKZ = table.Column<string>(nullable: false)
                },
                constraints: null);

            // Only OPMODE forms the key. Each operation mode therefore holds one saved condition,
            // whatever TANMATUID is. Saving for a second terminal in the same mode replaces or
            // conflicts with the first row rather than adding one. ATOSTARTTIME, LINE,
            // EKKANRINOCRITERIA and the four SYARYO flags are required, so a partial condition
            // cannot be inserted.
            migrationBuilder.CreateTable(
                name: "LASTSEARCHCOND",
                columns: table => new
                {
                    TANMATUID = table.Column<string>(nullable: false),
                    OPMODE = table.Column<string>(nullable: false),
                    WORKID = table.Column<string>(nullable: true),
                    EKKANRINO = table.Column<string>(nullable: true),
                    YMDFROM = table.Column<string>(nullable: true),
                    YMDTO = table.Column<string>(nullable: true),
                    MAESTARTTIME = table.Column<string>(nullable: true),
                    MAEENDTIME = table.Column<string>(nullable: true),
                    ATOSTARTTIME = table.Column<string>(nullable: false),
                    ATOENDTIME = table.Column<string>(nullable: true),
                    PFCODE = table.Column<string>(nullable: true),
                    LINE = table.Column<string>(nullable: false),
                    LINESEQUENCE = table.Column<string>(nullable: true),
                    DIAID = table.Column<string>(nullable: true),
                    EKKANRINOCRITERIA = table.Column<string>(nullable: false),
                    EKKANRINOHISTORY = table.Column<string>(nullable: true),
                    DIAENDDATE = table.Column<string>(nullable: true),
                    EADIAID = table.Column<string>(nullable: true),
                    KEIRO = table.Column<string>(nullable: true),
                    SYARYOID = table.Column<string>(nullable: true),
                    SYARYOALL = table.Column<string>(nullable: true),
                    SYARYOSAISYA = table.Column<string>(nullable: false),
                    SYARYOGOTI = table.Column<string>(nullable: false),
                    SYARYOTXK = table.Column<string>(nullable: false),
                    SYARYOKBN = table.Column<string>(nullable: false),
                    YOBI1 = table.Column<string>(nullable: true),
                    YOBI2 = table.Column<string>(nullable: true),
                    YOBI3 = table.Column<string>(nullable: true),
                    YOBI4 = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is a single column, so writes must update the existing OPMODE row
                    // instead of inserting a new one.
                    table.PrimaryKey("PK_LASTSEARCHCOND", x => x.OPMODE);
                });

            // The notice id is the key, which keeps one read-state row per notice, and
            // re-receiving the same notice conflicts. ENTRYDATETIME allows 14 characters, which
            // fits a yyyyMMddHHmmss stamp. MAINTASYUBETU starts at '0' when omitted.
            migrationBuilder.CreateTable(
                name: "PushNoticeReadManage",
                columns: table => new
                {
                    NOTIFICATIONINFOID = table.Column<string>(maxLength: 40, nullable: false),
                    NOTIFICATIONTEXT = table.Column<string>(maxLength: 1000, nullable: false),
                    NOTIFICATIONPARAM = table.Column<string>(maxLength: 8000, nullable: false),
                    DISPNAISEI = table.Column<string>(maxLength: 8, nullable: false),
                    MAINTASYUBETUCD = table.Column<string>(maxLength: 1, nullable: false),
                    MAINTASYUBETU = table.Column<string>(maxLength: 1, nullable: false, defaultValueSql: "'0'"),
                    ENTRYDATETIME = table.Column<string>(maxLength: 14, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PushNoticeReadManage", x => x.NOTIFICATIONINFOID);
                });

            // Keyed on OPMODE alone, so the table keeps one station pair per mode rather than a
            // growing history. A new search must overwrite that row.
            migrationBuilder.CreateTable(
                name: "STATIONSEARCHHIST",
                columns: table => new
                {
                    MAESTATIONID = table.Column<string>(nullable: false),
                    ATOSTATIONID = table.Column<string>(nullable: false),
                    OPMODE = table.Column<string>(nullable: false),
                    XENKENKAI = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                  // Inserting a second pair for a mode that already has a row raises a unique
                  // constraint error.
                  table.PrimaryKey("PK_STATIONSEARCHHIST", x => x.OPMODE);
                });

            // This is reached only after every CreateTable above succeeded. A failure in any of
            // them throws first, so no log line is written.
            ConsoleLog.WriteLineOsv<MigrationBuilder>("2-17", "Up(MigrationBuilder migrationBuilder) : ", migrationBuilder, 175);
        }
    }
}
