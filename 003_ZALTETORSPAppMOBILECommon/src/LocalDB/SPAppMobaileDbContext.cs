/*
 * EF Core context for the app's local SQLite file. Each instance connects to the path it was
 * given. OnModelCreating maps every table's properties by string name to upper-case columns, keys,
 * lengths, required flags and database defaults. LocalDataBase relies on the keys declared here to
 * find rows for upsert and delete, and on the table names for master-sync requests.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB
{
    /// <summary>
    /// ローカルDB（SQLite）のコンテキスト
    /// テーブル定義は Migrations のモデルスナップショットと同じ。
    /// </summary>
    public class SPAppMobaileDbContext : DbContext
    {
        //DBファイルのパス
        private readonly string _dbPath;

        /// <summary>
        /// Eleven tables are mapped. Seven are the master tables LocalDataBase checks; the other
        /// four are Checkinoutmanage, Lastsearchcond, PushNoticeReadManage and Stationsearchhist.
        /// </summary>
        public DbSet<Appekbuymorecandidate> Appekbuymorecandidate { get; set; }
        public DbSet<Appekekimst> Appekekimst { get; set; }
        public DbSet<Appekekiqrinfo> Appekekiqrinfo { get; set; }
        public DbSet<Appekrknysn> Appekrknysn { get; set; }
        public DbSet<Appekrosen> Appekrosen { get; set; }
        public DbSet<Checkinoutmanage> Checkinoutmanage { get; set; }
        public DbSet<Daterelation> Daterelation { get; set; }
        public DbSet<Kiwaridisp> Kiwaridisp { get; set; }
        public DbSet<Lastsearchcond> Lastsearchcond { get; set; }
        public DbSet<PushNoticeReadManage> PushNoticeReadManage { get; set; }
        public DbSet<Stationsearchhist> Stationsearchhist { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aDbPath">DBファイルのパス</param>
        public SPAppMobaileDbContext(string aDbPath)
        {
            // Only the path is stored here; the connection is configured in OnConfiguring when EF
            // first needs it.
            _dbPath = aDbPath;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The SQLite provider creates the file if it does not exist, and Migrate in
            // LocalDataBase then builds the tables.
            optionsBuilder.UseSqlite("Data Source=" + _dbPath);
            // マイグレーションは旧バージョンのツールで作られているため、モデル差分の警告は止める
            optionsBuilder.ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning));
        }

        /// <summary>
        /// Properties are named by string, so each name must match the entity class's property name
        /// exactly. HasColumnName sets the stored column, HasMaxLength sets the declared size
        /// (which SQLite does not enforce and EF does not check on save), and IsRequired makes the
        /// column NOT NULL.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The composite key is Eknkorgfrom plus Ekcdbuymorefrom. Candidate 1's code and name
            // are required, while candidates 2 and 3 may be null.
            modelBuilder.Entity<Appekbuymorecandidate>(b =>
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
                // Updatetime is required and at most 14 characters; MakeMasterDateCheck reads it
                // for LastUpdateTime.
                b.Property<string>("Updatetime")
                    .IsRequired()
                    .HasColumnName("UPDATETIME")
                    .HasMaxLength(14);
                b.HasKey("Eknkorgfrom", "Ekcdbuymorefrom");
                // Table names are upper case here, and GetTableName returns them as written for
                // master-sync requests.
                b.ToTable("APPEKBUYMORECANDIDATE");
            });

            // No lengths are set for this table, so its text columns have no declared size.
            modelBuilder.Entity<Appekekimst>(b =>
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
                // Ekhyojijun is a non-nullable int, the only numeric column in this table.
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
                // KeyValues passes key values to Find in this order: Rtcd, Ekcd, Riyoukanoukubun.
                b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");
                b.ToTable("APPEKEKIMST");
            });

            // This table has a single-column key, Ekcd, of at most 12 characters.
            modelBuilder.Entity<Appekekiqrinfo>(b =>
            {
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
                // Latitude and longitude are single-precision floats, stored as REAL in SQLite.
                b.Property<float>("Eklatitude")
                    .HasColumnName("EKLATITUDE");
                b.Property<float>("Eklongitude")
                    .HasColumnName("EKLONGITUDE");
                // The three radius values are non-nullable ints.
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
                // Usedate is required and at most 8 characters.
                b.Property<string>("Usedate")
                    .IsRequired()
                    .HasColumnName("USEDATE")
                    .HasMaxLength(8);
                b.HasKey("Ekcd");
                b.ToTable("APPEKEKIQRINFO");
            });

            // The key is Ekryknm2moji alone. Updatetime is not required here, so it may be null;
            // master sync filters out null values when taking the maximum.
            modelBuilder.Entity<Appekrknysn>(b =>
            {
                b.Property<string>("Ekryknm2moji")
                    .HasColumnName("EKRYKNM2MOJI");
                b.Property<string>("Updatetime")
                    .HasColumnName("UPDATETIME");
                // The column type text is passed to the schema exactly as written.
                b.Property<long>("Yusendo")
                    .HasColumnName("YUSENDO")
                    .HasColumnType("Integer IDENTITY(0)");
                b.HasKey("Ekryknm2moji");
                b.ToTable("APPEKRKNYSN");
            });

            // The key is Rtcd plus Riyoukanoukubun.
            modelBuilder.Entity<Appekrosen>(b =>
            {
                b.Property<string>("Rtcd")
                    .HasColumnName("RTCD");
                b.Property<string>("Riyoukanoukubun")
                    .HasColumnName("RIYOUKANOUKUBUN");
                // Hyojijun is a nullable long; the four flag columns below it are marked required.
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
                b.HasKey("Rtcd", "Riyoukanoukubun");
                b.ToTable("APPEKROSEN");
            });

            // The key is Pnrref, Ekcd and Hckbn. This table is not among the masters LocalDataBase
            // checks.
            modelBuilder.Entity<Checkinoutmanage>(b =>
            {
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
                // The property GeofenceFlg is stored in a column named GEOFLG. With a database
                // default and ValueGeneratedOnAdd, EF leaves a null value out of the INSERT, so
                // the database fills in its default.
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
                // Three-column key, in the order that Find receives the values.
                b.HasKey("Pnrref", "Ekcd", "Hckbn");
                b.ToTable("CHECKINOUTMANAGE");
            });

            // The key is the string Date.
            modelBuilder.Entity<Daterelation>(b =>
            {
                b.Property<string>("Date")
                    .HasColumnName("DATE");
                // Null flags on insert take their database defaults: '0' for these, except
                // Kansankikubun, which defaults to '1'.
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
                // There is one row per Date value, so a sync with the same Date updates the
                // existing row.
                b.HasKey("Date");
                b.ToTable("DATERELATION");
            });

            // The key is Kikakucd (at most 3 characters) plus Kiwarikbn (at most 2).
            modelBuilder.Entity<Kiwaridisp>(b =>
            {
                b.Property<string>("Kikakucd")
                    .HasColumnName("KIKAKUCD")
                    .HasMaxLength(3);
                b.Property<string>("Kiwarikbn")
                    .HasColumnName("KIWARIKBN")
                    .HasMaxLength(2);
                // Both display names are required, yet they also have a database default of '0',
                // which applies when the value is null on insert.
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
                // Waribikiritsugaku is a nullable long; null on insert becomes 0 from the database
                // default.
                b.Property<long?>("Waribikiritsugaku")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("WARIBIKIRITSUGAKU")
                    .HasDefaultValueSql("0");
                // Two-column key, with Kikakucd first.
                b.HasKey("Kikakucd", "Kiwarikbn");
                b.ToTable("KIWARIDISP");
            });

            // The key is Opmode alone, so there is one saved condition row per Opmode, and an
            // upsert replaces it.
            modelBuilder.Entity<Lastsearchcond>(b =>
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
                // Null on insert becomes '0' from the database default.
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
                // Single-column key; all other columns are plain text.
                b.HasKey("Opmode");
                b.ToTable("LASTSEARCHCOND");
            });

            // The key is NotificationInfoId (at most 40 characters) plus Recno.
            modelBuilder.Entity<PushNoticeReadManage>(b =>
            {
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
                b.Property<string>("Parameter")
                    .IsRequired()
                    .HasColumnName("PARAMETER")
                    .HasMaxLength(8000);
                // ReadFlg becomes '0' when null on insert, through the database default.
                b.Property<string>("ReadFlg")
                    .IsRequired()
                    .ValueGeneratedOnAdd()
                    .HasColumnName("READFLG")
                    .HasDefaultValueSql("'0'")
                    .HasMaxLength(1);
                b.HasKey("NotificationInfoId", "Recno");
                // This table name is mixed case, unlike the upper-case names of the other tables.
                b.ToTable("PushNoticeReadManage");
            });

            // The key is Searchsbt plus Ekcd, so there is one history row per pair.
            modelBuilder.Entity<Stationsearchhist>(b =>
            {
                b.Property<string>("Searchsbt")
                    .HasColumnName("SEARCHSBT");
                b.Property<string>("Ekcd")
                    .HasColumnName("EKCD");
                b.Property<string>("Eknm")
                    .IsRequired()
                    .HasColumnName("EKNM");
                // Searchtime is stored as plain text with no declared length.
                b.Property<string>("Searchtime")
                    .HasColumnName("SEARCHTIME");
                b.HasKey("Searchsbt", "Ekcd");
                b.ToTable("STATIONSEARCHHIST");
            });
        }
    }
}
