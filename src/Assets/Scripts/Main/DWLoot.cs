/*
 * Manages pooled loot pickups: spawned instances are tracked in a shared static list so OnReset
 * can return them all to the pool, and pickup counts per reward type persist across levels until
 * ClearChestsCollected. On the player's touch the loot grants every reward, refreshes the weapon,
 * returns itself to the pool, resyncs bullets and counts one pickup under the first reward's type.
 * Any other collider except ZAttackTrigger sends the loot back to the pool after two seconds.
 * OnSpawned must run for OnReset to find an instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(PoolItem))]
public class DWLoot : MonoBehaviour
{
    #region Static stuff

    private static List<DWLoot> spawnedLoot = new List<DWLoot>();
    private static Dictionary<RewardType, int> gatheredLoot = new Dictionary<RewardType, int>();

    #endregion

    #region Non static stuff

    public int ID;

    void OnEnable()
    {
        if (null == thisAsPoolItem)
            thisAsPoolItem = GetComponent<PoolItem>();
    }

    /// <summary>
    /// Gets the chests/boxes gathered by the player - global not per level
    /// </summary>
    /// <returns>The chests gathered.</returns>
    public static int GetLootBoxesGathered(RewardType rewardType)
    {
        int amount = 0;
        // TryGetValue leaves amount at 0 for a reward type never gathered.
        gatheredLoot.TryGetValue(rewardType, out amount);
        return amount;
    }

    public static void OnReset()
    {
        for (int i = 0; i < spawnedLoot.Count; i++)
        {
            // Only instances registered through OnSpawned are returned here.
            spawnedLoot[i].thisAsPoolItem.Remove();
        }

        spawnedLoot.Clear();
    }

    public static void ClearChestsCollected()
    {
        gatheredLoot.Clear();
    }

    public void OnSpawned()
    {
        spawnedLoot.Add(this);
    }

    public DWReward[] reward;
    public UIControl uiControl;
    private PoolItem thisAsPoolItem;
	
	void OnTriggerEnter(Collider c) {

        if (c.CompareTag("Player")) {
            if (AudioControl.instance != null)
                AudioControl.instance.Loot();
			AnimAndFXManager.instance.LootText(ID);
			for(int i = 0; i < reward.Length; i ++ ) {
				GameController.instance.Award(reward[i]);
                GameController.instance.weapon.Recache();
            }
            ReturnThisToPool();

			Weapon.instance.SyncBullets();
			
			//Increment total number of loot boxes gathered
			int count = 0;
			// Only the first reward's type is counted, so reward must be non-empty; three pickups
			// of one type yield 3.
			gatheredLoot.TryGetValue(reward[0].rewardType, out count);
			gatheredLoot[reward[0].rewardType] = count + 1;
		}
        else
        {
            // Skipped when inactive, since a coroutine cannot start on an inactive object.
            if (!c.CompareTag("ZAttackTrigger") && gameObject.activeInHierarchy)
            {
                StartCoroutine(DelayedRemove());
            }
        }
	}

    private IEnumerator DelayedRemove()
    {
        yield return new WaitForSeconds(2);
        ReturnThisToPool();
    }

    private void ReturnThisToPool()
    {
        
        // Removing from spawnedLoot first keeps OnReset from pooling this instance a second time.
        spawnedLoot.Remove(this);
        thisAsPoolItem.Remove();
    }

    private void OnDestroy()
    {
        spawnedLoot = new List<DWLoot>();
    }

    #endregion
}
