/*
 * Checks RandFuncs on a fixed seed. Sample picks indices in proportion to their weights and
 * returns the only non-zero weight's index, and RndRange(0, 3) yields only 0 to 2.
 */
using Xunit;

namespace Game.Tests
{
    public class RandFuncsTests : GameTest
    {
        [Fact]
        public void SampleFollowsTheWeightsAndRangeExcludesMax()
        {
            UnityEngine.Random.InitState(7);
            int zeros = 0, ones = 0;
            for (int i = 0; i < 2000; i++)
            {
                int pick = RandFuncs.Sample(new[] { 0.9f, 0.1f });
                if (pick == 0) zeros++; else if (pick == 1) ones++;
                Assert.Equal(1, RandFuncs.Sample(new[] { 0f, 1f, 0f }));
                int r = RandFuncs.RndRange(0, 3);
                Assert.InRange(r, 0, 2);
            }
            Assert.Equal(2000, zeros + ones);
            // Weights of 0.9 and 0.1 over 2000 draws expect about 1800 zeros; the range 1700–1900
            // allows 100 either way.
            Assert.InRange(zeros, 1700, 1900);
        }
    }
}
