/*
 * Moves the camera between the game's rooms and scrolls it with the character in the wide areas.
 * Each GoTo method snaps the camera to that room's anchor point and sets curState. It also places
 * targetTransform and the character below that point, sets GameManagerScript.isInPuzzleRoom, and
 * saves lastState and lastXPosition to PlayerPrefs. Update calls MoveToTarget only in the three
 * scrolling states. Those states rely on maxXPosition and minXPosition, which GoToHalAndKitchen,
 * GoToOutHome and GoToPrayerRoom set, and on cameraWorldWidth, which Start computes before any
 * move. FadeOutIn wraps a room change in a white fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraScript : MonoBehaviour {

	/// <summary>
	/// State ids 1 to 11, exposed as read-only static properties; GoToState dispatches on them and
	/// the current one is saved under "lastState".
	/// </summary>
	public static int STATE_HAL_AND_KITCHEN { get { return 1; } }
	public static int STATE_MAHDIYAR_ROOM { get { return 2; } }
	public static int STATE_PUZZLE_BTH_ROOM { get { return 3; } }
	public static int STATE_PUZZLE_OLOOM { get { return 4; } }
	public static int STATE_PUZZLE_MORGH { get { return 5; } }
	public static int STATE_PUZZLE_MILK { get { return 6; } }
	public static int STATE_PRAYER_ROOM { get { return 7; } }
	public static int STATE_OUT_HOME { get { return 8; } }
	public static int STATE_PUZZLE_PAINT { get { return 9; } }
	public static int STATE_SCHOOL { get { return 10; } }
	public static int STATE_CLASS_ROOM { get { return 11; } }

	/// <summary>
	/// Set true only while the fade sprite is fully opaque: from just before the FadeOutIn action
	/// runs until 0.2 seconds later.
	/// </summary>
	[HideInInspector]
	public bool			isInFullFadeScreen;
	/// <summary>
	/// Starts as the hall-and-kitchen state, so Update scrolls until a GoTo method or Start changes
	/// it.
	/// </summary>
	[HideInInspector]
	public int			curState = CameraScript.STATE_HAL_AND_KITCHEN;
	public SpriteRenderer	fadeSpriteRenderer;
	public Transform	characterTransform;
	/// <summary>
	/// In each array, element 0's x is the right edge of the scroll area, element 2's x is the left
	/// edge, and element 1's y is the camera height.
	/// </summary>
	public Transform[]	level1HalAndKitchenCameraPointTransforms;
	public Transform[]	level2OutHomeCameraPointTransforms;
	public Transform[]	level3PrayerRoomCameraPointTransforms;
	public Transform	mahdiyarRoomCameraPointTransform;
	public Transform	schoolCameraPoint;
	public Transform	puzzleBTHCameraPoint;
	public Transform	puzzleOloomCameraPoint;
	public Transform	puzzleMorghCameraPoint;
	public Transform	puzzleMilkCameraPoint;
	public Transform	puzzlePaintCameraPoint;
	public Transform	classRoomCameraPointTransform;
	public GameObject	outSideCharacterGameObject;
	public GameObject	inSideCharacterGameObject;
	public GameObject	prayerRoomCharacterGameObject;
	/// <summary>
	/// Spawn point for the character in the current room; each GoTo method sets it, then copies it
	/// to characterTransform.
	/// </summary>
	public Transform 	targetTransform;
	/// <summary>
	/// Visible width of the main camera in world units, filled once by InitializeCameraWorldWidth.
	/// </summary>
	float deltaTime;
	float cameraWorldWidth;
	/// <summary>
	/// Clamp limits for the camera's x in the scrolling rooms; set only by the three scrolling GoTo
	/// methods.
	/// </summary>
	float maxXPosition;
	float minXPosition;
	
	/// <summary>
	/// The width must be computed before any GoTo method, because the bounds use it; while save
	/// state 0 is inactive the game opens in the Mahdiyar room.
	/// </summary>
	void Start () {
		InitializeCameraWorldWidth();
		if (!SaveManagerScript.IsActivateState(0)) {
			GoToMahdiyarRoom();
		}
	}

	/// <summary>
	/// Only these three states have their x bounds set, so following the character is limited to
	/// them.
	/// </summary>
	void Update () {
		deltaTime = Time.deltaTime;
		if (curState == STATE_HAL_AND_KITCHEN||curState==STATE_PRAYER_ROOM||curState==STATE_OUT_HOME) {
			MoveToTarget();
		}
	}

	/// <summary>
	/// Outside is entered at place 0; an id with no matching constant does nothing.
	/// </summary>
	public void GoToState(int state) {
		if (state == STATE_CLASS_ROOM) {
			GoToClassRoom();
		} else if (state == STATE_HAL_AND_KITCHEN) {
			GoToHalAndKitchen();
		} else if (state == STATE_MAHDIYAR_ROOM) {
			GoToMahdiyarRoom();
		} else if (state == STATE_OUT_HOME) {
			GoToOutHome(0);
		} else if (state == STATE_PRAYER_ROOM) {
			GoToPrayerRoom();
		} else if (state == STATE_PUZZLE_BTH_ROOM) {
			GoToPuzzleBTH();
		} else if (state == STATE_PUZZLE_MILK) {
			GoToPuzzleMilk();
		} else if (state == STATE_PUZZLE_MORGH) {
			GoToPuzzleMorgh();
		} else if (state == STATE_PUZZLE_OLOOM) {
			GoToPuzzleOloom();
		} else if (state == STATE_PUZZLE_PAINT) {
			GoToPuzzlePaint();
		} else if (state == STATE_SCHOOL) {
			GoToSchool();
		}
	}

	/// <summary>
	/// The screen's right edge in world x, minus this object's x, gives half the view, which is why
	/// it is doubled. Example: camera at x 10 and right edge at 18.9 gives 8.9, so the width is
	/// 17.8. This holds only when this object sits at the main camera's x.
	/// </summary>
	void InitializeCameraWorldWidth() {
		cameraWorldWidth = Camera.main.ScreenToWorldPoint (new Vector3(Camera.main.pixelWidth, 0)).x - transform.position.x;
		cameraWorldWidth *= 2;
	}

	/// <summary>
	/// The only GoTo method without the save state 0 guard, so Start can always reach it.
	/// </summary>
	public void GoToMahdiyarRoom() {
		characterTransform.gameObject.SetActive(true);
		transform.position = new Vector3(mahdiyarRoomCameraPointTransform.position.x, mahdiyarRoomCameraPointTransform.position.y, transform.position.z);
		curState = STATE_MAHDIYAR_ROOM;
		// The spawn sits 2.5 units below the camera point, at z 0, while the camera keeps its own
		// z.
		targetTransform.position = new Vector3(mahdiyarRoomCameraPointTransform.position.x, mahdiyarRoomCameraPointTransform.position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = false;
		outSideCharacterGameObject.SetActive(false);
		inSideCharacterGameObject.SetActive(true);
		prayerRoomCharacterGameObject.SetActive(false);
		// curState and the camera position are set before this, so the saved values describe the
		// room just entered.
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	/// <summary>
	/// Returns without changes while save state 0 is inactive.
	/// </summary>
	public void GoToOutHome(int placeID) {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		characterTransform.gameObject.SetActive(true);
		// The bounds keep the view inside the edge points. Example: edge x 50 with width 17.8
		// gives a max camera x of 41.1.
		maxXPosition = level2OutHomeCameraPointTransforms[0].position.x - cameraWorldWidth/2;
		minXPosition = level2OutHomeCameraPointTransforms[2].position.x + cameraWorldWidth/2;
		curState = STATE_OUT_HOME;
		float characterYOffset = 2.5f;
		// Place 0 puts the camera and spawn 18 units right of the left edge point, and place 1
		// puts them 12.5 units right of it. Any other id leaves both positions unchanged but still
		// switches the state and characters.
		if (placeID == 0) {
			transform.position = new Vector3(level2OutHomeCameraPointTransforms[2].position.x+18, level2OutHomeCameraPointTransforms[1].position.y, transform.position.z);
			targetTransform.position = new Vector3(level2OutHomeCameraPointTransforms[2].position.x+18, level2OutHomeCameraPointTransforms[0].position.y-characterYOffset, 0);
		} else if (placeID == 1) {
			transform.position = new Vector3(level2OutHomeCameraPointTransforms[2].position.x+12.5f, level2OutHomeCameraPointTransforms[1].position.y, transform.position.z);
			targetTransform.position = new Vector3(level2OutHomeCameraPointTransforms[2].position.x+12.5f, level2OutHomeCameraPointTransforms[0].position.y-characterYOffset, 0);
		}
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = false;
		outSideCharacterGameObject.SetActive(true);
		inSideCharacterGameObject.SetActive(false);
		prayerRoomCharacterGameObject.SetActive(false);
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	public void GoToSchool() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		characterTransform.gameObject.SetActive(true);
		transform.position = new Vector3(schoolCameraPoint.position.x, schoolCameraPoint.position.y, transform.position.z);
		curState = STATE_SCHOOL;
		targetTransform.position = new Vector3(schoolCameraPoint.position.x, schoolCameraPoint.position.y-1.67f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = false;
		outSideCharacterGameObject.SetActive(true);
		inSideCharacterGameObject.SetActive(false);
		prayerRoomCharacterGameObject.SetActive(false);
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	public void GoToPuzzleBTH() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		// The PlayerPrefs flag shows this dialog once per saved profile; it stays 1 across
		// sessions.
		if (PlayerPrefs.GetInt("isFirstTimeGoToPuzzleBTH", 0) == 0) {
			GameManagerScript.dialogManagerScript.DisplayDialog("ﻢﻨﮐ ﺐﺗﺮﻣ ﻭ ﻡﺩﻮﺧ ﻪﺸﺘﻗﻭ ﻻﺎﺣ", DialogManagerScript.DEFAULT_DIALOG_TIME);
			PlayerPrefs.SetInt("isFirstTimeGoToPuzzleBTH", 1);
		}
		transform.position = new Vector3(puzzleBTHCameraPoint.position.x, puzzleBTHCameraPoint.position.y, transform.position.z);
		curState = STATE_PUZZLE_BTH_ROOM;
		targetTransform.position = new Vector3(puzzleBTHCameraPoint.position.x, puzzleBTHCameraPoint.position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		// Puzzle rooms leave the inside, outside and prayer-room character objects as they were.
		GameManagerScript.isInPuzzleRoom = true;
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	public void GoToPuzzleMorgh() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		if (PlayerPrefs.GetInt("isFirstTimeGoToPuzzleMorgh", 0) == 0) {
			GameManagerScript.dialogManagerScript.DisplayDialog("؟ ﻪﺸﺑ ﺪﻨﻠﺑ ﺎﻫ ﻍﺮﻣ ﻢﺨﺗ ﯼﻭﺭ ﺯﺍ ﻪﻏﺮﻣ ﻦﯾﺍ ﺎﺗ ﻢﻨﮐ ﺭﺎﮑﯿﭼ", DialogManagerScript.DEFAULT_DIALOG_TIME);
			PlayerPrefs.SetInt("isFirstTimeGoToPuzzleMorgh", 1);
		}
		transform.position = new Vector3(puzzleMorghCameraPoint.position.x, puzzleMorghCameraPoint.position.y, transform.position.z);
		curState = STATE_PUZZLE_MORGH;
		targetTransform.position = new Vector3(puzzleMorghCameraPoint.position.x, puzzleMorghCameraPoint.position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = true;
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	public void GoToPuzzleOloom() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		transform.position = new Vector3(puzzleOloomCameraPoint.position.x, puzzleOloomCameraPoint.position.y, transform.position.z);
		curState = STATE_PUZZLE_OLOOM;
		targetTransform.position = new Vector3(puzzleOloomCameraPoint.position.x, puzzleOloomCameraPoint.position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = true;
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	/// <summary>
	/// Shows three dialogs in sequence. Each wait is 0.05 seconds shorter than the dialog time, so
	/// the next line is sent just before the previous one's time runs out.
	/// </summary>
	IEnumerator DisplayFirstTimeDialogGoPuzzleMilk() {
		GameManagerScript.dialogManagerScript.DisplayDialog("ﻡﺭﺍﺩ ﺯﺎﯿﻧ ﺮﯿﺷ ﻪﺑ ﮏﯿﮐ ﺖﺨﭘ ﯼﺍﺮﺑ ،ﻪﺑﺍﺮﺧ ﯽﺷﻭﺩﺮﯿﺷ ﻩﺎﮕﺘﺳﺩ", DialogManagerScript.DEFAULT_DIALOG_TIME);
		yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME-0.05f);
		GameManagerScript.dialogManagerScript.DisplayDialog("ﺖﺴﯿﻧ ﻪﻧﻮﺧ ﺭﺪﭘ ﺯﻭﺮﻣﺍ", DialogManagerScript.DEFAULT_DIALOG_TIME);
		yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME-0.05f);
		GameManagerScript.dialogManagerScript.DisplayDialog(".ﻢﻨﮐ ﺵﺮﯿﻤﻌﺗ ﺩﻮﺑ ﻩﺩﺍﺩ ﺵﺯﻮﻣﺍ ﻢﻬﺑ ﻪﮐ ﯼﺭﻮﺠﻧﻮﻤﻫ ﻡﺩﻮﺧ ﻩﺮﺘﻬﺑ", DialogManagerScript.DEFAULT_DIALOG_TIME);
	}

	public void GoToPuzzleMilk() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		// The flag is written right after the coroutine starts, so leaving before the dialogs
		// finish still counts as seen.
		if (PlayerPrefs.GetInt("isFirstTimeGoToPuzzleMilk", 0) == 0) {
			StartCoroutine(DisplayFirstTimeDialogGoPuzzleMilk());
			PlayerPrefs.SetInt("isFirstTimeGoToPuzzleMilk", 1);
		}
		transform.position = new Vector3(puzzleMilkCameraPoint.position.x, puzzleMilkCameraPoint.position.y, transform.position.z);
		curState = STATE_PUZZLE_MILK;
		targetTransform.position = new Vector3(puzzleMilkCameraPoint.position.x, puzzleMilkCameraPoint.position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = true;
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	IEnumerator DisplayFirstTimeDialogGoToHalAndKitchen() {
		GameManagerScript.dialogManagerScript.DisplayDialog("ﻡﺭﻮﺸﺑ ﻮﻤﺗﺭﻮﺻ ﻭ ﻡﺮﺑ ﯼﺭﺎﮐ ﺮﻫ ﺯﺍ ﻞﺒﻗ ﻩﺮﺘﻬﺑ", DialogManagerScript.DEFAULT_DIALOG_TIME);
		yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME-0.05f);
		GameManagerScript.dialogManagerScript.DisplayDialog(".ﻡﺪﯾﺪﻧ ﻪﮕﯾﺩ ﺪﯾﺪﺟ ﺱﻮﺑﺎﮐ ﻪﯾ ﺎﺗ ﻢﺳﺮﺑ ﻡﺩﻮﺧ ﻪﺑ ﻭ", DialogManagerScript.DEFAULT_DIALOG_TIME);
	}

	/// <summary>
	/// The first-visit dialogs run as a coroutine, so the room change below happens at once.
	/// </summary>
	public void GoToHalAndKitchen() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		if (PlayerPrefs.GetInt("isFirstTimeGoToHalAndKitchen", 0) == 0) {
			StartCoroutine(DisplayFirstTimeDialogGoToHalAndKitchen());
			PlayerPrefs.SetInt("isFirstTimeGoToHalAndKitchen", 1);
		}
		characterTransform.gameObject.SetActive(true);
		maxXPosition = level1HalAndKitchenCameraPointTransforms[0].position.x - cameraWorldWidth/2;
		minXPosition = level1HalAndKitchenCameraPointTransforms[2].position.x + cameraWorldWidth/2;
		// The camera starts at the right clamp, and the character spawns 3 units left of the right
		// edge point.
		transform.position = new Vector3(maxXPosition, level1HalAndKitchenCameraPointTransforms[1].position.y, transform.position.z);
		curState = STATE_HAL_AND_KITCHEN;
		targetTransform.position = new Vector3(level1HalAndKitchenCameraPointTransforms[0].position.x-3, level1HalAndKitchenCameraPointTransforms[0].position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = false;
		outSideCharacterGameObject.SetActive(false);
		inSideCharacterGameObject.SetActive(true);
		prayerRoomCharacterGameObject.SetActive(false);
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	/// <summary>
	/// The bounds come from the prayer-room points; the spawn is 3 units right of the left edge
	/// point.
	/// </summary>
	public void GoToPrayerRoom() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		characterTransform.gameObject.SetActive(true);
		maxXPosition = level3PrayerRoomCameraPointTransforms[0].position.x - cameraWorldWidth/2;
		minXPosition = level3PrayerRoomCameraPointTransforms[2].position.x + cameraWorldWidth/2;
		transform.position = new Vector3(maxXPosition, level3PrayerRoomCameraPointTransforms[1].position.y, transform.position.z);
		curState = STATE_PRAYER_ROOM;
		targetTransform.position = new Vector3(level3PrayerRoomCameraPointTransforms[2].position.x+3, level3PrayerRoomCameraPointTransforms[0].position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = false;
		outSideCharacterGameObject.SetActive(false);
		inSideCharacterGameObject.SetActive(false);
		// Only the prayer-room character variant is shown here.
		prayerRoomCharacterGameObject.SetActive(true);
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	public void GoToPuzzlePaint() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		transform.position = new Vector3(puzzlePaintCameraPoint.position.x, puzzlePaintCameraPoint.position.y, transform.position.z);
		curState = STATE_PUZZLE_PAINT;
		targetTransform.position = new Vector3(puzzlePaintCameraPoint.position.x, puzzlePaintCameraPoint.position.y-2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = true;
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	/// <summary>
	/// Unlike the other rooms, this sets isInPuzzleRoom true and hides the character object; the
	/// other rooms except the puzzles turn it back on.
	/// </summary>
	public void GoToClassRoom() {
		if (!SaveManagerScript.IsActivateState(0)) {return;}
		transform.position = new Vector3(classRoomCameraPointTransform.position.x, classRoomCameraPointTransform.position.y, transform.position.z);
		curState = STATE_CLASS_ROOM;
		targetTransform.position = new Vector3(classRoomCameraPointTransform.position.x, classRoomCameraPointTransform.position.y - 2.5f, 0);
		characterTransform.position = targetTransform.position;
		GameManagerScript.isInPuzzleRoom = true;
		characterTransform.gameObject.SetActive(false);
		PlayerPrefs.SetInt("lastState", curState);
		PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
	}

	/// <summary>
	/// Runs the action at full fade opacity; the caller gets control back at once, before the
	/// action runs.
	/// </summary>
	public void FadeOutIn(UnityEngine.Events.UnityAction unityAction) {
		StartCoroutine(FadeOutInIEnumerator(unityAction));
	}
	
	IEnumerator FadeOutInIEnumerator(UnityEngine.Events.UnityAction unityAction) {
		// Alpha is sin of i degrees, rising from 0 to 1 over 91 frames. The steps are per frame,
		// so the length depends on frame rate: about 1.5 seconds at 60 frames per second.
		for (int i = 0; i<=90; i++) {
			fadeSpriteRenderer.color = new Color(1, 1, 1, Mathf.Sin(i*Mathf.Deg2Rad));
			yield return new WaitForEndOfFrame();
		}
		// The action runs while the screen is fully covered, so a jump made here is hidden.
		isInFullFadeScreen = true;
		unityAction.Invoke();
		yield return new WaitForSeconds(0.2f);
		isInFullFadeScreen = false;
		// Starting at 91 skips the repeated peak; sin falls from just under 1 back to about 0 at
		// 180 degrees.
		for (int i = 91; i<=180; i++) {
			fadeSpriteRenderer.color = new Color(1, 1, 1, Mathf.Sin(i*Mathf.Deg2Rad));
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// A dead zone of one fifteenth of the view width on each side of the camera center. When the
	/// character leaves it, the camera moves so the character sits on the zone's edge, clamped to
	/// minXPosition and maxXPosition. Example: width 17.8 gives a zone of about 1.19; camera at 10
	/// and character at 11.5 moves the camera to about 10.31.
	/// </summary>
	void MoveToTarget() {
		if (characterTransform.transform.position.x > transform.position.x+(cameraWorldWidth/15)) {            //right
			if (characterTransform.position.x-(cameraWorldWidth/15) <= maxXPosition) {
				transform.position = new Vector3(characterTransform.position.x-(cameraWorldWidth/15), transform.position.y, transform.position.z);
			} else {
				transform.position = new Vector3(maxXPosition, transform.position.y, transform.position.z);
			}
		} else if (characterTransform.transform.position.x < transform.position.x-(cameraWorldWidth/15)) {       //left
			if (characterTransform.position.x+(cameraWorldWidth/15) >= minXPosition) {
				transform.position = new Vector3(characterTransform.position.x+(cameraWorldWidth/15), transform.position.y, transform.position.z);
			} else {
				transform.position = new Vector3(minXPosition, transform.position.y, transform.position.z);
			}
		}
	}

}
