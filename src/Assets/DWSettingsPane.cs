/*
 * Settings screen that copies DWSettings into its bars and toggle objects each time it is shown or
 * a click changes a value.
 */
using UnityEngine;

public sealed class DWSettingsPane : DWMenuPane {
	public Transform musicBar;
	public Transform sfxBar;
	public GameObject autoBuyOn;
	public GameObject autoBuyOff;
	public GameObject[] qualityMarks;

	public override void HardwareBackAction() {
		DWMenuController.instance.BackAction(this);
	}

	public override void Show() {
		base.Show();
		Setup();
	}

	public void Setup() {
		// A muted channel shows an empty bar whatever its stored volume; otherwise the volume sets
		// the bar's vertical scale.
		SetBar(musicBar, DWSettings.music_on ? DWSettings.music_volume : 0f);
		SetBar(sfxBar, DWSettings.sfx_on ? DWSettings.sfx_volume : 0f);
		autoBuyOn.SetActive(DWSettings.autoBuyAmmo);
		autoBuyOff.SetActive(!DWSettings.autoBuyAmmo);
		for(int i = 0; i < qualityMarks.Length; i ++) {
			qualityMarks[i].SetActive(i == (int)DWSettings.graphics);
		}
	}

	void SetBar(Transform bar, float value) {
		Vector3 scale = bar.localScale;
		scale.y = value;
		bar.localScale = scale;
	}

	void AutoBuyClick() {
		DWSettings.autoBuyAmmo = !DWSettings.autoBuyAmmo;
		Setup();
	}

	void GraphicsClick() {
		// Cycles the quality: High is index 2, plus one is 3, and 3 modulo 3 gives Low.
		DWSettings.graphics = (DWSettings.Quality)(((int)DWSettings.graphics + 1) % System.Enum.GetValues(typeof(DWSettings.Quality)).Length);
		Setup();
	}
}
