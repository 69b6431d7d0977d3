/*
 * Shows one stage picture of the cake bowl. SetState hides every active entry, then shows
 * stateGameObjects[state - 1], and state 0 leaves all of them hidden. Example: SetState(3) shows
 * index 2. The shown callers pass values from 0 to 8, so the array needs at least eight entries.
 */
using UnityEngine;

public class PuzzleCakeContainerScript : MonoBehaviour
{
    public GameObject[] stateGameObjects;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void SetState(int state)
    {
        for (int i = 0; i < stateGameObjects.Length; i++)
        {
            if (stateGameObjects[i].activeSelf)
            {
                stateGameObjects[i].SetActive(false);
            }
        }

        if (state > 0)
        {
            stateGameObjects[state - 1].SetActive(true);
        }
    }
}
