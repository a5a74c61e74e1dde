// Stand-in for the A* pathfinding library: a Seeker that answers path requests on the next frame, flee paths that lead
// away from a point, and an AIPath mover that swims straight at its destination (open water has no obstacles here).
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    /// <summary>A position in thousandths of a unit.</summary>
    public struct Int3
    {
        public int x, y, z;
        public Int3(Vector3 v) { x = (int)System.Math.Round(v.x * 1000f); y = (int)System.Math.Round(v.y * 1000f); z = (int)System.Math.Round(v.z * 1000f); }
        public static explicit operator Vector3(Int3 p) => new Vector3(p.x / 1000f, p.y / 1000f, p.z / 1000f);
    }

    public class GraphNode
    {
        public Int3 position;
    }

    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<GraphNode> path = new List<GraphNode>();
        public List<Vector3> vectorPath = new List<Vector3>();
        internal Vector3 start, end;

        internal virtual void Compute()
        {
            // The path is a straight line of two points, start and end, where the library searches
            // its graph.
            path.Clear(); vectorPath.Clear();
            foreach (Vector3 p in new[] { start, end })
            {
                path.Add(new GraphNode { position = new Int3(p) });
                vectorPath.Add(p);
            }
        }
    }

    /// <summary>A path from start to a point searchLength thousandths of a unit away from the point to avoid.</summary>
    public class FleePath : Path
    {
        /// <summary>
        /// aimStrength and spread are kept but ignored in this stub, while the library uses them to
        /// shape the flee search.
        /// </summary>
        public float aimStrength;
        public int spread;
        Vector3 avoid;
        int searchLength;

        public static FleePath Construct(Vector3 start, Vector3 avoid, int searchLength) => new FleePath { start = start, avoid = avoid, searchLength = searchLength };

        internal override void Compute()
        {
            Vector3 away = start - avoid;
            away.y = 0f;
            if (away.sqrMagnitude < 1e-6f) away = Vector3.forward;
            end = start + away.normalized * (searchLength / 1000f);
            base.Compute();
        }
    }

    public class Seeker : MonoBehaviour
    {
        readonly List<(Path path, OnPathDelegate callback)> requests = new List<(Path, OnPathDelegate)>();

        public Path StartPath(Path p, OnPathDelegate callback)
        {
            // Every queued request is answered, where the library's Seeker cancels the earlier
            // request when a new one starts.
            requests.Add((p, callback));
            return p;
        }

        internal Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback) => StartPath(new Path { start = start, end = end }, callback);

        void Update()
        {
            var due = requests.ToArray();
            requests.Clear();
            foreach (var r in due) { r.path.Compute(); r.callback?.Invoke(r.path); }
        }
    }

    public interface IAstarAI
    {
        Vector3 position { get; }
        Vector3 destination { get; set; }
        float maxSpeed { get; set; }
        bool pathPending { get; }
        bool hasPath { get; }
        bool reachedEndOfPath { get; }
        void SearchPath();
    }

    /// <summary>Moves its object toward the destination of its last searched path at maxSpeed, facing the way it goes.</summary>
    public class AIPath : MonoBehaviour, IAstarAI
    {
        public float maxSpeed { get; set; } = 1f;
        public float endReachedDistance = 0.2f;
        public Vector3 destination { get; set; } = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        public bool pathPending { get; private set; }
        public bool hasPath { get; private set; }
        public bool reachedEndOfPath { get; private set; }
        public Vector3 position => transform.position;
        Vector3 target;

        public void SearchPath()
        {
            if (float.IsInfinity(destination.x)) return;
            pathPending = true;
            Seeker seeker = GetComponent<Seeker>();
            if (seeker != null) seeker.StartPath(position, destination, OnPath);
            else OnPath(new Path { vectorPath = { position, destination } });
        }

        void OnPath(Path p)
        {
            pathPending = false;
            hasPath = true;
            reachedEndOfPath = false;
            // Only the path's last point is used, so the mover goes straight to it, unlike the
            // library's AIPath, which follows each point of the path.
            target = p.vectorPath[p.vectorPath.Count - 1];
        }

        void Update()
        {
            if (!hasPath || reachedEndOfPath) return;
            Vector3 to = target - transform.position;
            float step = maxSpeed * Time.deltaTime;
            if (to.magnitude <= Mathf.Max(step, endReachedDistance))
            {
                transform.position = to.magnitude <= step ? target : transform.position + to.normalized * step;
                reachedEndOfPath = to.magnitude <= endReachedDistance + step;
                return;
            }
            transform.position += to.normalized * step;
            transform.rotation = Quaternion.LookRotation(to);
        }
    }
}
