/*
 * Keeps a mutable graph of points joined by line segments in two linked lists, in the owning
 * shape's local space. Each Point and Line stores its own list node, so removal takes constant
 * time and WasRemoved can tell whether an element is still in the graph. RemovePoint also removes
 * every line attached to the point. SplitLine cuts a line into two touching halves, which is how a
 * fire gets two fronts. GetClosestLine finds the nearest point on any segment and returns it as a
 * LinePoint. A LinePoint gets a ShapeBehaviour owner later, which turns its local coordinates into
 * world ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class Line
{
    public LinkedListNode<Line> node;
    public Point p1;
    public Point p2;

    public Point Other(Point p)
    {
        return p == p1 ? p2 : p1;
    }

    public bool WasRemoved
    {
        // LinkedList.Remove clears the node's List, so a null List means the line is no longer in
        // the path.
        get { return node.List == null; }
    }

    public Vector2 Mid
    {
        get { return (p1.Pos + p2.Pos) / 2f; }
    }

    public float Length
    {
        get { return (p1.Pos - p2.Pos).magnitude; }
    }

    public float Angle
    {
        // Rotation in degrees from up to the p2→p1 direction, used as the z rotation when the
        // line's quad is drawn.
        get { return Vector2.SignedAngle(Vector2.up, p1.Pos - p2.Pos); }
    }
}

/// <summary>
/// A spot on a line in local space; pos, StartFire and GetPointGlobalPos need SetOwner to have been
/// called first.
/// </summary>
public class LinePoint
{
    public ShapeBehaviour owner;
    private Transform ownerTransform;
    public Vector2 localPos;
    public Line line;

    public LinePoint(Vector2 localPos, Line line)
    {
        this.localPos = localPos;
        this.line = line;
    }

    public Vector2 pos
    {
        get { return ownerTransform.localToWorldMatrix.MultiplyPoint(localPos); }
    }

    public void SetOwner(ShapeBehaviour owner)
    {
        this.owner = owner; ownerTransform = owner.transform;
    }

    public PointPair StartFire()
    {
        return owner.StartFire(this);
    }

    public Vector2 GetPointGlobalPos(Point p)
    {
        return ownerTransform.localToWorldMatrix.MultiplyPoint(p.Pos);
    }
}

public class Path
{
    public LinkedList<Point> points = new LinkedList<Point>();
    public LinkedList<Line> lines = new LinkedList<Line>();

    public Point AddPoint(Vector2 pos)
    {
        var point = new Point();
        point.Pos = pos;
        point.node = points.AddLast(point);

        return point;
    }

    public void RemovePoint(Point p)
    {
        if (p.WasRemoved)
            return;

        points.Remove(p.node);

        // p.lines itself is left filled, so callers can still walk the removed point's former
        // lines.
        foreach (var line in p.lines)
        {
            lines.Remove(line.node);
            // The neighbour's list drops the line, so afterwards it holds only its other
            // connections.
            line.Other(p).lines.Remove(line);
        }
    }

    public void AddLine(Point p1, Point p2)
    {
        var line = new Line();
        line.p1 = p1; line.p2 = p2;
        p1.lines.Add(line); p2.lines.Add(line);
        line.node = lines.AddLast(line);
    }

    public void RemoveLine(Line line)
    {
        if (line.WasRemoved)
            return;

        lines.Remove(line.node);
        line.p1.lines.Remove(line);
        line.p2.lines.Remove(line);
    }

    public bool HasLine(Point p1, Point p2)
    {
        foreach (var line in p1.lines)
        {
            if(line.Other(p1) == p2)
                return true;
        }

        return false;
    }

    public LinePoint GetClosestLine(Vector2 pos)
    {
        // get closest line
        var minDist = float.MaxValue;
        var minLinePos = Vector2.zero;
        Line minLine = null;

        foreach (var line in lines)
        {
            // Squared distance is enough to compare, since only the minimum matters.
            var linePoint = MathUtils.ProjectPointToLineSegment(pos, line.p1.Pos, line.p2.Pos);

            var dist = (pos - linePoint).sqrMagnitude;

            if (dist < minDist)
            {
                minLinePos = linePoint;
                minDist = dist;
                minLine = line;
            }
        }

        // No lines left gives null; callers check for it.
        if (minLine == null)
            return null;
        else
            return new LinePoint(minLinePos, minLine);
    }

    public void SplitLine(Line line, Vector2 pos, out Point p1, out Point p2)
    {
        RemoveLine(line);

        // Both new points sit at the same spot: line A–B split at X becomes A–p1 and B–p2, two
        // fronts that can move apart.
        p1 = AddPoint(pos);
        p2 = AddPoint(pos);

        AddLine(line.p1, p1);
        AddLine(line.p2, p2);
    }
}
