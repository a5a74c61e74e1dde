using System;
using UnityEngine;

namespace TerrainRiverbedTools.Splines
{
    /// <summary>
    /// A chain of cubic bezier segments. Node i has an incoming handle (handlesA[i]) and an outgoing one
    /// (handlesB[i]); the segment from node i to node i + 1 runs nodes[i], handlesB[i], handlesA[i + 1], nodes[i + 1].
    /// </summary>
    [Serializable]
    public class BezierComplex
    {
        public Vector3[] nodes = new Vector3[0];
        public Vector3[] handlesA = new Vector3[0];
        public Vector3[] handlesB = new Vector3[0];

        public void InsertNode(int p_index, Vector3 p_node, Vector3 p_handleA, Vector3 p_handleB)
        {
            nodes = Insert(nodes, p_index, p_node);
            handlesA = Insert(handlesA, p_index, p_handleA);
            handlesB = Insert(handlesB, p_index, p_handleB);
        }

        private static Vector3[] Insert(Vector3[] p_array, int p_index, Vector3 p_value)
        {
            Vector3[] result = new Vector3[p_array.Length + 1];
            Array.Copy(p_array, 0, result, 0, p_index);
            result[p_index] = p_value;
            Array.Copy(p_array, p_index, result, p_index + 1, p_array.Length - p_index);
            return result;
        }

        /// <summary>
        /// Moves a node; its handles move with it, keeping their offsets.
        /// </summary>
        public void MoveNode(Vector3 p_position, int p_index)
        {
            Vector3 delta = p_position - nodes[p_index];
            nodes[p_index] = p_position;
            handlesA[p_index] += delta;
            handlesB[p_index] += delta;
        }

        /// <summary>
        /// Moves the incoming handle (p_isHandleA) or the outgoing one of a node.
        /// </summary>
        public void MoveHandle(Vector3 p_position, int p_index, bool p_isHandleA)
        {
            if (p_isHandleA)
            {
                handlesA[p_index] = p_position;
            }
            else
            {
                handlesB[p_index] = p_position;
            }
        }

        /// <summary>
        /// The point at p_time from 0 (first node) to 1 (last node), each segment taking an equal share of the time.
        /// </summary>
        public Vector3 GetPointAtTime(float p_time)
        {
            if (nodes.Length == 0)
            {
                return Vector3.zero;
            }
            if (nodes.Length == 1)
            {
                return nodes[0];
            }
            int segments = nodes.Length - 1;
            float scaled = Mathf.Clamp01(p_time) * segments;
            int index = Math.Min((int)scaled, segments - 1);
            float t = scaled - index;
            float u = 1f - t;
            return u * u * u * nodes[index]
                + 3f * u * u * t * handlesB[index]
                + 3f * u * t * t * handlesA[index + 1]
                + t * t * t * nodes[index + 1];
        }
    }
}
