/*
 * Defines the first schema migration for SPAppMobaileDbContext, creating eight independent tables
 * when it is applied. Up only queues CreateTable operations on the MigrationBuilder; Entity
 * Framework Core runs them against the database after Up returns. The Migration attribute's id is
 * what EF Core records in its migration history and uses to order this migration against later
 * ones. No foreign keys are declared, so tables that share column names such as RTCD or EKCD are
 * not linked by the database, and the creation order carries no dependency.
 */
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
        /// Each table's key is set through table.PrimaryKey, so inserting a row whose key columns
        /// match an existing row fails at the database. The method ends by passing the builder and
        /// literal arguments to ConsoleLog.WriteLineOsv, after every table has been queued.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is the triple (RTCD, EKCD, RIYOUKANOUKUBUN). The same EKCD may therefore
            // appear once for each RTCD and RIYOUKANOUKUBUN pair; for example, ("A", "100", "1")
            // and ("B", "100", "1") can both be stored. EKHYOJIJUN is a non-nullable int, so every
            // row must supply it.
            migrationBuilder.CreateTable(
                name: "APPEKEKIMST",
                columns: table => new
                {
                    RTCD = table.Column<string>(nullable: false),
                    EKCD = table.Column<string>(nullable: false),
                    RIYOUKANOUKUBUN = table.Column<string>(nullable: false),
                    EKFLEN = table.Column<string>(nullable: true),
                    EKFLHO = table.Column<string>(nullable: true),
                    EKFLKS = table.Column<string>(nullable: true),
                    EKFLNN = table.Column<string>(nullable: true),
                    EKFLSK = table.Column<string>(nullable: true),
                    EKFLSS = table.Column<string>(nullable: true),
                    EKFLTK = table.Column<string>(nullable: true),
                    EKHRYKNM = table.Column<string>(nullable: true),
                    EKHYOJIJUN = table.Column<int>(nullable: false),
                    EKNK = table.Column<string>(nullable: true),
                    EKNKAE = table.Column<string>(nullable: true),
                    EKNKEG = table.Column<string>(nullable: true),
                    EKNKHG = table.Column<string>(nullable: true),
                    EKNKZK = table.Column<string>(nullable: true),
                    EKRYKNM = table.Column<string>(nullable: false),
                    UPDATETIME = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_APPEKEKIMST", x => new { x.RTCD, x.EKCD, x.RIYOUKANOUKUBUN });
                });

            // EKRYKNM2MOJI alone is the key, so each value can be stored only once. UPDATETIME is
            // nullable here, although most other tables in this migration require it.
            migrationBuilder.CreateTable(
                name: "APPEKRKNYSN",
                columns: table => new
                {
                    EKRYKNM2MOJI = table.Column<string>(nullable: false),
                    UPDATETIME = table.Column<string>(nullable: true),
                    YUSENDO = table.Column<long>(type: "Integer IDENTITY(0)", nullable: false)
                },
                constraints: table =>
                {
                    // YUSENDO above is not part of this key. Its column type is given as a literal
                    // store-type string, which the provider writes into the column definition
                    // instead of the type it would map from long.
                    table.PrimaryKey("PK_APPEKRKNYSN", x => x.EKRYKNM2MOJI);
                });

            // The key (RTCD, RIYOUKANOUKUBUN) matches two of APPEKEKIMST's key columns. Because no
            // foreign key exists, a station row can reference an RTCD that has no row here.
            migrationBuilder.CreateTable(
                name: "APPEKROSEN",
                columns: table => new
                {
                    RTCD = table.Column<string>(nullable: false),
                    RIYOUKANOUKUBUN = table.Column<string>(nullable: false),
                    HYOJIJUN = table.Column<long>(nullable: true),
                    JOUIRSNCD = table.Column<string>(nullable: true),
                    KAIRSNFLG = table.Column<string>(nullable: true),
                    RTNM = table.Column<string>(nullable: true),
                    SHINFLG = table.Column<string>(nullable: false),
                    UPDATETIME = table.Column<string>(nullable: false),
                    ZAIFLG = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_APPEKROSEN", x => new { x.RTCD, x.RIYOUKANOUKUBUN });
                });

            // Each default is a SQL string literal, so the database fills '0' or '1' only when an
            // insert leaves the column out. These columns are nullable, so an insert that supplies
            // an explicit null stores null, not the default.
            migrationBuilder.CreateTable(
                name: "DATERELATION",
                columns: table => new
                {
                    DATE = table.Column<string>(nullable: false),
                    DAIKAIMETICKETHATSUBAIKANOUKAISHIBIFLAG = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    DAIYAKAISEIBIFLAG = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    KANSANKIKUBUN = table.Column<string>(nullable: true, defaultValueSql: "'1'"),
                    SYUKUJITSUFLAG = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    UNTINKAITEIBIFLAG = table.Column<string>(nullable: true, defaultValueSql: "'0'"),
                    UPDATETIME = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // DATE is a string key, so each distinct DATE string holds one row. Values are
                    // compared as text rather than as dates.
                    table.PrimaryKey("PK_DATERELATION", x => x.DATE);
                });

            // The defaults for KIWARIDISPNAME and KIWARIDISPSHORTNAME are quoted text. The default
            // for WARIBIKIRITSUGAKU is an unquoted numeric literal because that column is a long.
            // The two required names can still be omitted on insert, because the database supplies
            // '0'.
            migrationBuilder.CreateTable(
                name: "KIWARIDISP",
                columns: table => new
                {
                    KIKAKUCD = table.Column<string>(maxLength: 3, nullable: false),
                    KIWARIKBN = table.Column<string>(maxLength: 2, nullable: false),
                    KIWARIDISPNAME = table.Column<string>(nullable: false, defaultValueSql: "'0'"),
                    KIWARIDISPSHORTNAME = table.Column<string>(nullable: false, defaultValueSql: "'0'"),
                    UPDATETIME = table.Column<string>(nullable: false),
                    WARIBIKIRITSUGAKU = table.Column<long>(nullable: true, defaultValueSql: "0")
                },
                constraints: table =>
                {
                    // The key pairs a KIKAKUCD of up to 3 characters with a KIWARIKBN of up to 2
                    // characters. The maxLength values go to the provider as column lengths.
                    table.PrimaryKey("PK_KIWARIDISP", x => new { x.KIKAKUCD, x.KIWARIKBN });
                });

            // Most of these search fields are nullable strings. CHANGEFLG, DAKBN, DAKBNH,
            // KANSENFLG, KOSOKUKANSENFLG, OFUKUKBN, SOPKBN and ZAIRAIFLG are non-nullable with no
            // default, so every insert must supply them.
            migrationBuilder.CreateTable(
                name: "LASTSEARCHCOND",
                columns: table => new
                {
                    OPMODE = table.Column<string>(nullable: false),
                    ADULTCNT = table.Column<string>(nullable: true),
                    ARRIVALEKI = table.Column<string>(nullable: true),
                    ARRIVALEKICD = table.Column<string>(nullable: true),
                    CHANGEFLG = table.Column<string>(nullable: false),
                    CHILDCNT = table.Column<string>(nullable: true),
                    DAKBN = table.Column<string>(nullable: false),
                    DAKBNH = table.Column<string>(nullable: false),
                    DEPARTEKI = table.Column<string>(nullable: true),
                    DEPARTEKICD = table.Column<string>(nullable: true),
                    JOSHADAY = table.Column<string>(nullable: true),
                    JOSHADAYH = table.Column<string>(nullable: true),
                    JOSHADAYM = table.Column<string>(nullable: true),
                    JOSHATIME = table.Column<string>(nullable: true),
                    JOSHATIMEH = table.Column<string>(nullable: true),
                    KANSENFLG = table.Column<string>(nullable: false),
                    KEIYUEKI1 = table.Column<string>(nullable: true),
                    KEIYUEKI2 = table.Column<string>(nullable: true),
                    KEIYUEKI3 = table.Column<string>(nullable: true),
                    KEIYUEKICD1 = table.Column<string>(nullable: true),
                    KEIYUEKICD2 = table.Column<string>(nullable: true),
                    KEIYUEKICD3 = table.Column<string>(nullable: true),
                    KOSOKUKANSENFLG = table.Column<string>(nullable: false),
                    MURYOKBN = table.Column<string>(nullable: true),
                    OFUKUKBN = table.Column<string>(nullable: false),
                    ROSEN = table.Column<string>(nullable: true),
                    ROSENCD = table.Column<string>(nullable: true),
                    SOPKBN = table.Column<string>(nullable: false),
                    ZAIRAIFLG = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // OPMODE is the only key column, so the table holds at most one row per OPMODE
                    // value. Saving a second condition for the same OPMODE has to update the
                    // existing row; a second insert violates the key.
                    table.PrimaryKey("PK_LASTSEARCHCOND", x => x.OPMODE);
                });

            // Every column here is required and has an explicit maxLength. READFLG is the only one
            // with a default: an insert that omits it stores '0'.
            migrationBuilder.CreateTable(
                name: "PushNoticeReadManage",
                columns: table => new
                {
                    NOTIFICATIONINFOID = table.Column<string>(maxLength: 40, nullable: false),
                    ENDDATE = table.Column<string>(maxLength: 8, nullable: false),
                    LASTUPDATETIME = table.Column<string>(maxLength: 14, nullable: false),
                    MESSAGE = table.Column<string>(maxLength: 1000, nullable: false),
                    NOTIFICATIONINFOTYPE = table.Column<string>(maxLength: 1, nullable: false),
                    PARAMETER = table.Column<string>(maxLength: 8000, nullable: false),
                    READFLG = table.Column<string>(maxLength: 1, nullable: false, defaultValueSql: "'0'")
                },
                constraints: table =>
                {
                    // A notification whose NOTIFICATIONINFOID (up to 40 characters) is already
                    // stored cannot be inserted again; the existing row must be updated instead.
                    table.PrimaryKey("PK_PushNoticeReadManage", x => x.NOTIFICATIONINFOID);
                });

            // SEARCHTIME is the only nullable column, so a history row can exist without a time,
            // while EKNM must always be present.
            migrationBuilder.CreateTable(
                name: "STATIONSEARCHHIST",
                columns: table => new
                {
                    SEARCHSBT = table.Column<string>(nullable: false),
                    EKCD = table.Column<string>(nullable: false),
                    EKNM = table.Column<string>(nullable: false),
                    SEARCHTIME = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Keying on (SEARCHSBT, EKCD) allows one history row per station for each
                    // SEARCHSBT value. The same EKCD can still appear under different SEARCHSBT
                    // values.
                    table.PrimaryKey("PK_STATIONSEARCHHIST", x => new { x.SEARCHSBT, x.EKCD });
                });

            // This call happens after every CreateTable has been queued but before EF Core
            // executes the operations. Logging here does not mean the tables already exist.
            ConsoleLog.WriteLineOsv<MigrationBuilder>("2-17", "Up(MigrationBuilder migrationBuilder) : ", migrationBuilder, 175);
        }
    }
}
