// Stand-in for the QuickBooks QBFC15/QBXMLRP2 interop: request, record and value objects over qbXML elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Interop.QBFC15
{
    /// <summary>
    /// One qbXML element seen through the QBFC interfaces. A request node (Write) builds its element as
    /// values are set; a returned node reads a copy of a company record and gives null for absent fields.
    /// The OR/filter levels of the object model have no element of their own in qbXML, so they return this.
    /// </summary>
    internal class QBNode :
        IAccountQuery, IORAccountListQuery, IAccountListFilter, IORNameFilter, INameFilter, ICheckQuery, IORTxnQuery, ITxnFilter,
        IEntityFilter, IOREntityFilter, IORDateRangeFilter, IModifiedDateRangeFilter, ITxnDateRangeFilter, IORTxnDateRangeFilter,
        ITxnDateFilter, ICustomerQuery, IORCustomerListQuery, ICustomerListFilter, IVendorQuery, IORVendorListQuery, IVendorListFilter,
        IBillQuery, IORBillQuery, IBillFilter, IORRefNumberFilter, IRefNumberFilter, IDepositQuery, IORDepositQuery, IDepositFilter,
        ICompanyQuery, IEntityQuery, IJobTypeQuery, IORListQuery, IListFilter, ITxnDeletedQuery, IDeletedDateRangeFilter,
        IQBBaseRef, IAddress, IAccountMod, IExpenseLineMod, ICheckAdd, ICheckMod, ICustomerMod, IVendorMod, IDepositInfoMod,
        IORDepositLineAdd, IORDepositLineMod, IDepositLineAdd, IDepositLineMod, IDepositAdd, IDepositMod, IJobTypeAdd,
        IAccountRet, IExpenseLineRet, ICheckRet, ILinkedTxn, IBillRet, ICompanyRet, ICustomerRet, IVendorRet, IDepositLineRet,
        IDepositRet, IOREntityRet, IJobTypeRet, ITxnDeletedRet
    {
        internal readonly XElement X;
        private readonly QBNode _parent;
        internal readonly bool Write;
        private readonly Dictionary<string, QBNode> _kids = new Dictionary<string, QBNode>();

        internal QBNode(XElement x, QBNode parent, bool write) { X = x; _parent = parent; Write = write; }

        /// <summary>Puts a request element built on first use into its parent, once something is set in it.</summary>
        internal void Attach()
        {
            if (_parent == null || X.Parent != null) return;
            _parent.Attach();
            // Elements go into the request in the order the caller first sets them: an attached
            // parent here, a list line at Append, or a value at Set. QBFC writes its request
            // elements in qbXML schema order whatever order the values were set in. Code that sets
            // fields out of schema order can therefore produce qbXML here that differs from what
            // QBFC would send.
            _parent.X.Add(X);
        }

        private QBNode Kid(string name)
        {
            if (!Write) { var e = X.Element(name); return e == null ? null : new QBNode(e, this, false); }
            if (!_kids.TryGetValue(name, out var node))
                _kids[name] = node = new QBNode(X.Element(name) ?? new XElement(name), this, true);
            return node;
        }

        private T V<T>(string name) where T : QBVal, new() =>
            !Write && X.Element(name) == null ? null : new T { Owner = this, Name = name };

        private QBNodeList List(string name) => Write || X.Element(name) != null ? new QBNodeList(this, name) : null;
        private QBValList Vals(string name) => new QBValList(this, name);

        // Filter levels without an element of their own
        public IORAccountListQuery ORAccountListQuery => this;
        public IAccountListFilter AccountListFilter => this;
        public IORNameFilter ORNameFilter => this;
        public IORTxnQuery ORTxnQuery => this;
        public ITxnFilter TxnFilter => this;
        public IOREntityFilter OREntityFilter => this;
        public IORDateRangeFilter ORDateRangeFilter => this;
        public IORTxnDateRangeFilter ORTxnDateRangeFilter => this;
        public ITxnDateFilter TxnDateFilter => this;
        public IORCustomerListQuery ORCustomerListQuery => this;
        public ICustomerListFilter CustomerListFilter => this;
        public IORVendorListQuery ORVendorListQuery => this;
        public IVendorListFilter VendorListFilter => this;
        public IORBillQuery ORBillQuery => this;
        public IBillFilter BillFilter => this;
        public IORRefNumberFilter ORRefNumberFilter => this;
        public IORDepositQuery ORDepositQuery => this;
        public IDepositFilter DepositFilter => this;
        public IORListQuery ORListQuery => this;
        public IListFilter ListFilter => this;
        public IORDepositLineAdd ORDepositLineAdd => this;
        public IORDepositLineMod ORDepositLineMod => this;
        public IDepositInfo DepositInfo => this;
        public IDepositInfoMod DepositInfoMod => this;

        // Elements
        public INameFilter NameFilter => Kid("NameFilter");
        public IEntityFilter EntityFilter => Kid("EntityFilter");
        public IModifiedDateRangeFilter ModifiedDateRangeFilter => Kid("ModifiedDateRangeFilter");
        public ITxnDateRangeFilter TxnDateRangeFilter => Kid("TxnDateRangeFilter");
        public IRefNumberFilter RefNumberFilter => Kid("RefNumberFilter");
        public IDeletedDateRangeFilter DeletedDateRangeFilter => Kid("DeletedDateRangeFilter");
        public IQBBaseRef AccountRef => Kid("AccountRef");
        public IQBBaseRef PayeeEntityRef => Kid("PayeeEntityRef");
        public IQBBaseRef CustomerRef => Kid("CustomerRef");
        public IQBBaseRef ParentRef => Kid("ParentRef");
        public IQBBaseRef DepositToAccountRef => Kid("DepositToAccountRef");
        public IQBBaseRef PaymentMethodRef => Kid("PaymentMethodRef");
        public IQBBaseRef EntityRef => Kid("EntityRef");
        public IQBBaseRef VendorRef => Kid("VendorRef");
        public IAddress BillAddress => Kid("BillAddress");
        public IAddress ShipAddress => Kid("ShipAddress");
        public IAddress VendorAddress => Kid("VendorAddress");
        public IAddress Address => Kid("Address");
        public ICustomerRet CustomerRet => X.Name == "CustomerRet" ? this : Kid("CustomerRet");
        public IVendorRet VendorRet => X.Name == "VendorRet" ? this : Kid("VendorRet");

        // Lists
        public IBSTRList ListIDList => Vals("ListID");
        public IBSTRList TxnIDList => Vals("TxnID");
        public IBSTRList FullNameList => Vals("FullName");
        public IENAccountTypeList AccountTypeList => Vals("AccountType");
        public IENTxnDelTypeList TxnDelTypeList => Vals("TxnDelType");
        public IExpenseLineAddList ExpenseLineAddList => List("ExpenseLineAdd");
        public IExpenseLineModList ExpenseLineModList => List("ExpenseLineMod");
        public IDepositLineAddList DepositLineAddList => List("DepositLineAdd");
        public IDepositLineModList DepositLineModList => List("DepositLineMod");
        public IExpenseLineRetList ExpenseLineRetList => List("ExpenseLineRet");
        public IDepositLineRetList DepositLineRetList => List("DepositLineRet");
        public ILinkedTxnList LinkedTxnList => List("LinkedTxn");

        // Values
        public IQBIDType ListID => V<QBStr>("ListID");
        public IQBIDType TxnID => V<QBStr>("TxnID");
        public IQBIDType TxnLineID => V<QBStr>("TxnLineID");
        public IQBStringType EditSequence => V<QBStr>("EditSequence");
        public IQBStringType Name => V<QBStr>("Name");
        public IQBStringType FullName => V<QBStr>("FullName");
        public IQBStringType Memo => V<QBStr>("Memo");
        public IQBStringType Desc => V<QBStr>("Desc");
        public IQBStringType AccountNumber => V<QBStr>("AccountNumber");
        public IQBStringType CompanyName => V<QBStr>("CompanyName");
        public IQBStringType LegalCompanyName => V<QBStr>("LegalCompanyName");
        public IQBStringType CompanyType => V<QBStr>("CompanyType");
        public IQBStringType Salutation => V<QBStr>("Salutation");
        public IQBStringType FirstName => V<QBStr>("FirstName");
        public IQBStringType MiddleName => V<QBStr>("MiddleName");
        public IQBStringType LastName => V<QBStr>("LastName");
        public IQBStringType Suffix => V<QBStr>("Suffix");
        public IQBStringType JobTitle => V<QBStr>("JobTitle");
        public IQBStringType Phone => V<QBStr>("Phone");
        public IQBStringType AltPhone => V<QBStr>("AltPhone");
        public IQBStringType Fax => V<QBStr>("Fax");
        public IQBStringType Email => V<QBStr>("Email");
        public IQBStringType TaxRegistrationNumber => V<QBStr>("TaxRegistrationNumber");
        public IQBStringType RefNumber => V<QBStr>("RefNumber");
        public IQBStringType CheckNumber => V<QBStr>("CheckNumber");
        public IQBStringType iteratorID => V<QBStr>("iteratorID");
        public IQBStringType Addr1 => V<QBStr>("Addr1");
        public IQBStringType Addr2 => V<QBStr>("Addr2");
        public IQBStringType Addr3 => V<QBStr>("Addr3");
        public IQBStringType Addr4 => V<QBStr>("Addr4");
        public IQBStringType Addr5 => V<QBStr>("Addr5");
        public IQBStringType City => V<QBStr>("City");
        public IQBStringType State => V<QBStr>("State");
        public IQBStringType PostalCode => V<QBStr>("PostalCode");
        public IQBStringType Country => V<QBStr>("Country");
        public IQBStringType Note => V<QBStr>("Note");
        public IQBBoolType IsActive => V<QBBool>("IsActive");
        public IQBBoolType IsToBePrinted => V<QBBool>("IsToBePrinted");
        public IQBBoolType IsPaid => V<QBBool>("IsPaid");
        public IQBBoolType IncludeLineItems => V<QBBool>("IncludeLineItems");
        public IQBBoolType IncludeLinkedTxns => V<QBBool>("IncludeLinkedTxns");
        public IQBAmountType Amount => V<QBAmount>("Amount");
        public IQBAmountType AmountDue => V<QBAmount>("AmountDue");
        public IQBAmountType DepositTotal => V<QBAmount>("DepositTotal");
        public IQBIntType MaxReturned => V<QBInt>("MaxReturned");
        public IQBDateType TxnDate => V<QBDate>("TxnDate");
        public IQBDateType DueDate => V<QBDate>("DueDate");
        public IQBDateType FromTxnDate => V<QBDate>("FromTxnDate");
        public IQBDateType ToTxnDate => V<QBDate>("ToTxnDate");
        public IQBDateTimeType TimeCreated => V<QBDateTime>("TimeCreated");
        public IQBDateTimeType TimeModified => V<QBDateTime>("TimeModified");
        public IQBDateTimeType TimeDeleted => V<QBDateTime>("TimeDeleted");
        public IQBDateTimeType FromModifiedDate => V<QBDateTime>("FromModifiedDate");
        public IQBDateTimeType FromDeletedDate => V<QBDateTime>("FromDeletedDate");
        public IQBDateTimeType ToDeletedDate => V<QBDateTime>("ToDeletedDate");
        public IQBENmetaDataType metaData => V<QBMetaData>("metaData");
        public IQBENiteratorType iterator => V<QBIterator>("iterator");
        public IQBENMatchCriterionType MatchCriterion => V<QBMatchCriterion>("MatchCriterion");
        public IQBENActiveStatusType ActiveStatus => V<QBActiveStatus>("ActiveStatus");
        public IQBENPaidStatusType PaidStatus => V<QBPaidStatus>("PaidStatus");
        public IQBENAccountTypeType AccountType => V<QBAccountType>("AccountType");
        public IQBENSpecialAccountTypeType SpecialAccountType => V<QBSpecialAccountType>("SpecialAccountType");
        public IQBENBillableStatusType BillableStatus => V<QBBillableStatus>("BillableStatus");
        public IQBENTxnDelTypeType TxnDelType => V<QBTxnDelType>("TxnDelType");
    }

    /// <summary>The repeated child elements of one name (all children when the name is null).</summary>
    internal class QBNodeList :
        IExpenseLineAddList, IExpenseLineModList, IDepositLineAddList, IDepositLineModList,
        IAccountRetList, ICheckRetList, IExpenseLineRetList, IBillRetList, ILinkedTxnList, ICustomerRetList, IVendorRetList,
        IDepositRetList, IDepositLineRetList, IOREntityRetList, IJobTypeRetList, ITxnDeletedRetList
    {
        private readonly QBNode _owner;
        private readonly string _name;

        internal QBNodeList(QBNode owner, string name) { _owner = owner; _name = name; }

        private IEnumerable<XElement> Items => _name == null ? _owner.X.Elements() : _owner.X.Elements(_name);
        public int Count => Items.Count();
        private QBNode At(int i) => new QBNode(Items.ElementAt(i), _owner, _owner.Write);

        private QBNode Append()
        {
            _owner.Attach();
            var line = new XElement(_name);
            _owner.X.Add(line);
            return new QBNode(line, _owner, true);
        }

        IExpenseLineAdd IExpenseLineAddList.Append() => Append();
        IExpenseLineMod IExpenseLineModList.Append() => Append();
        IDepositLineAdd IDepositLineAddList.Append() => Append();
        IDepositLineMod IDepositLineModList.Append() => Append();
        IAccountRet IAccountRetList.GetAt(int index) => At(index);
        ICheckRet ICheckRetList.GetAt(int index) => At(index);
        IExpenseLineRet IExpenseLineRetList.GetAt(int index) => At(index);
        IBillRet IBillRetList.GetAt(int index) => At(index);
        ILinkedTxn ILinkedTxnList.GetAt(int index) => At(index);
        ICustomerRet ICustomerRetList.GetAt(int index) => At(index);
        IVendorRet IVendorRetList.GetAt(int index) => At(index);
        IDepositRet IDepositRetList.GetAt(int index) => At(index);
        IDepositLineRet IDepositLineRetList.GetAt(int index) => At(index);
        IOREntityRet IOREntityRetList.GetAt(int index) => At(index);
        IJobTypeRet IJobTypeRetList.GetAt(int index) => At(index);
        ITxnDeletedRet ITxnDeletedRetList.GetAt(int index) => At(index);
    }

    /// <summary>Repeated simple values, such as the ListID elements of a query.</summary>
    internal class QBValList : IBSTRList, IENAccountTypeList, IENTxnDelTypeList
    {
        private readonly QBNode _owner;
        private readonly string _name;

        internal QBValList(QBNode owner, string name) { _owner = owner; _name = name; }

        public void Add(string val) { if (val == null) return; _owner.Attach(); _owner.X.Add(new XElement(_name, val)); }
        public void Add(ENAccountType val) => Add(QBText.Enum(val));
        public void Add(ENTxnDelType val) => Add(QBText.Enum(val));
    }

    /// <summary>Text forms of qbXML values.</summary>
    internal static class QBText
    {
        internal static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>qbXML writes enum values without their lower-case prefix: atBank is "Bank".</summary>
        internal static string Enum<T>(T val) => Strip(val.ToString());
        internal static string Strip(string name) => name?.TrimStart("abcdefghijklmnopqrstuvwxyz".ToCharArray());
        internal static T ParseEnum<T>(string text) where T : struct =>
            (T)System.Enum.GetValues(typeof(T)).Cast<object>().First(v => string.Equals(Strip(v.ToString()), Strip(text), StringComparison.OrdinalIgnoreCase));
        internal static string Date(DateTime d) => d.ToString("yyyy-MM-dd", Inv);
        internal static string DateTime(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", Inv);
        internal static DateTime ParseDate(string s) => System.DateTime.Parse(s, Inv, DateTimeStyles.AllowWhiteSpaces);
        internal static string Amount(double a) => a.ToString("0.00", Inv);
        internal static double ParseAmount(string s) => double.Parse(s, NumberStyles.Float, Inv);
        internal static bool ParseBool(string s) => s == "1" || string.Equals(s?.Trim(), "true", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>A single value: the child element Name of Owner.</summary>
    internal abstract class QBVal
    {
        internal QBNode Owner;
        internal string Name;

        protected string Text => Owner.X.Element(Name)?.Value;

        protected void Set(string text)
        {
            if (text == null) return;
            Owner.Attach();
            Owner.X.SetElementValue(Name, text);
        }
    }

    internal sealed class QBStr : QBVal, IQBStringType, IQBIDType
    {
        public void SetValue(string val) => Set(val);
        public string GetValue() => Text;
    }

    internal sealed class QBBool : QBVal, IQBBoolType
    {
        public void SetValue(bool val) => Set(val ? "true" : "false");
        public bool GetValue() => QBText.ParseBool(Text);
    }

    internal sealed class QBAmount : QBVal, IQBAmountType
    {
        public void SetValue(double val) => Set(QBText.Amount(val));
        public double GetValue() => QBText.ParseAmount(Text);
    }

    internal sealed class QBInt : QBVal, IQBIntType
    {
        public void SetValue(int val) => Set(val.ToString(QBText.Inv));
    }

    internal sealed class QBDate : QBVal, IQBDateType
    {
        public void SetValue(DateTime val) => Set(QBText.Date(val));
        public DateTime GetValue() => QBText.ParseDate(Text);
    }

    internal sealed class QBDateTime : QBVal, IQBDateTimeType
    {
        public void SetValue(DateTime val, bool asDateOnly = false) => Set(asDateOnly ? QBText.Date(val) : QBText.DateTime(val));
        public DateTime GetValue() => QBText.ParseDate(Text);
    }

    /// <summary>An enum value; GetAsString gives the member name (atBank), which the program parses back.</summary>
    internal class QBEnum<T> : QBVal, IQBENType<T> where T : struct
    {
        public void SetValue(T val) => Set(QBText.Enum(val));
        public T GetValue() => QBText.ParseEnum<T>(Text);
        public string GetAsString() => Text == null ? null : GetValue().ToString();
        public void SetAsString(string val) => SetValue(QBText.ParseEnum<T>(val));
    }

    internal sealed class QBAccountType : QBEnum<ENAccountType>, IQBENAccountTypeType { }
    internal sealed class QBSpecialAccountType : QBEnum<ENSpecialAccountType>, IQBENSpecialAccountTypeType { }
    internal sealed class QBMatchCriterion : QBEnum<ENMatchCriterion>, IQBENMatchCriterionType { }
    internal sealed class QBActiveStatus : QBEnum<ENActiveStatus>, IQBENActiveStatusType { }
    internal sealed class QBPaidStatus : QBEnum<ENPaidStatus>, IQBENPaidStatusType { }
    internal sealed class QBBillableStatus : QBEnum<ENBillableStatus>, IQBENBillableStatusType { }
    internal sealed class QBIterator : QBEnum<ENiterator>, IQBENiteratorType { }
    internal sealed class QBMetaData : QBEnum<ENmetaData>, IQBENmetaDataType { }
    internal sealed class QBTxnDelType : QBEnum<ENTxnDelType>, IQBENTxnDelTypeType { }
}
