/*
 * Adds the required text column SOKIYOYAKUFLG to the APPEKROSEN table of the local database and
 * drops it again on rollback, as an Entity Framework Core migration. The EF Core migrations runner
 * calls Up when applying the migration and Down when reverting it, so Down has to undo exactly
 * what Up did. BuildTargetModel describes the entire entity model as it stands once this migration
 * is applied, covering every mapped table and not only APPEKROSEN. EF Core diffs that model
 * against a newer one to work out the operations of the following migration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    /// <summary>
    /// Binds the migration to SPAppMobaileDbContext. The id string in the Migration attribute is
    /// the key EF Core sorts by and writes into its migrations history table, so it must stay
    /// unchanged once the migration has been applied anywhere; a changed id looks like a new
    /// migration and Up would run a second time.
    /// </summary>
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20241126120811_007_1_AddcolumTraingroupnoAppkRosen")]
    public class _007_1_AddcolumTraingroupnoAppkRosen : Migration
    {
        /// <summary>
        /// Runs against the live schema, so it only adds the new column; every other table
        /// described in BuildTargetModel is left as earlier migrations built it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is declared NOT NULL, the database needs a value for rows that
            // already exist, and defaultValue supplies the empty string; a route row present
            // before the upgrade therefore reads back SOKIYOYAKUFLG as "" rather than null.
            migrationBuilder.AddColumn<string>(
                name: "SOKIYOYAKUFLG",
                table: "APPEKROSEN",
                nullable: false,
                defaultValue: "");
        }

        /// <summary>
        /// Reverses Up, so applying and then reverting this migration returns APPEKROSEN to its
        /// earlier column set.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards whatever flag values were stored in it; reapplying Up
            // afterwards refills existing rows with "" and not the previous values.
            migrationBuilder.DropColumn(
                name: "SOKIYOYAKUFLG",
                table: "APPEKROSEN");
        }

        /// <summary>
        /// The model here mirrors the entity configuration after this migration, so the property,
        /// key and table settings below must match the ones the context configures at runtime, or
        /// the next migration will pick up spurious differences.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version string the snapshot model was built against, as shown in
            // the annotation.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Entities are named by full type-name strings rather than typeof, so this snapshot
            // stays valid even if the CLR classes are later renamed or changed.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekbuymorecandidate", b =>
                {
                    b.Property<string>("Eknkorgfrom")
                        .HasColumnName("EKNKORGFROM")
                        .HasMaxLength(20);

                    b.Property<string>("Ekcdbuymorefrom")
                        .HasColumnName("EKCDBUYMOREFROM")
                        .HasMaxLength(12);

                    // Only the first candidate's code and name (60) are required; candidates 2 and
                    // 3 are optional and may be null.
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

                    // Composite key: each (Eknkorgfrom, Ekcdbuymorefrom) pair may appear once, and
                    // as key members both are implicitly required even without IsRequired.
                    b.HasKey("Eknkorgfrom", "Ekcdbuymorefrom");

                    b.ToTable("APPEKBUYMORECANDIDATE");
                });

            // None of these string properties sets HasMaxLength, so their column lengths are left
            // unbounded in the model, unlike the length-limited tables around it.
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

                    // An int is a non-nullable value type, so EKHYOJIJUN is required without
                    // needing IsRequired.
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

                    // The three-part key allows the same station code to appear once for each
                    // combination of RTCD and RIYOUKANOUKUBUN.
                    b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");

                    b.ToTable("APPEKEKIMST");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekiqrinfo", b =>
                {
                    // The key is marked as generated on add in the model, and its code length is
                    // capped at 12 like the other station-code columns.
                    b.Property<string>("Ekcd")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("EKCD")
                        .HasMaxLength(12);

                    b.Property<string>("Ekcdtempreplace")
                        .HasColumnName("EKCDTEMPREPLACE")
                        .HasMaxLength(12);

                    // The three EKFL* flags are single-character required strings, each capped at
                    // length 1.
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

                    // Latitude and longitude are stored as single-precision floats.
                    b.Property<float>("Eklatitude")
                        .HasColumnName("EKLATITUDE");

                    b.Property<float>("Eklongitude")
                        .HasColumnName("EKLONGITUDE");

                    // The three radius columns are non-nullable ints, so each row always carries a
                    // value for them.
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

                    // USEDATE allows 8 characters and UPDATETIME 14, the same lengths used by the
                    // date and timestamp columns of the other tables.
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

                    // The column type text is passed to the database exactly as written, and
                    // YUSENDO is not part of the key.
                    b.Property<long>("Yusendo")
                        .HasColumnName("YUSENDO")
                        .HasColumnType("Integer IDENTITY(0)");

                    // The key is the single column EKRYKNM2MOJI, so each value of it holds one
                    // row.
                    b.HasKey("Ekryknm2moji");

                    b.ToTable("APPEKRKNYSN");
                });

            // The table this migration changes; its definition below already includes the column
            // that Up adds.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrosen", b =>
                {
                    b.Property<string>("Rtcd")
                        .HasColumnName("RTCD");

                    b.Property<string>("Riyoukanoukubun")
                        .HasColumnName("RIYOUKANOUKUBUN");

                    // Nullable long, so HYOJIJUN may be left empty for a route.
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

                    // Matches the column added in Up: IsRequired corresponds to nullable: false
                    // there, and the column name must stay identical to the one in Up and Down.
                    b.Property<string>("SokiYoyakuFlg")
                        .IsRequired()
                        .HasColumnName("SOKIYOYAKUFLG");

                    // TRAINGROUPNO has no IsRequired, so it stays nullable.
                    b.Property<string>("Traingroupno")
                        .HasColumnName("TRAINGROUPNO");

                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");

                    b.Property<string>("Zaiflg")
                        .IsRequired()
                        .HasColumnName("ZAIFLG");

                    // A route is identified by its code together with RIYOUKANOUKUBUN, so one RTCD
                    // may have several rows.
                    b.HasKey("Rtcd", "Riyoukanoukubun");

                    b.ToTable("APPEKROSEN");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Checkinoutmanage", b =>
                {
                    // PNRREF allows at most 11 characters, EKCD 12 and HCKBN 1; together these
                    // three form the key set at 310.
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

                    // The property name differs from its column: LINQ queries use GeofenceFlg,
                    // while SQL sees GEOFLG. With ValueGeneratedOnAdd, an insert that leaves it
                    // null omits the column, so the database default expression 0 fills it in.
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

                    // One check-in/out record exists per reference, station and HCKBN value.
                    b.HasKey("Pnrref", "Ekcd", "Hckbn");

                    b.ToTable("CHECKINOUTMANAGE");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation", b =>
                {
                    b.Property<string>("Date")
                        .HasColumnName("DATE");

                    // Each flag in this table follows the same pattern: when an insert leaves it
                    // null, EF omits the column and the database stores the default.
                    b.Property<string>("Daikaimetickethatsubaikanoukaishibiflag")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("DAIKAIMETICKETHATSUBAIKANOUKAISHIBIFLAG")
                        .HasDefaultValueSql("'0'");

                    b.Property<string>("Daiyakaiseibiflag")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("DAIYAKAISEIBIFLAG")
                        .HasDefaultValueSql("'0'");

                    // This is the only flag here whose default is '1' rather than '0'.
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

                    // One row per DATE value.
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

                    // Required, yet defaulted by the database: an insert with a null name stores
                    // '0' instead of failing.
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

                    // Nullable long with a database default. Because EF omits a value-generated
                    // property that still holds its CLR default, an insert with null stores 0, so
                    // null cannot be written by an ordinary insert.
                    b.Property<long?>("Waribikiritsugaku")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("WARIBIKIRITSUGAKU")
                        .HasDefaultValueSql("0");

                    // Keyed by the pair KIKAKUCD (at most 3 characters) and KIWARIKBN (at most 2).
                    b.HasKey("Kikakucd", "Kiwarikbn");

                    b.ToTable("KIWARIDISP");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Lastsearchcond", b =>
                {
                    // OPMODE is the sole key, so the table keeps at most one saved search
                    // condition per mode and a new save for the same mode has to update that row.
                    b.Property<string>("Opmode")
                        .HasColumnName("OPMODE");

                    b.Property<string>("Adultcnt")
                        .HasColumnName("ADULTCNT");

                    b.Property<string>("Arrivaleki")
                        .HasColumnName("ARRIVALEKI");

                    b.Property<string>("Arrivalekicd")
                        .HasColumnName("ARRIVALEKICD");

                    // The flag columns CHANGEFLG, KANSENFLG, KOSOKUKANSENFLG, ZAIRAIFLG and the
                    // DAKBN, OFUKUKBN and SOPKBN columns are required; the station, route and date
                    // fields are optional.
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

                    // Up to three intermediate stations are held as numbered name/code column
                    // pairs.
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

                    // Like the defaulted flags above, an insert that leaves it null gets '0' from
                    // the database.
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
                    // Together with RECNO, this forms the key at 539, so one notification id can
                    // hold several numbered records.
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

                    // PARAMETER is required and allows up to 8000 characters, the largest limit in
                    // this model; MESSAGE allows 1000.
                    b.Property<string>("Parameter")
                        .IsRequired()
                        .HasColumnName("PARAMETER")
                        .HasMaxLength(8000);

                    // ReadFlg starts as '0' when an insert leaves it unset.
                    b.Property<string>("ReadFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("READFLG")
                        .HasMaxLength(1)
                        .HasDefaultValueSql("'0'");

                    b.HasKey("NotificationInfoId", "Recno");

                    // This table name is mixed case, unlike the upper-case names of the other
                    // tables, and is used exactly as given.
                    b.ToTable("PushNoticeReadManage");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Stationsearchhist", b =>
                {
                    // The pair SEARCHSBT and EKCD forms the key (559), so each station appears
                    // once per search type, and repeating a search must update the existing row.
                    b.Property<string>("Searchsbt")
                        .HasColumnName("SEARCHSBT");

                    b.Property<string>("Ekcd")
                        .HasColumnName("EKCD");

                    // EKNM is required, while SEARCHTIME may be null.
                    b.Property<string>("Eknm")
                        .IsRequired()
                        .HasColumnName("EKNM");

                    b.Property<string>("Searchtime")
                        .HasColumnName("SEARCHTIME");

                    b.HasKey("Searchsbt", "Ekcd");

                    // The last table in the model, after which the obsolete-member warnings are
                    // enabled again.
                    b.ToTable("STATIONSEARCHHIST");
                });
#pragma warning restore 612, 618
        }
    }
}
