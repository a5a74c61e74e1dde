using com.ootii.Messages;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Spawns the bomb from a pool at the rod tip, tilted by RotationAdjust, and gives the rod tip to
/// DordevexSimpleRodReel on the same object.
/// </summary>
public class castBomb : MonoBehaviour
{

	public bool DoLog;
	public GameObject rodTip;
	public GameObject bombObject;
	public string poolName;
	public Vector3 RotationAdjust;
	
	private DordevexSimpleRodReel rodAndReelScript;

	void Awake(){
		
		rodAndReelScript = GetComponent<DordevexSimpleRodReel> ();
		
		if (rodAndReelScript == null)
		{
			Debug.LogWarning ("No DordevexSimpleRodReel script found on " + name);
			
			return;
		}
		
		rodAndReelScript.RodTipGameObject = rodTip;
	}
	
	public void doCast()
	{
		Vector3 rodRotation = rodTip.transform.rotation.eulerAngles ;
		// RotationAdjust is added to the tip's Euler angles, so (0, 90, 0) turns the bomb a
		// further 90 degrees about Y.
		Quaternion modified = Quaternion.Euler(rodRotation + RotationAdjust);
		
		
		// poolName must match a pool already registered with PoolManager.
		PoolManager.Pools[poolName].Spawn( bombObject.transform,
		                                  rodTip.transform.position, modified );
		
		if (DoLog) {
			Debug.Log ("Casted");
		}
	}
	

	
}
