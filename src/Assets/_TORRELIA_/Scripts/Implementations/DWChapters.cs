/*
 * A fixed, in-memory table of 56 chapters, each built with its missions, rewards and wave
 * settings, is exposed through lookup helpers. The same static class holds two kinds of player
 * state. Claimed rewards are stored on the chapter objects themselves. Premium unlocks live in a
 * separate set of chapter IDs. Save writes both as semicolon-separated ID lists under two
 * SecurePrefs keys, and Load reads them back into the same table, so Load has to run before any
 * claimed or premium-unlock query can reflect earlier sessions. Each of Save and Load first calls
 * its DWMission counterpart, so mission data is handled in the same pass as chapter data.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Everything here is static, so there is one shared table and one shared premium set for the whole
/// process. All callers see the same DWChapter instances and the same flags. A state change made
/// through one reference is visible through every other lookup in this class.
/// </summary>
public static class DWChapters
{
	/// <summary>
	/// This is the exclusive lower bound of the special-chapter ID range checked by
	/// IsSpecialChapter, so the value 10000 itself is not special. Raising it past 10001 would drop
	/// the first special entries of the table from the range.
	/// </summary>
	private const int SPECIAL_CHAPTERS_MIN_ID = 10000;
	/// <summary>
	/// This is the exclusive upper bound of the special range. With the current table, every ID
	/// below it except the regular stages numbered 1 to 49 and the entry with ID 61441 falls inside
	/// the range, since no table ID is 20000 or higher apart from 61441.
	/// </summary>
	private const int SPECIAL_CHAPTERS_MAX_ID = 20000;
	/// <summary>
	/// This is the SecurePrefs key for the list of chapters whose reward is claimed. Save writes
	/// under it and Load reads under it. Renaming it means Load no longer finds data written under
	/// the old name, and every chapter would load as unclaimed.
	/// </summary>
	private const string claimedPrefsKey = "claimedChapterRewards";
	/// <summary>
	/// This is the SecurePrefs key for the premium-unlocked chapter ID list. Like the claimed key,
	/// it must match between Save and Load, because Load falls back to its default value whenever
	/// nothing is stored under the key.
	/// </summary>
	private const string unlockedPrefsKey = "premiumUnlockedChapters";

	/// <summary>
	/// The test is strict on both sides, so the special range is 10001 to 19999. Traced through the
	/// table: 10001 to 10005 return true, and so do 11000 to 11004, the IDs of STAGE 10, 20, 30, 40
	/// and 50. Regular IDs such as 1 or 49 return false, and so does 61441. The method only looks
	/// at the number, so it also answers for IDs that match no chapter.
	/// </summary>
	public static bool IsSpecialChapter(int ID)
		{
		// Example: for ID 11002, both 11002 > 10000 and 11002 < 20000 hold, so the result is true.
		// For ID 10000 the first comparison fails, so the result is false.
		return ID>SPECIAL_CHAPTERS_MIN_ID && ID<SPECIAL_CHAPTERS_MAX_ID;
		}

	/// <summary>
	/// The order of this array matters. GetLastUnlocked walks it by index, and Save writes claimed
	/// IDs in this order. Index 0 holds ID 61441, indices 1 to 5 hold IDs 10001 to 10005, and
	/// indices 6 to 55 hold STAGE 01 to STAGE 50. Each regular stage after STAGE 01 passes as its
	/// second argument the ID of the entry just before it. For example, STAGE 11 (ID 11) passes
	/// 11000, the ID of STAGE 10. The regular stages' missions carry IDs 1 to 150 in table order,
	/// three per stage. Chapter IDs must stay unique, because both lookups by ID take the first
	/// match.
	/// </summary>
	private static readonly DWChapter[] chapters = new DWChapter[]
	{
		new DWChapter(61441,-1,-1,-1,"Game",-1,8*60,-1,0,string.Empty,
			new DWMission[]
			{
				new DWMission(61441,MissionType.Kills,1,2,0),
				new DWMission(61441,MissionType.TimeMin,0,0,0),
				new DWMission(61441,MissionType.TimeBelow,8*60,1,0),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsNormal,100),
				new DWReward(RewardType.Skulls,1),
			},
			new WaveParams[]
			{
			new WaveParams(0.5f,1,20,0,0),
			}),

		new DWChapter(10001,-1,-1,-1,"Game",29,16*60f+40,-1,0,"FIRE STAGE",
			new DWMission[]
			{
				new DWMission(10001,MissionType.Kills,500,2,5000),
				new DWMission(10002,MissionType.KillsTotalChapter,20000,3,5000),
				new DWMission(10003,MissionType.CoinsTotalChapter,10000,4,5000),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,150000),
				new DWReward(RewardType.Skulls,2000),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 1.9F, 50, 4, 0),
				new WaveParams(0.5F, 1.7F, 60, 4, 0),
				new WaveParams(1, 1, 30, 4, 1),
				new WaveParams(0.8F, 1.8F, 50, 4, 1),
				new WaveParams(0.5F, 1, 50, 4, 2),
				new WaveParams(0.5F, 1.7F, 60, 6, 2),
				new WaveParams(1, 1, 30, 4, 3),
				new WaveParams(0.8F, 1.8F, 50, 4, 3),
				new WaveParams(0.5F, 1, 50, 4, 3),
				new WaveParams(0.5F, 1.9F, 50, 4, 4),
				new WaveParams(0.5F, 1.7F, 60, 6, 4),
				new WaveParams(1, 1, 30, 4, 4),
				new WaveParams(0.8F, 1.8F, 50, 4, 5),
				new WaveParams(0.5F, 1, 50, 4, 5),
				new WaveParams(0.5F, 1.7F, 60, 4, 5),
				new WaveParams(1, 1, 30, 4, 5),
				new WaveParams(0.8F, 1.8F, 50, 6, 5),
				new WaveParams(0.5F, 1, 50, 4, 5),
			}),
		new DWChapter(10002,-1,-1,-1,"Game",27,16*60f+40,-1,0,"FARM STAGE",
			new DWMission[]
			{
				new DWMission(10004,MissionType.Kills,500,2,5000),
				new DWMission(10005,MissionType.KillsTotalChapter,50000,3,5000),
				new DWMission(10006,MissionType.CoinsTotalChapter,10000,4,5000),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,100000),
				new DWReward(RewardType.Skulls,1500),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 1.9F, 50, 0, 0),
				new WaveParams(0.5F, 1.7F, 60, 0, 0),
				new WaveParams(1, 1, 30, 0, 1),
				new WaveParams(0.8F, 0.8F, 50, 0, 1),
				new WaveParams(0.5F, 1, 50, 0, 2),
				new WaveParams(0.5F, 1.7F, 60, 0, 2),
				new WaveParams(1, 1, 30, 0, 3),
				new WaveParams(0.8F, 0.8F, 50, 0, 3),
				new WaveParams(0.5F, 1, 50, 0, 3),
				new WaveParams(0.5F, 1.9F, 50, 0, 4),
				new WaveParams(0.5F, 1.7F, 60, 0, 4),
				new WaveParams(1, 1, 30, 0, 4),
				new WaveParams(0.8F, 0.8F, 50, 0, 5),
				new WaveParams(0.5F, 1, 50, 0, 5),
				new WaveParams(0.5F, 1.7F, 60, 0, 5),
				new WaveParams(1, 1, 30, 0, 5),
				new WaveParams(0.8F, 1.8F, 50, 0, 5),
				new WaveParams(0.5F, 1, 50, 0, 5),
			}),
		new DWChapter(10003,-1,-1,-1,"Game",20,16*60f+40,-1,0,"HEROIC STAGE",
			new DWMission[]
			{
				new DWMission(10007,MissionType.Kills,500,2,5000),
				new DWMission(10008,MissionType.KillsTotalChapter,100000,3,5000),
				new DWMission(10009,MissionType.CoinsTotalChapter,100000,4,5000),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,500000),
				new DWReward(RewardType.Skulls,3000),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 0.9F, 30, 6, 5),
				new WaveParams(0.5F, 0.7F, 30, 0, 5),
				new WaveParams(1, 1, 30, 4, 5),
				new WaveParams(0.8F, 0.8F, 40, 3, 5),
				new WaveParams(0.5F, 1, 50, 2, 5),
				new WaveParams(0.5F, 0.7F, 30, 1, 5),
				new WaveParams(1, 1, 30, 6, 5),
				new WaveParams(0.8F, 0.8F, 30, 6, 5),
				new WaveParams(0.5F, 1, 50, 0, 5),
				new WaveParams(0.5F, 0.9F, 40, 3, 5),
				new WaveParams(0.5F, 0.7F, 30, 6, 5),
				new WaveParams(1, 1, 1, 5, 5),
				new WaveParams(0.8F, 0.8F, 30, 6, 5),
				new WaveParams(0.5F, 1, 50, 0, 5),
				new WaveParams(0.5F, 0.7F, 30, 2, 5),
				new WaveParams(1, 1, 30, 4, 5),
				new WaveParams(0.8F, 0.8F, 50, 4, 5),
				new WaveParams(0.5F, 1, 50, 6, 5),
			}),
		new DWChapter(10004,-1,-1,-1,"Game",27,16*60f+40,-1,0,"DOG STAGE",
			new DWMission[]
			{
				new DWMission(10010,MissionType.Kills,500,2,5000),
				new DWMission(10011,MissionType.KillsTotalChapter,5000,3,5000),
				new DWMission(10012,MissionType.CoinsTotalChapter,10000,4,5000),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,50000),
				new DWReward(RewardType.Skulls,1000),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 2, 50, 6, 0),
				new WaveParams(0.5F, 1.7F, 60, 6, 0),
				new WaveParams(1, 1, 30, 0, 1),
				new WaveParams(0.8F, 0.8F, 50, 6, 1),
				new WaveParams(0.5F, 1, 50, 0, 2),
				new WaveParams(0.5F, 1.7F, 60, 6, 2),
				new WaveParams(1, 1, 30, 6, 3),
				new WaveParams(0.8F, 0.8F, 50, 6, 3),
				new WaveParams(0.5F, 1, 50, 6, 3),
				new WaveParams(0.5F, 1.9F, 50, 0, 4),
				new WaveParams(0.5F, 1.7F, 60, 6, 4),
				new WaveParams(1, 1, 30, 6, 4),
				new WaveParams(0.8F, 0.8F, 50, 6, 5),
				new WaveParams(0.5F, 1, 50, 6, 5),
				new WaveParams(0.5F, 1.7F, 60, 0, 5),
				new WaveParams(1, 1, 30, 6, 5),
				new WaveParams(0.8F, 0.8F, 50, 6, 5),
				new WaveParams(0.5F, 1, 50, 6, 5),
			}),
		new DWChapter(10005,-1,-1,-1,"Game",29,16*60f+40,-1,0,"BOSS PREMIUM STAGE",
			new DWMission[]
			{
				new DWMission(10013,MissionType.Kills,500,2,5000),
				new DWMission(10014,MissionType.KillsTotalChapter,50000,3,5000),
				new DWMission(10015,MissionType.CoinsTotalChapter,50000,4,5000),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,250000),
				new DWReward(RewardType.Skulls,2500),
			},
			new WaveParams[]{
				new WaveParams(0.8F, 2, 50, 6, 0),
				new WaveParams(0.8F, 1.5F, 60, 0, 0),
				new WaveParams(1, 1, 30, 0, 1),
				new WaveParams(0.8F, 2, 50, 4, 1),
				new WaveParams(0.8F, 1, 50, 0, 2),
				new WaveParams(0.8F, 1.7F, 60, 0, 2),
				new WaveParams(1, 1, 30, 0, 3),
				new WaveParams(0.8F, 1.8F, 50, 0, 3),
				new WaveParams(0.8F, 1, 50, 6, 3),
				new WaveParams(0.8F, 1.9F, 50, 4, 4),
				new WaveParams(0.8F, 1.7F, 60, 0, 4),
				new WaveParams(1, 1, 30, 6, 4),
				new WaveParams(0.8F, 0.8F, 50, 4, 5),
				new WaveParams(0.8F, 1, 50, 2, 5),
				new WaveParams(0.8F, 1.7F, 60, 0, 5),
				new WaveParams(1, 1, 30, 6, 5),
				new WaveParams(0.8F, 1.8F, 50, 6, 5),
				new WaveParams(1, 1, 1, 5, 5),
			}),
		new DWChapter(1,-1,0,500,"Game",6,5*60f,9999,0,"STAGE 01",
			new DWMission[]
			{
				new DWMission(1,MissionType.TimeMin,30,0,50),
				new DWMission(2,MissionType.Kills,10,2,50),
				new DWMission(3,MissionType.KillsTotalChapter,10,3,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,500),
				new DWReward(RewardType.Grenade,1),
			},
			new WaveParams[]{
				new WaveParams(3, 3, 10, 1, 0),
				new WaveParams(2, 3, 10, 1, 0),
				new WaveParams(2, 2, 15, 2, 0),
			}),
		new DWChapter(2,1,0,500,"Game",8,2.0f*60f+20,9999,0,"STAGE 02",
			new DWMission[]
			{
				new DWMission(4,MissionType.TimeMin,30,0,50),
				new DWMission(5,MissionType.Coins,100,4,50),
				new DWMission(6,MissionType.Kills,30,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,20),
				new DWReward(RewardType.FastReload,1),
			},
			new WaveParams[]{
				new WaveParams(1, 2, 30, 1, 0),
				new WaveParams(1, 2, 30, 2, 0),
				new WaveParams(1, 1, 45, 1, 0),
			}),
		new DWChapter(3,2,2,500,"Game",10,4.0f*60f+20,9999,0,"STAGE 03",
			new DWMission[]
			{
				new DWMission(7,MissionType.TimeMin,80,0,50),
				new DWMission(8,MissionType.CoinsTotalChapter,65,4,50),
				new DWMission(9,MissionType.Kills,40,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,20),
				new DWReward(RewardType.Grenade,1),
			},
			new WaveParams[]{
				new WaveParams(2, 2, 25, 2, 0),
				new WaveParams(1, 2, 25, 1, 0),
				new WaveParams(1, 2, 25, 1, 0),
				new WaveParams(1, 1, 25, 2, 0),
			}),
		new DWChapter(4,3,3,500,"Game",10,3.0f*60f+20,9999,0,"STAGE 04",
			new DWMission[]
			{
				new DWMission(10,MissionType.TimeMin,60,0,50),
				new DWMission(11,MissionType.KillsTotalChapter,50,3,50),
				new DWMission(12,MissionType.Kills,70,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,20),
				new DWReward(RewardType.Grenade,1),
			},
			new WaveParams[]{
				new WaveParams(2, 2, 30, 1, 0),
				new WaveParams(1, 1, 20, 4, 0),
				new WaveParams(1, 1, 20, 4, 0),
				new WaveParams(0.5F, 1, 20, 1, 0),
			}),
		new DWChapter(5,4,3,500,"Game",10,3.0f*60f,9999,0,"STAGE 05",
			new DWMission[]
			{
				new DWMission(13,MissionType.TimeMin,50,0,50),
				new DWMission(14,MissionType.Coins,120,4,50),
				new DWMission(15,MissionType.Kills,90,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,10),
				new DWReward(RewardType.Coins,2500),
			},
			new WaveParams[]{
				new WaveParams(2, 2, 30, 0, 0),
				new WaveParams(1, 1, 40, 2, 0),
				new WaveParams(0.5F, 1, 20, 1, 0),
				new WaveParams(2, 2, 40, 4, 0),
			}),
		new DWChapter(6,5,4,500,"Game",9,2.0f*60f+40,9999,0,"STAGE 06",
			new DWMission[]
			{
				new DWMission(16,MissionType.CoinsTotalChapter,400,4,50),
				new DWMission(17,MissionType.KillsTotalChapter,400,3,50),
				new DWMission(18,MissionType.Kills,80,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,50),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(1, 1, 35, 0, 0),
				new WaveParams(0.5F, 0.7F, 50, 1, 0),
				new WaveParams(2, 2, 45, 4, 0),
			}),
		new DWChapter(7,6,4,500,"Game",9,2.0f*60f+40,9999,0,"STAGE 07",
			new DWMission[]
			{
				new DWMission(19,MissionType.TimeBelow,150,1,50),
				new DWMission(20,MissionType.KillsTotalChapter,500,3,50),
				new DWMission(21,MissionType.Kills,100,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,500),
				new DWReward(RewardType.BulletsPiercing,500),
			},
			new WaveParams[]{
				new WaveParams(1, 1, 85, 3, 0),
				new WaveParams(1, 0.3F, 65, 2, 0),
				new WaveParams(1, 1, 80, 1, 0),
			}),
		new DWChapter(8,7,4,500,"Game",9,2.0f*60f+40,9999,0,"STAGE 08",
			new DWMission[]
			{
				new DWMission(22,MissionType.TimeMin,100,0,50),
				new DWMission(23,MissionType.Coins,250,5,50),
				new DWMission(24,MissionType.Kills,120,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,10),
				new DWReward(RewardType.FastReload,4),
			},
			new WaveParams[]{
				new WaveParams(1, 2, 15, 0, 0),
				new WaveParams(1, 1, 85, 3, 0),
				new WaveParams(2, 1, 55, 2, 1),
			}),
		new DWChapter(9,8,5,500,"Game",10,2.0f*60+20,9999,0,"STAGE 09",
			new DWMission[]
			{
				new DWMission(25,MissionType.Coins,300,5,50),
				new DWMission(26,MissionType.KillsTotalChapter,500,3,50),
				new DWMission(27,MissionType.Kills,120,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsNormal,1000),
				new DWReward(RewardType.Grenade,20),
			},
			new WaveParams[]{
				new WaveParams(1, 1, 60, 0, 0),
				new WaveParams(1, 1, 60, 4, 1),
				new WaveParams(1, 1, 60, 3, 0),
			}),
		new DWChapter(11000,9,5,1000,"Game",11,3.0f*60+20,9999,0.1f,"STAGE 10",
			new DWMission[]
			{
				new DWMission(28,MissionType.CoinsTotalChapter,5000,4,50),
				new DWMission(29,MissionType.KillsTotalChapter,1000,3,50),
				new DWMission(30,MissionType.Kills,90,2,50),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,5000),
				new DWReward(RewardType.Skulls,200),
			},
			new WaveParams[]{
				new WaveParams(2, 2, 25, 10, 1),
				new WaveParams(1, 1, 45, 1, 1),
				new WaveParams(0.3F, 0.8F, 85, 6, 1),
				new WaveParams(2, 1, 45, 2, 1),
				new WaveParams(2, 1, 20, 9, 1),
				new WaveParams(2, 2, 25, 9, 1),
			}),
			
		new DWChapter(11,11000,5,1000,"Game",12,3.0f*60+20,9999,0.2f,"STAGE 11",
			new DWMission[]
			{
				new DWMission(31,MissionType.CoinsTotalChapter,1500,4,100),
				new DWMission(32,MissionType.KillsTotalChapter,300,3,100),
				new DWMission(33,MissionType.Kills,160,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,500),
				new DWReward(RewardType.Skulls,25),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 1.5F, 20, 9, 1),
				new WaveParams(2, 2, 50, 1, 1),
				new WaveParams(0.5f, 1.3F, 90, 3, 1),
				new WaveParams(2, 2, 50, 2, 1),
				new WaveParams(0.5f, 1.3F, 45, 9, 1),
			}),
			
		new DWChapter(12,11,2,1000,"Game",18,4.0f*60,9999,0.1f,"STAGE 12",
			new DWMission[]
			{
				new DWMission(34,MissionType.TimeBelow,200,1,100),
				new DWMission(35,MissionType.KillsTotalChapter,750,3,100),
				new DWMission(36,MissionType.Kills,130,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,500),
				new DWReward(RewardType.Grenade,5),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 0.8F, 40, 0, 1),
				new WaveParams(2, 2, 50, 1, 1),
				new WaveParams(1, 1, 60, 3, 1),
				new WaveParams(1.5F, 1.5F, 60, 0, 1),
				new WaveParams(2, 2, 80, 1, 1),
				new WaveParams(1.5F, 1.3F, 60, 3, 1),
			}),
		new DWChapter(13,12,2,1000,"Game",19,4.0f*60,9999,0.1f,"STAGE 13",
			new DWMission[]
			{
				new DWMission(37,MissionType.CoinsTotalChapter,1500,4,100),
				new DWMission(38,MissionType.KillsTotalChapter,1000,3,100),
				new DWMission(39,MissionType.TimeBelow,200,1,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,1000),
				new DWReward(RewardType.BulletsNormal,2000),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 0.8F, 50, 0, 1),
				new WaveParams(2, 2, 50, 1, 1),
				new WaveParams(1, 1, 60, 3, 1),
				new WaveParams(1.5F, 1.5F, 60, 0, 1),
				new WaveParams(2, 2, 80, 1, 1),
				new WaveParams(0.5f, 0.8F, 50, 0, 1),
				new WaveParams(1.5F, 1.3F, 60, 3, 1),
			}),
		new DWChapter(14,13,2,1000,"Game",16,4.0f*60f,9999,0.4f,"STAGE 14",
			new DWMission[]
			{
				new DWMission(40,MissionType.TimeMin,220,0,100),
				new DWMission(41,MissionType.KillsTotalChapter,1500,3,100),
				new DWMission(42,MissionType.Kills,250,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,100),
				new DWReward(RewardType.Coins,5000),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 0.7F, 60, 0, 1),
				new WaveParams(2, 2, 50, 10, 1),
				new WaveParams(1, 1, 60, 3, 1),
				new WaveParams(1.5F, 1.5F, 60, 0, 1),
				new WaveParams(1, 1, 60, 1, 1),
				new WaveParams(1, 1, 60, 1, 1),
				new WaveParams(1.5F, 1.3F, 60, 3, 1),
			}),
		new DWChapter(15,14,2,1000,"Game",15,3.0f*60f+40,9999,0.2f,"STAGE 15",
			new DWMission[]
			{
				new DWMission(43,MissionType.TimeMin,200,0,100),
				new DWMission(44,MissionType.KillsTotalChapter,1500,3,100),
				new DWMission(45,MissionType.Kills,190,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,10),
				new DWReward(RewardType.Coins,3500),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 1.5F, 25, 0, 0),
				new WaveParams(0.5f, 1, 50, 1, 1),
				new WaveParams(0.5F, 1.3F, 50, 2, 0),
				new WaveParams(0.5F, 1.5F, 60, 6, 0),
				new WaveParams(2, 2, 60, 1, 1),
				new WaveParams(1.5F, 1.3F, 60, 3, 1),
				new WaveParams(0.5F, 1.3F, 50, 2, 0),
			}),
		new DWChapter(16,15,2,1000,"Game",15,3.0f*60,9999,0.3f,"STAGE 16",
			new DWMission[]
			{
				new DWMission(46,MissionType.CoinsTotalChapter,1000,4,100),
				new DWMission(47,MissionType.KillsTotalChapter,500,3,100),
				new DWMission(48,MissionType.Kills,150,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,1000),
				new DWReward(RewardType.Defibrilator,5),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 1, 50, 1, 1),
				new WaveParams(0.5f, 1, 60, 3, 1),
				new WaveParams(1, 3, 20, 6, 1),
				new WaveParams(1, 1, 50, 0, 2),
				new WaveParams(0.5f, 1, 50, 1, 1),
				new WaveParams(0.5f, 1, 60, 4, 1),
				new WaveParams(0.5f, 1, 60, 6, 1),
				new WaveParams(0.5f, 1, 60, 4, 1),
				new WaveParams(0.5f, 1, 60, 4, 1),
			}),
		new DWChapter(17,16,2,1000,"Game",14,3.5f*60,9999,0.2f,"STAGE 17",
			new DWMission[]
			{
				new DWMission(49,MissionType.TimeMin,180,0,100),
				new DWMission(50,MissionType.KillsTotalChapter,1000,3,100),
				new DWMission(51,MissionType.Kills,180,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsNormal,5000),
				new DWReward(RewardType.Grenade,5),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 0.9F, 50, 3, 2),
				new WaveParams(0.5f, 0.7F, 60, 1, 1),
				new WaveParams(1, 1, 30, 2, 1),
				new WaveParams(0.8F, 0.8F, 50, 2, 2),
				new WaveParams(0.5f, 1, 50, 1, 1),
				new WaveParams(0.8F, 0.8F, 50, 2, 2),
				new WaveParams(0.5f, 1, 50, 1, 1),
				new WaveParams(0.5f, 1, 50, 1, 1),
				new WaveParams(0.5f, 1, 80, 0, 2),
			}),
		new DWChapter(18,17,2,1000,"Game",9,2.5f*60,9999,0,"STAGE 18",
			new DWMission[]
			{
				new DWMission(52,MissionType.TimeMin,120,0,100),
				new DWMission(53,MissionType.KillsTotalChapter,1500,3,100),
				new DWMission(54,MissionType.Kills,160,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,20),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 1.5F, 50, 0, 2),
				new WaveParams(1, 1, 50, 0, 1),
				new WaveParams(0.5F, 1.5F, 50, 0, 2),
				new WaveParams(0.5F, 1.3F, 45, 6, 2),
				new WaveParams(0.5F, 1.3F, 45, 6, 2),
			}),
		new DWChapter(19,18,2,1000,"Game",14,3.0f*60f+20,9999,0,"STAGE 19",
			new DWMission[]
			{
				new DWMission(55,MissionType.TimeMin,180,0,100),
				new DWMission(56,MissionType.KillsTotalChapter,2500,3,100),
				new DWMission(57,MissionType.Kills,200,2,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsNormal,2000),
				new DWReward(RewardType.BulletsExplo,1000),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 0.9F, 50, 0, 2),
				new WaveParams(0.5f, 0.7F, 60, 0, 2),
				new WaveParams(1, 1, 30, 2, 1),
				new WaveParams(0.8F, 0.8F, 50, 6, 2),
				new WaveParams(0.5f, 1, 50, 0, 1),
				new WaveParams(0.5f, 0.7F, 60, 1, 2),
				new WaveParams(1, 1, 30, 7, 1),
				new WaveParams(0.8F, 0.8F, 50, 2, 2),
				new WaveParams(0.5f, 1, 50, 4, 1),
				new WaveParams(0.8F, 0.8F, 50, 6, 2),
				new WaveParams(0.8f, 0.8F, 50, 6, 2),
			}),
		new DWChapter(11001,19,2,2000,"Game",12,3.0f*60f+20,9999,1,"STAGE 20",
			new DWMission[]
			{
				new DWMission(58,MissionType.Kills,150,2,100),
				new DWMission(59,MissionType.KillsTotalChapter,2000,3,100),
				new DWMission(60,MissionType.TimeBelow,170,1,100),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,400),
				new DWReward(RewardType.Coins,20000),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 1.5F, 60, 6, 2),
				new WaveParams(0.5f, 0.9F, 50, 9, 2),
				new WaveParams(0.5f, 1.3F, 45, 3, 2),
				new WaveParams(0.5f, 1.5f, 80, 0, 2),
				new WaveParams(0.5f, 0.9F, 50, 1, 2),
				new WaveParams(0.5f, 0.9F, 50, 6, 2),
				new WaveParams(1, 1, 1, 5, 1),
				new WaveParams(0.5f, 0.9F, 50, 0, 2),
			}),
		new DWChapter(21,11001,2,2000,"Game",15,3.0f*60f+10,9999,1,"STAGE 21",
			new DWMission[]
			{
				new DWMission(61,MissionType.CoinsTotalChapter,4500,4,150),
				new DWMission(62,MissionType.KillsTotalChapter,1000,3,150),
				new DWMission(63,MissionType.Kills,350,2,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,5000),
				new DWReward(RewardType.Grenade,5),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 0.9F, 50, 0, 2),
				new WaveParams(0.9f, 1.5F, 60, 0, 2),
				new WaveParams(1, 1, 30, 2, 2),
				new WaveParams(0.6F, 0.6F, 50, 6, 2),
				new WaveParams(1, 1, 50, 0, 2),
				new WaveParams(1, 1, 60, 1, 2),
				new WaveParams(1, 1, 30, 2, 2),
				new WaveParams(0.7F, 0.8F, 50, 2, 2),
				new WaveParams(0.5f, 1, 50, 4, 2),
			}),
		new DWChapter(22,21,2,2000,"Game",13,3.0f*60,9999,1,"STAGE 22",
			new DWMission[]
			{
				new DWMission(64,MissionType.TimeMin,170,0,150),
				new DWMission(65,MissionType.KillsTotalChapter,1500,3,150),
				new DWMission(66,MissionType.Coins,1000,5,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsNormal,3000),
				new DWReward(RewardType.Coins,2500),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 0.9F, 20, 10, 2),
				new WaveParams(0.9f, 1.5F, 40, 6, 2),
				new WaveParams(1, 1, 30, 2, 3),
				new WaveParams(0.6F, 0.6F, 60, 6, 2),
				new WaveParams(1, 1, 10, 3, 2),
				new WaveParams(1, 1, 10, 8, 2),
				new WaveParams(1, 1, 10, 6, 2),
				new WaveParams(0.7F, 0.8F, 60, 2, 3),
				new WaveParams(0.5f, 1, 50, 4, 2),
			}),
		new DWChapter(23,22,2,2000,"Game",14,4.0f*60+20,9999,0.0f,"STAGE 23",
			new DWMission[]
			{
				new DWMission(67,MissionType.TimeBelow,240,1,150),
				new DWMission(68,MissionType.KillsTotalChapter,2000,3,150),
				new DWMission(69,MissionType.Kills,250,2,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,30),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 0.9F, 20, 2, 3),
				new WaveParams(0.5f, 0.9F, 40, 6, 2),
				new WaveParams(0.5f, 0.9F, 30, 2, 3),
				new WaveParams(0.5f, 0.9F, 60, 6, 2),
				new WaveParams(0.5f, 0.9F, 10, 2, 2),
				new WaveParams(0.5f, 0.9F, 10, 9, 2),
				new WaveParams(0.5f, 0.9F, 10, 2, 2),
				new WaveParams(0.5f, 0.9F, 60, 6, 2),
				new WaveParams(0.5f, 0.9F, 10, 9, 2),
				new WaveParams(0.5f, 0.9F, 10, 2, 2),
				new WaveParams(0.5f, 0.9F, 60, 6, 2),
				new WaveParams(0.5f, 0.9F, 50, 2, 2),
			}),
		new DWChapter(24,23,2,2000,"Game",16,3.0f*60+40,9999,1,"STAGE 24",
			new DWMission[]
			{
				new DWMission(70,MissionType.TimeMin,200,0,150),
				new DWMission(71,MissionType.KillsTotalChapter,2500,3,150),
				new DWMission(72,MissionType.Kills,350,2,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,100),
				new DWReward(RewardType.BulletsNormal,2500),
			},
			new WaveParams[]{
				new WaveParams(0.5f, 0.9F, 60, 6, 3),
				new WaveParams(0.9f, 1, 40, 6, 2),
				new WaveParams(1, 1, 30, 7, 3),
				new WaveParams(0.6F, 0.6F, 60, 2, 2),
				new WaveParams(1, 1, 50, 2, 2),
				new WaveParams(1, 1, 50, 1, 2),
				new WaveParams(1, 1, 50, 4, 2),
				new WaveParams(0.7F, 0.8F, 60, 4, 3),
				new WaveParams(0.5f, 1, 50, 4, 3),
			}),
		new DWChapter(25,24,2,2000,"Game",15,3.0F*60,9999,1,"STAGE 25",
			new DWMission[]
			{
				new DWMission(73,MissionType.TimeMin,160,0,150),
				new DWMission(74,MissionType.Coins,1500,5,150),
				new DWMission(75,MissionType.CoinsTotalChapter,5000,4,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,2000),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(1, 1.8f, 80, 3, 3),
				new WaveParams(1, 1.8f, 80, 6, 2),
				new WaveParams(1, 1.8f, 80, 6, 2),
				new WaveParams(1, 1.8f, 80, 3, 3),
				new WaveParams(1, 1.8f, 80, 3, 3),
			}),
		new DWChapter(26,25,2,2000,"Game",15,3.0F*60,9999,1,"STAGE 26",
			new DWMission[]
			{
				new DWMission(76,MissionType.TimeBelow,170,1,150),
				new DWMission(77,MissionType.KillsTotalChapter,2500,3,150),
				new DWMission(78,MissionType.Kills,350,2,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,50),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 0.8F, 30, 0, 2),
				new WaveParams(0.7F, 0.8F, 20, 8, 2),
				new WaveParams(0.7F, 0.7F, 45, 3, 2),
				new WaveParams(0.7F, 0.7F, 40, 0, 2),
				new WaveParams(0.7F, 0.9F, 40, 1, 2),
				new WaveParams(0.7F, 0.8F, 20, 8, 2),
				new WaveParams(0.7F, 0.7F, 45, 3, 2),
				new WaveParams(0.7F, 0.7F, 40, 0, 2),
				new WaveParams(0.7F, 0.9F, 40, 1, 2),
				new WaveParams(0.7F, 0.7F, 35, 6, 2),
				new WaveParams(0.7F, 0.9F, 35, 3, 2),
			}),
		new DWChapter(27,26,2,2000,"Game",15,4.0F*60,9999,1,"STAGE 27",
			new DWMission[]
			{
				new DWMission(79,MissionType.TimeMin,220,0,150),
				new DWMission(80,MissionType.Coins,2500,5,150),
				new DWMission(81,MissionType.Kills,400,2,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Defibrilator,3),
				new DWReward(RewardType.Coins,4000),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.0F, 30, 0, 2),
				new WaveParams(0.7F, 1.0F, 30, 1, 3),
				new WaveParams(0.7F, 1.0F, 45, 3, 2),
				new WaveParams(2F, 1.0F, 40, 0, 2),
				new WaveParams(2F, 1.0F, 40, 1, 2),
				new WaveParams(0.7F, 1.0F, 35, 6, 2),
				new WaveParams(0.7F, 1.0F, 35, 3, 2),
				new WaveParams(2F, 1.0F, 40, 0, 2),
				new WaveParams(2F, 1.0F, 40, 1, 2),
				new WaveParams(0.7F, 1.0F, 35, 6, 2),
				new WaveParams(0.7F, 1.0F, 35, 3, 2),
				new WaveParams(0.7F, 1.0F, 20, 9, 3),
				new WaveParams(0.7F, 1.0F, 35, 3, 3),
			}),
		new DWChapter(28,27,2,2000,"Game",17,4.0f*60+40,9999,0.5f,"STAGE 28",
			new DWMission[]
			{
				new DWMission(82,MissionType.TimeMin,240,0,150),
				new DWMission(83,MissionType.KillsTotalChapter,2000,3,150),
				new DWMission(84,MissionType.Kills,150,2,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,25),
				new DWReward(RewardType.Grenade,5),
			},
			new WaveParams[]{
				new WaveParams(0.7f, 1.0F, 30, 1, 3),
				new WaveParams(0.7f, 1.0F, 20, 10, 2),
				new WaveParams(0.7F, 1.0F, 45, 1, 2),
				new WaveParams(2F, 1.0F, 40, 6, 3),
				new WaveParams(2F, 1.0F, 40, 6, 3),
				new WaveParams(0.7F, 1.0F, 35, 6, 3),
				new WaveParams(0.7F, 1.0F, 35, 3, 3),
				new WaveParams(0.7F, 1.0F, 45, 1, 2),
				new WaveParams(2F, 1.0F, 40, 6, 3),
				new WaveParams(2F, 1.0F, 40, 9, 3),
				new WaveParams(0.7F, 1.0F, 45, 1, 2),
				new WaveParams(2F, 1.0F, 40, 6, 3),
				new WaveParams(2F, 1.0F, 40, 9, 3),
				new WaveParams(0.7f, 1.0F, 35, 9, 3),
				new WaveParams(0.7f, 1.0F, 35, 9, 3),
				new WaveParams(0.7f, 1.0F, 20, 9, 2),
				new WaveParams(0.7f, 1.0F, 35, 3, 2),
			}),
		new DWChapter(29,28,2,2000,"Game",18,5.0F*60,9999,0.5f,"STAGE 29",
			new DWMission[]
			{
				new DWMission(85,MissionType.TimeBelow,250,1,150),
				new DWMission(86,MissionType.KillsTotalChapter,1000,3,150),
				new DWMission(87,MissionType.Kills,500,2,150),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Defibrilator,5),
				new DWReward(RewardType.BulletsExplo,2000),
			},
			new WaveParams[]{
				new WaveParams(0.7f, 1.5F, 50, 1, 2),
				new WaveParams(0.7f, 1.5F, 50, 2, 2),
				new WaveParams(0.7F, 1.0F, 50, 3, 2),
				new WaveParams(0.7f, 1.0F, 50, 4, 2),
				new WaveParams(0.7F, 1.5F, 50, 6, 2),
				new WaveParams(0.7F, 1.5F, 50, 0, 2),
				new WaveParams(0.7f, 1.5F, 50, 1, 2),
				new WaveParams(0.7f, 1.5F, 50, 4, 2),
				new WaveParams(0.7f, 1.0F, 50, 0, 2),
				new WaveParams(0.7f, 1.0F, 50, 6, 2),
				new WaveParams(0.7f, 1.5F, 50, 6, 2),
				new WaveParams(0.7f, 1.5F, 50, 6, 2),
			}),
		new DWChapter(11002,29,2,2000,"Game",15,3.5f*60,9999,1,"STAGE 30",
			new DWMission[]
			{
				new DWMission(88,MissionType.TimeMin,200,0,500),
				new DWMission(89,MissionType.KillsTotalChapter,4000,3,500),
				new DWMission(90,MissionType.Kills,400,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,25000),
				new DWReward(RewardType.Skulls,1000),
			},
			new WaveParams[]{
				new WaveParams(0.7f, 1.0F, 50, 6, 3),
				new WaveParams(0.7f, 1.0F, 20, 9, 3),
				new WaveParams(0.7f, 1.0F, 50, 3, 3),
				new WaveParams(0.7f, 1.0F, 50, 4, 3),
				new WaveParams(0.7F, 1.0F, 50, 6, 3),
				new WaveParams(0.7f, 1.0F, 50, 0, 3),
				new WaveParams(0.7F, 1.0F, 50, 1, 3),
				new WaveParams(0.7f, 1.0F, 50, 4, 3),
				new WaveParams(0.7f, 1.0F, 50, 0, 3),
				new WaveParams(0.7f, 1.0F, 50, 6, 3),
				new WaveParams(0.7f, 1.0F, 20, 10, 3),
				new WaveParams(0.7f, 1.0F, 50, 3, 3),
			}),
		new DWChapter(31,11002,2,3000,"Game",12,2.0f*60+50,9999,1,"STAGE 31",
			new DWMission[]
			{
				new DWMission(91,MissionType.TimeBelow,180,1,500),
				new DWMission(92,MissionType.CoinsTotalChapter,6500,4,500),
				new DWMission(93,MissionType.Kills,300,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,8000),
				new DWReward(RewardType.BulletsNormal,2000),
			},
			new WaveParams[]{
				new WaveParams(0.7f, 1.5F, 50, 6, 3),
				new WaveParams(0.7f, 2F, 50, 2, 3),
				new WaveParams(0.7f, 0.7F, 50, 3, 3),
				new WaveParams(0.7F, 0.7F, 50, 4, 4),
				new WaveParams(0.7f, 1.0F, 50, 6, 3),
				new WaveParams(0.7f, 0.7F, 50, 0, 3),
				new WaveParams(0.7f, 0.7F, 50, 1, 3),
				new WaveParams(0.7f, 1.0F, 50, 4, 3),
			}),
		new DWChapter(32,31,2,3000,"Game",12,3.0f*60+10,9999,1,"STAGE 32",
			new DWMission[]
			{
				new DWMission(94,MissionType.Coins,3000,5,500),
				new DWMission(95,MissionType.KillsTotalChapter,2000,3,500),
				new DWMission(96,MissionType.TimeMin,170,0,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsExplo,1000),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 50, 6, 3),
				new WaveParams(0.7f, 1.5F, 50, 2, 3),
				new WaveParams(0.7F, 1.5F, 50, 3, 3),
				new WaveParams(0.7f, 0.7F, 50, 4, 4),
				new WaveParams(0.7f, 0.7F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7F, 1.5F, 50, 1, 3),
				new WaveParams(0.7F, 1.5F, 50, 4, 3),
			}),
		new DWChapter(33,32,2,3000,"Game",12,3*60,9999,0.0f,"STAGE 33",
			new DWMission[]
			{
				new DWMission(97,MissionType.TimeMin,170,0,500),
				new DWMission(98,MissionType.KillsTotalChapter,2000,3,500),
				new DWMission(99,MissionType.Kills,200,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,3500),
				new DWReward(RewardType.BulletsNormal,2000),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 30, 6, 3),
				new WaveParams(0.7f, 1.5F, 20, 7, 3),
				new WaveParams(0.7F, 1.5F, 20, 8, 3),
				new WaveParams(0.7f, 0.7F, 20, 9, 4),
				new WaveParams(0.7f, 0.7F, 40, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7F, 1.5F, 50, 1, 3),
				new WaveParams(0.7F, 1.5F, 50, 4, 3),
			}),
		new DWChapter(34,33,2,3000,"Game",12,3.0f*60,9999,1,"STAGE 34",
			new DWMission[]
			{
				new DWMission(100,MissionType.Coins,4000,5,500),
				new DWMission(101,MissionType.KillsTotalChapter,2500,3,500),
				new DWMission(102,MissionType.Kills,250,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,300),
				new DWReward(RewardType.FastReload,5),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 30, 6, 3),
				new WaveParams(0.7f, 1.5F, 50, 3, 4),
				new WaveParams(0.7F, 1.5F, 20, 8, 3),
				new WaveParams(0.7f, 0.7F, 20, 10, 4),
				new WaveParams(0.7f, 0.7F, 40, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7F, 1.5F, 50, 1, 3),
				new WaveParams(0.7f, 1.5F, 50, 4, 4),
			}),
		new DWChapter(35,34,2,3000,"Game",15,3.0f*60+40,9999,1,"STAGE 35",
			new DWMission[]
			{
				new DWMission(103,MissionType.TimeMin,195,0,500),
				new DWMission(104,MissionType.KillsTotalChapter,3000,3,500),
				new DWMission(105,MissionType.Kills,350,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,500),
				new DWReward(RewardType.Coins,15000),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 30, 6, 3),
				new WaveParams(0.7f, 1.5F, 50, 3, 4),
				new WaveParams(0.7F, 1.5F, 20, 8, 3),
				new WaveParams(0.7f, 0.7F, 20, 10, 4),
				new WaveParams(0.7f, 0.7F, 40, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7F, 1.5F, 50, 1, 3),
				new WaveParams(0.7f, 1.5F, 50, 4, 4),
				new WaveParams(0.7F, 1.5F, 30, 6, 3),
				new WaveParams(0.7f, 1.5F, 50, 3, 4),
				new WaveParams(0.7F, 1.5F, 20, 8, 3),
			}),
		new DWChapter(36,35,2,3000,"Game",24,4.0f*60+40,9999,0.5f,"STAGE 36",
			new DWMission[]
			{
				new DWMission(106,MissionType.TimeMin,260,0,500),
				new DWMission(107,MissionType.KillsTotalChapter,4000,3,500),
				new DWMission(108,MissionType.Kills,600,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsExplo,2500),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(0.7f, 1.5F, 50, 6, 3),
				new WaveParams(0.7f, 1.5F, 50, 1, 3),
				new WaveParams(0.7f, 1.5F, 50, 4, 3),
				new WaveParams(0.7f, 1.5F, 50, 6, 3),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7f, 1.5F, 50, 6, 3),
				new WaveParams(0.7F, 1.5F, 20, 8, 3),
				new WaveParams(0.7f, 0.7F, 20, 10, 4),
				new WaveParams(0.7F, 0.7F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 4),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 4),
				new WaveParams(0.7F, 1.5F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 3, 5),
				new WaveParams(0.7F, 1.5F, 20, 8, 4),
			}),
		new DWChapter(37,36,2,3000,"Game",24,4.5f*60,9999,1,"STAGE 37",
			new DWMission[]
			{
				new DWMission(109,MissionType.CoinsTotalChapter,30000,4,500),
				new DWMission(110,MissionType.KillsTotalChapter,3000,3,500),
				new DWMission(111,MissionType.Coins,5000,5,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,800),
				new DWReward(RewardType.FastReload,10),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 50, 6, 3),
				new WaveParams(0.7F, 1.5F, 50, 1, 3),
				new WaveParams(0.7F, 1.5F, 50, 4, 3),
				new WaveParams(0.7F, 1.5F, 50, 6, 3),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7f, 1.5F, 20, 8, 3),
				new WaveParams(0.7f, 0.7F, 20, 10, 4),
				new WaveParams(0.7F, 0.7F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 4),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 4),
				new WaveParams(0.7f, 1.5F, 50, 6, 4),
				new WaveParams(0.7f, 1.5F, 50, 3, 5),
				new WaveParams(0.7f, 1.5F, 20, 8, 4),
			}),
		new DWChapter(38,37,2,3000,"Game",8,2.0f*60+20,9999,0.0f,"STAGE 38",
			new DWMission[]
			{
				new DWMission(112,MissionType.TimeMin,120,0,500),
				new DWMission(113,MissionType.KillsTotalChapter,550,3,500),
				new DWMission(114,MissionType.Kills,100,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,10000),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 0.9F, 70, 0, 5),
				new WaveParams(0.5F, 0.9F, 20, 10, 5),
				new WaveParams(0.5F, 0.9F, 70, 1, 5),
				new WaveParams(0.5F, 0.9F, 70, 3, 5),
			}),
		new DWChapter(39,38,2,3000,"Game",24,4.0f*60+40,9999,0.0f,"STAGE 39",
			new DWMission[]
			{
				new DWMission(115,MissionType.CoinsTotalChapter,40000,4,500),
				new DWMission(116,MissionType.KillsTotalChapter,2000,3,500),
				new DWMission(117,MissionType.Kills,500,2,500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Defibrilator,10),
				new DWReward(RewardType.FastReload,10),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 3),
				new WaveParams(0.7F, 1.5F, 50, 6, 3),
				new WaveParams(0.7F, 1.5F, 50, 0, 3),
				new WaveParams(0.7F, 1.5F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 20, 8, 4),
				new WaveParams(0.7F, 0.7F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 4),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 4),
				new WaveParams(0.7F, 1.5F, 50, 3, 5),
				new WaveParams(0.7F, 1.5F, 20, 8, 4),
			}),
		new DWChapter(11003,39,2,4000,"Game",24,4.0f*60+40,9999,1,"STAGE 40",
			new DWMission[]
			{
				new DWMission(118,MissionType.Coins,10000,5,2000),
				new DWMission(119,MissionType.KillsTotalChapter,5000,3,2000),
				new DWMission(120,MissionType.Kills,500,2,2000),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,5000),
				new DWReward(RewardType.Coins,150000),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7f, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
				new WaveParams(0.7F, 1.5F, 50, 3, 4),
				new WaveParams(0.7F, 1.5F, 20, 8, 4),
				new WaveParams(0.7f, 0.7F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 5),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 5),
				new WaveParams(0.7f, 1.5F, 50, 6, 4),
				new WaveParams(0.7f, 1.5F, 50, 3, 5),
				new WaveParams(0.7f, 1.5F, 20, 8, 4),
				new WaveParams(2, 3, 1, 5, 4),
			}),
		new DWChapter(41,11003,2,4000,"Game",23,4.0f*60+40,9999,1,"STAGE 41",
			new DWMission[]
			{
				new DWMission(121,MissionType.TimeMin,260,0,2500),
				new DWMission(122,MissionType.KillsTotalChapter,3000,3,2500),
				new DWMission(123,MissionType.TimeBelow,265,1,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,200000),
				new DWReward(RewardType.Grenade,10),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 50, 4, 4),
				new WaveParams(0.7f, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 4),
				new WaveParams(0.7F, 1.5F, 20, 8, 4),
				new WaveParams(0.7f, 0.7f, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 10, 6, 4),
				new WaveParams(0.7F, 1.5F, 50, 0, 5),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 4),
				new WaveParams(0.7f, 1.5F, 50, 3, 5),
				new WaveParams(0.7f, 1.5F, 20, 8, 4),
				new WaveParams(2, 3, 1, 5, 4),
			}),
		new DWChapter(42,41,2,4000,"Game",21,4.0f*60+40,9999,1,"STAGE 42",
			new DWMission[]
			{
				new DWMission(124,MissionType.TimeMin,200,0,2500),
				new DWMission(125,MissionType.KillsTotalChapter,3000,3,2500),
				new DWMission(126,MissionType.Kills,400,2,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,250000),
				new DWReward(RewardType.Grenade,15),
			},
			new WaveParams[]{
				new WaveParams(1.0F, 1.5F, 50, 4, 5),
				new WaveParams(1.0F, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
				new WaveParams(1.0F, 1.5F, 50, 6, 5),
				new WaveParams(1.0F, 1.5F, 50, 6, 5),
				new WaveParams(1.7F, 2F, 20, 8, 5),
				new WaveParams(0.7f, 0.7F, 20, 10, 5),
				new WaveParams(0.7f, 1, 1, 5, 5),
				new WaveParams(1.0F, 1.5F, 50, 6, 5),
				new WaveParams(1.0F, 1.5F, 50, 3, 5),
				new WaveParams(0.7F, 1.5F, 20, 8, 5),
				new WaveParams(2, 3, 1, 5, 5),
			}),
		new DWChapter(43,42,2,4000,"Game",21,4.0f*60+40,9999,1,"STAGE 43",
			new DWMission[]
			{
				new DWMission(127,MissionType.Coins,8000,5,2500),
				new DWMission(128,MissionType.KillsTotalChapter,5000,3,2500),
				new DWMission(129,MissionType.CoinsTotalChapter,25000,4,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.FastReload,10),
				new DWReward(RewardType.Defibrilator,10),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 1.5F, 20, 9, 5),
				new WaveParams(0.7F, 1.5F, 20, 10, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
				new WaveParams(0.7F, 1.5F, 20, 8, 5),
				new WaveParams(0.7F, 0.7F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 1, 5, 5),
				new WaveParams(0.7F, 1.5F, 50, 0, 5),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
				new WaveParams(0.7F, 1.5F, 50, 3, 5),
				new WaveParams(0.7F, 1.5F, 20, 8, 4),
				new WaveParams(1, 1.3F, 1, 5, 5),
				new WaveParams(0.7f, 0.7F, 1, 5, 5),
				new WaveParams(0.7F, 1.5F, 50, 0, 5),
				new WaveParams(0.7F, 1.5F, 50, 1, 5),
				new WaveParams(0.7F, 1.5F, 50, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 6, 5),
			}),
		new DWChapter(44,43,2,4000,"Game",22,5.0f*60+20,9999,1,"STAGE 44",
			new DWMission[]
			{
				new DWMission(130,MissionType.Coins,13000,5,2500),
				new DWMission(131,MissionType.KillsTotalChapter,5000,3,2500),
				new DWMission(132,MissionType.Kills,700,2,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsNormal,10000),
				new DWReward(RewardType.Grenade,35),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 0.8F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 1.3F, 45, 4, 5),
				new WaveParams(0.7F, 1.5F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7F, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 1.3F, 25, 9, 5),
				new WaveParams(0.7F, 1.5F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 1.3F, 45, 0, 5),
				new WaveParams(0.7f, 1.5F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 1.3F, 45, 3, 5),
				new WaveParams(0.7f, 1.5F, 50, 4, 5),
				new WaveParams(0.7f, 0.9F, 50, 6, 5),
				new WaveParams(0.7f, 1.3F, 45, 3, 5),
			}),
		new DWChapter(45,44,2,4000,"Game",22,5*60,9999,1,"STAGE 45",
			new DWMission[]
			{
				new DWMission(133,MissionType.TimeMin,280,0,2500),
				new DWMission(134,MissionType.KillsTotalChapter,7500,3,2500),
				new DWMission(135,MissionType.Kills,700,2,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.BulletsNormal,20000),
				new DWReward(RewardType.BulletsExplo,3500),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 0.8F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7F, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7F, 0.9F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
			}),
		new DWChapter(46,45,2,4000,"Game",15,3.0f*60+20,9999,1,"STAGE 46",
			new DWMission[]
			{
				new DWMission(136,MissionType.TimeMin,195,0,2500),
				new DWMission(137,MissionType.KillsTotalChapter,3000,3,2500),
				new DWMission(138,MissionType.Kills,400,2,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.FastReload,10),
				new DWReward(RewardType.Grenade,20),
			},
			new WaveParams[]{
				new WaveParams(0.5F, 0.7F, 60, 6, 5),
				new WaveParams(0.5F, 0.7F, 60, 6, 5),
				new WaveParams(0.5F, 0.7F, 60, 0, 5),
				new WaveParams(0.5F, 0.7F, 60, 0, 5),
				new WaveParams(0.5F, 0.7F, 60, 6, 5),
				new WaveParams(0.5F, 0.7F, 60, 6, 5),
				new WaveParams(0.5F, 0.7F, 60, 0, 5),
				new WaveParams(0.5F, 0.7F, 60, 6, 5),
				new WaveParams(0.5F, 0.7F, 60, 6, 5),
			}),
		new DWChapter(47,46,2,4000,"Game",30,8.0f*60+20,9999,1,"STAGE 47",
			new DWMission[]
			{
				new DWMission(139,MissionType.TimeMin,390,0,2500),
				new DWMission(140,MissionType.KillsTotalChapter,15000,3,2500),
				new DWMission(141,MissionType.Kills,1000,2,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,300000),
				new DWReward(RewardType.BulletsPiercing,25000),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 0.8F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7F, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7F, 0.9F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.8F, 20, 10, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7f, 0.9F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
			}),
		new DWChapter(48,47,2,4000,"Game",38,8.0f*60+20,9999,1,"STAGE 48",
			new DWMission[]
			{
				new DWMission(142,MissionType.TimeBelow,450,1,2500),
				new DWMission(143,MissionType.KillsTotalChapter,30000,3,2500),
				new DWMission(144,MissionType.Kills,1450,2,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Coins,450000),
				new DWReward(RewardType.Grenade,50),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 0.8F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7F, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7F, 0.9F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.8F, 20, 10, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7f, 0.9F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
			}),
			new DWChapter(49,48,90,4000,"Game",40,8.0f*60+20,9999,0.0f,"STAGE 49",
			new DWMission[]
			{
				new DWMission(145,MissionType.Coins,30000,5,2500),
				new DWMission(146,MissionType.KillsTotalChapter,30000,3,2500),
				new DWMission(147,MissionType.CoinsTotalChapter,500000,4,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,10000),
				new DWReward(RewardType.BulletsNormal,35000),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 0.8F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7F, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7F, 0.9F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.8F, 20, 10, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7f, 0.9F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
			}),
			new DWChapter(11004,49,99,5000,"Game",37,8.0f*60+20,9999,1,"STAGE 50",
			new DWMission[]
			{
				new DWMission(148,MissionType.TimeBelow,450,1,2500),
				new DWMission(149,MissionType.KillsTotalChapter,45000,3,2500),
				new DWMission(150,MissionType.Kills,1499,2,2500),
			},
			new DWReward[]
			{
				new DWReward(RewardType.Skulls,15000),
				new DWReward(RewardType.Coins,1000000),
			},
			new WaveParams[]{
				new WaveParams(0.7F, 0.8F, 20, 10, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 4, 5),
				new WaveParams(0.7F, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7F, 0.9F, 50, 0, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.8F, 20, 10, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 45, 4, 5),
				new WaveParams(0.7F, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.8F, 45, 6, 5),
				new WaveParams(0.7f, 0.8F, 50, 6, 5),
				new WaveParams(0.8f, 0.8F, 1, 5, 5),
				new WaveParams(0.7f, 0.9F, 25, 9, 5),
				new WaveParams(0.7f, 0.9F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 0, 5),
				new WaveParams(0.7f, 0.7F, 45, 0, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.8f, 0.9F, 50, 1, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
				new WaveParams(0.7f, 0.7F, 50, 4, 5),
				new WaveParams(0.7f, 0.7F, 50, 6, 5),
				new WaveParams(0.7f, 0.7F, 45, 3, 5),
			}),

	};

	// Returns all chapters (completed, uncompleted, claimed and unclaimed).
	public static DWChapter[] GetAllChapters()
	{
		// This returns the backing array itself, not a copy, since arrays are reference types. A
		// caller that assigns into an element replaces the chapter that GetChapterById, Save, Load
		// and GetLastUnlocked all use afterwards. Changing state on a returned chapter also
		// changes the shared instance.
		return chapters;
	}

	/// <summary>
	/// This is a linear search over the table. It returns the first chapter whose ID equals the
	/// argument, or null when there is none, so callers must handle null for unknown IDs. Example:
	/// id 11000 yields the chapter named STAGE 10, while id 10 yields null because no entry uses 10
	/// as its ID.
	/// </summary>
	public static DWChapter GetChapterById(int id)
	{
		// FirstOrDefault gives null for a reference type when nothing matches, whereas Load uses
		// First, which throws in that case. Because IDs are unique in the table, the first match
		// is also the only one.
		return chapters.Where(ch=>ch.ID==id).FirstOrDefault();
	}

	// Collection containing chapters that player bought for premium currency.
	static HashSet<int> premiumUnlockedIDs = new HashSet<int>();

	/// <summary>
	/// This is a public, mutable static slot that starts as null. Nothing in this class reads or
	/// assigns it, so whatever code sets it decides its meaning. It is not written by Save and not
	/// restored by Load, so it lasts only for the current process.
	/// </summary>
	public static DWChapter selectedChapter = null;

	/// <summary>
	/// This checks membership in the in-memory set only. It reports true right after
	/// SetPremiumUnlocked, even before Save runs. After a restart it reports true only once Load
	/// has re-read the stored list. Any integer can be asked about, whether or not a chapter with
	/// that ID exists.
	/// </summary>
	public static bool isPremiumUnlocked(int id)
	{
		// HashSet lookup does not depend on the set's size. An ID added twice still makes this
		// return true, and nothing in this class ever removes an ID.
		return premiumUnlockedIDs.Contains(id);
	}

	/// <summary>
	/// This adds an ID to the premium set without checking that a chapter with that ID exists. The
	/// change is not persisted until Save is called, so losing the process before Save drops it.
	/// </summary>
	public static void SetPremiumUnlocked(int id)
	{
		// HashSet.Add ignores a value that is already present, so repeated unlocks of the same
		// chapter are harmless and Save writes each ID once.
		premiumUnlockedIDs.Add(id);
	}

	/// <summary>
	/// This writes mission state, then the claimed-reward list, then the premium list. Each list is
	/// stored as IDs each followed by a semicolon. Example: if only the chapters with IDs 1 and 2
	/// are claimed, the claimed key gets "1;2;". Both keys are rewritten on every call, even when
	/// empty, so the stored values always mirror current memory.
	/// </summary>
	public static void Save()
	{
		// Mission persistence is delegated to DWMission and happens first, so one Save call stores
		// missions and chapters together. Load mirrors this by calling DWMission.LoadMissions
		// before reading chapter data.
		DWMission.SaveMissions();
		// One builder serves both lists: the claimed list first, then, after Clear, the premium
		// list.
		StringBuilder claimedChapterIDs = new StringBuilder ();
		// Walking the array by index means the claimed IDs come out in table order. Example: 10001
		// would be written before 1 if both were claimed, since the special entries come first in
		// the table.
		for (int i = 0; i < chapters.Length; i++) {
			// Only chapters whose isRewardClaimed() returns true are recorded. Unclaimed chapters
			// leave no trace, which is why Load only ever sets the flag to true.
			if (chapters [i].isRewardClaimed ()) {
				// Every ID is followed by a semicolon, including the last one. Splitting the
				// result on ';' therefore yields a trailing empty piece, which Load skips.
				claimedChapterIDs.Append(chapters[i].ID).Append (';');
			}
		}
		// When no chapter is claimed, the builder is empty and an empty string is stored. This
		// overwrites any earlier list, and Load treats it as having no claimed chapters.
		SecurePrefs.SetString (claimedPrefsKey, claimedChapterIDs.ToString ());
		// The builder must be cleared here. Otherwise the premium list would be appended after the
		// claimed IDs and saved under the unlocked key, and Load would mark every claimed chapter
		// as premium-unlocked as well.
		claimedChapterIDs.Clear ();

		// HashSet does not define an enumeration order, so the stored premium list may come out in
		// any order. Load only adds the IDs back into a set, so the order has no effect.
		foreach (int chID in premiumUnlockedIDs) {
			// This uses the same format as the claimed list. Example: a set holding 11000 and 11
			// produces either "11000;11;" or "11;11000;".
			claimedChapterIDs.Append (chID).Append (';');
		}
		// This is stored even when the set is empty, writing an empty string. Load then finds no
		// IDs, just as it does with its fallback of ";" when the key has never been written.
		SecurePrefs.SetString (unlockedPrefsKey, claimedChapterIDs.ToString ());
	}

	/// <summary>
	/// This restores missions first, then marks chapters listed under the claimed key as claimed,
	/// then adds the stored premium IDs to the set. Load only adds state. It never sets a chapter
	/// back to unclaimed and never clears the premium set, so flags and IDs already in memory stay
	/// as they are. Calling it twice with the same stored data leaves the same result.
	/// </summary>
	public static void Load()
	{
		// This mirrors Save, which stores missions before chapters, so mission data is in place
		// before chapter flags are touched.
		DWMission.LoadMissions();

		// When the key has never been written, the fallback is the empty string. Split then yields
		// a single empty element, which the loop skips, so nothing is marked. Example: the stored
		// value "1;2;" splits into "1", "2" and "".
		string[] claimedChapterIDs = SecurePrefs.GetString (claimedPrefsKey, string.Empty).Split (';');
		// The lambda below captures this variable, not a copy of its value. That works because
		// First runs the query right away in the same iteration, while id still holds the value
		// just parsed.
		int id;
		// This processes the pieces in stored order. If any piece fails, the pieces after it and
		// the whole premium list are left unread, because the exception leaves Load.
		for (int i = 0; i < claimedChapterIDs.Length; i++) {
			// This skips the trailing empty piece produced by Save's final semicolon, as well as
			// the single empty piece produced when nothing is stored.
			if(claimedChapterIDs[i]==string.Empty){
				// Without this skip, int.Parse on the empty string would throw FormatException, so
				// every saved list would fail at its last element.
				continue;
			}
			// int.Parse throws FormatException for text that is not an integer and
			// OverflowException for values outside the int range. Either one ends Load at this
			// point.
			id = int.Parse (claimedChapterIDs [i]);
			// This is a linear search like GetChapterById, but it uses First, which throws
			// InvalidOperationException when no chapter has the saved ID. So a stored ID must
			// still exist in the table for Load to get past it. With unique IDs, exactly one
			// chapter is flagged per piece.
			chapters.Where(ch=>ch.ID==id).First().setClaimed(true);
		}

		// The fallback ";" splits into two empty strings, both skipped, so a missing key leaves
		// the set as it was. Example: a stored value of "11;11000;" splits into "11", "11000" and
		// "", and adds 11 and 11000.
		foreach (string chapterID in SecurePrefs.GetString (unlockedPrefsKey, ";").Split(';')) {
			// IsNullOrEmpty skips the trailing and fallback empty pieces. Split never produces
			// null here, so only the empty case actually occurs.
			if (string.IsNullOrEmpty (chapterID))
				continue;
			// Parsing failures throw just as they do for the claimed list. No chapter lookup
			// happens here, so an ID with no matching chapter is accepted and kept in the set.
			premiumUnlockedIDs.Add (int.Parse (chapterID));
		}
	}

	/// <summary>
	/// This returns the ID of the last chapter in table order whose isLocked() reports false. It
	/// scans backwards from STAGE 50 at index 55. Example: if STAGE 10 (index 15) is the furthest
	/// open regular stage, the result is 11000, not 10. The result is table position, not numeric
	/// order, and a special chapter at indices 1 to 5 can be returned when no regular stage is
	/// open.
	/// </summary>
	public static int GetLastUnlocked()
	{
		// The loop condition i > 0 stops before index 0, so the entry with ID 61441 is never
		// checked or returned. The loop examines at most 55 entries, indices 55 down to 1.
		for (int i = chapters.Length - 1; i > 0; i--) {
			// The first open chapter found while scanning backwards ends the search. Earlier
			// entries are not checked, even if they are also open.
			if (!chapters [i].isLocked ())
				return chapters [i].ID;
		}
		// This is reached when every entry from index 1 upward is locked. Zero is not the ID of
		// any chapter in the table, so callers passing it to GetChapterById get null.
		return 0;
	}
}
