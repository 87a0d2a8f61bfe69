/*
 * Runs the round from per-frame polling of button flags, each cleared once handled. Start enables
 * all three obstacle generators and slides the start, title and pause buttons toward their
 * targets. Pause and resume toggle Time.timeScale between 0 and 1. While StartGame holds, health
 * drains every frame, and both the fire bar fill and the Fire object's scale track health / 100.
 * Reaching zero shows the lose window and freezes time, and restart reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public ObstcaleGenerator obs_1;
    public ObstcaleGenerator obs_2;
    public ObstcaleGenerator obs_3;
    public int TotalnumberOfGeneratedObj;
    public bool StartGame;

    public Button start;
    public Button Pause;
    public Button title;
    public Button resume;

    bool startMove;
    bool titleMove;
    bool pauseMove;

    float widthRel;
    float heightRel;

    float worldScreenHeight;
    float worldScreenWidth;

    Vector3 ScreenSize;

    Vector3 ScreenSizeInPixel;

    public Vector3 tempStartPos;
    public Vector3 tempPausePos;
    public Vector3 temptitlePos;
    public GameObject LoseWindow;


    /// <summary>
    /// Clamped to 0 only at the lose check. Addhealth has no ceiling, so health over 100 enlarges
    /// Fire past its base scale while fillAmount caps at full.
    /// </summary>
    public float health = 100;
    public float decrementRatio = 0.1f;

    public Image firebar;
    public float scaleX, scaleY, scaleZ;
    float tempscaleX;
    float tempscaleY;
    float tempscaleZ;

    public GameObject Fire;


    public Vector3 startTO = new Vector3(0, -15.0f, 0);
    public Vector3 titleTo = new Vector3(0, -15.0f, 0);
    public Vector3 PauseTo = new Vector3(0,-15.0f, 0);

    public float StartSpeed = 10.0f;
    void Start()
    {
        // Time.timeScale is global and survives the reload in restart, so it is reset here after a
        // lose or pause froze it.
        Time.timeScale = 1;
        tempscaleX = Fire.transform.localScale.x;
        tempscaleY = Fire.transform.localScale.y;
        tempscaleZ = Fire.transform.localScale.z;
        LoseWindow.SetActive(false);
        resume.gameObject.SetActive(false);
        tempStartPos = start.transform.position;
        tempPausePos = Pause.transform.position;
        temptitlePos = title.transform.position;
        worldScreenHeight = Camera.main.orthographicSize * 2;
        worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        widthRel = transform.localScale.y / Screen.width / 2;
        heightRel = transform.localScale.x / Screen.height / 2;

        ScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
    }

    void Update()
    {

        // Fire's cached start scale is the base. At health 50 and base x of 2, Fire's x scale
        // becomes 1, while z is fixed at 1.
        firebar.fillAmount = health / 100;

        Fire.transform.localScale = new Vector3(((health/100) * tempscaleX) , ((health/100) * tempscaleY), 1);

        //game proses

        if (Pause.IsPressed)
        {
            // Pause is checked before resume; setting timeScale to 0 also zeroes deltaTime, so
            // button slides halt while paused.
            Pause.IsPressed = false;
            resume.gameObject.SetActive(true);
            Time.timeScale = 0;
            StartGame = false;
        }
        if (resume.IsPressed)
        {
            resume.IsPressed = false;
            resume.gameObject.SetActive(false);
            Time.timeScale = 1;
            StartGame = true;
        }


        if (start.IsPressed)
        {
            start.IsPressed = false;
            // One assignment turns generation on for all three generators.
            obs_1.IsGenerateObstacle = obs_2.IsGenerateObstacle = obs_3.IsGenerateObstacle = true;
            startMove = true;
            titleMove = true;
            pauseMove = true;
            StartGame = true;
        }

        // Each flag clears once its button reaches the target. Movement is StartSpeed units per
        // second toward the target via MoveTowards, so it never overshoots.
        if (startMove && start.transform.position != startTO)
        {
            start.transform.position = Vector3To(start.transform.position, startTO, Time.deltaTime * StartSpeed);
        }
        else { startMove = false; }

        if (titleMove && title.transform.position != titleTo)
        {
            title.transform.position = Vector3To(title.transform.position, titleTo, Time.deltaTime * StartSpeed);
        }
        else { titleMove  = false; }
        if (pauseMove && Pause.transform.position != PauseTo)
        {
            Pause.transform.position = Vector3To(Pause.transform.position , PauseTo, Time.deltaTime * StartSpeed);
        }
        else { pauseMove = false; }

        if (StartGame)
        {
            if (health <= 0)
            {
                health = 0;
                Debug.Log("you Lose");
                LoseWindow.SetActive(true);
                StartGame = false;
                Time.timeScale = 0;
            }
            else
            {
                // The drain is per frame, not scaled by deltaTime: at 60 frames per second and 0.1
                // per frame, health falls from 100 in about 17 seconds.
                health -= decrementRatio;
            }
        }
    
       
        // Recomputed every frame from the three generators' counters.
        TotalnumberOfGeneratedObj = obs_1.generatedObj + obs_2.generatedObj + obs_3.generatedObj ;
       
    }

    public void Addhealth(float increaseRatio)
    {
        health += increaseRatio;
    }
    public void Subhealth(float decrementRatio)
    {
        health -= decrementRatio;
    }

    /// <summary>
    /// Returns the input unchanged when already at the target.
    /// </summary>
    Vector3 Vector3To(Vector3 var,Vector3 to,float step)
    {
        if (var != to)
        {
	        var = Vector3.MoveTowards(var, to, step);  
        }
        return var;
    }

    public void restart()
    {
        // Reloads the current scene, rebuilding all objects and rerunning Start.
        Application.LoadLevel(Application.loadedLevel);
    }

}
