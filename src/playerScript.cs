/*
 * Counts goal-tagged objects at Start, then each goal trigger this object enters adds one to score
 * and destroys that goal. When score equals the count, it plays a sound, waits a second, returns
 * to the menu and stores the level's completion flag.
 */
using UnityEngine;
using System.Collections;

public class playerScript : MonoBehaviour {
	public AudioClip crashSound;
	public AudioClip yaySound;
	private int score;
	private int totalscoreBalls = 0;
	// Use this for initialization
	void Start () {
		score = 0;
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("goal");
		totalscoreBalls = gos.Length;
	}
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter2D (Collision2D collision){
		audio.PlayOneShot(crashSound);
	}
	public IEnumerator OnTriggerEnter2D (Collider2D coll)
	{
		if(coll.gameObject.tag == "goal")
		{
			score = score + 1;
			Debug.Log("da goal");
			Destroy(coll.gameObject);
			if(score == totalscoreBalls){
				audio.PlayOneShot(yaySound);
				yield return new WaitForSeconds(1);
				Application.LoadLevel("menu");
				PlayerPrefs.SetInt("completed" + Application.loadedLevelName, 1);
				
			}

		}
	}
}
