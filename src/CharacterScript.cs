/*
 * Moves the player character sideways toward a clicked or touched point, or toward a level target
 * set through GameManagerScript, and switches between walking and running with matching animator
 * triggers and step sounds. Each frame Update picks speeds from the camera state, reads input,
 * moves the character and pushes it back off any collider tagged as forbidden. A second click
 * within 0.6 seconds of the previous one turns the move into a run. When the character stops, its
 * x position is written to PlayerPrefs if it has changed. While
 * SaveManagerScript.IsActivateState(0) is false, enabling the object starts a timed five-line
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterScript : MonoBehaviour {
    /// <summary>
    /// Holds the click target; input only changes its x, so its y and z stay where they were
    /// placed.
    /// </summary>
    public Transform targetPointTransform;
    public Animator[] characterAnimators;
    public Collider2D collider2DComponnent;
    public GameObject[] puzzle10ObjectItemGameObjectsForActivate;

    /// <summary>
    /// Read from this object's AudioSource components; index 0 plays while walking and index 1
    /// while running, so the object needs at least two.
    /// </summary>
    private AudioSource[] stepAudioSources;
    private int baseMoveSpeed = 5;
    private float maxDistanceWithTarget = 0.4f;
    /// <summary>
    /// Length in seconds of the window after a click in which another click turns the move into a
    /// run.
    /// </summary>
    private float checkForRunTime = 0.6f;
    /// <summary>
    /// Filled once in Start from every Collider2D on objects tagged "ForbiddenToBeColliderTag";
    /// objects tagged later are not in the list.
    /// </summary>
    private List<Collider2D> forbiddenToBeCollider2DList;
    private Vector3 lastTargetPosition = Vector3.zero;
    private Vector3 lastPosition;
    private int moveSpeed;
    private int runSpeed;
    private bool shouldCheckForRun;
    private float curCheckForRunTime;
    private bool shouldRun;
    private bool isInWalk;
    private bool isInTarget;
    private bool isInRun;
    /// <summary>
    /// Last x written to PlayerPrefs, so the same value is not saved again every frame.
    /// </summary>
    private float lastXPosition;

    private void Start() {
        stepAudioSources = GetComponents<AudioSource>();

        moveSpeed = baseMoveSpeed;
        // Run speed is base plus 3; Update recomputes both speeds every frame from the camera
        // state anyway.
        runSpeed = baseMoveSpeed + 3;
        
        if (!SaveManagerScript.IsActivateState(0)) {
            gameObject.SetActive(false);
        }

        forbiddenToBeCollider2DList = new List<Collider2D>();
        GameObject[] findForbiddenGameObjects = GameObject.FindGameObjectsWithTag("ForbiddenToBeColliderTag");
        for (int i = 0; i < findForbiddenGameObjects.Length; i++) {
            Collider2D[] findForbiddenColliders = findForbiddenGameObjects[i].GetComponents<Collider2D>();
            for (int a = 0; a < findForbiddenColliders.Length; a++) {
                forbiddenToBeCollider2DList.Add(findForbiddenColliders[a]);
            }
        }
    }

    private void OnEnable() {
        if (!SaveManagerScript.IsActivateState(0)) {
            StartCoroutine(DisplayWakeUpDialog(1));
        }
    }

    /// <summary>
    /// Each stage shows one line for DEFAULT_DIALOG_TIME (3 s), waits 2.95 s and then starts the
    /// next stage as a new coroutine. The 0.05 s still left on the dialog timer keeps the box from
    /// being hidden between lines. Stage 5 ends the chain by calling
    /// SaveManagerScript.ActivateState(0, false).
    /// </summary>
    private IEnumerator DisplayWakeUpDialog(int state) {
        if (state == 1) {
            yield return new WaitForSeconds(1f);
            string messageText = "ﺩﻮﺑ ﯽﮐﺎﻨﺘﺸﺣﻭ ﺏﺍﻮﺧ ﻪﭼ ﻦﯾﺍ ﺎﯾﺍﺪﺧ";
            GameManagerScript.dialogManagerScript.DisplayDialog(messageText, DialogManagerScript.DEFAULT_DIALOG_TIME);
            yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - 0.05f);
            StartCoroutine(DisplayWakeUpDialog(2));
        } else if (state == 2) {
            string messageText = ".ﺪﻧﺩﻮﺑ ﻦﻣ ﻦﺘﻓﺮﮔ ﻭ ﻥﺩﺮﮐ ﻝﺎﺒﻧﺩ ﻝﺎﺣ ﺭﺩ ﻢﻗﺎﺗﺍ ﻞﺋﺎﺳﻭ";
            GameManagerScript.dialogManagerScript.DisplayDialog(messageText, DialogManagerScript.DEFAULT_DIALOG_TIME);
            yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - 0.05f);
            StartCoroutine(DisplayWakeUpDialog(3));
        } else if (state == 3) {
            string messageText = "؟ ﻪﺷﺎﺑ ﻪﻧﻮﺗ ﯽﻣ ﯽﭼ ﯼ ﻪﻧﻮﺸﻧ ﻦﯾﺍ";
            GameManagerScript.dialogManagerScript.DisplayDialog(messageText, DialogManagerScript.DEFAULT_DIALOG_TIME);
            yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - 0.05f);
            StartCoroutine(DisplayWakeUpDialog(4));
        } else if (state == 4) {
            string messageText = ".ﺪﻧﺩﺮﮐ ﯽﻣ ﻢﻟﺎﺒﻧﺩ ﺪﻨﺘﺷﺍﺩ ﻕﺎﺗﺍ ﻂﺳﻭ ﻥﺩﺮﮐ ﻥﻮﺸﺗﺮﭘ ﻪﮐ ﯽﻠﺋﺎﺳﻭ ﻥﻮﻤﻫ";
            GameManagerScript.dialogManagerScript.DisplayDialog(messageText, DialogManagerScript.DEFAULT_DIALOG_TIME);
            yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - 0.05f);
            StartCoroutine(DisplayWakeUpDialog(5));
        } else if (state == 5) {
            string messageText = ".ﻢﻨﮐ ﺐﺗﺮﻣ ﻭ ﻢﻗﺎﺗﺍ ﺭﺍﺪﻘﻣ ﻪﯾ ﻩﺮﺘﻬﺑ";
            GameManagerScript.dialogManagerScript.DisplayDialog(messageText, DialogManagerScript.DEFAULT_DIALOG_TIME);
            yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - 0.05f);

            SaveManagerScript.ActivateState(0, false);
        }
    }

    private void Update() {       
        if (GameManagerScript.isInPuzzle || GameManagerScript.isInPuzzleRoom) {
            // In a puzzle or puzzle room both step sounds are silenced, because MoveToTarget no
            // longer runs there to stop them.
            if (stepAudioSources[0].isPlaying || stepAudioSources[1].isPlaying) {
                stepAudioSources[0].Stop();
                stepAudioSources[1].Stop();
            }
        }

        // Example speeds with base 5: outside home and at school walk 2 and run 5; in the prayer
        // room walk 3 and run 6; elsewhere walk 5 and run 8.
        if (GameManagerScript.cameraScript.curState == CameraScript.STATE_OUT_HOME) {            
            moveSpeed = baseMoveSpeed - 3;
            runSpeed = moveSpeed + 3;
        } else if (GameManagerScript.cameraScript.curState == CameraScript.STATE_SCHOOL) {
            moveSpeed = baseMoveSpeed - 3;
            runSpeed = moveSpeed + 3;
        } else if (GameManagerScript.cameraScript.curState == CameraScript.STATE_PRAYER_ROOM) {
            moveSpeed = baseMoveSpeed - 2;
            runSpeed = moveSpeed + 3;
        } else {            
            moveSpeed = baseMoveSpeed;
            runSpeed = moveSpeed + 3;
        }

        if (!GameManagerScript.isInPuzzleRoom) {
            // Position before this frame's move, used below to undo a step into a forbidden
            // collider.
            lastPosition = transform.position;
            // While a puzzle is open, input and movement are skipped, but the run window timer and
            // the collision push-back still run.
            if (!GameManagerScript.isInPuzzle) {
                CheckInputAndSetTarget();
                GoToTarget();
            }

            if (shouldCheckForRun) {
                curCheckForRunTime += Time.deltaTime;
                if (curCheckForRunTime >= checkForRunTime) {
                    shouldCheckForRun = false;
                    curCheckForRunTime = 0;
                }
            }

            // On touching a forbidden collider, x goes back to its pre-move value plus 0.001 away
            // from that collider's centre, and the click target is moved onto the character so it
            // stops. Only the first touching collider is handled each frame.
            for (int i = 0; i < forbiddenToBeCollider2DList.Count; i++) {
                if (collider2DComponnent.IsTouching(forbiddenToBeCollider2DList[i])) {
                    bool isLeftOfObject = transform.position.x < forbiddenToBeCollider2DList[i].transform.position.x;

                    transform.position = new Vector3(lastPosition.x + (isLeftOfObject ? -0.001f : 0.001f),
                                                     transform.position.y, transform.position.z);
                    targetPointTransform.position = transform.position;
                    break;
                }
            }
        } else {
            // Entering a puzzle room stops the character once: x is saved and the walk animation
            // is turned off, and setting isInTarget keeps this from repeating every frame.
            if (!isInTarget) {
                if (lastXPosition != transform.position.x) {
                    PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
                    lastXPosition = transform.position.x;
                }

                isInTarget = true;
                for (int i = 0; i < characterAnimators.Length; i++) {
                    characterAnimators[i].SetBool("IsInWalk", false);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the target's own y and z, so only the horizontal part of the click is used.
    /// </summary>
    private void SetTarget(Vector2 touchPosition) {
        lastTargetPosition = targetPointTransform.position;
        targetPointTransform.position = new Vector3(touchPosition.x, targetPointTransform.position.y,
                                                      targetPointTransform.position.z);
    }

    /// <summary>
    /// Puts the click target on the registered character's position and calls MoveToTarget at once.
    /// When that character is this one the distance is zero, so the arrival branch stops the
    /// sounds, the animation and the run state.
    /// </summary>
    public void ReverceTarget() {
        targetPointTransform.position = GameManagerScript.characterScript.transform.position;
        MoveToTarget(targetPointTransform);
    }

    /// <summary>
    /// Only a touch that begins this frame (Android) or a left mouse press counts, and either one
    /// cancels any level target. If the run window from an earlier click is still open the move
    /// becomes a run; otherwise the click opens a new window. Example: clicks 0.3 s apart give a
    /// run, while clicks 0.8 s apart give two walks.
    /// </summary>
    private void CheckInputAndSetTarget() {
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began) {
                GameManagerScript.haveLevelTarget = false;
                SetTarget(Camera.main.ScreenToWorldPoint(Input.touches[0].position));
                isInTarget = false;

                if (shouldCheckForRun) {
                    shouldRun = true;
                } else {
                    StartCheckForRun();
                }
            }
        } else {
            if (Input.GetMouseButtonDown(0)) {
                GameManagerScript.haveLevelTarget = false;
                SetTarget(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                isInTarget = false;

                if (shouldCheckForRun) {
                    shouldRun = true;
                } else {
                    StartCheckForRun();
                }
            }
        }
    }

    private void StartCheckForRun() {
        shouldCheckForRun = true;
        curCheckForRunTime = 0;
    }

    /// <summary>
    /// A pending level target wins over the click target until it is reached. isInLevelTarget
    /// copies isInTarget right after the move, so it becomes true on the frame the character
    /// arrives.
    /// </summary>
    private void GoToTarget() {
        if (GameManagerScript.haveLevelTarget && !GameManagerScript.isInLevelTarget) {
            MoveToTarget(GameManagerScript.levelTargetTransform);
            GameManagerScript.isInLevelTarget = isInTarget;
        } else if (!isInTarget) {
            MoveToTarget(targetPointTransform);
        }
    }

    private void MoveToTarget(Transform targetTransform) {
        // Distance ignores y because the target is projected onto the character's height, so
        // arrival means the x gap is at most 0.4. Example: a character at x 1 with the target at x
        // 1.3 counts as arrived.
        if (Vector2.Distance(transform.position, new Vector2(targetTransform.position.x, transform.position.y)) > maxDistanceWithTarget) {
            // Walk and run each start their sound and animator trigger only once, guarded by
            // isInWalk and isInRun; a run can start while the character is already walking.
            if (!shouldRun) {
                if (!isInWalk) {
                    if (!stepAudioSources[0].isPlaying) {
                        stepAudioSources[1].Stop();
                        stepAudioSources[0].Play();
                    }

                    for (int i = 0; i < characterAnimators.Length; i++) {
                        characterAnimators[i].SetBool("IsInWalk", true);
                        characterAnimators[i].SetTrigger("GoWalk");
                    }
                    isInWalk = true;
                }
            } else {
                if (!isInRun) {
                    if (!stepAudioSources[1].isPlaying) {
                        stepAudioSources[0].Stop();
                        stepAudioSources[1].Play();
                    }

                    for (int i = 0; i < characterAnimators.Length; i++) {
                        characterAnimators[i].SetBool("IsInWalk", true);
                        characterAnimators[i].SetTrigger("GoRun");
                    }
                    isInRun = true;
                }
            }

            if (transform.position.x < targetTransform.position.x) {
                // Speed is in units per second scaled by frame time: walking at 5 with 0.02 s
                // frames moves 0.1 per frame. Moving right makes localScale.x negative and moving
                // left makes it positive, which flips the sprite.
                transform.position += new Vector3((isInRun ? runSpeed : moveSpeed) * Time.deltaTime, 0, 0);
                if (transform.localScale.x > 0) {
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,
                                                         transform.localScale.z);
                }
            } else {
                transform.position -= new Vector3((isInRun ? runSpeed : moveSpeed) * Time.deltaTime, 0, 0);
                if (transform.localScale.x < 0) {
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,
                                                         transform.localScale.z);
                }
            }

            isInTarget = false;
        } else {
            // Arrival clears the walk and run flags, so the next click starts from a standing
            // state.
            stepAudioSources[0].Stop();
            stepAudioSources[1].Stop();

            if (lastXPosition != transform.position.x) {
                PlayerPrefs.SetFloat("lastXPosition", transform.position.x);
                lastXPosition = transform.position.x;
            }

            isInTarget = true;
            isInWalk = false;
            shouldRun = false;
            isInRun = false;
            for (int i = 0; i < characterAnimators.Length; i++) {
                characterAnimators[i].SetBool("IsInWalk", false);
            }
        }
    }
}
