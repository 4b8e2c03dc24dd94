/*
 * Runs one player character. Each frame, DoUpdate sets move.x from one of two sources: the
 * keyboard and touch direction flags, or, under AutoPlay, button presses it makes itself toward
 * the nearest enemy in WaveManager. It then hands move to MoveMent, which applies facing, run
 * velocity, dash velocity, falling and a camera-based clamp. The state it works on is the
 * inherited playerState plus the local flags acceptAttack, isGroud, canAttackJump, AttackJump2,
 * CanOutSkill and countAttack. The many public On*, Out*, Check* and Create* methods switch these
 * flags and play animator states. Several of them are not called anywhere in this class, so their
 * timing is set from outside it. Damage arrives through the hit overloads or the trigger tags, and
 * landing is detected in the collision callbacks.
 */
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each override calls the PlayerControl base version before its own work, except where an
/// early-return guard comes first.
/// </summary>
public class Player1Control : PlayerControl
{
	/// <summary>
	/// Multiplied by move.x (-1, 0 or 1) in MoveMent to give horizontal run velocity.
	/// </summary>
	public float speed;
	/// <summary>
	/// Vertical velocity that OnJump sets when a jump takes off.
	/// </summary>
	public float highJump;
	/// <summary>
	/// Dash velocity is transform.right.x * speedDash * scaleSpeedD, so this is the full dash speed
	/// while scaleSpeedD is 1.
	/// </summary>
	public float speedDash;
	/// <summary>
	/// OnDash sets this to 1 and ChangeSpeedDash sets it to 0, so a dash can stop moving while the
	/// state is still dash.
	/// </summary>
	public float scaleSpeedD;
	/// <summary>
	/// Seconds between two afterimage clones in DoUpdate.
	/// </summary>
	public float TimeShadowRate;

	/// <summary>
	/// Animation name passed to each afterimage clone so the clone starts in the same pose;
	/// ChangeCurrentAnimation and ChangeCurr update it.
	/// </summary>
	private string currentAnimation = "Dash";
	/// <summary>
	/// Earliest Time.time at which the next afterimage may spawn.
	/// </summary>
	private float TimeShadow;
	/// <summary>
	/// Grounded flag. The collision callbacks set it true; jumping, falling and OutHitBoss3 set it
	/// false.
	/// </summary>
	private bool isGroud;
	/// <summary>
	/// Gate for attacks and skills 1-3. Starting an attack or skill clears it, and the Out*, Check*
	/// and idle/run methods set it again.
	/// </summary>
	private bool acceptAttack;
	/// <summary>
	/// Combo step. ResetCountAttack parks it at 5, so the next increment in OnAttackBt wraps to
	/// step 1.
	/// </summary>
	private int countAttack;
	/// <summary>
	/// Allows air attacks. OutAttackJump clears it when still airborne; landing, hits and
	/// OutHitBoss3 restore it.
	/// </summary>
	private bool canAttackJump;
	/// <summary>
	/// While true, MoveMent leaves horizontal velocity alone. Only OnAttackJump2 sets it.
	/// </summary>
	private bool AttackJump2;
	/// <summary>
	/// Only x is written in this class, always -1, 0 or 1.
	/// </summary>
	private Vector3 move;
	/// <summary>
	/// Holds the last value given to Time.timeScale through ChangeTimeScaleSkill1.
	/// </summary>
	private float CurrentTimeScale;
	private Ray ray;
	private List<GameObject> ListE;
	/// <summary>
	/// True while the attack button is held. The Check* exit methods then call OnAttackBt again,
	/// which chains the combo.
	/// </summary>
	private bool isAttack;
	/// <summary>
	/// While true, a skill can be cancelled into a jump or a dash. ChangeCanOutSkill opens this
	/// window, and most state changes close it.
	/// </summary>
	private bool CanOutSkill;
	/// <summary>
	/// The last slash effect spawned, kept so Jump and OnDash can return it to the pool before it
	/// finishes.
	/// </summary>
	private Transform slahObj;

	protected override void DoAwake()
	{
		base.DoAwake();
	}

	/// <summary>
	/// Besides the base cleanup, also returns the shadow object to PoolPlayer when one exists.
	/// </summary>
	public override void Des()
	{
		base.Des();
		if (shadow != null)
		{
			PoolPlayer.Instance.DesObj(shadow);
		}
	}

	// Use this for initialization
	protected override void DoStart()
	{
		base.DoStart();
		acceptAttack = true;
		// Starting at the current time lets the first afterimage appear on the first qualifying
		// frame.
		TimeShadow = Time.time;
		countAttack = 0;
		CurrentTimeScale = 1;
		// A fresh list per start, so nothing carries over from an earlier start.
		ListE = new List<GameObject>();
		CanOutSkill = false;
	}

	public override void Init(int indexW, int indexH, Vector3 Pos, bool isLock = false)
	{
		base.Init(indexW, indexH, Pos, isLock);
		// The shadow is created only once, and only when vipCur.idVip is nonzero. The pool key and
		// the object name are both "Shadow" plus the id, so id 2 gives "Shadow2".
		if (shadow == null && GameStatesControl.Instance.vipCur.idVip != 0)
		{
			shadow = PoolPlayer.Instance.CreatePlayer("Shadow" + GameStatesControl.Instance.vipCur.idVip);
			shadow.name = "Shadow" + GameStatesControl.Instance.vipCur.idVip;
			shadow.position = transform.position;
		}
	}

	// Update is called once per frame
	protected override void DoUpdate()
	{
		// MoveMent runs every frame, even outside the playing states. There only its dash, fall
		// and clamp parts act, because the idle/run and facing parts are gated on playing or
		// tuTut.
		base.DoUpdate();
		// AutoPlay drives the character through the same button handlers a player uses, passing
		// isTrue true so their AutoPlay guard lets the call through.
		if (AutoPlay && WaveManager.Instance != null)
		{
			// With no enemies left and countMission at 0, the character either stops (when
			// isCreate is set) or walks right, then dashes once it is running, while
			// GameManager.Instance.go is active.
			if (WaveManager.Instance.ListEBase.Count <= 0)
			{
				if (WaveManager.Instance.countMission == 0)
				{
					if (WaveManager.Instance.isCreate)
					{
						// Clearing both direction flags makes move.x 0 below, so MoveMent does not
						// restart the run.
						if (playerState != PlayerState.idle && playerState != PlayerState.dash)
						{
							anim.Play("Idle", 0, 0f);
							OnIdle();
							isLeft = false;
							isRight = false;
						}
					}
					else
					{
						if (playerState != PlayerState.run && !isRight && GameManager.Instance.go.activeInHierarchy)
						{
							isLeft = false;
							isRight = true;
						}
						if (playerState == PlayerState.run && GameManager.Instance.go.activeInHierarchy)
						{
							// Reached only while already running right, so the dash continues in
							// that direction.
							DashBt(true);
						}
					}
				}
			}
			else
			{
				// A new target is chosen only when there is none or the current one has died, so
				// the target does not switch to a closer enemy mid-fight.
				if (ETarget == null || ETarget.enemyState == EnemyBase.EnemyState.die)
				{
					ETarget = GetETarget();
				}
				else
				{
					// Codes from CheckAttackEnemy: 1 means the enemy is to the right while facing
					// left, 2 the mirror case, 3 facing correctly but out of range, 100 in range
					// and free to attack. 0 and 4 cause no input this frame.
					int index = CheckAttackEnemy(ETarget.transform);
					switch (index)
					{
						case 0:
							break;
						case 1:
							{
								OnRightBt(true);
								OutLeftBt(true);
							}
							break;
						case 2:
							{
								OutRightBt(true);
								OnLeftBt(true);
							}
							break;
						case 3:
							{
								// Out of range: walk toward the enemy on x. If x positions are
								// equal, this walks left.
								if (transform.position.x < ETarget.transform.position.x)
								{
									OnRightBt(true);
									OutLeftBt(true);
								}
								else
								{
									OutRightBt(true);
									OnLeftBt(true);
								}
							}
							break;
						case 100:
							{
								AttackAuto();
							}
							break;
						default:
							break;
					}
				}
			}
			// If both flags are set, left wins.
			if (isLeft)
			{
				move.x = -1;
			}
			else if (isRight)
			{
				move.x = 1;
			}
			else
			{
				move.x = 0;
			}
		}
		else if ((GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut))
		{
			// Held arrow keys take priority over the touch flags, and a held Left beats a held
			// Right.
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				move.x = -1;
			}
			else if (Input.GetKey(KeyCode.RightArrow))
			{
				move.x = 1;
			}
			else if (isLeft)
			{
				move.x = -1;
			}
			else if (isRight)
			{
				move.x = 1;
			}
			else
			{
				move.x = 0;
			}

			// Jump is called directly here, so it has no AutoPlay guard; OnSkillBt1-3 below
			// likewise have none.
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				Jump();
			}

			// OnDashBt and the attack handlers receive isTrue false. Their guard therefore rejects
			// these keys whenever AutoPlay is set.
			if (Input.GetKeyDown(KeyCode.Z))
			{
				OnDashBt(false);
			}
			if (Input.GetKeyDown(KeyCode.X))
			{
				OnSkillBt1();
			}
			if (Input.GetKeyDown(KeyCode.C))
			{
				OnSkillBt2();
			}
			if (Input.GetKeyDown(KeyCode.V))
			{
				OnSkillBt3();
			}
			if (Input.GetKeyDown(KeyCode.Space))
			{
				OnAttackBt(false);
			}
			if (Input.GetKeyUp(KeyCode.Space))
			{
				OutAttackBt(false);
			}
		}

		// In dash, jump, fall or skill states, a clone of the body chosen by PlayerPrefs
		// "indexbody" spawns every TimeShadowRate seconds. It is offset 0.5 on z and starts at the
		// same animation name and normalized time. A rate of 0.05 gives up to 20 clones per
		// second.
		if (playerState == PlayerState.dash || playerState == PlayerState.jump || playerState == PlayerState.jump_down || playerState == PlayerState.skill)
		{
			if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing && TimeShadow < Time.time)
			{
				TimeShadow = Time.time + TimeShadowRate;
				Transform tranPoolPlayer = PoolPlayer.Instance.CreatePlayer("Player_Clone" + PlayerPrefs.GetInt("indexbody"));
				tranPoolPlayer.position = transform.position + new Vector3(0, 0, 0.5f);
				tranPoolPlayer.rotation = transform.rotation;
				tranPoolPlayer.GetComponentInChildren<ClonePlayerControl>().Init(currentAnimation, anim.GetCurrentAnimatorStateInfo(0).normalizedTime);
			}
		}
		MoveMent(move);
	}

	/// <summary>
	/// A linear scan that keeps the enemy with the smallest horizontal distance; y is ignored and
	/// on a tie the earlier entry wins. With the player at x 0 and enemies at 5, -3 and 4, it
	/// returns the one at -3. An empty list returns null.
	/// </summary>
	public EnemyBase GetETarget()
	{
		if (WaveManager.Instance.ListEBase.Count > 0)
		{
			EnemyBase eBase = null;
			for (int i = 0; i < WaveManager.Instance.ListEBase.Count; i++)
			{
				if (eBase == null)
				{
					eBase = WaveManager.Instance.ListEBase[i];
				}
				else
				{
					if (Mathf.Abs(WaveManager.Instance.ListEBase[i].transform.position.x - transform.position.x) < Mathf.Abs(eBase.transform.position.x - transform.position.x))
					{
						eBase = WaveManager.Instance.ListEBase[i];
					}
				}
			}
			return eBase;
		}
		return null;
	}

	/// <summary>
	/// The range follows skill readiness, in this order: 30 if skill 1 or 3 is unlocked and off
	/// cooldown, else 3.5 if skill 2 is, else 3.
	/// </summary>
	public float GetDistanceAttack(Transform trsE)
	{
		if (((unlockSk1 && TimeSkill1 < Time.time) || (unlockSk3 && TimeSkill3 < Time.time)))
		{
			return 30;
		}

		if (unlockSk2 && TimeSkill2 < Time.time)
		{
			return 3.5f;
		}

		return 3;
	}

	/// <summary>
	/// Facing is read from eulerAngles.y: 0 faces +x and 180 faces -x. Example: player at x 0
	/// facing right, enemy at x 4, no skill ready. Neither facing test fires, the range is 3, and 4
	/// &gt; 3 returns 3, so AutoPlay walks closer.
	/// </summary>
	public int CheckAttackEnemy(Transform trsE)
	{
		// While hit or stunned, AutoPlay sends no input, so it cannot interrupt the recovery.
		if (playerState == PlayerState.hit || playerState == PlayerState.stun)
		{
			return 0;
		}

		if (trsE == null)
		{
			return 0;
		}


		if (transform.position.x < trsE.position.x)
		{
			if (transform.eulerAngles.y != 0)
			{
				return 1;
			}
		}

		if (transform.position.x > trsE.position.x)
		{
			if (Mathf.Approximately(transform.eulerAngles.y, 0))
			{
				return 2;
			}
		}

		// Also stores the range in the inherited DistanceAttack field, so other readers see the
		// value from the last check.
		DistanceAttack = GetDistanceAttack(trsE);
		if (Mathf.Abs(transform.position.x - trsE.position.x) > DistanceAttack)
		{
			return 3;
		}

		// In range, but an attack or skill is still running because acceptAttack is false.
		if (!acceptAttack)
		{
			return 4;
		}

		return 100;
	}

	/// <summary>
	/// Direction flags are released first, so the character stands still while it attacks.
	/// </summary>
	private void AttackAuto()
	{
		OutLeftBt(true);
		OutRightBt(true);
		if (isGroud)
		{
			// On the ground the priority is skill 1, then skill 3, then skill 2. After those it
			// uses a normal attack when the target is below y 0, and otherwise a jump to reach it.
			if (unlockSk1 && TimeSkill1 < Time.time)
			{
				OnSkill1(true);
			}
			else if (unlockSk3 && TimeSkill3 < Time.time)
			{
				OnSkill3(true);
			}
			else if (unlockSk2 && TimeSkill2 < Time.time)
			{
				OnSkill2(true);
			}
			else
			{
				if (ETarget.transform.position.y < 0)
				{
					OnAttackBt(true);
				}
				else
				{
					OnJumpBt(true);
				}
			}
		}
		else
		{
			// In the air only skill 2 or an air attack is possible.
			if (unlockSk2 && TimeSkill2 < Time.time)
			{
				OnSkill2(true);
			}
			else
			{
				if (ETarget.transform.position.y >= 0)
				{
					// Air attacks fire only while vertical velocity is between -10 and 8, so not
					// at the start of a fast rise or during a steep fall.
					if (rbody.velocity.y <= 8)
					{
						if (rbody.velocity.y >= -10)
						{
							OnAttackBt(true);
						}
					}
				}
			}
		}
	}
	#region ANIMATION

	public void CallShake()
	{
		if (CameraControl.Instance != null)
		{
			// Shakes for 0.3 and does nothing when no camera controller exists.
			CameraControl.Instance.Shake(0.3f);
		}
	}

	/// <summary>
	/// Adds a variant suffix to a base slash name before spawning it, and only in the playing or
	/// tuTut states. Names that match no case are spawned unchanged.
	/// </summary>
	public void CreateSlashAttck(string name)
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (wp != null)
			{
				#region CALL slash

				switch (name)
				{
					case "Slash1":
						// Variant by wp.indexImage: below 4 or exactly 12 gives -1, 4-7 gives -2,
						// 8-11 gives -3, 13 gives -4, and 14 or more gives -5. For example,
						// indexImage 9 with "Slash2" spawns "Slash2-3". The same mapping repeats
						// for every base name below.
						if (wp.indexImage < 4 || wp.indexImage == 12)
						{
							name = "Slash1-1";
						}
						else if (wp.indexImage < 8)
						{
							name = "Slash1-2";
						}
						else if (wp.indexImage < 12)
						{
							name = "Slash1-3";
						}
						else if (wp.indexImage == 13)
						{
							name = "Slash1-4";
						}
						else
						{
							name = "Slash1-5";
						}
						break;
					case "Slash2":
						if (wp.indexImage < 4 || wp.indexImage == 12)
						{
							name = "Slash2-1";
						}
						else if (wp.indexImage < 8)
						{
							name = "Slash2-2";
						}
						else if (wp.indexImage < 12)
						{
							name = "Slash2-3";
						}
						else if (wp.indexImage == 13)
						{
							name = "Slash2-4";
						}
						else
						{
							name = "Slash2-5";
						}
						break;
					case "Slash3":
						if (wp.indexImage < 4 || wp.indexImage == 12)
						{
							name = "Slash3-1";
						}
						else if (wp.indexImage < 8)
						{
							name = "Slash3-2";
						}
						else if (wp.indexImage < 12)
						{
							name = "Slash3-3";
						}
						else if (wp.indexImage == 13)
						{
							name = "Slash3-4";
						}
						else
						{
							name = "Slash3-5";
						}
						break;
					case "Slash4":
						if (wp.indexImage < 4 || wp.indexImage == 12)
						{
							name = "Slash4-1";
						}
						else if (wp.indexImage < 8)
						{
							name = "Slash4-2";
						}
						else if (wp.indexImage < 12)
						{
							name = "Slash4-3";
						}
						else if (wp.indexImage == 13)
						{
							name = "Slash4-4";
						}
						else
						{
							name = "Slash4-5";
						}
						break;
					case "SlashDash":
						if (wp.indexImage < 4 || wp.indexImage == 12)
						{
							name = "SlashDash-1";
						}
						else if (wp.indexImage < 8)
						{
							name = "SlashDash-2";
						}
						else if (wp.indexImage < 12)
						{
							name = "SlashDash-3";
						}
						else if (wp.indexImage == 13)
						{
							name = "SlashDash-4";
						}
						else
						{
							name = "SlashDash-5";
						}
						break;
					case "SlashJump2":
						if (wp.indexImage < 4 || wp.indexImage == 12)
						{
							name = "SlashJump2-1";
						}
						else if (wp.indexImage < 8)
						{
							name = "SlashJump2-2";
						}
						else if (wp.indexImage < 12)
						{
							name = "SlashJump2-3";
						}
						else if (wp.indexImage == 13)
						{
							name = "SlashJump2-4";
						}
						else
						{
							name = "SlashJump2-5";
						}
						break;
					case "SlashJumpAttack1":
						if (wp.indexImage < 4 || wp.indexImage == 12)
						{
							name = "SlashJumpAttack1-1";
						}
						else if (wp.indexImage < 8)
						{
							name = "SlashJumpAttack1-2";
						}
						else if (wp.indexImage < 12)
						{
							name = "SlashJumpAttack1-3";
						}
						else if (wp.indexImage == 13)
						{
							name = "SlashJumpAttack1-4";
						}
						else
						{
							name = "SlashJumpAttack1-5";
						}
						break;
				}

				#endregion
			}
			else if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.tutorial)
			{
				#region CALL slash tutorial

				// With wp null in a tutorial game, every slash uses its -2 variant.
				switch (name)
				{
					case "Slash1":
						name = "Slash1-2";
						break;
					case "Slash2":
						name = "Slash2-2";
						break;
					case "Slash3":
						name = "Slash3-2";
						break;
					case "Slash4":
						name = "Slash4-2";
						break;
					case "SlashDash":
						name = "SlashDash-2";
						break;
					case "SlashJump2":
						name = "SlashJump2-2";
						break;
					case "SlashJumpAttack1":
						name = "SlashJumpAttack1-2";
						break;
				}

				#endregion
			}
			else
			{
				#region CALL slash tuTut

				// With wp null outside the tutorial, every slash uses its -1 variant.
				switch (name)
				{
					case "Slash1":
						name = "Slash1-1";
						break;
					case "Slash2":
						name = "Slash2-1";
						break;
					case "Slash3":
						name = "Slash3-1";
						break;
					case "Slash4":
						name = "Slash4-1";
						break;
					case "SlashDash":
						name = "SlashDash-1";
						break;
					case "SlashJump2":
						name = "SlashJump2-1";
						break;
					case "SlashJumpAttack1":
						name = "SlashJumpAttack1-1";
						break;
				}

				#endregion
			}
			// The slash is spawned at z -1 and parented to the player so it follows the player's
			// movement. It is kept in slahObj so Jump and OnDash can remove it early.
			Transform objTran = PoolPlayer.Instance.CreatePlayer(name);
			objTran.position = transform.position + new Vector3(0, 0, -1);
			objTran.rotation = transform.rotation;
			objTran.parent = transform;
			slahObj = objTran;
		}
	}

	public void CreateSlashSkill1(string name)
	{
		// The effect is parented to HandR with the hand's pose, so it tracks the hand's animation.
		Transform objTran = PoolPlayer.Instance.CreatePlayer(name);
		objTran.position = HandR.position;
		objTran.rotation = HandR.rotation;
		objTran.parent = HandR;
	}

	public void CreateSlashSkillSword1(string name)
	{
		Transform objTran = PoolPlayer.Instance.CreatePlayer(name);
		// Spawned at z +1 relative to the player and parented to it.
		objTran.position = transform.position + new Vector3(0, 0, 1);
		objTran.rotation = transform.rotation;
		objTran.parent = transform;
	}

	public void CreateEffHandSkill3(string name)
	{
		Transform objTran = PoolPlayer.Instance.CreatePlayer(name);
		objTran.position = HandR.position;
		objTran.rotation = HandR.rotation;
		objTran.parent = HandR;
	}

	public void CreateSlashSkill3(string name)
	{
		// Unlike the other effects, this one comes from the PoolManager "effect" pool rather than
		// PoolPlayer, and it rides on Sword.
		Transform objTran = PoolManager.Pools["effect"].Spawn(name);
		objTran.position = Sword.position;
		objTran.rotation = Sword.rotation;
		objTran.parent = Sword;
	}
	#endregion

	/// <summary>
	/// Only starts the jump animation and sets the jump state. OnJump, which applies the upward
	/// velocity, is not called in this class.
	/// </summary>
	private void Jump()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (isGroud)
			{
				// A skill can be jumped out of only while CanOutSkill is open.
				if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.dash || playerState == PlayerState.dash ||
					playerState == PlayerState.attack || (playerState == PlayerState.skill && CanOutSkill))
				{
					// Dash turns gravity off, so a jump started from a dash has to turn it back
					// on.
					if (!rbody.useGravity)
					{
						rbody.useGravity = true;
					}
					CanOutSkill = false;
					acceptAttack = true;
					if (slahObj != null && slahObj.gameObject.activeInHierarchy)
					{
						PoolPlayer.Instance.DesObj(slahObj);
					}
					AudioControl.Instance.OnJump();
					ResetCountAttack();
					anim.Play("Idle_Jump", 0, 0f);
					playerState = PlayerState.jump;
				}
			}
		}
	}

	/// <summary>
	/// The idle/run switch and the steering apply only in the playing or tuTut states. Dash
	/// velocity, fall detection and clamping always run.
	/// </summary>
	private void MoveMent(Vector3 _move)
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			#region SOLVE Idle và RUN

			// Only run→idle and idle→run switch here. Attacks, jumps and skills keep their own
			// animation whatever move.x is.
			if (_move.x == 0)
			{
				if (playerState == PlayerState.run)
				{
					anim.Play("Idle", 0, 0f);
					OnIdle();
				}
			}
			else
			{
				if (playerState == PlayerState.idle)
				{
					anim.Play("Run", 0, 0f);
					OnRun();
				}
			}

			#endregion

			#region QUAY RA TRƯỚC SAU

			// Facing and steering apply only in these states. Grounded attacks keep the velocity
			// set by AddForceAttack, while airborne attacks can still be steered.
			if (playerState == PlayerState.run || playerState == PlayerState.idle || playerState == PlayerState.jump || playerState == PlayerState.jump_down || (!isGroud && playerState == PlayerState.attack))
			{
				if (_move.x < 0)
				{
					transform.eulerAngles = new Vector3(0, 180f, 0);
				}
				else if (_move.x > 0)
				{
					transform.eulerAngles = Vector3.zero;
				}

				if (!AttackJump2)
				{
					rbody.velocity = new Vector3(_move.x * speed, rbody.velocity.y, 0);

					// AutoPlay dashes toward a target outside attack range as soon as the dash
					// cooldown TimeDash has passed.
					if (AutoPlay && ETarget != null && ETarget.enemyState != EnemyBase.EnemyState.die)
					{
						if (Mathf.Abs(transform.position.x - ETarget.transform.position.x) > GetDistanceAttack(ETarget.transform))
						{
							if (TimeDash < Time.time)
							{
								DashBt(true);
							}
						}
					}
				}
			}

			#endregion
		}

		#region SOLVE Dash

		// transform.right.x is 1 or -1 at a y rotation of 0 or 180, so with speedDash 20 and
		// scaleSpeedD 1 the velocity is ±20 on x. Vertical velocity is zeroed, so a dash holds its
		// height.
		if (playerState == PlayerState.dash)
		{
			rbody.velocity = new Vector3(transform.right.x * speedDash * scaleSpeedD,
			0, 0);
		}

		#endregion

		#region RƠI XUỐNG VÀ CHẠM ĐẤT

		else if (rbody.velocity.y <= -0.1f) // FALL
		{
			// Falling faster than 0.1 from run, idle or jump switches to the fall. Because of the
			// else, this check is skipped during a dash.
			if (playerState == PlayerState.run || playerState == PlayerState.idle || playerState == PlayerState.jump)
			{
				anim.Play("Jump_Fall", 0, 0f);
				isGroud = false;
				OnJumpDown();
			}
		}

		#endregion

		#region CLAMP

		// Keeps x and y within bounds taken from the main camera position, GameManager's
		// ScreenWidth and ScreenHeight, and margins of 0.3 (x) and 0.3/0.2 (y). z is left as it
		// is.
		if (GameManager.Instance != null)
		{
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x + GameManager.Instance.ScreenWidth + 0.3f,
				Camera.main.transform.position.x - GameManager.Instance.ScreenWidth - 0.3f),
				Mathf.Clamp(transform.position.y, Camera.main.transform.position.y + GameManager.Instance.ScreenHeight + 0.3f,
					Camera.main.transform.position.y - GameManager.Instance.ScreenHeight - 0.2f), transform.position.z);
		}

		#endregion
	}

	/// <summary>
	/// Melee hit that knocks the player back. It acts only in the playing state, so tuTut and other
	/// states take no damage.
	/// </summary>
	public override void hit(float _hpD, bool isFall, Vector3 posAttack)
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		base.hit(_hpD, isFall, posAttack);

		// Shield reduces damage as d*d/(d+shield). For example, d 20 and shield 5 give 400/25 =
		// 16, and shield 0 leaves d unchanged. The later int casts drop fractions, so 16.7 costs
		// 16.
		_hpD = (_hpD * _hpD) / (_hpD + shield);
		AudioControl.Instance.OnPlayerHit();
		// A result of zero or less becomes 1.
		if (_hpD <= 0)
		{
			_hpD = 1;
		}
		_hp -= (int)_hpD;
		DamageTaken -= (int)_hpD;
		hpPlayerControl.Instance.change(_hp / hp, (int)_hp, (int)hp);

		if (_hp > 0)
		{
			// During a skill, the damage still applies but there is no hit animation, knockback or
			// hit state.
			if (isFall && playerState != PlayerState.skill)
			{
				PoolManager.Pools["effect"].Spawn("HitPlayer").position = rootPos.position + new Vector3(0, 0, -3);
				GameManager.Instance.CreateTextHp(rootPos, (int)_hpD, false, true);
				CancelInvoke();

				anim.Play("BeHit", 0, 0f);
				rbody.useGravity = true;
				// Pushes 12 units away from the attacker on x. Downward vertical velocity is kept
				// and upward velocity is cancelled.
				rbody.velocity = new Vector3(Mathf.Sign(transform.position.x - posAttack.x) * 12, rbody.velocity.y <= 0 ? rbody.velocity.y : 0, 0);
				OnHit();
			}
		}
		else
		{
			DieCall(1);
		}
	}

	/// <summary>
	/// Hit with no stagger. It always shows the hit effect and number and allows air attacks again,
	/// but leaves state and movement alone.
	/// </summary>
	public override void hit(float _hpD)
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		base.hit(_hpD);

		_hpD = (_hpD * _hpD) / (_hpD + shield);

		if (_hpD <= 0)
		{
			_hpD = 1;
		}

		AudioControl.Instance.OnPlayerHit();
		canAttackJump = true;
		_hp -= (int)_hpD;
		DamageTaken -= (int)_hpD;
		hpPlayerControl.Instance.change(_hp / hp, (int)_hp, (int)hp);

		PoolManager.Pools["effect"].Spawn("HitPlayer").position = rootPos.position + new Vector3(0, 0, -3);

		GameManager.Instance.CreateTextHp(rootPos, (int)_hpD, false, true);

		if (_hp <= 0)
		{
			DieCall(1);
		}
	}

	/// <summary>
	/// Stunning hit. Damage always applies, but dash and skill states resist the stun itself.
	/// </summary>
	public override void hit(float _hpD, bool isStun)
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		base.hit(_hpD, isStun);

		_hpD = (_hpD * _hpD) / (_hpD + shield);

		if (_hpD <= 0)
		{
			_hpD = 1;
		}

		AudioControl.Instance.OnPlayerHit();
		_hp -= (int)_hpD;
		DamageTaken -= (int)_hpD;
		canAttackJump = true;
		hpPlayerControl.Instance.change(_hp / hp, (int)_hp, (int)hp);

		if (_hp > 0)
		{
			if (playerState != PlayerState.dash && playerState != PlayerState.skill)
			{
				PoolManager.Pools["effect"].Spawn("HitPlayer").position = rootPos.position + new Vector3(0, 0, -3);

				GameManager.Instance.CreateTextHp(rootPos, (int)_hpD, false, true);
				CancelInvoke();

				rbody.useGravity = true;
				playerState = PlayerState.stun;
				anim.Play("Stun", 0, 0f);
				// A stun stops horizontal motion and keeps only downward vertical velocity.
				rbody.velocity = new Vector3(0, rbody.velocity.y <= 0 ? rbody.velocity.y : 0, 0);
				OnHit();
			}
		}
		else
		{
			DieCall(1);
		}
	}

	#region Event button touch

	/// <summary>
	/// Each button handler below shares one guard: it acts only in playing or tuTut, and while
	/// AutoPlay is on it accepts only calls with isTrue true, which come from the AutoPlay code.
	/// Touch and key input is therefore ignored during AutoPlay.
	/// </summary>
	public override void OnLeftBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OnLeftBt(isTrue);
		isLeft = true;
	}
	public override void OutLeftBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OutLeftBt(isTrue);
		isLeft = false;
	}
	public override void OnRightBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OnRightBt(isTrue);
		isRight = true;
	}
	public override void OutRightBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OutRightBt(isTrue);
		isRight = false;
	}
	public override void OnJumpBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OnJumpBt(isTrue);
		Jump();
	}
	/// <summary>
	/// Requires the TimeDash cooldown to have passed. It faces the held direction, enters dash and
	/// plays the Dash animation. The cooldown, gravity and layer are set by OnDash, and the motion
	/// by MoveMent.
	/// </summary>
	public void OnDashBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}

		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (TimeDash < Time.time)
			{
				// A skill can be dashed out of only while CanOutSkill is open.
				if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.jump || playerState == PlayerState.jump_down
					|| playerState == PlayerState.attack || (playerState == PlayerState.skill && CanOutSkill))
				{
					if (move.x < 0)
					{
						transform.eulerAngles = new Vector3(0, 180f, 0);
					}
					else if (move.x > 0)
					{
						transform.eulerAngles = Vector3.zero;
					}
					playerState = PlayerState.dash;
					ResetCountAttack();
					CanOutSkill = false;
					anim.Play("Dash", 0, 0f);
				}
			}
		}
	}

	/// <summary>
	/// AutoPlay calls this with true, which passes the guard in OnDashBt.
	/// </summary>
	public override void DashBt(bool isTrue = false)
	{
		base.DashBt(isTrue);
		OnDashBt(isTrue);
	}

	/// <summary>
	/// Routes to OnSkillBt1 only when skill 1 is unlocked; OnSkillBt1 then checks cooldown,
	/// grounding and state. OnSkill2 and OnSkill3 follow the same pattern.
	/// </summary>
	public override void OnSkill1(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OnSkill1(isTrue);
		if (unlockSk1)
		{
			OnSkillBt1();
		}
	}

	public override void OnSkill2(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OnSkill2(isTrue);
		if (unlockSk2)
		{
			OnSkillBt2();
		}
	}

	public override void OnSkill3(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OnSkill3(isTrue);
		if (unlockSk3)
		{
			OnSkillBt3();
		}
	}

	/// <summary>
	/// The coroutine is stopped by name before it is started again, so repeated calls restart it
	/// rather than run copies side by side.
	/// </summary>
	public void ChangeCanOutSkill()
	{
		CanOutSkill = true;
		StopCoroutine("ChangeBoolAfterSkill");
		StartCoroutine("ChangeBoolAfterSkill");
	}

	/// <summary>
	/// Ground attacks cycle Attack1 to Attack4. From a reset (countAttack 5) the step goes 6 &gt; 4
	/// and wraps to 1; after that 3 becomes Attack4 and the next press wraps to Attack1. A dash
	/// always gives DashAttack, and air attacks alternate JumpAttack1 and JumpAttack2.
	/// </summary>
	public override void OnAttackBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}

		#region ATTACK
		base.OnAttackBt(isTrue);
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			base.OnAttackBt(false);
			// Set even when no attack starts, so a held button still chains once the current
			// attack ends.
			isAttack = true;
			if (acceptAttack)
			{
				if (isGroud)
				{
					if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.attack)
					{
						countAttack++;
						if (countAttack > 4)
						{
							countAttack = 1;
						}
						anim.Play("Attack" + countAttack, 0, 0f);
						OnAttack();
					}
					// DASH ATTACK
					else if (playerState == PlayerState.dash)
					{
						countAttack++;
						if (countAttack > 1)
						{
							countAttack = 1;
						}
						anim.Play("DashAttack", 0, 0f);
						OnAttackDash();
					}
				}
				else
				{
					if (playerState == PlayerState.jump || playerState == PlayerState.jump_down || playerState == PlayerState.attack)
					{
						// After one air attack sequence ends in mid-air, further air attacks are
						// blocked until landing or a hit.
						if (!canAttackJump)
						{
							return;
						}
						countAttack++;
						if (countAttack > 2)
						{
							countAttack = 1;
						}
						anim.Play("JumpAttack" + countAttack, 0, 0f);
						OnAttackJump();
					}
				}
			}
		}
		#endregion
	}

	public override void OutAttackBt(bool isTrue = false)
	{
		if ((GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && GameStatesControl.Instance.gameState != GameStatesControl.GameState.tuTut) || (AutoPlay && isTrue == false))
		{
			return;
		}
		base.OutAttackBt(isTrue);
		// Once released, the Check* exit methods stop chaining new attacks.
		isAttack = false;
	}

	public void OnSkillBt1()
	{
		#region SKILL

		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			// Needs skill 1 off cooldown and unlocked, the player on the ground, and acceptAttack
			// set.
			if (Time.time > TimeSkill1 && unlockSk1 && isGroud && acceptAttack)
			{
				if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.dash)
				{
					if (playerState == PlayerState.dash)
					{
						// OnSkill accepts only idle, run, jump or jump_down, so a dash is ended
						// first through OutDash.
						OutDash();
					}
					anim.Play("Skill1", 0, 0f);
					OnSkill();

					if (InitUIPlayerControl.Instance != null)
					{
						// CoolDown is a percentage cut. For example, countDownSkill1 10 with
						// CoolDown 20 gives 10 * 80 / 100 = 8 seconds. The cooldown and the gray
						// overlay GraySkill[0] are set only when InitUIPlayerControl.Instance
						// exists.
						TimeSkill1 = Time.time + countDownSkill1 * (100 - rtValue.CoolDown) / 100f;
						InitUIPlayerControl.Instance.GraySkill[0].CallActive(countDownSkill1 * (100 - rtValue.CoolDown) / 100f);
					}
				}
			}
		}

		#endregion
	}

	public void OnSkillBt2()
	{
		#region SKILL 2

		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			// Unlike skills 1 and 3, skill 2 does not require the ground.
			if (Time.time > TimeSkill2 && unlockSk2 && acceptAttack)
			{
				if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.dash || playerState == PlayerState.jump || playerState == PlayerState.jump_down)
				{
					if (playerState == PlayerState.dash)
					{
						OutDash();
					}
					else if (playerState == PlayerState.jump || playerState == PlayerState.jump_down)
					{
						// In the air, motion stops and the state is forced to idle before OnSkill
						// runs.
						rbody.velocity = Vector3.zero;
						playerState = PlayerState.idle;
					}
					anim.Play("Skill2", 0, 0f);
					OnSkill();

					if (InitUIPlayerControl.Instance != null)
					{
						TimeSkill2 = Time.time + countDownSkill2 * (100 - rtValue.CoolDown) / 100f;
						InitUIPlayerControl.Instance.GraySkill[1].CallActive(countDownSkill2 * (100 - rtValue.CoolDown) / 100f);
					}
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Same rules as skill 1, with TimeSkill3, countDownSkill3 and GraySkill[2].
	/// </summary>
	public void OnSkillBt3()
	{
		#region SKILL 3

		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (Time.time > TimeSkill3 && unlockSk3 && isGroud && acceptAttack)
			{
				if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.dash)
				{
					if (playerState == PlayerState.dash)
					{
						OutDash();
					}
					anim.Play("Skill3", 0, 0f);
					OnSkill();

					if (InitUIPlayerControl.Instance != null)
					{
						TimeSkill3 = Time.time + countDownSkill3 * (100 - rtValue.CoolDown) / 100f;
						InitUIPlayerControl.Instance.GraySkill[2].CallActive(countDownSkill3 * (100 - rtValue.CoolDown) / 100f);
					}
				}
			}
		}

		#endregion
	}

	public void AddForceSkill3()
	{
		// Sets 15 units along the facing and zeroes vertical velocity.
		rbody.velocity = new Vector3(transform.right.x * 15, 0);
	}

	public void OnSkill()
	{
		// From any other state, nothing changes even though the skill animation has already been
		// played.
		if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.jump || playerState == PlayerState.jump_down)
		{
			ResetCountAttack();
			playerState = PlayerState.skill;
			acceptAttack = false;
			// Moves the object to the "skill" layer. OnIdle, OnRun, OnAttack and OnHit put it back
			// on "player".
			gameObject.layer = LayerMask.NameToLayer("skill");
			AttackJump2 = false;
			rbody.useGravity = true;
			rbody.velocity = Vector3.zero;
		}
	}

	public void CallSkill1()
	{
		// call skill 1
		Transform objTran = PoolPlayer.Instance.CreatePlayer("Skill1");
		// Centred on the camera's x and y at z 0, not on the player.
		objTran.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
	}

	public void CheckMaxSkill2()
	{
		// Drives the player straight down at 80.
		rbody.velocity = new Vector3(0, -80, 0);
	}

	public void CallSkill3()
	{
		// call skill 3
		Transform objTran = PoolPlayer.Instance.CreatePlayer("SlashSkill3Obj");
		objTran.gameObject.GetComponent<Skill3RenderControl>().Init(transform);
	}
	#endregion

	/// <summary>
	/// The player is parented to pos and placed at local z -1, with gravity off so it stays there.
	/// The stun state makes AutoPlay stop issuing input.
	/// </summary>
	public override void OnHitBoss3(Transform pos)
	{
		base.OnHitBoss3(pos);
		ResetCountAttack();
		transform.parent = pos;
		rbody.useGravity = false;
		rbody.velocity = Vector3.zero;
		transform.localPosition = new Vector3(0, 0, -1);
		playerState = PlayerState.stun;
		anim.Play("Shackle", 0, 0f);
	}

	public override void OutHitBoss3()
	{
		base.OutHitBoss3();
		// A dead player stays attached. Otherwise isGroud is cleared, so OutHit picks the fall
		// branch until a collision reports the ground.
		if (playerState != PlayerState.die)
		{
			transform.parent = null;
			rbody.useGravity = true;
			isGroud = false;
			acceptAttack = true;
			canAttackJump = true;
			AttackJump2 = false;
			OutHit();
		}
	}

	private void ChangeCurr(string name)
	{
		currentAnimation = name;
	}

	/// <summary>
	/// Time.timeScale is global, and Time.time advances at that scale, so cooldowns and afterimage
	/// timing stretch with it as well.
	/// </summary>
	public void ChangeTimeScaleSkill1(float value)
	{
		CurrentTimeScale = value;
		Time.timeScale = value;
	}

	/// <summary>
	/// Ends a skill and returns to idle or run according to move.x. In the win state it plays
	/// Victory under the spawm state.
	/// </summary>
	public void OutSkill()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (playerState == PlayerState.skill)
			{
				acceptAttack = true;
				if (move.x == 0)
				{
					playerState = PlayerState.idle;
					anim.Play("Idle", 0, 0f);
					OnIdle();
				}
				else
				{
					playerState = PlayerState.run;
					anim.Play("Run", 0, 0f);
					OnRun();
				}
				CanOutSkill = false;
			}
		}
		else if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
		{
			playerState = PlayerState.spawm;
			anim.Play("Victory", 0, 0f);
		}
	}

	/// <summary>
	/// Puts the player in the hit state and resets every attack flag. countAttack ends at 5 because
	/// ResetCountAttack runs after the 0.
	/// </summary>
	public void OnHit()
	{
		CancelInvoke();
		acceptAttack = true;
		countAttack = 0;
		canAttackJump = true;
		playerState = PlayerState.hit;
		ResetCountAttack();
		AttackJump2 = false;
		gameObject.layer = LayerMask.NameToLayer("player");
		if (!rbody.useGravity)
		{
			rbody.useGravity = true;
		}
		CanOutSkill = false;
	}

	/// <summary>
	/// Leaves hit or stun for idle, run or fall according to grounding and move.x. Outside play, a
	/// grounded win plays Victory and an airborne player falls.
	/// </summary>
	public void OutHit()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (playerState == PlayerState.hit || playerState == PlayerState.stun)
			{
				if (isGroud)
				{
					/// IDLE OR RUN
					if (move.x == 0)
					{
						playerState = PlayerState.idle;
						anim.Play("Idle", 0, 0f);
						OnIdle();
					}
					else
					{
						playerState = PlayerState.run;
						anim.Play("Run", 0, 0f);
						OnRun();
					}
				}
				else
				{
					playerState = PlayerState.jump_down;
					anim.Play("Fall_Loop", 0, 0f);
					OnJumpDown();
				}
			}
		}
		else
		{
			if (isGroud)
			{
				if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
				{
					playerState = PlayerState.spawm;
					anim.Play("Victory", 0, 0f);
				}
			}
			else
			{
				anim.Play("Jump_Fall", 0, 0f);
				playerState = PlayerState.jump_down;
				OnJumpDown();
			}
		}
	}

	public void OnIdle()
	{
		playerState = PlayerState.idle;
		// Only horizontal velocity is zeroed; y and z are kept.
		rbody.velocity = new Vector3(0, rbody.velocity.y, rbody.velocity.z);
		gameObject.layer = LayerMask.NameToLayer("player");
		acceptAttack = true;
		AttackJump2 = false;
		if (!rbody.useGravity)
		{
			rbody.useGravity = true;
		}
		CanOutSkill = false;
	}

	public void OnRun()
	{
		playerState = PlayerState.run;
		gameObject.layer = LayerMask.NameToLayer("player");
		AttackJump2 = false;
		acceptAttack = true;
		if (!rbody.useGravity)
		{
			rbody.useGravity = true;
		}
		CanOutSkill = false;
	}

	public void ChangeAcceptAttack()
	{
		acceptAttack = true;
	}

	/// <summary>
	/// Ends a ground attack without resetting countAttack. If the button is still held, the
	/// OnAttackBt call at the end moves to the next combo step.
	/// </summary>
	public void CheckOutAttack()
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		acceptAttack = true;
		if (isGroud)
		{
			if (move.x != 0)
			{
				anim.Play("Run", 0, 0f);
				OnRun();
			}
			else
			{
				// The idle branch sets the state but plays no animation.
				playerState = PlayerState.idle;
			}
		}
		else
		{
			anim.Play("Jump_Fall", 0, 0f);
			playerState = PlayerState.jump_down;
			OnJumpDown();
		}
		if (isAttack)
		{
			OnAttackBt(false);
		}
	}

	/// <summary>
	/// Same as CheckOutAttack, and also releases the AttackJump2 steering lock.
	/// </summary>
	public void CheckOutAttackJump()
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		acceptAttack = true;
		AttackJump2 = false;
		if (isGroud)
		{
			if (move.x != 0)
			{
				anim.Play("Run", 0, 0f);
				OnRun();
			}
			else
			{
				playerState = PlayerState.idle;
			}
		}
		else
		{
			anim.Play("Jump_Fall", 0, 0f);
			playerState = PlayerState.jump_down;
			OnJumpDown();
		}
		if (isAttack)
		{
			OnAttackBt(false);
		}
	}

	/// <summary>
	/// Unlike the other Check* methods, this does not set acceptAttack. If the button is not held
	/// and the player is airborne, the state is left as it is.
	/// </summary>
	public void CheckOutAttackJump1()
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		if (isAttack)
		{
			OnAttackBt(false);
		}
		else if (isGroud)
		{
			if (move.x != 0)
			{
				anim.Play("Run", 0, 0f);
				OnRun();
			}
			else
			{
				playerState = PlayerState.idle;
			}
		}
	}

	public void CheckOutAttackDash()
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		// Parking countAttack at 5 makes a chained attack start again from Attack1.
		countAttack = 5;
		acceptAttack = true;
		rbody.useGravity = true;
		if (isGroud)
		{
			if (move.x != 0)
			{
				anim.Play("Run", 0, 0f);
				OnRun();
			}
			else
			{
				playerState = PlayerState.idle;
			}
		}
		else
		{
			anim.Play("Jump_Fall", 0, 0f);
			playerState = PlayerState.jump_down;
			OnJumpDown();
		}
		if (isAttack)
		{
			OnAttackBt(false);
		}
	}

	public void OnAttack()
	{
		playerState = PlayerState.attack;
		gameObject.layer = LayerMask.NameToLayer("player");
		acceptAttack = false;
		AttackJump2 = false;
		// Faces the held direction as the attack begins, so a turn does not wait for MoveMent.
		if (move.x < 0)
		{
			transform.eulerAngles = new Vector3(0, 180f, 0);
		}
		else if (move.x > 0)
		{
			transform.eulerAngles = Vector3.zero;
		}
		if (!rbody.useGravity)
		{
			rbody.useGravity = true;
		}
	}

	public void AddForceAttack(float value)
	{
		// For example, value 5 while facing left sets x velocity to -5; y and z are kept.
		rbody.velocity = new Vector3(transform.right.x * value, rbody.velocity.y, rbody.velocity.z);
	}

	public void OnAttackDash()
	{
		playerState = PlayerState.attack;
		rbody.useGravity = true;
		gameObject.layer = LayerMask.NameToLayer("player");
		acceptAttack = false;
		AttackJump2 = false;
	}

	/// <summary>
	/// Ends an attack and resets the combo, unlike CheckOutAttack, which keeps the step for
	/// chaining.
	/// </summary>
	public void OutAttack()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (playerState == PlayerState.attack || playerState == PlayerState.idle || playerState == PlayerState.run)
			{
				acceptAttack = true;
				ResetCountAttack();

				if (isGroud)
				{
					if (move.x == 0)
					{
						anim.Play("Idle", 0, 0f);
						OnIdle();
					}
					else
					{
						anim.Play("Run", 0, 0f);
						OnRun();
					}
				}
				else
				{
					anim.Play("Jump_Fall", 0, 0f);
					playerState = PlayerState.jump_down;
					OnJumpDown();
				}
			}
		}
		else
		{
			ResetCountAttack();
			if (isGroud)
			{
				if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
				{
					playerState = PlayerState.spawm;
					anim.Play("Victory", 0, 0f);
				}
			}
			else
			{
				anim.Play("Jump_Fall", 0, 0f);
				playerState = PlayerState.jump_down;
				OnJumpDown();
			}
		}
	}

	public void OnAttackJump()
	{
		playerState = PlayerState.attack;
		gameObject.layer = LayerMask.NameToLayer("player");
		// Each air attack lifts the player to an upward velocity of 12 and keeps horizontal
		// motion.
		rbody.velocity = new Vector3(rbody.velocity.x, 12, rbody.velocity.z);
		acceptAttack = false;
		AttackJump2 = false;
		if (move.x < 0)
		{
			transform.eulerAngles = new Vector3(0, 180f, 0);
		}
		else if (move.x > 0)
		{
			transform.eulerAngles = Vector3.zero;
		}
	}

	public void OnAttackJump2()
	{
		playerState = PlayerState.attack;
		gameObject.layer = LayerMask.NameToLayer("player");
		// Stops horizontal motion as well, and AttackJump2 keeps MoveMent from steering until an
		// exit method clears it.
		rbody.velocity = new Vector3(0, 12, rbody.velocity.z);
		acceptAttack = false;
		AttackJump2 = true;
		if (move.x < 0)
		{
			transform.eulerAngles = new Vector3(0, 180f, 0);
		}
		else if (move.x > 0)
		{
			transform.eulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// Like OutAttack, but ending still airborne also clears canAttackJump.
	/// </summary>
	public void OutAttackJump()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (playerState == PlayerState.attack || playerState == PlayerState.jump || playerState == PlayerState.jump_down || playerState == PlayerState.idle || playerState == PlayerState.run)
			{
				acceptAttack = true;
				ResetCountAttack();

				if (isGroud)
				{
					if (move.x == 0)
					{
						anim.Play("Idle", 0, 0f);
						OnIdle();
					}
					else
					{
						anim.Play("Run", 0, 0f);
						OnRun();
					}
				}
				else
				{
					anim.Play("Jump_Fall", 0, 0f);
					playerState = PlayerState.jump_down;
					canAttackJump = false;
					OnJumpDown();
				}
			}
		}
		else
		{
			ResetCountAttack();
			if (isGroud)
			{
				if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
				{
					playerState = PlayerState.spawm;
					anim.Play("Victory", 0, 0f);
				}
			}
			else
			{
				anim.Play("Jump_Fall", 0, 0f);
				playerState = PlayerState.jump_down;
				canAttackJump = false;
				OnJumpDown();
			}
		}
	}

	/// <summary>
	/// Also accepts the dash state and turns gravity back on, since a dash attack can begin while
	/// dash has gravity off.
	/// </summary>
	public void OutAttackDash()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (playerState == PlayerState.attack || playerState == PlayerState.jump || playerState == PlayerState.jump_down || playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.dash)
			{
				acceptAttack = true;
				countAttack = 5;
				rbody.useGravity = true;
				ResetCountAttack();

				if (isGroud)
				{
					if (move.x == 0)
					{
						anim.Play("Idle", 0, 0f);
						OnIdle();
					}
					else
					{
						anim.Play("Run", 0, 0f);
						OnRun();
					}
				}
				else
				{
					anim.Play("Jump_Fall", 0, 0f);
					playerState = PlayerState.jump_down;
					OnJumpDown();
				}
			}
		}
		else
		{
			ResetCountAttack();
			if (isGroud)
			{
				if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
				{
					playerState = PlayerState.spawm;
					anim.Play("Victory", 0, 0f);
				}
			}
			else
			{
				anim.Play("Jump_Fall", 0, 0f);
				playerState = PlayerState.jump_down;
				OnJumpDown();
			}
		}
	}

	public void CheckAttackJump2()
	{
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
		{
			return;
		}
		rbody.useGravity = true;
		// Turns gravity on and drives the player straight down at 80.
		rbody.velocity = new Vector3(0, -80, 0);
	}

	/// <summary>
	/// 5 is above every combo limit (4 ground, 1 dash, 2 air), so the next increment always wraps
	/// to step 1.
	/// </summary>
	public void ResetCountAttack()
	{
		countAttack = 5;
	}

	public void OnJump()
	{
		// Horizontal velocity is kept, and z velocity is zeroed.
		rbody.velocity = new Vector3(rbody.velocity.x, highJump, 0);
		playerState = PlayerState.jump;
		isGroud = false;
		AttackJump2 = false;
		countAttack = 5;
		ChangeCurrentAnimation("Idle_Jump");
		ResetCountAttack();
	}

	public void OnJumpDown()
	{
		// isGroud is cleared only while actually descending faster than 0.1, so a fall that starts
		// at rest keeps the grounded flag.
		if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.jump || playerState == PlayerState.dash)
		{
			ResetCountAttack();
			playerState = PlayerState.jump_down;
			ChangeCurrentAnimation("Fall_Loop");
			if (rbody.velocity.y < -0.1f)
			{
				isGroud = false;
			}
			countAttack = 5;
			AttackJump2 = false;
		}
	}

	/// <summary>
	/// Same as OnJumpDown except that clones copy "Jump_Fall" instead of "Fall_Loop".
	/// </summary>
	public void OnJumpFall()
	{
		if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.jump || playerState == PlayerState.dash)
		{
			ResetCountAttack();
			playerState = PlayerState.jump_down;
			ChangeCurrentAnimation("Jump_Fall");
			if (rbody.velocity.y < -0.1f)
			{
				isGroud = false;
			}
			countAttack = 5;
			AttackJump2 = false;
		}
	}

	/// <summary>
	/// Airborne, the fall continues in Fall_Loop. Grounded, the player lands into Fall_Idle or Run
	/// according to move.x.
	/// </summary>
	public void OutJumpFall()
	{
		if (!isGroud)
		{
			if (playerState == PlayerState.jump || playerState == PlayerState.jump_down)
			{
				anim.Play("Fall_Loop", 0, 0f);
				OnJumpDown();
			}
		}
		else
		{
			if (move.x == 0)
			{
				anim.Play("Fall_Idle", 0, 0f);
				OnFallIdle();
			}
			else
			{
				anim.Play("Run", 0, 0f);
				OnRun();
			}
		}
	}

	public void OnFallIdle()
	{
		// Only landing states switch to idle, so an attack, skill or hit in progress is not cut
		// short.
		if (playerState == PlayerState.jump_down || playerState == PlayerState.jump || playerState == PlayerState.dash)
		{
			OnIdle();
		}
	}

	public void OutFallIdle()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (move.x == 0 && playerState == PlayerState.idle)
			{
				anim.Play("Idle", 0, 0f);
				OnIdle();
			}
		}
		else if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
		{
			playerState = PlayerState.spawm;
			anim.Play("Victory", 0, 0f);
		}
	}

	/// <summary>
	/// Starts the dash proper: sets the dash cooldown from basePlayer.countDownDash without the
	/// CoolDown reduction, moves to the "dash" layer, turns gravity off and restores full dash
	/// speed. countDash counts each dash.
	/// </summary>
	public void OnDash()
	{
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (playerState == PlayerState.idle || playerState == PlayerState.run || playerState == PlayerState.jump || playerState == PlayerState.jump_down || playerState == PlayerState.dash)
			{
				playerState = PlayerState.dash;
				AudioControl.Instance.OnDash();
				acceptAttack = true;

				if (slahObj != null && slahObj.gameObject.activeInHierarchy)
				{
					PoolPlayer.Instance.DesObj(slahObj);
				}

				if (InitUIPlayerControl.Instance != null)
				{
					TimeDash = Time.time + basePlayer.countDownDash;
					InitUIPlayerControl.Instance.GraySkill[3].CallActive(basePlayer.countDownDash);
				}

				gameObject.layer = LayerMask.NameToLayer("dash");
				scaleSpeedD = 1;
				rbody.useGravity = false;
				ChangeCurrentAnimation("Dash");
				AttackJump2 = false;
				countDash++;
			}
		}
		else if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
		{
			playerState = PlayerState.spawm;
			anim.Play("Victory", 0, 0f);
		}
	}

	/// <summary>
	/// Stops dash motion and turns gravity back on. Then, from jump, fall or dash, it falls or
	/// lands according to isGroud and move.x.
	/// </summary>
	public void ChangeSpeedDash()
	{
		scaleSpeedD = 0;
		rbody.useGravity = true;

		if (playerState == PlayerState.jump || playerState == PlayerState.jump_down || playerState == PlayerState.dash || playerState == PlayerState.dash)
		{
			if (!isGroud)
			{
				anim.Play("Jump_Fall", 0, 0f);
				OnJumpDown();
			}
			else
			{
				if (move.x == 0)
				{
					anim.Play("Fall_Idle", 0, 0f);
					OnFallIdle();
				}
				else
				{
					anim.Play("Run", 0, 0f);
					OnRun();
				}
			}
		}
	}

	/// <summary>
	/// Ends a dash into idle, run or fall. OnSkillBt1-3 call it so that OnSkill sees an accepted
	/// state.
	/// </summary>
	public override void OutDash()
	{
		base.OutDash();
		if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
		{
			if (playerState == PlayerState.dash || playerState == PlayerState.dash)
			{
				if (isGroud)
				{
					if (move.x == 0)
					{
						anim.Play("Idle", 0, 0f);
						OnIdle();
					}
					else
					{
						anim.Play("Run", 0, 0f);
						OnRun();
					}
				}
				else
				{
					anim.Play("Jump_Fall", 0, 0f);
					OnJumpDown();
				}
			}
		}
		else if (isGroud)
		{
			if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
			{
				playerState = PlayerState.spawm;
				anim.Play("Victory");
			}
		}
		else
		{
			anim.Play("Jump_Fall", 0, 0f);
			OnJumpDown();
		}
	}

	public void ChangeCurrentAnimation(string value)
	{
		currentAnimation = value;
	}

	/// <summary>
	/// Any collision while airborne counts as landing; the contact direction and the other object
	/// are not checked.
	/// </summary>
	protected override void DoCollisionEnter(Collision col)
	{
		base.DoCollisionEnter(col);
		if (!isGroud)
		{
			if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
			{
				isGroud = true;
				canAttackJump = true;
				if (playerState == PlayerState.jump || playerState == PlayerState.jump_down)
				{
					if (move.x == 0)
					{
						anim.Play("Fall_Idle", 0, 0f);
						OnFallIdle();
					}
					else
					{
						anim.Play("Run", 0, 0f);
						OnRun();
					}
				}
			}
			else
			{
				// Outside play, landing still sets the flags, and in the win state it plays
				// Victory.
				isGroud = true;
				canAttackJump = true;
				if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
				{
					playerState = PlayerState.spawm;
					anim.Play("Victory", 0, 0f);
				}
			}
		}
	}

	protected override void DoCollisionStay(Collision col)
	{
		base.DoCollisionStay(col);
		if (!isGroud)
		{
			// Catches landings that began while still rising. The player counts as grounded once
			// vertical velocity drops below 0.1 while touching something.
			if (rbody.velocity.y < 0.1f)
			{
				if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing || GameStatesControl.Instance.gameState == GameStatesControl.GameState.tuTut)
				{
					isGroud = true;
					canAttackJump = true;

					if (playerState == PlayerState.jump || playerState == PlayerState.jump_down)
					{
						if (move.x == 0)
						{
							anim.Play("Fall_Idle", 0, 0f);
							OnFallIdle();
						}
						else
						{
							anim.Play("Run", 0, 0f);
							OnRun();
						}
					}
				}
				else
				{
					isGroud = true;
					canAttackJump = true;
					if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
					{
						playerState = PlayerState.spawm;
						anim.Play("Victory", 0, 0f);
					}
				}
			}
		}
	}

	protected override void DoTriggerEnter(Collider col)
	{
		base.DoTriggerEnter(col);
		// "swordE" colliders deal melee hits with knockback away from the collider, and "skillE"
		// colliders deal plain hits. Both take damage from the EBase of their DamageEnemyControl.
		if (col.gameObject.tag == "swordE")
		{
			hit(col.GetComponent<DamageEnemyControl>().EBase.damage, true, col.transform.position);
		}

		if (col.gameObject.tag == "skillE")
		{
			hit(col.GetComponent<DamageEnemyControl>().EBase.damage);
		}
	}
}
