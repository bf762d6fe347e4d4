/*
 * Collects boolean lambda filters, each tagged AND or OR, and merges them into one expression tree
 * over a single shared parameter, so query providers that translate expressions can use the
 * result. Entries keep call order, and ToExpression folds them strictly left to right, so no
 * operator precedence applies.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace AS.Core.Helpers
{
    public class PredicateBuilder<T>
    {
        /// <summary>
        /// Each entry's operator joins it to everything before it; the operator stored with the
        /// first entry is never read.
        /// </summary>
        private readonly List<(Expression<Func<T, bool>> Expression, Operator Op)> _expressions = new List<(Expression<Func<T, bool>> Expression, Operator Op)>();

        public PredicateBuilder(Expression<Func<T, bool>> expression)
        {
            _expressions.Add((expression, Operator.And));
        }

        public PredicateBuilder()
        { }

        /// <summary>
        /// AND
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public PredicateBuilder<T> And(Expression<Func<T, bool>> expression)
        {
            _expressions.Add((expression, Operator.And));
            return this;
        }

        /// <summary>
        /// OR
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public PredicateBuilder<T> Or(Expression<Func<T, bool>> expression)
        {
            _expressions.Add((expression, Operator.Or));
            return this;
        }

        /// <summary>
        /// AND/OR
        /// </summary>
        /// <param name="op"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public PredicateBuilder<T> Add(Operator op, Expression<Func<T, bool>> expression)
        {
            _expressions.Add((expression, op));
            return this;
        }

        public Expression<Func<T, bool>> ToExpression()
        {
            // An empty builder yields a filter that accepts every item.
            if (_expressions.Count == 0)
            {
                return x => true;
            }

            var parameter = Expression.Parameter(typeof(T), "x");
            Expression body = null;

            foreach (var (expression, op) in _expressions)
            {
                // Each source lambda has its own parameter object; rewriting it to the shared one
                // keeps the combined body from referring to parameters the final lambda does not
                // declare.
                var replacedBody = new ReplaceExpressionVisitor
                    (expression.Parameters[0], parameter)
                    .Visit(expression.Body);

                if (body == null)
                {
                    body = replacedBody;
                }
                else
                {
                    // Left fold: new PredicateBuilder<T>(a).Or(b).And(c) gives (a || b) && c, not
                    // a || (b && c); AndAlso and OrElse keep short-circuit evaluation.
                    body = op == Operator.And
                        ? Expression.AndAlso(body, replacedBody)
                        : Expression.OrElse(body, replacedBody);
                }
            }

            return Expression.Lambda<Func<T, bool>>(body, parameter);
        }

        private sealed class ReplaceExpressionVisitor : ExpressionVisitor
        {
            private readonly Expression _oldValue;
            private readonly Expression _newValue;

            public ReplaceExpressionVisitor(Expression oldValue, Expression newValue)
            {
                _oldValue = oldValue;
                _newValue = newValue;
            }

            public override Expression Visit(Expression node)
            {
                // Matching is by reference, so only the exact parameter instance of the lambda
                // being rewritten is swapped.
                return node == _oldValue ? _newValue : base.Visit(node);
            }
        }
    }
}
