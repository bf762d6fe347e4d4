/*
 * Tests that PredicateBuilder folds several lambdas into one expression evaluated left to right,
 * and that HtmlCleanerHelper.GetText reduces markup to plain text.
 */
using System.Linq;
using AS.Core.Helpers;
using Xunit;

namespace AS.Core.Tests
{
    /// <summary>
    /// PredicateBuilder and HtmlCleanerHelper.
    /// </summary>
    public class HelperTests
    {
        [Fact]
        public void PredicatesCombineOnOneParameterLeftToRight()
        {
            var numbers = Enumerable.Range(1, 10).ToList();
            // This evaluates as (x < 3 || y > 8) && even: over 1..10 the first part keeps 1, 2, 9
            // and 10, and the last part keeps 2 and 10.
            var predicate = new PredicateBuilder<int>(x => x < 3).Or(y => y > 8).And(z => z % 2 == 0).ToExpression();

            Assert.Equal(new[] { 2, 10 }, numbers.Where(predicate.Compile()));
            // The three lambdas' parameters must be merged into one.
            Assert.Single(predicate.Parameters);
            Assert.Equal(numbers, numbers.Where(new PredicateBuilder<int>().ToExpression().Compile()));
            // Or-ing onto an empty builder gives just the added condition, which keeps 1, 2 and 3.
            Assert.Equal(new[] { 1, 2, 3 }, numbers.Where(new PredicateBuilder<int>().Add(Operator.Or, x => x <= 3).ToExpression().Compile()));
        }

        [Fact]
        public void HtmlIsReducedToItsText()
        {
            var html = "<div style=\"color:red\">  Dear <b>client</b>,<!-- note --><style>p{}</style>" +
                       "<script>alert('x')</script>\n\n\n &lt;i&gt;see&lt;/i&gt; <a href=\"mailto:a@b.c\">a@b.c</a> </div>";

            // Tags, the comment, the style and script contents and the decoded &lt;i&gt; markup
            // all vanish. The run of newlines collapses to one, and both ends are trimmed.
            Assert.Equal("Dear client,\n see a@b.c", HtmlCleanerHelper.GetText(html));
            Assert.Equal(string.Empty, HtmlCleanerHelper.GetText("  "));
            Assert.Equal(string.Empty, HtmlCleanerHelper.GetText(null));
        }
    }
}
