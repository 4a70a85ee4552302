/*
 * Keeps the first instance alive across scene loads and destroys the objects of later duplicates.
 * Every instance also disables screen sleep and turns off Unity logging.
 */
using UnityEngine;

public class singleton : MonoBehaviour
{
	static singleton playerInstance;
	void Awake ()
	{
		DontDestroyOnLoad (this);
		if (playerInstance == null) {
			playerInstance=this;
		}
		else
			DestroyObject (gameObject);
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		Debug.unityLogger.logEnabled =false;
	}

}
