/*
 * Drives one enemy box that slides from its start position toward the camera's ground point, using
 * timer * oneOverEnemySpeed as the Lerp factor. Activate starts the advance and shows the mark.
 * OnHit knocks the box back through backTimer, plays a jump arc and a red flash, and under the
 * fist bonus sets it spinning; FistTime ends the spin. Freeze and Unfreeze swap materials and halt
 * movement while the freeze lasts. The speed factor is static, so all boxes share it.
 */
using UnityEngine;

public class BoxEnemy : MonoBehaviour 
{
    private const float ShadowChange = 0.35f;
    private const float ShadowSize = 0.65f;
    private const float SPIN_SPEED = 10;
    public bool isActive;
    public EnemyWrapper parent;
    public GameObject shadow;
    public GameObject mark;
    public Material normalMaterial;
    public Material activeMaterial;
    public Material freezeMaterial;
 
    /// <summary>
    /// Each box's Start overwrites this, and Update recomputes it whenever the cached enemy speed
    /// or snail level differs.
    /// </summary>
    private static float oneOverEnemySpeed; 
    private static float lastEnemySpeed;
    private static int lastSnailLevel;
    
    private Vector3 startPosition;
    private float timer;
    private float jumpTimer;
    private float hitTimer;
    public float backTimer;
    private Color normalColor;
    private Color targetColor;
    private Color HitColor = new Color(1.0f, 0, 0);
    private Color ActiveColor = new Color(1.0f, 1.0f, 1.0f);
    private Color SpiningColor = new Color(0.5f, 0.5f, 0.5f);
    private Vector3 shadowOffset;
    private bool isFrozen;
    private bool isSpining;
    private bool updateColor;
    private bool updateJump;
    
    public float JumpHeight = 0.5f;
    public float JumpSpeed = 1;
    public float HitSpeed = 1;
    private float changeColorSpeed = 2.5f;

	void Start () 
	{
	    shadowOffset = shadow.transform.position - transform.position;
		timer = 0;
		backTimer  = 0;
		hitTimer = 1.0f;
		jumpTimer = 1.0f;
		lastSnailLevel = LevelManager.GetLevel(BonusType.Snail);
		// Example: with EnemySpeed 20 and a snail factor below 1, this gives 0.05, so k reaches 1
		// after 20 seconds of active time. A snail factor of 1.35 lowers it to about 0.037.
		oneOverEnemySpeed = 1f / GameManager.EnemySpeed * 1f / Mathf.Max(LevelManager.GetSnailLevel() * 0.45f, 1.0f);
		normalColor = renderer.material.color;
	    startPosition = transform.position;
	    
	    mark.transform.localEulerAngles += new Vector3(0, 0, 90.0f);
	    mark.renderer.enabled = false;
	    transform.LookAt(Camera.main.transform);
	    renderer.material.color = targetColor = normalColor;
	    updateColor = false;
	    this.transform.localEulerAngles = new Vector3(270, 0, 0);
	}
	
	void Update () 
	{
	    if(GameManager.CurrentGameState != GameStates.GamePlay) { return ; }
	    
	    if(isSpining) { this.transform.localEulerAngles += new Vector3(0, SPIN_SPEED, 0);}
	    
	    if(isFrozen)
	    {
	        if(!GameManager.IsFreezing) { Unfreeze(); }
	        // A frozen box skips movement, the colour fade and its timers; only the spin still
	        // applies.
	        return;
	    }
	    
	    Vector3 target = new Vector3(Camera.main.transform.position.x, 0, Camera.main.transform.position.z);
	    // Computed before this frame's timer changes, so the positions set below use last frame's
	    // progress.
	    var k = timer * oneOverEnemySpeed;
	    
	    if(updateColor)
	    {
    	    renderer.material.color = Color.Lerp(renderer.material.color, targetColor, Time.deltaTime * changeColorSpeed);
    	    if(MathHelper.ColorDistance(renderer.material.color, targetColor) < 0.05f)
	        {
	            updateColor = false;
	        }
	    }

		if(isActive) 
		{ 
		    mark.renderer.enabled = true;
		    timer += Time.deltaTime * GameManager.EnemySpeedModifier;
		    
		}
		
		if(backTimer > 0) 
		{ 
    	    backTimer = Mathf.Max(backTimer - Time.deltaTime, 0);
    	    // Dividing by oneOverEnemySpeed makes k fall by HitPower * 0.25 per second, whatever
    	    // the enemy speed.
    	    timer = Mathf.Max(timer - Time.deltaTime * GameManager.HitPower / oneOverEnemySpeed * 0.25f, 0) ; 
		}
		
		if(jumpTimer < 1)
		{
		    jumpTimer = Mathf.Min(jumpTimer + Time.deltaTime * JumpSpeed, 1);
		    shadow.transform.localScale = ShadowScale(jumpTimer);
		    shadow.transform.position = Vector3.Lerp(startPosition, target, k) + shadowOffset;  

		}
	    
		if(hitTimer < 1.4f)
		{
		    hitTimer = Mathf.Min(hitTimer + Time.deltaTime * HitSpeed, 1.4f);
		    // The exact comparison works because Mathf.Min returns the 1.4f cap itself.
		    if(hitTimer == 1.4f) { renderer.material = normalMaterial; }
		}
	
	    // Only advancing, jumping or knocked-back boxes are repositioned; an idle box stays where
	    // it stopped.
	    if(isActive || updateJump || backTimer > 0)
	    {
    	    transform.position = Vector3.Lerp(startPosition, target, k) + JumpVector(jumpTimer);
    	    shadow.transform.position = Vector3.Lerp(startPosition, target, k); 
	    }
	    
	    if(jumpTimer == 1) { updateJump = false; }
	    
	    if(lastEnemySpeed != GameManager.EnemySpeed || lastSnailLevel != LevelManager.GetLevel(BonusType.Snail))
	    {
		    oneOverEnemySpeed = 1f / GameManager.EnemySpeed * 1f / Mathf.Max(LevelManager.GetSnailLevel() * 0.45f, 1.0f);
	    }
	    
	    lastEnemySpeed = GameManager.EnemySpeed;
	    lastSnailLevel = LevelManager.GetLevel(BonusType.Snail);
	}
	
	private Vector3 JumpVector(float x)
	{
	    // The parabola is 0 at x = 0 and x = 1 and peaks at 1 when x = 0.5, so the box rises
	    // JumpHeight and lands again.
	    var y = -Mathf.Pow(x * 2 - 1, 2) + 1;
	    return new Vector3(0, y * JumpHeight, 0);
	}
	
	private Vector3 ShadowScale(float x)
	{
	    // The scale is 0.3 + |x - 0.5| * 0.35: 0.475 on the ground, shrinking to 0.3 at the jump's
	    // peak.
	    var scale = ShadowSize - ShadowChange + Mathf.Abs(x - 0.5f) * ShadowChange;
	    return new Vector3(scale, scale, scale);
	}
	
	public void OnHit()
	{
	    if(GameManager.CurrentGameState != GameStates.GamePlay) { return ; }
	    
	    if(GameManager.IsFist) 
	    { 
	        // Counts each box once; SceneControl compares this count with the number of boxes.
	        if(!isSpining) { GameManager.SpiningCount++;}
	        
	        isSpining = true;
	        // A copy of its own, so the other boxes keep their colour.
	        normalMaterial = new Material(normalMaterial);
	        normalMaterial.color = SpiningColor;
	        normalColor = SpiningColor;
	        BonusManager.SpawnPants(this.gameObject);
	        
	        BonusManager.RemoveFist();
	    }
	    
	    // The fist handling above still runs on a frozen box, but the knockback below does not.
	    if(isFrozen) { return; }
	    
	    if(isActive)
	    {
	        mark.renderer.enabled = false;
	        
	        if(!isSpining) { BonusManager.SpawnBonus(this.gameObject); }
	        if(Vector3.Distance(transform.position, Vector3.zero) > 5.0f)
	        {
	            EnemyTextPanel.Show(gameObject.transform.position + new Vector3(0, 1.0f, 0.0f), TextUtils.GetRandomEnemyText(), 1.0f);
	        }
	        
	        targetColor = normalColor;
            updateColor = true;
	    }
        SoundsManager.Play("punch");
	    isActive = false;
	    // Any hit on an unfrozen box starts a knockback lasting HitTimer seconds, whether or not
	    // it was active.
	    backTimer = GameManager.HitTimer;
	    
	    jumpTimer = 0;
	    updateJump = true;
	    hitTimer = 0;
	  
	    renderer.material = activeMaterial;
	    renderer.material.color = HitColor;
	}
	
	public void FistTime()
	{
	    transform.localEulerAngles = new Vector3(270, 0, 0);
	    BonusManager.SpawnPants(this.gameObject);
        BonusManager.SpawnPants(this.gameObject);
        // Spinning boxes resume advancing at once, without a call to Activate.
        isActive = true;
        
        isSpining = false;
	}
	
	public void Activate()
	{
	    if(isFrozen) { return; }
	    if(isSpining) { return; }
	    
	    isActive = true;
	    
	    targetColor = ActiveColor;
	    updateColor = true; 
	    mark.renderer.enabled = true;
	}
	
	
	public void Freeze()
	{
	   if(isSpining) { return; }
	   // Active or spinning boxes ignore a freeze.
	   if(isActive) { return; }
	    
        isFrozen = true; 
        renderer.material = freezeMaterial;
	}
	
	private void Unfreeze()
	{
	    isFrozen = false;
        renderer.material = normalMaterial;
	}
}
