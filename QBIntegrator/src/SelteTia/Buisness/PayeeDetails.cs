/*
 * Gives a pair of payee and QuickBooks id value equality, so two instances with the same strings
 * compare equal and hash alike.
 */
using System;

namespace SelteTia.Buisness
{
    public class PayeeDetails : IEquatable<PayeeDetails>
    {
        public string Payee { get; set; }
        public string QBId { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as PayeeDetails);
        }

        /// <summary>
        /// Uses ordinal string comparison, so a difference in case, or null against empty, makes
        /// two instances unequal.
        /// </summary>
        public bool Equals(PayeeDetails other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.Payee != other.Payee)
            {
                return false;
            }

            if (this.QBId != other.QBId)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts at 13 and folds in each non-empty field as hash*7 plus that field's hash. Null
        /// and empty fields add nothing, so an instance with both fields unset hashes to 13.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 13;

            if (!string.IsNullOrEmpty(Payee))
            {
                hash = (hash * 7) + Payee.GetHashCode();
            }

            if (!string.IsNullOrEmpty(QBId))
            {
                hash = (hash * 7) + QBId.GetHashCode();
            }

            return hash;
        }
    }
}
