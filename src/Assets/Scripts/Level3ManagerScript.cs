/*
 * Copies the inspector-assigned puzzle manager into a static field at Start, so other scripts can
 * reach it without holding a reference.
 */
using UnityEngine;

public class Level3ManagerScript : MonoBehaviour
{
    [Header( "Puzzle Oloom" )]
    public PuzzleOloomManagerScript _puzzleOlooomManagerScript;
    public static PuzzleOloomManagerScript puzzleOloomManagerScript;


    void Start()
    {
        puzzleOloomManagerScript = _puzzleOlooomManagerScript;
    }
}
