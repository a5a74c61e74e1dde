using UnityEngine;
using TerrainRiverbedTools.Splines;
using static Host.Scenes;

namespace Host
{
    /// <summary>The venue: pegs, rods, the fish and the helpers that the fishing scripts use.</summary>
    public static class VenueScene
    {
        public static void Build()
        {
            for (int i = 1; i <= 3; i++) Obj("Peg No. " + i).Add<pegDetails>(p => p.pegName = "Peg " + i);

            string[] rods = { "Rod1", "Rod2", "Rod3" };
            foreach (string rod in rods)
                Obj(rod).Add<rodDetails>(r => { r.rodTypeUsed = (rodDetails.rodType)System.Enum.Parse(typeof(rodDetails.rodType), rod); r.testCurve = rodDetails.rodTestCurve.threeAndOneQuarter; });

            Obj("Fish").Add<FishStats>(f => f.fishSize = 10f);

            GameObject weights = Obj("Weight Test");
            weights.Add<WeightConversion>(w => w.inputFishWeightInOz = 40);
            weights.Add<mathScript>(m => m.fishWeight = 25);

            Obj("Rig Check").Add<DordevexDeadbaitAssess>();
            Obj("Line Spline").Add<BezierSpline>();
        }
    }
}
