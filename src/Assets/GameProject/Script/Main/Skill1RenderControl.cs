/*
 * Pooled skill visual that spawns ground effects under its swords and returns itself to the player
 * pool.
 */
using UnityEngine;

public class Skill1RenderControl : MonoBehaviour
{

	

	public Transform[] ListSword;


	void DeActive()
	{
		if (gameObject.activeInHierarchy)
		{
			PoolPlayer.Instance.DesObj(transform);
		}
	}

	void CallGround(int index)
	{
		Transform efff = PoolPlayer.Instance.CreatePlayer("EffSwordSkill1");
		// The effect takes sword index's x but this object's y and z; each call also shakes the
		// camera for 0.3, plays attack sound 8 and counts one hit.
		efff.position = new Vector3(ListSword[index].position.x, transform.position.y, transform.position.z);
		CameraControl.Instance.Shake(0.3f);
		AudioControl.Instance.OpenPlayerAttack(8);
		InitUIPlayerControl.Instance.hitTextControl.Hit(1);

	}
}
