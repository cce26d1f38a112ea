/*
 * Ends the level as a failure when a collider tagged Player enters this trigger. It hides the
 * on-screen controls, shows the failed panel, pauses audio, freezes time and logs a Failed event.
 * The addshow flag keeps a second entry from showing the ad again. ads() also deactivates the
 * assigned script object.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;

public class deathcollision : MonoBehaviour {
    public GameObject failed, onscreen, script;
    private bool addshow = false;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            onscreen.SetActive(false);
			
            failed.SetActive(true);
             // Later entries still redo the panel, audio and time steps. Only the ad and the
             // script deactivation run just once.
             if (!addshow)
            {

                ads();
                addshow = true;
            }
            AudioListener.pause = true;
            Time.timeScale = 0;
            FirebaseAnalytics.LogEvent("LevelProgression", "Failed", "Level" + SceneManager.GetActiveScene().buildIndex);
        }
    }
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
