/*
 * Shows the scrollable story map and refreshes every chapter button on it. A static offset
 * remembers the map position across shows. The first show places the map at the selected stage, or
 * at the last unlocked one, using the `xOffsets` table. After every placement or scroll, only the
 * page under the current position and the page after it keep a texture loaded from "map/NN"; all
 * other pages are unloaded.
 */
using UnityEngine;

public sealed class DWStoryModePane : DWMenuPane
{
	public DWItemView[] chapters;
	public Transform map; 
	public Renderer[] mapPages;
	public float[] xOffsets;
	public float minX, maxX;

	/// <summary>
	/// Static, so the position survives between shows of the pane; it is null only until the first
	/// `SetPosition`.
	/// </summary>
	private static Vector3? offset;

	public override void HardwareBackAction()
	{
		DWMenuController.instance.BackAction(this);
	}

	public override void Show() {
		base.Show();
		Setup();
	}

	void SetPosition() {
		Vector3 pos;
		if(offset == null) {
			int stage = DWMenuController.instance.selectedStage > 0 ? DWMenuController.instance.selectedStage : DWChapters.GetLastUnlocked();

			pos = map.localPosition;

			// Stage ids from 11000 up are mapped onto the offset table, so 11000 becomes 10 and
			// 11001 becomes 20. The index is then `stage - 1`, clamped to the table, so 10 reads
			// `xOffsets[9]`.
			if(stage >= 11000) {
				stage = (stage - 10999) * 10;
			}

			pos.x = xOffsets[Mathf.Min(Mathf.Max(stage - 1, 0), xOffsets.Length - 1)];
		} else {
			pos = offset.Value;
		}
		map.localPosition = pos;
		offset = pos;
		// Each page spans 4 units of negative x. A position of x = -9 gives k = 2, which loads
		// "map/03" into page 2 and "map/04" into page 3.
		int k = (int)(- pos.x / 4f);
		mapPages[k].material.mainTexture = Resources.Load<Texture>("map/" + (1 + k).ToString("00"));
		if(k + 1 < mapPages.Length) {
			mapPages[k + 1].material.mainTexture = Resources.Load<Texture>("map/" + (2 + k).ToString("00"));
		}
		
		for(int i = 0; i < mapPages.Length; i ++) {
			if(i != k && i != k + 1) { 
				Resources.UnloadAsset(mapPages[i].material.mainTexture);
				mapPages[i].material.mainTexture = null;
			}
		}
	}

	public void Scroll(float deltaPos) {
		Vector3 pos = map.localPosition;
		// Clamping to `minX`/`maxX` keeps `k` within the pages that exist.
		pos.x = Mathf.Clamp(pos.x + deltaPos, minX, maxX);
		map.localPosition = pos;
		offset = pos;
		int k = (int)(- pos.x / 4f);
		mapPages[k].material.mainTexture = Resources.Load<Texture>("map/" + (1 + k).ToString("00"));
		if(k + 1 < mapPages.Length) {
			mapPages[k + 1].material.mainTexture = Resources.Load<Texture> ("map/" + (2 + k).ToString("00"));
		}
		
		for(int i = 0; i < mapPages.Length; i ++) {
			if(i != k && i != k + 1) { 
				Resources.UnloadAsset(mapPages[i].material.mainTexture);
				mapPages[i].material.mainTexture = null;
			}
		}
	}

	public void Setup() {
		DWMenuController.ShowMap();
		SetPosition();
		for(int i = 0; i < chapters.Length; i ++) {
			chapters[i].Init();
		}

	}
}
