// Stand-in for PathologicalGames PoolManager (an Asset Store package that can't be had here): a small working
// pool. PoolManager.Pools holds the pools by name; a SpawnPool spawns the prefabs registered in `prefabs`,
// reusing a despawned (inactive) instance of that prefab or instantiating it under the pool's object.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName] { get { return pools[poolName]; } }

        // Creates a root object named after the pool with a SpawnPool on it; replaces an older pool of that name.
        public SpawnPool Create(string poolName)
        {
            return pools[poolName] = new GameObject(poolName).AddComponent<SpawnPool>();
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly Dictionary<string, List<Transform>> instances = new Dictionary<string, List<Transform>>();

        public Transform Spawn(string prefabName)
        {
            List<Transform> list;
            if (!instances.TryGetValue(prefabName, out list))
                instances[prefabName] = list = new List<Transform>();
            Transform inst = list.Find(t => t && !t.gameObject.activeSelf);
            if (inst == null)
            {
                Transform prefab = prefabs[prefabName];
                inst = Object.Instantiate(prefab.gameObject, transform).transform;
                inst.name = prefab.name;
                list.Add(inst);
            }
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
        }
    }
}
