/*
 * Renames the first key column of APPEKBUYMORECANDIDATE from EKCDORGFROM (up to 12 characters) to
 * EKNKORGFROM (up to 20) and back again, keeping the rows. Up and Down use the same copy-and-swap
 * sequence. Each builds a temporary table with the target shape, copies the rows across with
 * INSERT ... SELECT, drops the original, and then gives the temporary table the original name. The
 * two methods differ only in which origin column the temporary table has and which one the SELECT
 * reads. BuildTargetModel describes the mapped tables as they stand after Up, and each method
 * writes a console log line once its work is recorded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;

using ZALTETOR.SPApp.MOBILE.Common.Log;


namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to SPAppMobaileDbContext. Entity Framework Core
    /// sorts migrations by the Migration id to decide where this step runs among the others. The id
    /// is also what the migrations history records, so changing it makes an already migrated
    /// database treat this step as not yet applied.
    /// </summary>
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20230105054651_005_RenameColumnToAppekbuymorecandidate")]
    public class _005_RenameColumnToAppekbuymorecandidate : Migration
    {
        /// <summary>
        /// Moves the table to the new key column with four steps that must keep their order. The
        /// copy needs both tables present, the drop must come after the copy or the rows are lost,
        /// and the rename can only succeed once the old name is free. These calls only record
        /// operations on migrationBuilder; Entity Framework Core runs them afterwards, in this
        /// order, when the migration is applied.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The temporary table repeats the old columns but replaces the origin column with
            // EKNKORGFROM, which allows 20 characters, so any existing 12-character value fits
            // unchanged. Nullability matches the shape that Down restores. The key columns, the
            // first candidate pair and UPDATETIME may not be null, while candidates 2 and 3 may.
            migrationBuilder.CreateTable("APPEKBUYMORECANDIDATEtemp", table => new
            {
                EKNKORGFROM = table.Column<string>(maxLength: 20, nullable: false),
                EKCDBUYMOREFROM = table.Column<string>(maxLength: 12, nullable: false),
                EKCDTOCANDIDATE1 = table.Column<string>(maxLength: 12, nullable: false),
                EKNKTOCANDIDATE1 = table.Column<string>(maxLength: 100, nullable: false),
                EKCDTOCANDIDATE2 = table.Column<string>(maxLength: 12, nullable: true),
                EKNKTOCANDIDATE2 = table.Column<string>(maxLength: 100, nullable: true),
                EKCDTOCANDIDATE3 = table.Column<string>(maxLength: 12, nullable: true),
                EKNKTOCANDIDATE3 = table.Column<string>(maxLength: 100, nullable: true),
                UPDATETIME = table.Column<string>(maxLength: 14, nullable: false)
            }, constraints: table =>
            {
                // The key keeps the same constraint name and the same two-column shape, so after
                // the rename the table carries the key name it had before. The copied rows were
                // already unique on the old key pair, so they stay unique on the new one.
                table.PrimaryKey("PK_APPEKBUYMORECANDIDATE", x => new { x.EKNKORGFROM, x.EKCDBUYMOREFROM });
            });

            // INSERT ... SELECT pairs columns by position, not by name. The first selected column,
            // EKCDORGFROM, lands in the first listed column, EKNKORGFROM, and the other eight copy
            // into their namesakes. For example, a row with EKCDORGFROM 'A01' and EKCDBUYMOREFROM
            // 'B02' becomes a row with EKNKORGFROM 'A01' and the same EKCDBUYMOREFROM. Reordering
            // one list without the other would put values in the wrong columns. An empty source
            // table yields an empty new table.
            migrationBuilder.Sql("INSERT INTO APPEKBUYMORECANDIDATEtemp (\r\n" +
                                 "EKNKORGFROM,\r\n" +
                                 "EKCDBUYMOREFROM,\r\n" +
                                 "EKCDTOCANDIDATE1,\r\n" +
                                 "EKNKTOCANDIDATE1,\r\n" +
                                 "EKCDTOCANDIDATE2,\r\n" +
                                 "EKNKTOCANDIDATE2,\r\n" +
                                 "EKCDTOCANDIDATE3,\r\n" +
                                 "EKNKTOCANDIDATE3,\r\n" +
                                 "UPDATETIME\r\n" +
                                 ")\r\n" +
                                 "SELECT\r\n" +
                                 "EKCDORGFROM,\r\n" +
                                 "EKCDBUYMOREFROM,\r\n" +
                                 "EKCDTOCANDIDATE1,\r\n" +
                                 "EKNKTOCANDIDATE1,\r\n" +
                                 "EKCDTOCANDIDATE2,\r\n" +
                                 "EKNKTOCANDIDATE2,\r\n" +
                                 "EKCDTOCANDIDATE3,\r\n" +
                                 "EKNKTOCANDIDATE3,\r\n" +
                                 "UPDATETIME\r\n" +
                                 "FROM\r\n" +
                                 "APPEKBUYMORECANDIDATE");

            // The original is dropped only after its rows have been copied. From this point the
            // data exists only in the temporary table.
            migrationBuilder.DropTable("APPEKBUYMORECANDIDATE");
            // The null schema argument leaves the table in the default schema. Once renamed,
            // queries against APPEKBUYMORECANDIDATE see the new column layout under the old table
            // name.
            migrationBuilder.RenameTable("APPEKBUYMORECANDIDATEtemp", null, "APPEKBUYMORECANDIDATE");
            // This line runs while Up is still recording operations, before any of them has
            // executed, so the log entry does not show that the table change succeeded.
            ConsoleLog.WriteLineOsv("2-41", "Up(MigrationBuilder migrationBuilder) : ", migrationBuilder);
        }

        /// <summary>
        /// Reverses Up with the same four-step sequence, restoring EKCDORGFROM with its
        /// 12-character limit as the first key column. The ordering reasons given for Up apply here
        /// as well.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The temporary table mirrors the one in Up except for the origin column, which goes
            // back to EKCDORGFROM with maxLength 12.
            migrationBuilder.CreateTable("APPEKBUYMORECANDIDATEtemp", table => new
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
            }, constraints: table =>
            {
                // The constraint name is the same as in Up, now keyed on the restored column, so a
                // database taken up and then down ends with the key name it started with.
                table.PrimaryKey("PK_APPEKBUYMORECANDIDATE", x => new { x.EKCDORGFROM, x.EKCDBUYMOREFROM });
            });

            // The positional mapping runs the other way here: values of EKNKORGFROM flow into
            // EKCDORGFROM, the first listed column, and the other eight columns copy by name. If a
            // column is added, both lists must be changed together and kept in the same order.
            migrationBuilder.Sql("INSERT INTO APPEKBUYMORECANDIDATEtemp (\r\n" +
                                 "EKCDORGFROM,\r\n" +
                                 "EKCDBUYMOREFROM,\r\n" +
                                 "EKCDTOCANDIDATE1,\r\n" +
                                 "EKNKTOCANDIDATE1,\r\n" +
                                 "EKCDTOCANDIDATE2,\r\n" +
                                 "EKNKTOCANDIDATE2,\r\n" +
                                 "EKCDTOCANDIDATE3,\r\n" +
                                 "EKNKTOCANDIDATE3,\r\n" +
                                 "UPDATETIME\r\n" +
                                 ")\r\n" +
                                 "SELECT\r\n" +
                                 "EKNKORGFROM,\r\n" +
                                 "EKCDBUYMOREFROM,\r\n" +
                                 "EKCDTOCANDIDATE1,\r\n" +
                                 "EKNKTOCANDIDATE1,\r\n" +
                                 "EKCDTOCANDIDATE2,\r\n" +
                                 "EKNKTOCANDIDATE2,\r\n" +
                                 "EKCDTOCANDIDATE3,\r\n" +
                                 "EKNKTOCANDIDATE3,\r\n" +
                                 "UPDATETIME\r\n" +
                                 "FROM\r\n" +
                                 "APPEKBUYMORECANDIDATE");

            // As in Up, the original is dropped only after the copy, and the rename that follows
            // takes over the name this frees.
            migrationBuilder.DropTable("APPEKBUYMORECANDIDATE");
            migrationBuilder.RenameTable("APPEKBUYMORECANDIDATEtemp", null, "APPEKBUYMORECANDIDATE");
            // As in Up, this line logs when the operations are recorded, not when they complete.
            ConsoleLog.WriteLineOsv("2-42", "Down(MigrationBuilder migrationBuilder) : ", migrationBuilder);
        }

        /// <summary>
        /// Describes the model as it stands once this migration is applied; Entity Framework Core
        /// exposes it as the migration's target model, so it should agree with the schema Up
        /// produces. Entities are named by string, so this description does not depend on the
        /// entity classes in their current form. Properties without IsRequired are optional, except
        /// key properties, which are required anyway. That is why the two key columns of
        /// APPEKBUYMORECANDIDATE need no IsRequired call.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the tooling version as an annotation; it carries no schema information.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // Matches the table Up produces. The first key property is now Eknkorgfrom on column
            // EKNKORGFROM with a 20-character limit, and the composite key further down uses it in
            // place of the old origin code.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekbuymorecandidate", b =>
                {
                    //  物理名変更に伴い修正 2023/01/04
                    b.Property<string>("Eknkorgfrom")
                        .HasColumnName("EKNKORGFROM")
                        .HasMaxLength(20);
                    //  物理名変更に伴い修正 2023/01/04
                    b.Property<string>("Ekcdbuymorefrom")
                        .HasColumnName("EKCDBUYMOREFROM")
                        .HasMaxLength(12);

                    // The candidate 1 code and name are required, matching their non-null columns
                    // in Up, while candidates 2 and 3 stay optional. The lengths 12 and 100 match
                    // the column definitions in Up.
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

                    //  物理名変更に伴い修正 2023/01/04
                    b.HasKey("Eknkorgfrom", "Ekcdbuymorefrom");

                    // This table name must equal the name Up leaves after its rename.
                    b.ToTable("APPEKBUYMORECANDIDATE");
                });

            // Neither Up nor Down changes this table or any of the tables after it; they are
            // described as they are expected to exist already. No maximum lengths are declared for
            // these columns, so this description places no length limit on them.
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

                    // Ekhyojijun is a non-nullable int, so it is required even without IsRequired,
                    // unlike the optional string columns around it.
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

                    // The three-part key allows one row per combination of RTCD, EKCD and
                    // RIYOUKANOUKUBUN, so the same EKCD may appear under different RTCD or
                    // RIYOUKANOUKUBUN values.
                    b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");

                    b.ToTable("APPEKEKIMST");
                });

            // The key is EKCD alone, so this table holds at most one row per EKCD. Latitude and
            // longitude are floats, and the three radius columns are non-nullable ints, so they
            // are always present.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekiqrinfo", b =>
                {
                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<string>("Ekcd")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("EKCD")
                        .HasMaxLength(12);

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<string>("Ekcdtempreplace")
                        .HasColumnName("EKCDTEMPREPLACE")
                        .HasMaxLength(12);

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<string>("Ekflautocheckin")
                        .IsRequired()
                        .HasColumnName("EKFLAUTOCHECKIN")
                        .HasMaxLength(1);

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<string>("Ekflself")
                        .IsRequired()
                        .HasColumnName("EKFLSELF")
                        .HasMaxLength(1);

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<string>("Ekfltempreplace")
                        .IsRequired()
                        .HasColumnName("EKFLTEMPREPLACE")
                        .HasMaxLength(1);

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<float>("Eklatitude")
                        .HasColumnName("EKLATITUDE");

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<float>("Eklongitude")
                        .HasColumnName("EKLONGITUDE");

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<int>("Ekradiuscheckin")
                        .HasColumnName("EKRADIUSCHECKIN");

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<int>("Ekradiuscheckout")
                        .HasColumnName("EKRADIUSCHECKOUT");

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<int>("Ekradiusgeofence")
                        .HasColumnName("EKRADIUSGEOFENCE");

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME")
                        .HasMaxLength(14);

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.Property<string>("Usedate")
                        .IsRequired()
                        .HasColumnName("USEDATE")
                        .HasMaxLength(8);

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
                    b.HasKey("Ekcd");

                    b.ToTable("APPEKEKIQRINFO");
                });

            // The key is the EKRYKNM2MOJI text column rather than YUSENDO.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrknysn", b =>
                {
                    b.Property<string>("Ekryknm2moji")
                        .HasColumnName("EKRYKNM2MOJI");

                    b.Property<string>("Updatetime")
                        .HasColumnName("UPDATETIME");

                    // HasColumnType passes this store type text to the database as written, in
                    // place of the type Entity Framework Core would otherwise pick for a long.
                    b.Property<long>("Yusendo")
                        .HasColumnName("YUSENDO")
                        .HasColumnType("Integer IDENTITY(0)");

                    b.HasKey("Ekryknm2moji");

                    b.ToTable("APPEKRKNYSN");
                });

            // The key is RTCD with RIYOUKANOUKUBUN. HYOJIJUN is a nullable long, so a row may lack
            // it, while SHINFLG, UPDATETIME and ZAIFLG are required.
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

                    b.HasKey("Rtcd", "Riyoukanoukubun");

                    b.ToTable("APPEKROSEN");
                });

            // The key is PNRREF, EKCD and HCKBN together, which allows one row per combination of
            // the three. The remaining columns are optional text, each with its own maximum
            // length.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Checkinoutmanage", b =>
                {
                    //  変更点０６５に伴い描画設定を変更
                    b.Property<string>("Pnrref")
                        .HasColumnName("PNRREF")
                        .HasMaxLength(11);

                    //  変更点０６５に伴い描画設定を変更
                    b.Property<string>("Ekcd")
                        .HasColumnName("EKCD")
                        .HasMaxLength(12);

                    //  変更点０６５に伴い描画設定を変更
                    b.Property<string>("Hckbn")
                        .HasColumnName("HCKBN")
                        .HasMaxLength(1);

                    //  変更点０６５に伴い描画設定を変更
                    b.Property<string>("ArmDate")
                        .HasColumnName("ARMDATE")
                        .HasMaxLength(14);

                    //  変更点０６５に伴い描画設定を変更
                    b.Property<string>("Date")
                        .HasColumnName("DATE")
                        .HasMaxLength(14);

                    // ENDDATE shares the 14-character limit of ARMDATE and DATE, while
                    // IDENTIFICATIONID below allows 23 characters.
                    b.Property<string>("Enddate")
                       .HasColumnName("ENDDATE")
                       .HasMaxLength(14);

                    b.Property<string>("Identificationid")
                        .HasColumnName("IDENTIFICATIONID")
                        .HasMaxLength(23);

                    //  変更点０６５に伴い描画設定を変更
                    b.Property<string>("Message")
                        .HasColumnName("MESSAGE")
                        .HasMaxLength(200);

                    //  変更点０６５に伴い描画設定を変更
                    b.Property<string>("Title")
                        .HasColumnName("TITLE")
                        .HasMaxLength(16);

                    b.HasKey("Pnrref", "Ekcd", "Hckbn");

                    b.ToTable("CHECKINOUTMANAGE");
                });

            // The key is DATE alone, giving one row per date value.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation", b =>
                {
                    b.Property<string>("Date")
                        .HasColumnName("DATE");

                    // ValueGeneratedOnAdd together with HasDefaultValueSql marks the column as
                    // filled by the database on insert. When a new entity leaves this string
                    // property null, Entity Framework Core omits it from the INSERT and the column
                    // default '0' is stored.
                    b.Property<string>("Daikaimetickethatsubaikanoukaishibiflag")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("DAIKAIMETICKETHATSUBAIKANOUKAISHIBIFLAG")
                        .HasDefaultValueSql("'0'");

                    b.Property<string>("Daiyakaiseibiflag")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("DAIYAKAISEIBIFLAG")
                        .HasDefaultValueSql("'0'");

                    // The mechanism is the same, but the default is '1'. A new row inserted
                    // without a value for KANSANKIKUBUN therefore stores '1', while the flag
                    // columns around it store '0'.
                    b.Property<string>("Kansankikubun")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("KANSANKIKUBUN")
                        .HasDefaultValueSql("'1'");

                    //  2022/11/17 再描画実行に伴う描画設定変更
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

            // The key is KIKAKUCD (up to 3 characters) with KIWARIKBN (up to 2). WARIBIKIRITSUGAKU
            // is a nullable long whose default is the unquoted number 0, unlike the quoted '0'
            // used for the text columns.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Kiwaridisp", b =>
                {
                    //  物理テーブル名に伴い、記入方法を変更しました 20221114
                    b.Property<string>("Kikakucd")
                        .HasColumnName("KIKAKUCD")
                        .HasMaxLength(3);

                    //  物理テーブル名に伴い、記入方法を変更しました 20221114
                    b.Property<string>("Kiwarikbn")
                        .HasColumnName("KIWARIKBN")
                        .HasMaxLength(2);

                    //  物理テーブル名に伴い、記入方法を変更しました 20221114
                    b.Property<string>("Kiwaridispname")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("KIWARIDISPNAME")
                        .HasDefaultValueSql("'0'");

                    // This column is both required and defaulted by the database. If the property
                    // is left null on insert, the database supplies '0', so the stored value is
                    // non-null without the caller setting it.
                    b.Property<string>("Kiwaridispshortname")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("KIWARIDISPSHORTNAME")
                        .HasDefaultValueSql("'0'");

                    //  物理テーブル名に伴い、記入方法を変更しました 20221114
                    b.Property<string>("Updatetime")
                        .IsRequired()
                        .HasColumnName("UPDATETIME");

                    //  物理テーブル名に伴い、記入方法を変更しました 20221114
                    b.Property<long?>("Waribikiritsugaku")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("WARIBIKIRITSUGAKU")
                        .HasDefaultValueSql("0");

                    //  物理テーブル名に伴い、記入方法を変更しました 20221114
                    b.HasKey("Kikakucd", "Kiwarikbn");

                    b.ToTable("KIWARIDISP");
                });

            // The key is OPMODE alone, so the table keeps one row per OPMODE value, and a second
            // insert with the same OPMODE would violate the key. Flag and kind columns are
            // required, while the station, date, time and count columns are optional.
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

                    //  2022/12/28 カラム名の物理名変更に伴い、カラム名を再定義する。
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

            // Unlike the other tables, this one has a mixed-case name, PushNoticeReadManage.
            // PARAMETER allows up to 8000 characters and MESSAGE up to 1000, and READFLG falls
            // back to '0' when left null on insert.
            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.PushNoticeReadManage", b =>
                {
                    //  物理テーブル名変更に伴い修正
                    b.Property<string>("NotificationInfoId")
                        .HasColumnName("NOTIFICATIONINFOID")
                        .HasMaxLength(40);
                    //  物理テーブル名変更に伴い修正
                    b.Property<int>("Recno")
                        .HasColumnName("RECNO");
                    //  行コメントに伴いカラムリストの整合性対応
                    b.Property<string>("EndDate")
                        .IsRequired()
                        .HasColumnName("ENDDATE")
                        .HasMaxLength(8);
                    //  行コメントに伴いカラムリストの整合性対応
                    b.Property<string>("LastUpdateTime")
                        .IsRequired()
                        .HasColumnName("LASTUPDATETIME")
                        .HasMaxLength(14);
                    //  行コメントに伴いカラムリストの整合性対応
                    b.Property<string>("Message")
                        .IsRequired()
                        .HasColumnName("MESSAGE")
                        .HasMaxLength(1000);
                    //  物理テーブル名変更に伴い修正
                    b.Property<string>("NotificationInfoType")
                        .IsRequired()
                        .HasColumnName("NOTIFICATIONINFOTYPE")
                        .HasMaxLength(1);
                    //  行コメントに伴いカラムリストの整合性対応
                    b.Property<string>("Parameter")
                        .IsRequired()
                        .HasColumnName("PARAMETER")
                        .HasMaxLength(8000);
                    //  行コメントに伴いカラムリストの整合性対応
                    b.Property<string>("ReadFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("READFLG")
                        .HasDefaultValueSql("'0'")
                        .HasMaxLength(1);

                    // Several RECNO rows can share one NOTIFICATIONINFOID, as long as each pair is
                    // unique.
                    b.HasKey("NotificationInfoId", "Recno");

                    //  行コメントに伴いカラムリストの整合性対応
                    b.ToTable("PushNoticeReadManage");
                });

            // The key is SEARCHSBT with EKCD, so each station code appears at most once per
            // SEARCHSBT value. EKNM is required, while SEARCHTIME is optional.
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
            // This line logs once every entity above has been added to modelBuilder.
            ConsoleLog.WriteLineOsv("2-45", "BuildTargetModel(ModelBuilder modelBuilder) : ", modelBuilder);
        }
    }
}
