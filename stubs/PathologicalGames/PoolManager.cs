// Stand-in for the PathologicalGames pooling library: SpawnPool components, found by name in PoolManager.Pools, that
// spawn instances of a prefab (reusing despawned ones) and despawn them, now or after a delay; the prefabs set to
// preload get one instance made and despawned when the pool wakes, as a scene's pool preloads them.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
        static PoolManager() { Engine.Resetting += () => Pools.Clear(); }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public Transform[] preload = new Transform[0];
        readonly List<(Transform prefab, Transform instance)> spawned = new List<(Transform, Transform)>();
        readonly List<(Transform prefab, Transform instance)> idle = new List<(Transform, Transform)>();

        void Awake()
        {
            if (poolName.Length == 0) poolName = name.Replace("Pool", "");
            PoolManager.Pools[poolName] = this;
            foreach (Transform p in preload) Despawn(Spawn(p, p.position, p.rotation));
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool p) && p == this) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            int i = idle.FindIndex(e => e.prefab == prefab && e.instance != null);
            Transform inst;
            if (i >= 0)
            {
                inst = idle[i].instance;
                idle.RemoveAt(i);
                inst.SetPositionAndRotation(pos, rot);
                inst.gameObject.SetActive(true);
            }
            else
            {
                inst = Instantiate(prefab, pos, rot);
                inst.SetParent(transform, true);
            }
            spawned.Add((prefab, inst));
            return inst;
        }

        public void Despawn(Transform instance) => Despawn(instance, 0f);
        public void Despawn(Transform instance, float seconds)
        {
            if (seconds > 0f) { vp_Timer.In(seconds, () => Despawn(instance, 0f)); return; }
            int i = spawned.FindIndex(e => e.instance == instance);
            if (i < 0) return;
            idle.Add(spawned[i]);
            spawned.RemoveAt(i);
            if (instance != null) instance.gameObject.SetActive(false);
        }

        public void DespawnAll()
        {
            foreach (var e in spawned.ToArray()) Despawn(e.instance, 0f);
        }
    }
}
