/*
 * Drives the level select screen. Start reads saved completion flags and makes each unlocked level
 * icon fully opaque. Clicks and first touches are hit-tested against every icon and passed to
 * loadlevel, which loads a level only if the one before it is marked complete. The flags use keys
 * of "completed" plus the scene name, the same keys playerScript writes when a level is cleared,
 * so scene names and keys here must stay in step with it.
 */
using UnityEngine;

public class menuCamController : MonoBehaviour {
	public GUITexture lvl1;
	public GUITexture lvl2;
	public GUITexture lvl3;
	public GUITexture lvl4;
	public GUITexture lvl5;
	public GUITexture lvl6;
	public GUITexture lvl7;
	public GUITexture lvl8;
	public GUITexture lvl9;
	public GUITexture lvl10;
	public GUITexture lvl11;
	public GUITexture lvl12;
	public void OnGUI(){
		// Scales all OnGUI drawing from a 1080x1920 layout to the current screen; on a 540x960
		// screen both factors are 0.5.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1080.0f, Screen.height / 1920.0f, 1));
	}
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;
		// Checks if level one is completed which makes level two available
		if(PlayerPrefs.GetInt("completedlevelOne", 0) != 0){
			// Color is a struct, so alpha is set on a copy and the whole value is written back to
			// the icon.
			Color temp = lvl2.color;
			temp.a = 1;
			lvl2.color = temp;
		}
		// The same pattern repeats: finishing level N sets level N+1's icon alpha to 1, and level
		// one's icon is never changed here.
		if(PlayerPrefs.GetInt("completedlevelTwo", 0) != 0){
			Color temp2 = lvl3.color;
			temp2.a = 1;
			lvl3.color = temp2;
		}
		if(PlayerPrefs.GetInt("completedlevelThree", 0) != 0){
			Color temp3 = lvl4.color;
			temp3.a = 1;
			lvl4.color = temp3;
		}
		if(PlayerPrefs.GetInt("completedlevelFour", 0) != 0){
			Color temp4 = lvl5.color;
			temp4.a = 1;
			lvl5.color = temp4;
		}
		if(PlayerPrefs.GetInt("completedlevelFive", 0) != 0){
			Color temp5 = lvl6.color;
			temp5.a = 1;
			lvl6.color = temp5;
		}
		if(PlayerPrefs.GetInt("completedlevelSix", 0) != 0){
			Color temp6 = lvl7.color;
			temp6.a = 1;
			lvl7.color = temp6;
		}
		if(PlayerPrefs.GetInt("completedlevelSeven", 0) != 0){
			Color temp7 = lvl8.color;
			temp7.a = 1;
			lvl8.color = temp7;
		}
		if(PlayerPrefs.GetInt("completedlevelEight", 0) != 0){
			Color temp8 = lvl9.color;
			temp8.a = 1;
			lvl9.color = temp8;
		}
		if(PlayerPrefs.GetInt("completedlevelNine", 0) != 0){
			Color temp9 = lvl10.color;
			temp9.a = 1;
			lvl10.color = temp9;
		}
		if(PlayerPrefs.GetInt("completedlevelTen", 0) != 0){
			Color temp10 = lvl11.color;
			temp10.a = 1;
			lvl11.color = temp10;
		}
		if(PlayerPrefs.GetInt("completedlevelEleven", 0) != 0){
			Color temp11 = lvl12.color;
			temp11.a = 1;
			lvl12.color = temp11;
		}
	}
	/// <summary>
	/// levelNumber is boxed, and object.Equals matches only a boxed int of the same value, so a
	/// long or float argument loads nothing. Level 1 always loads; level N loads only when level
	/// N-1's completion flag is nonzero, and otherwise the call does nothing.
	/// </summary>
	void loadlevel(object levelNumber){
		if(object.Equals(levelNumber, 1))
		{
			Application.LoadLevel("levelOne");
		}
		else if(object.Equals(levelNumber, 2))
		{
			if(PlayerPrefs.GetInt("completedlevelOne", 0) != 0 ){
				Application.LoadLevel("levelTwo");
			}
		}
		else if(object.Equals(levelNumber, 3))
		{
			if(PlayerPrefs.GetInt("completedlevelTwo", 0) != 0 ){
				Application.LoadLevel("levelThree");
			}
		}
		else if(object.Equals(levelNumber, 4))
		{
			if(PlayerPrefs.GetInt("completedlevelThree", 0) != 0 ){
				Application.LoadLevel("levelFour");
			}
		}
		else if(object.Equals(levelNumber, 5))
		{
			if(PlayerPrefs.GetInt("completedlevelFour", 0) != 0 ){
				Application.LoadLevel("levelFive");
			}
		}
		else if(object.Equals(levelNumber, 6))
		{
			if(PlayerPrefs.GetInt("completedlevelFive", 0) != 0 ){
				Application.LoadLevel("levelSix");
			}
		}
		else if(object.Equals(levelNumber, 7))
		{
			if(PlayerPrefs.GetInt("completedlevelSix", 0) != 0 ){
				Application.LoadLevel("levelSeven");
			}
		}
		else if(object.Equals(levelNumber, 8))
		{
			if(PlayerPrefs.GetInt("completedlevelSeven", 0) != 0 ){
				Application.LoadLevel("levelEight");
			}
		}
		else if(object.Equals(levelNumber, 9))
		{
			if(PlayerPrefs.GetInt("completedlevelEight", 0) != 0 ){
				Application.LoadLevel("levelNine");
			}
		}
		else if(object.Equals(levelNumber, 10))
		{
			if(PlayerPrefs.GetInt("completedlevelNine", 0) != 0 ){
				Application.LoadLevel("levelTen");
			}
		}
		else if(object.Equals(levelNumber, 11))
		{
			if(PlayerPrefs.GetInt("completedlevelTen", 0) != 0 ){
				Application.LoadLevel("levelEleven");
			}
		}
		else if(object.Equals(levelNumber, 12))
		{
			if(PlayerPrefs.GetInt("completedlevelEleven", 0) != 0 ){
				Application.LoadLevel("levelTwelve");
			}
		}
	}
	/// <summary>
	/// The arguments are unboxed with a float cast, so callers must pass floats; any other boxed
	/// type throws InvalidCastException. Positions are screen pixels, as GUITexture.HitTest
	/// expects, and every icon is tested rather than stopping at the first hit.
	/// </summary>
	void mouseTouchLevel (object xpos, object ypos){
		if(lvl1.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(1);
		}
		if(lvl2.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(2);
		}
		if(lvl3.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(3);
		}
		if(lvl4.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(4);
		}
		if(lvl5.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(5);
		}
		if(lvl6.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(6);
		}
		if(lvl7.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(7);
		}
		if(lvl8.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(8);
		}
		if(lvl9.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(9);
		}
		if(lvl10.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(10);
		}
		if(lvl11.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(11);
		}
		if(lvl12.HitTest(new Vector3((float)xpos, (float)ypos, 0))) {
			loadlevel(12);
		}
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
		// Deleting all PlayerPrefs wipes every completion flag, so after the menu reloads Start
		// raises no icon's alpha and only level 1 can be loaded.
		if(Input.GetKeyDown("q")){
			PlayerPrefs.DeleteAll();
			Application.LoadLevel("menu");
		}
		// in case you wanna load a level from the keyboard
		if(Input.GetKeyDown("1")){
			loadlevel(1);
		}
		if(Input.GetKeyDown("2")){
			loadlevel(2);
		}
		if(Input.GetKeyDown("3")){
			loadlevel(3);
		}
		//send the x and coordinates to to mouseTouchLevel and if you touched a lvl it will load that lvl
		if(Input.GetMouseButtonDown(0)){
			mouseTouchLevel(Input.mousePosition.x, Input.mousePosition.y);
		}
		if(Input.touchCount > 0){
			// Only the first touch, and only on the frame it begins, so a held finger does not
			// retrigger a load.
			if(Input.touches[0].phase == TouchPhase.Began){
				mouseTouchLevel(Input.touches[0].position.x, Input.touches[0].position.y);
			}
		}
	}
}
