/*
 * Shows the player's level as text and a progress bar. Both are refreshed on every enable and
 * whenever ExperienceGained is called.
 */
using UnityEngine;

public class LevelIndicator : MonoBehaviour {
	public LevelBar levelBar;
	public TextMesh levelDisplay;
	
	private int level;
	
	public void Init() {
		levelBar.Init();
		
		level = PlayerInfo.Level;
		
		levelDisplay.text = level + "LVL";
		
		levelBar.SetLevelProgress(PlayerInfo.LevelProgress);
	}
	
	private void OnEnable() {
		Init();
	}
	
	public void ExperienceGained() {
		// At level 100, neither the text nor the bar is updated again.
		if (level == 100) {
			return;
		}
		
		// The text is rebuilt only when the level has changed.
		if (level != PlayerInfo.Level) {
			level = PlayerInfo.Level;
			
			levelDisplay.text = level + "LVL";
		}
		
		levelBar.SetLevelProgress(PlayerInfo.LevelProgress);
	}
}
