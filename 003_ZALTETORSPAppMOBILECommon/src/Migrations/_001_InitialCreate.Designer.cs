using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    public partial class _001_InitialCreate : Migration
    {
        /// <summary>
        /// Down
        /// </summary>
        /// <param name="migrationBuilder"></param>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "APPEKEKIMST");

            migrationBuilder.DropTable(
                name: "APPEKRKNYSN");

            migrationBuilder.DropTable(
                name: "APPEKROSEN");

            migrationBuilder.DropTable(
                name: "DATERELATION");

            migrationBuilder.DropTable(
                name: "KIWARIDISP");

            migrationBuilder.DropTable(
                name: "LASTSEARCHCOND");

            migrationBuilder.DropTable(
                name: "PushNoticeReadManage");

            migrationBuilder.DropTable(
                name: "STATIONSEARCHHIST");

            ConsoleLog.WriteLineOsv<MigrationBuilder>("2-18", "Down(MigrationBuilder migrationBuilder) : ", migrationBuilder, 204);
        }

        /// <summary>
        /// BuildTargetModel
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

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

                    b.HasKey("Rtcd", "Ekcd", "Riyoukanoukubun");

                    b.ToTable("APPEKEKIMST");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrknysn", b =>
                {
                    b.Property<string>("Ekryknm2moji")
                        .HasColumnName("EKRYKNM2MOJI");

                    b.Property<string>("Updatetime")
                        .HasColumnName("UPDATETIME");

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

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Daterelation", b =>
                {
                    b.Property<string>("Date")
                        .HasColumnName("DATE");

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
                    b.Property<string>("Kikakucd")
                        .HasColumnName("KIKAKUCD")
                        .HasMaxLength(3);

                    b.Property<string>("Kiwarikbn")
                        .HasColumnName("KIWARIKBN")
                        .HasMaxLength(2);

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

                    b.HasKey("Opmode");

                    b.ToTable("LASTSEARCHCOND");
                });

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.PushNoticeReadManage", b =>
                {
                    b.Property<string>("NotificationInfoId")
                        .HasColumnName("NOTIFICATIONINFOID")
                        .HasMaxLength(40);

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

                    b.Property<string>("ReadFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("READFLG")
                        .HasMaxLength(1)
                        .HasDefaultValueSql("'0'");

                    b.HasKey("NotificationInfoId");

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

                    b.HasKey("Searchsbt", "Ekcd");

                    b.ToTable("STATIONSEARCHHIST");
                });
#pragma warning restore 612, 618

            ConsoleLog.WriteLineOsv<ModelBuilder>("2-21", "BuildTargetModel(ModelBuilder modelBuilder) : ", modelBuilder, 381);
        }
    }
}
