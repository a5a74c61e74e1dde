/*
 * Removes this object delayTime seconds after each enable. It either destroys its GameObject or
 * despawns spawnedObject from the named PoolManager pool, so a respawned pooled object schedules
 * its own removal again.
 */
using PathologicalGames;
using UnityEngine;

public class DordevexDestroyObject : MonoBehaviour
{
	public bool UsePoolManager;
	public Transform spawnedObject;
	public float delayTime = 2f;
	public string poolName = "Other";

	private void OnEnable()
	{
		if (!this.UsePoolManager)
		{
			Object.Destroy(base.gameObject, this.delayTime);
		}
		else
		{
			PoolManager.Pools[this.poolName].Despawn(this.spawnedObject, this.delayTime);
		}
	}
}
