/*
 * A Unity component that owns a BezierComplex and builds its first nodes as a closed three-segment
 * loop, a straight two-node line or a copy of another spline. In a loop, the first and last nodes
 * share a position. The cached loop-point fields store the last seen positions of that shared node
 * and its handles. This lets FixLoopPoints tell which end changed and carry the change over to the
 * other end. Each Initialize method logs an error when the spline already has nodes.
 */
using UnityEngine;

namespace TerrainRiverbedTools.Splines
{
    /// <summary>
    /// Control point holder, for bezier splines.
    /// </summary>
    public class BezierSpline : MonoBehaviour
    {
        [SerializeField]
        private bool m_isLoop;
        [SerializeField]
        private bool m_isBrokenTangent;
        [SerializeField]
        private bool m_isSnapToTerrain;
        [SerializeField]
        private BezierComplex m_bezier = new BezierComplex();
        [SerializeField]
        private Color m_color = Color.red;

        /// <summary>
        /// Last seen positions of the shared loop node and its two handles. FixLoopPoints compares
        /// against these and updates them.
        /// </summary>
        [SerializeField]
        private Vector3 m_loopPointPosNode = Vector3.zero;
        [SerializeField]
        private Vector3 m_loopPointPosHandleA = Vector3.zero;
        [SerializeField]
        private Vector3 m_loopPointPosHandleB = Vector3.zero;

        #region Properties

        public BezierComplex Bezier { get { return m_bezier; } }
        public bool IsLoop { get { return m_isLoop; } }
        public bool IsBrokenTangent { get { return m_isBrokenTangent; } }
        public bool IsSnapToTerrain { get { return m_isSnapToTerrain; } }
        public Color SplineColor { get { return m_color; } set { m_color = value; } }

        #endregion

        /// <summary>
        /// Initializes a 3-node loop. Given position is the center of the shape.
        /// </summary>
        public void InitializeLoop(Vector3 p_offset, float p_size)
        {
            if (Bezier.nodes.Length > 0)
            {
                Debug.LogError("BezierSpline: InitializeLoop: already initialized!");
            }

            m_isLoop = true;

            // Rotating the forward vector by 120 and 240 degrees about Y places three points
            // evenly on a circle of radius p_size.
            Quaternion rotation = Quaternion.Euler(0, 120, 0);
            Vector3 direction = Vector3.forward * p_size;
            Vector3 position1 = direction;
            Vector3 position2 = rotation * direction;
            Vector3 position3 = rotation * position2;
            position1 += p_offset;
            position2 += p_offset;
            position3 += p_offset;

            // The handles start perpendicular to the first radius and rotate with the points, so
            // they stay tangent to the circle. Their length is about two thirds of p_size, e.g. 2
            // for a size of 3.
            Vector3 handleDir = Vector3.left * p_size * 0.66666f;
            Vector3 handle1 = handleDir;
            Vector3 handle2 = rotation * handleDir;
            Vector3 handle3 = rotation * handle2;

            m_bezier.InsertNode(0, position1, position1 + handle1, position1 - handle1);
            m_bezier.InsertNode(1, position2, position2 + handle2, position2 - handle2);
            m_bezier.InsertNode(2, position3, position3 + handle3, position3 - handle3);
            // A fourth node repeating the first closes the loop.
            m_bezier.InsertNode(3, position1, position1 + handle1, position1 - handle1);

            // Overwrite fix variables, otherwise it'll get fixed in the next Update call.
            m_loopPointPosNode = position1;
            m_loopPointPosHandleA = position1 + handle1;
            m_loopPointPosHandleB = position1 - handle1;
        }

        /// <summary>
        /// Initializes a 2-node line. Given position is the center of the line. Direction is where spline tip is directed at.
        /// </summary>
        public void InitializeLine(Vector3 p_offset, Vector3 p_direction, float p_length)
        {
            if (Bezier.nodes.Length > 0)
            {
                Debug.LogError("BezierSpline: InitializeLine: already initialized!");
            }

            m_isLoop = false;

            // The endpoints sit half the length on either side of the offset, and the handle is a
            // quarter length. Example: offset zero, direction forward and length 4 give (0,0,2)
            // and (0,0,-2) with handle (0,0,1).
            Vector3 endPoint1 = p_offset + (p_direction * p_length * 0.5f);
            Vector3 endPoint2 = p_offset - (p_direction * p_length * 0.5f);
            Vector3 handle = p_direction * p_length * 0.25f;

            m_bezier.InsertNode(0, endPoint1, endPoint1 + handle, endPoint1 - handle);
            m_bezier.InsertNode(1, endPoint2, endPoint2 + handle, endPoint2 - handle);
        }

        public void InitializeCopy(BezierSpline p_copyFromSpline)
        {
            if (Bezier.nodes.Length > 0)
            {
                Debug.LogError("BezierSpline: InitializeLine: already initialized!");
            }

            // The loop-point caches are not copied. For a copied loop, the first FixLoopPoints
            // call records the positions and reports a fix, unless the loop point is at the
            // origin.
            m_isLoop = p_copyFromSpline.m_isLoop;
            m_isBrokenTangent = p_copyFromSpline.m_isBrokenTangent;
            m_isSnapToTerrain = p_copyFromSpline.m_isSnapToTerrain;

            Vector3[] nodes = p_copyFromSpline.Bezier.nodes;
            Vector3[] handlesA = p_copyFromSpline.Bezier.handlesA;
            Vector3[] handlesB = p_copyFromSpline.Bezier.handlesB;

            for (int i = 0; i < nodes.Length; i++)
            {
                m_bezier.InsertNode(i, nodes[i], handlesA[i], handlesB[i]);
            }
        }

        /// <summary>
        /// If node positions are allowed to be moved only from the start/ends, we need a supporting call to keep the loopedness.
        /// </summary>
        /// <returns>Returns true if any of the nodes were fixed.</returns>
        public bool FixLoopPoints()
        {
            if (m_isLoop && Bezier.nodes.Length > 0)
            {
                Vector3[] nodes = m_bezier.nodes;

                // IsFixLoopNeeded updates the cache as a side effect, so the second check is
                // skipped once the first fires, and only one end is fixed per call. Example:
                // dragging the last node to P stores P and moves node 0 there. On the next call
                // both ends match the cache, so nothing is fixed.
                bool isNodeStartNeedsFix = IsFixLoopNeeded(nodes[nodes.Length - 1], ref m_loopPointPosNode);
                bool isNodeEndNeedsFix = isNodeStartNeedsFix ? false : IsFixLoopNeeded(nodes[0], ref m_loopPointPosNode);
                if (isNodeStartNeedsFix)
                {
                    m_bezier.MoveNode(m_loopPointPosNode, 0);
                    return true;
                }
                else if (isNodeEndNeedsFix)
                {
                    m_bezier.MoveNode(m_loopPointPosNode, nodes.Length - 1);
                    return true;
                }
                else
                {
                    // With unbroken tangents, a changed handle on one end is mirrored through the
                    // node at the other end.
                    if (!m_isBrokenTangent)
                    {
                        bool isHandleStartNeedsFix = IsFixLoopNeeded(m_bezier.handlesA[m_bezier.handlesA.Length - 1], ref m_loopPointPosHandleA);
                        bool isHandleEndNeedsFix = isHandleStartNeedsFix ? false : IsFixLoopNeeded(m_bezier.handlesB[0], ref m_loopPointPosHandleB);
                        if (isHandleStartNeedsFix)
                        {
                            // Reflect handle around node.
                            m_bezier.MoveHandle(nodes[0] - (m_loopPointPosHandleA - nodes[0]), 0, false);
                        }
                        else if (isHandleEndNeedsFix)
                        {
                            // Reflect handle around node.
                            m_bezier.MoveHandle(nodes[nodes.Length - 1] - (m_loopPointPosHandleB - nodes[nodes.Length - 1]), m_bezier.handlesA.Length - 1, true);
                        }

                        return (isHandleStartNeedsFix ? true : isHandleEndNeedsFix);
                    }
                    else
                    {
                        // With broken tangents the handles are independent, so only node positions
                        // are kept in sync.
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses Unity's Vector3 inequality, which treats nearly equal vectors as equal. Storing the
        /// new position means each change reports true only once.
        /// </summary>
        private static bool IsFixLoopNeeded(Vector3 p_position, ref Vector3 p_positionCache)
        {
            if (p_position != p_positionCache)
            {
                p_positionCache = p_position;
                return true;
            }
            return false;
        }
    }
}
