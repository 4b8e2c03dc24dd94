/*
 * Finishes a rock enemy: after either hit overload applies the damage through the base class, hp
 * at or below zero on an enemy not yet in the die state calls die.
 */
using UnityEngine;

public class RockControl : EnemyBase
{
    public override void hit(float value, bool isFall, bool isCreat)
    {
        base.hit(value, isFall, isCreat);
        if (hp <= 0 && enemyState != EnemyState.die)
        {
            die();
        }
    }

    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        base.hit(value, PosAttack, isCreat);
        if (hp <= 0 && enemyState != EnemyState.die)
        {
            die();
        }
    }

    public override void die()
    {
        base.die();
        // Restarts the "Die" state on layer 0 from time 0, so the animation plays from its start.
        animator.Play("Die", 0, 0);
    }
}
