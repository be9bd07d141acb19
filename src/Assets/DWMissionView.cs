/*
 * Fills one mission row: the icon picked by the mission's description index, the goal text, a
 * "progress / goal" line that stays empty once completed, and the completed marker.
 */
using UnityEngine;

public sealed class DWMissionView : MonoBehaviour {
	public SpriteRenderer icon;
	public Sprite[] icons;
	public TextMesh goalText;
	public TextMesh progressText;
	public GameObject completedGO;

	public void Init(int missionID) {
		DWMission m = DWMission.GetMissionById(missionID);
		icon.sprite = icons[m.descriptionID];
		goalText.text = Format(m, m.amount);
		progressText.text = m.completed ? string.Empty : Format(m, m.progress) + " / " + goalText.text;
		completedGO.SetActive(m.completed);
	}

	static string Format(DWMission m, int value) {
		if(m.type == MissionType.TimeMin || m.type == MissionType.TimeBelow) {
			// Time missions show minutes and seconds, so 125 becomes "2:05".
			return string.Format("{0}:{1:00}", value / 60, value % 60);
		}
		return value.ToString("n0", Helper.numberFormatter);
	}
}
