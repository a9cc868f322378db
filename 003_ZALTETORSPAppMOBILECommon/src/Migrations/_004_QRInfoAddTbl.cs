/*
 * Adds three local tables (APPEKBUYMORECANDIDATE, APPEKEKIQRINFO, CHECKINOUTMANAGE) to the schema
 * of the app's Entity Framework Core SQLite-style local database. Up queues the create-table
 * operations and Down queues matching drops, so rolling this migration back removes exactly what
 * applying it added. BuildTargetModel describes the whole model as it stands once this migration
 * is applied, including entities this migration does not create, so EF can compare it with the
 * context when working out later changes. Each of the three methods ends with a ConsoleLog call
 * that tags the step with its own code.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to SPAppMobaileDbContext. The Migration
    /// attribute gives the id that EF sorts migrations by and records in its history table once the
    /// migration has run. Changing the id makes an already migrated database treat this as a new,
    /// unapplied migration.
    /// </summary>
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20220609053608_004_QRInfoAddTbl")]
    public class _004_QRInfoAddTbl : Migration
    {
        /// <summary>
        /// Queues the three CreateTable operations. None of the tables declares a foreign key, so
        /// their order here does not matter. Every string column has a maximum length. Columns
        /// marked nullable: false must be given a value on every insert, because none of them has a
        /// database default.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the first code/name pair (EKCDTOCANDIDATE1, EKNKTOCANDIDATE1) is NOT NULL. The
            // second and third pairs are nullable, so a row can hold one, two or three filled
            // pairs. Code columns allow 12 characters and name columns 100.
            migrationBuilder.CreateTable(
                name: "APPEKBUYMORECANDIDATE",
                columns: table => new
                {
                    EKCDORGFROM = table.Column<string>(maxLength: 12, nullable: false),
                    EKCDBUYMOREFROM = table.Column<string>(maxLength: 12, nullable: false),
                    EKCDTOCANDIDATE1 = table.Column<string>(maxLength: 12, nullable: false),
                    EKNKTOCANDIDATE1 = table.Column<string>(maxLength: 100, nullable: false),
                    EKCDTOCANDIDATE2 = table.Column<string>(maxLength: 12, nullable: true),
                    EKNKTOCANDIDATE2 = table.Column<string>(maxLength: 100, nullable: true),
                    EKCDTOCANDIDATE3 = table.Column<string>(maxLength: 12, nullable: true),
                    EKNKTOCANDIDATE3 = table.Column<string>(maxLength: 100, nullable: true),
                    UPDATETIME = table.Column<string>(maxLength: 14, nullable: false)
                },
                constraints: table =>
                {
                    // The key spans two columns, so one EKCDORGFROM value can appear in many rows
                    // as long as each has a different EKCDBUYMOREFROM. Inserting a repeated pair
                    // fails on this key rather than replacing the row.
                    table.PrimaryKey("PK_APPEKBUYMORECANDIDATE", x => new { x.EKCDORGFROM, x.EKCDBUYMOREFROM });
                });

            // Latitude and longitude are stored as single-precision float, and the three radius
            // columns as int. The four flag columns hold one character each. EKCDTEMPREPLACE is
            // nullable while its flag EKFLTEMPREPLACE is required, so a row can carry the flag
            // without a code. USEDATE allows 8 characters and UPDATETIME allows 14.
            migrationBuilder.CreateTable(
                name: "APPEKEKIQRINFO",
                columns: table => new
                {
                    EKCD = table.Column<string>(maxLength: 12, nullable: false),
                    EKLATITUDE = table.Column<float>(nullable: false),
                    EKLONGITUDE = table.Column<float>(nullable: false),
                    EKFLSELF = table.Column<string>(maxLength: 1, nullable: false),
                    EKRADIUSCHECKIN = table.Column<int>(nullable: false),
                    EKRADIUSCHECKOUT = table.Column<int>(nullable: false),
                    EKFLAUTOCHECKIN = table.Column<string>(maxLength: 1, nullable: false),
                    EKRADIUSGEOFENCE = table.Column<int>(nullable: false),
                    EKFLTEMPREPLACE = table.Column<string>(maxLength: 1, nullable: false),
                    EKCDTEMPREPLACE = table.Column<string>(maxLength: 12, nullable: true),
                    USEDATE = table.Column<string>(maxLength: 8, nullable: false),
                    UPDATETIME = table.Column<string>(maxLength: 14, nullable: false)
                },
                constraints: table =>
                {
                    // A single-column key means there is at most one row per EKCD value in this
                    // table.
                    table.PrimaryKey("PK_APPEKEKIQRINFO", x => x.EKCD);
                });

            // Only the three key columns are NOT NULL. The date, text and id columns are all
            // optional, so a row can exist with just its key filled in.
            migrationBuilder.CreateTable(
                name: "CHECKINOUTMANAGE",
                columns: table => new
                {
                    PNRREF = table.Column<string>(maxLength: 11, nullable: false),
                    EKCD = table.Column<string>(maxLength: 12, nullable: false),
                    HCKBN = table.Column<string>(maxLength: 1, nullable: false),
                    ARMDATE = table.Column<string>(maxLength: 14, nullable: true),
                    DATE = table.Column<string>(maxLength: 14, nullable: true),
                    ENDDATE = table.Column<string>(maxLength: 14, nullable: true),
                    TITLE = table.Column<string>(maxLength: 16, nullable: true),
                    MESSAGE = table.Column<string>(maxLength: 200, nullable: true),
                    IDENTIFICATIONID = table.Column<string>(maxLength: 24, nullable: true)
                },
                constraints: table =>
                {
                    // With the three-part key, the same PNRREF and EKCD pair can have several rows
                    // only if HCKBN differs. Because HCKBN holds one character, each such pair can
                    // have at most one row per distinct single-character HCKBN value.
                    table.PrimaryKey("PK_CHECKINOUTMANAGE", x => new { x.PNRREF, x.EKCD, x.HCKBN });
                });

            // MigrationBuilder only collects operations and the migrator runs them afterwards.
            // This log line is written once the three creates are queued, not once the tables
            // exist in the database.
            ConsoleLog.WriteLineOsv("2-35", "Up(MigrationBuilder migrationBuilder) : ", migrationBuilder);
        }

        /// <summary>
        /// Reverses Up by queuing drops of the same three tables. Any rows in them are lost. Since
        /// no foreign keys link them, the drop order is free. The dropped tables are the same
        /// three, so Up and Down stay symmetric.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "APPEKBUYMORECANDIDATE");

            migrationBuilder.DropTable(
                name: "APPEKEKIQRINFO");

            migrationBuilder.DropTable(
                name: "CHECKINOUTMANAGE");

            // As in Up, this logs after the drop operations are queued, before they are executed
            // against the database.
            ConsoleLog.WriteLineOsv("2-36", "Down(MigrationBuilder migrationBuilder) : ", migrationBuilder);
        }

        // ModelSnapshotを記載する
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The ProductVersion annotation is stored with the model snapshot EF builds from this
            // method.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Entities are named by their full type name as a string rather than by CLR type, so
            // this snapshot refers to each entity only by name. Each property is declared in CLR
            // casing and mapped to its upper-case column by HasColumnName. Key properties such as
            // Ekcdorgfrom carry no IsRequired, yet they are still non-null because EF treats key
            // properties as required.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekbuymorecandidate", b =>
                {
                    b.Property<string>("Ekcdorgfrom")
                        .HasMaxLength(12)
                        .HasColumnName("EKCDORGFROM");
                    b.Property<string>("Ekcdbuymorefrom")
                        .HasMaxLength(12)
                        .HasColumnName("EKCDBUYMOREFROM");
                    b.Property<string>("Ekcdtocandidate1")
                        .IsRequired()
                        .HasMaxLength(12)
                        .HasColumnName("EKCDTOCANDIDATE1");
                    b.Property<string>("Ekcdtocandidate2")
                        .HasMaxLength(12)
                        .HasColumnName("EKCDTOCANDIDATE2");
                    b.Property<string>("Ekcdtocandidate3")
                        .HasMaxLength(12)
                        .HasColumnName("EKCDTOCANDIDATE3");
                    b.Property<string>("Eknktocandidate1")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnName("EKNKTOCANDIDATE1");
                    b.Property<string>("Eknktocandidate2")
                        .HasMaxLength(100)
                        .HasColumnName("EKNKTOCANDIDATE2");
                    b.Property<string>("Eknktocandidate3")
                        .HasMaxLength(100)
                        .HasColumnName("EKNKTOCANDIDATE3");
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasMaxLength(14)
                        .HasColumnName("UPDATETIME");
                    // This key must match PK_APPEKBUYMORECANDIDATE in Up. If the two disagree, EF
                    // would see a difference between the snapshot and the created table and
                    // generate a change for it.
                    b.HasKey("Ekcdorgfrom", "Ekcdbuymorefrom");
                    b.ToTable("APPEKBUYMORECANDIDATE");
                });

            // APPEKEKIMST is described here but not created by this Up, because the target model
            // covers every entity in the model, not only the new ones. No max lengths are set on
            // its columns. Ekhyojijun is a non-nullable int, so it is required without IsRequired.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekimst", b =>
                {
                    b.Property<string>("Rtcd")
                        .HasColumnName("RTCD");
                    b.Property<string>("Ekcd")
                        .HasColumnName("EKCD");
                    b.Property<string>("Riyoukanoukubun")
                        .HasColumnName("RIYOUKANOUKUBUN");
                    b.Property<string>("Ekflen")
                        .HasColumnName("EKFLEN");
                    b.Property<string>("Ekflho")
                        .HasColumnName("EKFLHO");
                    b.Property<string>("Ekflks")
                        .HasColumnName("EKFLKS");
                    b.Property<string>("Ekflnn")
                        .HasColumnName("EKFLNN");
                    b.Property<string>("Ekflsk")
                        .HasColumnName("EKFLSK");
                    b.Property<string>("Ekflss")
                        .HasColumnName("EKFLSS");
                    b.Property<string>("Ekfltk")
                        .HasColumnName("EKFLTK");
                    b.Property<string>("Ekhryknm")
                        .HasColumnName("EKHRYKNM");
                    b.Property<int>("Ekhyojijun")
                        .HasColumnName("EKHYOJIJUN");
                    b.Property<string>("Eknk")
                        .HasColumnName("EKNK");
                    b.Property<string>("Eknkae")
                        .HasColumnName("EKNKAE");
                    b.Property<string>("Eknkeg")
                        .HasColumnName("EKNKEG");
                    b.Property<string>("Eknkhg")
                        .HasColumnName("EKNKHG");
                    b.Property<string>("Eknkzk")
                        .HasColumnName("EKNKZK");
                    b.Property<string>("Ekryknm")
                        .IsRequired()
                        .HasColumnName("EKRYKNM");
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");
                    // This three-part key lets one Ekcd value repeat across different Rtcd and
                    // Riyoukanoukubun combinations.
                    b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");
                    b.ToTable("APPEKEKIMST");
                });

            // Describes the table created second in Up. The lengths and nullability set here match
            // the column definitions there, except that Up has no counterpart to
            // ValueGeneratedOnAdd on Ekcd.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekiqrinfo", b =>
                {
                    b.Property<string>("Ekcd")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(12)
                        .HasColumnName("EKCD");
                    b.Property<string>("Ekcdtempreplace")
                        .HasMaxLength(12)
                        .HasColumnName("EKCDTEMPREPLACE");
                    b.Property<string>("Ekflautocheckin")
                        .IsRequired()
                        .HasMaxLength(1)
                        .HasColumnName("EKFLAUTOCHECKIN");
                    b.Property<string>("Ekflself")
                        .IsRequired()
                        .HasMaxLength(1)
                        .HasColumnName("EKFLSELF");
                    b.Property<string>("Ekfltempreplace")
                        .IsRequired()
                        .HasMaxLength(1)
                        .HasColumnName("EKFLTEMPREPLACE");
                    // These float and int properties are value types, so EF treats them as
                    // required even without IsRequired. That matches the nullable: false columns
                    // in Up.
                    b.Property<float>("Eklatitude")
                        .HasColumnName("EKLATITUDE");
                    b.Property<float>("Eklongitude")
                        .HasColumnName("EKLONGITUDE");
                    b.Property<int>("Ekradiuscheckin")
                        .HasColumnName("EKRADIUSCHECKIN");
                    b.Property<int>("Ekradiuscheckout")
                        .HasColumnName("EKRADIUSCHECKOUT");
                    b.Property<int>("Ekradiusgeofence")
                        .HasColumnName("EKRADIUSGEOFENCE");
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasMaxLength(14)
                        .HasColumnName("UPDATETIME");
                    b.Property<string>("Usedate")
                        .IsRequired()
                        .HasMaxLength(8)
                        .HasColumnName("USEDATE");
                    b.HasKey("Ekcd");
                    b.ToTable("APPEKEKIQRINFO");
                });

            // Yusendo is given an explicit column type string, "Integer IDENTITY(0)". EF passes
            // this text to the provider as written instead of choosing a type for the long
            // property itself.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrknysn", b =>
                {
                    b.Property<string>("Ekryknm2moji")
                        .HasColumnName("EKRYKNM2MOJI");
                    b.Property<string>("Updatetime")
                        .HasColumnName("UPDATETIME");
                    // Because the store type is set by hand, changing the property's CLR type
                    // alone would not change the column type recorded in the model.
                    b.Property<long>("Yusendo")
                        .HasColumnName("YUSENDO")
                        .HasColumnType("Integer IDENTITY(0)");
                    b.HasKey("Ekryknm2moji");
                    b.ToTable("APPEKRKNYSN");
                });

            // Hyojijun is a nullable long, so it is the one optional numeric column in this
            // entity. Shinflg, Updatetime and Zaiflg are required strings, and the other non-key
            // strings are optional.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrosen", b =>
                {
                    b.Property<string>("Rtcd")
                        .HasColumnName("RTCD");
                    b.Property<string>("Riyoukanoukubun")
                        .HasColumnName("RIYOUKANOUKUBUN");
                    b.Property<long?>("Hyojijun")
                        .HasColumnName("HYOJIJUN");
                    b.Property<string>("Jouirsncd")
                        .HasColumnName("JOUIRSNCD");
                    b.Property<string>("Kairsnflg")
                        .HasColumnName("KAIRSNFLG");
                    b.Property<string>("Rtnm")
                        .HasColumnName("RTNM");
                    b.Property<string>("Shinflg")
                        .IsRequired()
                        .HasColumnName("SHINFLG");
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");
                    b.Property<string>("Zaiflg")
                        .IsRequired()
                        .HasColumnName("ZAIFLG");
                    // The key pairs Rtcd with Riyoukanoukubun, so the same Rtcd can appear once
                    // for each Riyoukanoukubun value.
                    b.HasKey("Rtcd", "Riyoukanoukubun");
                    b.ToTable("APPEKROSEN");
                });

            // Describes the CHECKINOUTMANAGE table that Up creates. Only the three key properties
            // are non-null, and every other property has no IsRequired, matching the nullable
            // columns there.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Checkinoutmanage", b =>
                {
                    b.Property<string>("Pnrref")
                        .HasMaxLength(11)
                        .HasColumnName("PNRREF");
                    b.Property<string>("Ekcd")
                        .HasMaxLength(12)
                        .HasColumnName("EKCD");
                    b.Property<string>("Hckbn")
                        .HasMaxLength(1)
                        .HasColumnName("HCKBN");
                    b.Property<string>("ArmDate")
                        .HasMaxLength(14)
                        .HasColumnName("ARMDATE");
                    b.Property<string>("Date")
                        .HasMaxLength(14)
                        .HasColumnName("DATE");
                    b.Property<string>("Enddate")
                        .HasMaxLength(14)
                        .HasColumnName("ENDDATE");
                    // Identificationid has its own length limit in the model snapshot, separate
                    // from the one on the created column.
                    b.Property<string>("Identificationid")
                        .HasMaxLength(23)
                        .HasColumnName("IDENTIFICATIONID");
                    b.Property<string>("Message")
                        .HasMaxLength(200)
                        .HasColumnName("MESSAGE");
                    b.Property<string>("Title")
                        .HasMaxLength(16)
                        .HasColumnName("TITLE");
                    b.HasKey("Pnrref", "Ekcd", "Hckbn");
                    b.ToTable("CHECKINOUTMANAGE");
                });

            // Each flag has a SQL default given as a quoted literal, such as '0'. When an insert
            // leaves the property null, EF omits the column and the database stores the text '0'.
            // Kansankikubun gets '1' instead. ValueGeneratedOnAdd tells EF to read the stored
            // value back after the insert.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation", b =>
                {
                    b.Property<string>("Date")
                        .HasColumnName("DATE");
                    b.Property<string>("Daikaimetickethatsubaikanoukaishibiflag")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasColumnName("DAIKAIMETICKETHATSUBAIKANOUKAISHIBIFLAG");
                    b.Property<string>("Daiyakaiseibiflag")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasColumnName("DAIYAKAISEIBIFLAG");
                    b.Property<string>("Kansankikubun")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'1'")
                        .HasColumnName("KANSANKIKUBUN");
                    // Syukujitsuflag follows the same pattern: a new Daterelation row with only
                    // Date and Updatetime set gets '0' here from the database default.
                    b.Property<string>("Syukujitsuflag")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasColumnName("SYUKUJITSUFLAG");
                    b.Property<string>("Untinkaiteibiflag")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasColumnName("UNTINKAITEIBIFLAG");
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");
                    b.HasKey("Date");
                    b.ToTable("DATERELATION");
                });

            // The two display-name columns default to the quoted text '0' and are also IsRequired.
            // They stay non-null even when the caller does not supply them, because the database
            // fills them in on insert.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Kiwaridisp", b =>
                {
                    b.Property<string>("Kikakucd")
                        .HasMaxLength(3)
                        .HasColumnName("KIKAKUCD");
                    b.Property<string>("Kiwarikbn")
                        .HasMaxLength(2)
                        .HasColumnName("KIWARIKBN");
                    b.Property<string>("Kiwaridispname")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasColumnName("KIWARIDISPNAME");
                    b.Property<string>("Kiwaridispshortname")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasColumnName("KIWARIDISPSHORTNAME");
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");
                    // This default is the bare SQL literal 0 rather than '0', matching a numeric
                    // column. A new row with Waribikiritsugaku left null therefore stores 0 on
                    // insert.
                    b.Property<long?>("Waribikiritsugaku")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("0")
                        .HasColumnName("WARIBIKIRITSUGAKU");
                    // The key is Kikakucd, up to 3 characters, combined with Kiwarikbn, up to 2.
                    b.HasKey("Kikakucd", "Kiwarikbn");
                    b.ToTable("KIWARIDISP");
                });

            // Opmode alone is the key, so this table holds at most one saved row per Opmode value.
            // Saving the same mode again must update that row rather than insert a new one.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Lastsearchcond", b =>
                {
                    b.Property<string>("Opmode")
                        .HasColumnName("OPMODE");
                    b.Property<string>("Adultcnt")
                        .HasColumnName("ADULTCNT");
                    b.Property<string>("Arrivaleki")
                        .HasColumnName("ARRIVALEKI");
                    b.Property<string>("Arrivalekicd")
                        .HasColumnName("ARRIVALEKICD");
                    b.Property<string>("Changeflg")
                        .IsRequired()
                        .HasColumnName("CHANGEFLG");
                    b.Property<string>("Childcnt")
                        .HasColumnName("CHILDCNT");
                    b.Property<string>("Dakbn")
                        .IsRequired()
                        .HasColumnName("DAKBN");
                    b.Property<string>("Dakbnh")
                        .IsRequired()
                        .HasColumnName("DAKBNH");
                    b.Property<string>("Departeki")
                        .HasColumnName("DEPARTEKI");
                    b.Property<string>("Departekicd")
                        .HasColumnName("DEPARTEKICD");
                    b.Property<string>("Joshaday")
                        .HasColumnName("JOSHADAY");
                    b.Property<string>("Joshadayh")
                        .HasColumnName("JOSHADAYH");
                    b.Property<string>("Joshadaym")
                        .HasColumnName("JOSHADAYM");
                    b.Property<string>("Joshatime")
                        .HasColumnName("JOSHATIME");
                    b.Property<string>("Joshatimeh")
                        .HasColumnName("JOSHATIMEH");
                    b.Property<string>("Kansenflg")
                        .IsRequired()
                        .HasColumnName("KANSENFLG");
                    b.Property<string>("Keiyueki1")
                        .HasColumnName("KEIYUEKI1");
                    b.Property<string>("Keiyueki2")
                        .HasColumnName("KEIYUEKI2");
                    b.Property<string>("Keiyueki3")
                        .HasColumnName("KEIYUEKI3");
                    b.Property<string>("Keiyuekicd1")
                        .HasColumnName("KEIYUEKICD1");
                    b.Property<string>("Keiyuekicd2")
                        .HasColumnName("KEIYUEKICD2");
                    b.Property<string>("Keiyuekicd3")
                        .HasColumnName("KEIYUEKICD3");
                    b.Property<string>("Kosokukansenflg")
                        .IsRequired()
                        .HasColumnName("KOSOKUKANSENFLG");
                    // LocalJogaiFlg is required but defaults to '0' in the database. Inserts that
                    // leave it null still succeed and store '0'.
                    b.Property<string>("LocalJogaiFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasColumnName("LOCALJOGAIFLG");
                    b.Property<string>("Muryokbn")
                        .HasColumnName("MURYOKBN");
                    b.Property<string>("Ofukukbn")
                        .IsRequired()
                        .HasColumnName("OFUKUKBN");
                    b.Property<string>("Rosen")
                        .HasColumnName("ROSEN");
                    b.Property<string>("Rosencd")
                        .HasColumnName("ROSENCD");
                    b.Property<string>("Sopkbn")
                        .IsRequired()
                        .HasColumnName("SOPKBN");
                    b.Property<string>("Zairaiflg")
                        .IsRequired()
                        .HasColumnName("ZAIRAIFLG");
                    b.HasKey("Opmode");
                    b.ToTable("LASTSEARCHCOND");
                });

            // Unlike the others, this table keeps a mixed-case name. Rows are keyed by
            // NotificationInfoId (up to 40 characters) together with an int Recno, so one
            // notification id can hold several numbered rows.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.PushNoticeReadManage", b =>
                {
                    b.Property<string>("NotificationInfoId")
                        .HasMaxLength(40)
                        .HasColumnName("NOTIFICATIONINFOID");
                    b.Property<int>("Recno")
                        .HasColumnName("RECNO");
                    b.Property<string>("EndDate")
                        .IsRequired()
                        .HasMaxLength(8)
                        .HasColumnName("ENDDATE");
                    b.Property<string>("LastUpdateTime")
                        .IsRequired()
                        .HasMaxLength(14)
                        .HasColumnName("LASTUPDATETIME");
                    b.Property<string>("Message")
                        .IsRequired()
                        .HasMaxLength(1000)
                        .HasColumnName("MESSAGE");
                    b.Property<string>("NotificationInfoType")
                        .IsRequired()
                        .HasMaxLength(1)
                        .HasColumnName("NOTIFICATIONINFOTYPE");
                    // Parameter allows up to 8000 characters and Message up to 1000. Both are
                    // required, so an empty value must be an empty string rather than null.
                    b.Property<string>("Parameter")
                        .IsRequired()
                        .HasMaxLength(8000)
                        .HasColumnName("PARAMETER");
                    // ReadFlg defaults to '0' in the database. A new row inserted without it is
                    // stored with '0', and EF reads that value back.
                    b.Property<string>("ReadFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasMaxLength(1)
                        .HasColumnName("READFLG");
                    b.HasKey("NotificationInfoId", "Recno");
                    b.ToTable("PushNoticeReadManage");
                });

            // The Searchsbt and Ekcd key allows one row per pair. Searching the same pair again
            // cannot add a second history row; the existing row has to be updated instead, for
            // example its Searchtime.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Stationsearchhist", b =>
                {
                    b.Property<string>("Searchsbt")
                        .HasColumnName("SEARCHSBT");
                    b.Property<string>("Ekcd")
                        .HasColumnName("EKCD");
                    b.Property<string>("Eknm")
                        .IsRequired()
                        .HasColumnName("EKNM");
                    b.Property<string>("Searchtime")
                        .HasColumnName("SEARCHTIME");
                    b.HasKey("Searchsbt", "Ekcd");
                    b.ToTable("STATIONSEARCHHIST");
                });

            // Logs once the full target model has been described, using its own tag, distinct from
            // the Up and Down log lines.
            ConsoleLog.WriteLineOsv("2-39", "BuildTargetModel(ModelBuilder modelBuilder) : ", modelBuilder);
        }
    }
}
