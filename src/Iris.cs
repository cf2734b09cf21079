/*
 * Runs a screen transition in which this object's sprite scales between zero and full size over
 * one second. Meanwhile four black bars cover the area between the sprite's edges and the bounds
 * it had at start. Start measures the sprite, builds the bars and begins opening. irisOpen and
 * irisClose only record the time and arm a flag. Update re-pins the bars to the sprite's edges
 * each frame and advances whichever animation is armed. A finished close loads scene 2, and the c
 * and d keys trigger close and open directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Iris : MonoBehaviour 
{

    public GameObject iris;
    public float startTime;

    public Texture2D blackTexture;
    /// <summary>
    /// The sprite's world size at scale 1, measured once in Start. It is used to place the bars at
    /// the edges and, times 100, to size them.
    /// </summary>
    public float height;
    public float width;
    public float irisX;
    public float irisY;

    /// <summary>
    /// Start sets the scale to 1 before reading these, so both are 1 and opening ends at scale (1,
    /// 1, 1).
    /// </summary>
    public float scaleX;
    public float scaleY;

    Sprite sprite;

    /// <summary>
    /// Created at runtime in Start, replacing anything assigned in the Inspector.
    /// </summary>
    public GameObject upCorner;
    public GameObject downCorner;
    public GameObject leftCorner;
    public GameObject rightCorner;

    bool startClose;
    bool startOpen;



    public virtual void Start()
    {

        // Resetting to 1 before measuring makes height and width the sprite's native size.
        Vector3 irisScale = transform.localScale;
        irisScale.x = 1;
        irisScale.y = 1;
        transform.localScale = irisScale;

        irisX = transform.position.x;
        irisY = transform.position.y;

        scaleX = transform.localScale.x;
        scaleY = transform.localScale.y;

        height = GetComponent<SpriteRenderer>().sprite.bounds.size.y * scaleY;
        width = GetComponent<SpriteRenderer>().sprite.bounds.size.x * scaleX;

        upCorner = new GameObject();
        downCorner = new GameObject();
        leftCorner = new GameObject();
        rightCorner = new GameObject();

        Vector3 cornerScale;

        // One pixel of blackTexture at 100 pixels per unit makes a bar 0.01 units at scale 1,
        // hence the factors of 100. The top-centre pivot sits on the iris top edge, so the bar
        // grows downward as its y-scale rises.
        sprite = Sprite.Create(blackTexture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 1), 100); 
        upCorner.name = "upCorner";
        upCorner.AddComponent( typeof( SpriteRenderer ) );
        upCorner.GetComponent<SpriteRenderer>().sprite = sprite;
        upCorner.transform.position = new Vector2( irisX, irisY + height / 2 );
        cornerScale = upCorner.transform.localScale;
        // width × 100 makes the bar exactly as wide as the sprite; for example, width 6.4 gives
        // scale 640, which is 6.4 units.
        cornerScale.x = width * 100;
        upCorner.transform.localScale = cornerScale;
        upCorner.GetComponent<SpriteRenderer>().sortingLayerName = this.gameObject.GetComponent<SpriteRenderer>().sortingLayerName;
        // Order 10 on the sprite's own sorting layer draws the bar above renderers with lower
        // order there.
        upCorner.GetComponent<SpriteRenderer>().sortingOrder = 10;

        // The bottom-centre pivot on the bottom edge makes this bar grow upward.
        sprite = Sprite.Create( blackTexture, new Rect( 0, 0, 1, 1 ), new Vector2( 0.5f, 0 ), 100 );
        downCorner.name = "downCorner";
        downCorner.AddComponent( typeof( SpriteRenderer ) );
        downCorner.GetComponent<SpriteRenderer>().sprite = sprite;
        downCorner.transform.position = new Vector2( irisX, irisY - height / 2 );
        cornerScale = downCorner.transform.localScale;
        cornerScale.x = width * 100;
        downCorner.transform.localScale = cornerScale;
        downCorner.GetComponent<SpriteRenderer>().sortingLayerName = this.gameObject.GetComponent<SpriteRenderer>().sortingLayerName;
        downCorner.GetComponent<SpriteRenderer>().sortingOrder = 10;

        // The left-middle pivot grows this bar rightward from the left edge; the right bar below
        // mirrors it.
        sprite = Sprite.Create( blackTexture, new Rect( 0, 0, 1, 1 ), new Vector2( 0, 0.5f ), 100 );
        leftCorner.name = "leftCorner";
        leftCorner.AddComponent( typeof( SpriteRenderer ) );
        leftCorner.GetComponent<SpriteRenderer>().sprite = sprite;
        leftCorner.transform.position = new Vector2( irisX - width / 2, irisY );
        cornerScale = leftCorner.transform.localScale;
        cornerScale.y = height * 100;
        leftCorner.transform.localScale = cornerScale;
        leftCorner.GetComponent<SpriteRenderer>().sortingLayerName = this.gameObject.GetComponent<SpriteRenderer>().sortingLayerName;
        leftCorner.GetComponent<SpriteRenderer>().sortingOrder = 10;

        sprite = Sprite.Create( blackTexture, new Rect( 0, 0, 1, 1 ), new Vector2( 1, 0.5f ), 100 );
        rightCorner.name = "rightCorner";
        rightCorner.AddComponent( typeof( SpriteRenderer ) );
        rightCorner.GetComponent<SpriteRenderer>().sprite = sprite;
        rightCorner.transform.position = new Vector2( irisX + width / 2, irisY );
        cornerScale = rightCorner.transform.localScale;
        cornerScale.y = height * 100;
        rightCorner.transform.localScale = cornerScale;
        rightCorner.GetComponent<SpriteRenderer>().sortingLayerName = this.gameObject.GetComponent<SpriteRenderer>().sortingLayerName;
        rightCorner.GetComponent<SpriteRenderer>().sortingOrder = 10;

        irisOpen();

    }



    public virtual void irisOpen()
    {
       
        startTime = Time.time;
        // Opening starts from zero scale, and Update grows it.
        transform.localScale = new Vector3( 0, 0, 1 );
        startOpen = true;

    }



    public virtual void irisClose()
    {
        
        startTime = Time.time;
        transform.localScale = new Vector3( scaleX, scaleY, 1 );
        startClose = true;

    }



    public virtual void Update()
    {

        float distCovered = 0;

        // Height and width stay at their Start values, so the bars follow the object's position
        // but not any later resize.
        irisX = transform.position.x;
        irisY = transform.position.y;

        upCorner.transform.position = new Vector2( irisX, irisY + height / 2 );
        downCorner.transform.position = new Vector2( irisX, irisY - height / 2 );
        leftCorner.transform.position = new Vector2( irisX - width / 2, irisY );
        rightCorner.transform.position = new Vector2( irisX + width / 2, irisY );

        if ( Input.GetKeyUp( "c" ) ) { irisClose(); }
        if ( Input.GetKeyUp( "d" ) ) { irisOpen(); }

        if ( startOpen == true ) {

            // Elapsed seconds drive Lerp directly and are clamped at 1, so opening takes one
            // second before the tolerant comparison ends it.
            if ( transform.localScale != new Vector3( scaleX, scaleY, 1 ) ) {

                // Distance moved = time * speed.
                distCovered = (Time.time - startTime);

                // Set our position as a fraction of the distance between the markers.
                transform.localScale = Vector3.Lerp( new Vector3( 0, 0, 1 ), new Vector3( scaleX, scaleY, 1 ), distCovered );
                // Each bar shrinks from height × 100 / 2 to 1. For height 6.4 that is 320, or 3.2
                // units reaching the centre, down to 0.01 units. The current x-scale is kept so
                // the width is unchanged.
                upCorner.transform.localScale = Vector3.Lerp( new Vector3( upCorner.transform.localScale.x, height * 100 / 2, 1 ), new Vector3( upCorner.transform.localScale.x, 1, 1 ), distCovered );
                downCorner.transform.localScale = Vector3.Lerp( new Vector3( downCorner.transform.localScale.x, height * 100 / 2, 1 ), new Vector3( downCorner.transform.localScale.x, 1, 1 ), distCovered );
                leftCorner.transform.localScale = Vector3.Lerp( new Vector3( width * 100 / 2, leftCorner.transform.localScale.y, 1 ), new Vector3( 1, leftCorner.transform.localScale.y, 1 ), distCovered );
                rightCorner.transform.localScale = Vector3.Lerp( new Vector3( width * 100 / 2, rightCorner.transform.localScale.y, 1 ), new Vector3( 1, rightCorner.transform.localScale.y, 1 ), distCovered );

            }

            else { 

                startOpen = false; 
                // The screen's centre in pixels, turned into world units, so the open iris sits in
                // the middle of the view.
                transform.position = (Vector2)Camera.main.ScreenToWorldPoint( new Vector2( Screen.width / 2, Screen.height / 2) );

            }

        }

        if ( startClose == true ) {

            if ( transform.localScale != new Vector3( 0, 0, 1 ) ) {

                // Distance moved = time * speed.
                distCovered = (Time.time - startTime);

                // Set our position as a fraction of the distance between the markers.
                transform.localScale = Vector3.Lerp( new Vector3( scaleX, scaleY, 1 ) , new Vector3( 0, 0, 1 ), distCovered );
                // The reverse of opening: each bar grows until it reaches the centre, so together
                // they cover the starting bounds.
                upCorner.transform.localScale = Vector3.Lerp( new Vector3( upCorner.transform.localScale.x, 1, 1 ), new Vector3( upCorner.transform.localScale.x, height * 100 / 2, 1 ), distCovered );
                downCorner.transform.localScale = Vector3.Lerp( new Vector3( downCorner.transform.localScale.x, 1, 1 ), new Vector3( downCorner.transform.localScale.x, height * 100 / 2, 1 ), distCovered );
                leftCorner.transform.localScale = Vector3.Lerp( new Vector3( 1, leftCorner.transform.localScale.y, 1 ), new Vector3( width * 100 / 2, leftCorner.transform.localScale.y, 1 ), distCovered );
                rightCorner.transform.localScale = Vector3.Lerp( new Vector3( 1, rightCorner.transform.localScale.y, 1 ), new Vector3( width * 100 / 2, rightCorner.transform.localScale.y, 1 ), distCovered );

            }

            else { 

                startClose = false; 
                // Loads the scene at build index 2 once the close completes.
                SceneManager.LoadScene(2);

            }

        }

    }

}
