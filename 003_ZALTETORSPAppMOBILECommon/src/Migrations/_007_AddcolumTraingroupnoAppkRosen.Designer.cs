using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20241126083809_007_AddcolumTraingroupnoAppkRosen")]
    partial class _007_AddcolumTraingroupnoAppkRosen
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekbuymorecandidate", b =>
                {
                    b.Property<string>("Eknkorgfrom")
                        .HasMaxLength(20)
                        .HasColumnName("EKNKORGFROM");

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

                    b.HasKey("Eknkorgfrom", "Ekcdbuymorefrom");

                    b.ToTable("APPEKBUYMORECANDIDATE");
                });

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

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekekiqrinfo", b =>
                {
                    b.Property<string>("Ekcd")
                        .HasMaxLength(12)
                        .ValueGeneratedOnAdd()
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

            modelBuilder.Entity("ZALTETOR.SPApp.MOBILE.Common.DB.Table.Appekrknysn", b =>
                {
                    b.Property<string>("Ekryknm2moji")
                        .HasColumnName("EKRYKNM2MOJI");

                    b.Property<string>("Updatetime")
                        .HasColumnName("UPDATETIME");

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

                    b.Property<string>("GeofenceFlg")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("0")
                        .HasMaxLength(1)
                        .HasColumnName("GEOFLG");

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

                    b.Property<long?>("Waribikiritsugaku")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("0")
                        .HasColumnName("WARIBIKIRITSUGAKU");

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

                    b.Property<string>("Parameter")
                        .IsRequired()
                        .HasMaxLength(8000)
                        .HasColumnName("PARAMETER");

                    b.Property<string>("ReadFlg")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("'0'")
                        .HasMaxLength(1)
                        .HasColumnName("READFLG");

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

                    b.HasKey("Searchsbt", "Ekcd");

                    b.ToTable("STATIONSEARCHHIST");
                });
#pragma warning restore 612, 618
        }
    }
}
