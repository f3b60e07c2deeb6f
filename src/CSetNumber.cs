/*
 * Shows an integer as the text of this object's TextMesh.
 */
using UnityEngine;

public class CSetNumber : MonoBehaviour {

	public void SetNumber (int number) {
		GetComponent<TextMesh> ().text = number.ToString ();
	}
}
