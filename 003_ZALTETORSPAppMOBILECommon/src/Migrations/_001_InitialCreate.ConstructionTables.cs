/*
 * Defines the first schema of the local database behind SPAppMobaileDbContext as an EF Core
 * migration. Up first creates every table with its column types, nullability and primary key, and
 * only afterwards adds the secondary indexes, because each index names a table that must already
 * exist. Down drops every table Up created, which also discards their indexes and rows. No foreign
 * keys are declared here, so columns such as WorkSiteId, ClientId or BankAccountCd link tables
 * only by matching values, and the schema rejects no orphan rows. EF Core records the ID in the
 * Migration attribute once Up has run, so that string must stay unchanged for databases already
 * migrated.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ZALTETOR.SPApp.MOBILE.Common.Migrations
{
    [DbContext(typeof(SPAppMobaileDbContext))]
    [Migration("20200929030616_001_InitialCreate")]
    public partial class _001_InitialCreate : Migration
    {
        /// <summary>
        /// Runs when this migration is applied. Operations execute in the order they are added to
        /// migrationBuilder, which is why all CreateTable calls come before the CreateIndex calls
        /// that refer to them. No column gets a default value or an identity annotation, so every
        /// value, keys included, comes from the code that inserts the row.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Holds string settings by key. Key is required and at most 100 characters, while
            // Value may be null, so a key stored with a null Value is a different state from a key
            // that has no row at all.
            migrationBuilder.CreateTable(
                name: "CommonParams",
                columns: table => new
                {
                    Key = table.Column<string>(type: "nvarchar(100)", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(100)", nullable: true)
                },
                constraints: table =>
                {
                    // Keyed on Key alone, so each setting name exists at most once; saving an
                    // existing key as a new row fails, and the code must update that row instead.
                    table.PrimaryKey("PK_CommonParams", x => x.Key);
                });

            // Stores one row per manager keyed by UserId. UpdDate is a non-null bigint; a C# long
            // always has a value, so a row saved without setting it holds 0 rather than being
            // rejected by the database.
            migrationBuilder.CreateTable(
                name: "TpManager",
                columns: table => new
                {
                    UserId = table.Column<int>(type: "int", nullable: false),
                    UserName = table.Column<string>(type: "nvarchar(60)", nullable: true),
                    PNo = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    UserTel = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    UserEmail = table.Column<string>(type: "nvarchar(60)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // UserId is an int key with no identity annotation, so the inserting code must
                    // choose a value that is not already present.
                    table.PrimaryKey("PK_TpManager", x => x.UserId);
                });

            // Has the same columns as TpManager plus two required ints, UserPolicyDiv and
            // UserRank, so code that copies rows between the two tables must supply those extra
            // values when writing here.
            migrationBuilder.CreateTable(
                name: "TpUser",
                columns: table => new
                {
                    UserId = table.Column<int>(type: "int", nullable: false),
                    UserName = table.Column<string>(type: "nvarchar(60)", nullable: true),
                    PNo = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    UserPolicyDiv = table.Column<int>(type: "int", nullable: false),
                    UserRank = table.Column<int>(type: "int", nullable: false),
                    UserTel = table.Column<string>(type: "nvarchar(15)", nullable: true),
                    UserEmail = table.Column<string>(type: "nvarchar(60)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // As in TpManager, UserId alone identifies a row; the two tables have separate
                    // keys, so the same UserId may appear in both.
                    table.PrimaryKey("PK_TpUser", x => x.UserId);
                });

            // Keeps one row per table name of up to 200 characters, with four required bigint
            // values; no secondary index is created for this table below, so every lookup goes
            // through the TableName key.
            migrationBuilder.CreateTable(
                name: "SyncDataModels",
                columns: table => new
                {
                    TableName = table.Column<string>(type: "nvarchar(200)", nullable: false),
                    LastSync = table.Column<long>(type: "bigint", nullable: false),
                    ServerLastSync = table.Column<long>(type: "bigint", nullable: false),
                    LastDown = table.Column<long>(type: "bigint", nullable: false),
                    ServerLastDown = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Only one row per TableName is possible, so recording new values for a table
                    // means updating its existing row rather than adding another.
                    table.PrimaryKey("PK_SyncDataModels", x => x.TableName);
                });

            // Asset rows are keyed by a string code of at most 20 characters. Two update markers
            // are kept in different types: DbUpdDate as a nullable string of up to 17 characters
            // and UpdDate as a required bigint. AcquisitionYm holds at most six characters, and
            // PrimitiveCost is a required bigint.
            migrationBuilder.CreateTable(
                name: "TbAsset",
                columns: table => new
                {
                    AssetCd = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    AssetName = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    AssetNo = table.Column<string>(type: "nvarchar(255)", nullable: true),
                    PrimitiveCost = table.Column<long>(type: "bigint", nullable: false),
                    AcquisitionYm = table.Column<string>(type: "nvarchar(6)", nullable: true),
                    AcquisitionNo = table.Column<string>(type: "nvarchar(36)", nullable: true),
                    AssetNote = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // AssetCd is declared non-null, so an asset without a code cannot be stored.
                    table.PrimaryKey("PK_TbAsset", x => x.AssetCd);
                });

            // Bank accounts keyed by a 20-character code. DefaultDivCash and DefaultDivEl are
            // required ints, so a row always carries both, and RelAccountCd is an optional code of
            // the same 20-character width.
            migrationBuilder.CreateTable(
                name: "TbBankAccount",
                columns: table => new
                {
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    BankAccountName = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    RelAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    DefaultDivCash = table.Column<int>(type: "int", nullable: false),
                    DefaultDivEl = table.Column<int>(type: "int", nullable: false),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Other tables here store BankAccountCd as a nullable nvarchar(20) of the same
                    // width as this key, so their values fit it without truncation.
                    table.PrimaryKey("PK_TbBankAccount", x => x.BankAccountCd);
                });

            // Every column except RowNo and UpdDate is nullable, so a row may hold only its number
            // and its update marker. The three columns ending in Ym, Start and End each take at
            // most six characters.
            migrationBuilder.CreateTable(
                name: "TbBase",
                columns: table => new
                {
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    AcquisitionYmStart = table.Column<string>(type: "nvarchar(6)", nullable: true),
                    AcquisitionYmEnd = table.Column<string>(type: "nvarchar(6)", nullable: true),
                    ExpensePayYm = table.Column<string>(type: "nvarchar(6)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false),
                    RowNo = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // RowNo is the only key column; two rows identical in every other column are
                    // still distinct if their RowNo differs.
                    table.PrimaryKey("PK_TbBase", x => x.RowNo);
                });

            // Billing clients keyed by the int ClientId; ClientCd is an optional code of up to 132
            // characters, while ClientType and OldClientId1 are required ints.
            migrationBuilder.CreateTable(
                name: "TbBillingClient",
                columns: table => new
                {
                    ClientId = table.Column<int>(type: "int", nullable: false),
                    ClientCd = table.Column<string>(type: "nvarchar(132)", nullable: true),
                    ClientType = table.Column<int>(type: "int", nullable: false),
                    OldClientId1 = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // ClientId is the whole key; OldClientId1 is required but gets no index below,
                    // so lookups by it scan the table.
                    table.PrimaryKey("PK_TbBillingClient", x => x.ClientId);
                });

            // Business categories keyed by a 20-character code; each category stores an optional
            // BankAccountCd and a required DefaultDiv.
            migrationBuilder.CreateTable(
                name: "TbBusinessCategoryCd",
                columns: table => new
                {
                    BusinessCategoryCd = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    BusinessCategoryName = table.Column<string>(type: "nvarchar(50)", nullable: true),
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    DefaultDiv = table.Column<int>(type: "int", nullable: false),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // This key has the same nvarchar(20) width as the BusinessCategoryCd columns
                    // in the payment and expense tables.
                    table.PrimaryKey("PK_TbBusinessCategoryCd", x => x.BusinessCategoryCd);
                });

            // Child work sites keyed by ChildWorkSiteId. ChildWorkSiteCd is declared non-null even
            // though it is not the key, so a row without a code is rejected.
            // TotalConstructionAmount is a nullable bigint, so an unknown amount is stored as null
            // and stays distinct from zero.
            migrationBuilder.CreateTable(
                name: "TbChildWorkSite",
                columns: table => new
                {
                    ChildWorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ClientId = table.Column<int>(type: "int", nullable: false),
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    ChildWorkSiteCd = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    ChildWorkSiteName = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    TotalConstructionAmount = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentMethod = table.Column<int>(type: "int", nullable: false),
                    StartYm = table.Column<string>(type: "nvarchar(6)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Only ChildWorkSiteId identifies a row; as far as the key is concerned,
                    // ClientId and ChildWorkSiteCd may repeat across rows.
                    table.PrimaryKey("PK_TbChildWorkSite", x => x.ChildWorkSiteId);
                });

            // Work sites keyed by WorkSiteId. WorkSiteCd, ClientId, BillingClientId,
            // WorkSiteCategory, WorkSiteType, WorkSiteProtectFg and DeleteFg are required, while
            // name, dates, amount and bank code are optional. ConstructionManager is a nullable
            // int, so a site can exist with no manager value.
            migrationBuilder.CreateTable(
                name: "TbConstruction",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    WorkSiteCd = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    WorkSiteName = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    WorkSiteCategory = table.Column<int>(type: "int", nullable: false),
                    WorkSiteType = table.Column<int>(type: "int", nullable: false),
                    ClientId = table.Column<int>(type: "int", nullable: false),
                    BillingClientId = table.Column<int>(type: "int", nullable: false),
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    TotalConstructionAmount = table.Column<long?>(type: "bigint", nullable: true),
                    WorkSiteStartDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    WorkSiteEndDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ConstructionManager = table.Column<int?>(type: "int", nullable: true),
                    WorkSiteProtectFg = table.Column<int>(type: "int", nullable: false),
                    PrefectureWorkSiteCd = table.Column<string>(type: "nvarchar(255)", nullable: true),
                    DeleteFg = table.Column<int>(type: "int", nullable: false),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Many later tables carry an int WorkSiteId; with no foreign keys declared,
                    // deleting a work site here leaves their rows untouched.
                    table.PrimaryKey("PK_TbConstruction", x => x.WorkSiteId);
                });

            // Payment rows keyed by a string of up to 50 characters. BillingAmount, PaymentAmount
            // and PaymentAmount1 through PaymentAmount8 are nullable bigints. The month parts of
            // the billing and payment dates are floats, so the column type accepts fractions such
            // as 1.5, while the day parts are nullable ints. Required values are the key,
            // ConstructionPaymentSeq, ConstructionPaymentFg, WorkSiteId, CompleteDiv, OutputFg,
            // DeleteFg and UpdDate.
            migrationBuilder.CreateTable(
                name: "TbConstructionPayment",
                columns: table => new
                {
                    ConstructionPaymentUkey = table.Column<string>(type: "nvarchar(50)", nullable: false),
                    ConstructionPaymentSeq = table.Column<int>(type: "int", nullable: false),
                    ConstructionPaymentFg = table.Column<int>(type: "int", nullable: false),
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ChildWorkSiteCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    BillingDate_BillingClosingDay = table.Column<int?>(type: "int", nullable: true),
                    BillingDate_BillingReceptionMonths = table.Column<double?>(type: "float", nullable: true),
                    BillingDate_BillingReceptionDays = table.Column<int?>(type: "int", nullable: true),
                    BillingDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    PlanPaymentDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    PaymentDate_PaymentMonths = table.Column<double?>(type: "float", nullable: true),
                    PaymentDate_PaymentDays = table.Column<int?>(type: "int", nullable: true),
                    PaymentDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    BillingAmount = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount1 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount2 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount3 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount4 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount5 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount6 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount7 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount8 = table.Column<long?>(type: "bigint", nullable: true),
                    _PaymentAmount_multiplication = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    BillingClientId = table.Column<int>(type: "int", nullable: true),
                    ClosingDay = table.Column<string>(type: "nvarchar(255)", nullable: true),
                    ContractNo = table.Column<string>(type: "nvarchar(30)", nullable: true),
                    PaymentType_Aggregation = table.Column<int?>(type: "int", nullable: true),
                    PaymentType_Calculation = table.Column<int?>(type: "int", nullable: true),
                    ClientId = table.Column<int?>(type: "int", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    BusinessCategoryCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    TradeName = table.Column<string>(type: "nvarchar(132)", nullable: true),
                    Note = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    VoucherNote1 = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    VoucherNote2 = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    CompleteDiv = table.Column<int>(type: "int", nullable: false),
                    OutputFg = table.Column<int>(type: "int", nullable: false),
                    DeleteFg = table.Column<int>(type: "int", nullable: false),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The key is ConstructionPaymentUkey alone, not paired with
                    // ConstructionPaymentSeq: a row ("P1", 1) blocks a later row ("P1", 2),
                    // because both share the key "P1".
                    table.PrimaryKey("PK_TbConstructionPayment", x => x.ConstructionPaymentUkey);
                });

            // Result rows for payments, keyed by three columns. Alongside the payment fields it
            // stores Seq, UntransmissionDiv and the completing user's Div and Id, all required,
            // plus a nullable TotalConstructionAmount; it has no PaymentAmount, DeleteFg or
            // DbUpdDate column.
            migrationBuilder.CreateTable(
                name: "TbConstructionPaymentResult",
                columns: table => new
                {
                    ConstructionPaymentUkey = table.Column<string>(type: "nvarchar(50)", nullable: false),
                    ConstructionPaymentSeq = table.Column<int>(type: "int", nullable: false),
                    Seq = table.Column<int>(type: "int", nullable: false),
                    UntransmissionDiv = table.Column<int>(type: "int", nullable: false),
                    ConstructionPaymentFg = table.Column<int>(type: "int", nullable: false),
                    PaymentType_Aggregation = table.Column<int?>(type: "int", nullable: true),
                    PaymentType_Calculation = table.Column<int?>(type: "int", nullable: true),
                    BillingDate_BillingClosingDay = table.Column<int?>(type: "int", nullable: true),
                    BillingDate_BillingReceptionMonths = table.Column<double?>(type: "float", nullable: true),
                    BillingDate_BillingReceptionDays = table.Column<int?>(type: "int", nullable: true),
                    BillingDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    PaymentDate_PaymentMonths = table.Column<double?>(type: "float", nullable: true),
                    PaymentDate_PaymentDays = table.Column<int?>(type: "int", nullable: true),
                    PaymentDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    BillingAmount = table.Column<long?>(type: "bigint", nullable: true),
                    TotalConstructionAmount = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount1 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount2 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount3 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount4 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount5 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount6 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount7 = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentAmount8 = table.Column<long?>(type: "bigint", nullable: true),
                    _PaymentAmount_multiplication = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    ConstructionPaymentCompleteUserDiv = table.Column<int>(type: "int", nullable: false),
                    ConstructionPaymentCompleteUserId = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Several results can exist for one payment: ("P1", 1, 1) and ("P1", 1, 2) are
                    // both accepted, while inserting ("P1", 1, 2) a second time fails.
                    table.PrimaryKey("PK_TbConstructionPaymentResult", x => new { x.ConstructionPaymentUkey, x.ConstructionPaymentSeq, x.Seq });
                });

            // Contract client rows per work site. ContractDiv, ChildWorkSiteId,
            // ExpDebtorClaimSetFg and DeleteFg are required. The six Base_ columns and _ClientType
            // are all nullable, so any of them can be left unset; Base_ChildWorkSiteCd,
            // Base_ChildWorkSiteName and Base_TotalConstructionAmount have the same types and
            // widths as the matching TbChildWorkSite columns.
            migrationBuilder.CreateTable(
                name: "TbContractClient",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    Seq = table.Column<int>(type: "int", nullable: false),
                    ChildWorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ContractDiv = table.Column<int>(type: "int", nullable: false),
                    BillingClientId = table.Column<int>(type: "int", nullable: true),
                    AfterBillingClientId = table.Column<int>(type: "int", nullable: true),
                    ExpDebtorClaimSetFg = table.Column<int>(type: "int", nullable: false),
                    Base_ContractDiv = table.Column<int?>(type: "int", nullable: true),
                    Base_ChildWorkSiteCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    Base_ChildWorkSiteName = table.Column<string>(type: "nvarchar(100)", nullable: true),
                    Base_TotalConstructionAmount = table.Column<long?>(type: "bigint", nullable: true),
                    Base_BillingClientId = table.Column<int?>(type: "int", nullable: true),
                    Base_AfterBillingClientId = table.Column<int?>(type: "int", nullable: true),
                    DeleteFg = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false),
                    _ClientType = table.Column<int?>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key is (WorkSiteId, Seq), so ChildWorkSiteId can repeat: work site 10
                    // may hold Seq 1 and Seq 2 for the same child site, but never two rows with
                    // Seq 1.
                    table.PrimaryKey("PK_TbContractClient", x => new { x.WorkSiteId, x.Seq });
                });

            // Debtor claims: every column except DbUpdDate is required, and six of them together
            // form the key.
            migrationBuilder.CreateTable(
                name: "TbDebtorClaim",
                columns: table => new
                {
                    BillingClientId = table.Column<int>(type: "int", nullable: false),
                    Amount = table.Column<long>(type: "bigint", nullable: false),
                    ChildWorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ConstructionPaymentUkey = table.Column<string>(type: "nvarchar(50)", nullable: false),
                    ConstructionPaymentSeq = table.Column<int>(type: "int", nullable: false),
                    YearMonth = table.Column<int>(type: "int", nullable: false),
                    DebtorClaimFg = table.Column<int>(type: "int", nullable: false),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Amount is part of the six-column key, so rows that match in the other five
                    // values but differ in Amount, such as 1000 and 2000, are both accepted, and
                    // only an exact repeat fails. Because Amount is a key property, EF Core will
                    // not modify it on a tracked entity; changing an amount means deleting the row
                    // and inserting a new one.
                    table.PrimaryKey("PK_TbDebtorClaim", x => new { x.BillingClientId, x.Amount, x.ChildWorkSiteId, x.ConstructionPaymentUkey, x.ConstructionPaymentSeq, x.YearMonth });
                });

            // Same columns as TbDebtorClaim except that DbUpdDate is absent, so copying a claim
            // into this table loses only that value.
            migrationBuilder.CreateTable(
                name: "TbDebtorClaimResult",
                columns: table => new
                {
                    BillingClientId = table.Column<int>(type: "int", nullable: false),
                    Amount = table.Column<long>(type: "bigint", nullable: false),
                    ChildWorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ConstructionPaymentUkey = table.Column<string>(type: "nvarchar(50)", nullable: false),
                    ConstructionPaymentSeq = table.Column<int>(type: "int", nullable: false),
                    YearMonth = table.Column<int>(type: "int", nullable: false),
                    DebtorClaimFg = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Identical six-column key to TbDebtorClaim, so a claim and its result row can
                    // be matched one to one on all six values.
                    table.PrimaryKey("PK_TbDebtorClaimResult", x => new { x.BillingClientId, x.Amount, x.ChildWorkSiteId, x.ConstructionPaymentUkey, x.ConstructionPaymentSeq, x.YearMonth });
                });

            // Employees keyed by a 20-character code, with EmployeeName of up to 30 and
            // EmployeeKName of up to 50 characters.
            migrationBuilder.CreateTable(
                name: "TbEmployee",
                columns: table => new
                {
                    EmployeeCd = table.Column<string>(type: "nvarchar(20)", nullable: false),
                    EmployeeName = table.Column<string>(type: "nvarchar(30)", nullable: true),
                    EmployeeKName = table.Column<string>(type: "nvarchar(50)", nullable: true),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // EmployeeCd is a string key, unlike the int UserId keys of TpManager and
                    // TpUser.
                    table.PrimaryKey("PK_TbEmployee", x => x.EmployeeCd);
                });

            // Budgets per work site, category and budget type; Budget is a nullable bigint, so a
            // missing budget is null rather than zero, and PaymentMethod is a required int.
            migrationBuilder.CreateTable(
                name: "TbExpenseBudget",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    CategoryDiv = table.Column<int>(type: "int", nullable: false),
                    BudgetType = table.Column<int>(type: "int", nullable: false),
                    Budget = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentMethod = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // One row per combination: for work site 5 and category 2, budget types 1 and
                    // 2 are two rows, and a second row for type 1 fails.
                    table.PrimaryKey("PK_TbExpenseBudget", x => new { x.WorkSiteId, x.CategoryDiv, x.BudgetType });
                });

            // Keyed exactly as TbExpenseBudget, so each (WorkSiteId, CategoryDiv, BudgetType) has
            // at most one budget row and at most one total row; BudgetTotal is a plain stored
            // column, not computed by the database, so the writing code keeps it in step.
            migrationBuilder.CreateTable(
                name: "TbExpenseBudgetTotal",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    CategoryDiv = table.Column<int>(type: "int", nullable: false),
                    BudgetType = table.Column<int>(type: "int", nullable: false),
                    BudgetTotal = table.Column<long?>(type: "bigint", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TbExpenseBudgetTotal", x => new { x.WorkSiteId, x.CategoryDiv, x.BudgetType });
                });

            // Expense detail lines: ExpenseDate, PaymentLimit and BillingDate are nullable strings
            // of up to 17 characters, ExpenseAmount is a nullable bigint, and PaymentMethod and
            // ExpensePaymentResult are required ints.
            migrationBuilder.CreateTable(
                name: "TbExpenseDetail",
                columns: table => new
                {
                    ExpenseReportNo = table.Column<int>(type: "int", nullable: false),
                    ExpenseSeq = table.Column<int>(type: "int", nullable: false),
                    ExpenseSeqDetail = table.Column<int>(type: "int", nullable: false),
                    ExpenseDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpenseAmount = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentMethod = table.Column<int>(type: "int", nullable: false),
                    PaymentLimit = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    BusinessCategoryCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    Note = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    BillingDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpensePaymentResult = table.Column<int>(type: "int", nullable: false),
                    DbUpdDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The key has no WorkSiteId, so (ExpenseReportNo, ExpenseSeq,
                    // ExpenseSeqDetail) must be unique across all work sites: if two sites both
                    // use report 1, seq 1, detail 1, only one detail row can be stored.
                    table.PrimaryKey("PK_TbExpenseDetail", x => new { x.ExpenseReportNo, x.ExpenseSeq, x.ExpenseSeqDetail });
                });

            // Holds the TbExpenseDetail columns without DbUpdDate and adds the required
            // ExpenseCompleteUserDiv and ExpenseCompleteUserId.
            migrationBuilder.CreateTable(
                name: "TbExpenseDetailResult",
                columns: table => new
                {
                    ExpenseReportNo = table.Column<int>(type: "int", nullable: false),
                    ExpenseSeq = table.Column<int>(type: "int", nullable: false),
                    ExpenseSeqDetail = table.Column<int>(type: "int", nullable: false),
                    ExpenseDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpenseAmount = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentMethod = table.Column<int>(type: "int", nullable: false),
                    PaymentLimit = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    BusinessCategoryCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    Note = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    BillingDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpensePaymentResult = table.Column<int>(type: "int", nullable: false),
                    ExpenseCompleteUserDiv = table.Column<int>(type: "int", nullable: false),
                    ExpenseCompleteUserId = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Same three-column key as TbExpenseDetail and, like it, without WorkSiteId.
                    table.PrimaryKey("PK_TbExpenseDetailResult", x => new { x.ExpenseReportNo, x.ExpenseSeq, x.ExpenseSeqDetail });
                });

            // Monthly rows per work site and category; unlike TbExpenseBudget there is no
            // BudgetType column.
            migrationBuilder.CreateTable(
                name: "TbExpenseMonthly",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    CategoryDiv = table.Column<int>(type: "int", nullable: false),
                    Budget = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentMethod = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // With the key (WorkSiteId, CategoryDiv), a work site holds at most one
                    // monthly row per category.
                    table.PrimaryKey("PK_TbExpenseMonthly", x => new { x.WorkSiteId, x.CategoryDiv });
                });

            // Expense report headers. The registrant, updater and submitter are each stored as a
            // required Div and Id pair. ExpenseTotal and TotalBudget are nullable bigints, and the
            // aggregate, report and submit dates are nullable strings of up to 17 characters.
            migrationBuilder.CreateTable(
                name: "TbExpenseReport",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportFg = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportStatus = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportNameKanji = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    PaymentType = table.Column<int>(type: "int", nullable: false),
                    PaymentNumber = table.Column<int>(type: "int", nullable: false),
                    ExpenseTotal = table.Column<long?>(type: "bigint", nullable: true),
                    TotalBudget = table.Column<long?>(type: "bigint", nullable: true),
                    LastAggregateDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    NextAggregateDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ReportDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    SubmitDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    RegistrantUserDiv = table.Column<int>(type: "int", nullable: false),
                    RegistrantUserId = table.Column<int>(type: "int", nullable: false),
                    UpdateUserDiv = table.Column<int>(type: "int", nullable: false),
                    UpdateUserId = table.Column<int>(type: "int", nullable: false),
                    SubmitUserDiv = table.Column<int>(type: "int", nullable: false),
                    SubmitUserId = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by WorkSiteId and ExpenseReportFg, so a work site holds one report per
                    // flag value: site 5 may hold flag 0 and flag 1, but never two rows with flag
                    // 0.
                    table.PrimaryKey("PK_TbExpenseReport", x => new { x.WorkSiteId, x.ExpenseReportFg });
                });

            // Result rows for expense reports, with one required ExpenseCompleteUserDiv and Id
            // pair instead of the three user pairs of TbExpenseReport, and no PaymentType,
            // SubmitDate or SubmitUser columns.
            migrationBuilder.CreateTable(
                name: "TbExpenseReportResult",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportNo = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportFg = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportStatus = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportNameKanji = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    PaymentNumber = table.Column<int>(type: "int", nullable: false),
                    ExpenseTotal = table.Column<long?>(type: "bigint", nullable: true),
                    TotalBudget = table.Column<long?>(type: "bigint", nullable: true),
                    LastAggregateDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    NextAggregateDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ReportDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpenseCompleteUserDiv = table.Column<int>(type: "int", nullable: false),
                    ExpenseCompleteUserId = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by (WorkSiteId, ExpenseReportNo) rather than by the flag, so one work
                    // site can keep results for many report numbers.
                    table.PrimaryKey("PK_TbExpenseReportResult", x => new { x.WorkSiteId, x.ExpenseReportNo });
                });

            // Per-user check state for a report: eight required bit columns, InputConfirm through
            // RejectedFg, each hold true or false with no constraint between them, and
            // RejectedComment takes up to 200 characters.
            migrationBuilder.CreateTable(
                name: "TbExpenseReportUserCheck",
                columns: table => new
                {
                    UserDiv = table.Column<int>(type: "int", nullable: false),
                    UserId = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportNo = table.Column<int>(type: "int", nullable: false),
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    InputConfirm = table.Column<bool>(type: "bit", nullable: false),
                    Check1 = table.Column<bool>(type: "bit", nullable: false),
                    Check2 = table.Column<bool>(type: "bit", nullable: false),
                    Check3 = table.Column<bool>(type: "bit", nullable: false),
                    Approval = table.Column<bool>(type: "bit", nullable: false),
                    Approval2 = table.Column<bool>(type: "bit", nullable: false),
                    Approval3 = table.Column<bool>(type: "bit", nullable: false),
                    RejectedFg = table.Column<bool>(type: "bit", nullable: false),
                    RejectedComment = table.Column<string>(type: "nvarchar(200)", nullable: true),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Four-column key: user (UserDiv 1, UserId 7) can hold one row for report 3 at
                    // site 5 and another for report 3 at site 6, because WorkSiteId is part of the
                    // key.
                    table.PrimaryKey("PK_TbExpenseReportUserCheck", x => new { x.UserDiv, x.UserId, x.ExpenseReportNo, x.WorkSiteId });
                });

            // Expense rows per report item, combining budget fields (CategoryDiv, Budget,
            // NonBudgetedFg) with spending fields (ExpenseDate, ExpenseAmount, PaymentLimit) and
            // the completing user's Div and Id in one row.
            migrationBuilder.CreateTable(
                name: "TbExpense",
                columns: table => new
                {
                    WorkSiteId = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportNo = table.Column<int>(type: "int", nullable: false),
                    ExpenseSeq = table.Column<int>(type: "int", nullable: false),
                    ExpenseReportFg = table.Column<int>(type: "int", nullable: false),
                    NonBudgetedFg = table.Column<int>(type: "int", nullable: false),
                    CategoryDiv = table.Column<int>(type: "int", nullable: false),
                    Budget = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentMethod = table.Column<int>(type: "int", nullable: false),
                    LastAggregateDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    NextAggregateDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpenseDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpenseAmount = table.Column<long?>(type: "bigint", nullable: true),
                    PaymentLimit = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    BankAccountCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    BusinessCategoryCd = table.Column<string>(type: "nvarchar(20)", nullable: true),
                    Note = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    BillingDate = table.Column<string>(type: "nvarchar(17)", nullable: true),
                    ExpensePaymentResult = table.Column<int>(type: "int", nullable: false),
                    ExpenseCompleteUserDiv = table.Column<int>(type: "int", nullable: false),
                    ExpenseCompleteUserId = table.Column<int>(type: "int", nullable: false),
                    UpdDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Unlike TbExpenseDetail, this key starts with WorkSiteId, so
                    // (ExpenseReportNo, ExpenseSeq) only has to be unique within one work site.
                    table.PrimaryKey("PK_TbExpense", x => new { x.WorkSiteId, x.ExpenseReportNo, x.ExpenseSeq });
                });

            // Unique on the same single column as the primary key, so it accepts and rejects
            // exactly the same rows as PK_CommonParams.
            migrationBuilder.CreateIndex(
                name: "IX_CommonParams_Key",
                table: "CommonParams",
                column: "Key",
                unique: true);

            // Carries the same uniqueness as PK_TpManager, which is already on UserId.
            migrationBuilder.CreateIndex(
                name: "IX_TpManager_UserId",
                table: "TpManager",
                column: "UserId",
                unique: true);

            // Unique over UserId then UserName; since UserId is unique on its own, this never
            // stops two managers from sharing a UserName.
            migrationBuilder.CreateIndex(
                name: "IX_TpManager_UserName",
                table: "TpManager",
                columns: new[] { "UserId", "UserName" },
                unique: true);

            // Non-unique, ordered by UpdDate first and UserId second, so a query filtering or
            // sorting on UpdDate can read rows in that order with UserId breaking ties.
            migrationBuilder.CreateIndex(
                name: "IX_TpManager_UpdDate",
                table: "TpManager",
                columns: new[] { "UpdDate", "UserId" });

            // Same uniqueness as PK_TpUser.
            migrationBuilder.CreateIndex(
                name: "IX_TpUser_UserId",
                table: "TpUser",
                column: "UserId",
                unique: true);

            // As for managers, UserId leads the column list and is already unique, so users may
            // share a UserName.
            migrationBuilder.CreateIndex(
                name: "IX_TpUser_UserName",
                table: "TpUser",
                columns: new[] { "UserId", "UserName" },
                unique: true);

            // Supports reading users in UpdDate order, with UserId as the second sort column.
            migrationBuilder.CreateIndex(
                name: "IX_TpUser_UpdDate",
                table: "TpUser",
                columns: new[] { "UpdDate", "UserId" });

            // Same single column as PK_TbAsset.
            migrationBuilder.CreateIndex(
                name: "IX_TbAsset_AssetCd",
                table: "TbAsset",
                column: "AssetCd",
                unique: true);

            // Non-unique: many assets may share a DbUpdDate, and nulls are allowed because the
            // column is nullable.
            migrationBuilder.CreateIndex(
                name: "IX_TbAsset_DbUpdDate",
                table: "TbAsset",
                column: "DbUpdDate");

            // Same single column as PK_TbBankAccount.
            migrationBuilder.CreateIndex(
                name: "IX_TbBankAccount_BankAccountCd",
                table: "TbBankAccount",
                column: "BankAccountCd",
                unique: true);

            // DbUpdDate is nvarchar, so filters and sorts through this index compare strings
            // character by character, not numbers.
            migrationBuilder.CreateIndex(
                name: "IX_TbBankAccount_DbUpdDate",
                table: "TbBankAccount",
                column: "DbUpdDate");

            // Same column as PK_TbBase, so RowNo stays unique either way.
            migrationBuilder.CreateIndex(
                name: "IX_TbBase_RowNo",
                table: "TbBase",
                column: "RowNo",
                unique: true);

            // Same column as PK_TbBillingClient.
            migrationBuilder.CreateIndex(
                name: "IX_TbBillingClient_ClientId",
                table: "TbBillingClient",
                column: "ClientId",
                unique: true);

            // ClientId leads the column list and is already unique, so ClientCd may repeat across
            // clients or be null.
            migrationBuilder.CreateIndex(
                name: "IX_TbBillingClient_ClientCd",
                table: "TbBillingClient",
                columns: new[] { "ClientId", "ClientCd" },
                unique: true);

            // UpdDate first, then ClientId, the same shape as the TpManager and TpUser UpdDate
            // indexes.
            migrationBuilder.CreateIndex(
                name: "IX_TbBillingClient_UpdDate",
                table: "TbBillingClient",
                columns: new[] { "UpdDate", "ClientId" });

            // Same single column as PK_TbBusinessCategoryCd.
            migrationBuilder.CreateIndex(
                name: "IX_TbBusinessCategoryCd_BusinessCategoryCd",
                table: "TbBusinessCategoryCd",
                column: "BusinessCategoryCd",
                unique: true);

            // Non-unique; categories with a null DbUpdDate are allowed.
            migrationBuilder.CreateIndex(
                name: "IX_TbBusinessCategoryCd_DbUpdDate",
                table: "TbBusinessCategoryCd",
                column: "DbUpdDate");

            // Unique over ClientId, ChildWorkSiteId and ChildWorkSiteCd in that order; because
            // ChildWorkSiteId is the primary key, two child sites may still share a ClientId and a
            // ChildWorkSiteCd.
            migrationBuilder.CreateIndex(
                name: "IX_TbChildWorkSite_ClientId_ChildWorkSiteCd",
                table: "TbChildWorkSite",
                columns: new[] { "ClientId", "ChildWorkSiteId", "ChildWorkSiteCd" },
                unique: true);

            // Same single column as PK_TbChildWorkSite.
            migrationBuilder.CreateIndex(
                name: "IX_TbChildWorkSite_ChildWorkSiteId",
                table: "TbChildWorkSite",
                column: "ChildWorkSiteId",
                unique: true);

            // Non-unique on the nullable bank code, so many child sites may use one account or
            // none.
            migrationBuilder.CreateIndex(
                name: "IX_TbChildWorkSite_BankAccountCd",
                table: "TbChildWorkSite",
                column: "BankAccountCd");

            // This table has no DbUpdDate column, so the bigint UpdDate is its only indexed update
            // marker.
            migrationBuilder.CreateIndex(
                name: "IX_TbChildWorkSite_UpdDate",
                table: "TbChildWorkSite",
                column: "UpdDate");

            // Same single column as PK_TbConstruction.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstruction_WorkSiteId",
                table: "TbConstruction",
                column: "WorkSiteId",
                unique: true);

            // WorkSiteId leads and is already unique, so two work sites may share a WorkSiteCd.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstruction_WorkSiteId_WorkSiteCd",
                table: "TbConstruction",
                columns: new[] { "WorkSiteId", "WorkSiteCd" },
                unique: true);

            // BillingClientId is required in this table, so every work site appears in this index
            // with a value.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstruction_BillingClientId",
                table: "TbConstruction",
                column: "BillingClientId");

            // Non-unique on the nullable bank code; sites without one are indexed under null.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstruction_BankAccountCd",
                table: "TbConstruction",
                column: "BankAccountCd");

            // ConstructionManager is nullable, so sites with no manager are included under null.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstruction_ConstructionManager",
                table: "TbConstruction",
                column: "ConstructionManager");

            // Work sites have both a DbUpdDate string and an UpdDate bigint, and each gets its own
            // index, so either marker can be used to find changed rows.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstruction_DbUpdDate",
                table: "TbConstruction",
                column: "DbUpdDate");

            migrationBuilder.CreateIndex(
                name: "IX_TbConstruction_UpdDate",
                table: "TbConstruction",
                column: "UpdDate");

            // Same single column as PK_TbConstructionPayment.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_ConstructionPaymentUkey",
                table: "TbConstructionPayment",
                column: "ConstructionPaymentUkey",
                unique: true);

            // Unique over the key plus ConstructionPaymentSeq; since the key alone is already
            // unique, this adds no further limit and does not let one Ukey appear with several Seq
            // values.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_ConstructionPaymentUkey_ConstructionPaymentSeq",
                table: "TbConstructionPayment",
                columns: new[] { "ConstructionPaymentUkey", "ConstructionPaymentSeq" },
                unique: true);

            // Non-unique, since many payments may share one work site.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_WorkSiteId",
                table: "TbConstructionPayment",
                column: "WorkSiteId");

            // Indexes the child site's string code; this table stores ChildWorkSiteCd and no
            // ChildWorkSiteId.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_ChildWorkSiteCd",
                table: "TbConstructionPayment",
                column: "ChildWorkSiteCd");

            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_BankAccountCd",
                table: "TbConstructionPayment",
                column: "BankAccountCd");

            // ClientId is a nullable int here, so payments without a client are indexed under
            // null.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_ClientId",
                table: "TbConstructionPayment",
                column: "ClientId");

            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_BillingClientId",
                table: "TbConstructionPayment",
                column: "BillingClientId");

            // Lets payments be found by their nvarchar(20) category code.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_BusinessCategoryCd",
                table: "TbConstructionPayment",
                column: "BusinessCategoryCd");

            // String update marker for payments; see also the bigint UpdDate index that follows.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_DbUpdDate",
                table: "TbConstructionPayment",
                column: "DbUpdDate");

            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_UpdDate",
                table: "TbConstructionPayment",
                column: "UpdDate");

            // Unique over WorkSiteId, ConstructionPaymentUkey and ConstructionPaymentSeq; the name
            // ends in a tilde and must be written exactly so if a later migration drops or renames
            // this index.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPayment_WorkSiteId_ConstructionPaymentUkey_Co~",
                table: "TbConstructionPayment",
                columns: new[] { "WorkSiteId", "ConstructionPaymentUkey", "ConstructionPaymentSeq" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPaymentResult_BillingClientId",
                table: "TbConstructionPaymentResult",
                column: "BillingClientId");

            // Indexes only the completing user's Id, not its Div, so rows with the same Id but
            // different Div values share index entries. The name ends in a tilde and must be used
            // verbatim.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPaymentResult_ConstructionPaymentCompleteUser~",
                table: "TbConstructionPaymentResult",
                column: "ConstructionPaymentCompleteUserId");

            // BillingDate is a nullable string of up to 17 characters, so range queries through
            // this index compare text, not dates.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPaymentResult_BillingDate",
                table: "TbConstructionPaymentResult",
                column: "BillingDate");

            // Same text comparison applies to PaymentDate.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPaymentResult_PaymentDate",
                table: "TbConstructionPaymentResult",
                column: "PaymentDate");

            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPaymentResult_UpdDate",
                table: "TbConstructionPaymentResult",
                column: "UpdDate");

            // Same three columns, in the same order, as PK_TbConstructionPaymentResult; the
            // tilde-ended name must be kept exactly.
            migrationBuilder.CreateIndex(
                name: "IX_TbConstructionPaymentResult_ConstructionPaymentUkey_Constru~",
                table: "TbConstructionPaymentResult",
                columns: new[] { "ConstructionPaymentUkey", "ConstructionPaymentSeq", "Seq" },
                unique: true);

            // Non-unique: one work site has many Seq rows.
            migrationBuilder.CreateIndex(
                name: "IX_TbContractClient_WorkSiteId",
                table: "TbContractClient",
                column: "WorkSiteId");

            // ChildWorkSiteId is not part of the key, so this index is what serves lookups of
            // contract rows by child site.
            migrationBuilder.CreateIndex(
                name: "IX_TbContractClient_ChildWorkSiteId",
                table: "TbContractClient",
                column: "ChildWorkSiteId");

            // Indexes the nullable Base_ChildWorkSiteCd string; rows where it is unset sit under
            // null.
            migrationBuilder.CreateIndex(
                name: "IX_TbContractClient_Base_ChildWorkSiteCd",
                table: "TbContractClient",
                column: "Base_ChildWorkSiteCd");

            migrationBuilder.CreateIndex(
                name: "IX_TbContractClient_UpdDate",
                table: "TbContractClient",
                column: "UpdDate");

            // Non-unique; a billing client may have many claims.
            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaim_BillingClientId",
                table: "TbDebtorClaim",
                column: "BillingClientId");

            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaim_ChildWorkSiteId",
                table: "TbDebtorClaim",
                column: "ChildWorkSiteId");

            // Covers ConstructionPaymentUkey then ConstructionPaymentSeq, the same pair and order
            // as TbConstructionPayment's unique Ukey and Seq index, so claims for a payment can be
            // found by both values.
            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaim_ConstructionPaymentUkey_ConstructionPaymentSeq",
                table: "TbDebtorClaim",
                columns: new[] { "ConstructionPaymentUkey", "ConstructionPaymentSeq" });

            // Only TbDebtorClaim has DbUpdDate, so only it gets this index; the result table below
            // does not.
            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaim_DbUpdDate",
                table: "TbDebtorClaim",
                column: "DbUpdDate");

            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaim_UpdDate",
                table: "TbDebtorClaim",
                column: "UpdDate");

            // Mirrors IX_TbDebtorClaim_BillingClientId for result rows.
            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaimResult_BillingClientId",
                table: "TbDebtorClaimResult",
                column: "BillingClientId");

            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaimResult_ChildWorkSiteId",
                table: "TbDebtorClaimResult",
                column: "ChildWorkSiteId");

            // Same payment pair as the claim index; the tilde-ended name must be used exactly.
            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaimResult_ConstructionPaymentUkey_ConstructionPay~",
                table: "TbDebtorClaimResult",
                columns: new[] { "ConstructionPaymentUkey", "ConstructionPaymentSeq" });

            // Result rows are indexed by the bigint UpdDate only, as this table has no DbUpdDate.
            migrationBuilder.CreateIndex(
                name: "IX_TbDebtorClaimResult_UpdDate",
                table: "TbDebtorClaimResult",
                column: "UpdDate");

            // Same single column as PK_TbEmployee.
            migrationBuilder.CreateIndex(
                name: "IX_TbEmployee_EmployeeCd",
                table: "TbEmployee",
                column: "EmployeeCd",
                unique: true);

            // Non-unique; employees with a null DbUpdDate are allowed.
            migrationBuilder.CreateIndex(
                name: "IX_TbEmployee_DbUpdDate",
                table: "TbEmployee",
                column: "DbUpdDate");

            // Same three columns, same order, as PK_TbExpenseBudget.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseBudget_WorkSiteId_CategoryDiv_BudgetType",
                table: "TbExpenseBudget",
                columns: new[] { "WorkSiteId", "CategoryDiv", "BudgetType" },
                unique: true);

            // Non-unique; many budget rows can share one UpdDate value.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseBudget_UpdDate",
                table: "TbExpenseBudget",
                column: "UpdDate");

            // Same three columns as PK_TbExpenseBudgetTotal.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseBudgetTotal_WorkSiteId_CategoryDiv_BudgetType",
                table: "TbExpenseBudgetTotal",
                columns: new[] { "WorkSiteId", "CategoryDiv", "BudgetType" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseBudgetTotal_UpdDate",
                table: "TbExpenseBudgetTotal",
                column: "UpdDate");

            // Same three columns, same order, as PK_TbExpenseDetail.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetail_ExpenseReportNo_ExpenseSeq_ExpenseSeqDetail",
                table: "TbExpenseDetail",
                columns: new[] { "ExpenseReportNo", "ExpenseSeq", "ExpenseSeqDetail" },
                unique: true);

            // ExpenseReportNo is also the first key column, so this index serves the same
            // report-number lookups with a narrower entry.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetail_ExpenseReportNo",
                table: "TbExpenseDetail",
                column: "ExpenseReportNo");

            // ExpenseSeq is the second key column, so the primary key cannot serve lookups by it
            // alone; this index can, across all reports.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetail_ExpenseSeq",
                table: "TbExpenseDetail",
                column: "ExpenseSeq");

            // Non-unique on the nullable bank code of each detail line.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetail_BankAccountCd",
                table: "TbExpenseDetail",
                column: "BankAccountCd");

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetail_BusinessCategoryCd",
                table: "TbExpenseDetail",
                column: "BusinessCategoryCd");

            // String update marker for detail lines, alongside the bigint UpdDate index that
            // follows.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetail_DbUpdDate",
                table: "TbExpenseDetail",
                column: "DbUpdDate");

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetail_UpdDate",
                table: "TbExpenseDetail",
                column: "UpdDate");

            // Same three columns as PK_TbExpenseDetailResult; the tilde-ended name must be used
            // exactly.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetailResult_ExpenseReportNo_ExpenseSeq_ExpenseSeq~",
                table: "TbExpenseDetailResult",
                columns: new[] { "ExpenseReportNo", "ExpenseSeq", "ExpenseSeqDetail" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetailResult_BankAccountCd",
                table: "TbExpenseDetailResult",
                column: "BankAccountCd");

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetailResult_BusinessCategoryCd",
                table: "TbExpenseDetailResult",
                column: "BusinessCategoryCd");

            // Indexes only the completing user's Id, not the Div, so rows differing only in Div
            // share entries.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetailResult_ExpenseCompleteUserId",
                table: "TbExpenseDetailResult",
                column: "ExpenseCompleteUserId");

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseDetailResult_UpdDate",
                table: "TbExpenseDetailResult",
                column: "UpdDate");

            // Same two columns as PK_TbExpenseMonthly.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseMonthly_WorkSiteId_CategoryDiv",
                table: "TbExpenseMonthly",
                columns: new[] { "WorkSiteId", "CategoryDiv" },
                unique: true);

            // Non-unique index on the bigint update marker.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseMonthly_UpdDate",
                table: "TbExpenseMonthly",
                column: "UpdDate");

            // Same two columns as PK_TbExpenseReport.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReport_WorkSiteId_ExpenseReportFg",
                table: "TbExpenseReport",
                columns: new[] { "WorkSiteId", "ExpenseReportFg" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReport_ExpenseReportNo",
                table: "TbExpenseReport",
                column: "ExpenseReportNo");

            // One index per user Id column for registrant, updater and submitter; the matching Div
            // columns are not indexed.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReport_RegistrantUserId",
                table: "TbExpenseReport",
                column: "RegistrantUserId");

            // Lets reports be found by the Id of the user who last updated them.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReport_UpdateUserId",
                table: "TbExpenseReport",
                column: "UpdateUserId");

            // Lets reports be found by submitter Id.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReport_SubmitUserId",
                table: "TbExpenseReport",
                column: "SubmitUserId");

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReport_UpdDate",
                table: "TbExpenseReport",
                column: "UpdDate");

            // Same two columns as PK_TbExpenseReportResult.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReportResult_WorkSiteId_ExpenseReportNo",
                table: "TbExpenseReportResult",
                columns: new[] { "WorkSiteId", "ExpenseReportNo" },
                unique: true);

            // ExpenseReportNo is the second key column, so the key cannot serve lookups by report
            // number alone; this index can.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReportResult_ExpenseReportNo",
                table: "TbExpenseReportResult",
                column: "ExpenseReportNo");

            // Indexes the completing user's Id without its Div.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReportResult_ExpenseCompleteUserId",
                table: "TbExpenseReportResult",
                column: "ExpenseCompleteUserId");

            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReportResult_UpdDate",
                table: "TbExpenseReportResult",
                column: "UpdDate");

            // Same four columns, same order, as PK_TbExpenseReportUserCheck; the tilde-ended name
            // must be used exactly.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReportUserCheck_UserDiv_UserId_ExpenseReportNo_Wor~",
                table: "TbExpenseReportUserCheck",
                columns: new[] { "UserDiv", "UserId", "ExpenseReportNo", "WorkSiteId" },
                unique: true);

            // WorkSiteId is the last key column, so the primary key cannot serve lookups by work
            // site alone; this index can.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReportUserCheck_WorkSiteId",
                table: "TbExpenseReportUserCheck",
                column: "WorkSiteId");

            // Non-unique index on the bigint update marker for check rows.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpenseReportUserCheck_UpdDate",
                table: "TbExpenseReportUserCheck",
                column: "UpdDate");

            // Same three columns, same order, as PK_TbExpense.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpense_WorkSiteId_ExpenseReportNo_ExpenseSeq",
                table: "TbExpense",
                columns: new[] { "WorkSiteId", "ExpenseReportNo", "ExpenseSeq" },
                unique: true);

            // ExpenseReportNo is the second key column, so this index serves lookups by report
            // number across work sites.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpense_ExpenseReportNo",
                table: "TbExpense",
                column: "ExpenseReportNo");

            // ExpenseSeq alone, for lookups by item number regardless of report or site.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpense_ExpenseSeq",
                table: "TbExpense",
                column: "ExpenseSeq");

            // Non-unique on the nullable bank code; items without one sit under null.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpense_BankAccountCd",
                table: "TbExpense",
                column: "BankAccountCd");

            migrationBuilder.CreateIndex(
                name: "IX_TbExpense_BusinessCategoryCd",
                table: "TbExpense",
                column: "BusinessCategoryCd");

            // Indexes the completing user's Id without its Div, as in the result tables.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpense_ExpenseCompleteUserId",
                table: "TbExpense",
                column: "ExpenseCompleteUserId");

            // Last index Up creates; any table added later must have its indexes created after its
            // CreateTable, as here.
            migrationBuilder.CreateIndex(
                name: "IX_TbExpense_UpdDate",
                table: "TbExpense",
                column: "UpdDate");
        }

        /// <summary>
        /// Reverts Up by dropping every table it created, in the same order. Dropping a table
        /// removes its rows, primary key and indexes with it, so no DropIndex calls are needed, and
        /// with no foreign keys declared the order has no dependency to satisfy.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each DropTable deletes all rows held in that table, so running Down cannot be undone
            // by reapplying Up; the tables come back empty.
            migrationBuilder.DropTable(
                name: "CommonParams");

            migrationBuilder.DropTable(
                name: "TpManager");

            migrationBuilder.DropTable(
                name: "TpUser");

            // Dropping SyncDataModels removes every per-table row with its four bigint values.
            migrationBuilder.DropTable(
                name: "SyncDataModels");

            migrationBuilder.DropTable(
                name: "TbAsset");

            migrationBuilder.DropTable(
                name: "TbBankAccount");

            migrationBuilder.DropTable(
                name: "TbBase");

            migrationBuilder.DropTable(
                name: "TbBillingClient");

            migrationBuilder.DropTable(
                name: "TbBusinessCategoryCd");

            migrationBuilder.DropTable(
                name: "TbChildWorkSite");

            migrationBuilder.DropTable(
                name: "TbConstruction");

            // Payment and result tables are dropped separately; no cascade links them.
            migrationBuilder.DropTable(
                name: "TbConstructionPayment");

            migrationBuilder.DropTable(
                name: "TbConstructionPaymentResult");

            migrationBuilder.DropTable(
                name: "TbContractClient");

            // The claim and claim-result tables share a key shape but are separate tables, each
            // with its own drop.
            migrationBuilder.DropTable(
                name: "TbDebtorClaim");

            migrationBuilder.DropTable(
                name: "TbDebtorClaimResult");

            migrationBuilder.DropTable(
                name: "TbEmployee");

            migrationBuilder.DropTable(
                name: "TbExpenseBudget");

            migrationBuilder.DropTable(
                name: "TbExpenseBudgetTotal");

            migrationBuilder.DropTable(
                name: "TbExpenseDetail");

            migrationBuilder.DropTable(
                name: "TbExpenseDetailResult");

            migrationBuilder.DropTable(
                name: "TbExpenseMonthly");

            migrationBuilder.DropTable(
                name: "TbExpenseReport");

            migrationBuilder.DropTable(
                name: "TbExpenseReportResult");

            migrationBuilder.DropTable(
                name: "TbExpenseReportUserCheck");

            // Dropping TbExpense also removes the seven indexes Up created on it.
            migrationBuilder.DropTable(
                name: "TbExpense");
        }
    }
}
