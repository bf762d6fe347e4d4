/*
 * Lists the ways a value payment can be made. Each member has an explicit integer and a
 * Description attribute holding its display text. Because the integers are fixed, a stored or
 * transmitted number keeps its meaning only while existing members keep their values.
 */
using System.ComponentModel;

namespace QBIntegrator.Models.Enums
{
    public enum ValuePaymentMethod
    {
        [Description("Paper Check")] Check = 0,
        [Description("Credit Card")] CreditCard = 1,
        [Description("American Express")] AmericanExpress = 2,
        [Description("Discover")] Discover = 3,
        [Description("MasterCard")] MasterCard = 4,
        [Description("Visa")] Visa = 5,
        [Description("Cash")] Cash = 6,
        [Description("ACH")] ACH = 7,
        [Description("Zelle")] Zelle = 8,
        [Description("PayPal")] PayPal = 9,
        [Description("Venmo")] Venmo = 10,
        [Description("Gift Card")] GiftCard = 11,
        [Description("e-Check")] ECheck = 12,
        [Description("E-MasterCard")] EMasterCard = 13,
        [Description("Physical MasterCard")] PhysicalMasterCard = 14,
        [Description("E-Prepaid Debit Card")] EPrepaidDebitCard = 15,
        [Description("Physical Debit Card")] PhysicalDebitCard = 16,
        /// <summary>
        /// Other holds the highest value, 17, so a new member appended after it leaves every
        /// existing number unchanged.
        /// </summary>
        [Description("Other")] Other = 17
    }
}
