/*
 * Drives the opening of a level scene: Start resets static flags shared with HeroController and
 * CarController and hides the HUD. It then shows MD at once for build indices 4 to 17, or runs the
 * lvlstart001 coroutine for index 3. Each lvlstart coroutine plays timed animations or sounds on
 * the enemy and citizen objects, then deactivates carcamera, activates carcontrols and shows MD.
 * Btn_Play follows: it hides MD, enables the EnemySpawner for indices 4 to 17 and turns on the
 * hero, map images and HUD. Scenes are told apart only by Application.loadedLevel, so reordering
 * the build settings changes which branch each scene takes.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;
public class lvlStart : MonoBehaviour
{
    public GameObject hero;
    public GameObject buttons;
    public GameObject joyssticks;
    /// <summary>
    /// Activated by Start for indices 4 to 17 or at the end of every lvlstart coroutine, and
    /// deactivated again by Btn_Play, so it stays up between those two points.
    /// </summary>
    public GameObject MD;
    public GameObject timebg;
    public GameObject target;
    public GameObject paused;
    public GameObject lifebg;
    public GameObject pause;
    public GameObject map;
    public GameObject Desti;
    public GameObject car1;
    public GameObject car2;
    public GameObject car3;
    public GameObject car4;
    public GameObject mainCamera2;
    public GameObject maincamera;
    public GameObject enemyFake;
    public GameObject gunParticlesPos;
    public GameObject gunparticles;
    public GameObject gunParticlesPos2;
    public GameObject gunparticles2;
    public GameObject gunParticlesPos3;
    public GameObject gunparticles3;
    public GameObject blastparticlespos;
    public GameObject blastparticles;

    public GameObject newposition;
    public GameObject newposition2;
    public GameObject fixpos;
    public GameObject gunman;
    /// <summary>
    /// Every lvlstart coroutine finishes by turning carcamera off and carcontrols on; lvlstart007
    /// is the only one that also turns carcamera on at its start.
    /// </summary>
    public GameObject carcontrols;
    public GameObject carcamera;
    public GameObject Ccontrol;

    private GameObject clone;
    private GameObject clone2;
    private GameObject clone3;

    private GameObject blastclone;

    /// <summary>
    /// Actors for the intro coroutines. Each coroutine expects the components it touches (Animator,
    /// AudioSource, CharterScript or legacy Animation) to be present on these objects, because
    /// GetComponent returns null otherwise and the call made on it throws.
    /// </summary>
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    public GameObject citizen;

    public AudioClip hitsound;
    public AudioClip punchsound;

    public Material[] newtexs;

    /// <summary>
    /// Static, so its value outlives a scene load; Start clears it for each new level.
    /// </summary>
    public static bool istimecomplete;

    public Text lvlfailmessage;

    private static bool particlesstart = false;

    void Start()
    {

        // These statics persist across scene loads, so they are zeroed here before the level runs;
        // without this a previous level's car and destination counts and its completion or bomb
        // flags would carry over.
        HeroController.carcount = 0;
        CarController.destinationcount = 0;
        // Timer, target, life and pause HUD elements start hidden; Btn_Play turns target, lifebg
        // and pause back on.
        timebg.SetActive(false);
        target.SetActive(false);

        lifebg.SetActive(false);
        pause.SetActive(false);

        particlesstart = false;
        istimecomplete = false;
        HeroController.islevelcomplete = false;
        HeroController.isBomb = false;
        

        // Indices 4 to 17 show MD immediately with no intro sequence. Index 3 is handled
        // separately because lvlstart001 shows MD only after its sequence, about 9.1 s later (0.1
        // + 7 + 2). Other indices leave MD as the scene set it.
        if (Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 8 ||
            Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12 || Application.loadedLevel == 13 || Application.loadedLevel == 14 ||
            Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
        {
            MD.SetActive(true);
        }
		
		//Level01
		if (Application.loadedLevel == 3) 
		{
			// Started by name, so the string must match the method name exactly; a rename still
			// compiles, but the coroutine is then not found at run time.
			StartCoroutine ("lvlstart001");
		}
		
    }

    /// <summary>
    /// Lets enemy1's CharterScript run for 7 s, then disables it and waits 2 s before handing over
    /// to the car controls. Every wait in these coroutines uses scaled time, so a timeScale of 0
    /// holds the sequence where it is.
    /// </summary>
    IEnumerator lvlstart001()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<CharterScript>().enabled = true;
		 yield return new WaitForSeconds(7f);
        enemy1.GetComponent<CharterScript>().enabled = false;
        yield return new WaitForSeconds(2f);
		enemy2.SetActive(false);
		MD.SetActive(true);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
    }

    /// <summary>
    /// Two-stage dialogue: enemy1 talks for 2 s, then car2 is swapped for car3 and enemy2 talks for
    /// 3 s, 5.1 s in all. Sound is switched by enabling and disabling each AudioSource, so whether
    /// it plays on enable depends on that source's own settings.
    /// </summary>
    IEnumerator lvlstart002()
    {

        yield return new WaitForSeconds(0.1f);
		car1.SetActive (true);
		
		enemy1.GetComponent<AudioSource>().enabled = true;
		enemy3.GetComponent<Animator>().Play("walk");
        enemy1.GetComponent<Animator>().Play("talk");
		yield return new WaitForSeconds(2f);
		car2.SetActive (false);
		car3.SetActive (true);
		
		enemy1.GetComponent<AudioSource>().enabled = false;
		enemy2.GetComponent<AudioSource>().enabled = true;
		enemy2.GetComponent<Animator>().Play("talk");
		yield return new WaitForSeconds(3f);
		car1.SetActive (false);
		
		enemy2.GetComponent<AudioSource>().enabled = false;
		
		MD.SetActive(true);
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);

    }


    /// <summary>
    /// enemy1 punches and enemy2 reacts for 2 s; enemy1 is then returned to idle and stays active,
    /// while enemy2 and enemy3 are hidden.
    /// </summary>
    IEnumerator lvlstart003()
    {

        yield return new WaitForSeconds(0.1f);
		enemy1.GetComponent<Animator>().Play ("punch");
		enemy2.GetComponent<Animator>().Play ("react");
		yield return new WaitForSeconds(2f);
		enemy1.GetComponent<Animator>().Play ("idle");
		
		enemy2.SetActive (false);
		enemy3.SetActive (false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
		MD.SetActive (true);
    }


    /// <summary>
    /// Sets looping poses for 3 s and then hands over; no actor is deactivated here, so all of them
    /// remain in the scene.
    /// </summary>
    IEnumerator lvlstart004()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<Animator>().Play("ralling");
        enemy2.GetComponent<Animator>().Play("ralling");
        enemy4.GetComponent<Animator>().Play("idle");
        enemy3.GetComponent<Animator>().Play("talk");
        citizen.GetComponent<Animator>().Play("Gun Idle");

        yield return new WaitForSeconds(3f);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// A 4 s fight scene. Play and Stop on enemy1's AudioSource bracket it, and all five actors are
    /// hidden afterwards.
    /// </summary>
    IEnumerator lvlstart005()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<AudioSource>().Play();

        enemy1.GetComponent<Animator>().Play("react");
        enemy2.GetComponent<Animator>().Play("punch");
        enemy3.GetComponent<Animator>().Play("kick");
        enemy4.GetComponent<Animator>().Play("ralling");
        citizen.GetComponent<Animator>().Play("ralling");

        yield return new WaitForSeconds(4f);
        enemy1.GetComponent<AudioSource>().Stop();
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        enemy4.SetActive(false);
        citizen.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// After the 3 s fight all four enemies are hidden, but citizen stays active and is put back
    /// into "Gun Idle".
    /// </summary>
    IEnumerator lvlstart006()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<Animator>().Play("ralling");
        enemy2.GetComponent<Animator>().Play("ralling");
        enemy4.GetComponent<Animator>().Play("talk");
        enemy3.GetComponent<Animator>().Play("kick");
        citizen.GetComponent<Animator>().Play("react");

        yield return new WaitForSeconds(3f);
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        enemy4.SetActive(false);
        citizen.GetComponent<Animator>().Play("Gun Idle");
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);

    }

    /// <summary>
    /// The only sequence that activates carcamera itself, for the 3 s walk, before switching it off
    /// again at the end.
    /// </summary>
    IEnumerator lvlstart007()
    {
        yield return new WaitForSeconds(0.1f);

        carcamera.SetActive(true);

        enemy1.GetComponent<Animator>().Play("walk");
        enemy2.GetComponent<Animator>().Play("walk");
        enemy3.GetComponent<Animator>().Play("walk");
        yield return new WaitForSeconds(3f);

        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);

    }

    /// <summary>
    /// Same shape as lvlstart005, but the sound comes from enemy2 and the fight lasts 3 s.
    /// </summary>
    IEnumerator lvlstart008()
    {
        yield return new WaitForSeconds(0.1f);
        enemy2.GetComponent<AudioSource>().Play();

        enemy1.GetComponent<Animator>().Play("react");
        enemy2.GetComponent<Animator>().Play("punch");
        enemy3.GetComponent<Animator>().Play("kick");

        yield return new WaitForSeconds(3f);
        enemy2.GetComponent<AudioSource>().Stop();
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// Same car swap as lvlstart002 without the audio toggling: car1 comes on, 2 s later car2 is
    /// replaced by car3, and 2.5 s after that car1 goes off, 4.6 s in all.
    /// </summary>
    IEnumerator lvlstart009()
    {
        yield return new WaitForSeconds(0.1f);

        car1.SetActive(true);
        enemy1.GetComponent<Animator>().Play("talk");
        yield return new WaitForSeconds(2f);

        car2.SetActive(false);
        car3.SetActive(true);
        enemy2.GetComponent<Animator>().Play("talk");
        yield return new WaitForSeconds(2.5f);

        car1.SetActive(false);
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// Only a 2 s pause before enemy1 is hidden and control is handed over.
    /// </summary>
    IEnumerator lvlstart010()
    {
        yield return new WaitForSeconds(2f);
        enemy1.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// enemy2's sound starts 1 s after enemy1's, and both stop 3 s later. gunman is activated while
    /// the four enemies are hidden.
    /// </summary>
    IEnumerator lvlstart011()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<AudioSource>().Play();
        enemy1.GetComponent<Animator>().Play("idle");
        yield return new WaitForSeconds(1f);
        enemy2.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(3f);
        enemy1.GetComponent<AudioSource>().Stop();
        enemy2.GetComponent<AudioSource>().Stop();
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        enemy4.SetActive(false);
        gunman.SetActive(true);

        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }
    /// <summary>
    /// Two beats, 6.1 s in total: 2 s of punching, then the roles swap for 4 s. enemy1's
    /// AudioSource plays across both beats and is stopped before the actors are hidden.
    /// </summary>
    IEnumerator lvlstart012()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<AudioSource>().Play();

        enemy1.GetComponent<Animator>().Play("react");
        enemy2.GetComponent<Animator>().Play("punch");
        enemy3.GetComponent<Animator>().Play("ralling");
        enemy4.GetComponent<Animator>().Play("ralling");
        citizen.GetComponent<Animator>().Play("ralling");

        yield return new WaitForSeconds(2f);
        enemy1.GetComponent<Animator>().Play("kick");
        enemy2.GetComponent<Animator>().Play("react");
        citizen.GetComponent<Animator>().Play("talk");

        yield return new WaitForSeconds(4f);
        enemy1.GetComponent<AudioSource>().Stop();
        enemy1.SetActive(false);
        enemy3.SetActive(false);
        enemy2.SetActive(false);
        enemy4.SetActive(false);
        citizen.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// enemy1 and enemy3 sounds start with the shooting. After 2 s enemy2 plays its death and
    /// newposition is hidden; 4 s later the actors are cleared and gunman is activated.
    /// </summary>
    IEnumerator lvlstart013()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<AudioSource>().Play();
        enemy3.GetComponent<AudioSource>().Play();
        enemy1.GetComponent<Animator>().Play("shoot");
        enemy2.GetComponent<Animator>().Play("shoot");

        yield return new WaitForSeconds(2f);
        enemy2.GetComponent<AudioSource>().enabled = true;
        newposition.SetActive(false);
        enemy2.GetComponent<Animator>().Play("death");

        yield return new WaitForSeconds(4f);
        enemy2.GetComponent<AudioSource>().Stop();
        enemy1.GetComponent<AudioSource>().Stop();
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        enemy4.SetActive(false);
        gunman.SetActive(true);

        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// Unlike lvlstart011 and lvlstart013, this sequence deactivates gunman along with the other
    /// actors after its 6.1 s of dialogue.
    /// </summary>
    IEnumerator lvlstart014()
    {
        yield return new WaitForSeconds(0.1f);
        enemy1.GetComponent<AudioSource>().enabled = true;
        enemy1.GetComponent<Animator>().Play("talk");
        enemy3.GetComponent<Animator>().Play("idle");
        enemy4.GetComponent<Animator>().Play("idle");
        citizen.GetComponent<Animator>().Play("idle");

        yield return new WaitForSeconds(2f);
        enemy2.GetComponent<AudioSource>().enabled = true;
        enemy2.GetComponent<Animator>().Play("talk");
        yield return new WaitForSeconds(4f);
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        enemy4.SetActive(false);
        gunman.SetActive(false);
        citizen.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);
        MD.SetActive(true);
    }

    /// <summary>
    /// The longest sequence, 5.3 s (0.1 + 1 + 1.7 + 1 + 1.5). citizen, gunman, enemy3 and enemy4
    /// are driven through the legacy Animation component, while enemy1 and enemy2 use Animator, so
    /// each object needs the matching component. This sequence also activates fixpos at the end.
    /// </summary>
    IEnumerator lvlstart015()
    {
        yield return new WaitForSeconds(0.1f);
        citizen.GetComponent<Animation>().Play("react");
        gunman.GetComponent<Animation>().Play("react");
        enemy1.GetComponent<AudioSource>().Play();

        enemy1.GetComponent<Animator>().Play("kick");
        enemy2.GetComponent<Animator>().Play("kick");

        yield return new WaitForSeconds(1f);
        // enemy3 and enemy4 start running 1.1 s in. citizen's death follows at 2.8 s and gunman's
        // at 3.8 s from the start.
        enemy3.GetComponent<CharterScript>().enabled = true;
		enemy4.GetComponent<CharterScript>().enabled = true;
		
		enemy3.GetComponent<AudioSource>().enabled = true;
        enemy3.GetComponent<Animation>().Play("run");
        enemy4.GetComponent<Animation>().Play("run");
		
		yield return new WaitForSeconds(1.7f);
        citizen.GetComponent<AudioSource>().enabled = true;
		citizen.GetComponent<Animation>().Play("death");
		
		yield return new WaitForSeconds(1f);
        gunman.GetComponent<AudioSource>().enabled = true;
		gunman.GetComponent<Animation>().Play("death");
		enemy1.GetComponent<AudioSource>().Stop();

        // Both markers are hidden as the kicking ends, leaving enemy1 and enemy2 idle for the
        // final 1.5 s.
        newposition.SetActive(false);
        newposition2.SetActive(false);
        enemy1.GetComponent<Animator>().Play("idle");
        enemy2.GetComponent<Animator>().Play("idle");

        yield return new WaitForSeconds(1.5f);

        MD.SetActive(true);
        enemy1.SetActive(false);
        enemy2.SetActive(false);
        enemy3.SetActive(false);
        enemy4.SetActive(false);
        gunman.SetActive(false);
        fixpos.SetActive(true);
        citizen.SetActive(false);
        carcamera.SetActive(false);
        carcontrols.SetActive(true);

    }



    /// <summary>
    /// Starts play from MD. Every index from 4 to 17 enables the EnemySpawner on this object; other
    /// indices, such as 3, start without it. The map and HUD steps below run for any index.
    /// </summary>
    public void Btn_Play()
    {
        MD.SetActive(false);
        if (Application.loadedLevel == 4)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 5)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 6)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 7)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 8)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 9)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 10)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 11)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 12)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 13)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }

        if (Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
        {
           

            GetComponent<EnemySpawner>().enabled = true;
        }



        // The map images are reached by child position, so reordering the children under map
        // changes which objects are enabled; GetChild throws when an index is out of range.
        map.transform.GetChild(0).GetComponent<Image>().enabled = true;
        map.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = true;

        map.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().enabled = true;

        map.transform.GetChild(0).GetChild(1).GetComponent<Image>().enabled = true;

        // Shows the HUD hidden in Start, except timebg, together with the hero and the input
        // controls.
        lifebg.SetActive(true);
        pause.SetActive(true);
        hero.SetActive(true);
        target.SetActive(true);

        buttons.SetActive(true);
        joyssticks.SetActive(true);
    }
}
