/*
 * Moves a projectile toward a shared target point each frame, and on collision breaks down a
 * struck target one piece at a time according to its tag. On a "Boss", "Enemy2" or "Enemy" hit it
 * spawns an effect and loads the target's stage from stages into the matching static counter on
 * fireController1. It then advances the counter and recolors the piece under the target's first
 * child whose index is one below the stage, skipping absent pieces. At the last stage (12, 9 or 6)
 * the target is counted as killed, hidden, stripped of its scripts and navigation, and destroyed
 * after a delay. The counter is then written back to stages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class destroyOnCollision : MonoBehaviour {
	/// <summary>
	/// Material put on the struck piece of a target, so every piece that has been hit keeps showing
	/// it.
	/// </summary>
	public Material newMaterial;
	/// <summary>
	/// Static, so every projectile carrying this script heads for the same point, and setting it
	/// once steers all of them together.
	/// </summary>
	public static Vector3 targetPoint;
	/// <summary>
	/// Prefab spawned at the projectile's position on each tagged hit.
	/// </summary>
	public GameObject effect;
	/// <summary>
	/// Holds only the most recent effect instance, since each tagged hit overwrites it.
	/// </summary>
	public GameObject chunks;
	/// <summary>
	/// Each target's hit stage, loaded into its tag's counter in fireController1 on a hit and kept
	/// again after it.
	/// </summary>
	static Dictionary<GameObject, int> stages = new Dictionary<GameObject, int> ();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// MoveTowards moves at most 15 units per call and stops exactly on targetPoint. The step
		// is not scaled by Time.deltaTime, so the speed is per frame: at 60 frames a second that
		// is up to 900 units a second.
		transform.position = Vector3.MoveTowards(transform.position, targetPoint,15f);
	}
	/// <summary>
	/// Runs when a contact begins. The three tag checks are separate ifs, but a collider has a
	/// single tag, so at most one branch runs per collision.
	/// </summary>
	void OnCollisionEnter(Collision col){
		// Any collision, tagged or not, ends the projectile 0.2 s later; until then Update keeps
		// moving it and further contacts still reach this method.
		Destroy(this.gameObject, 0.2f);

		// Each tag uses its own static counter in fireController1, which holds the struck target's
		// own count while the hit is worked out, so hits on one boss do not count for another.
		if(col.collider.tag=="Boss"){
			print ("Enemy is fired......!");
			chunks=Instantiate (effect, transform.position, transform.rotation);
			// TryGetValue writes 0 into the counter when the target has no entry yet, so the first
			// hit on any target goes from 0 to stage 1 on the next line.
			stages.TryGetValue (col.gameObject, out fireController1.BossLifeCount);
			fireController1.BossLifeCount++;
			// The stage checks are not else-linked, so when a stage finds no piece and bumps the
			// counter, the next check runs in this same hit. For example, a Boss whose model has 4
			// pieces has one piece recolored on each of hits 1 to 4. On hit 5 the count runs 5, 6
			// … 12 at once and the Boss dies.
			if(fireController1.BossLifeCount == 1){
				
				// A UnityEngine.Object converts to true while it exists, so this tests for the
				// child piece; the child count is checked first, since GetChild throws when the
				// model has fewer pieces than this stage needs.
				if(col.transform.GetChild(0).childCount > 0 && col.transform.GetChild(0).transform.GetChild(0).gameObject){
					// Publishes the struck target and the reacting flag through fireController1
					// statics; the next hit on any target overwrites obj.
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					
					// Each piece is expected to carry a MeshRenderer, since its material is set
					// without a null check.
					col.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					// No piece at index 0, so the stage jumps to 2 and the check below tries the
					// next piece within this same hit.
					fireController1.BossLifeCount=2;
				}
			}
			// Every later stage repeats this pattern with the piece index one below the stage; a
			// missing piece only advances the stage and recolors nothing.
			if(fireController1.BossLifeCount == 2 ){
				if(col.transform.GetChild(0).childCount > 1 && col.transform.GetChild(0).transform.GetChild(1).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(1).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=3;
				}
			}
			if(fireController1.BossLifeCount == 3){
				if(col.transform.GetChild(0).childCount > 2 && col.transform.GetChild(0).transform.GetChild(2).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(2).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=4;
				}
			}
			if(fireController1.BossLifeCount == 4){
				if(col.transform.GetChild(0).childCount > 3 && col.transform.GetChild(0).transform.GetChild(3).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(3).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=5;
				}
			}
			if(fireController1.BossLifeCount == 5){
				if(col.transform.GetChild(0).childCount > 4 && col.transform.GetChild(0).transform.GetChild(4).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(4).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=6;
				}
			}
			if(fireController1.BossLifeCount == 6){
				if(col.transform.GetChild(0).childCount > 5 && col.transform.GetChild(0).transform.GetChild(5).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(5).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=7;
				}
			}
			if(fireController1.BossLifeCount == 7){
				if(col.transform.GetChild(0).childCount > 6 && col.transform.GetChild(0).transform.GetChild(6).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(6).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=8;
				}
			}
			if(fireController1.BossLifeCount == 8){
				if(col.transform.GetChild(0).childCount > 7 && col.transform.GetChild(0).transform.GetChild(7).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(7).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=9;
				}
			}
			if(fireController1.BossLifeCount == 9){
				if(col.transform.GetChild(0).childCount > 8 && col.transform.GetChild(0).transform.GetChild(8).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(8).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=10;
				}
			}
			if(fireController1.BossLifeCount == 10){
				if(col.transform.GetChild(0).childCount > 9 && col.transform.GetChild(0).transform.GetChild(9).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(9).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=11;
				}
			}
			if(fireController1.BossLifeCount == 11){
				if(col.transform.GetChild(0).childCount > 10 && col.transform.GetChild(0).transform.GetChild(10).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(10).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.BossLifeCount=12;
				}
			}
			// Death stage. It is reached only after pieces 0 to 10 have each been recolored or
			// found missing, so the hits needed are the present pieces among those indices plus
			// one, 12 at most.
			if(fireController1.BossLifeCount == 12){
				// Reset to 0 so the value written back to stages for the dead target is 0.
				fireController1.BossLifeCount = 0;
				// Both static kill counters are raised once per death in each of the three
				// branches.
				TimeController.enemyCounter++;
				HeroController.KilledEnemyCount++;
				// Hides the whole model under the first child, leaving the root, whose components
				// are switched off below.
				col.transform.GetChild(0).gameObject.SetActive(false);
				col.gameObject.GetComponent<MapMarker>().isActive=false;
				// With this BoxCollider off, the target produces no further hits through it during
				// the destroy delay.
				col.gameObject.GetComponent<BoxCollider>().enabled=false;
				col.gameObject.GetComponent<Animator>().Play("walk");
				col.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
				List<Component> components = new List<Component> ();
				// Fills the list with every MonoBehaviour on the target's own object; scripts on
				// its children are not included.
				col.gameObject.GetComponents(typeof(MonoBehaviour), components);
				foreach (MonoBehaviour cc in components) {
					cc.enabled = false;
					// One enemydead is started per script, so each of them waits 2 s and then
					// switches off the same Animator.
					cc.StartCoroutine(enemydead(col.gameObject));
				}
				Destroy(col.gameObject, 2f);
			}
			// Written after every hit, including skipped stages and the 0 after death, so the next
			// hit on this target resumes from here; entries are keyed by the GameObject and are
			// not removed here.
			stages [col.gameObject] = fireController1.BossLifeCount;
		}
		// Same scheme with nine stages: pieces 0 to 7 under the first child, with death at stage
		// 9. A model with all 8 pieces therefore takes 9 hits.
		if(col.collider.tag=="Enemy2"){
			print ("Enemy is fired......!");
			chunks=Instantiate (effect, transform.position, transform.rotation);
			stages.TryGetValue (col.gameObject, out fireController1.enemy2LifeCount);
			fireController1.enemy2LifeCount++;

			if(fireController1.enemy2LifeCount == 1 ){
				if(col.transform.GetChild(0).childCount > 0 && col.transform.GetChild(0).transform.GetChild(0).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=2;
				}
			}

			if(fireController1.enemy2LifeCount == 2 ){
				if(col.transform.GetChild(0).childCount > 1 && col.transform.GetChild(0).transform.GetChild(1).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(1).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=3;
				}
			}
			
			if(fireController1.enemy2LifeCount == 3){
				if(col.transform.GetChild(0).childCount > 2 && col.transform.GetChild(0).transform.GetChild(2).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(2).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=4;
				}
			}
			
			if(fireController1.enemy2LifeCount == 4){
				if(col.transform.GetChild(0).childCount > 3 && col.transform.GetChild(0).transform.GetChild(3).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(3).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=5;
				}
			}
			
			if(fireController1.enemy2LifeCount == 5){
				if(col.transform.GetChild(0).childCount > 4 && col.transform.GetChild(0).transform.GetChild(4).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(4).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=6;
				}
			}

			if(fireController1.enemy2LifeCount == 6){
				if(col.transform.GetChild(0).childCount > 5 && col.transform.GetChild(0).transform.GetChild(5).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(5).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=7;
				}
			}

			if(fireController1.enemy2LifeCount == 7){
				if(col.transform.GetChild(0).childCount > 6 && col.transform.GetChild(0).transform.GetChild(6).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(6).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=8;
				}
			}
			if(fireController1.enemy2LifeCount == 8){
				if(col.transform.GetChild(0).childCount > 7 && col.transform.GetChild(0).transform.GetChild(7).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(7).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemy2LifeCount=9;
				}
			}
			if(fireController1.enemy2LifeCount == 9){
				fireController1.enemy2LifeCount = 0;
				TimeController.enemyCounter++;
				HeroController.KilledEnemyCount++;
				col.transform.GetChild(0).gameObject.SetActive(false);
				col.gameObject.GetComponent<MapMarker>().isActive=false;
				col.gameObject.GetComponent<BoxCollider>().enabled=false;
				col.gameObject.GetComponent<Animator>().Play("walk");
				col.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
				List<Component> components = new List<Component> ();
				col.gameObject.GetComponents(typeof(MonoBehaviour), components);
				foreach (MonoBehaviour cc in components) {
					cc.enabled = false;
					cc.StartCoroutine(enemydead(col.gameObject));
				}
				// Enemy2 targets linger 2.5 s, half a second longer than Boss and Enemy targets.
				Destroy(col.gameObject, 2.5f);
			}
			stages [col.gameObject] = fireController1.enemy2LifeCount;
		}
		// Six stages: pieces 0 to 4, with death at stage 6. For a model with 3 pieces, hits 1 to 3
		// recolor pieces 0 to 2. Hit 4 makes the count 4, finds no piece 3 and moves to 5, then
		// finds no piece 4 and moves to 6, which kills the target.
		if(col.collider.tag=="Enemy"){
			print ("Enemy is fired......!");
			chunks=Instantiate (effect, transform.position, transform.rotation);
			stages.TryGetValue (col.gameObject, out fireController1.enemyLifeCount);
			fireController1.enemyLifeCount++;
			
			if(fireController1.enemyLifeCount == 1 ){
				if(col.transform.GetChild(0).childCount > 0 && col.transform.GetChild(0).transform.GetChild(0).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemyLifeCount=2;
				}
			}
			if(fireController1.enemyLifeCount == 2 ){
				if(col.transform.GetChild(0).childCount > 1 && col.transform.GetChild(0).transform.GetChild(1).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(1).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemyLifeCount=3;
				}
			}
			if(fireController1.enemyLifeCount == 3){
				if(col.transform.GetChild(0).childCount > 2 && col.transform.GetChild(0).transform.GetChild(2).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(2).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemyLifeCount=4;
				}
			}
			if(fireController1.enemyLifeCount == 4){
				if(col.transform.GetChild(0).childCount > 3 && col.transform.GetChild(0).transform.GetChild(3).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(3).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemyLifeCount=5;
				}
			}
			if(fireController1.enemyLifeCount == 5){
				if(col.transform.GetChild(0).childCount > 4 && col.transform.GetChild(0).transform.GetChild(4).gameObject){
					fireController1.obj=col.gameObject;
					col.gameObject.GetComponent<Animator>().Play("hit");
					fireController1.isReacting=true;
					col.transform.GetChild(0).transform.GetChild(4).GetComponent<MeshRenderer>().material = newMaterial;
				}else {
					fireController1.enemyLifeCount=6;
				}
			}
		
			if(fireController1.enemyLifeCount == 6){
				fireController1.enemyLifeCount = 0;
				TimeController.enemyCounter++;
				HeroController.KilledEnemyCount++;
				col.transform.GetChild(0).gameObject.SetActive(false);
				col.gameObject.GetComponent<MapMarker>().isActive=false;
				col.gameObject.GetComponent<BoxCollider>().enabled=false;
				col.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
				col.gameObject.GetComponent<Animator>().Play("walk");
				List<Component> components = new List<Component> ();
				col.gameObject.GetComponents(typeof(MonoBehaviour), components);
				foreach (MonoBehaviour cc in components) {
					cc.enabled = false;
					cc.StartCoroutine(enemydead(col.gameObject));
				}
				Destroy(col.gameObject, 2f);
			}
			stages [col.gameObject] = fireController1.enemyLifeCount;
		}
	}
	/// <summary>
	/// Runs on the dead target's own scripts, since this projectile is destroyed after 0.2 s.
	/// </summary>
	IEnumerator enemydead(GameObject enemy){
		yield return new WaitForSeconds(2f);
		// The coroutine belongs to the target's scripts, so if the target is destroyed before the
		// wait ends, this line never runs.
		enemy.GetComponent<Animator>().enabled=false;
	}
	/// <summary>
	/// Waits 1.5 s and then destroys the given object, unless the object running the coroutine is
	/// destroyed first.
	/// </summary>
	IEnumerator enemydie(GameObject enemy){
		
		yield return new WaitForSeconds(1.5f);
		Destroy(enemy);
	}
	
	/// <summary>
	/// Clears the static fireController1.firecon 0.1 s after starting.
	/// </summary>
	IEnumerator firestart(){
		yield return new WaitForSeconds(0.1f);
		fireController1.firecon=false;
	}
}
