/*
 * Exercises the two graph types directly, without a scene. Path holds live point and line objects
 * that split and drop out. Shape holds nodes, neighbor lists and edges that refer to one another
 * by integer ids, so those ids must be renumbered when a node goes. The first test traces a split
 * at a chosen point and then the removal of a point together with its lines. The second removes a
 * middle node of a square and checks every id that referred to a higher node.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GraphTests
    {
        [Fact]
        public void PathSplitsLineIntoTwoHalvesAndRemovesPointsWithTheirLines()
        {
            var path = new Path();
            var a = path.AddPoint(new Vector2(0f, 0f));
            var b = path.AddPoint(new Vector2(2f, 0f));
            var c = path.AddPoint(new Vector2(2f, 2f));
            path.AddLine(a, b);
            path.AddLine(b, c);

            // (1, 0.3) projects onto a-b at (1, 0), 0.3 away, while b-c lies 1 away, so a-b is
            // chosen and localPos is that foot point.
            var closest = path.GetClosestLine(new Vector2(1f, 0.3f));
            Assert.Equal(new Vector2(1f, 0f), closest.localPos);
            Assert.Same(a.lines[0], closest.line);

            // The split drops a-b and adds two new points, each with a line back toward a or b:
            // 3+2 points, 2-1+2 lines, and no line across the cut.
            path.SplitLine(closest.line, closest.localPos, out var p1, out var p2);
            Assert.True(closest.line.WasRemoved);
            Assert.Equal(5, path.points.Count);
            Assert.Equal(3, path.lines.Count);
            Assert.False(path.HasLine(p1, p2));
            Assert.True(path.HasLine(a, p1));
            Assert.True(path.HasLine(b, p2));

            // Removing b takes b-p2 and b-c with it and leaves only a-p1; the repeated call on a
            // removed point changes nothing.
            path.RemovePoint(b);
            path.RemovePoint(b);
            Assert.True(b.WasRemoved);
            Assert.Equal(4, path.points.Count);
            Assert.Single(path.lines);
            Assert.Empty(p2.lines);
            Assert.Empty(c.lines);
            // With no lines at all the lookup gives null instead of throwing.
            Assert.Null(new Path().GetClosestLine(Vector2.zero));
        }

        [Fact]
        public void ShapeRemoveNodeShiftsHigherIdsInNodesNeighborsAndEdges()
        {
            var shape = new Shape();
            var n0 = shape.AddNode(new Vector2(0f, 0f));
            var n1 = shape.AddNode(new Vector2(1f, 0f));
            var n2 = shape.AddNode(new Vector2(1f, 1f));
            var n3 = shape.AddNode(new Vector2(0f, 1f));
            shape.AddEdge(n0, n1);
            shape.AddEdge(n1, n2);
            shape.AddEdge(n2, n3);
            shape.AddEdge(n3, n0);
            // n1-n0 repeats n0-n1 in the other direction, so the edge count stays 4.
            shape.AddEdge(n1, n0);
            Assert.Equal(4, shape.edges.Count);

            // n2 and n3 move down to ids 1 and 2, so edge n2-n3 becomes (1,2), n3-n0 becomes
            // (2,0), and n3's neighbors [2,0] become [1,0].
            shape.RemoveNode(n1);

            Assert.Equal(new[] { 0, 1, 2 }, shape.nodes.ConvertAll(n => n.id));
            Assert.Equal(2, shape.edges.Count);
            Assert.Equal((1, 2), (shape.edges[0].node1, shape.edges[0].node2));
            Assert.Equal((2, 0), (shape.edges[1].node1, shape.edges[1].node2));
            Assert.Equal(new[] { 2 }, n0.neighbors);
            Assert.Equal(new[] { 2 }, n2.neighbors);
            Assert.Equal(new[] { 1, 0 }, n3.neighbors);
            Assert.True(shape.HasEdge(n3, n0));
            Assert.True(shape.HasNode(new Vector2(1f, 1f)));
            Assert.False(shape.HasNode(new Vector2(1f, 0f)));
        }
    }
}
