/*
 * Runs the in-game interface for GameController: Init wires it to the controller, and Reset hides
 * every pane and overlay. The run's events then show the HUD, countdown, pause, bailout, game over
 * and win panes, while the button actions pass the player's choices back to the controller. It
 * keeps the controller it was given and exposes itself through the static instance.
 */
using System.Collections;
using UnityEngine;

public class UIControl : MonoBehaviour {
	public static UIControl instance;

	public PausePane pausePane;
	public BailoutPrompt bailoutPrompt;
	public GameOverPane gameOverPane;
	public GameOverPane winPane;
	public DWSpecialOfferPopup specialOfferPopup;

	[Tooltip("Shown while running: coins, ammo, time and the fire controls corner")]
	public GameObject hud;
	public GameObject fireControlsCorner;
	public GameObject pauseButton;
	public GameObject notEnoughMoneyFlash;
	[Tooltip("The player's level and its progress bar; each XP gain of the run reaches it")]
	public LevelIndicator levelIndicator;

	public TextMesh coinsDisplay;
	public TextMesh bulletsDisplay;
	public TextMesh clipDisplay;
	public TextMesh timeDisplay;
	public TextMesh spendMoneyDisplay;

	private GameController controller;

	public void Init(GameController controller) {
		instance = this;
		this.controller = controller;
		// Registered here and removed in OnDestroy, as is the level progress handler, so a
		// destroyed scene leaves no listeners behind.
		HardwareBackHandler.Register(controller);
		DWUIUpdater.updateLevelProgressEvent += levelIndicator.ExperienceGained;
		Reset();
	}

	void Start() {
		controller.StartGame();
		// canStart turns true only one frame after StartGame.
		StartCoroutine(AllowStart());
	}

	private IEnumerator AllowStart() {
		yield return null;
		controller.canStart = true;
	}

	void OnDestroy() {
		HardwareBackHandler.Deregister(controller);
		DWUIUpdater.updateLevelProgressEvent -= levelIndicator.ExperienceGained;
	}

	void Update() {
		if (!controller.IsPlaying()) return;
		float t = controller.GetRunTimer().time;
		// With a limit the clock counts down and stops at zero: a limit of 90 and a 30.4 s run
		// give 59.6, floored to 59, shown as "0:59".
		if (controller.timelimit > 0) t = Mathf.Max(0, controller.timelimit - t);
		int s = t.ToFloorInt();
		timeDisplay.text = (s / 60) + ":" + (s % 60).ToString("00");
	}

	public void Reset() {
		// Stops pending countdowns and delayed hides before hiding everything, so none of them
		// fires into the fresh state.
		StopAllCoroutines();
		CancelInvoke();
		pausePane.Hide();
		bailoutPrompt.Stop();
		bailoutPrompt.Hide();
		HideGameOverPane();
		specialOfferPopup.gameObject.SetActive(false);
		controller.readyGO.SetActive(false);
		controller.goGO.SetActive(false);
		HideNotEnoughMoney();
		HideSpendMoney();
		hud.SetActive(false);
		coinsDisplay.text = "0";
	}

	public void RunStarted() {
		hud.SetActive(true);
		coinsDisplay.text = controller.GetMultipliedCoinsThisRun().ToString();
	}

	public void RunFinished() {
		hud.SetActive(false);
		TogglePauseButton(false);
	}

	public void PlayCountdown() {
		StartCoroutine(CountdownC());
	}

	private IEnumerator CountdownC() {
		controller.readyGO.SetActive(true);
		// Ready shows for 0.8 s, then Go for 0.6 s.
		yield return new WaitForSeconds(0.8f);
		controller.readyGO.SetActive(false);
		controller.goGO.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		controller.goGO.SetActive(false);
	}

	public void TogglePauseButton(bool show) {
		pauseButton.SetActive(show);
	}

	public void PauseAction() {
		// Ignored when pausing is not allowed or the game is already paused.
		if (!controller.CanBePaused() || controller.gamePaused) return;
		controller.PauseGame();
		TogglePauseButton(false);
		// The pause pane gets coins, special coins, distance and whether a coin multiplier above 1
		// is active.
		pausePane.Show(controller.GetMultipliedCoinsThisRun(), controller.GetMultipliedSpecialCoinsCollected(), controller.DistanceTravelled, DWSupportManager.coinsMultiplier > 1);
	}

	public void ResumeAction() {
		if (!pausePane.IsVisible()) return;
		pausePane.Hide();
		controller.UnpauseGameAfterCountDown();
	}

	// AGAIN and FINISH: leaving a finished run's game over or win pane (not the pause pane) may show the in-game ad;
	// leaving from the pause pane puts the clip back, as a run's other ends do.
	public void RestartAction() {
		// Costs one energy; a blocking game over pane or no energy left stops the restart.
		if (GameOverPane.isBlocking || !DWEnergyManager.TryUseEnergy(1)) return;
		if (pausePane.IsVisible()) controller.weapon.Unload();
		else AdManager.ForceShowAd();
		pausePane.Hide();
		controller.AccountRunData();
		controller.UnpauseGame();
		controller.RestartGame(true);
	}

	public void BackToMainAction() {
		if (GameOverPane.isBlocking) return;
		// Same ending rule as RestartAction, but no energy is spent.
		if (pausePane.IsVisible()) controller.weapon.Unload();
		else AdManager.ForceShowAd();
		controller.AccountRunData();
		// Loads the menu scene asynchronously once the run data is accounted.
		Application.LoadLevelAsync("Menu");
	}

	public void ShowBailoutPrompt(int cost, bool timeOver) {
		// When time ran out no bailout is offered and the run ends at once.
		if (timeOver) BailoutIgnored();
		else bailoutPrompt.Play(cost);
	}

	public void BailoutAccepted() {
		controller.Continue();
	}

	public void BailoutIgnored() {
		controller.AccountRunData();
		controller.DeathSequence();
	}

	public IEnumerator ShowSpecialOffer() {
		// Ends at once when offers are disabled or none is available; otherwise waits while the
		// popup stays active.
		if (DWSpecialOfferManager.SPECIAL_OFFERS_DISABLED || !DWSpecialOfferManager.instance.OfferAvailable()) yield break;
		specialOfferPopup.Show();
		while (specialOfferPopup.gameObject.activeSelf) yield return null;
	}

	public void ShowGameOverPane(int coins, int specialCoins, int distance, int points, int zombies) {
		gameOverPane.Show(coins, specialCoins, distance, points, zombies, false);
	}

	public void ShowWinPane(int coins, int specialCoins, int distance, int points, int zombies) {
		winPane.Show(coins, specialCoins, distance, points, zombies, true);
	}

	public void HideGameOverPane() {
		gameOverPane.Hide();
		// Hides both, since the win pane is a second GameOverPane.
		winPane.Hide();
	}

	public void UpdateBulletCount(int bullets) {
		// A negative count shows the infinity sign.
		bulletsDisplay.text = bullets < 0 ? "\u221E" : bullets.ToString();
	}

	public void UpdateClip(int rounds) {
		clipDisplay.text = rounds.ToString();
	}

	public void NotEnoughMoneyFlash() {
		notEnoughMoneyFlash.SetActive(true);
		this.Reinvoke(HideNotEnoughMoney, 0.5f);
	}

	private void HideNotEnoughMoney() {
		notEnoughMoneyFlash.SetActive(false);
	}

	public void ShowSpendMoney(int amount) {
		spendMoneyDisplay.text = "-" + amount;
		spendMoneyDisplay.gameObject.SetActive(true);
		this.Reinvoke(HideSpendMoney, 1f);
	}

	private void HideSpendMoney() {
		spendMoneyDisplay.gameObject.SetActive(false);
	}
}
