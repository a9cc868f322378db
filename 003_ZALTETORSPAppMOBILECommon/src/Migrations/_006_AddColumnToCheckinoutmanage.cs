/*
 * An Entity Framework Core migration for SPAppMobaileDbContext that adds a one-character, nullable
 * GEOFLG column with SQL default 0 to the CHECKINOUTMANAGE table, and drops that column again on
 * rollback. Up and Down are exact inverses and name the same column and table, so applying and
 * then reverting leaves the schema as it was, but any values stored in GEOFLG are lost.
 * BuildTargetModel describes every entity as it stands once this migration is applied, and EF Core
 * compares later models against that snapshot. Each of the three overrides logs through
 * ConsoleLog.WriteLineOsv with its own code string once its work is declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to SPAppMobaileDbContext, so it is applied only
    /// for that context. The Migration attribute gives the id whose numeric prefix places it in
    /// order among the other migrations.
    /// </summary>
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20230213081915_006_AddColumnToCheckinoutmanage")]
    public class _006_AddColumnToCheckinoutmanage : Migration
    {
        /// <summary>
        /// Up
        /// </summary>
        /// <param name="migrationBuilder">MigrationBuilder</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Up only records operations on migrationBuilder, and the migrator turns them into SQL
            // afterwards. The default is the bare SQL literal 0, not the quoted '0' used for the
            // string flags elsewhere in the snapshot. It must stay identical to the
            // HasDefaultValueSql("0") on GeofenceFlg below, or the next scaffolded migration would
            // try to alter the column.
            migrationBuilder.AddColumn<string>(
                name: "GEOFLG",
                table: "CHECKINOUTMANAGE",
                maxLength: 1,
                nullable: true,
                defaultValueSql: "0");

            // Runs after the AddColumn operation has been queued but before any SQL is executed,
            // so this entry does not prove that the column exists yet.
            ConsoleLog.WriteLineOsv("2-47", "Up(MigrationBuilder migrationBuilder) : ", migrationBuilder, 17);
        }

        /// <summary>
        /// Down
        /// </summary>
        /// <param name="migrationBuilder">MigrationBuilder</param>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by name only. Dropping the column discards whatever GEOFLG held, and the
            // other CHECKINOUTMANAGE columns are left untouched.
            migrationBuilder.DropColumn(
                name: "GEOFLG",
                table: "CHECKINOUTMANAGE");

            // Same logging pattern as Up, with its own code "2-48" so rollbacks can be told apart
            // from applies in the log.
            ConsoleLog.WriteLineOsv("2-48", "Down(MigrationBuilder migrationBuilder) : ", migrationBuilder, 26);
        }

        /// <summary>
        /// BuildTargetModel
        /// </summary>
        /// <param name="modelBuilder">ModelBuilder</param>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The ProductVersion annotation records which EF Core build produced this snapshot. It
            // describes the tooling, not the database schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Entities are named by string rather than by CLR type, so the snapshot keeps the
            // model exactly as it stood when this migration was applied, even if the entity
            // classes change later. For each property the generic argument gives the CLR type,
            // HasColumnName gives the physical column and HasMaxLength gives the length limit.
            // IsRequired marks the column NOT NULL, and properties without it are nullable
            // strings.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekbuymorecandidate", b =>
            {
                b.Property<string>("Eknkorgfrom")
                    .HasColumnName("EKNKORGFROM")
                    .HasMaxLength(20);

                b.Property<string>("Ekcdbuymorefrom")
                    .HasColumnName("EKCDBUYMOREFROM")
                    .HasMaxLength(12);

                b.Property<string>("Ekcdtocandidate1")
                    .IsRequired()
                    .HasColumnName("EKCDTOCANDIDATE1")
                    .HasMaxLength(12);

                b.Property<string>("Ekcdtocandidate2")
                    .HasColumnName("EKCDTOCANDIDATE2")
                    .HasMaxLength(12);

                b.Property<string>("Ekcdtocandidate3")
                    .HasColumnName("EKCDTOCANDIDATE3")
                    .HasMaxLength(12);

                b.Property<string>("Eknktocandidate1")
                    .IsRequired()
                    .HasColumnName("EKNKTOCANDIDATE1")
                    .HasMaxLength(100);

                b.Property<string>("Eknktocandidate2")
                    .HasColumnName("EKNKTOCANDIDATE2")
                    .HasMaxLength(100);

                b.Property<string>("Eknktocandidate3")
                    .HasColumnName("EKNKTOCANDIDATE3")
                    .HasMaxLength(100);

                b.Property<string>("Updatetime")
                    .IsRequired()
                    .HasColumnName("UPDATETIME")
                    .HasMaxLength(14);

                // The composite key makes both Eknkorgfrom and Ekcdbuymorefrom required, even
                // though neither calls IsRequired. A row is therefore unique per pair of those
                // values.
                b.HasKey("Eknkorgfrom", "Ekcdbuymorefrom");

                b.ToTable("APPEKBUYMORECANDIDATE");                

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekimst", b =>
            {
                // None of the APPEKEKIMST properties declare a max length, so their string columns
                // are unbounded in the model.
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

                // Ekhyojijun is a non-nullable int, so the column cannot hold null even without
                // IsRequired.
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

                // Three-part key: the same Ekcd may appear under several Rtcd and Riyoukanoukubun
                // combinations, and each combination is a separate row.
                b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");

                b.ToTable("APPEKEKIMST");

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekiqrinfo", b =>
            {
                // Ekcd is the sole key of APPEKEKIQRINFO. ValueGeneratedOnAdd tells EF that the
                // value may be produced when the row is inserted.
                b.Property<string>("Ekcd")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("EKCD")
                    .HasMaxLength(12);

                b.Property<string>("Ekcdtempreplace")
                    .HasColumnName("EKCDTEMPREPLACE")
                    .HasMaxLength(12);

                b.Property<string>("Ekflautocheckin")
                    .IsRequired()
                    .HasColumnName("EKFLAUTOCHECKIN")
                    .HasMaxLength(1);
 
                b.Property<string>("Ekflself")
                    .IsRequired()
                    .HasColumnName("EKFLSELF")
                    .HasMaxLength(1);
 
                b.Property<string>("Ekfltempreplace")
                    .IsRequired()
                    .HasColumnName("EKFLTEMPREPLACE")
                    .HasMaxLength(1);

                // Latitude and longitude are stored as single-precision floats. The three radius
                // properties that follow are non-nullable ints.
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
                    .HasColumnName("UPDATETIME")
                    .HasMaxLength(14);

                // Usedate is limited to 8 characters, while Updatetime here is limited to 14.
                b.Property<string>("Usedate")
                    .IsRequired()
                    .HasColumnName("USEDATE")
                    .HasMaxLength(8);

                b.HasKey("Ekcd");

                b.ToTable("APPEKEKIQRINFO");

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrknysn", b =>
            {
                b.Property<string>("Ekryknm2moji")
                    .HasColumnName("EKRYKNM2MOJI");
 
                b.Property<string>("Updatetime")
                    .HasColumnName("UPDATETIME");

                // The store type string is passed through to the database verbatim rather than
                // derived from the long CLR type. Yusendo is not part of the key, which is
                // Ekryknm2moji alone.
                b.Property<long>("Yusendo")
                    .HasColumnType("Integer IDENTITY(0)")
                    .HasColumnName("YUSENDO");

                b.HasKey("Ekryknm2moji");

                b.ToTable("APPEKRKNYSN");

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrosen", b =>
            {
                b.Property<string>("Rtcd")
                    .HasColumnName("RTCD");

                b.Property<string>("Riyoukanoukubun")
                    .HasColumnName("RIYOUKANOUKUBUN");

                // Hyojijun is a nullable long, so rows may leave it empty. The string flags
                // Shinflg and Zaiflg are required.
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

                // Two-part key of Rtcd and Riyoukanoukubun, the same pair that also appears in the
                // APPEKEKIMST key.
                b.HasKey("Rtcd", "Riyoukanoukubun");

                b.ToTable("APPEKROSEN");

            });

            // The one entity this migration changes. Apart from GeofenceFlg, it matches the model
            // as it stood before GEOFLG was added.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Checkinoutmanage", b =>
            {
                // Pnrref, Ekcd and Hckbn form the key declared below, so they become required
                // despite having no IsRequired call.
                b.Property<string>("Pnrref")
                    .HasColumnName("PNRREF")
                    .HasMaxLength(11);

                b.Property<string>("Ekcd")
                    .HasColumnName("EKCD")
                    .HasMaxLength(12);

                b.Property<string>("Hckbn")
                    .HasColumnName("HCKBN")
                    .HasMaxLength(1);

                b.Property<string>("ArmDate")
                    .HasColumnName("ARMDATE")
                    .HasMaxLength(14);

                b.Property<string>("Date")
                    .HasColumnName("DATE")
                    .HasMaxLength(14);

                b.Property<string>("Enddate")
                    .HasColumnName("ENDDATE")
                    .HasMaxLength(14);

                // The CLR property GeofenceFlg maps to the GEOFLG column created in Up. Because of
                // ValueGeneratedOnAdd together with HasDefaultValueSql, EF leaves the column out
                // of an INSERT when the property holds its CLR default (null), and the database
                // then fills in 0. A value set explicitly on the entity is sent as given.
                b.Property<string>("GeofenceFlg")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("GEOFLG")
                    .HasDefaultValueSql("0")
                    .HasMaxLength(1);

                b.Property<string>("Identificationid")
                    .HasColumnName("IDENTIFICATIONID")
                    .HasMaxLength(23);

                b.Property<string>("Message")
                    .HasColumnName("MESSAGE")
                    .HasMaxLength(200);

                b.Property<string>("Title")
                    .HasColumnName("TITLE")
                    .HasMaxLength(16);

                // Three-part key: one row per combination of Pnrref, Ekcd and Hckbn. Inserting a
                // second row with the same three values conflicts with the existing row.
                b.HasKey("Pnrref", "Ekcd", "Hckbn");

                b.ToTable("CHECKINOUTMANAGE");

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation", b =>
            {
                b.Property<string>("Date")
                    .HasColumnName("DATE");

                // These flags use quoted string defaults. Every flag defaults to '0' except
                // Kansankikubun, which defaults to '1'. EF omits each of them on insert while the
                // property is null.
                b.Property<string>("Daikaimetickethatsubaikanoukaishibiflag")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("DAIKAIMETICKETHATSUBAIKANOUKAISHIBIFLAG")
                    .HasDefaultValueSql("'0'");

                b.Property<string>("Daiyakaiseibiflag")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("DAIYAKAISEIBIFLAG")
                    .HasDefaultValueSql("'0'");

                b.Property<string>("Kansankikubun")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("KANSANKIKUBUN")
                    .HasDefaultValueSql("'1'");

                b.Property<string>("Syukujitsuflag")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("SYUKUJITSUFLAG")
                    .HasDefaultValueSql("'0'");

                b.Property<string>("Untinkaiteibiflag")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("UNTINKAITEIBIFLAG")
                    .HasDefaultValueSql("'0'");

                b.Property<string>("Updatetime")
                    .IsRequired()
                    .HasColumnName("UPDATETIME");

                // Date alone is the key, so the table holds one row per Date value.
                b.HasKey("Date");

                b.ToTable("DATERELATION");

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Kiwaridisp", b =>
            {
                b.Property<string>("Kikakucd")
                    .HasColumnName("KIKAKUCD")
                    .HasMaxLength(3);

                b.Property<string>("Kiwarikbn")
                    .HasColumnName("KIWARIKBN")
                    .HasMaxLength(2);

                // Required together with a SQL default: the column is NOT NULL, and leaving the
                // property null on insert lets the database supply '0' instead of failing.
                b.Property<string>("Kiwaridispname")
                    .IsRequired()
                    .ValueGeneratedOnAdd()
                    .HasColumnName("KIWARIDISPNAME")
                    .HasDefaultValueSql("'0'");

                b.Property<string>("Kiwaridispshortname")
                    .IsRequired()
                    .ValueGeneratedOnAdd()
                    .HasColumnName("KIWARIDISPSHORTNAME")
                    .HasDefaultValueSql("'0'");

                b.Property<string>("Updatetime")
                    .IsRequired()
                    .HasColumnName("UPDATETIME");

                // Nullable long with an unquoted numeric default of 0, unlike the quoted defaults
                // on the string columns above it.
                b.Property<long?>("Waribikiritsugaku")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("WARIBIKIRITSUGAKU")
                    .HasDefaultValueSql("0");

                b.HasKey("Kikakucd", "Kiwarikbn");

                b.ToTable("KIWARIDISP");

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Lastsearchcond", b =>
            {
                // Opmode is the only key of LASTSEARCHCOND, so each Opmode value holds at most one
                // saved set of search conditions.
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

                // The only property here with a SQL default. Like Kiwaridispname, it is both
                // required and filled with '0' by the database when omitted on insert.
                b.Property<string>("LocalJogaiFlg")
                    .IsRequired()
                    .ValueGeneratedOnAdd()
                    .HasColumnName("LOCALJOGAIFLG")
                    .HasDefaultValueSql("'0'");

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

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.PushNoticeReadManage", b =>
            {
                // Key part one. NotificationInfoId and the int Recno together identify a row, so
                // the same notification id can appear with several Recno values.
                b.Property<string>("NotificationInfoId")
                    .HasColumnName("NOTIFICATIONINFOID")
                    .HasMaxLength(40);

                b.Property<int>("Recno")
                    .HasColumnName("RECNO");

                b.Property<string>("EndDate")
                    .IsRequired()
                    .HasColumnName("ENDDATE")
                    .HasMaxLength(8);

                b.Property<string>("LastUpdateTime")
                    .IsRequired()
                    .HasColumnName("LASTUPDATETIME")
                    .HasMaxLength(14);

                b.Property<string>("Message")
                    .IsRequired()
                    .HasColumnName("MESSAGE")
                    .HasMaxLength(1000);

                b.Property<string>("NotificationInfoType")
                    .IsRequired()
                    .HasColumnName("NOTIFICATIONINFOTYPE")
                    .HasMaxLength(1);
        
                // Parameter allows up to 8000 characters and Message up to 1000, the widest limits
                // in this model.
                b.Property<string>("Parameter")
                    .IsRequired()
                    .HasColumnName("PARAMETER")
                    .HasMaxLength(8000);

                // ReadFlg defaults to '0' in the database when the property is left null on
                // insert.
                b.Property<string>("ReadFlg")
                    .IsRequired()
                    .ValueGeneratedOnAdd()
                    .HasColumnName("READFLG")
                    .HasDefaultValueSql("'0'")
                    .HasMaxLength(1);

                b.HasKey("NotificationInfoId","Recno");

                // Unlike the other tables, this table name is in mixed case, and it has to be
                // matched exactly as written here.
                b.ToTable("PushNoticeReadManage");

            });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Stationsearchhist", b =>
            {
                // Searchsbt and Ekcd form the key, so each search type keeps one history row per
                // Ekcd. Eknm is required, while Searchtime may be null.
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

            // Logged only after every entity has been added to modelBuilder, so the logged builder
            // holds the complete target model.
            ConsoleLog.WriteLineOsv("2-51", "BuildTargetModel(ModelBuilder modelBuilder) : ", modelBuilder, 541);

        }
    }
}
