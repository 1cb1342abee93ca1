using UnityEngine;

public class Bonus : MonoBehaviour 
{
	const float MINIMAL_Y = 0.3f;
	const float MEGNET_TIME_MAX = 3; //Magnet lifetime.
	
	public int ID { get; internal set; } //Identification number of what kind of the bonus we got.
	
	public float GroundLifeTime = 5f; //How long the bonus will be on ground.
	public float BonusLifeTime = 5f; //How long will effect last such as freeze enemies or something like that.

	protected BonusStates currentState = BonusStates.Falling; //Phisics controller (falling, on ground, flying to score, activated).
	public BonusType BonusType;
	public bool OneUse;
	public int CoinValue = 1; 

	float animationLength = 0.5f; //How long bonus would be spawning.
	float oneAnimationLength; //Cached one animation length vallue.
	float startScale; //Start scale value of the bonus.

	float gravity = -5f;
	Vector3 velocity;
	float currentGravity;

	bool falling = false;
	float timer = 0f; //Timer for scale loping.
	float offset; //Offset for scale loping.

	float FloatSpeed = 1.5f; //Looping speed in floating mode.

	float magnetTimer = 0; //Counter for flying to player.

	public Vector3 targetPoint;

	public bool StartedBonus {get; internal set;}

	protected void Start () 
	{
		ID = 0;
		transform.parent = null;
		// Gravity ends between -5 and -4, so pieces fall at slightly different rates.
		gravity += UnityEngine.Random.value * 1f;
		currentGravity = 0;
		AddRandomVelocity();
		falling = true;
		offset = UnityEngine.Random.value * 100;
		// Reciprocal used for a linear shrink: with 0.5 s, 0.25 s left gives half of startScale.
		oneAnimationLength = 1f/animationLength;
		startScale = transform.localScale.x;
		transform.LookAt(Vector3.zero);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

		// Coins spawned while confusion is active are worth 20 and use the diamond material.
		if(GameManager.IsArrows && BonusType == BonusType.Coin)
		{
			CoinValue = 20;
			transform.FindChild("Model").gameObject.renderer.material = ResourcesManager.DiamondMaterial;
		}
	}
	
	protected void Update () 
	{
		// All motion and timers pause outside gameplay.
		if(GameManager.CurrentGameState != GameStates.GamePlay) return;

		if(currentState == BonusStates.Falling)
		{
			FallControl();
		}
		else if(currentState == BonusStates.ToScore)
		{
			ToScoreControl();
		}
		else if(currentState == BonusStates.OnGround)
		{
			GroundControl();
		}
		else if(currentState == BonusStates.OnBonus)
		{
			OnBonusControl();
		}
	}

	void FallControl () //Falling from top control.
	{
		velocity = Vector3.Lerp(velocity, Vector3.zero, Time.deltaTime *1.5f);
		// Gravity eases toward triple strength once moving down, so the fall is quicker than the
		// rise.
		currentGravity = Mathf.Lerp (currentGravity, velocity.y > 0? gravity: gravity*3, Time.deltaTime*1);
		
		float x = transform.position.y == 0? 0: velocity.x;
		// Downward speed is capped at the current gravity value.
		float y = Mathf.Max(velocity.y + currentGravity * Time.deltaTime * 300, currentGravity);
		float z = transform.position.y == 0? 0: velocity.z;
		
		velocity = new Vector3(x,y,z);
		
		transform.position = new Vector3(transform.position.x + velocity.x * Time.deltaTime * 1.25f,
		                                 Mathf.Max(transform.position.y+velocity.y * Time.deltaTime * 1.25f, MINIMAL_Y),
		                                 transform.position.z + velocity.z * Time.deltaTime * 1.25f);
		
		// The Max above clamps y to exactly MINIMAL_Y, so this equality detects landing.
		if(transform.position.y == MINIMAL_Y)
		{
			falling = false;
			currentState = BonusStates.OnGround;	
		}
	}
	void GroundControl () //Scale loop control.
	{
		float height = Mathf.Sin(timer * 1 + offset) * 0.12f + 0.2f; //Mathf.Sin * amplitude + offset
		Vector3 targetPos = new Vector3(transform.position.x, height + MINIMAL_Y, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 1);
		timer += Time.deltaTime * FloatSpeed; //Looping parameter increment.

		GroundLifeTime -= Time.deltaTime; //Lifetime decrement.

		// During the last animationLength seconds the scale shrinks linearly to zero.
		if(GroundLifeTime <= animationLength) //Animation played if it's the and of lifetime.
		{
			float scale = GroundLifeTime * oneAnimationLength * startScale;
			transform.localScale = new Vector3(scale, scale, scale);
		}

		if(GroundLifeTime <= 0) //Removing the bonus when lifetime is over.
		{
			Destroy(gameObject);
		}

		// Only plain coins (ID 0) are pulled by the magnet; power-ups stay on the ground.
		if(ID == 0 && BonusManager.MagnetOn) 
		{
			currentState = BonusStates.ToScore;
		}
	}
	
	public void AddVelocity(Vector3 vector){
		velocity += vector;
	}

	public void AddRandomVelocity()
	{
		velocity += new Vector3(0.08f * UnityEngine.Random.value * Mathf.Sign(UnityEngine.Random.value-0.5f) * MINIMAL_Y, 0.16f + 0.03f * UnityEngine.Random.value, 0.08f * UnityEngine.Random.value * Mathf.Sign(UnityEngine.Random.value-0.5f) * MINIMAL_Y);
		velocity *= 100;
		// Adds a small pull toward the world origin.
		velocity -= transform.position.normalized * 1;
	}

	void ToScoreControl() //Magnet effect control.
	{
		magnetTimer += Time.deltaTime;
		// Target sits 30 px in from the top-left screen corner, one unit in front of the camera.
		targetPoint = Camera.main.ScreenToWorldPoint(new Vector3(30, Screen.height - 30, 1));
		float diff = magnetTimer/MEGNET_TIME_MAX;
		
		// Scale reaches zero at diff of about 0.227 (1/4.4), just before the 0.23 cutoff, about
		// 0.69 s with a 3 s max.
		float scale = Mathf.Lerp(1, 0, diff * 4.4f);
		transform.localScale = new Vector3(scale, scale, scale);
		transform.position = Vector3.Lerp(transform.position, targetPoint, diff);
		transform.LookAt(Vector3.zero);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
		if(diff > 0.23f)
		{
			GameManager.Coins += CoinValue;
			GameManager.GameCoins += CoinValue;
			Destroy(gameObject);
		}
	}

	void OnBonusControl()
	{
		// One-use bonuses never count down here.
		if(OneUse) return;
		// Lifetime drops only after StartBonus has run.
		if(StartedBonus) BonusLifeTime -= Time.deltaTime; 
		if(BonusLifeTime <= 0) 
		{
			BonusManager.RemoveBonus(this);
			Destroy(gameObject);
		}
	}


	public void ActivateBonus()
	{
		currentState = BonusStates.OnBonus;
	}
	
	public void DeactivateBonus()
	{
		// Leaves animationLength (0.5 s) of life, so the bonus is removed shortly after.
		BonusLifeTime = animationLength;
	}

	public virtual void StartBonus()
	{
		StartedBonus = true;
	}


	public void ActivateScore()
	{
		currentState = BonusStates.ToScore;
	}
	public virtual void OnGet()
	{
		// Ignores pickups while falling or already collected.
		if(currentState != BonusStates.OnGround) return;
		if(ID == 0) SoundsManager.Play("coin");
		currentState = BonusStates.ToScore;
	}

	public virtual void OnEnd()
	{
		
	}
}
