/*
 * Gives a payee name and its QBId value-based equality, for comparing or keying instances.
 */
using System;

namespace QBIntegrator.ClientHelpers
{
    public class PayeeDetails : IEquatable<PayeeDetails>
    {
        public string Payee { get; set; }
        public string QBId { get; set; }

        public override bool Equals(object obj)
        {
            // A non-PayeeDetails argument becomes null through the as cast, so it compares
            // unequal.
            return Equals(obj as PayeeDetails);
        }
        public bool Equals(PayeeDetails other)
        {
            if (other == null)
            {
                return false;
            }
            // String != compares ordinally and case-sensitively; two nulls match.
            if (Payee != other.Payee)
            {
                return false;
            }
            else if (QBId != other.QBId)
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            int hash = 13;
            // Null and empty strings are both skipped, so they hash alike; with both skipped the
            // result stays 13.
            if (!string.IsNullOrEmpty(Payee)) hash = (hash * 7) + Payee.GetHashCode();
            if (!string.IsNullOrEmpty(QBId)) hash = (hash * 7) + QBId.GetHashCode();
            return hash;
        }
    }
}
