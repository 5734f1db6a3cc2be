/*
 * Uses xUnit to check how CellInfo turns a position word, a price, a bar count and a previous bar
 * position into its box value, bars, previous position and flash text. Every case goes through
 * Cell, which fixes a box with top 20, centre 15 and bottom 10, so each test overrides only the
 * argument it is about.
 */
using TheEdge.Data.Objects;
using TheEdge.Helpers.Enums;
using Xunit;

namespace TheEdge.Tests
{
    public class CellInfoTests
    {
        private static CellInfo Cell(string position, float? price = 15, int? bars = 3, int? prevBoxLength = 7, int? previousBarPosition = 1)
        {
            return new CellInfo(20, 15, 10, bars, position, price, prevBoxLength, 1, previousBarPosition);
        }

        [Theory]
        [InlineData("LS Top", BoxPositions.LSTop)]
        [InlineData("Long", BoxPositions.Long)]
        [InlineData("SL Bottom", BoxPositions.LSBottom)]
        [InlineData("Short", BoxPositions.Short)]
        [InlineData("Bottom", BoxPositions.Bottom)]
        [InlineData("Top", BoxPositions.Top)]
        [InlineData("neutral", BoxPositions.Neutral)]
        public void EachPositionWordGivesItsBoxValue(string position, BoxPositions expected)
        {
            Assert.Equal(expected, Cell(position).BoxValue);
        }

        [Theory]
        [InlineData(25f, BoxPositions.NewAbove)]
        [InlineData(15f, BoxPositions.NewInside)]
        [InlineData(5f, BoxPositions.NewBelow)]
        public void NewBoxIsPlacedByPrice(float price, BoxPositions expected)
        {
            // With the box running from 10 to 20, a price of 25 is above the top, 15 is inside and
            // 5 is below the bottom.
            Assert.Equal(expected, Cell("new box", price).BoxValue);
        }

        [Fact]
        public void ZeroBarsAreNoneForNeutralAndThePreviousBoxLengthForANewBox()
        {
            // With zero bars, a neutral cell should give null, a new box should fall back to
            // Cell's previous box length of 7, and long should keep 0.
            Assert.Null(Cell("neutral", bars: 0).Bars);
            Assert.Equal(7, Cell("new box", bars: 0).Bars);
            Assert.Equal(0, Cell("long", bars: 0).Bars);
        }

        [Theory]
        [InlineData(-1, BoxPositions.Short)]
        [InlineData(0, BoxPositions.Neutral)]
        [InlineData(1, BoxPositions.Long)]
        [InlineData(2, null)]
        [InlineData(null, null)]
        public void PreviousBarPositionIsMapped(int? previous, BoxPositions? expected)
        {
            // Only -1, 0 and 1 should map to a position. Any other number, such as 2, and null
            // should both give null.
            Assert.Equal(expected, Cell("long", previousBarPosition: previous).PreviousBarPosition);
        }

        [Fact]
        public void FlashInfoOnlyOnTheFirstBarOfATurn()
        {
            Assert.Equal("SL Bottom", Cell("SL Bottom", bars: 1).FlashInfo);
            Assert.Equal("LS Top", Cell("LS Top", bars: 1).FlashInfo);
            Assert.Equal(string.Empty, Cell("LS Top", bars: 2).FlashInfo);
        }
    }
}
