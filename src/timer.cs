/*
 * Counts a level's time limit down each frame and shows it as minutes and seconds. At zero it
 * fails the level the same way a death trigger does: it shows the failed panel, runs ads() once,
 * pauses audio and sets time scale to 0. With time frozen, deltaTime is 0, so the value stays at
 * or below zero and the fail branch repeats every frame.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class timer : MonoBehaviour {
    public float TimeOfLevel;
    public Text TimerText;
    public GameObject failed, onscreen;
    public GameObject script;
    private bool addshow = false;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Counts down in scaled time, so pausing the game also pauses the clock.
        TimeOfLevel -= Time.deltaTime;
        if (TimeOfLevel > 0)
        {
           // The cast truncates the value, so 59.7 becomes 59.
           TimerText.text = ToMinutesSeconds((int)TimeOfLevel);
		  
		 
        }
        else if (TimeOfLevel <=0 )
        {
          
            onscreen.SetActive(false);
			
            failed.SetActive(true);
             if (!addshow)
            {
                ads();
                addshow = true;
            }
            AudioListener.pause = true;
            Time.timeScale = 0;  
        }
	}

    /// <summary>
    /// Pads seconds under 10 with a zero. For example, 125 gives 2 minutes and 5 seconds, shown as
    /// "2 : 05".
    /// </summary>
    string ToMinutesSeconds(int time )
    {
       int minutes=time / 60;
       int seconds=time % 60;
        if (seconds >= 10)
        { return minutes + " : " + seconds; }
        else
        { return minutes + " : " + "0" + seconds; }

    }
    /// <summary>
    /// Deactivates the assigned script object once time runs out.
    /// </summary>
    public void ads()
    {
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(5);
        }
        script.SetActive(false);
        Time.timeScale = 0;
    }

}
