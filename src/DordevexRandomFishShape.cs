/*
 * On start, sets each listed blend shape of the skinned mesh to a random weight within its MinMax
 * range. The Odin button reruns this from the inspector.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;

public class DordevexRandomFishShape : MonoBehaviour
{
    SkinnedMeshRenderer skinnedMeshRenderer;

    public FishShape[] shapes;

    [Serializable]
    public class FishShape
    {
        public string Name;
        public int IndexNum;
        /// <summary>
        /// x is the lowest weight and y the highest; the default covers 0 to 100.
        /// </summary>
        public Vector2 MinMax = new Vector2(0, 100);
    }

    void Awake()
    {
        skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
    }
    // Use this for initialization
    void Start()
    {
        RandomiseShape();
    }

    [Button(ButtonSizes.Small)]
    void RandomiseShape()
    {
        for (int i = 0; i < shapes.Length; i++)
        {
            skinnedMeshRenderer.SetBlendShapeWeight(shapes[i].IndexNum, rnd(shapes[i].MinMax));
        }
    }

    
    float rnd(Vector2 value)
    {
        return UnityEngine.Random.Range(value.x, value.y);
    }


}
