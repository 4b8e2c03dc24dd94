/*
 * Pooled bullet that starts 15 units from the player at a given angle and flies back through the
 * player's position, hitting the player on contact. After delayTime, DisableObj leaves a small
 * effect and despawns it.
 */
using UnityEngine;

public class Bullet2Boss3Control : MonoBehaviour {
    public float speed, delayTime;
    float d;
    public void Init(float angles, float _d)
    {
        transform.eulerAngles = new Vector3(0, 0, angles);
        Invoke("DisableObj",delayTime);
        transform.position = PlayerControl.Instance.transform.position + transform.right * 15;
        d = _d;
    }
    void Update()
    {
        transform.position -= transform.right * speed * Time.smoothDeltaTime;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            PlayerControl.Instance.hit(d);
        }
    }
    public void DisableObj()
    {
        // The active check stops a second despawn and effect when the object is already inactive.
        if(gameObject.activeInHierarchy)
        {
            Transform t = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffDesBulletB1");
            t.position = transform.position - transform.right * 0.3f;
            PathologicalGames.PoolManager.Pools["enemy"].Despawn(transform);
            CancelInvoke();
        }
    }
}
