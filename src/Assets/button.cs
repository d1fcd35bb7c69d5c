/*
 * Uses the object's rect as a hand-made hit area. Each frame it stores the mouse position and
 * compares it with the rect shifted by the transform's position. It then tints the Image for the
 * default, hover or held state, and loads the "Game" scene on a click inside.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class button : MonoBehaviour
{
    private RectTransform rt;
    private Image img;
    private Vector3 mousePos;

    private Vector3 buttonMax;

    private Vector3 buttonMin;

    private float timer = 0.0f;

    public Color defaultColor;
    public Color hoverColor;
    public Color clickColor;

    // Start is called before the first frame update
    void Start()
    {
       rt = GetComponent<RectTransform>();
       img = GetComponent<Image>();
    }

    public bool hoverCheck(RectTransform button)
    {
       // The rect corners are relative to the pivot, so the transform position is added to compare
       // them with Input.mousePosition.
       buttonMax = button.rect.max + new Vector2(button.transform.position.x , button.transform.position.y);
       buttonMin = button.rect.min + new Vector2(button.transform.position.x , button.transform.position.y);

       // The comparisons are strict, so a cursor exactly on an edge counts as outside.
       return (mousePos.x < buttonMax.x && mousePos.x > buttonMin.x && mousePos.y < buttonMax.y && mousePos.y > buttonMin.y);
    }

    void colorchange() {
        if (hoverCheck(rt)) {
             img.color = hoverColor;
            // A held mouse button replaces the hover tint on the same frame.
            if (Input.GetKey("mouse 0")) {
                img.color = clickColor;
            }
        }
        else {
            img.color = defaultColor;
        }

    }

    // Update is called once per frame
    void Update()
    {
        mousePos = Input.mousePosition;

        hoverCheck(rt);

        colorchange();

        if (Input.GetKeyDown("mouse 0") && hoverCheck(rt)) {
            Debug.Log(Input.GetKeyDown("mouse 0") && hoverCheck(rt));
            SceneManager.LoadScene("Game");
        }
    }

    void FixedUpdate()
    {
        
    }
}
