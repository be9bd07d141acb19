/*
 * Runs a timed offer to spend defibrilator items to continue. Play shows the pane and starts the
 * countdown only if the player owns at least the cost; otherwise it reports the offer as ignored
 * at once. Update drains the timer into a shader progress value. On timeout or click, the prompt
 * stops, tells the UIControl the outcome, and hides.
 */
using UnityEngine;

public class BailoutPrompt : MonoBehaviour
{
	public UIControl control;
	public TextMesh promptDisplay;
	public TextMesh countDisplay;
	public TextMesh heartCountDisplay;
	public GameObject savePane;
	public Renderer countdownRend;

	private float timeLeft;
    public float timeLeftMax = 6f;

	private void Awake()
	{
		// Starts disabled so Update does not count down before Play.
		enabled = false;
	}

	public void Play(int cost)
	{
		gameObject.SetActive(true);
		if (cost <= DWSupportManager.GetDefibrilatorAmount()) {
			if (heartCountDisplay != null) {
				heartCountDisplay.text = DWSupportManager.GetDefibrilatorAmount().ToString();
			}

			if (AudioControl.instance != null) AudioControl.instance.dialog.PlayResurrect();
		
			if (AudioControl.instance != null) AudioControl.instance.StartBailoutPromptLoop();

			savePane.SetActive(true);
			countDisplay.text = cost.ToString();
            timeLeft = timeLeftMax;
			enabled = true;
		}
		else
		{
			savePane.SetActive(false);
			this.BailoutIgnored();
		}
	}
	
	private void Update()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft < 0f)
		{
			timeLeft = 0f;
			BailoutIgnored();
		}
		// _Progress falls from 1 to 0 over timeLeftMax seconds. For example, it reads 0.5 after 3
		// of 6 seconds.
		countdownRend.material.SetFloat("_Progress", timeLeft / timeLeftMax);
	}
	
	public void Stop()
	{
		enabled = false;
		CancelInvoke();
	}

	public void Hide()
	{
		if (AudioControl.instance != null) AudioControl.instance.StopBailoutPromptLoop();
		gameObject.SetActive(false);
	}

	void BailoutClicked()
	{
		Stop();
		control.BailoutAccepted();
		Hide();
	}
	
	void BailoutIgnored()
	{
		Stop();
		control.BailoutIgnored();
		Hide();
	}
}
