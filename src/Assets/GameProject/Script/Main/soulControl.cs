/*
 * Pooled particle soul that rises from a spawn point, then after 0.4 to 0.7 s homes in on the
 * player's centre at the same speed. Touching the player stops its particles and despawns it to
 * the "effect" pool one second later.
 */
using UnityEngine;

public class soulControl : MonoBehaviour
{

	bool movetoPlayer;
	public float speed;



	public ParticleSystem _pa;
	public void Init(Transform trs)
	{
		transform.position = trs.position;
		movetoPlayer = false;
		_pa.Play();
		// Clears invokes left from an earlier use of this pooled object before scheduling the
		// switch to homing.
		CancelInvoke();
		Invoke("ChangeMove", Random.Range(0.4f, 0.7f));
	}
	void Update()
	{
		if (movetoPlayer)
		{
			// With no player, the soul stays where it is.
			if (PlayerControl.Instance != null)
			{
				transform.position = Vector3.MoveTowards(transform.position, PlayerControl.Instance.center.position, speed * Time.smoothDeltaTime);
			}
		}
		else
		{
			transform.position = transform.position + new Vector3(0, 1, 0) * speed * Time.smoothDeltaTime;
		}
	}

	void ChangeMove()
	{
		movetoPlayer = true;
	}

	public void sTop()
	{
		_pa.Stop();
		Invoke("Des", 1f);
	}

	void Des()
	{
		if (gameObject.activeInHierarchy)
		{
			PathologicalGames.PoolManager.Pools["effect"].Despawn(transform);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			sTop();
		}
	}
}
