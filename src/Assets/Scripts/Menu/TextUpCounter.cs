/*
 * Animates a number counting between two values over a set time. Each value is floored, formatted
 * with group separators and given a suffix. Every text change writes into the hidden one of two
 * TextMesh objects and swaps which is active. Play starts the count, Update interpolates until
 * time runs out, and Stop shows the final value and disables the component.
 */
using UnityEngine;

public class TextUpCounter : MonoBehaviour {
	public TextMesh display;
	public TextMesh alternateDisplay;
	public string suffix;
	
	private float valueFrom;
	private float valueTo;
	private float timeToTake;
	
	private float time;
	
	private bool isAlternateDisplay;
	
	private void Awake()
	{
		// Disabled until Play, so Update does not run.
		enabled = false;
	}
	
	public void Play(float valueFrom, float valueTo, float timeToTake) {
		this.valueFrom = valueFrom;
		this.valueTo = valueTo;
		this.timeToTake = timeToTake;
		
		time = 0f;
		
		// The starting value is shown at once.
		SetText(valueFrom.ToFloorInt().ToString("n0", Helper.numberFormatter) + suffix);
		
		enabled = true;
	}
	
	private void Update() {
		time += Time.deltaTime;
		
		// Example: from 0 to 500 over 0.6 s, the display shows 250 at 0.3 s. With a time of 0, the
		// first Update stops immediately.
		if (time < timeToTake) {
			float value = Mathf.Lerp(valueFrom, valueTo, time / timeToTake);
			
			SetText(value.ToFloorInt().ToString("n0", Helper.numberFormatter) + suffix);
		}
		else {
			Stop();
		}
	}
	
	public void Stop() {
		enabled = false;
		
		SetText(valueTo.ToFloorInt().ToString("n0", Helper.numberFormatter) + suffix);
	}
	
	/// <summary>
	/// Writes to the hidden mesh, then swaps visibility.
	/// </summary>
	private void SetText(string text) {
		if (!isAlternateDisplay) {
			display.gameObject.SetActive(false);
			alternateDisplay.text = text;
			alternateDisplay.gameObject.SetActive(true);
			
			isAlternateDisplay = true;
		}
		else {
			alternateDisplay.gameObject.SetActive(false);
			display.text = text;
			display.gameObject.SetActive(true);
			
			isAlternateDisplay = false;
		}
	}
}
