/*
 * Drives a wandering cat sprite with a small state machine in cAction: 0 walks to a random or
 * given target, 1 and 2 are idle poses, and 3 to 5 are play, caress and pick-up poses tied to the
 * player. Update moves the cat, picks a new action on arrival, places the click menu beside it and
 * flips sprite sorting against the player's depth. PlayerAction walks the cat to a pose spot,
 * calls player.Cat and enters state 2+v. After pick-up (5), the next wander makes the cat fall
 * straight to y = -1 at speed 10.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class cat : MonoBehaviour
{
	public PlayerSetting[] playerSettings;
	public Vector2 posMin;
	public Vector2 posMax;
	public Animation a;
	public ClickObject co;
	public SpriteRenderer[] allSprite;
	private Vector3 target;
	private int cAction;
	private float speed;
	private Vector3 guiX;
	private bool drop;
	
	public virtual void Start()
	{
		PlusSortingOrder(-10);
	}
	
	public virtual void Update()
	{
		if (cAction == 0)
		{
			if (target != transform.position && target != Vector3.zero)
			{
				transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
				// Facing follows horizontal motion: heading right gives x scale -0.75, heading
				// left 0.75, and exact alignment keeps the current facing.
				if (!(transform.position.x >= target.x))
				{
					Vector3 scale = transform.localScale;
					scale.x = -0.75f;
					transform.localScale = scale;
				}
				else if (transform.position.x != target.x)
				{
					Vector3 scale = transform.localScale;
					scale.x = 0.75f;
					transform.localScale = scale;
				}
			}
			else
			{
				RandomAction();
			}
		}
		if (cAction < 3)
		{
			if (co.MenuStat() && !drop)
			{
				co.objName = Cont.use.data.catName;
				guiX.z = Mathf.Abs(Cont.use.player.transform.position.x - transform.position.x);
				// When the player is within 1.5 units, the menu eases away from them; at distance
				// 0.5 with the player on the left, guiX.x is -1, so the menu x becomes cat.x + 0
				// instead of cat.x - 1.
				if (!(guiX.z >= 1.5f))
				{
					if (!(Cont.use.player.transform.position.x >= transform.position.x))
					{
						guiX.x = -(1.5f - guiX.z);
					}
					else if (!(Cont.use.player.transform.position.x <= transform.position.x))
					{
						guiX.x = 1.5f - guiX.z;
					}
				}
				else
				{
					guiX.x = 0;
				}
				guiX.y = Mathf.MoveTowards(guiX.y, guiX.x, Time.deltaTime * 10);
				co.customGUIPosition = transform.position + (Vector3)new Vector2(-1 - guiX.y, 3.75f - co.actions.Length * 0.5f - (7 + transform.position.z) / 2);
			}
		}
		else if (Cont.use.player.cAction != 5)
		{
			StartCoroutine_Auto(SetAction(0, false));
		}
		// Sorting starts at -10 from Start and toggles between -10 and +10, so each shift fires
		// once per depth crossing.
		if (!(Cont.use.player.transform.position.z >= transform.position.z))
		{
			if (allSprite[0].sortingOrder == 10)
			{
				PlusSortingOrder(-20);
			}
		}
		else if (allSprite[0].sortingOrder == -10)
		{
			PlusSortingOrder(20);
		}
	}
	
	public virtual void OnTriggerStay(Collider v)
	{
		if (cAction < 3 && !drop && v.CompareTag("Player"))
		{
			if (cAction != 0)
			{
				StartCoroutine_Auto(SetAction(0, true));
			}
			// Touching the player makes the cat walk off at speed 4.
			SetSpeed(4);
		}
	}
	
	public virtual void RandomAction()
	{
		StartCoroutine_Auto(SetAction(UnityEngine.Random.Range(0, 3), cAction < 3));
	}
	
	public virtual void SetTarget(Vector3 v)
	{
		cAction = 0;
		target = v;
		if (!drop)
		{
			SetSpeed(4);
		}
		else
		{
			DropSpeed();
		}
		Anim(0, !drop);
	}

	public virtual IEnumerator SetAction(int v, bool smooth)
	{
		if (v == 0)
		{
			if (!drop)
			{
				target = new Vector3(UnityEngine.Random.Range(posMin.x, posMax.x), -1f, UnityEngine.Random.Range(posMin.y, posMax.y));
			}
			else
			{
				target = transform.position;
				target.y = -1;
			}
			// Reads the previous state before cAction is overwritten, so drop is set only when
			// leaving pick-up.
			drop = (cAction == 5);
			if (!drop)
			{
				SetSpeed(UnityEngine.Random.Range(1f, 2f));
			}
			else
			{
				DropSpeed();
			}
		}
		else
		{
			if (v < 3)
			{
				drop = false;
			}
			SetSpeed(0);
		}
		cAction = v;
		if (!drop || drop && v != 0)
		{
			Anim(v, smooth);
		}
		// Integer Random.Range(2, 5) waits 2, 3 or 4 seconds, then picks anew only if the cat is
		// still in this non-walking action.
		if (playerSettings[v].once)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(2, 5));
			if (cAction != 0 && cAction == v)
			{
				RandomAction();
			}
		}
	}

	public virtual void Anim(int v, bool smooth)
	{
		if (playerSettings[v].anim.Length == 0)
		{
			a.Stop();
			return;
		}
		AnimationClip animationClip = playerSettings[v].anim[UnityEngine.Random.Range(0, playerSettings[v].anim.Length)];
		if (smooth)
		{
			a.CrossFade(animationClip.name, 0.5f);
		}
		else
		{
			a.Play(animationClip.name);
		}
	}

	public virtual void PlayWithPlayer()
	{
		StartCoroutine_Auto(PlayerAction(1));
	}

	public virtual void Caress()
	{
		StartCoroutine_Auto(PlayerAction(2));
	}

	public virtual void PickUp()
	{
		StartCoroutine_Auto(PlayerAction(3));
	}

	public virtual IEnumerator PlayerAction(int v)
	{
		StartCoroutine_Auto(Cont.use.ButtonClick());
		Vector3 pos = Cont.use.player.transform.position - playerSettings[2 + v].staticPos;
		// Within the first 0.5 s after level load, the cat snaps into place instead of walking.
		if (!(Time.timeSinceLevelLoad <= 0.5f))
		{
			drop = (v == 3);
			SetTarget(pos);
			while (target != transform.position)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			transform.position = pos;
		}
		if (v == 2)
		{
			Cont.use.player.playerSettings[5].guiCurrect.y = 2;
		}
		else
		{
			Cont.use.player.playerSettings[5].guiCurrect.y = 0;
		}
		Cont.use.player.Cat(true, v);
		StartCoroutine_Auto(SetAction(2 + v, false));
	}

	public virtual void SetSpeed(float v)
	{
		speed = v;
		// Walk animation rate scales with speed: speed 4 plays at about 1.33.
		a["walk"].speed = v / 3;
	}

	public virtual void DropSpeed()
	{
		speed = 10;
		a["walk"].speed = 0;
	}

	public virtual void PlusSortingOrder(int v)
	{
		foreach (SpriteRenderer spriteRenderer in allSprite)
		{
			spriteRenderer.sortingOrder += v;
		}
	}
}
