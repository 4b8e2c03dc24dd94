/*
 * Shows earned over needed stars, capped at the need (7 of 5 shows 5/5), and reveals openImg once
 * the count is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxStartControl : MonoBehaviour
{
	public int countStar;
	public Text t;
	public GameObject openImg;

	public void ChangeMap(string mode, int indexMap, int count)
	{
		t.text = Mathf.Min(count, countStar) + "/" + countStar;
		openImg.SetActive(count >= countStar);
	}
}
