/*
 * Tests load a numbered scene with Load, advance it with Wait, Do or Program.Step, and then check
 * game state. The state checked includes hero health, enemy life counts, kill counts, piece
 * materials and UI visibility. Several assertions read static fields, such as
 * HeroController.KilledEnemyCount and the life counts on fireController1 and enemyDetector.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static JobTests;
using Object = UnityEngine.Object;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// The test runs once with each tag. Because the zombie's controller is disabled, the animator
	/// states set below decide whether it walks or attacks.
	/// </summary>
	[Theory]
	[InlineData ("Enemy")]
	[InlineData ("BEnemy")]
	public void LifeDrainsOnlyFromAnAttackInRange (string tag)
	{
		Load (4);
		GameObject zombie = Zombie (0, 3, true);
		zombie.tag = tag;
		zombie.GetComponent<EnemyController> ().enabled = false;
		zombie.GetComponent<Animator> ().Play ("attack");
		herohealth health = L.camera.GetComponent<herohealth> ();
		Wait (1);
		// An attack from distance 3 takes no life.
		Assert.Equal (1, health.lifecount);
		zombie.transform.position = new Vector3 (0, 0, 1.4f);
		zombie.GetComponent<Animator> ().Play ("walk");
		Wait (1);
		// At distance 1.4, walking still takes no life.
		Assert.Equal (1, health.lifecount);
		zombie.GetComponent<Animator> ().Play ("attack");
		Wait (1);
		// About a second of attacking at 1.4 takes 0.005, compared to 4 decimal places. The attack
		// also enables the zombie's second-child audio and sets the hero's isReact.
		Assert.Equal (1 - 0.005f, health.lifecount, 4);
		Assert.True (zombie.transform.GetChild (1).GetComponent<AudioSource> ().enabled);
		Assert.True (L.hero.GetComponent<Animator> ().GetBool ("isReact"));

		// A kick leaves the zombie with 2 lives. Once the collision ends, the hero's capsule
		// collider is off.
		Do ("kickBtn");
		Assert.Equal (2, zombie.GetComponent<EnemyController> ().enemylifecount);
		L.hero.SendMessage ("OnCollisionExit", new Collision (zombie.GetComponent<Collider> ()));
		Assert.False (L.hero.GetComponent<CapsuleCollider> ().enabled);
	}

	[Fact]
	public void ADeadZombieStopsDrainingAndLiftsTheBloodOverlay ()
	{
		Load (4);
		GameObject zombie = Zombie (0, 1.4f, true);
		// One step with a zombie at 1.4 is enough to show the blood overlay.
		Program.Step ();
		Assert.True (L.bscreen.activeSelf);
		// At zero lives, 0.1 s later the overlay and the nav agent are off. Life then stays fixed
		// for a second, and one kill is counted.
		zombie.GetComponent<EnemyController> ().enemylifecount = 0;
		Do ("wait 0.1");
		float life = L.camera.GetComponent<herohealth> ().lifecount;
		Assert.False (L.bscreen.activeSelf);
		Assert.False (zombie.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled);
		Wait (1);
		Assert.Equal (life, L.camera.GetComponent<herohealth> ().lifecount);
		Assert.Equal (1, HeroController.KilledEnemyCount);
	}

	/// <summary>
	/// Enemy2 needs 8 pieces and is removed after 2.5 s. Boss needs 11 pieces and is removed after
	/// 2 s.
	/// </summary>
	[Theory]
	[InlineData ("Enemy2", 8, 2.5f)]
	[InlineData ("Boss", 11, 2f)]
	public void EachEnemyKindTakesAShotAPieceAndOneMore (string tag, int pieces, float removal)
	{
		Load (4);
		GameObject other = Zombie (2, 3, true);
		other.tag = tag;
		GameObject target = Zombie (0, 3, true);
		target.tag = tag;
		Transform stages = target.transform.GetChild (0);
		// The loop adds pieces - 5 copies of the first stage: 3 for Enemy2 and 6 for Boss.
		for (int i = 5; i < pieces; i++)
			Object.Instantiate (stages.GetChild (0).gameObject, stages.position, Quaternion.identity).transform.parent = stages;
		GameObject missile = L.gun.GetComponent<fireController1> ().Missile;
		// A first shot lands on a different zombie with the same tag, so the target's count must
		// still need all of its own shots.
		Object.Instantiate (missile, Vector3.zero, Quaternion.identity).SendMessage ("OnCollisionEnter", new Collision (other.GetComponent<Collider> ()));
		for (int i = 0; i < pieces; i++)
			Object.Instantiate (missile, Vector3.zero, Quaternion.identity).SendMessage ("OnCollisionEnter", new Collision (target.GetComponent<Collider> ()));
		// One shot per piece marks every renderer Spent but does not kill. The extra shot kills
		// and leaves all three life counts summing to 0.
		Assert.All (target.GetComponentsInChildren<MeshRenderer> (), piece => Assert.Equal ("Spent", piece.material.name));
		Assert.Equal (0, HeroController.KilledEnemyCount);
		Object.Instantiate (missile, Vector3.zero, Quaternion.identity).SendMessage ("OnCollisionEnter", new Collision (target.GetComponent<Collider> ()));
		Assert.Equal (1, HeroController.KilledEnemyCount);
		Assert.Equal (0, fireController1.enemy2LifeCount + fireController1.BossLifeCount + fireController1.enemyLifeCount);
		// The target still exists 0.1 s before its removal time and is gone 0.1 s after.
		Wait (removal - 0.1f);
		Assert.True (target);
		Wait (0.2f);
		Assert.False (target);
	}

	[Fact]
	public void AMissingPieceMovesTheShotToTheNextStage ()
	{
		Load (4);
		GameObject zombie = Zombie (0, 3, true);
		Transform stages = zombie.transform.GetChild (0);
		GameObject missile = L.gun.GetComponent<fireController1> ().Missile;
		Object.Destroy (stages.GetChild (0).gameObject);
		Object.Destroy (stages.GetChild (1).gameObject);
		// With the first two pieces destroyed, one shot marks piece index 2 Spent and leaves 3
		// lives.
		Object.Instantiate (missile, Vector3.zero, Quaternion.identity).SendMessage ("OnCollisionEnter", new Collision (zombie.GetComponent<Collider> ()));
		Assert.Equal (3, fireController1.enemyLifeCount);
		Assert.Equal ("Spent", stages.GetChild (2).GetComponent<MeshRenderer> ().material.name);
		// After the last piece is destroyed and the scene is stepped, one more shot kills.
		Object.Destroy (stages.GetChild (4).gameObject);
		Program.Step ();
		Object.Instantiate (missile, Vector3.zero, Quaternion.identity).SendMessage ("OnCollisionEnter", new Collision (zombie.GetComponent<Collider> ()));
		Assert.Equal (1, HeroController.KilledEnemyCount);
	}

	[Fact]
	public void CloseFightPunchesTheNearestAndSkipsAMissingPiece ()
	{
		Load (4);
		// The far copy at (-20, 0, -40) is listed first, yet the punch must hit the nearer thug.
		GameObject far = Object.Instantiate (L.thug, new Vector3 (-20, 0, -40), Quaternion.identity);
		L.detector.GetComponent<enemyDetector> ().Enemies = new [] { far, L.thug };
		Transform body = L.thug.transform.GetChild (0);
		GameObject piece2 = body.GetChild (2).gameObject;
		Do ("touch thug");
		Object.Destroy (body.GetChild (1).gameObject);
		// Piece 1 is gone, so the punch turns off piece 2 and leaves 2 lives, while the far thug's
		// piece 2 stays active.
		Do ("btn_Punch");
		Assert.Equal (2, DetectEnemyNum.enemyTag);
		Assert.Equal (2, enemyDetector.enemyLifeCount);
		Assert.False (piece2.activeSelf);
		Assert.True (far.transform.GetChild (0).GetChild (2).gameObject.activeSelf);
		// With the hero moved to the origin, one step drops life to 0. After 2.2 s, punching is
		// allowed again.
		L.hero.transform.position = Vector3.zero;
		Program.Step ();
		Assert.Equal (0, enemyDetector.enemyLifeCount);
		Wait (2.2f);
		Assert.True (enemyDetector.canPunch);

		// With piece 2 destroyed, two punches 2.2 s apart leave the thug tagged Done.
		Load (4);
		Object.Destroy (L.thug.transform.GetChild (0).GetChild (2).gameObject);
		Do ("touch thug", "btn_Punch", "wait 2.2", "btn_Punch");
		Assert.Equal ("Done", L.thug.tag);
	}

	[Fact]
	public void ALevelFailsOnce ()
	{
		Load (12, "lvlStart1");
		Do ("Btn_Play");
		// With a minimum health of 0 and 0.5 s left, one second later there is no Blast and
		// enemyFake's second child is marked dead.
		TimeController.playerMinHealt = 0;
		L.camera.GetComponent<TimeController> ().time = 0.5f;
		Wait (1);
		Assert.Equal (0, Count ("Blast"));
		Assert.True (Field ("enemyFake").transform.GetChild (1).GetComponent<Animator> ().GetBool ("isDead"));
	}

	[Fact]
	public void TheMapShowsTheMarkersStillActive ()
	{
		Load (5, "lvlStart1");
		Do ("Btn_Play");
		Image icon = L.gunman.GetComponent<MapMarker> ().icon;
		Assert.True (icon.enabled);
		// The icon's local x is the gunman's world x scaled by 0.1, within 0.01.
		Assert.InRange (icon.transform.localPosition.x - L.gunman.transform.position.x * 0.1f, -0.01f, 0.01f);
		L.gunman.GetComponent<MapMarker> ().isActive = false;
		Program.Step ();
		Assert.False (icon.enabled);
	}

	[Fact]
	public void AGunmanHitWalksOnOnlyWhileWalking ()
	{
		Load (4);
		// After 1.1 s the flag clears and the gunman is in walk. With charterscript3 disabled, the
		// flag stays set.
		fireController1.isReacting = true;
		Wait (1.1f);
		Assert.False (fireController1.isReacting);
		Assert.True (L.gunman.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("walk"));
		L.gunman.GetComponent<charterscript3> ().enabled = false;
		fireController1.isReacting = true;
		Wait (1.1f);
		Assert.True (fireController1.isReacting);
	}
}
