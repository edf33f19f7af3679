using System;
using UnityEngine;

[Serializable]
public class Dontdestroyonload : MonoBehaviour
{
	public int first;

	public Dontdestroyonload ()
	{
	}

	public virtual void Awake ()
	{
	}

	public virtual void Update ()
	{
		if (first == 1) {
			int num = 0;
			UnityEngine.Object[] array = UnityEngine.Object.FindObjectsOfTypeAll (typeof(GameObject));
			int num2 = array.Length;
			while (num < num2) {
				// Every other GameObject with this object's name is destroyed each frame, not only
				// on the first.
				if (((GameObject)array [num]).name == gameObject.name && ((GameObject)array [num]).GetInstanceID () != gameObject.GetInstanceID ()) {
					UnityEngine.Object.Destroy (array [num]);
				}
				num++;
			}
		} else {
			// The first Update only marks the object persistent; duplicate removal starts on later
			// frames.
			UnityEngine.Object.DontDestroyOnLoad (transform.gameObject);
			first = 1;
		}
	}

	public virtual void Main ()
	{
	}
}
