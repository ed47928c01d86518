/*
 * Runs a scene's intro. Start launches lvlstart, which snaps cameraCube to cameracube2's pose and
 * sets cameramove so Update glides cameraCube toward heroCube3. After time seconds it signals the
 * hero start, shows the joystick, punch and kick buttons, and hides the intro characters. It then
 * activates Enemy1, except on scenes 7, 12 and 17.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lvlStartlvl2 : MonoBehaviour
{

    public GameObject mainCamera1;
    public GameObject mainCamera2;
    public GameObject hero;
    public GameObject joystick;
    public GameObject punchbtn;
    public GameObject kickbtn;
    public GameObject cameraCube;
    public GameObject cameracube2;
    public float speed = 10f;
    public GameObject heroCube3;
    /// <summary>
    /// Static, so Start clears it to keep a previous scene's value from moving the camera before
    /// lvlstart copies the start pose.
    /// </summary>
    private static bool cameramove = false;
    public GameObject Gangster1;
    public GameObject InnocentMurga;
    public GameObject innocentmurga2;
    public GameObject fake5;
    public GameObject fake6;
    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;
    public GameObject Enemy4;
    public GameObject Enemy5;
    public GameObject Enemy6;
    public GameObject Enemy7;
    public float time;
    public GameObject particlesPos;
    public GameObject chunks2;
    public GameObject clone2;
    static bool particles;
    float step;
    // Use this for initialization
    void Start()
    {
        cameramove = false;
        // Started by name, so the coroutine method must keep the name lvlstart.
        StartCoroutine("lvlstart");
        particles = false;

    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;

        if (cameramove == true)
        {
            if (!particles)
            {
                particles = true;
            }
            // MoveTowards never overshoots. With speed 10 at 50 frames a second it covers 0.2
            // units per frame, stops exactly on heroCube3, and keeps following it if the hero
            // moves.
            cameraCube.transform.position = Vector3.MoveTowards(cameraCube.transform.position, heroCube3.transform.position, step);


        }
    }

    IEnumerator lvlstart()
    {
        yield return new WaitForSeconds(0f);
     
     
     

        yield return new WaitForSeconds(0f);
        cameraCube.transform.position = cameracube2.transform.position;
        cameraCube.transform.rotation = cameracube2.transform.rotation;
        // The pose is copied and rotationCam switched off before cameramove is set, so the glide
        // begins from cameracube2's position.
        cameraCube.gameObject.GetComponent<rotationCam>().enabled = false;
        cameramove = true;
       
        hero.SetActive(true);
        yield return new WaitForSeconds(0f);
        print("camON");
        yield return new WaitForSeconds(time);
        mainCamera2.SendMessageUpwards("f_herostart");
        hero.gameObject.GetComponent<RadarSystem>().enabled = true;
       

        joystick.SetActive(true);
        punchbtn.SetActive(true);
        kickbtn.SetActive(true);
        Gangster1.SetActive(false);
        InnocentMurga.SetActive(false);
        innocentmurga2.SetActive(false);
        fake5.SetActive(false);
        fake6.SetActive(false);
        if (Application.loadedLevel == 7 || Application.loadedLevel == 12 || Application.loadedLevel == 17)
        {
        }
        else
        {
            Enemy1.SetActive(true);
        }


    }
}
