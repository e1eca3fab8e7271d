/*
 * Swaps tutorial hints on clicks: hitting the spawn button hides the first text and shows the
 * second, and hitting a piece tagged "movables" hides the second and shows the third.
 */
using UnityEngine;

public class tutorialScript : MonoBehaviour {
	public GameObject textOne;
	public GameObject textTwo;
	public GameObject textThree;
	public GameObject spawny;
	public GameObject theBall;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if(hit.collider != null){
				if(hit.collider.gameObject.tag == "spawnBouncey")
				{
					textTwo.renderer.enabled = true;
					textOne.renderer.enabled = false;
				}
				if(hit.collider.gameObject.tag == "movables")
				{
					textTwo.renderer.enabled = false;
					textThree.renderer.enabled = true;
				}
			}
		}
	}
}
