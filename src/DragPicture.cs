/*
 * Lets the player drag a picture and drop it on the side matching its category, keeping the
 * SortTask parent's counts in line. OnMouseOver starts a drag, Update moves the picture with the
 * cursor, and on release either counts it for its side or sends it back to savePos; isScored
 * ensures each picture is counted at most once.
 */
using UnityEngine;

public class DragPicture : MonoBehaviour
{
    public Camera camera;
    public SortTask.Category category;

    private bool isDragged = false;
    public Vector3 savePos;
    private bool isScored = false;

    void Start ()
    {
        savePos = transform.position;
    }

    void Update ()
    {
        if (isDragged)
        {
            // Only x and y follow the cursor; z stays at the starting depth.
            transform.position = new Vector3(camera.ScreenToWorldPoint(Input.mousePosition).x, camera.ScreenToWorldPoint(Input.mousePosition).y, savePos.z);
        }
        // A click while the picture is dragged takes back its earlier count, so a scored picture
        // that is lifted again is not counted twice.
        if (Input.GetMouseButtonDown(0) && isDragged && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            if (category == SortTask.Category.E_TWO)
            {
                if (isScored)
                {
                    transform.parent.GetComponent<SortTask>().redPictures--;
                    isScored = false;
                }
            }
            else if (category == SortTask.Category.E_ONE)
            {
                if (isScored)
                {
                    transform.parent.GetComponent<SortTask>().bluePictures--;
                    isScored = false;
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && isDragged && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Dossier_PutPaper");
            isDragged = false;
            // Drop zones are in the parent's local space: E_TWO needs x below -1 (for example -1.5
            // counts and -0.5 snaps back), and E_ONE needs x above 1.
            if (category == SortTask.Category.E_TWO)
            {
                if(transform.localPosition.x < -1)
                {
                    transform.parent.GetComponent<SortTask>().redPictures++;
                    isScored = true;
                }
                else
                {
                    Reset();
                }
            }
            else if(category == SortTask.Category.E_ONE)
            {
                if(transform.localPosition.x > 1)
                {
                    transform.parent.GetComponent<SortTask>().bluePictures++;
                    isScored = true;
                }
                else
                {
                    Reset();
                }
            }
        }
    }

    void OnMouseOver()
    {
        if(Input.GetMouseButtonDown(0) && !isDragged && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Dossier_GrabPaper");
            isDragged = true;
        }
    }

    public void Reset()
    {
        transform.position = savePos;
        isScored = false;
    }
}
