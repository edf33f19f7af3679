/*
 * Lets the player trace a signature with the mouse as a world-space line, judged by the
 * CheckSignature isPassed flags of two child checkpoints, which this class reads and clears.
 * Update starts a stroke on press, adds cursor points while held, fails on release if neither
 * checkpoint was passed, and succeeds once both are. A fail, a success and leaving the collider
 * mid-stroke all end the same way: the help text is cleared, the E_SIGN event is removed, the
 * player can move again and the parent is hidden. currentTimer is zeroed before each hiding, so
 * Update ignores presses and releases for the first half second after the task reopens.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SignTask : MonoBehaviour {

	/// <summary>
	/// The camera.
	/// </summary>
	public Camera camera;

	/// <summary>
	/// The start.
	/// </summary>
	public GameObject Start;

	/// <summary>
	/// The end.
	/// </summary>
	public GameObject End;

	/// <summary>
	/// struct line.
	/// </summary>
	private struct myLine
	{
		public Vector3 StartPoint;
		public Vector3 EndPoint;
	};

	/// <summary>
	/// The line.
	/// </summary>
	private LineRenderer line;

	/// <summary>
	/// The is mouse pressed.
	/// </summary>
	private bool isMousePressed;
	
	/// <summary>
	/// The points list.
	/// </summary>
	public List<Vector3> pointsList;

	/// <summary>
	/// The mouse position.
	/// </summary>
	private Vector3 mousePos;
	
	/// <summary>
	/// The linematerial.
	/// </summary>
	public Material linematerial;

	/// <summary>
	/// The current timer.
	/// </summary>
	private float currentTimer;

	/// <summary>
	/// The sounded.
	/// </summary>
	bool sounded;

	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		// The LineRenderer is added at runtime, and with zero vertices it draws nothing until a
		// stroke adds its first point.
		line = gameObject.AddComponent<LineRenderer>();
		line.material = linematerial;
		line.SetVertexCount(0);
		line.SetWidth(0.1f, 0.1f);
		line.useWorldSpace = true;
		isMousePressed = false;
		pointsList = new List<Vector3>();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update(){
        // Counts seconds since the last fail or success; the 0.5 guards block presses, releases
        // and a repeat success for half a second after either.
        currentTimer += Time.deltaTime;
		if(Input.GetMouseButtonDown(0) && currentTimer > 0.5f 
		    && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1){
			isMousePressed = true;
			line.SetVertexCount(0);
			pointsList.RemoveRange(0, pointsList.Count);
			line.material = linematerial;
		}
		
	    if(Input.GetMouseButtonUp(0)  && currentTimer > 0.5f
	    	&& GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1){
			// Failing needs both checkpoints unpassed; with one passed, the release only ends the
			// stroke, and that flag stays set through later strokes.
			if(transform.GetChild(0).GetComponent<CheckSignature>().isPassed == false && transform.GetChild(1).GetComponent<CheckSignature>().isPassed == false && isMousePressed){
                line.SetVertexCount(0);
                currentTimer = 0f;
				isMousePressed = false;
                GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Docu_Fail");
                GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "";
                GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_SIGN);
				GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
				this.transform.parent.gameObject.SetActive(false);
			}
			isMousePressed = false;
		}

        if (isMousePressed && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            if (!sounded)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Docu_Write");
                sounded = true;
                // Limits the write sound to once per 0.4 s of drawing; Desound clears the flag.
                Invoke("Desound", 0.4f);
            }
            mousePos = camera.ScreenToWorldPoint(Input.mousePosition);
			// Puts every point in the z = 0 plane.
			mousePos.z = 0f;
            // Contains uses exact equality, so a still cursor adds no repeat vertices while any
            // tiny move adds one.
            if (!pointsList.Contains(mousePos))
            {
                pointsList.Add(mousePos);
                line.SetVertexCount(pointsList.Count);
                line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
            }
		}
	
		// Checked every frame, so success comes the moment the second checkpoint passes, even
		// mid-stroke.
		if(transform.GetChild(0).GetComponent<CheckSignature>().isPassed == true  && transform.GetChild(1).GetComponent<CheckSignature>().isPassed == true  && currentTimer > 0.5f){
            line.SetVertexCount(0);
            currentTimer = 0f;
			isMousePressed = false;
            // The flags are cleared before hiding, so a reopened task starts with neither
            // checkpoint passed.
            transform.GetChild(0).GetComponent<CheckSignature>().isPassed = false;
			transform.GetChild(1).GetComponent<CheckSignature>().isPassed = false;
			line.SetVertexCount(0);
			GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Docu_Success");
            GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "";
            GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 25;
            GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_SIGN);
			GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
			this.transform.parent.gameObject.SetActive(false);
		}
	}

	void Desound(){
		sounded = false;
	}

	/// <summary>
	/// Leaving the collider while the button is held counts as a failure, with the same cleanup as
	/// an unsuccessful release; a checkpoint passed in that stroke is cleared.
	/// </summary>
	void OnMouseExit(){
		// Unlike the handlers in Update, this checks neither START_GAME nor currentTimer.
		if(Input.GetMouseButton(0)){
			line.SetVertexCount(0);
			isMousePressed = false;
			currentTimer = 0f;
			transform.GetChild(0).GetComponent<CheckSignature>().isPassed = false;
			transform.GetChild(1).GetComponent<CheckSignature>().isPassed = false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Docu_Fail");
            GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "";
            GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_SIGN);
			GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
			this.transform.parent.gameObject.SetActive(false);
		}
	}
}
