using QBIntegrator.Models.Integrator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace QBIntegrator.Extensions
{
    /// <summary>
    /// Batching and the sort orders of the case expense and settlement deposit tabs.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Splits the list into consecutive batches of at most size items.
        /// </summary>
        public static IEnumerable<List<T>> ChunkBy<T>(this List<T> source, int size)
        {
            for (var i = 0; i < source.Count; i += size)
            {
                yield return source.GetRange(i, Math.Min(size, source.Count - i));
            }
        }

        /// <summary>
        /// Sorts by "Date", "Provider" or "Ref No"; sortOrder "DESC" reverses. Any other key leaves
        /// the order as it is.
        /// </summary>
        public static IQueryable<ExpenseViewModel> GetSortedAndOrderedExpenseLines(this IQueryable<ExpenseViewModel> lines, string sortBy, string sortOrder)
        {
            switch (sortBy)
            {
                case "Date":
                    return Sort(lines, a => a.Date, sortOrder);
                case "Provider":
                    return Sort(lines, a => a.Provider != null ? a.Provider.FullName : null, sortOrder);
                case "Ref No":
                    return Sort(lines, a => a.Reference, sortOrder);
                default:
                    return lines;
            }
        }

        /// <summary>
        /// Sorts by "Date" or "Provider"; sortOrder "DESC" reverses. Any other key leaves the order
        /// as it is.
        /// </summary>
        public static IQueryable<SettlementDepositsViewModel> GetSortedAndOrderedDepositLines(this IQueryable<SettlementDepositsViewModel> lines, string sortBy, string sortOrder)
        {
            switch (sortBy)
            {
                case "Date":
                    return Sort(lines, a => a.Date, sortOrder);
                case "Provider":
                    return Sort(lines, a => a.Provider != null ? a.Provider.FullName : null, sortOrder);
                default:
                    return lines;
            }
        }

        private static IQueryable<T> Sort<T, TKey>(IQueryable<T> lines, Expression<Func<T, TKey>> key, string sortOrder)
        {
            return sortOrder == "DESC" ? lines.OrderByDescending(key) : lines.OrderBy(key);
        }
    }
}
