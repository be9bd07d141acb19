/*
 * Calls a static Android Java class to acquire at startup. It releases while the app is paused and
 * acquires again on resume, persisting across scenes.
 */
using UnityEngine;

public class KeepAppOn : MonoBehaviour 
{
	private AndroidJavaClass keepOn;


// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
		
		keepOn = new AndroidJavaClass("com.tb.keepappon.KeepAppOnUnity");
		
		Acquire();
		
		
	}
	
	void Acquire()
	{
			keepOn.CallStatic("acquire");
	}
	
	void Release()
	{
		keepOn.CallStatic("release");
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if ( pauseStatus )
		{
			Release();
		}
		else
		{
			Acquire();
		}
		
	}
	
	
}
