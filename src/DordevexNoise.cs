/*
 * Wobbles this object around its starting position using Perlin noise, with a separate distance
 * and speed for each axis.
 */
using UnityEngine;

public class DordevexNoise : MonoBehaviour {

    public float XMoveDist = 0.1f;
    public float XMoveSpeed = 0.1f;
    public float YMoveDist = 0.1f;
    public float YMoveSpeed = 0.2f;
    public float ZMoveDist = 0.1f;
    public float ZMoveSpeed = 0.3f;

    Vector3 startPosition;

    // Use this for initialization
    void Start () {
		// The start position is captured once, so any later move of the object is overwritten by
		// the next Update.
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // PerlinNoise returns values near 0 to 1, so each axis offset lies between about 0 and its
        // MoveDist. For example, XMoveDist 0.1 with noise 0.5 gives 0.05. Different speeds keep
        // the axes from moving in step.
        var YPerl	= YMoveDist * Mathf.PerlinNoise(Time.time * YMoveSpeed, 0);
		var XPerl	= XMoveDist * Mathf.PerlinNoise(Time.time * XMoveSpeed, 0);
		var ZPerl	= ZMoveDist * Mathf.PerlinNoise(Time.time * ZMoveSpeed, 0);
		Vector3 position = startPosition;
		position.x += XPerl;
		position.y += YPerl;
		position.z += ZPerl;
		transform.position = position;
    }
}
