/*
 * Turns a serialized Shape into a live Path and draws it each frame with Graphics.DrawMesh. It
 * spreads fire along the path at a fixed world speed. StartFire splits a line into two burning
 * fronts. Each FixedUpdate moves every front along its single line. When a front reaches the end
 * of its line, it either explodes or branches into new fronts on each line beyond. Burned points
 * are removed, and when none are left the component raises EventClear and destroys itself. Each
 * enabled instance is listed in shapeList, which ShapeManager uses for searches and counts across
 * all shapes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeBehaviour : MonoBehaviour
{
    /// <summary>
    /// Line width, meshes and materials used for drawing and effects.
    /// </summary>
    public LineTheme theme;
    public const float FireSpeed = 3.5f;

    [HideInInspector]
    public Path path;
    public bool nonFlammable;
    public Shape shape = new Shape();
    /// <summary>
    /// Current fire fronts; each has exactly one line, the one it is burning along.
    /// </summary>
    public LinkedList<Point> burningPoints = new LinkedList<Point>();
    public int NumberOfBurningPoints { get { return burningPoints.Count; } }
    public int NumberOfPoints { get { return path.points.Count; } }

    public class EventClear : Jalsaro.CustomEvent<EventClear, ShapeBehaviour> { }

    private void Awake()
    {
        SetupPath();
    }

    private void SetupPath()
    {
        // generate path from data
        path = new Path();

        // Maps node index to Point, because edges name their endpoints by index.
        List<Point> points = new List<Point>();

        foreach (var node in shape.nodes)
        {
            var p = path.AddPoint(node.position);
            points.Add(p);
        }

        foreach (var edge in shape.edges)
        {
            var p1 = points[edge.node1];
            var p2 = points[edge.node2];
            path.AddLine(p1, p2);
        }
    }

    private void Update()
    {
        DrawLines();

        if (NumberOfPoints == 0)
        {
            EventClear.Fire(this);
            // Removes only this component, not the GameObject.
            Destroy(this);
        }
    }

    private void FixedUpdate()
    {
        HandleBurningPoints();
    }

    private void HandleBurningPoints()
    {
        // burn remaining part of the ropes
        var node = burningPoints.First;
        // Count is taken before the loop, so fronts added by Burn during this step are not moved
        // again; Burn already moved them by the leftover distance.
        var count = burningPoints.Count;
        for (int i = 0;  i < count; i++)
        {
            var p = node.Value;
            // because not all burning points are removed in the last frame
            if(p.removedFromBurningPoints)
            {
                var savedNode = node;
                node = node.Next;
                burningPoints.Remove(savedNode);
                continue;
            }

            // get fire speed;
            var globalSpeed = FireSpeed;
            // Speed in local units per second: at scale 2, 3.5 world units per second is 1.75
            // local units.
            var localSpeed = globalSpeed / transform.localScale.x;

            // get fire movement within this frame
            var movement = localSpeed * Time.fixedDeltaTime;

            Burn(node.Value, movement);
             
            node = node.Next;
        }
    }

    private void Burn(Point burningPoint, float movement)
    {
        // fade point, mark point for removal next
        Point p2 = burningPoint.lines[0].Other(burningPoint);
        Vector2 vec = p2.Pos - burningPoint.Pos;
        float length = vec.magnitude;

        // Example: with a 0.02-long line and 0.035 movement, the fire passes the end with 0.015
        // left over for the next lines.
        if (movement > length)
        {
            // fire reaches other end of line
            path.RemovePoint(burningPoint);
            path.RemovePoint(p2);

            // Both are flagged so HandleBurningPoints removes them from the list on its next pass.
            burningPoint.removedFromBurningPoints = true;
            p2.removedFromBurningPoints = true;

            // check for intersection
            if (p2.burning ||
                p2.lines.Count == 0)
            {
                var explosion = Object.Instantiate(Resources.Load("Explotion") as GameObject);
                explosion.GetComponent<Explotion>().lineWidth = theme.lineWidth;
                // Position converted from local to world space.
                explosion.transform.position = transform.localToWorldMatrix.MultiplyPoint(burningPoint.Pos);
            }
            else
            {
                // recursevly call burning on attached lines              
                float remainingMovement = movement - length;
                // p2.lines still lists the onward lines even though RemovePoint took them out of
                // the path; each one is rebuilt from a new burning point at p2.
                foreach (var l in p2.lines)
                {
                    var newPoint = path.AddPoint(p2.Pos);

                    // inherit values from parent point
                    newPoint.Inherit(burningPoint);

                    // create new line
                    path.AddLine(newPoint, l.Other(p2));

                    // mark new point for burning
                    newPoint.burning = true;
                    burningPoints.AddLast(newPoint);

                    Burn(newPoint, remainingMovement);
                }
            }
        }
        else
        {
            // normal burning behaviour
            burningPoint.Pos += movement * vec.normalized;
        }
    }

    public PointPair StartFire(LinePoint point)
    {
        // The line was split by fire since this LinePoint was taken; retry on a line within 0.1
        // units, on the shape that owns it.
        if(point.line.WasRemoved)
        {
            var closestPoint = ShapeManager.GetClosestLine(point.pos);
            if(closestPoint != null)
            {
                // true burns pre-emptively
                var diff = (closestPoint.pos - point.pos).magnitude;
                if(diff < 0.1f)
                {
                    return closestPoint.StartFire();
                }
            }

            return null;
        }

        Point p1, p2;
        // point.localPos is in this shape's local space, the same space as the path.
        path.SplitLine(point.line, point.localPos, out p1, out p2);
        p1.burning = true; burningPoints.AddLast(p1);
        p2.burning = true; burningPoints.AddLast(p2);

        return new PointPair(p1, p2);
    }

    private void DrawLines()
    {
        // Dividing by the scale keeps the drawn width at theme.lineWidth in world units, which
        // assumes a uniform scale.
        float width = theme.lineWidth / transform.localScale.x;

        var transformMat = transform.localToWorldMatrix;

        foreach (var p in path.points)
        {
            var mat = Matrix4x4.TRS(
                new Vector3(p.Pos.x, p.Pos.y, 1f),
                Quaternion.Euler(Vector3.zero),
                new Vector3(width, width, 1f));

            // localcordinate system
            mat = transformMat * mat;

            Graphics.DrawMesh(
                theme.circleMesh,
                mat,
                theme.pointMaterial,
                0);
        }

        foreach (var l in path.lines)
        {
            var mat = Matrix4x4.TRS(
                new Vector3(l.Mid.x, l.Mid.y, 2f),
                Quaternion.Euler(Vector3.forward * l.Angle),
                new Vector3(width, l.Length, 1f));

            // localcordinate system
            mat = transformMat * mat;

            Graphics.DrawMesh(
                theme.quad,
                mat,
                theme.lineMaterial,
                0);
        }

        // particle effects
        foreach (var b in burningPoints)
        {
            bool emit = b.IsEmitionTime(Time.deltaTime);

            if (emit)
            {
                // get particle emition vecotr from graphics
                Vector2 endPos = transform.TransformPoint(b.Pos);
                Vector2 startPos = transform.TransformPoint(b.oldPos);

                var dir = (endPos - startPos).normalized;

                for (int i = 0; i < 5; i++)
                {
                    // distorsion A
                    var q = Quaternion.Euler(0f, 0f, 60f * (Random.value - 0.5f));
                    // The particle ends 0.3 units behind the front, turned by a random angle of up
                    // to ±30°.
                    var distortionPos = endPos + (Vector2)(q * -dir).normalized * 0.3f;

                    // distorsion b
                    q = Quaternion.Euler(0f, 0f, 60f * (Random.value - 0.5f));
                    var distortionPos2 = endPos + (-dir).normalized * 0.15f;

                    // distortionPos is passed as the particle's target and distortionPos2, 0.15
                    // straight behind the front, as the point it bends through.
                    ParticleController.Instance.EmitParticle(endPos, Random.Range(0.1f, 0.5f), distortionPos, distortionPos2, theme.lineWidth);
                }
            }
        }
    }

    public LinePoint GetClosestLine(Vector2 pos)
    {
        // get positon in local space
        pos = transform.worldToLocalMatrix.MultiplyPoint(pos);

        var line = path.GetClosestLine(pos);

        if (line == null)
            return line;

        line.SetOwner(this);

        return line;
    }

    /// <summary>
    /// Registry of enabled shapes, kept up to date by OnEnable and OnDisable.
    /// </summary>
    public static List<ShapeBehaviour> shapeList = new List<ShapeBehaviour>();
    private void OnEnable()
    {
        shapeList.Add(this);
    }

    private void OnDisable()
    {
        shapeList.Remove(this);
    }

    private void OnDrawGizmos()
    {
        if (Application.isPlaying == false)
        {
            // Edit-mode check, because widths and speeds are scaled by localScale.x alone.
            if(Mathf.Abs(transform.localScale.x - transform.localScale.y) > Mathf.Epsilon)
            {
                Debug.LogWarning("Use uniform scales only");
            }

            Gizmos.color = Color.green;
            foreach (var edge in shape.edges)
            {
                var n1 = transform.TransformPoint(shape.nodes[edge.node1].position);
                var n2 = transform.TransformPoint(shape.nodes[edge.node2].position);

                Gizmos.DrawLine(n1, n2);
            }

            Gizmos.color = Color.white;
            foreach (var node in shape.nodes)
            {
                var n = transform.TransformPoint(node.position);
                Gizmos.DrawSphere(n, 0.05f);
            }
        }
    }
}
