/*
 * Lets the player drag this piece while the level has not started: a held click on its collider
 * moves it to the cursor with z set to 0. Its collider stays a trigger until
 * gameMasterScript.gameHasStarted turns true, then becomes solid.
 */
using UnityEngine;

public class moveablesScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.collider2D.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameMasterScript.gameHasStarted == true){
			transform.collider2D.isTrigger = false;
		}
		if(Input.GetMouseButton(0) && gameMasterScript.gameHasStarted == false){
			Debug.Log(Camera.main.ScreenPointToRay(Input.mousePosition));
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if(hit.collider != null && hit.transform == this.transform){
				print(hit.collider.gameObject);
				if(hit.collider.gameObject.tag == "movables")
				{
					Vector3 Screenpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					Screenpos.z = 0;
					transform.position = Screenpos;
				}
			}
		}
		if(Input.GetMouseButtonUp(0)){
		}
	}
}
