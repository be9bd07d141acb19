/*
 * Tracks tutorial progress and shows one tutorial page at a time. The state is written to
 * PlayerPrefs only on completion. Init loads every prefab under Resources/tutorial once and
 * instantiates each hidden under a parent attached to PersistentAnchor. It then reads the saved
 * state and calls Global.SafeClearPrefs unless that state is Retaking or Completed.
 * StartTutorialRun selects chapter 61441, SetInGameCompleted moves to MenuWalkthrough in memory,
 * and SetCompleted saves Completed.
 */
using UnityEngine;

public enum TutorialState {
    Uninitialized = -1,
    NonAttempted,
    InProgress,
    Retaking,
    Completed,
    MenuWalkthrough
}

public static class TutorialManager {
	/// <summary>
	/// PlayerPrefs key for the saved state, and the Resources folder holding the page prefabs.
	/// </summary>
	const string
        PK_TUTORIAL_STATE = "d656f1881507c6413a331efa8680c003",
        RESOURCES_PATH = "tutorial/";

    private static TutorialState _currentState = TutorialState.Uninitialized;

    public static TutorialState currentState {
        get{
            // Before Init, every read goes to PlayerPrefs. A missing key gives 0, which is
            // NonAttempted.
            if (_currentState == TutorialState.Uninitialized) {
                return (TutorialState)PlayerPrefs.GetInt(PK_TUTORIAL_STATE, 0);
            }
            return _currentState;
        }
    }

    public static bool isInitialized {
        get { return _currentState != TutorialState.Uninitialized; }
    }

     private static int _currentStep = -1;

    public static int currentStep {
        get { return _currentStep; }
    }

    private static bool _canEscape = false;
    /// <summary>
    /// Escape is always allowed outside the walkthrough. During it, escape is allowed only once the
    /// flag is set.
    /// </summary>
    public static bool canEscape {
        get { return currentState != TutorialState.MenuWalkthrough || _canEscape; }
        set { _canEscape = value; }
    }
    
    public static void Init() {
        // Later calls do nothing, so the saved state is read only once.
        if (dataLoaded) return;
        
        var prefabs = Resources.LoadAll<GameObject>(RESOURCES_PATH);
        tutorialPrefabs = new GameObject[prefabs.Length];

        var parent = new GameObject("tutorial_UI_parent");
        // Preload all prefabs.
        for (var i = 0; i < tutorialPrefabs.Length; i++) {
            var inst = Object.Instantiate(prefabs[i], prefabs[i].transform.position, prefabs[i].transform.rotation) as GameObject;

            inst.transform.parent = parent.transform;

            tutorialPrefabs[i] = inst;
            inst.SetActive(false);
        }

        parent.transform.parent = PersistentAnchor.Get();

        _currentState = (TutorialState) PlayerPrefs.GetInt(PK_TUTORIAL_STATE, 0);
        if (
            (_currentState == TutorialState.NonAttempted) ||
            (_currentState == TutorialState.InProgress) ||
            (_currentState == TutorialState.MenuWalkthrough) ||
            (_currentState == TutorialState.Uninitialized)
            ) {
            Global.SafeClearPrefs();  
        }

		dataLoaded = true;
	}
	
	private static bool dataLoaded;
	private static GameObject[] tutorialPrefabs;
	
	/// <summary>
	/// Pages are indexed in Resources.LoadAll order, and any n outside the range hides all of them.
	/// Init must have run first, since tutorialPrefabs is created only there.
	/// </summary>
	public static void ShowPage(int n) {
		_currentStep = n;
		
		for (int i = 0; i < tutorialPrefabs.Length; i++)
			tutorialPrefabs[i].SetActive (i == n);
	}

	public static void HidePages() {
		ShowPage (-1);
	}
	
	public static void StartTutorialRun() {
        // Init sets _currentState, so it runs here only when no state has been loaded.
        if (_currentState == TutorialState.Uninitialized)
            Init();

        // Completed becomes Retaking, and every other state becomes InProgress. Neither is saved.
        _currentState = _currentState == TutorialState.Completed ? TutorialState.Retaking : TutorialState.InProgress;
        DWChapters.selectedChapter = DWChapters.GetChapterById(61441);
	}

    public static void SetInGameCompleted() {
        _currentState = TutorialState.MenuWalkthrough;
    }

	public static void SetCompleted() {
        _currentState = TutorialState.Completed;
        // This is the only place the state is saved.
        PlayerPrefs.SetInt(PK_TUTORIAL_STATE, (int)_currentState);
        PlayerPrefs.Save();
	}
}
