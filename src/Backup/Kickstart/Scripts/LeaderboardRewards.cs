/*
 * Grants each reward once, when the run's zombie kills reach its threshold. rewards[i] pairs with
 * killsRequired[i], and its claim is marked in PlayerPrefs under the prefix plus i.
 */
using UnityEngine;

public class LeaderboardRewards : MonoBehaviour {
	private const string PK_CLAIMED = "leaderboard_reward_claimed_";

	public static LeaderboardRewards instance;

	[Tooltip("Zombies to kill in one survival run for each reward")]
	public int[] killsRequired;
	public DWReward[] rewards;

	void Awake() {
		instance = this;
	}

	public void CheckScore() {
		int kills = GameController.instance.GetZombiesKilled();
		for (int i = 0; i < killsRequired.Length; i++) {
			if (kills < killsRequired[i] || PlayerPrefs.GetInt(PK_CLAIMED + i, 0) == 1) continue;
			PlayerPrefs.SetInt(PK_CLAIMED + i, 1);
			PlayerInfo.Award(rewards[i]);
		}
		// One save covers every reward granted in the loop.
		PlayerInfo.Save();
	}
}
