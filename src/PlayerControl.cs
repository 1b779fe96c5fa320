using UnityEngine;

/*
Defines the control mechanics for the player's character.
The player uses the arrow keys to move the character sideways.
When the player is grounded, pressing the up key will cause
the sprite to lift in the extreme z-zaxis.
*/
using EZCameraShake;
[AddComponentMenu ("EZ Camera Shake/Camera Shaker")]

public class PlayerControl : MonoBehaviour
{
	// Character position and direction.
	[HideInInspector]
	public bool facingRight = true;
	[HideInInspector]
	public bool levitate;
	
	// Character movement properties
	public float moveForce = 365f;
	public float maxSpeed = 5f;
	public float levitationForce = 30f;
	public AudioClip levitationClip;
	public AudioClip summoning;
	public AudioClip walking;


	// Player ground check
	private Transform groundCheck;
	private bool grounded = true;
	private Animator anim;

	// Summon variables
	public GameObject friendlySummon;
	public Transform summonPrefab;
	private Transform PlayerFollow;
	public float initScale;
	public GameObject platform, target, BossTarget;
	private bool BossFollow;
	private Transform initBoss;
	private Vector3 initPlat;

	// Platform variables
	private bool movePlatform = false;
	private float distCovered;

	//Camera shake variables
	public float shakeMag = 0.96f;
	public float shakeRough = 10.43f;

	// Player death
	public bool alive = true;

	private void Awake()
	{
		initPlat = platform.transform.position;
		initBoss = GameObject.FindGameObjectWithTag("Enemy").transform;
		groundCheck = transform.Find("groundCheck");
		PlayerFollow = transform.Find("PlayerFollow");
		anim = GetComponent<Animator>();
	}
	
	private void Update()
	{
		if(alive)
		{
			// Determines if the player is touching a platform or floor.
			grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));

			if(friendlySummon != null)
			{
				// Horizontal distance between the summoned monster and the player's follow point
				float distance = friendlySummon.transform.position.x - PlayerFollow.transform.position.x;
				// The scale is only corrected while the summon sits within half a unit of the
				// follow point.
				if (Mathf.Abs(distance) < 0.5f)
				{
					Vector3 SummonScale = friendlySummon.transform.localScale;

					// Matches the monster's horizontal scale to the player's facing
					SummonScale.x = transform.localScale.x * (initScale / 0.45f);
					friendlySummon.transform.localScale = SummonScale;
				}
			}
		}
		else if(transform.position.y > -2.5f)
		{
			// After death the player drops fast until below -2.5, then kneels.
			GetComponent<Rigidbody2D>().gravityScale = 10;
		}
		else
		{
			anim.Play("Kneel");
		}

		if(movePlatform)
		{
			// Counts frames, so the platform reaches the target after 30 Update calls, e.g. frame
			// 15 gives 0.5.
			distCovered++;
			float fracJour = distCovered / 30;

			// Moving the platform to its designated position
			platform.transform.position = Vector3.Lerp(initPlat, target.transform.position, fracJour);

			// Enables the boss following script
			BossFollow = true;
		}

		if(BossFollow && GameObject.FindGameObjectWithTag("Enemy"))
		{
			// Calls the boss following scrip
			GameObject.FindGameObjectWithTag("Enemy").GetComponent<BossScript>().follow = true;
		}
	}

	private void FixedUpdate()
	{
		// Player movement

		if(alive)
		{
			if(Input.GetKey(KeyCode.UpArrow))
				levitate = true;
			
			float move = Input.GetAxis("Horizontal");
			anim.SetFloat("Speed", Mathf.Abs(move));
			
			// Force is added only while the speed along the input direction is under maxSpeed;
			// opposing input always applies.
			if (move * GetComponent<Rigidbody2D>().velocity.x < maxSpeed)
				GetComponent<Rigidbody2D>().AddForce(Vector2.right * move * moveForce);


			
			// Caps horizontal speed at maxSpeed while keeping its sign and the vertical velocity.
			if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > maxSpeed)
				GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(GetComponent<Rigidbody2D>().velocity.x) * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
			
			if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > 1f)
			{
				// Walking sound plays only near floor height and when no other one-shot clip
				// object exists, so steps do not overlap.
				if(transform.position.y < -2.8 && !(GameObject.Find("One shot audio")))
				{
					AudioSource.PlayClipAtPoint(walking, transform.position);
				}
			}
				
			
			if (move > 0 && !facingRight)
				Flip();
			
			else if (move < 0 && facingRight)
				Flip();
			
			if(levitate)
			{
				if (levitationClip)
				{
					AudioSource.PlayClipAtPoint(levitationClip, transform.position);
				}
				
				GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, levitationForce));
				
				// Cleared after one impulse, so each FixedUpdate with Up held adds one push of
				// levitationForce.
				levitate = false;
			}
			
			if(!grounded)
				anim.SetBool("Levitate", true);
			else
				anim.SetBool("Levitate", false);
		}
		else
		{
			anim.SetFloat("Speed", 0);
		}
	}

	//Called when the character turns around
	private void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	// Spawns the summon prefab, replacing one that already exists.
	public void Summon()
	{
		// Only one summon exists at a time; the old one is destroyed before spawning.
		if(friendlySummon)
		{
			Destroy(friendlySummon);
		}

		// Instantiates the prefab and saves it to friendlySummon
		if(summonPrefab)
		{
			Transform summonInstance = Instantiate(summonPrefab, PlayerFollow.position, Quaternion.identity) as Transform; 
			friendlySummon = summonInstance.gameObject;
		}
		else // Movemont of the platform if the boss is already touching it when the spell is cast. 
		{
			// Shakes the screen once when the boss reaches the spell.
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShaker>().ShakeOnce(shakeMag, shakeRough, 1f, 6f);
			movePlatform = true;
		}
			// The summoning sound is skipped if the source is already playing, so repeated casts
			// do not restart it.
			if(!GetComponent<AudioSource>().isPlaying)
			{
				// Plays the sound for the summoning
				GetComponent<AudioSource>().clip = summoning;
				GetComponent<AudioSource>().Play();
			}
	}

	// Destroys the boss
	public void Dispell()
	{
		Destroy(GameObject.FindGameObjectWithTag("Enemy"));
	}
}
