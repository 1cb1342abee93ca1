/*
 * Every 30 seconds of game time, if the BananaTime bonus level is nonzero, spawns a burst of
 * prefab copies at spawnPoint. Each burst makes the later ones larger. Update watches the
 * threshold and OnSpeedInfoBonus does the spawning.
 */
using UnityEngine;

public class BananaTimeControl : MonoBehaviour 
{
    private const float THRESHOLD_STEP = 30;
    private const float BONUS_STEP = 0.3f;
    
    public GameObject prefab;
    public Transform spawnPoint;
    public float currentThreshold;
    
    private float currentCount;
    private float bonusCount = 1;
    
    void Awake () 
    {
        // The first check fires 30 seconds past whatever threshold the inspector set.
        currentThreshold += THRESHOLD_STEP;
        currentCount = 0;
    }
    
    void Update () 
    {
        if(GameManager.GameTime >= currentThreshold)
        {
            if(LevelManager.GetLevel(BonusType.BananaTime) != 0)
            {
                OnSpeedInfoBonus();
                // Added after the spawn, so each burst includes only the growth from earlier
                // bursts.
                currentCount += BONUS_STEP * LevelManager.GetLevel(BonusType.BananaTime);
            }
            currentThreshold += THRESHOLD_STEP;
        }
    }
    
    void OnSpeedInfoBonus()
    {
        // Example at level 2: the first burst is max((1+2)*0.75, 1) + 0 = 2.25, cast to 2; the
        // third is 2.25 + 1.2 = 3.45, giving 3.
        var count = (int)(Mathf.Max((bonusCount  + LevelManager.GetLevel(BonusType.BananaTime)) * 0.75f, 1) + currentCount);
        SoundsManager.Play("drop");
        InfoLabel.ShowText(TextUtils.GetRandomFreeCoinsText(), 4.0f);

        for(var i = 0; i < count; i++)
        {
            Instantiate(prefab, spawnPoint.transform.position, Quaternion.identity);
        }
    }
}
