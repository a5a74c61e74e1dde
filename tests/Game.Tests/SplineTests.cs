/*
 * Checks BezierSpline's set-up methods: a straight line, a closed loop whose first and last nodes
 * FixLoopPoints keeps together, and a copy of another spline. Points are compared with Near, which
 * allows 0.001 of distance for float error.
 */
using Host;
using TerrainRiverbedTools.Splines;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SplineTests : GameTest
    {
        static BezierSpline NewSpline(string name) => new GameObject(name).AddComponent<BezierSpline>();

        static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);

        [Fact]
        public void LineRunsFromTipToTail()
        {
            BezierSpline spline = NewSpline("line");
            // A line of length 4 centred on the origin runs from +2 to −2 along the given
            // direction, so time 0 is its tip and time 1 its tail.
            spline.InitializeLine(Vector3.zero, Vector3.forward, 4f);
            BezierComplex bezier = spline.Bezier;

            Assert.Equal(2, bezier.nodes.Length);
            Near(new Vector3(0, 0, 2), bezier.GetPointAtTime(0f));
            Near(Vector3.zero, bezier.GetPointAtTime(0.5f));
            Near(new Vector3(0, 0, -2), bezier.GetPointAtTime(1f));
        }

        [Fact]
        public void LoopClosesAndKeepsItsEndsTogether()
        {
            BezierSpline spline = NewSpline("loop");
            spline.InitializeLoop(Vector3.zero, 2f);
            BezierComplex bezier = spline.Bezier;

            // Four nodes, and the curve ends where it starts, so times 0 and 1 give the same
            // point.
            Assert.Equal(4, bezier.nodes.Length);
            Near(bezier.GetPointAtTime(0f), bezier.GetPointAtTime(1f));
            // FixLoopPoints returns false when nothing needed fixing and true when it moved a
            // point.
            Assert.False(spline.FixLoopPoints());

            // Moving the last node drags the first one after it.
            bezier.MoveNode(new Vector3(0, 1, 2), 3);
            Assert.True(spline.FixLoopPoints());
            Near(new Vector3(0, 1, 2), bezier.nodes[0]);

            // A moved incoming handle at the end is mirrored into the first outgoing handle.
            bezier.MoveHandle(bezier.nodes[3] + new Vector3(1, 0, 0), 3, true);
            // Called until it reports no further change.
            while (spline.FixLoopPoints()) { }
            // The first outgoing handle sits opposite the moved incoming one: node 0 minus the
            // same (1, 0, 0) offset.
            Near(bezier.nodes[0] - new Vector3(1, 0, 0), bezier.handlesB[0]);
        }

        [Fact]
        public void CopyTakesNodesAndHandles()
        {
            BezierSpline source = NewSpline("source");
            source.InitializeLoop(new Vector3(5, 0, 0), 1f);
            BezierSpline copy = NewSpline("copy");
            // The copy becomes a loop with equal nodes and handles, so points along it match as
            // well.
            copy.InitializeCopy(source);

            Assert.True(copy.IsLoop);
            Assert.Equal(source.Bezier.nodes, copy.Bezier.nodes);
            Assert.Equal(source.Bezier.handlesB, copy.Bezier.handlesB);
            Near(source.Bezier.GetPointAtTime(0.3f), copy.Bezier.GetPointAtTime(0.3f));
        }
    }
}
