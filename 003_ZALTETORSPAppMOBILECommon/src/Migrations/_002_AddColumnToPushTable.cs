/*
 * Rebuilds the local push-notice table so that its primary key is the notice ID together with a
 * record number, and records the whole database model as it stands afterwards. Up and Down both
 * run four steps: build a replacement table with the composite key, copy the existing rows into
 * it, drop the old table, and give the replacement the old name. These steps must run in that
 * order, because the copy needs both tables and the rename needs the old name to be free.
 * BuildTargetModel describes the mapped tables by entity name and column, and its
 * PushNoticeReadManage entry carries the same composite key and column limits that Up creates.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    /// <summary>
    /// The context attribute ties this migration to SPAppMobaileDbContext. EF Core applies
    /// migrations in ordinal order of the id given in the Migration attribute, so the id's leading
    /// stamp decides where this one runs relative to the others.
    /// </summary>
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20210108112046_002_AddColumnToPushTable")]
    public class _002_AddColumnToPushTable : Migration
    {
        /// <summary>
        /// Operations are only recorded on migrationBuilder here, and EF Core runs them in the
        /// order they were added after Up returns. Each later step can therefore rely on the
        /// effects of the earlier ones.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The replacement is built under a temporary name because the old table still holds
            // the rows, and its name stays taken until the drop below.
            migrationBuilder.CreateTable(
                name: "PushNoticeReadManageTemp",
                columns: table => new
                {
                    NOTIFICATIONINFOID = table.Column<string>(maxLength: 40, nullable: false),
                    RECNO = table.Column<int>(nullable: false),
                    MESSAGE = table.Column<string>(maxLength: 1000, nullable: false),
                    PARAMETER = table.Column<string>(maxLength: 8000, nullable: false),
                    ENDDATE = table.Column<string>(maxLength: 8, nullable: false),
                    NOTIFICATIONINFOTYPE = table.Column<string>(maxLength: 1, nullable: false),
                    READFLG = table.Column<string>(maxLength: 1, nullable: false, defaultValueSql: "'0'"),
                    LASTUPDATETIME = table.Column<string>(maxLength: 14, nullable: false)
                },
                constraints: table =>
                {
                    // The key gets the name it should carry under the final table name, so it
                    // still fits after the rename. With RECNO in the key, one NOTIFICATIONINFOID
                    // may have several rows, for example ("A", 0) and ("A", 1), but a second ("A",
                    // 0) is refused.
                    table.PrimaryKey("PK_PushNoticeReadManage", x => new { x.NOTIFICATIONINFOID, x.RECNO });
                });

            // The stored notices and their read flags are copied before the old table is dropped;
            // a row of the old table, keyed by its ID alone, becomes the notice's record 0.
            migrationBuilder.Sql("INSERT INTO PushNoticeReadManageTemp (NOTIFICATIONINFOID, RECNO, MESSAGE, PARAMETER, ENDDATE, NOTIFICATIONINFOTYPE, READFLG, LASTUPDATETIME) " +
                                 "SELECT NOTIFICATIONINFOID, 0, MESSAGE, PARAMETER, ENDDATE, NOTIFICATIONINFOTYPE, READFLG, LASTUPDATETIME FROM PushNoticeReadManage");
            // The old table is dropped only after the INSERT above has copied its rows; swapping
            // these two steps would lose the stored notices and their read flags.
            migrationBuilder.DropTable(
                name: "PushNoticeReadManage");

            // The rename can only follow the drop, since until then the target name still belongs
            // to the old table.
            migrationBuilder.RenameTable(
                name: "PushNoticeReadManageTemp",
                newName: "PushNoticeReadManage");
            // Because the operations run after Up returns, this log line is written when the steps
            // are recorded, not after they have been applied to the database.
            ConsoleLog.WriteLineOsv("2-23", "Up(MigrationBuilder migrationBuilder) : ", migrationBuilder);
        }
        /// <summary>
        /// Down repeats Up step for step, so reverting keeps the rows and leaves the same columns and
        /// key as Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            #region (2-24)テーブル作り直し
            // The same temporary table as in Up is built here, and the copy below includes RECNO,
            // so rows keep their record numbers on the way back.
            migrationBuilder.CreateTable(
                name: "PushNoticeReadManageTemp",
                columns: table => new
                {
                    NOTIFICATIONINFOID = table.Column<string>(maxLength: 40, nullable: false),
                    RECNO = table.Column<int>(nullable: false),
                    MESSAGE = table.Column<string>(maxLength: 1000, nullable: false),
                    PARAMETER = table.Column<string>(maxLength: 8000, nullable: false),
                    ENDDATE = table.Column<string>(maxLength: 8, nullable: false),
                    NOTIFICATIONINFOTYPE = table.Column<string>(maxLength: 1, nullable: false),
                    READFLG = table.Column<string>(maxLength: 1, nullable: false, defaultValueSql: "'0'"),
                    LASTUPDATETIME = table.Column<string>(maxLength: 14, nullable: false)
                },
                constraints: table =>
                {
                    // The key name and columns are identical to Up's replacement table, which is
                    // what lets the copy below move each row unchanged.
                    table.PrimaryKey("PK_PushNoticeReadManage", x => new { x.NOTIFICATIONINFOID, x.RECNO });
                });

            // As in Up, the rows are copied before the old table is dropped.
            migrationBuilder.Sql("INSERT INTO PushNoticeReadManageTemp SELECT NOTIFICATIONINFOID, RECNO, MESSAGE, PARAMETER, ENDDATE, NOTIFICATIONINFOTYPE, READFLG, LASTUPDATETIME FROM PushNoticeReadManage");
            // The INSERT just above names no target columns, so values go in by position; it
            // depends on its SELECT list following the column order declared in the CreateTable
            // call above. Reordering either one would put values into the wrong columns. As in Up,
            // the drop must come after that copy.
            migrationBuilder.DropTable(
                name: "PushNoticeReadManage");

            // The rename must follow the drop, because until then the name still belongs to the
            // table being replaced.
            migrationBuilder.RenameTable(
                name: "PushNoticeReadManageTemp",
                newName: "PushNoticeReadManage");
            // As in Up, this log line is written while the operations are being recorded, before
            // any of them reach the database.
            ConsoleLog.WriteLineOsv("2-24", "Down(MigrationBuilder migrationBuilder) : ", migrationBuilder);
            #endregion
        }
        /// <summary>
        /// Describes the model as it is after this migration, naming entity types by string so it
        /// does not depend on the current entity classes. EF Core reads it as the model state this
        /// migration leaves behind; it creates no tables itself.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The annotation records which EF Core build produced this model and does not change
            // any table.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // String properties without IsRequired map to nullable columns, but the three key
            // properties are required anyway, because EF Core never allows null in a primary key.
            // A row is identified by RTCD, EKCD and RIYOUKANOUKUBUN together.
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

                    // EKRYKNM and UPDATETIME are the only non-key string columns here that refuse
                    // null. EKHYOJIJUN is an int, so it is non-nullable without the call.
                    b.Property<string>("Ekryknm")
                        .IsRequired()
                        .HasColumnName("EKRYKNM");

                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");

                    b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");

                    b.ToTable("APPEKEKIMST");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrknysn", b =>
                {
                    b.Property<string>("Ekryknm2moji")
                        .HasColumnName("EKRYKNM2MOJI");

                    b.Property<string>("Updatetime")
                        .HasColumnName("UPDATETIME");

                    // The column type text is written into the table definition as given, rather
                    // than derived from long. YUSENDO is not part of the key, which is
                    // EKRYKNM2MOJI alone.
                    b.Property<long>("Yusendo")
                        .HasColumnName("YUSENDO")
                        .HasColumnType("Integer IDENTITY(0)");

                    b.HasKey("Ekryknm2moji");

                    b.ToTable("APPEKRKNYSN");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrosen", b =>
                {
                    b.Property<string>("Rtcd")
                        .HasColumnName("RTCD");

                    b.Property<string>("Riyoukanoukubun")
                        .HasColumnName("RIYOUKANOUKUBUN");

                    // Hyojijun is long?, so unlike the int ordering column in APPEKEKIMST it may
                    // be null.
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

                    // RTCD and RIYOUKANOUKUBUN together identify a row, so the same RTCD may
                    // appear once per RIYOUKANOUKUBUN value.
                    b.HasKey("Rtcd", "Riyoukanoukubun");

                    b.ToTable("APPEKROSEN");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation", b =>
                {
                    b.Property<string>("Date")
                        .HasColumnName("DATE");

                    // ValueGeneratedOnAdd with a SQL default makes EF Core leave the column out of
                    // an INSERT while the property still holds null, so the database fills it in.
                    // A new DATERELATION row with only DATE and UPDATETIME set gets '0' in the
                    // four flag columns and '1' in KANSANKIKUBUN.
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

                    b.HasKey("Date");

                    b.ToTable("DATERELATION");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Kiwaridisp", b =>
                {
                    // The two key columns have length limits of 3 and 2; the other string columns
                    // in this entity carry none.
                    b.Property<string>("Kikakucd")
                        .HasColumnName("KIKAKUCD")
                        .HasMaxLength(3);

                    b.Property<string>("Kiwarikbn")
                        .HasColumnName("KIWARIKBN")
                        .HasMaxLength(2);

                    // This column is both required and defaulted: an insert through EF Core that
                    // leaves the name null stores '0' instead of failing. KIWARIDISPSHORTNAME
                    // below behaves the same way.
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

                    // WARIBIKIRITSUGAKU is nullable yet defaulted to 0, so an insert through EF
                    // Core that leaves it null stores 0.
                    b.Property<long?>("Waribikiritsugaku")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("WARIBIKIRITSUGAKU")
                        .HasDefaultValueSql("0");

                    b.HasKey("Kikakucd", "Kiwarikbn");

                    b.ToTable("KIWARIDISP");
                });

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

                    // The table is keyed by OPMODE alone, so it holds at most one saved condition
                    // per OPMODE value, and saving again for the same value needs an update rather
                    // than an insert.
                    b.HasKey("Opmode");

                    b.ToTable("LASTSEARCHCOND");
                });

            // This entry must agree with what Up creates: the key is NotificationInfoId plus
            // Recno, with the same length limits. A mismatch would leave EF Core's model out of
            // step with the real table.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.PushNoticeReadManage", b =>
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

                    // READFLG defaults to '0' both here and in the table. The copies made in Up
                    // and Down take READFLG from the old rows, so the default only applies to
                    // later inserts that leave it out.
                    b.Property<string>("ReadFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("READFLG")
                        .HasMaxLength(1)
                        .HasDefaultValueSql("'0'");

                    b.HasKey("NotificationInfoId", "Recno");

                    b.ToTable("PushNoticeReadManage");
                });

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

                    // There is one history entry per SEARCHSBT and EKCD pair, and inserting the
                    // same pair twice fails on the key. Repeating a pair therefore needs an update
                    // of the existing row, for example of its SEARCHTIME.
                    b.HasKey("Searchsbt", "Ekcd");

                    b.ToTable("STATIONSEARCHHIST");
                });
            // The log call comes after every entity above has been configured, so it sees the
            // finished model builder.
            ConsoleLog.WriteLineOsv("2-27", "BuildTargetModel(ModelBuilder modelBuilder) : ", modelBuilder);
        }
    }
}
