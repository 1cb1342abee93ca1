/*
 * Runs the play loop of a round. Start spawns the boxes. Each gameplay frame freezes them when
 * freezing begins, activates one box per activation interval, shortens the game's timings over
 * time, lights side warnings for nearby boxes and ends the round when one gets too close.
 * GameManager.GameTime is advanced here. When every box is spinning, FistTime resets the pace and
 * releases them all.
 */
using System;
using UnityEngine;

public class SceneControl : MonoBehaviour 
{
    public const float DEATH_DISTANCE = 1.6f; 
    public const float TEXT_DISTANCE = 5.0f; 
    public const float WARNING_DISTANCE = 5.0f; 
    
    public GameObject scorePrefab;
    public Spawner currentSpawner;
    public int SpawnEnemiesCount = 20;
    public float SpawnDistance = 10;
    public UISprite leftWarning;
    public UISprite rightWarning;
    
    private BoxEnemy[] Boxes;
    private float activationTimer;
    private float increaseTimer;
    private bool firstActive = true;
    private bool lastIsFreezing;

	// Use this for initialization
    void Start() 
    {
        // Each PlusOne level adds one box.
        SpawnEnemiesCount += LevelManager.GetLevel(BonusType.PlusOne);
        Boxes = currentSpawner.Spawn(SpawnEnemiesCount, SpawnDistance);
        leftWarning.gameObject.SetActive(false);
        rightWarning.gameObject.SetActive(false);
        increaseTimer = 0;
        // The first activation therefore comes after only 15% of the interval.
        activationTimer = GameManager.ActivationTime * 0.85f;
        GameManager.GameCoins = 0;
        
	}  
	
	// Update is called once per frame
    void Update () 
    {
        // Placed before the gameplay check so the warnings still clear after death, when the rest
        // of Update is skipped.
        if(GameManager.Death)
        {
            leftWarning.gameObject.SetActive(false);
            rightWarning.gameObject.SetActive(false);
        }
	    
        if(GameManager.CurrentGameState != GameStates.GamePlay) { return; }
        
        if (GameManager.Coins > 25)
        {
            TutorialManager.ShowTutorial(TutorialType.Shop);
        }
	    FreezeControl();
	    EnemyActivationControl();
	    EnemiesControl();
	    GameManager.GameTime += Time.deltaTime;
	    
	    // FistTime sets SpiningCount back to 0, so this fires once per full set of spinning boxes.
	    if(GameManager.SpiningCount == Boxes.Length) { FistTime(); }
	}
	
	void FreezeControl()
	{
	    // Boxes are frozen only on the frame freezing starts; each box unfreezes itself when
	    // freezing ends.
	    if(!lastIsFreezing && GameManager.IsFreezing) 
	    {
	        foreach(var box in Boxes) { box.Freeze(); }
	    }
	    lastIsFreezing = GameManager.IsFreezing;
	}
	
	void EnemyActivationControl()
    {
        activationTimer += Time.deltaTime;
		if (activationTimer >= GameManager.ActivationTime)
		{
			activationTimer = 0;
		    // The first activation always picks box 0; the modulo keeps the index in range when
		    // Random.value returns 1.
		    var index = firstActive ? 0 : UnityEngine.Random.value * Boxes.Length;
		    firstActive = false;
			Boxes[(int)index % Boxes.Length].Activate();
		}
		
		increaseTimer += Time.deltaTime;
		if (increaseTimer >= GameManager.EnemySpeedIncreaseTime)
		{
			increaseTimer = 0;
		    // Lower EnemySpeed makes boxes reach the player sooner; each interval all three
		    // timings step toward their minimums and stop there.
		    if(GameManager.EnemySpeed > GameManager.EnemySpeedMin) 
		    { 
		        GameManager.EnemySpeed = Mathf.Max(GameManager.EnemySpeed - GameManager.EnemySpeedIncreaseStep, GameManager.EnemySpeedMin); 
		    }
		    
		    if(GameManager.EnemySpeedIncreaseTime > GameManager.EnemySpeedIncreaseTimeMin)
		    {
		        GameManager.EnemySpeedIncreaseTime = Mathf.Max(GameManager.EnemySpeedIncreaseTime - GameManager.EnemySpeedIncreaseTimeStep, GameManager.EnemySpeedIncreaseTimeMin); 
		    }
		    
		    if(GameManager.ActivationTime > GameManager.ActivationTimeMin)
		    {
		        GameManager.ActivationTime = Mathf.Max(GameManager.ActivationTime - GameManager.ActivationTimeStep, GameManager.ActivationTimeMin); 
		    }
		    					
		}
    }
	
	void EnemiesControl()
	{
	    bool isLeftWarning =false;
	    bool isRightWarning = false;
	    
	    foreach(var box in Boxes)
	    {
	        var distance = Vector3.Distance(box.transform.position, this.transform.position);
	        if(distance < WARNING_DISTANCE)
	        {
    	        // The angle is measured against the scene's facing minus 90 degrees; anything
    	        // beyond 45 degrees either way counts as a side.
    	        var angle = MathHelper.AngularDistance(this.transform.eulerAngles.y - 90.0f, box.parent.transform.eulerAngles.y);
    	        // A side warns when any box in range is on that side.
    	        isLeftWarning |= angle < -45.0f;
    	        isRightWarning |= angle > 45.0f;
	        }
	        
	        // Setting Pause in OnGameEnd makes later frames return early, although every box
	        // already within range this frame still calls it.
	        if(distance < DEATH_DISTANCE) { OnGameEnd(); }
	    }
	    
	    leftWarning.gameObject.SetActive(isLeftWarning);
	    rightWarning.gameObject.SetActive(isRightWarning);
	}

	
	void OnGameEnd()
	{
	    GameManager.CurrentGameState = GameStates.Pause;
	    GameManager.Death = true;
	    GameManager.SaveGame();
	    
	    GUIManager.HideGameMenuPanel();
	    GUIManager.ShowDeathPanel();
	     
	}
	
	void FistTime() 
	{
	    GameManager.EnemySpeed = 2.0f;
		GameManager.ActivationTime = 0.1f;
		GameManager.SpiningCount = 0;
		InfoLabel.ShowText("PANTIES TIME!", 5.0f);
		foreach(var box in Boxes) { box.FistTime();}
	}
}
