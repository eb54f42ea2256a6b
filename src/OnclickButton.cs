/*
 * Adds a click handler to this object's Button that shakes the object's scale with iTween for 0.3
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnclickButton : MonoBehaviour
{
	private void Start()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		iTween.ShakeScale(this.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
	}

}
