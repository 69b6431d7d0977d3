/*
 * Runs a placement puzzle that Update checks every frame until each device sits on a place with
 * its own item ID and is rotated within 10 degrees of zero. Start records the devices' starting
 * positions and hooks the shared exit and hint buttons. On first completion, or through the hint,
 * save state 4 is set and the best-score objects are shown. After a completion, a 1.5 s delay
 * plays a sound and closes the puzzle through the game manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleMilkDeviceManagerScript : MonoBehaviour {

	public PuzzleMilkDeviceDeviceScript[] puzzleDeviceDeviceScripts;
	public GameObject bestScoreGameObject;
	public GameObject bestScore2GameObject;
	public GameObject deActiveAfterWin;
	public AudioSource cowSoundAudioSource;

	public static bool isPuzzleEnd = false;

	private float curClosePuzzleDelay = 0;
	private float closePuzzleDelay = 1.5f;

	private Vector3[] itemFirstPostions;

	void Start()
	{
		isPuzzleEnd = false;
		itemFirstPostions = new Vector3[puzzleDeviceDeviceScripts.Length];
		for(int i = 0; i<puzzleDeviceDeviceScripts.Length; i++)
			itemFirstPostions[i] = puzzleDeviceDeviceScripts[i].transform.position;

		// Exit puts every device back where Start found it, unrotated, and frees the place it last
		// touched so that place counts as empty again.
		GameManagerScript.puzzleExitButton.onClick.AddListener (delegate(){
			for(int i = 0; i<puzzleDeviceDeviceScripts.Length; i++)
			{
				puzzleDeviceDeviceScripts[i].transform.position = itemFirstPostions[i];
				if(puzzleDeviceDeviceScripts[i].lastTouchedDevicePlaceScript != null)
				{
					puzzleDeviceDeviceScripts[i].lastTouchedDevicePlaceScript.isEmpty = true;
					puzzleDeviceDeviceScripts[i].lastTouchedDevicePlaceScript = null;
				}
				puzzleDeviceDeviceScripts[i].transform.rotation = Quaternion.Euler(Vector3.zero);
			}
		});

		GameManagerScript.hintButton.onClick.AddListener (delegate(){
			if(gameObject.activeSelf && HintButtonManagerScript.canHint && !SaveManagerScript.IsActivateState(4) )
			{
				HintButtonManagerScript.curPuzzleUseTime = 0;
				bestScoreGameObject.SetActive(true);
				bestScore2GameObject.SetActive(true);
				deActiveAfterWin.SetActive(false);
				SaveManagerScript.ActivateState(4, false);
				GameManagerScript.StartOrEndPuzzleMilkDevice(false);

			}
		});


	}


	void Update()
	{
		if(!isPuzzleEnd)
		{
			CheckForEndPuzzle();
			if(isPuzzleEnd && !SaveManagerScript.IsActivateState(4))
			{
				bestScoreGameObject.SetActive(true);
				bestScore2GameObject.SetActive(true);
				deActiveAfterWin.SetActive(false);
				SaveManagerScript.ActivateState(4, false);
			}
		}
		else
		{
			curClosePuzzleDelay += Time.deltaTime;
			if(curClosePuzzleDelay >= closePuzzleDelay)
			{
				cowSoundAudioSource.Play();
				GameManagerScript.StartOrEndPuzzleMilkDevice(false);
				// Pushes the timer 11.5 s back from the threshold so the close doesn't repeat on
				// the following frames.
				curClosePuzzleDelay = -10;
			}
		}
	}

	private void CheckForEndPuzzle()
	{
		for(int i = 0; i<puzzleDeviceDeviceScripts.Length; i++)
		{
			if(puzzleDeviceDeviceScripts[i].lastTouchedDevicePlaceScript != null)
			{
				// The accepted z range wraps around zero: 355 or 5 passes, but 20 fails.
				if(puzzleDeviceDeviceScripts[i].itemID != puzzleDeviceDeviceScripts[i].lastTouchedDevicePlaceScript.itemID ||
				   (puzzleDeviceDeviceScripts[i].gameObject.transform.rotation.eulerAngles.z <350 && 
				 puzzleDeviceDeviceScripts[i].gameObject.transform.rotation.eulerAngles.z>10 ))
					return ;
			}
			else
				return;
		}
		isPuzzleEnd = true;
	}
}
