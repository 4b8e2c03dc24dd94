/*
 * Forwards a Player-tagged trigger entry to the boss's skill-3 attack, passing this transform.
 */
using UnityEngine;

public class Skill3BossControl : MonoBehaviour
{
    public Boss3Control boss;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            boss.AttackPlayerSkill3(transform);
        }
    }
}
