/*
 * Scene singleton that spawns named prefabs from the player pool. The three Create methods differ
 * only in name, and DesObj returns any of them to that pool.
 */
using PathologicalGames;
using UnityEngine;

public class PoolPlayer : MonoBehaviour
{
    public static PoolPlayer Instance;

    void Awake()
    {
        Instance = this;
    }

    public Transform CreatePlayer(string name)
    {
        return PoolManager.Pools["player"].Spawn(name);
    }

    public Transform CreateWeapon(string name)
    {
        return PoolManager.Pools["player"].Spawn(name);
    }

    public Transform CreateHelmet(string name)
    {
        return PoolManager.Pools["player"].Spawn(name);
    }

    public void DesObj(Transform t)
    {
        PoolManager.Pools["player"].Despawn(t);
    }
}
