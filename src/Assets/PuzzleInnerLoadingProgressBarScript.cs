/*
 * Sets the image fill to current over maximum, so 3 of 4 gives 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleInnerLoadingProgressBarScript : MonoBehaviour
{

    public Image progressImage;

    public void SetProgress(float curProgress, float maxProgress)
    {
        progressImage.fillAmount = curProgress / maxProgress;
    }
}
