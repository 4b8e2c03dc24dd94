/*
 * Freezes a clone's animation at a given state and time, then returns its parent to PoolPlayer
 * after timeLive seconds.
 */
using UnityEngine;

public class ClonePlayerControl : MonoBehaviour
{
	public Animator anim;
	public float timeLive;

	public void Init(string state, float time)
	{
		anim.Play(state, 0, time);
		anim.speed = 0;
		CancelInvoke();
		Invoke("Des", timeLive);
	}

	void Des()
	{
		if (transform.parent.gameObject.activeInHierarchy)
		{
			PoolPlayer.Instance.DesObj(transform.parent);
		}
	}
}
