/*
 * Describes one story chapter: its unlock rules, limits, missions, rewards and waves, plus its won
 * and claimed flags. The won flags of all chapters are saved together as a list of IDs and
 * restored by LoadWon. UpdateMissions feeds a run's results to each mission and awards the chapter
 * rewards once every mission is complete.
 */
using System;
using System.Linq;

public sealed class DWChapter
{
	private const string WON_PREFS_KEY = "wonChapters";

	public readonly int ID;
	public readonly int prevChapterID;
	private readonly int requiredLevel;
	public readonly int unlockPrice;
	public readonly int length;
	public readonly float timelimit;
	public readonly float obstacleChance;
	public readonly string chapterName;
	public readonly DWMission[] missions;
	private readonly DWReward[] rewards;
	public readonly WaveParams[] waves;

	private bool claimed;
	private bool won;

	public DWChapter(int id, int prevChapterID, int requiredLevel, int unlockPrice, string sceneName, int length, float timelimit, int reserved, float obstacleChance, string chapterName, DWMission[] missions, DWReward[] rewards, WaveParams[] waves)
	{
		this.ID = id;
		this.prevChapterID = prevChapterID;
		this.requiredLevel = requiredLevel;
		this.unlockPrice = unlockPrice;
		this.length = length;
		this.timelimit = timelimit;
		this.obstacleChance = obstacleChance;
		this.chapterName = chapterName;
		this.missions = missions;
		this.rewards = rewards;
		this.waves = waves;
	}

	public int GetMissionID(int index)
	{
		return missions[index].ID;
	}

	public void GetMissionStatus(out bool first, out bool second, out bool third)
	{
		// Needs at least three missions.
		first = missions[0].completed;
		second = missions[1].completed;
		third = missions[2].completed;
	}

	public DWReward[] GetReward()
	{
		return rewards;
	}

	public bool safeZoneReached()
	{
		return won;
	}

	public bool isLevelLocked()
	{
		// Only the level rule applies here, and a premium unlock bypasses it.
		return !DWChapters.isPremiumUnlocked(ID) && PlayerInfo.Level < requiredLevel;
	}

	public bool isLocked()
	{
		DWChapter prev = DWChapters.GetChapterById(prevChapterID);
		// Locked unless premium-unlocked, when the previous chapter exists and is not won, or when
		// the level is too low.
		return !DWChapters.isPremiumUnlocked(ID) && ((prev != null && !prev.safeZoneReached()) || PlayerInfo.Level < requiredLevel);
	}

	public bool isRewardClaimed()
	{
		return claimed;
	}

	public void setClaimed(bool claimed)
	{
		this.claimed = claimed;
	}

	public void LevelUnlock()
	{
		DWChapters.SetPremiumUnlocked(ID);
		DWChapters.Save();
	}

	public void SetWon()
	{
		won = true;
		// Rewrites the whole list from every chapter's flag, for example "1;2;5".
		SecurePrefs.SetString(WON_PREFS_KEY, string.Join(";", DWChapters.GetAllChapters().Where(ch => ch.won).Select(ch => ch.ID)));
	}

	public static void LoadWon()
	{
		var ids = SecurePrefs.GetString(WON_PREFS_KEY, string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
		foreach (DWChapter chapter in DWChapters.GetAllChapters())
		{
			// Chapters missing from the list are reset to not won.
			chapter.won = ids.Contains(chapter.ID);
		}
	}

	public void UpdateMissions(int coins, int points, int distance, int kills, float time, bool save, bool won)
	{
		bool changed = false;
		foreach (DWMission mission in missions)
		{
			// changed becomes true if any mission completes in this call.
			changed |= mission.Update(coins, kills, time, won);
		}
		// Rewards are granted only once, because claimed then blocks a second grant.
		if (!claimed && missions.All(m => m.completed))
		{
			foreach (DWReward reward in rewards)
			{
				PlayerInfo.Award(reward);
			}
			claimed = true;
			changed = true;
			DWChapters.Save();
		}
		else if (save)
		{
			DWMission.SaveMissions();
		}
		// Player data is saved only when something changed.
		if (changed) PlayerInfo.Save();
	}
}
