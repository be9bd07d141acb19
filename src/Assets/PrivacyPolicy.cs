/*
 * Shows a privacy policy popup once. A non-zero PlayerPrefs flag marks it as handled, and closing
 * sets that flag and destroys the object. Show checks connectivity, downloads the policy text and
 * creates one Text per paragraph under contentRect. Update then scrolls through them as a sliding
 * window of at most four active paragraphs, shifting the content to compensate and stopping the
 * drag on each swap. The static onShow and onClosed events report opening and closing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MIVEFEN.Other.Info
{
  public class PrivacyPolicy : MonoBehaviour, IHardwareBackable
  {
    private const string url = "http://privacy.example/download/privacy_policy.txt";
    private const string PLAYER_PREFS_KEY = "88c7a2ab4985b97eee07176b32fe2387";

    [Header("Privacy policy plugin By Example Studio")]
    [Header("Version 1.2.1")]
    [Space(30)]
    public bool persistent = false;

    private bool doneGenerating = false;
    public Text initialTextObject, errorTextObject;
    public Button startButton;
    public Scrollbar progressBar;
    public RectTransform contentRect;
    public StoppableScroll stoppableScroll;
    public GameObject paragraphPrefab;
    public Scrollbar scroll;
    private float sumHeight = 0;

    /// <summary>
    /// Holds the flag in memory so ResavePrefsState can write it back later.
    /// </summary>
    private static int prefsStateCache = 0;

    private string textErrorConnection = "No internet connection.";
    private string textErrorUnexpected = "Unexpected error occurred.";

    public Vector2 scrollRectSize;
    public Vector2 scrollrectPosition;

    //para o scroller
    private RectTransform[] paragraphsObjs;
    /// <summary>
    /// Laid-out height of each paragraph; currentMin and currentMax bound the active window.
    /// </summary>
    public float[] sizes;
    public int currentMin = 0;
    public int currentMax = 0;

    public static event Action<bool> onClosed;
    public static event Action<bool> onShow;

    public static void CachePrefsState() {
      prefsStateCache = PlayerPrefs.GetInt(PLAYER_PREFS_KEY);
    }

    public static void ResavePrefsState() {
      PlayerPrefs.SetInt(PLAYER_PREFS_KEY, prefsStateCache); 
    }

    public void ShowPopup()
    {
      // Closing a popup that was already handled still raises onClosed.
      if (!CheckPrefs())
        gameObject.SetActive(true);
      else
        Close();
    }

    void OnEnable()
    {
      // Registers for the hardware back button only while the flag is unset; the back action
      // closes the popup.
      if (!CheckPrefs())
        HardwareBackHandler.Register(this);
    }

    public void HardwareBackAction()
    {
      Close();
    }

    void Awake()
    {
      if (persistent)
        DontDestroyOnLoad(gameObject);

      // An already handled popup is destroyed at once, before Show can run.
      if (CheckPrefs())
      {
        Close();
        return;
      }
    }

    public void Close()
    {
      if (onClosed != null)
        onClosed(true);

      SetPrefs();
      HardwareBackHandler.Deregister(this);
      Destroy(gameObject);
    }

    public void Show()
    {
      // onShow fires before the flag check, so listeners hear it even when the popup closes
      // immediately.
      if (onShow != null)
        onShow(true);

      if (CheckPrefs())
      {
        Close();
        return;
      }

      startButton.gameObject.SetActive(false);

      StartCoroutine(CheckConnection(connection =>
          {
            if (connection)
            {
              //download and parse
              DownloadData();
            }
            else
            {
              errorTextObject.gameObject.SetActive(true);
              initialTextObject.gameObject.SetActive(false);
              errorTextObject.text = textErrorConnection;
            }
          }));
    }


    private bool CheckPrefs()
    {
      if (PlayerPrefs.GetInt(PLAYER_PREFS_KEY) != 0)
      {
        return true;
      }
      return false;
    }

    private void SetPrefs()
    {
      PlayerPrefs.SetInt(PLAYER_PREFS_KEY, 1);
      PlayerPrefs.Save();
    }

    private System.Collections.IEnumerator CheckConnection(Action<bool> callback)
    {
      // Any request error counts as no connection; the body is ignored.
      WWW www = new WWW("http://google.com");
      yield return www;
      if (www.error != null)
      {
        callback(false);
      }
      else
      {
        callback(true);
      }
    }

    private void DownloadData()
    {
      StartCoroutine(Download(
            (data, error) =>
            {
            if (!error)
            {
            ParseData(data);
            scroll.gameObject.SetActive(true);
            }
            else
            {
            errorTextObject.gameObject.SetActive(true);
            initialTextObject.gameObject.SetActive(false);
            errorTextObject.text = textErrorUnexpected;
            }
            }
            ));
    }

    private System.Collections.IEnumerator Download(Action<string, bool> callback)
    {
      WWW www = new WWW(url);
      progressBar.gameObject.SetActive(true);
      startButton.gameObject.SetActive(false);
      initialTextObject.gameObject.SetActive(false);

      while (!www.isDone)
      {
        progressBar.size = Mathf.Clamp01(www.progress);
        yield return null;
      }
      progressBar.gameObject.SetActive(false);

      // On error the callback receives the error text with the flag true, but only the generic
      // message is displayed.
      if (!String.IsNullOrEmpty(www.error))
      {
        callback(www.error, true);
      }
      else
      {
        callback(www.text, false);
      }
    }

    private void ParseData(string dataToParse)
    {
      // Paragraphs are separated by a blank line with CRLF endings. Text broken only by LF stays
      // as one paragraph.
      string[] paragraphs = dataToParse.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.None);
      paragraphsObjs = new RectTransform[paragraphs.Length];
      sizes = new float[paragraphs.Length];
      contentRect.gameObject.SetActive(true);
      for (int i = 0; i < paragraphs.Length; i++)
      {
        GameObject paragraphObj = Instantiate(paragraphPrefab) as GameObject;

        Text paragraphComponent = paragraphObj.GetComponent<Text>();
        paragraphComponent.text = paragraphs[i];
        paragraphObj.transform.SetParent(contentRect, false);
        // Rebuilds the layout so the height read next matches the new text.
        Canvas.ForceUpdateCanvases();
        paragraphsObjs[i] = paragraphObj.GetComponent<RectTransform>();
        sizes[i] = paragraphObj.GetComponent<RectTransform>().sizeDelta.y;

        sumHeight += sizes[i];
        // Only indices 0 to 3 stay active: 10 paragraphs start with 0 to 3 shown and 4 to 9
        // hidden. currentMax is 3, or the last index when there are fewer paragraphs.
        if (i > 3)
        {
          paragraphObj.SetActive(false);
        }
      }
      currentMax = Mathf.Min(3, paragraphs.Length - 1);
      Canvas.ForceUpdateCanvases();
      Vector2 rectPos = contentRect.anchoredPosition;
      // Lowers the content by half its height, the same half-height that Update uses as its
      // thresholds.
      rectPos.y -= contentRect.sizeDelta.y/2;
      contentRect.anchoredPosition = rectPos;
      doneGenerating = true;
    }

    //scroller

    void Update()
    {
      if (!doneGenerating)
        return;

      scrollRectSize = contentRect.sizeDelta;
      scrollrectPosition = contentRect.anchoredPosition;
      // When the content is dragged above half its height and paragraphs remain, the next one is
      // shown and the first is hidden. The content then moves down by half the new height, plus
      // 20, plus half the hidden one, for example 50 + 20 + 30 = 100 for heights 100 and 60.
      if (scrollrectPosition.y >= scrollRectSize.y / 2 && currentMax < paragraphsObjs.Length - 1)
      {
        currentMax += 1;
        //Toggle active state
        paragraphsObjs[currentMax].transform.gameObject.SetActive(true);
        paragraphsObjs[currentMin].transform.gameObject.SetActive(false);
        Canvas.ForceUpdateCanvases();

        Vector2 rectPos = contentRect.anchoredPosition;
        rectPos.y -= sizes[currentMax] / 2 + (20 + sizes[currentMin] / 2);

        //make the transition
        currentMin += 1;

        contentRect.anchoredPosition = rectPos;
        stoppableScroll.StopDrag();
      }

      // Reverse swap: both sides are floored before comparing. currentMin drops first, so
      // sizes[currentMin] is the paragraph being shown and sizes[currentMax] the one being hidden.
      if (Mathf.FloorToInt(scrollrectPosition.y) <= Mathf.FloorToInt(-(scrollRectSize.y / 2)) && currentMin > 0)
      {
        currentMin -= 1;
        //toggle active state
        paragraphsObjs[currentMax].transform.gameObject.SetActive(false);
        paragraphsObjs[currentMin].transform.gameObject.SetActive(true);
        Canvas.ForceUpdateCanvases();

        Vector2 rectPos = contentRect.anchoredPosition;
        rectPos.y += sizes[currentMax] / 2 + (20 + sizes[currentMin] / 2);
        //make the transition
        currentMax -= 1;

        contentRect.anchoredPosition = rectPos;
        stoppableScroll.StopDrag();
      }
    }

  }
}
