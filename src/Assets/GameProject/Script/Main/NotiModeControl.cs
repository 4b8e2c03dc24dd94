/*
 * Pop-up that shows itself with the ListText line chosen by index and hides again on Deactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotiModeControl : MonoBehaviour
{
	public Text t;
	public string[] ListText;

	public void Init(int index)
	{
		gameObject.SetActive(true);
		t.text = ListText[index];
	}

	public void Deactive()
	{
		gameObject.SetActive(false);
	}
}
