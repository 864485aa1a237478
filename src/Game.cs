using UnityEngine;
using System.Collections.Generic;

/*
 * Handles game aspects: timer, displays score, removes player movement, etc...
 * */
public class Game : MonoBehaviour
{
    //these are stored in the logos list. The score reflects the confusion made by the user upon delivering the boxes
    [HideInInspector]
    public List<KeyValuePair<Texture2D, Texture2D>> logos = new List<KeyValuePair<Texture2D,Texture2D>>();

    /// <summary>
    /// Counts how long the "press Escape" hint has been shown at the start; it is hidden once
    /// timeEscape (5 s) is reached.
    /// </summary>
    private float currentTimeEscape;
    private float timeEscape = 5.0f;
    private bool finishedEscape; //ESC at the begining of the game

    /*Public variables*/
    public float timeSeconds = 125.0f;
    [HideInInspector]
    public int points = 100;
    [HideInInspector]
    public bool showScore; //true if the game is finished and we need to show it
    [HideInInspector]
    public bool gameIsFinished;

    [HideInInspector]
    public Texture leftTex;
    [HideInInspector]
    public Texture rightTex; //the logos of the shipping company and the owner
    public Texture xTex; //the X shape between the logos
    public Texture pressEscape;

    /*main menu variables*/
    public bool showButton;

    public GUITexture instructions;

    //timer
    private float currentTime;

    //trunk object. Lets get it when the game object awakes
    private Trunk trunk;
    
    //flags for pausing the game
    private bool stopTimer;
    /// <summary>
    /// Velocity and angular velocity per box instance ID, saved on pause and cleared on resume.
    /// </summary>
    private Dictionary<int, KeyValuePair<Vector3, Vector3>> pausedVelocities;

    //flags to stop mouse movement
    private PlayerController playerController;

    void Awake()
    {
        // Needs objects tagged Trunk and Player to exist when the scene loads.
        trunk = Helpers.GetObjectWithTag("Trunk").GetComponent<Trunk>();
        playerController = Helpers.GetObjectWithTag("Player").GetComponent<PlayerController>();
    }

	void Start () 
    {
        //no need to update score at the start
        showScore = false;

        //Set the current time to the value of the initial time
        currentTime = timeSeconds;

        gameIsFinished = false;

        showButton = false;

        Screen.lockCursor = true;

        pausedVelocities = new Dictionary<int, KeyValuePair<Vector3, Vector3>>();
	}
	
	void Update () 
    {
        if (!gameIsFinished)
        {
            if (!stopTimer)
            {
                currentTime -= Time.deltaTime;
                if (currentTime <= 0.0)
                {
                    currentTime = 0.0f;
                    // EndGame runs only once, because it sets gameIsFinished and this block then
                    // stops running.
                    EndGame();
                }
            }
            
            //ESC
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape toggles the pause menu, but only before the game ends.
                showButton = !showButton;
                if (showButton) //show buttons
                {
                    Camera.main.animation.Play("BlurrLens");
                    instructions.enabled = true;
                    playerController.showCrosshair = false;
                    Screen.lockCursor = false;

                    //pause the timer
                    stopTimer = true;

                    //disable player movement
                    DisablePlayerMovement();

                    //pause all boxes in the room...
                    foreach (GameObject box in Helpers.GetObjectsWithTag("Box"))
                    {
                        int id = box.GetInstanceID();
                        // Only the first saved velocity is kept, so freezing an already paused box
                        // cannot overwrite it with zero.
                        if (!pausedVelocities.ContainsKey(id))
                        {
                            pausedVelocities.Add(id, new KeyValuePair<Vector3, Vector3>(box.rigidbody.velocity, box.rigidbody.angularVelocity));
                        }

                        // Gravity is switched off as well, otherwise the zeroed boxes would start
                        // falling again while paused.
                        box.rigidbody.useGravity = false;
                        box.rigidbody.velocity = Vector3.zero;
                        box.rigidbody.angularVelocity = Vector3.zero;
                    }
                }
                else //hide buttons
                {
                    Camera.main.animation.Play("UnBlurrLens");
                    instructions.enabled = false;
                    playerController.showCrosshair = true;
                    Screen.lockCursor = true;

                    stopTimer = false;
                    //enable player movement
                    EnabledPlayerMovement();
                    //resume all boxes in the room...
                    foreach (GameObject box in Helpers.GetObjectsWithTag("Box"))
                    {
                        int id = box.GetInstanceID();
                        if (pausedVelocities.ContainsKey(id))
                        {
                            box.rigidbody.velocity = pausedVelocities[id].Key;
                            box.rigidbody.angularVelocity = pausedVelocities[id].Value;
                        }

                        // Gravity comes back on for every Box-tagged object, whether or not it had
                        // a saved velocity.
                        box.rigidbody.useGravity = true;
                    }

                    pausedVelocities.Clear();
                }
            }
        }
	}

    void OnGUI()
    {
        GUIStyle timerStyle = new GUIStyle();
        timerStyle.fontSize = 20;
        timerStyle.normal.textColor = Color.white;
        int secondsLeft = Mathf.CeilToInt(currentTime);

        if (!finishedEscape)
        {
            // OnGUI runs for several events a frame; the frame's time is counted on the repaint alone.
            if (Event.current.type == EventType.Repaint)
            {
                currentTimeEscape += Time.deltaTime;
            }
            GUI.DrawTexture(new Rect(Screen.width / 2 - pressEscape.width / 2, Screen.height / 2 - pressEscape.height / 2, pressEscape.width, pressEscape.height),pressEscape);
            if (currentTimeEscape >= timeEscape)
            {
                currentTimeEscape = 0;
                finishedEscape = true;
            }
        }

        //if the time is in between this interval just show color red
        if ((secondsLeft > 3 && secondsLeft < 10) || secondsLeft == 0)
        {
            timerStyle.fontSize = 35;
            timerStyle.normal.textColor = Color.red;
        }
        //animate current time every minute and at 30 seconds left
        else if(secondsLeft == 30 || secondsLeft == 15 || secondsLeft % 60 == 0 || secondsLeft <= 3)
        {
            // From 20 with t = deltaTime*30, the size is about 27 at 60 fps; it is rebuilt from 20
            // on every call.
            timerStyle.fontSize = (int) Mathf.Lerp(timerStyle.fontSize, 35f, Time.deltaTime * 30);
            timerStyle.normal.textColor = Color.red;
        }

        // The x offset shrinks as the font grows, so the larger red timer shifts left.
        GUI.Box(new Rect((Screen.width / 2) - (timerStyle.fontSize * 2), 10, 100, 25), "Timer: " + FormatTimer(secondsLeft), timerStyle);

        if (showScore)
        {
            GUI.Box(new Rect(Screen.width - 120, 20, 100, 25), "Score: " + points + " %");
            GUI.Box(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 12, 100, 25), "YOU GOT: " + GetGradeFromScore());
        }

        if (showButton)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height - 50, 100, 25), "Restart game"))
            {
                Application.LoadLevel(Application.loadedLevelName);
            }

            if (GUI.Button(new Rect(Screen.width / 2 + 25, Screen.height - 50, 100, 25), "Quit"))
            {
                Application.LoadLevel("MainMenu");
            }
        }

        int num = 0;
        // One row per pair: left logo, an X, then right logo, all drawn at half size.
        foreach (KeyValuePair<Texture2D, Texture2D> logo in logos)        
        {            
            GUI.DrawTexture(new Rect(10, 10 + (num * logo.Key.height/2), logo.Key.width / 2, logo.Key.height / 2), logo.Key);
            GUI.DrawTexture(new Rect(10 + logo.Key.width / 2, 10 + (num * xTex.height/2), xTex.width / 2, xTex.height / 2), xTex);
            GUI.DrawTexture(new Rect(10 + logo.Key.width / 2 + (xTex.width/2), 10 + (num * logo.Value.height/2), logo.Value.width / 2, logo.Value.height / 2), logo.Value);
            num++;
        }

       
    }

    /*Functions*/
    public void EndGame()
    {
        Screen.lockCursor = false;
        gameIsFinished = true;

        //we use the number of boxes from the trunk to get how many boxes were outside the trunk
        int boxesNumber = Helpers.GetObjectsWithTag("Box").Length;
        int trunkBoxesNumber = trunk.GetBoxNumber();
        // The score starts at 100 and loses 10 per box left outside. For example, 12 boxes with 9
        // in the trunk gives 70. An empty trunk gives 0.
        if (trunkBoxesNumber != 0)
        {
            int numberBoxesOutsideTrunk = boxesNumber - trunkBoxesNumber;
            points -= (numberBoxesOutsideTrunk * 10);
        }
        else
        {
            //no box was put inside the trunk (0 points)
            points = 0;
        }

        //disable player movement
        DisablePlayerMovement();

        //lets resolve the box confliction to get the score
        StartCoroutine(trunk.ResolveBoxInteractions());
    }

    string FormatTimer(int seconds)
    {
        // 125 seconds is shown as "02:05".
        return string.Format("{0:00}:{1:00}", (seconds / 60), (seconds % 60));
    }
    
    string GetGradeFromScore()
    {
        // 80 or more gives A; 1 to 19 gives F; zero or negative gives Z.
        if (points >= 80)
        {
            return "A";
        }
        else if (points >= 60)
        {
            return "B";
        }
        else if (points >= 40)
        {
            return "C";
        }
        else if (points >= 20)
        {
            return "D";
        }
        else if (points > 0)
        {
            return "F";
        }
        else
        {
            return "Z";
        }
    }

    void DisablePlayerMovement()
    {
        GameObject player = Helpers.GetObjectWithTag("Player");
        player.GetComponent<MouseLook>().enabled = false;
        (player.GetComponent("CharacterMotor") as MonoBehaviour).enabled = false;
        // The camera child has its own MouseLook, which is toggled along with the player's.
        player.GetComponentInChildren<Camera>().GetComponent<MouseLook>().enabled = false;
    }

    void EnabledPlayerMovement()
    {
        GameObject player = Helpers.GetObjectWithTag("Player");
        player.GetComponent<MouseLook>().enabled = true;
        (player.GetComponent("CharacterMotor") as MonoBehaviour).enabled = true;
        player.GetComponentInChildren<Camera>().GetComponent<MouseLook>().enabled = true;
    }
}
