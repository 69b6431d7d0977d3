/*
 * Publishes the inspector-assigned morgh object through a static field and records, through
 * MorghMoved, whether it has moved. Start clears that flag on each run.
 */
using UnityEngine;

public class Level2ManagerScript : MonoBehaviour
{

    [Header("Puzzle Morgh")]
    public GameObject _morghGameObject;
    public static GameObject morghGameObject = null;
    public static bool morghMoved = false;


    void Start(){
        morghGameObject = _morghGameObject;
        morghMoved = false;
    }

    void Update(){

    }

    public static void MorghMoved(){
        morghMoved = true;
    }








}
