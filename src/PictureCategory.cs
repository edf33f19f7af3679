/*
 * Holds two SortTask.Category values for other code; it has no logic.
 */
using UnityEngine;

public class PictureCategory : MonoBehaviour {

    public SortTask.Category category;
    public SortTask.Category categorySnapped;
}
