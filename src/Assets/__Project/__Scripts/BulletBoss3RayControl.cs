/*
 * Boss ray shot that creeps along its own down and right axes until a raycast on Layergr finds
 * something within 0.3 units on each. It despawns with an effect when it touches the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletBoss3RayControl : BulletBoss3Control {
    public float damge, speed;
    public LayerMask Layergr;
    public Boss3Control boss;
    Vector3 target;
    bool con,isG;
    public void Init(Transform _target, Boss3Control boss,Vector3 angles)
    {
        transform.eulerAngles = angles;
        con = false;
        isG = false;
        this.boss = boss;
    }
    /// <summary>
    /// Both phases run in the same frames, so the shot moves diagonally until one stops, and only
    /// Init clears the flags.
    /// </summary>
    private void Update()
    {
        RaycastHit2D hit;
        if (!isG)
        {
            hit = Physics2D.Raycast(transform.position, -transform.up, Mathf.Infinity, Layergr);
            Debug.DrawRay(transform.position, -transform.up * hit.distance, Color.yellow);
            transform.position -= transform.up * Time.smoothDeltaTime * speed;

            if (hit.distance <= 0.3f)
            {
                isG = true;
            }
        }        

        if(!con)
        {
            hit = Physics2D.Raycast(transform.position, transform.right, Mathf.Infinity, Layergr);
            Debug.DrawRay(transform.position, transform.right * hit.distance, Color.red);
            transform.position += transform.right * Time.smoothDeltaTime * speed;
            if (hit.distance <= 0.3f)
            {
                con = true;
            }
        }


    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            PlayerControl.Instance.hit(damge);
            DisableObj();
        }
    }
    public void DisableObj()
    {
        // The effect appears 0.3 units behind the shot along its right axis.
        Transform t = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffDesBulletB1");
        t.position = transform.position - transform.right * 0.3f;
        PathologicalGames.PoolManager.Pools["enemy"].Despawn(transform);
    }
    /// <summary>
    /// Despawns the same way as DisableObj and also drops the shot from the boss's ListBl.
    /// </summary>
    public void DestroyBullet()
    {
        Transform t = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffDesBulletB1");
        t.position = transform.position - transform.right * 0.3f;
        PathologicalGames.PoolManager.Pools["enemy"].Despawn(transform);
        boss.ListBl.Remove(this);
    }
}
