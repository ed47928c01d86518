/*
 * Runs a level's start and failure flow without an intro sequence. Start resets the same shared
 * static flags as lvlStart, hides the HUD and shows MD for build indices 4 to 17. Btn_Play then
 * hides MD, enables EnemySpawner for those indices, shows the hero, HUD and map, and enables
 * TimeController. LevelFailed and LevelFailed2 undo that HUD setup and play a death effect. After
 * a wait, they open the failure dialog through GameDialogs on the MainCamera-tagged object and set
 * Time.timeScale to 0.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;
public class lvlStart1 : MonoBehaviour
{
    public GameObject hero;
    public GameObject buttons;
    public GameObject joyssticks;
    public GameObject MD;
    public GameObject timebg;
    public GameObject target;
    public GameObject paused;
    public GameObject lifebg;
    public GameObject pause;
    public GameObject map;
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
    public GameObject carcontrols;
    public GameObject carcamera;
    public GameObject Ccontrol;

    private GameObject clone;
    private GameObject clone2;
    private GameObject clone3;

    private GameObject blastclone;

    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    public GameObject citizen;

    public AudioClip hitsound;
    public AudioClip punchsound;

    public Material[] newtexs;

    /// <summary>
    /// A separate static from lvlStart.istimecomplete; this class clears its own copy in Start.
    /// </summary>
    public static bool istimecomplete;

    public Text lvlfailmessage;

    private static bool particlesstart = false;

    void Start()
    {

        HeroController.carcount = 0;
        CarController.destinationcount = 0;
        timebg.SetActive(false);
        target.SetActive(false);

        lifebg.SetActive(false);
        pause.SetActive(false);

        particlesstart = false;
        istimecomplete = false;
        HeroController.islevelcomplete = false;
        HeroController.isBomb = false;
        

        if (Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 8 ||
            Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12 || Application.loadedLevel == 13 || Application.loadedLevel == 14 ||
            Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
        {
            MD.SetActive(true);
        }
    }

    /// <summary>
    /// Plays death on enemyFake's first child and sets Animator flags on its second. It then strips
    /// the HUD and the map, including MapCanvasController, which Btn_Play re-enables.
    /// SendMessageUpwards calls SetTar on mainCamera2 and its ancestors; with the default options,
    /// a missing receiver is logged as an error.
    /// </summary>
    IEnumerator LevelFailed()
    {
        yield return new WaitForSeconds(0.1f);
        enemyFake.transform.GetChild(0).GetComponent<Animator>().SetBool("isidle", false);
        enemyFake.transform.GetChild(0).GetComponent<Animator>().Play("death");
        enemyFake.transform.GetChild(1).GetComponent<Animator>().SetBool("isDead", true);
        enemyFake.transform.GetChild(1).GetComponent<Animator>().SetBool("isAttack1", false);

        pause.SetActive(false);
        joyssticks.SetActive(false);
        buttons.SetActive(false);
        map.transform.GetChild(0).GetComponent<Image>().enabled = false;
        map.transform.GetChild(0).GetComponent<MapCanvasController>().enabled = false;
        map.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = false;
        map.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().enabled = false;

        map.transform.GetChild(0).GetChild(1).GetComponent<Image>().enabled = false;

        mainCamera2.SendMessageUpwards("SetTar");

        // timeScale is set to 0 only after this 3 s wait, because WaitForSeconds counts scaled
        // time and would never finish once time is frozen.
        yield return new WaitForSeconds(3f);
        Debug.Log("reason");
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();

        Time.timeScale = 0;
    }

    /// <summary>
    /// Explosion variant of LevelFailed. A blast effect is spawned at newposition and destroyed
    /// after 0.5 s, and newposition gets a Rigidbody, so physics moves it from then on.
    /// </summary>
    IEnumerator LevelFailed2()
    {
        yield return new WaitForSeconds(0.01f);
        mainCamera2.SendMessageUpwards("Dead");

        pause.SetActive(false);
        joyssticks.SetActive(false);
        buttons.SetActive(false);
        map.transform.GetChild(0).GetComponent<Image>().enabled = false;
        map.transform.GetChild(0).GetComponent<MapCanvasController>().enabled = false;
        map.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = false;
        map.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().enabled = false;

        map.transform.GetChild(0).GetChild(1).GetComponent<Image>().enabled = false;


        GameObject houseblast = Instantiate(blastparticles, newposition.transform.position, newposition.transform.rotation);
        Destroy(houseblast, 0.5f);
        newposition.AddComponent<Rigidbody>();
        newposition.GetComponent<AudioSource>().enabled = false;
        // Detaching newposition2 keeps it where it is in world space instead of following its
        // former parent. Its death crossfade then plays through the 4 s wait before the dialog and
        // the freeze.
        newposition2.transform.parent = null;
        newposition2.GetComponent<AudioSource>().enabled = true;
        newposition2.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
        newposition2.GetComponent<Animation>().CrossFade("death");
        yield return new WaitForSeconds(4f);
        Debug.Log("reason");
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();


        Time.timeScale = 0;
    }

    /// <summary>
    /// Taken together, the level checks cover every index from 4 to 17, each enabling the same
    /// EnemySpawner; other indices skip it. MapCanvasController is switched on here and switched
    /// off by both failure coroutines.
    /// </summary>
    public void Btn_Play()
    {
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
        if (Application.loadedLevel == 7 || Application.loadedLevel == 12 || Application.loadedLevel == 17)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 8 || Application.loadedLevel == 9)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 10)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }
        if (Application.loadedLevel == 11 || Application.loadedLevel == 13 || Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16)
        {
            GetComponent<EnemySpawner>().enabled = true;
        }


        MD.SetActive(false);
        lifebg.SetActive(true);
        pause.SetActive(true);
        hero.SetActive(true);
        target.SetActive(true);

        buttons.SetActive(true);
        joyssticks.SetActive(true);

        map.transform.GetChild(0).GetComponent<Image>().enabled = true;
        map.transform.GetChild(0).GetComponent<MapCanvasController>().enabled = true;
        map.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = true;
        map.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().enabled = true;

        map.transform.GetChild(0).GetChild(1).GetComponent<Image>().enabled = true;

        // The TimeController on this object is enabled last, after the HUD is up; GetComponent
        // returns null if it is absent, and this line then throws.
        GetComponent<TimeController>().enabled = true;
    }
}
