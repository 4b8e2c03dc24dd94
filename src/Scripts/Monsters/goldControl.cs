/*
 * A pooled gold drop. Init places it as a falling, solid body on layer "gold1". When it touches an
 * object tagged "ground", it becomes a still, kinematic trigger on layer "gold". Des then credits
 * its value to GameManager.goldLevel, shows a gold text at its position, and returns it to the
 * "item" pool.
 */
using PathologicalGames;
using UnityEngine;

public class goldControl : MonoBehaviour
{
    float value;
    public Rigidbody rbody;
    public BoxCollider b;

    public void Init(float v, Vector3 trs)
    {
        value = v;
        transform.position = trs;
        rbody.isKinematic = false;
        b.isTrigger = false;
        gameObject.layer = LayerMask.NameToLayer("gold1");
    }

    private void OnCollisionEnter(Collision col)
    {
        // The tag matches the ground that GamePlay.Build creates.
        if (col.gameObject.tag == ("ground"))
        {
            b.isTrigger = true;
            gameObject.layer = LayerMask.NameToLayer("gold");
            // Velocity is cleared before the body turns kinematic, so the drop stops where it
            // landed.
            rbody.velocity = Vector3.zero;
            rbody.isKinematic = true;
        }
    }

    public void Des()
    {
        // An inactive object adds no gold and is not despawned.
        if (gameObject.activeInHierarchy)
        {
            GameManager.Instance.goldLevel += value;
            GameManager.Instance.CreateTextGold(value, transform.position);
            PoolManager.Pools["item"].Despawn(transform);
        }
    }
}
