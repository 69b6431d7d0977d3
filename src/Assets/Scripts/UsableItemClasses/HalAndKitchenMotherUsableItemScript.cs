/*
 * Character whose first arrival plays a timed run of dialog lines, then adds notebook page 9 and
 * completes story state 3. Nothing resets wasWorked, so the sequence runs once per instance.
 */
using UnityEngine;
using System.Collections;

public class HalAndKitchenMotherUsableItemScript : UsableItemClass {

    bool wasWorked = false;


    protected override void OnClick(){
        base.OnClick();
        GameManagerScript.SetLevelTarget(this, transform.position);
    }



    //شیئ مورد نظر به خروجی مورد نظر در تارگت می رسد
    protected override void OnInTarget(){
        base.OnInTarget();
        if(!wasWorked){
            wasWorked = true;
            StartCoroutine(DisplayCreateCakeDialogIEnumrator());
        }
        
    }
    /// <summary>
    /// Each wait is DEFAULT_DIALOG_TIME minus 0.05 s, so each line is requested just before the
    /// previous one would end. If the default were 3 s, the lines would start at 0, 2.95, 5.9 and
    /// 8.85 s, and the page and state would follow at 11.8 s.
    /// </summary>
    IEnumerator DisplayCreateCakeDialogIEnumrator(){
        GameManagerScript.dialogManagerScript.DisplayDialog("ﯽﻨﮐ ﺖﺳﺭﺩ ﮏﯿﮐ ﻪﯾ ﺕﺩﻮﺧ ﻩﺮﺘﻬﺑ ﻡﺭﺍﺩ ﺭﺎﮐ ﯽﻠﯿﺧ ﺯﻭﺮﻣﺍ ﻡﺮﺴﭘ", DialogManagerScript.DEFAULT_DIALOG_TIME);
        yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - .05f);
        GameManagerScript.dialogManagerScript.DisplayDialog("ﻦﮐ ﺐﯿﮐﺮﺗ ﻭﺭﺎﻧﻭﺍ ﺪﻌﺑ ﻭ ﺭﺍﺰﺑ ﺰﯿﻣ ﯼﻭﺭ ﻭﺭ ﺵﺍ ﻪﯿﻟﻭﺍ ﺩﺍﻮﻣ ﻝﻭﺍ", DialogManagerScript.DEFAULT_DIALOG_TIME);
        yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - .05f);
        GameManagerScript.dialogManagerScript.DisplayDialog("ﻦﮐ ﺐﯿﮐﺮﺗ ﻭﺭﺎﻧﻭﺍ ﺪﻌﺑ ﻭ ﺭﺍﺰﺑ ﺰﯿﻣ ﯼﻭﺭ ﻭﺭ ﺵﺍ ﻪﯿﻟﻭﺍ ﺩﺍﻮﻣ ﻝﻭﺍ", DialogManagerScript.DEFAULT_DIALOG_TIME);
        yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - .05f);
        GameManagerScript.dialogManagerScript.DisplayDialog("ﻦﮐ ﻩﺩﺎﻔﺘﺳﺍ ﺎﻬﻧﻭﺍ ﻦﺘﺨﭘ ﯼﺍﺮﺑ ﺮﻓ ﺯﺍ ﻢﻫ ﺮﺧﺁ ﺭﺩ", DialogManagerScript.DEFAULT_DIALOG_TIME);
        yield return new WaitForSeconds(DialogManagerScript.DEFAULT_DIALOG_TIME - .05f);
        // Runs only if the coroutine finishes. Deactivating this object mid-sequence stops the
        // coroutine, so the page and state are never recorded.
        NoteBookScript.AddPage(9);//Mother Cake Page 9
        SaveManagerScript.ActivateState(3, false);
    }

}
