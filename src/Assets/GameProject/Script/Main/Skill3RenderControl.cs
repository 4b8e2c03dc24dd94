/*
 * Pooled projectile that flies along x from a spawn transform for 5 seconds, damaging each enemy
 * it touches with the player's damage taken at spawn.
 */
using UnityEngine;

public class Skill3RenderControl : MonoBehaviour
{

	public float speed;
	float d;
	public void Init(Transform trs)
	{
		transform.position = trs.position + new Vector3(0, 0, -1);
		transform.right = trs.right;
		// Damage is captured once here, so later changes to CurrentDame do not affect this
		// projectile.
		d = PlayerControl.Instance.CurrentDame;
		Invoke("Deactive", 5f);
	}
	void Update()
	{
		transform.position = transform.position + new Vector3(transform.right.x, 0, 0) * speed * Time.smoothDeltaTime;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "enemy")
		{
			// Random.Range(0, 100) yields 0..99, so a combined chance of 20 passes on values
			// 0..20, which is 21 in 100. A crit deals d*(2+CreateDamageSacle): d 100 with scale
			// 0.5 gives 250.
			if (UnityEngine.Random.Range(0, 100) <= PlayerControl.Instance.PerScreat + PlayerControl.Instance.critalBonus)
			{
				col.GetComponent<EnemyBase>().hit(d * (2+ PlayerControl.Instance.CreateDamageSacle), true, true);
			}
			else
			{
				col.GetComponent<EnemyBase>().hit(d, true, false);
			}
			InitUIPlayerControl.Instance.hitTextControl.Hit(1);

		}
	}

	void Deactive()
	{
		if (gameObject.activeInHierarchy)
		{
			PoolPlayer.Instance.DesObj(transform);
		}
	}
}
