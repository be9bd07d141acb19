/*
 * Drives one zombie. Init takes a random body from bodyPool and makes this object a child of that
 * body. It also sets HP, speed and reward from the tier arrays and starts the walk or eat
 * animation through AnimAndFXManager. Damage lowers HP and updates a spawned HP bar. Die, reached
 * from Damage or Kill, may drop loot, plays a death sound, fires the kill event, hands the body to
 * RandomizeZombieTexture for its dissolve, and destroys this object. Once ResumeSpecial sets
 * runTowardsPlayer, the zombie can neither die nor be destroyed through DestroyThis.
 */
using UnityEngine;

public sealed class ZombieAI : DWEnemy {

	[HideInInspector]
	public float speed = 5f;
	
	[HideInInspector]
	public Transform bodyAnchor;

	public bool towardsPlayer;

	[Tooltip("Amounts of HP on different wave tiers.\nSee WaveParams.zombieTier for details.")]
	public float[] HPtiers;
	[Tooltip("Zombie speed on different wave tiers.\nSee WaveParams.zombieTier for details.")]
	public float[] speedTiers;
	[Tooltip("Reward for killing this zombie on different wave tiers.\nSee WaveParams.zombieTier for details.")]
	public int[] rewardTiers;
	[Tooltip("Reward type to be used for this zombie")]
	public RewardType rewardType;

	[Tooltip("3D models for this zombie. The model is randomly selected.")]
	public GameObject[] zombieModels;
	[Tooltip("Sound of this zombie dying, version 1")]
	public AudioClip dieSound1;
	[Tooltip("Sound of this zombie dying, version 2")]
	public AudioClip dieSound2;

	float _hp;
	int reward;
	Transform player;
	AudioSource zombieAudio;
	/// <summary>
	/// Goes up by one for each death sound played and drains by one per second in Update; a sound
	/// plays only while it is below 3.
	/// </summary>
	float zombieAudioCounter;

	public HPIndicator hpBar;
	
	HPIndicator _hpBar;
	bool destroyed;

	public Pool bodyPool;

	float maxHP;
	PoolItem thisZombieBody;

	Animator thisAnim;
	RandomizeZombieTexture zombieMaterialManager;
	ZombieFX thisZombieFX;

	bool runTowardsPlayer = false;

	public Pool lootPool;
	
	public float lootSpawnChance = 0.01f;

	public override void SetBehind(bool isBehind) {
		base.SetBehind(isBehind);
		
		// Only a zombie that is not eating reports to ZombieSpawner. Each call schedules
		// DestroyThis two seconds later whatever isBehind is, and DestroyThis returns early if
		// runTowardsPlayer is set by then.
		if(isBehind && !runTowardsPlayer) {
			ZombieSpawner.ZombieGotBehind(this);
		}
		
		Invoke("DestroyThis", 2f);
	}
	
	public override bool IsBehind() {
		
		return behind;
	}
	
	public override Transform GetBodyAnchor() {
		
		return bodyAnchor;
	}
	
	void DestroyThis()
	{
		if (runTowardsPlayer) { return; }
		// destroyed stops a second call, such as the scheduled Invoke after Die, from destroying
		// the object twice.
		if (destroyed) return;

		destroyed = true;

		if (this && gameObject)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy() {
		// If the object goes away before dying, its body still goes back to the pool. Die nulls
		// this field so that the dissolve coroutine does the return instead.
		if(thisZombieBody != null) {

			thisZombieBody.Remove();
		}
	}

	public Animator zombieAnimator {
		get { return thisAnim; }
	}

	public override void Init(int tier, Transform player) {

		isDead = false;
		destroyed = false;
		
		this.player = player;

		// The bar spawns 17 units above the zombie and is parented to it so it follows.
		_hpBar = Instantiate(hpBar, transform.position + Vector3.up * 17f, Quaternion.identity) as HPBar;
		_hpBar.transform.parent = transform;

		// The body taken from the pool is kept in thisZombieBody so it can later be returned
		// through Remove.
		GameObject thisBodyObj = (thisZombieBody = bodyPool.GetRandomItem<PoolItem>()).gameObject;
		thisBodyObj.transform.position = transform.position;

		thisBodyObj.transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));

		thisZombieBody.Init(bodyPool);
		thisZombieFX = thisBodyObj.GetComponent<ZombieFX>();
		// The audio source sits on the body, so a death sound keeps playing after this object is
		// destroyed.
		zombieAudio = thisZombieFX.gameObject.GetComponent<AudioSource>();
		if (zombieAudio == null)
		{
			zombieAudio = thisZombieFX.gameObject.AddComponent<AudioSource>();
		}

		// The parenting is swapped: the body takes this object's old parent, and this object
		// becomes its child. Moving the body therefore carries the AI, which is why Update turns
		// transform.parent.
		thisBodyObj.transform.parent = transform.parent;
		transform.parent = thisBodyObj.transform;

		bodyAnchor = thisBodyObj.GetComponent<BodyAnchorReturner>().GetAnchor();

		zombieMaterialManager = thisBodyObj.GetComponent<RandomizeZombieTexture>();

		// Tiers past the end of an array clamp to its last entry. With three HPtiers, tier 5 uses
		// HPtiers[2]. Each array needs at least one entry.
		maxHP = HPtiers[Mathf.Min(HPtiers.Length-1, tier)];
		_hp = maxHP;

		speed = speedTiers[Mathf.Min(speedTiers.Length-1, tier)];

		reward = rewardTiers[Mathf.Min(rewardTiers.Length-1, tier)];
		
		thisAnim = thisZombieBody.GetComponent<Animator>();
		// The integer Random.Range excludes its upper bound, so the variant is 0, 1 or 2.
		thisAnim.SetInteger("ZombieType", Random.Range (0, 3));
		thisAnim.enabled = true;
		
		if(runTowardsPlayer) {
			AnimAndFXManager.instance.ZombieEat(thisAnim);
		}
		else {
			AnimAndFXManager.instance.ZombieWalk(thisAnim);
		}
	}

	public override void Kill() {

		if(!isDead) {

			Die();
		}
	}
	
	public override DWReward GetReward() {
		
		return new DWReward(rewardType, reward);
	}

	public override void Damage(float dmg) {

		AnimAndFXManager.instance.ZombieHit(thisAnim);

		if(thisZombieFX)
			thisZombieFX.OnDamage();

		_hp -= dmg;
		// The bar takes a fraction: 30 HP left of 120 gives 0.25. The killing hit can pass a value
		// below zero.
		_hpBar.SetHP(_hp / maxHP);

		if(_hp <= 0f) {
			Die();
		}
	}

	protected override void Die() {

		// isDead makes the death run only once, and an eating zombie never dies.
		if(isDead || runTowardsPlayer) {
			return;
		}

		// With the default lootSpawnChance of 0.01, about one kill in a hundred drops loot.
		if(lootPool != null && lootPool.Size > 0 && Random.value < lootSpawnChance) {
			PoolItem loot = lootPool.GetRandomItem<PoolItem>();
			loot.transform.position = thisZombieBody.transform.position;
			loot.transform.parent = GameController.instance.town.spawnablesAnchor;
			loot.GetComponent<DWLoot>().OnSpawned();
		}

		// One roll picks both the death sound (above 0.5 gives dieSound1) and the animator's death
		// variant.
		float deathSelect = Random.value;
		if (zombieAudioCounter < 3)
		{
			zombieAudio.PlayOneShot(deathSelect > 0.5 ? dieSound1 : dieSound2);
			zombieAudioCounter++;
		}
		
		AnimAndFXManager.instance.ZombieDeath(zombieAnimator, deathSelect);

		if(thisZombieFX)
			thisZombieFX.OnDeath();

		DWEnemy.FireZombieKilled(this);
		isDead = true;
		zombieMaterialManager.Die(thisZombieBody);
		// The body now belongs to the dissolve coroutine. Clearing the field stops OnDestroy from
		// removing it before the fade ends.
		thisZombieBody = null;
		DestroyThis();
	}

	public void Pause() {

		thisAnim.enabled = false;
	}

	public void Resume() {

		thisAnim.enabled = true;
	}
	
	public void ResumeSpecial() {
		thisAnim.enabled = true;
		runTowardsPlayer = true;
		
		if(this && gameObject.activeInHierarchy) {
			AnimAndFXManager.instance.ZombieEat(thisAnim);
		}
	}

	void Move() {

		if(Vector3.Distance(transform.position, player.position) > 1f) {
			transform.LookAt(player);
			transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.World);
		}
	}
	
	public void Stop() {
		
		thisAnim.enabled = false;
		thisZombieBody.Remove();
	}

	void OnTriggerEnter(Collider c) {

		if(c.CompareTag("Player")) {
			DWEnemy.FireZombieCollided(this);
		}
		else if(c.CompareTag("ZAttackTrigger")) {

			AnimAndFXManager.instance.ZombieAttack(thisAnim);

			if(runTowardsPlayer)
				zombieAnimator.SetInteger("ZombieType", 1337);
		}
	}

	void Update()
	{
		// Zombies that are eating or flagged towardsPlayer and are more than 15 units away turn
		// their body, the parent, to face the player.
		if ((runTowardsPlayer || towardsPlayer) && Vector3.Distance(transform.position, player.position) > 15f)
		{
			transform.parent.LookAt(player);
		}

		zombieAudioCounter -= Time.deltaTime;
		if (zombieAudioCounter < 0) zombieAudioCounter = 0;
	}

}
