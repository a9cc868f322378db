/*
 * Describes, in Entity Framework Core's model-snapshot form, the local tables that
 * SPAppMobaileDbContext maps: each table's columns, lengths, required flags, database defaults and
 * keys. The migrations tooling runs BuildModel to rebuild this model and compares it with the
 * context's current model to work out the next migration, so this snapshot has to match the schema
 * produced by the latest migration. Each entity is declared by its type name as a string in its
 * own Entity block, which ends with its key and table name. No relationships between the tables
 * are declared, and BuildModel finishes with a log call.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    /// <summary>
    /// The attribute ties this snapshot to SPAppMobaileDbContext, which is how the tooling knows
    /// which context's model to compare it with. The class has no access modifier, so it is
    /// internal to its assembly.
    /// </summary>
    [DbContext(typeof(SPAppMobaileDbContext))]
    class SPAppMobaileDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// The tooling calls this override and reads the resulting model. Nothing in the
        /// application depends on the order of the entity blocks.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Stores the EF Core version that produced this snapshot as a model annotation. It is
            // metadata and changes no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Entities are named by full type-name strings rather than CLR types, so the snapshot
            // does not depend on the entity classes. These names must match the context's entity
            // names, or the tooling sees a dropped table and a new one.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekbuymorecandidate", b =>
                {
                    // Each property maps a CLR property name to an upper-case column name.
                    // HasMaxLength records a length in the model for generated column types; EF
                    // Core does not check it when saving.
                    b.Property<string>("Eknkorgfrom")
                        .HasColumnName("EKNKORGFROM")
                        .HasMaxLength(20);

                    b.Property<string>("Ekcdbuymorefrom")
                        .HasColumnName("EKCDBUYMOREFROM")
                        .HasMaxLength(12);

                    // IsRequired makes the column non-nullable. Ekcdtocandidate2 and 3 have no
                    // IsRequired, so only the first candidate must be present.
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

                    // Composite key: each pair of Eknkorgfrom and Ekcdbuymorefrom appears at most
                    // once. Key properties are non-nullable even though neither one calls
                    // IsRequired.
                    b.HasKey("Eknkorgfrom", "Ekcdbuymorefrom");

                    b.ToTable("APPEKBUYMORECANDIDATE");
                });

            // None of these columns has a max length, unlike APPEKBUYMORECANDIDATE, so the model
            // sets no length limit for them.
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

                    // A non-nullable int is a required column by nature of its type, with no
                    // IsRequired call, and an unset value is stored as 0.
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

                    // Three-part key: the same Ekcd can appear once for each combination of Rtcd
                    // and Riyoukanoukubun.
                    b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");

                    b.ToTable("APPEKEKIMST");
                });

            // Single-table entity keyed by Ekcd alone, so each Ekcd has at most one row here.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekiqrinfo", b =>
                {
                    // The key is marked ValueGeneratedOnAdd, but no default SQL is configured for
                    // it in this block.
                    b.Property<string>("Ekcd")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("EKCD")
                        .HasMaxLength(12);

                    b.Property<string>("Ekcdtempreplace")
                        .HasColumnName("EKCDTEMPREPLACE")
                        .HasMaxLength(12);

                    // These three single-character flags are each required and limited to length
                    // 1. Only the Ekcdtempreplace column next to them is optional.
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

                    // Latitude and longitude are single-precision floats, and the three radius
                    // columns below are plain ints. All five are non-nullable value types, so
                    // every row has them.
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

                    b.Property<string>("Usedate")
                        .IsRequired()
                        .HasColumnName("USEDATE")
                        .HasMaxLength(8);

                    // Single-column key, so inserting a second row with an existing Ekcd fails
                    // instead of adding a row.
                    b.HasKey("Ekcd");

                    b.ToTable("APPEKEKIQRINFO");
                });

            // Keyed by the text column Ekryknm2moji, with Yusendo as a non-key long column.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrknysn", b =>
                {
                    b.Property<string>("Ekryknm2moji")
                        .HasColumnName("EKRYKNM2MOJI");

                    b.Property<string>("Updatetime")
                        .HasColumnName("UPDATETIME");

                    // HasColumnType puts this exact type text into generated DDL in place of the
                    // provider's default mapping for long. A change to this text appears in the
                    // next migration as a column alteration.
                    b.Property<long>("Yusendo")
                        .HasColumnName("YUSENDO")
                        .HasColumnType("Integer IDENTITY(0)");

                    b.HasKey("Ekryknm2moji");

                    b.ToTable("APPEKRKNYSN");
                });

            // Both key parts are strings, and HYOJIJUN is a nullable long, so rows may omit it.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrosen", b =>
                {
                    b.Property<string>("Rtcd")
                        .HasColumnName("RTCD");

                    b.Property<string>("Riyoukanoukubun")
                        .HasColumnName("RIYOUKANOUKUBUN");

                    // long? allows null, unlike the non-nullable int Ekhyojijun in APPEKEKIMST.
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

                    b.Property<string>("Sokiyoyakuflg")
                        .IsRequired()
                        .HasColumnName("SOKIYOYAKUFLG");

                    b.Property<string>("Traingroupno")
                        .HasColumnName("TRAINGROUPNO");

                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");

                    b.Property<string>("Zaiflg")
                        .IsRequired()
                        .HasColumnName("ZAIFLG");

                    // Two-part key: each Rtcd can have one row for each Riyoukanoukubun value.
                    b.HasKey("Rtcd", "Riyoukanoukubun");

                    b.ToTable("APPEKROSEN");
                });

            // This table has a three-part key and ends with lengths on every column.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Checkinoutmanage", b =>
                {
                    b.Property<string>("Pnrref")
                        .HasColumnName("PNRREF")
                        .HasMaxLength(11);

                    b.Property<string>("Ekcd")
                        .HasColumnName("EKCD")
                        .HasMaxLength(12);

                    // Hckbn is a single character and the third part of the key, so one Pnrref and
                    // Ekcd pair can have several rows that differ only in Hckbn.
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

                    // The property name GeofenceFlg differs from its column name GEOFLG, so raw
                    // SQL must use GEOFLG. When the value is null at insert, EF omits the column
                    // and the database default, given here unquoted, fills it.
                    b.Property<string>("GeofenceFlg")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("GEOFLG")
                        .HasDefaultValueSql("0")
                        .HasMaxLength(1);

                    b.Property<string>("Identificationid")
                        .HasColumnName("IDENTIFICATIONID")
                        .HasMaxLength(24);

                    b.Property<string>("Message")
                        .HasColumnName("MESSAGE")
                        .HasMaxLength(200);

                    b.Property<string>("Title")
                        .HasColumnName("TITLE")
                        .HasMaxLength(16);

                    // Key order is Pnrref, Ekcd, Hckbn. That order sets the key's column order in
                    // the generated schema.
                    b.HasKey("Pnrref", "Ekcd", "Hckbn");

                    b.ToTable("CHECKINOUTMANAGE");
                });

            // Keyed by the DATE text column, so there is one row for each distinct Date value.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation", b =>
                {
                    b.Property<string>("Date")
                        .HasColumnName("DATE");

                    // ValueGeneratedOnAdd plus HasDefaultValueSql means a null property at insert
                    // is left out of the INSERT, and the database stores the quoted default
                    // instead.
                    b.Property<string>("Daikaimetickethatsubaikanoukaishibiflag")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("DAIKAIMETICKETHATSUBAIKANOUKAISHIBIFLAG")
                        .HasDefaultValueSql("'0'");

                    b.Property<string>("Daiyakaiseibiflag")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("DAIYAKAISEIBIFLAG")
                        .HasDefaultValueSql("'0'");

                    // Same pattern as the flag columns, except that its database default is '1'
                    // rather than '0'.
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

                    // Date is both key and data, so changing a row's date means deleting it and
                    // inserting a new row.
                    b.HasKey("Date");

                    b.ToTable("DATERELATION");
                });

            // Two short codes of length 3 and 2 form the key.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Kiwaridisp", b =>
                {
                    b.Property<string>("Kikakucd")
                        .HasColumnName("KIKAKUCD")
                        .HasMaxLength(3);

                    b.Property<string>("Kiwarikbn")
                        .HasColumnName("KIWARIKBN")
                        .HasMaxLength(2);

                    // The column is required, but a null value at insert is still accepted from
                    // EF. EF omits the column, and the database default fills it.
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

                    // With a nullable long and a default of 0, a null in the property is omitted
                    // on insert and becomes 0. An explicit null therefore cannot be written here
                    // through an insert.
                    b.Property<long?>("Waribikiritsugaku")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("WARIBIKIRITSUGAKU")
                        .HasDefaultValueSql("0");

                    // The key is Kikakucd plus Kiwarikbn.
                    b.HasKey("Kikakucd", "Kiwarikbn");

                    b.ToTable("KIWARIDISP");
                });

            // Keyed by Opmode alone, so this table holds at most one saved condition for each
            // Opmode value.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Lastsearchcond", b =>
                {
                    b.Property<string>("Opmode")
                        .HasColumnName("OPMODE");

                    // Counts, dates and times in this table are all stored as text columns with no
                    // length limit.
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

                    // LocalJogaiFlg is the only column in this table with a database default. A
                    // null at insert becomes '0', while the other required flags must be set by
                    // the caller.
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

                    // With the key on Opmode alone, saving a new condition for an existing Opmode
                    // must update that row, because a second insert violates the key.
                    b.HasKey("Opmode");

                    b.ToTable("LASTSEARCHCOND");
                });

            // Every column in this table has an explicit max length, and all the non-key columns
            // are required.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.PushNoticeReadManage", b =>
                {
                    b.Property<string>("NotificationInfoId")
                        .HasColumnName("NOTIFICATIONINFOID")
                        .HasMaxLength(40);

                    // Recno is an int and part of the key, so one NotificationInfoId can have many
                    // rows that differ by Recno.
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

                    // The largest limit in this model, 8000, is for PARAMETER, and MESSAGE allows
                    // 1000.
                    b.Property<string>("Parameter")
                        .IsRequired()
                        .HasColumnName("PARAMETER")
                        .HasMaxLength(8000);

                    // A new row with a null ReadFlg gets the database default '0'. Code that
                    // changes the flag does so with an update.
                    b.Property<string>("ReadFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("READFLG")
                        .HasDefaultValueSql("'0'")
                        .HasMaxLength(1);

                    // Two-part key of the notification id and its record number.
                    b.HasKey("NotificationInfoId", "Recno");

                    // This table name is in mixed case, unlike the upper-case names used for every
                    // other table here.
                    b.ToTable("PushNoticeReadManage");
                });

            // Two-part key on search type and station code, so a station appears at most once for
            // each search type.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Stationsearchhist", b =>
                {
                    b.Property<string>("Searchsbt")
                        .HasColumnName("SEARCHSBT");

                    b.Property<string>("Ekcd")
                        .HasColumnName("EKCD");

                    b.Property<string>("Eknm")
                        .IsRequired()
                        .HasColumnName("EKNM");

                    // SEARCHTIME is optional text and not part of the key.
                    b.Property<string>("Searchtime")
                        .HasColumnName("SEARCHTIME");

                    // Re-inserting the same Searchsbt and Ekcd pair violates this key, so a
                    // repeated entry has to replace or update the existing row.
                    b.HasKey("Searchsbt", "Ekcd");

                    b.ToTable("STATIONSEARCHHIST");
                });
#pragma warning restore 612, 618

            // Runs after every entity is declared and passes the builder as the generic data
            // argument. Because ConsoleLog's method bodies are empty, this call has no effect on
            // the model or on output.
            ConsoleLog.WriteLineOsv("2-54", "BuildTargetModel(ModelBuilder modelBuilder) : ", modelBuilder);
        }
    }
}
