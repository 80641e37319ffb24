/*
 * Checks the arithmetic evaluator CEval and the CalInput field built on it, feeding expression
 * strings and comparing the decimals they give or the exceptions they throw.
 */
using System;
using System.Collections.Generic;
using MyEval;
using MyMoney;
using Xunit;

namespace MyMoney.Tests
{
    public class CalculatorTests
    {
        [Theory]
        [InlineData("2*3+1", 7)]
        [InlineData("1+2*3", 7)]
        [InlineData("(1+2)*3", 9)]
        [InlineData("8/4/2", 1)]
        [InlineData("10-4-3", 3)]
        [InlineData(" 2.5 * 4 ", 10)]
        public void EvalKeepsPrecedenceParenthesesAndLeftToRight(string expression, decimal expected)
        {
            // "8/4/2" gives 1 only when read left to right, as (8/4)/2, where 8/(4/2) would give
            // 4; likewise "10-4-3" is (10-4)-3 = 3.
            Assert.Equal(expected, CEval.Eval(expression));
        }

        [Theory]
        [InlineData("")]
        [InlineData("3*")]
        [InlineData("-5")]
        [InlineData("4/0")]
        public void EvalRejectsIncompleteExpressions(string expression)
        {
            Assert.ThrowsAny<Exception>(() => CEval.Eval(expression));
        }

        [Fact]
        public void CalInputValueFollowsTypingAndCountsBadExpressionsAsZero()
        {
            using (var input = new CalInput())
            {
                var seen = new List<decimal>();
                input.ValueChanged += (sender, e) => seen.Add(input.Value);
                input.Text = "2*3+1";
                Assert.Equal(7m, input.Value);
                // "3+4" also makes 7, so Value does not change and ValueChanged is not raised;
                // seen records only 7, then 0 from the unfinished "7*".
                input.Text = "3+4";
                input.Text = "7*";
                Assert.Equal(0m, input.Value);
                Assert.Equal(new[] { 7m, 0m }, seen);
            }
        }
    }
}
