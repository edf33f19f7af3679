/*
 * Runs a sorting minigame where three Bleu and three Rouge picture cards are stacked in a random
 * depth order, and succeeds when redPictures and bluePictures both equal 3. Start fills myList
 * with ranks 7 to 1 and calls Randomize_cards, which shuffles them and passes six to Set_depth to
 * place the cards. On success Update adds 20 to the score, reshuffles through Reset, removes the
 * E_SORT event, frees the player and hides the parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SortTask : MonoBehaviour {

	/// <summary>
	/// The images.
	/// </summary>
	public GameObject Images;

    /// <summary>
    /// The red pictures.
    /// </summary>
    public int redPictures = 0, bluePictures = 0;

	/// <summary>
	/// The list.
	/// </summary>
	public List<int> myList;
	
	/// <summary>
	/// The category.
	/// </summary>
	public enum Category { E_ONE, E_TWO, E_NULL};

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {

		// Seven ranks serve six cards, so myList[6] is left out after each shuffle and one rank is
		// always skipped.
		myList.Add(7);
		myList.Add(6);
		myList.Add(5);
		myList.Add(4);
		myList.Add(3);
		myList.Add(2);
		myList.Add(1);

		Randomize_cards();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
        // Reset zeroes both counters before the parent is hidden, so the next opening starts over.
        if (redPictures == 3 && bluePictures == 3)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Docu_Success");
            GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "";
            GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 20;
            Reset();
            GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_SORT);
			GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
			this.transform.parent.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Reset this instance.
    /// </summary>
    void Reset (){
		for(int a = 0; a < Images.transform.childCount; a++){
			// Each DragPicture is reset before Randomize_cards sets new depths and savePos values.
			Images.transform.GetChild(a).GetComponent<DragPicture>().Reset();
		}
        redPictures = 0; bluePictures = 0;
        Randomize_cards();
    }

    /// <summary>
    /// Sets the depth.
    /// </summary>
    /// <param name="i">The index.</param>
    /// <param name="t">The tansform.</param>
    void Set_depth(int i, Transform t){
		// Rank i from 1 to 7 sets local z to -(i - 1) * 0.1 and sortingOrder to i, e.g. i = 4
		// gives z -0.3 and order 4; x and y go to 0, stacking every card on the origin of Images,
		// then savePos keeps the resulting world position. Other values of i change nothing.
		if(i == 1){
			t.localPosition = new Vector3(0f,0f,0f);
			t.GetComponent<SpriteRenderer>().sortingOrder = i;
			t.GetComponent<DragPicture>().savePos = t.position;
		}
		if(i == 2){
			t.localPosition = new Vector3(0f,0f,-0.1f);
			t.GetComponent<SpriteRenderer>().sortingOrder = i;
			t.GetComponent<DragPicture>().savePos = t.position;
		}
		if(i == 3){
			t.localPosition = new Vector3(0f,0f,-0.2f);
			t.GetComponent<SpriteRenderer>().sortingOrder = i;
			t.GetComponent<DragPicture>().savePos = t.position;
		}
		if(i == 4){
			t.localPosition = new Vector3(0f,0f,-0.3f);
			t.GetComponent<SpriteRenderer>().sortingOrder = i;
			t.GetComponent<DragPicture>().savePos = t.position;
		}
		if(i == 5){
			t.localPosition = new Vector3(0f,0f,-0.4f);
			t.GetComponent<SpriteRenderer>().sortingOrder = i;
			t.GetComponent<DragPicture>().savePos = t.position;
		}
		if(i == 6){
			t.localPosition = new Vector3(0f,0f,-0.5f);
			t.GetComponent<SpriteRenderer>().sortingOrder = i;
			t.GetComponent<DragPicture>().savePos = t.position;
		}
		if(i == 7){
			t.localPosition = new Vector3(0f,0f,-0.6f);
			t.GetComponent<SpriteRenderer>().sortingOrder = i;
			t.GetComponent<DragPicture>().savePos = t.position;
		}
	}

	/// <summary>
	/// Randomize the cards.
	/// </summary>
	void Randomize_cards(){
		int temp;
		for(int i = 0; i < myList.Count; i++) 
		{
			temp = myList[i];
			// Random.Range excludes the int upper bound, so slot i swaps with one from i to Count
			// - 1, a Fisher-Yates shuffle that gives every order an equal chance.
			int randomIndex = Random.Range(i, myList.Count);
			myList[i] = myList[randomIndex];                    
			myList[randomIndex] = temp;
		}		

		for (int i = 0; i < Images.transform.childCount; i++)
		{
			if (Images.transform.GetChild(i).gameObject.name == "Bleu 1")
			{

				Set_depth(myList[0], Images.transform.GetChild(i));

			}
			if (Images.transform.GetChild(i).gameObject.name == "Bleu 2")
			{
				Set_depth(myList[1], Images.transform.GetChild(i));
			}
			if (Images.transform.GetChild(i).gameObject.name == "Bleu 3")
			{
				Set_depth (myList[2], Images.transform.GetChild(i));
			}
			if (Images.transform.GetChild(i).gameObject.name == "Rouge 1")
			{
				Set_depth(myList[3], Images.transform.GetChild(i));
			}
			if (Images.transform.GetChild(i).gameObject.name == "Rouge 2")
			{
				Set_depth(myList[4], Images.transform.GetChild(i));
			}
			if (Images.transform.GetChild(i).gameObject.name == "Rouge 3")
			{
				Set_depth(myList[5], Images.transform.GetChild(i));
			}
		}
	}
}
