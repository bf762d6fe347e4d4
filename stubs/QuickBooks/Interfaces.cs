// Stand-in for the QuickBooks QBFC15/QBXMLRP2 interop: the enums and interfaces the program calls.
using System;

namespace Interop.QBFC15
{
    public enum ENAccountType { atAccountsPayable, atAccountsReceivable, atBank, atCostOfGoodsSold, atCreditCard, atEquity, atExpense, atFixedAsset, atIncome, atLongTermLiability, atNonPosting, atOtherAsset, atOtherCurrentAsset, atOtherCurrentLiability, atOtherExpense, atOtherIncome }
    public enum ENSpecialAccountType { satAccountsPayable, satAccountsReceivable, satUndepositedFunds }
    public enum ENMatchCriterion { mcStartsWith, mcContains, mcEndsWith }
    public enum ENActiveStatus { asActiveOnly, asInactiveOnly, asAll }
    public enum ENPaidStatus { psAll, psPaidOnly, psNotPaidOnly }
    public enum ENBillableStatus { bsBillable, bsNotBillable, bsHasBeenBilled }
    public enum ENiterator { itStart, itContinue, itStop }
    public enum ENmetaData { mdNoMetaData, mdMetaDataOnly, mdMetaDataAndResponseData }
    public enum ENRqOnError { roeStop, roeContinue }
    public enum ENOpenMode { omSingleUser, omMultiUser, omDontCare }
    public enum ENReleaseLevel { rlPreAlpha, rlAlpha, rlBeta, rlRelease }
    public enum ENTxnDelType { tdtBill, tdtCheck, tdtDeposit }

    /// <summary>Response kinds; the program compares them after (int) casts, so every value is distinct.</summary>
    public enum ENResponseType
    {
        rtAccountAddRs = 1, rtAccountModRs = 2, rtAccountQueryRs = 3,
        rtCheckAddRs = 4, rtCheckModRs = 5, rtCheckQueryRs = 6,
        rtCustomerAddRs = 7, rtCustomerModRs = 8, rtCustomerQueryRs = 9,
        rtVendorAddRs = 10, rtVendorModRs = 11, rtVendorQueryRs = 12,
        rtDepositAddRs = 13, rtDepositModRs = 14, rtDepositQueryRs = 15,
        rtCompanyQueryRs = 16, rtTxnDeletedQueryRs = 17,
        rtBillRetList = 19, rtJobTypeRet = 20, rtJobTypeRetList = 21, rtEntityQueryRs = 22
    }

    // Value wrappers
    public interface IQBStringType { void SetValue(string val); string GetValue(); }
    public interface IQBIDType { void SetValue(string val); string GetValue(); }
    public interface IQBBoolType { void SetValue(bool val); bool GetValue(); }
    public interface IQBAmountType { void SetValue(double val); double GetValue(); }
    /// <summary>
    /// Only SetValue is declared here. The QBFC int type also has GetValue, so code that reads an
    /// int value back will not compile against this stub.
    /// </summary>
    public interface IQBIntType { void SetValue(int val); }
    public interface IQBDateType { void SetValue(DateTime val); DateTime GetValue(); }
    public interface IQBDateTimeType { void SetValue(DateTime val, bool asDateOnly = false); DateTime GetValue(); }
    public interface IQBENType<T> { void SetValue(T val); T GetValue(); string GetAsString(); void SetAsString(string val); }
    public interface IQBENAccountTypeType : IQBENType<ENAccountType> { }
    public interface IQBENSpecialAccountTypeType : IQBENType<ENSpecialAccountType> { }
    public interface IQBENMatchCriterionType : IQBENType<ENMatchCriterion> { }
    public interface IQBENActiveStatusType : IQBENType<ENActiveStatus> { }
    public interface IQBENPaidStatusType : IQBENType<ENPaidStatus> { }
    public interface IQBENBillableStatusType : IQBENType<ENBillableStatus> { }
    public interface IQBENiteratorType : IQBENType<ENiterator> { }
    public interface IQBENmetaDataType : IQBENType<ENmetaData> { }
    public interface IQBENTxnDelTypeType : IQBENType<ENTxnDelType> { }
    public interface IQBENResponseTypeType { int GetValue(); }

    // Simple lists
    public interface IBSTRList { void Add(string val); }
    public interface IENAccountTypeList { void Add(ENAccountType val); }
    public interface IENTxnDelTypeList { void Add(ENTxnDelType val); }

    // Session and messages
    public interface IQBSessionManager
    {
        void OpenConnection(string appID, string appName);
        void BeginSession(string qbFile, ENOpenMode openMode);
        void EndSession();
        void CloseConnection();
        IMsgSetRequest CreateMsgSetRequest(string country, short qbXMLMajorVersion, short qbXMLMinorVersion);
        IMsgSetResponse DoRequests(IMsgSetRequest request);
        void GetVersion(out short majorVersion, out short minorVersion, out ENReleaseLevel releaseLevel, out short releaseNumber);
    }
    public interface IAttributes { ENRqOnError OnError { get; set; } }
    public interface IMsgSetRequest
    {
        IAttributes Attributes { get; }
        IAccountAdd AppendAccountAddRq(); IAccountMod AppendAccountModRq(); IAccountQuery AppendAccountQueryRq();
        IBillQuery AppendBillQueryRq();
        ICheckAdd AppendCheckAddRq(); ICheckMod AppendCheckModRq(); ICheckQuery AppendCheckQueryRq();
        ICompanyQuery AppendCompanyQueryRq();
        ICustomerAdd AppendCustomerAddRq(); ICustomerMod AppendCustomerModRq(); ICustomerQuery AppendCustomerQueryRq();
        IDepositAdd AppendDepositAddRq(); IDepositMod AppendDepositModRq(); IDepositQuery AppendDepositQueryRq();
        IEntityQuery AppendEntityQueryRq();
        IJobTypeAdd AppendJobTypeAddRq(); IJobTypeQuery AppendJobTypeQueryRq();
        ITxnDeletedQuery AppendTxnDeletedQueryRq();
        IVendorAdd AppendVendorAddRq(); IVendorMod AppendVendorModRq(); IVendorQuery AppendVendorQueryRq();
    }
    public interface IMsgSetResponse { IResponseList ResponseList { get; } }
    public interface IResponseList { int Count { get; } IResponse GetAt(int index); }
    public interface IResponse
    {
        int StatusCode { get; }
        string StatusMessage { get; }
        object Detail { get; }
        IQBENResponseTypeType Type { get; }
        string iteratorID { get; }
        int iteratorRemainingCount { get; }
    }

    // Query filters
    public interface IAccountQuery { IQBENmetaDataType metaData { get; } IORAccountListQuery ORAccountListQuery { get; } }
    public interface IORAccountListQuery { IBSTRList FullNameList { get; } IAccountListFilter AccountListFilter { get; } }
    public interface IAccountListFilter { IORNameFilter ORNameFilter { get; } IENAccountTypeList AccountTypeList { get; } }
    public interface IORNameFilter { INameFilter NameFilter { get; } }
    public interface INameFilter { IQBENMatchCriterionType MatchCriterion { get; } IQBStringType Name { get; } }
    public interface ICheckQuery { IQBENmetaDataType metaData { get; } IQBBoolType IncludeLineItems { get; } IORTxnQuery ORTxnQuery { get; } }
    public interface IORTxnQuery { ITxnFilter TxnFilter { get; } }
    public interface ITxnFilter { IEntityFilter EntityFilter { get; } IORDateRangeFilter ORDateRangeFilter { get; } }
    public interface IEntityFilter { IOREntityFilter OREntityFilter { get; } }
    public interface IOREntityFilter { IBSTRList ListIDList { get; } }
    public interface IORDateRangeFilter { IModifiedDateRangeFilter ModifiedDateRangeFilter { get; } ITxnDateRangeFilter TxnDateRangeFilter { get; } }
    public interface IModifiedDateRangeFilter { IQBDateTimeType FromModifiedDate { get; } }
    public interface ITxnDateRangeFilter { IORTxnDateRangeFilter ORTxnDateRangeFilter { get; } }
    public interface IORTxnDateRangeFilter { ITxnDateFilter TxnDateFilter { get; } }
    public interface ITxnDateFilter { IQBDateType FromTxnDate { get; } IQBDateType ToTxnDate { get; } }
    public interface ICustomerQuery { IQBENmetaDataType metaData { get; } IQBENiteratorType iterator { get; } IQBStringType iteratorID { get; } IORCustomerListQuery ORCustomerListQuery { get; } }
    public interface IORCustomerListQuery { IBSTRList ListIDList { get; } ICustomerListFilter CustomerListFilter { get; } }
    public interface ICustomerListFilter { IORNameFilter ORNameFilter { get; } IQBIntType MaxReturned { get; } IQBDateTimeType FromModifiedDate { get; } IQBENActiveStatusType ActiveStatus { get; } }
    public interface IVendorQuery { IQBENmetaDataType metaData { get; } IORVendorListQuery ORVendorListQuery { get; } }
    public interface IORVendorListQuery { IBSTRList ListIDList { get; } IVendorListFilter VendorListFilter { get; } }
    public interface IVendorListFilter { IORNameFilter ORNameFilter { get; } }
    public interface IBillQuery { IQBENmetaDataType metaData { get; } IQBENiteratorType iterator { get; } IQBStringType iteratorID { get; } IQBBoolType IncludeLineItems { get; } IQBBoolType IncludeLinkedTxns { get; } IORBillQuery ORBillQuery { get; } }
    public interface IORBillQuery { IBillFilter BillFilter { get; } }
    public interface IBillFilter { IQBIntType MaxReturned { get; } IORDateRangeFilter ORDateRangeFilter { get; } IEntityFilter EntityFilter { get; } IORRefNumberFilter ORRefNumberFilter { get; } IQBENPaidStatusType PaidStatus { get; } }
    public interface IORRefNumberFilter { IRefNumberFilter RefNumberFilter { get; } }
    public interface IRefNumberFilter { IQBENMatchCriterionType MatchCriterion { get; } IQBStringType RefNumber { get; } }
    public interface IDepositQuery { IQBENiteratorType iterator { get; } IQBStringType iteratorID { get; } IQBBoolType IncludeLineItems { get; } IORDepositQuery ORDepositQuery { get; } }
    public interface IORDepositQuery { IBSTRList TxnIDList { get; } IDepositFilter DepositFilter { get; } }
    public interface IDepositFilter { IQBIntType MaxReturned { get; } IORDateRangeFilter ORDateRangeFilter { get; } IEntityFilter EntityFilter { get; } }
    public interface ICompanyQuery { }
    public interface IEntityQuery { IORListQuery ORListQuery { get; } }
    public interface IJobTypeQuery { IORListQuery ORListQuery { get; } }
    public interface IORListQuery { IBSTRList ListIDList { get; } IListFilter ListFilter { get; } }
    public interface IListFilter { IORNameFilter ORNameFilter { get; } }
    public interface ITxnDeletedQuery { IDeletedDateRangeFilter DeletedDateRangeFilter { get; } IENTxnDelTypeList TxnDelTypeList { get; } }
    public interface IDeletedDateRangeFilter { IQBDateTimeType FromDeletedDate { get; } IQBDateTimeType ToDeletedDate { get; } }

    // Adds and mods
    public interface IQBBaseRef { IQBIDType ListID { get; } IQBStringType FullName { get; } }
    public interface IAddress { IQBStringType Addr1 { get; } IQBStringType Addr2 { get; } IQBStringType Addr3 { get; } IQBStringType Addr4 { get; } IQBStringType Addr5 { get; } IQBStringType City { get; } IQBStringType State { get; } IQBStringType PostalCode { get; } IQBStringType Country { get; } IQBStringType Note { get; } }
    public interface IAccountAdd { IQBStringType Name { get; } IQBBoolType IsActive { get; } IQBStringType AccountNumber { get; } IQBStringType Desc { get; } IQBENAccountTypeType AccountType { get; } }
    public interface IAccountMod : IAccountAdd { IQBIDType ListID { get; } IQBStringType EditSequence { get; } }
    public interface IExpenseLineAdd { IQBBaseRef AccountRef { get; } IQBAmountType Amount { get; } IQBStringType Memo { get; } IQBBaseRef CustomerRef { get; } }
    public interface IExpenseLineMod : IExpenseLineAdd { IQBIDType TxnLineID { get; } }
    public interface IExpenseLineAddList { IExpenseLineAdd Append(); }
    public interface IExpenseLineModList { IExpenseLineMod Append(); }
    public interface ICheckAdd { IQBBaseRef AccountRef { get; } IQBBaseRef PayeeEntityRef { get; } IQBDateType TxnDate { get; } IQBStringType Memo { get; } IQBBoolType IsToBePrinted { get; } IExpenseLineAddList ExpenseLineAddList { get; } }
    public interface ICheckMod { IQBIDType TxnID { get; } IQBStringType EditSequence { get; } IQBBaseRef AccountRef { get; } IQBBaseRef PayeeEntityRef { get; } IQBDateType TxnDate { get; } IQBStringType Memo { get; } IQBBoolType IsToBePrinted { get; } IExpenseLineModList ExpenseLineModList { get; } }
    public interface INameAdd
    {
        IQBStringType Name { get; } IQBBoolType IsActive { get; } IQBStringType CompanyName { get; } IQBStringType Salutation { get; }
        IQBStringType FirstName { get; } IQBStringType MiddleName { get; } IQBStringType LastName { get; } IQBStringType JobTitle { get; }
        IAddress ShipAddress { get; } IQBStringType Phone { get; } IQBStringType AltPhone { get; } IQBStringType Fax { get; } IQBStringType Email { get; }
    }
    public interface ICustomerAdd : INameAdd { IQBBaseRef ParentRef { get; } IAddress BillAddress { get; } }
    public interface ICustomerMod : ICustomerAdd { IQBIDType ListID { get; } IQBStringType EditSequence { get; } }
    public interface IVendorAdd : INameAdd { IAddress VendorAddress { get; } IQBStringType TaxRegistrationNumber { get; } }
    public interface IVendorMod : IVendorAdd { IQBIDType ListID { get; } IQBStringType EditSequence { get; } }
    public interface IDepositInfo { IQBBaseRef EntityRef { get; } IQBBaseRef AccountRef { get; } IQBStringType Memo { get; } IQBStringType CheckNumber { get; } IQBBaseRef PaymentMethodRef { get; } IQBAmountType Amount { get; } }
    public interface IDepositInfoMod : IDepositInfo { }
    public interface IORDepositLineAdd { IDepositInfo DepositInfo { get; } }
    public interface IORDepositLineMod { IDepositInfoMod DepositInfoMod { get; } }
    public interface IDepositLineAdd { IORDepositLineAdd ORDepositLineAdd { get; } }
    public interface IDepositLineMod { IORDepositLineMod ORDepositLineMod { get; } }
    public interface IDepositLineAddList { IDepositLineAdd Append(); }
    public interface IDepositLineModList { IDepositLineMod Append(); }
    public interface IDepositAdd { IQBDateType TxnDate { get; } IQBBaseRef DepositToAccountRef { get; } IQBStringType Memo { get; } IDepositLineAddList DepositLineAddList { get; } }
    public interface IDepositMod { IQBIDType TxnID { get; } IQBStringType EditSequence { get; } IQBDateType TxnDate { get; } IQBBaseRef DepositToAccountRef { get; } IQBStringType Memo { get; } IDepositLineModList DepositLineModList { get; } }
    public interface IJobTypeAdd { IQBStringType Name { get; } IQBBoolType IsActive { get; } IQBBaseRef ParentRef { get; } }

    // Returned records
    public interface IAccountRet
    {
        IQBIDType ListID { get; } IQBDateTimeType TimeCreated { get; } IQBDateTimeType TimeModified { get; } IQBStringType EditSequence { get; }
        IQBStringType Name { get; } IQBStringType FullName { get; } IQBBoolType IsActive { get; }
        IQBENAccountTypeType AccountType { get; } IQBENSpecialAccountTypeType SpecialAccountType { get; } IQBStringType AccountNumber { get; } IQBStringType Desc { get; }
    }
    public interface IExpenseLineRet { IQBIDType TxnLineID { get; } IQBBaseRef AccountRef { get; } IQBAmountType Amount { get; } IQBStringType Memo { get; } IQBBaseRef CustomerRef { get; } IQBENBillableStatusType BillableStatus { get; } }
    public interface ICheckRet
    {
        IQBIDType TxnID { get; } IQBDateTimeType TimeCreated { get; } IQBDateTimeType TimeModified { get; } IQBStringType EditSequence { get; }
        IQBBaseRef AccountRef { get; } IQBBaseRef PayeeEntityRef { get; } IQBStringType RefNumber { get; } IQBDateType TxnDate { get; } IQBAmountType Amount { get; }
        IQBStringType Memo { get; } IAddress Address { get; } IQBBoolType IsToBePrinted { get; } IExpenseLineRetList ExpenseLineRetList { get; }
    }
    public interface ILinkedTxn { IQBStringType RefNumber { get; } }
    public interface IBillRet { IQBIDType TxnID { get; } IQBBoolType IsPaid { get; } IQBBaseRef VendorRef { get; } IQBDateType TxnDate { get; } IQBDateType DueDate { get; } IQBAmountType AmountDue { get; } IQBStringType RefNumber { get; } IQBStringType Memo { get; } ILinkedTxnList LinkedTxnList { get; } IExpenseLineRetList ExpenseLineRetList { get; } }
    public interface ICompanyRet { IQBStringType CompanyName { get; } IQBStringType LegalCompanyName { get; } IAddress Address { get; } IQBStringType Phone { get; } IQBStringType Email { get; } IQBStringType CompanyType { get; } }
    public interface ICustomerRet { IQBIDType ListID { get; } IQBStringType EditSequence { get; } IQBStringType FullName { get; } IQBStringType Salutation { get; } IQBStringType FirstName { get; } IQBStringType MiddleName { get; } IQBStringType LastName { get; } IQBStringType Suffix { get; } IQBStringType CompanyName { get; } IQBStringType Phone { get; } IQBStringType AltPhone { get; } IQBStringType Email { get; } IQBStringType Fax { get; } IQBBoolType IsActive { get; } IAddress BillAddress { get; } IAddress ShipAddress { get; } IQBStringType JobTitle { get; } IQBBaseRef ParentRef { get; } }
    public interface IVendorRet { IQBIDType ListID { get; } IQBStringType EditSequence { get; } IQBStringType Name { get; } IQBBoolType IsActive { get; } IQBStringType FirstName { get; } IQBStringType MiddleName { get; } IQBStringType LastName { get; } IAddress VendorAddress { get; } }
    public interface IDepositLineRet { IQBIDType TxnLineID { get; } IQBBaseRef EntityRef { get; } IQBBaseRef AccountRef { get; } IQBStringType Memo { get; } IQBBaseRef PaymentMethodRef { get; } IQBAmountType Amount { get; } }
    public interface IDepositRet
    {
        IQBIDType TxnID { get; } IQBDateTimeType TimeCreated { get; } IQBDateTimeType TimeModified { get; } IQBStringType EditSequence { get; }
        IQBDateType TxnDate { get; } IQBBaseRef DepositToAccountRef { get; } IQBStringType Memo { get; } IQBAmountType DepositTotal { get; } IDepositLineRetList DepositLineRetList { get; }
    }
    public interface IOREntityRet { ICustomerRet CustomerRet { get; } IVendorRet VendorRet { get; } }
    public interface IJobTypeRet { IQBIDType ListID { get; } IQBStringType Name { get; } IQBStringType FullName { get; } IQBBoolType IsActive { get; } }
    public interface ITxnDeletedRet { IQBENTxnDelTypeType TxnDelType { get; } IQBIDType TxnID { get; } IQBDateTimeType TimeCreated { get; } IQBDateTimeType TimeDeleted { get; } IQBStringType RefNumber { get; } }

    public interface IAccountRetList { int Count { get; } IAccountRet GetAt(int index); }
    public interface ICheckRetList { int Count { get; } ICheckRet GetAt(int index); }
    public interface IExpenseLineRetList { int Count { get; } IExpenseLineRet GetAt(int index); }
    public interface IBillRetList { int Count { get; } IBillRet GetAt(int index); }
    public interface ILinkedTxnList { int Count { get; } ILinkedTxn GetAt(int index); }
    public interface ICustomerRetList { int Count { get; } ICustomerRet GetAt(int index); }
    public interface IVendorRetList { int Count { get; } IVendorRet GetAt(int index); }
    public interface IDepositRetList { int Count { get; } IDepositRet GetAt(int index); }
    public interface IDepositLineRetList { int Count { get; } IDepositLineRet GetAt(int index); }
    public interface IOREntityRetList { int Count { get; } IOREntityRet GetAt(int index); }
    public interface IJobTypeRetList { int Count { get; } IJobTypeRet GetAt(int index); }
    public interface ITxnDeletedRetList { int Count { get; } ITxnDeletedRet GetAt(int index); }
}
