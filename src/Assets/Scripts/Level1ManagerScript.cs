/*
 * Keeps level puzzle progress in static flags and exposes scene references through static fields,
 * so item scripts can reach them without a scene lookup. Start copies each inspector field
 * (underscore prefix) into its static counterpart, so the statics stay null until this component
 * has started. Pickup scripts set the caught flags when the character reaches an item. The desk
 * and box scripts read those flags to decide whether a puzzle may open.
 */
using UnityEngine;

public class Level1ManagerScript : MonoBehaviour
{

    /// <summary>
    /// Static copy of _puzzleCakeContainerCollider2D, assigned in Start.
    /// </summary>
    public static Collider2D puzzleCakeContainerCollider2D;


    [Header("Puzzle Cake")]
    public Collider2D _puzzleCakeContainerCollider2D;//puzzle cake container collider2d
    public static PuzzleCakeContainerScript puzzleCakeContainerScript;
    public PuzzleCakeContainerScript _puzzleCakeContainerScript;

    /// <summary>
    /// HalAndKitchenArdAndOilUsableItemScript sets ard and oil true.
    /// HalAndKitchenDeskUsableItemScript needs all four flags true before it opens the cake puzzle.
    /// </summary>
    public static bool ardIsCatched = false ;
    public static bool oilIsCatched = false ;
    public static bool eggIsCatched = false ;
    public static bool milkIsCatched = false ;

    //----------------------------------------------------------------------------

    [Header("Puzzle BTH")]
    public PuzzleBTHFaceScript _puzzleBTHFaceScript;
    public static PuzzleBTHFaceScript puzzleBTHFaceScript;
    public PuzzleInnerLoadingProgressBarScript _puzzleBTHHoleInnerLoadingScript;
    public static PuzzleInnerLoadingProgressBarScript puzzleBTHHoleInnerLoadingScript;
    public PuzzleInnerLoadingProgressBarScript _puzzleBTHCombInnerLoadingScript;
    public static PuzzleInnerLoadingProgressBarScript puzzleBTHCombInnerLoadingScript;
    public PuzzleInnerLoadingProgressBarScript _puzzleBTHToothBrushInnerLoadingScript;
    public static PuzzleInnerLoadingProgressBarScript puzzleBTHToothBrushInnerLoadingScript;
    public PuzzleInnerLoadingProgressBarScript _puzzleBTHToothBrushingInnerLoadingScript;
    public static PuzzleInnerLoadingProgressBarScript puzzleBTHToothBrushingInnerLoadingScript;



    /// <summary>
    /// Start does not reset these bath puzzle flags. Because they are static, they keep their
    /// values across a scene reload unless other code clears them.
    /// </summary>
    public static bool waterForFaceIsOpen = false;

    public static bool faceWashed = false;

    public static bool holeCatched = false;

    public static bool faceDryed = false;

    public static bool toothBrushCatched = false;

    public static bool toothPasteCatched = false;

    public static bool glassCatched = false;

    public static bool glassFilledWithWater = false;

    public static bool toothWashed = false;

    public static bool attarCatched = false;

    public static bool attarUsed = false;

    public static bool toothBrushed = false;

    public static bool combCatched = false;

    public static bool hairCombed = false;



    /// <summary>
    /// The car and pencil case pickups set these. MahdiyarRoomBoxUsableItemScript needs both true
    /// before it starts its puzzle.
    /// </summary>
    public static bool mahdiyarRoomCarCatched = false;
    public static bool mahdiyarRoomPencilCaseCatched = false;


    public static int PUZZLE_BTH_INVENTORY_ID_FACTOR = 100;




    /// <summary>
    /// Static fields outlive a scene reload, so the cake and room flags are cleared here before the
    /// inspector references are published. Any script that reads the statics before this Start runs
    /// gets null.
    /// </summary>
    void Start(){

        ardIsCatched = false;
        oilIsCatched = false;
        eggIsCatched = false;
        milkIsCatched = false;
        mahdiyarRoomCarCatched = false;
        mahdiyarRoomPencilCaseCatched = false;


        puzzleCakeContainerCollider2D = _puzzleCakeContainerCollider2D;
        puzzleCakeContainerScript = _puzzleCakeContainerScript;

        puzzleBTHHoleInnerLoadingScript = _puzzleBTHHoleInnerLoadingScript;
        puzzleBTHToothBrushInnerLoadingScript = _puzzleBTHToothBrushInnerLoadingScript;
        puzzleBTHCombInnerLoadingScript = _puzzleBTHCombInnerLoadingScript;
        puzzleBTHToothBrushingInnerLoadingScript = _puzzleBTHToothBrushingInnerLoadingScript;
        puzzleBTHFaceScript = _puzzleBTHFaceScript;



    }


}
