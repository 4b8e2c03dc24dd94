/*
 * Turns on only the ListBg entry at index and hides the rest, so an index out of range hides all
 * of them, and can restart ChangeBg from its first frame.
 */
using UnityEngine;

public class bgUiSlmapControl : MonoBehaviour
{
	public GameObject[] ListBg;
	public Animator animator;

	public void Change(int index, bool isPlayAnim = false)
	{
		for (int i = 0; i < ListBg.Length; i++)
		{
			ListBg[i].SetActive(i == index);
		}
		if (isPlayAnim)
		{
			animator.Play("ChangeBg", 0, 0f);
		}
	}
}
