using UnityEngine;

/// <summary>
/// Handles the obstacle spawning without a new prefab for each possibilty.
/// </summary>
public class DWObstacle : MonoBehaviour
{
    void OnEnable()
    {
        // Keeps the obstacle with probability obstacleChance, e.g. 0.3 keeps about 30%. With no
        // chapter selected it is always kept.
        if (DWChapters.selectedChapter != null && Random.value > DWChapters.selectedChapter.obstacleChance)
        {
            gameObject.SetActive(false);
        }
    }
}
