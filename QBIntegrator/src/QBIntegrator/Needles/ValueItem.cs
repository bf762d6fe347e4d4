/*
 * Value item record with amounts, dates, payer and payee text, a case reference and its payments,
 * plus the response types it nests.
 */
using SelteTia.Needles;
using System;
using QBIntegrator.Models.Enums;
using System.Collections.Generic;

namespace QBIntegrator.Needles
{
    public class ValueItem
    {
        public Guid Id { get; set; }

        public decimal AmountRequested { get; set; }

        public CategoryResponse Category { get; set; }

        public ValueCode Code { get; set; }

        public string CheckNumbers { get; set; }

        /// <summary>
        /// DatePaid is text here, unlike the DateTime? request and submit dates and unlike
        /// PaymentResponse.DatePaid.
        /// </summary>
        public string DatePaid { get; set; }

        public DateTime? DateRequested { get; set; }

        public DateTime? DateSubmitted { get; set; }

        public decimal Due { get; set; }

        public bool HasLien { get; set; }

        public string Memo { get; set; }

        public decimal NumberOfPeriods { get; set; }

        /// <summary>
        /// PaidBy and PaidTo are plain strings here, while each payment holds them as
        /// PaidByResponse and PaidToResponse objects.
        /// </summary>
        public string PaidBy { get; set; }

        public string PaidTo { get; set; }

        public MdlTransactionNames Provider { get; set; }

        public decimal Rate { get; set; }

        public decimal Reduction { get; set; }

        public string Reference { get; set; }

        public string Reference2 { get; set; }

        public string SettlementMemo { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? StopDate { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal TotalAmountAdjustedToCd { get; set; }

        public decimal TotalDueAdjustedToCd { get; set; }

        public decimal TotalAdjustment { get; set; }

        public decimal TotalPaid { get; set; }

        /// <summary>
        /// Initialized so Case is never null on a new item; until it is filled, Id is Guid.Empty
        /// and CaseNumber is 0.
        /// </summary>
        public CaseResponse Case { get; set; } = new CaseResponse();

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<PaymentResponse> Payments { get; set; } = new List<PaymentResponse>();
    }

    public class CategoryResponse
    {
        public Guid Id { get; set; }

        public bool Active { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// Also used as TimesAndValuesVM.Case; ValueHelper prints CaseNumber with ToString, so 1234
    /// shows as "1234".
    /// </summary>
    public class CaseResponse
    {
        public Guid Id { get; set; }
        public int CaseNumber { get; set; }
    }

    /// <summary>
    /// One payment on a value item with a CreditDebit marker, payer and payee references, an
    /// external link string and the owning case by id.
    /// </summary>
    public class PaymentResponse
    {
        public Guid Id { get; set; }

        public CreditDebit CreditDebit { get; set; }

        public decimal Amount { get; set; }

        public DateTime? DatePaid { get; set; }

        public string Reference { get; set; }

        public ValueTransactionType TransactionType { get; set; }

        public PaidByResponse PaidBy { get; set; }

        public PaidToResponse PaidTo { get; set; }

        public string ExtLink { get; set; }

        /// <summary>
        /// Not nullable here, unlike ValuePayment.DtfValueItemId.
        /// </summary>
        public Guid DtfValueItemId { get; set; }

        public CaseForPaymentResponse Case { get; set; }

        public bool DisbursementRequested { get; set; }
    }

    public class CaseForPaymentResponse
    {
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Payer reference that carries its own CreditDebit as well as its id and title.
    /// </summary>
    public class PaidByResponse
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public CreditDebit CreditDebit { get; set; }
    }

    public class PaidToResponse
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
    }
}
