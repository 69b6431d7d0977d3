/*
 * Scrolls a background tile along x every frame. Once its start point passes endLine, the tile is
 * moved to sit after nextTile, so chained tiles loop.
 */
using UnityEngine;

public class TileEndlessBackgroundScript : MonoBehaviour
{
    [HideInInspector]
    public Transform startPointTransform;
    [HideInInspector]
    public Transform endPointTransform;

    public Transform endLine;
    public TileEndlessBackgroundScript nextTile;

    public float moveSpeed;
    public float divider = 1;

    public bool moveToLeft = true;


    void Start()
    {
        // Child 0 must be the start point and child 1 the end point.
        startPointTransform = transform.GetChild( 0 );
        endPointTransform = transform.GetChild( 1 );
    }

    void Update()
    {
        if( startPointTransform.transform.position.x < endLine.position.x )
        {
            // Subtracting the end point's x from the tile's x gives the end point's offset, so
            // this puts the end point exactly on nextTile's start point.
            transform.position = new Vector3( nextTile.startPointTransform.position.x + (transform.position.x - endPointTransform.position.x), transform.position.y, transform.position.z );
        }

        transform.position += new Vector3( (moveToLeft ? -1 : 1) * (moveSpeed / divider) * Time.deltaTime, 0 );
    }
}
