/*
 * Handles finishing a level when a collider tagged Player enters this trigger. Entry starts a
 * coroutine that sets is_win, and from then on Update raises the camera's motion blur by 1 each
 * frame. After one scaled second the coroutine swaps the on-screen controls for the cleared panel,
 * runs ads() once, freezes time and logs Completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class finalfinishpoint : MonoBehaviour {
    public GameObject cameramain, cleared, onscreen, player;
    public bool is_win=false;
    public float adding;
    bool addshow = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Raises blurAmount on every frame while is_win is set. It stops growing once ads()
        // deactivates this object, because Update no longer runs.
        if (is_win)
        {
            cameramain.GetComponent<MotionBlur>().enabled = true;
            cameramain.GetComponent<MotionBlur>().blurAmount += 1;
        }
	}


    private IEnumerator wait()
    {
        is_win=true;
        yield return new WaitForSeconds(1);
        onscreen.SetActive(false);
        cleared.SetActive(true);
        if (!addshow)
        { 
        
            // ads() deactivates this object while the coroutine is still running. The rest of this
            // step still runs, so the time freeze and the Completed log happen.
            ads();
            addshow = true;
        }

        Time.timeScale = 0;
		
		FirebaseAnalytics.LogEvent("LevelProgression", "Completed", "Level" + SceneManager.GetActiveScene().buildIndex);
    }
    /// <summary>
    /// Each Player entry starts another wait coroutine. addshow keeps the ad to a single showing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            StartCoroutine(wait());
        }
    } 


    public void ads()
    {
        
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(4);
        }
        gameObject.SetActive(false);
        Time.timeScale = 0;
    }
}
