/*
 * Covers the camera's view with a grid of half-scale copies of the background sprite, centred on
 * the camera at z = 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{

    public Transform background;
    public Camera cam;
    public float owidth;
    public float oheight;
    public SpriteRenderer sprRenderer;
    public float sizeX;
    public float sizeY;
    public int a;
    public int b;

    // Use this for initialization
    void Start()
    {
        background.transform.localScale = new Vector3(0.5f, 0.5f, background.transform.localScale.z);
        sprRenderer = background.GetComponent<SpriteRenderer>();
        // Sprite bounds ignore the transform, so halving them matches the 0.5 scale set just
        // above.
        sizeX = sprRenderer.sprite.bounds.size.x / 2;
        sizeY = sprRenderer.sprite.bounds.size.y / 2;
        oheight = 2 * cam.orthographicSize;
        owidth = oheight * cam.aspect;

        a = (int)(oheight / sizeX);
        b = (int)(2 * owidth / sizeY);
        // Both counts are raised to at least 2, so the grid is never smaller than 4 by 4 copies.
        if (a <= 1) a = 2;
        if (b <= 1) b = 2;

        // The loops run from -a to a-1, giving 2a columns and 2b rows.
        for (int i = -a; i < a; i++)
        {
            for (int j = -b; j < b; j++)
            {
                Instantiate(background, new Vector3(
                cam.transform.position.x + i * sizeX,
                cam.transform.position.y + j * sizeY,
                1), Quaternion.identity);
            }
        }
    }
}
