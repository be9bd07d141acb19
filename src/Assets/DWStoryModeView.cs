/*
 * One chapter button on the story map. `Init` looks up the chapter and shows a highlight on the
 * latest unlocked chapter. It then shows either a lock icon or three mission stars, filled from
 * the chapter's mission status. A tap selects the stage through the menu controller, but only
 * while it allows stage selection.
 */
using UnityEngine;

public sealed class DWStoryModeView : DWItemView {
	public DWStoryModePane control;
	public Sprite starEmpty;
	public Sprite starFull;

	public int chapterID;
	public GameObject lockGO;
	public SpriteRenderer[] stars;
	public GameObject hilight;

	public TextMesh chapterName;
	
	private DWChapter thisChapter;

	public override void Init() {
		thisChapter = DWChapters.GetChapterById(chapterID);
		
		// Chapter 1 is also highlighted when `GetLastUnlocked` returns 0.
		hilight.SetActive(DWChapters.GetLastUnlocked() == chapterID || (chapterID == 1 && DWChapters.GetLastUnlocked() == 0));
		if(chapterName != null) {
			chapterName.text = thisChapter.chapterName;
		}
		if(thisChapter.isLocked()) {
			lockGO.SetActive(true);
			stars[0].enabled = false;
			stars[1].enabled = false;
			stars[2].enabled = false;
		} else {
			lockGO.SetActive(false);
			stars[0].enabled = true;
			stars[1].enabled = true;
			stars[2].enabled = true;

			bool[] stats = new bool[3];
			// The out arguments are ordered so that the first reported status fills star 1 and the
			// second fills star 0.
			thisChapter.GetMissionStatus(out stats[1], out stats[0], out stats[2]);

			for(int i = 0; i < 3; i ++) {
				stars[i].sprite = stats[i] ? starFull : starEmpty;
			}
		}
	}

	void SelectChapter() {
		if(DWMenuController.canSelectStage) {
			DWMenuController.instance.SelectStage(chapterID);
		}
	}
}
