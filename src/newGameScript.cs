using UnityEngine;
using System.Collections;

public class newGameScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Anything entering this trigger restarts the level after 1.5 seconds.
	/// </summary>
	public IEnumerator OnTriggerEnter2D (Collider2D other){
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(Application.loadedLevel);
	}
}
