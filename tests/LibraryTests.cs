using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.DecisionMethods;
using Models.FuzzyNumbers;
using Models.TNorm;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        private static Triangular Crisp(double value)
        {
            return new Triangular(value, value, value);
        }

        [Fact]
        public void TriangularParsesComputesAndInverts()
        {
            var parsed = new Triangular("(1/2,1,3)");
            Assert.Equal(new[] { 0.5, 1, 3 }, new[] { parsed.l, parsed.m, parsed.u });
            var sum = parsed + new Triangular(1, 2, 3);
            Assert.Equal(new[] { 1.5, 3, 6 }, new[] { sum.l, sum.m, sum.u });
            var difference = new Triangular(4, 5, 6) - new Triangular(1, 2, 3);
            Assert.Equal(new[] { 1.0, 3, 5 }, new[] { difference.l, difference.m, difference.u });
            var inverse = new Triangular(2, 4, 5).Inverse();
            Assert.Equal(new[] { 0.2, 0.25, 0.5 }, new[] { inverse.l, inverse.m, inverse.u });
            Assert.Equal(2, new Triangular(1, 2, 3).Defuzzify());
            Assert.Throws<Exception>(() => new Triangular(3, 2, 1));
        }

        [Fact]
        public void TriangularMaxIsTheGreatestByRankingValue()
        {
            var items = new List<Triangular> { new Triangular(1, 2, 3), new Triangular(2, 3, 7), new Triangular(0, 1, 2) };
            Assert.Same(items[1], items.Max());
            Assert.Same(items[2], items.Min());
        }

        [Fact]
        public void VikorGivesSRAndQForThreeAlternativesAndTwoCriteria()
        {
            var matrix = new[] { new[] { Crisp(7), Crisp(3) }, new[] { Crisp(5), Crisp(9) }, new[] { Crisp(9), Crisp(5) } };
            var vikor = new Vikor(new List<double> { 0.6, 0.4 }, matrix, 0.5);
            Assert.Equal(new[] { 0.7, 0.6, 0.26667 }, vikor.DefuzifiedS.Select(current => Math.Round(current, 5)));
            Assert.Equal(new[] { 0.4, 0.6, 0.26667 }, vikor.DefuzifiedR.Select(current => Math.Round(current, 5)));
            Assert.Equal(new[] { 0.7, 0.88462, 0 }, vikor.DefuzifiedQ.Select(current => Math.Round(current, 5)));
        }

        [Fact]
        public void It2hfnParsesScoresAndAveragesWithWeights()
        {
            var number = new It2hfn("{l,h}");
            Assert.Equal(2, number.MembershipDegrees.Count);
            var sum = number + new It2hfn("{m}");
            Assert.Equal(2, sum.MembershipDegrees.Count);
            Assert.True(sum.GetScore() > number.GetScore());
            var average = It2hfn.GetWeightedAverage(new List<double> { 0.5, 0.5 }, new List<It2hfn> { new It2hfn("{h}"), new It2hfn("{h}") });
            Assert.Equal(new It2hfn("{h}").GetScore(), average.GetScore(), 6);
            Assert.Throws<Exception>(() => new It2hfn().GetScore());
        }

        [Fact]
        public void It2hfnWeightedAverageRefusesBadWeights()
        {
            var numbers = new List<It2hfn> { new It2hfn("{h}"), new It2hfn("{l}") };
            Assert.Contains(">=0", Assert.Throws<Exception>(() => It2hfn.GetWeightedAverage(new List<double> { 1.5, -0.5 }, numbers)).Message);
            Assert.Contains("must be 1", Assert.Throws<Exception>(() => It2hfn.GetWeightedAverage(new List<double> { 0.5, 0.2 }, numbers)).Message);
            Assert.Contains("must be equal", Assert.Throws<Exception>(() => It2hfn.GetWeightedAverage(new List<double> { 1 }, numbers)).Message);
        }

        [Fact]
        public void TNormsAndConormsOfBothFamilies()
        {
            Assert.Equal(0.25, new AlgebraicTNorm().T(0.5, 0.5), 10);
            Assert.Equal(0.75, new AlgebraicTNorm().S(0.5, 0.5), 10);
            Assert.Equal(0.2, new EisteinTNorm().T(0.5, 0.5), 10);
            Assert.Equal(0.8, new EisteinTNorm().S(0.5, 0.5), 10);
        }

        [Fact]
        public void IntegerWrappersDivideAsIntegers()
        {
            Assert.Equal(3, (int)(IntMathClass)new IntMathClass(7).Divide((MathClass)new IntMathClass(2)));
            Assert.Equal(3, (int)new IntMathI(7).Divide(2));
            Assert.Throws<DivideByZeroException>(() => new IntMathI(7).Divide(0));
        }

        [Fact]
        public void ThePriorityVectorCheckRefusesNonPositiveEntriesAndSumsAboveOne()
        {
            Assert.Contains("index (1)", Assert.Throws<Exception>(() => new FuzzyPreferenceProgram(new[] { 0.5, 0, 0.5 })).Message);
            Assert.Contains("more than 1", Assert.Throws<Exception>(() => new FuzzyPreferenceProgram(new[] { 0.6, 0.6 })).Message);
        }

        [Fact]
        public void TopsisRanksAlternativesAndRefusesMismatchedWeights()
        {
            var topsis = new Topsis(new List<string> { "A", "B" }, new List<string> { "c1", "c2" }, new List<double> { 0.25, 0.75 });
            topsis.Weights.Add(new List<double> { 4, 0 });
            topsis.Weights.Add(new List<double> { 0, 2 });
            topsis.GetOverallPreference();
            topsis.GetScores();
            Assert.Equal("B", topsis.GetBestAlternative());
            Assert.Equal(new[] { 1, 0 }, topsis.GetRanking().Select(current => current.Index));
            Assert.Throws<Exception>(() => new Topsis(new List<string> { "A" }, new List<string> { "c1" }, new List<double> { 0.5, 0.5 }));
        }

        [Fact]
        public void It2hfFahpInnerDependencyHoldsEveryAlternativesScoreInEachRow()
        {
            var fahp = new Models.DecisionMethods.It2hfHybridBusiness.Fahp(new List<string> { "a1", "a2", "a3" }, new List<string> { "c1" }, new List<double> { 1 });
            fahp.Scores = new List<double> { 0.2, 0.3, 0.5 };
            fahp.InnerDependencyBuilder();
            Assert.All(fahp.InnerDependencyMatrix, current => Assert.Equal(new[] { 0.2, 0.3, 0.5 }, current));
        }

        [Fact]
        public void AnOuterDependencyMatrixPrintsWithFewerComparisonsThanRows()
        {
            var item = new OuterDependencyItem
            {
                FactorGroupName = "Geology",
                ComparisonMatrixItems = new List<ComparisonMatrixItem> { new ComparisonMatrixItem { PriorityVector = new[] { 0.2, 0.3, 0.5 } } }
            };
            item.ToStringOuterDependencyMatrix();
            Assert.Equal(3, item.OuterDependencyMatrix.Length);
        }
    }
}
