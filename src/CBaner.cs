using UnityEngine;

/// <summary>
/// One banner of the more-games list: name, price, icon and background, opening its link when
/// tapped.
/// </summary>
public class CBaner : MonoBehaviour {

	public TextMesh pName;
	public TextMesh pPrice;
	public SpriteRenderer pIcon;

	private string link;

	public void Init (string name, string price, string link, Sprite icon, Sprite background) {
		pName.text = name;
		pPrice.text = price;
		pIcon.sprite = icon;
		GetComponent<SpriteRenderer> ().sprite = background;
		this.link = link;
	}

	public void check (Vector3 touchPosition) {
		Vector3 position = Camera.main.ScreenToWorldPoint (touchPosition);
		if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (new Vector2 (position.x, position.y))) {
			Application.OpenURL (this.link);
		}
	}
}
