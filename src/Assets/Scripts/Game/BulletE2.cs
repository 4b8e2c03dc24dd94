/*
 * Pooled enemy shot fired by E2Control that flies from a spawn transform, hurts the player or
 * stops on ground, and otherwise expires after delayTime, leaving E's ListBl when it goes.
 */
using PathologicalGames;
using UnityEngine;

public class BulletE2 : MonoBehaviour
{
    public float speed;
    public float delayTime;
    private E2Control E;
    private float damage;
    public Rigidbody rbody;

    public void Init(Transform trs, E2Control e, float d)
    {
        transform.right = -trs.right;
        transform.position = trs.position;
        E = e;
        damage = d;
        rbody.velocity = trs.right * speed;
        // Drops a timer left over from this object's last pooled use before a new one is
        // scheduled.
        CancelInvoke();
        Invoke("DisableObj", delayTime);
    }

    public void DisableObj()
    {
        // Stops a second call, from the timer and a trigger together, from despawning and removing
        // twice.
        if (gameObject.activeInHierarchy)
        {
            PoolManager.Pools["effect"].Spawn("EffDesE2").position = transform.position;
            E.ListBl.Remove(this);
            PoolManager.Pools["enemy"].Despawn(transform);
            CancelInvoke();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            DisableObj();
            PlayerControl.Instance.hit(damage);
        }
        if (col.gameObject.tag == "ground")
        {
            DisableObj();
        }
    }
}
