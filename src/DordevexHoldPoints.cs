/*
 * Moves FrontPoint and RearPoint onto two chosen vertices of a baked skinned mesh. Start bakes the
 * mesh once. On the first LateUpdate with DoPositions set, the points are placed and GotVerts then
 * blocks any repeat.
 */
using UnityEngine;

public class DordevexHoldPoints : MonoBehaviour
{
	public bool DoPositions;
	public GameObject FrontPoint;

	public GameObject RearPoint;
	public int FrontVertNumber = 1;
	public int RearVertNumber = 2;

	public Mesh mesh;
	public SkinnedMeshRenderer skin;
	public Vector3[] vertices;
	public bool GotVerts;

	void Start()
	{
		mesh = new Mesh();
		
		GetVerts();
	}

	void GetVerts()
	{
		skin.BakeMesh(mesh);
		vertices = mesh.vertices;
	}

	void LateUpdate()
	{
		if (DoPositions && mesh != null && vertices != null && !GotVerts)
		{
			GotVerts = true;
			// Bakes again so the pose used is the current one and not the one from Start.
			GetVerts();

			// Clamping keeps the index in range: with 500 vertices, an index of 900 becomes 499.
			FrontVertNumber = Mathf.Clamp(FrontVertNumber, 0, vertices.Length - 1);			
			FrontPoint.transform.position = vertices[FrontVertNumber];

			RearVertNumber = Mathf.Clamp(RearVertNumber, 0, vertices.Length - 1);			
			RearPoint.transform.position = vertices[RearVertNumber];
		}
	}
}
