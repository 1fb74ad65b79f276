/*
 * Handles the player's shooting and everything the player touches. Awake subscribes to the
 * CharacterController2D collision and trigger events. onTriggerEnterEvent then sorts each trigger
 * by tag: it collects items, opens gates, records checkpoints, kills and respawns the player, or
 * finishes the level. Most results go through MapManager counters and GameManager screens. Respawn
 * and level-end steps are timed with LeanTween delayed calls.
 */
using UnityEngine;
using System;

public class CharacterAI : MonoBehaviour
{
	private CharacterController2D _controller;
	private Transform trans;
	/// <summary>
	/// Scratch position shared by the finish-gate bursts. Each delayed call overwrites x and y and
	/// leaves z as it was.
	/// </summary>
	private Vector3 posNormal;

	/// <summary>
	/// Tạo viên đạn ở shoot.
	/// </summary>
	public Transform shoot;
	public Transform bullet;
	public Transform particleCoin;
	public Transform particleStar;
	public Transform particleKey;
	public Transform particleDie;
	public Transform particleCheckPoint;

	private CharacterMove _characterMove;

	void Awake()
	{
		trans = transform;
		_controller = GetComponent<CharacterController2D>();
		// These subscriptions route the controller's hits and triggers into this class; without
		// them none of the handlers below run.
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		_characterMove = GetComponent<CharacterMove>();
	}

	public void Fire()
	{
		// Fire does nothing while MapManager reports no bullets left.
		if (!MapManager.GetInstance.HasBullet) return;

		var go = PathologicalGames.PoolManager.Pools["Particles"].Spawn(bullet, shoot.transform.position, Quaternion.identity);
		// Hands the player's facing, its x scale, to the bullet; BulletAI flies right only when
		// this value is exactly 1.
		go.GetComponent<BulletAI>().scaleX = transform.localScale.x;
		MapManager.GetInstance.SubBullet();
		SoundTrackUtils.GetInstance.PlayFire();
	}

	#region Event Trigger
	private void onTriggerExitEvent(Collider2D obj)
	{

	}

	private void onTriggerEnterEvent(Collider2D obj)
	{
		if (obj.tag.Equals(Tags.COIN, System.StringComparison.Ordinal))
		{
			Destroy(obj.gameObject);
			MapManager.GetInstance.UpdateCoin();
			SoundTrackUtils.GetInstance.PlayCollectCoin();
		}
		else if (obj.tag.Equals(Tags.STAR, System.StringComparison.Ordinal))
		{
			Destroy(obj.gameObject);
			MapManager.GetInstance.UpdateStar();
			SoundTrackUtils.GetInstance.PlayCollectStar();
		}
		else if (obj.tag.Equals(Tags.KEY, System.StringComparison.Ordinal))
		{
			Destroy(obj.gameObject);
			MapManager.GetInstance.UpdateKey();
		}
		else if (obj.tag.Equals(Tags.CANGAT, System.StringComparison.Ordinal))
		{
			// The gate opens only once MapManager reports the finish conditions are met; otherwise
			// a floating message is shown and nothing else happens.
			if (!MapManager.GetInstance.IsFinish())
			{
				HUDText.GetInstance.SetText(obj.transform.position, "Not enought Conditional");
				return;
			}

			// When the gate's opening calls back, a further 0.7 second delay passes before
			// MapManager opens the finish gate.
			obj.GetComponent<CanGat>().Open(() =>
				{
					LeanTween.delayedCall(0.7f, () =>
						{
							MapManager.GetInstance.OpenGateFinish();
						});
				}
			);
		}
		else if (obj.tag.Equals(Tags.CHECKPOINT, System.StringComparison.Ordinal))
		{
			// The effect and label are passed to MapManager as a callback, while the checkpoint
			// sound plays on every touch.
			MapManager.GetInstance.CheckPoint(obj.transform.position, () =>
				{
					PathologicalGames.PoolManager.Pools["Particles"].Spawn(particleCheckPoint, obj.transform.position, Quaternion.identity);
					HUDText.GetInstance.SetText(obj.transform.position, "Check Point");
				});
			SoundTrackUtils.GetInstance.PlayCheckPoint();
		}
		else if (obj.tag.Equals(Tags.TRAP, System.StringComparison.Ordinal) || obj.tag.Equals(Tags.MONSTER, System.StringComparison.Ordinal))
		{
			// On death the player is hidden and loses a life. Then either the game-over screens
			// show, or HoiSinh respawns the player 2 seconds later.
			MapManager.GetInstance.player.gameObject.SetActive(false);
			PathologicalGames.PoolManager.Pools["Particles"].Spawn(particleDie, trans.position, Quaternion.identity);
			MapManager.GetInstance.UpdateLife(-1);
			if (MapManager.GetInstance.IsDie)
			{
				GameManager.GetInstance.ShowBlock();
				GameManager.GetInstance.ShowGameOver();
			}
			else
			{
				LeanTween.delayedCall(2f, () =>
				{
					HoiSinh();
				});
			}
		}
		else if (obj.tag.Equals(Tags.GATE_FINISH, System.StringComparison.Ordinal))
		{
			// On finishing, endGame is set, MapManager's coroutines stop and the player hides.
			// Bursts spawn at 0, 1 and 2 seconds near the exit, and PassLevel and FinishGame run
			// at 4 seconds.
			GameManager.GetInstance.endGame = true;

			MapManager.GetInstance.StopAllCoroutines();
			MapManager.GetInstance.player.gameObject.SetActive(false);
			PathologicalGames.PoolManager.Pools["Particles"].Spawn(particleCheckPoint, trans.position, Quaternion.identity);

			LeanTween.delayedCall(1f, () =>
				{
					posNormal.x = trans.position.x + UnityEngine.Random.Range(-1.5f, 1f);
					// The integer Random.Range(0, 2) returns 0 or 1, so a burst either rises a
					// whole unit or stays level. Its x varies continuously from -1.5 to 1 around
					// the player.
					posNormal.y = trans.position.y + UnityEngine.Random.Range(0, 2);
					PathologicalGames.PoolManager.Pools["Particles"].Spawn(particleCheckPoint, posNormal, Quaternion.identity);
				});

			LeanTween.delayedCall(2f, () =>
				{
					posNormal.x = trans.position.x + UnityEngine.Random.Range(-1.5f, 1f);
					posNormal.y = trans.position.y + UnityEngine.Random.Range(0, 2);
					PathologicalGames.PoolManager.Pools["Particles"].Spawn(particleCheckPoint, posNormal, Quaternion.identity);
				});

			LeanTween.delayedCall(4f, () =>
				{
					PassLevel();
					GameManager.GetInstance.FinishGame();
				});
		}
		else if (obj.tag.Equals(Tags.GRVITY_TABLE, System.StringComparison.Ordinal))
		{
			var table = obj.GetComponent<GravityTableAI>();
			table.Play();
			// Launches the player with the table's force, then restores the normal jump height 0.2
			// seconds later.
			_characterMove.GravityTableUp(table.force);
			LeanTween.delayedCall(0.2f, () =>
				{
					_characterMove.ResetJumpHeight();
				});
		}
		else if (obj.tag.Equals(Tags.GRVITY_TABLE_OPEN, System.StringComparison.Ordinal))
		{
			var table = obj.GetComponent<GravityTableOpen>();
			table.Open();
		}
		else if (obj.tag.Equals(Tags.DOOR, System.StringComparison.Ordinal))
		{
			var door = obj.GetComponent<DoorAI>();
			door.Transport();
		}
		else if (obj.tag.Equals(Tags.BULLET_REWARD, System.StringComparison.Ordinal))
		{
			MapManager.GetInstance.UpdateBullet();
			Destroy(obj.gameObject);
			SoundTrackUtils.GetInstance.BulletReward();
		}
		else if (obj.tag.Equals(Tags.CHAIN_OPEN, System.StringComparison.Ordinal))
		{
			var chain = obj.GetComponent<ChainOpen>();
			chain.Open();
		}
		else if (obj.tag.Equals(Tags.LIFE, System.StringComparison.Ordinal))
		{
			Destroy(obj.gameObject);
			MapManager.GetInstance.UpdateLife(1);
		}
	}

	#endregion

	#region Collider event
	private void onControllerCollider(RaycastHit2D obj)
	{
		// Ice traps react to the controller's collision hits, not to triggers.
		if (obj.collider.tag.Equals(Tags.ICE_TRAP, System.StringComparison.Ordinal))
		{
			var ice = obj.collider.GetComponent<IceAI>();
			ice.Action();
		}
	}
	#endregion

	/// <summary>
	/// Reactivates the player and moves it to MapManager's stored checkpoint position.
	/// </summary>
	public void HoiSinh()
	{
		MapManager.GetInstance.player.gameObject.SetActive(true);
		trans.position = MapManager.GetInstance.posCheckPoint;
	}

	/// <summary>
	/// Shows an interstitial ad, stops MapManager's coroutines, then unlocks the next level and
	/// saves the timer, coins and stars.
	/// </summary>
	public void PassLevel()
	{
		Rooster.AdmobManager.Instance.ShowInterstitial();
		MapManager.GetInstance.StopAllCoroutines();

		GameUtils.PassLevel(GameUtils.GetCurrentLevel() + 1);
		GameUtils.SaveTimer(MapManager.GetInstance.timer, GameUtils.GetCurrentLevel());
		GameUtils.SetCoin(MapManager.GetInstance._coin);
		GameUtils.SetStar(MapManager.GetInstance._star);
	}
}
