/*
 * Runs the turn cycle and handles the player's clicks. In the maze turn, a click on a tile slides
 * it through TileMovement. In the mouse turn, a click on an arrow sends the mouse to that arrow or
 * keeps it in place. Wrong clicks buzz and make every tile or arrow blink. The turn flags are
 * public so the cats can change them. Here, mazeTurn is derived from the four cat flags, and
 * attackTurn ends play by hiding the arrows and closing the iris once. In game mode, having no
 * cheese pieces left counts as a win.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Controls : MonoBehaviour
{
    public GameObject mouse;
    public GameObject dizzy;
    public GameObject kitty;
    public GameObject katty;
    public GameObject fraidy;
    public GameObject iris;

    public Transform slot;
    public Transform mouseSign;
    public Transform mazeSign;

    public bool isMoving;
    /// <summary>
    /// Set true here before the tiles blink, and set false at the end of ArrowScript.Blink. While
    /// it is true, a wrong tile click does not buzz again.
    /// </summary>
    public bool isBlinking;

    public Toggle soundSwitch;

    public bool mazeTurn;
    public bool mouseTurn;
    public bool fraidyTurn;
    public bool kittyTurn;
    public bool kattyTurn;
    public bool dizzyTurn;
    public bool attackTurn;
    public bool gameOver;

    /// <summary>
    /// Tracks which way the mouse sprite faces, so its x scale is flipped only when the facing
    /// actually changes.
    /// </summary>
    public bool mouseRight;

    public GameObject[] CheesePieces;

    public AudioSource audioSource;
    public AudioClip bzzbzzAudio;
    public AudioClip woodpopAudio;
    public AudioClip fimAudio;

    public AudioSource stayAudio;

    /// <summary>
    /// Makes the end sound play only once, even though the no-cheese check repeats every frame.
    /// </summary>
    bool end;

    void Start()
    {
        mazeTurn = true;
        mouseTurn = false;
        attackTurn = false;
        gameOver = false;
        GameValues.win = false;
        isMoving = false;
        // The toggle starts from the stored mute value. SoundOnOff copies the toggle back into
        // GameValues.mute, and AudioScript applies that value.
        if (GameValues.mute == false) soundSwitch.isOn = true;
        else soundSwitch.isOn = false;
    }

    public void Exit()
    {
        SceneManager.LoadScene(0);
    }

    public void SoundOnOff()
    {
        if (soundSwitch.isOn == true) GameValues.mute = false;
        else GameValues.mute = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A zero direction turns the raycast into a point test that returns the collider under
            // the cursor. A click on empty space hits nothing and does nothing.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity);
            if (hit.collider != null)
            {
                if (mazeTurn == true && mouseTurn == false && hit.collider.tag == "Tile")
                {
                    // Locked tiles are ignored, and so are clicks made while a tile is moving.
                    if (hit.collider.gameObject.GetComponent<TileValues>().locked == false
                        && isMoving == false)
                        hit.collider.gameObject.GetComponent<TileMovement>().tileMovement();
                    // Tiles are 0.64 apart, so a distance over 0.65 means the tile is not next to
                    // the slot. For example, a tile 1.28 away, or 0.905 away on a diagonal, buzzes
                    // and makes every tile blink.
                    if (isBlinking == false
                        && Vector2.Distance(hit.collider.gameObject.transform.position, slot.transform.position) > 0.65f
                        && isMoving == false)
                    {
                        isBlinking = true;
                        audioSource.PlayOneShot(bzzbzzAudio);
                        for (int i = 0, len = GameObject.FindGameObjectsWithTag("Tile").Length; i < len; i++)
                            if (GameObject.FindGameObjectsWithTag("Tile")[i].tag == "Tile")
                                StartCoroutine(GameObject.FindGameObjectsWithTag("Tile")[i].GetComponent<TileMovement>().Blink());
                    }
                }
                if (mazeTurn == false && mouseTurn == true)
                {
                    if (hit.collider.tag == "Arrow")
                    {
                        // Arrows are identified by their object names: Stay, ArrowRight and
                        // ArrowLeft.
                        if(hit.collider.name == "Stay")
                        {
                            mouse.GetComponent<MouseScript>().MouseStay();
                            stayAudio.Play();
                        }
                        else
                        {
                            // z is set to 0 because arrows sit at z = -1. This gives the mouse a
                            // target on z = 0, the same plane in which DizzyScript compares cat
                            // and mouse positions.
                            mouse.GetComponent<MouseScript>().endPos
                                = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y, 0);
                            mouse.GetComponent<MouseScript>().MouseMove();
                            if (hit.collider.name == "ArrowRight" && mouseRight == false)
                            {
                                // Negating the x scale mirrors the sprite. The mouseRight check
                                // stops a second right move from flipping it back.
                                mouse.transform.localScale = new Vector3(-1 * mouse.transform.localScale.x, mouse.transform.localScale.y, mouse.transform.localScale.z);
                                mouseRight = true;
                            }
                            if (hit.collider.name == "ArrowLeft" && mouseRight == true)
                            {
                                mouse.transform.localScale = new Vector3(-1 * mouse.transform.localScale.x, mouse.transform.localScale.y, mouse.transform.localScale.z);
                                mouseRight = false;
                            }
                        }                            
                                                 
                    }
                    else
                    {
                        // Clicking any collider other than an arrow during the mouse turn buzzes
                        // and makes every arrow blink.
                        if (isBlinking == false)
                        {
                            audioSource.PlayOneShot(bzzbzzAudio);
                            for (int i = 0, len = GameObject.FindGameObjectsWithTag("Arrow").Length; i < len; i++)
                                if (GameObject.FindGameObjectsWithTag("Arrow")[i].tag == "Arrow")
                                    StartCoroutine(GameObject.FindGameObjectsWithTag("Arrow")[i].GetComponent<ArrowScript>().Blink());
                        }
                    }
                    
                }
            }
        }
        // On every frame while attackTurn holds, all turns are cleared and the arrows are made
        // invisible. The gameOver flag limits the iris close, centred on the mouse, to the first
        // such frame.
        if(attackTurn == true)
        {
            mazeTurn = false;
            mouseTurn = false;
            fraidyTurn = false;
            kattyTurn = false;
            kittyTurn = false;
            dizzyTurn = false;
            for (int i = 0, len = GameObject.FindGameObjectsWithTag("Arrow").Length; i < len; i++)
                if (GameObject.FindGameObjectsWithTag("Arrow")[i].tag == "Arrow")
                    GameObject.FindGameObjectsWithTag("Arrow")[i].GetComponent<SpriteRenderer>().color = Color.clear;
            if (gameOver == false)
            {
                iris.transform.position = mouse.transform.position;
                iris.GetComponent<Iris>().irisClose();
                gameOver = true;
            }
        }
        if(attackTurn == false)
        {
            // mazeTurn is set when no cat has its turn flag set and cleared when all four do. A
            // mix of flags leaves it unchanged.
            if (fraidyTurn == false && kattyTurn == false && kittyTurn == false && dizzyTurn == false)
                mazeTurn = true;
            if (fraidyTurn == true && kattyTurn == true && kittyTurn == true && dizzyTurn == true)
                mazeTurn = false;
        }
        if(mouseTurn == false) mouseSign.gameObject.SetActive(false);
        if(mazeTurn == true) mazeSign.gameObject.SetActive(true);
        else mazeSign.gameObject.SetActive(false);

        if (GameValues.gameMode == true)
        {
            // Searched every frame. Once no object tagged CheesePiece is left, the mouse plays its
            // victory animation and the win is recorded. attackTurn then ends the game through the
            // branch above on the next frame.
            CheesePieces = GameObject.FindGameObjectsWithTag("CheesePiece");
            if(CheesePieces.Length == 0)
            {
                if(end == false)
                {
                    audioSource.PlayOneShot(fimAudio);
                    end = true;
                }
                mouse.GetComponent<MouseScript>().anim.Play("victory");
                attackTurn = true;
                GameValues.win = true;
            }
        }
    }
}
