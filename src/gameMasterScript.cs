/*
 * Runs a level's placement phase and pause menu from clicks. Each frame it counts objects tagged
 * "movables" to show how many pieces remain and to cap spawning. A click on a tagged collider
 * spawns a piece, starts the run, pauses, resumes, restarts or leaves. The static gameHasStarted
 * is shared with moveablesScript, which stops dragging and makes pieces solid once it turns true.
 */
using UnityEngine;
public class gameMasterScript : MonoBehaviour {
	public int allowedBalls;
	[System.NonSerialized]
	public static bool gameHasStarted;
	public GameObject theMenu;
	public GameObject quitMenu;
	public GameObject backToLvl;
	public GameObject pauseTxt;
	public GameObject bounceLeftAngle;
	public GameObject bounceRightAngle;
	public GameObject bouncyBox;
	public TextMesh buttonText;
	public void Awake()
	{
		Application.targetFrameRate = 60;
	}
	void Start()
	{
		// Time.timeScale is global and survives scene loads, so a restart from the pause menu
		// would otherwise begin frozen at 0.
		Time.timeScale = 1;
		// Static fields outlive a level reload, so this clears a started flag left over from the
		// previous run.
		gameHasStarted = false;
		// Keeps the hidden back button from being clicked until the pause menu shows it.
		backToLvl.collider2D.enabled = false;
	}

	void Update () {
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("menu");
		}
		// NeverSleep keeps the screen from dimming while pieces are being placed.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		GameObject[] AmountOfBouncers = GameObject.FindGameObjectsWithTag("movables");
		// Remaining pieces, e.g. allowedBalls 3 with two pieces placed shows "1"; spawning below
		// stops once this reaches 0.
		buttonText.text = "" + (allowedBalls - AmountOfBouncers.Length);
		if ( Input.GetMouseButtonDown(0)){
			Debug.Log(Camera.main.ScreenPointToRay(Input.mousePosition));
			// A zero direction makes the ray report the collider under the clicked point.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if(hit.collider != null){
				Debug.Log("Target Position: "+hit.collider.gameObject.transform.position);
				if(hit.collider.gameObject.tag == "startBox")
				{
					Destroy(hit.collider.gameObject);
					gameHasStarted = true;
				}
				if(hit.collider.gameObject.tag == "spawnBouncey" && AmountOfBouncers.Length < allowedBalls && gameHasStarted == false)
				{
					Instantiate(bouncyBox, Vector3.zero, Quaternion.identity);
				}
				if(hit.collider.gameObject.tag == "spawnRight" && AmountOfBouncers.Length < allowedBalls && gameHasStarted == false)
				{
					Instantiate(bounceRightAngle, Vector3.zero, Quaternion.identity);
				}
				if(hit.collider.gameObject.tag == "spawnLeft" && AmountOfBouncers.Length < allowedBalls && gameHasStarted == false)
				{
					Instantiate(bounceLeftAngle, Vector3.zero, Quaternion.identity);
				}
				if(hit.collider.gameObject.tag == "closeTheMenu"){
					Time.timeScale = 1;
					theMenu.renderer.enabled = false;
					quitMenu.renderer.enabled = false;
					pauseTxt.renderer.enabled = false;
					backToLvl.renderer.enabled = false;
					backToLvl.collider2D.enabled = false;
				}
				if(hit.collider.gameObject.tag == "restart"){
					Application.LoadLevel(Application.loadedLevel);
				}
				if(hit.collider.gameObject.tag =="backToLvl"){
					Application.LoadLevel("menu");
				}
				if(hit.collider.gameObject.tag == "pauseButton"){
					theMenu.renderer.enabled = true;
					quitMenu.renderer.enabled = true;
					pauseTxt.renderer.enabled = true;
					backToLvl.renderer.enabled = true;
					backToLvl.collider2D.enabled = true;
					Time.timeScale = 0;
				}
			}
		}
	}
}
