using UnityEngine;

public class CButton : MonoBehaviour {

	public enum ButtonType
	{
		Close,
		NoAds,
		Restore
	}
	public ButtonType type = ButtonType.Close;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Fires once on the frame the left button goes down while the pointer is over this collider.
	/// </summary>
	void OnMouseOver() {
		if (Input.GetMouseButtonDown(0)){
			CPurchaser.Instance.ButtonClicked(type);
		}
	}
}
