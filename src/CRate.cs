using UnityEngine;

public class CRate : MonoBehaviour {
	
	public Camera cam;
	public Collider2D[] pButtonsCollider;

	bool isActive = true;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The back key quits at once. Of the pointer, only releases are handled, and nothing is
		// handled after a choice until Show is called.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		if (isActive && Input.GetMouseButtonUp(0)) {
			check(Input.mousePosition);
		}
	}

	void check(Vector3 touchPosition){
		// The scene needs an object tagged "Game" carrying a Game component.
		GameObject tGameObject = GameObject.FindGameObjectWithTag("Game");
		
		Vector3 worldPoint = cam.ScreenToWorldPoint(touchPosition);
		Vector2 point2d = new Vector2(worldPoint.x, worldPoint.y);
		
		for (int i = 0; i < pButtonsCollider.Length; i++){
			// Only the first two colliders are ever tested, whatever the array length, so it must
			// hold at least two.
			if (pButtonsCollider[0] == Physics2D.OverlapPoint(point2d)){
				tGameObject.GetComponent<Game>().RateAndroid(0);
				isActive = false;
				gameObject.SetActive(false);
				break;
			}
			
			if (pButtonsCollider[1] == Physics2D.OverlapPoint(point2d)){
				tGameObject.GetComponent<Game>().RateAndroid(1);
				gameObject.SetActive(false);
				isActive = false;
				break;
			}
		}
	}
	
	public void Show(){
		isActive = true;
	}
}
