/*
 * Drives the menu, level-select and in-level UI through public methods that UI events can call. It
 * starts scene loads, shows interstitial ads when the ShowAds preference allows, and logs Firebase
 * Analytics events tagged with the active scene's build index. The level buttons start an async
 * load and set bartrue, and from then on Update copies the load's progress into the bar and
 * percentage text each frame. Pause, resume, ok and home show or hide panels and set
 * Time.timeScale, which is shared with the fail and win scripts that freeze the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class controller : MonoBehaviour {
    public GameObject onscreen, car;
    public GameObject pausedpanal, loading, loadingtext, Starts, loadingtxtplay, okpanal,levelselect,loadingtxt1,loadingtxt2,
        loadingtxt3,loadingtxt4,loadingtxt5;
    public Text loadingtexts;
    public bool bartrue = false;
    public Image bar;
    /// <summary>
    /// Assigned by LoadLevelName and read by Update while bartrue is true. It stays null until a
    /// load has started.
    /// </summary>
    AsyncOperation async;
    AsyncOperation LoadingHangarOperation;

    /// <summary>
    /// Audio pause and Time.timeScale are static and survive scene loads. The fail, win and pause
    /// paths leave them paused and at 0, so each scene that uses this script turns them back on
    /// first.
    /// </summary>
    private void Start()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
        FirebaseAnalytics.LogEvent("LevelProgression", "Started", "Level" + SceneManager.GetActiveScene().buildIndex);
        AndroidPermissionsUsage.Instance.InitiatePermissionsUsage();
    }
    private void Update()
    {
        // Progress 0.456 shows a bar fill of 0.456, and the text shows (int)45.6 = 45, so "45%".
        if (bartrue)
        {
            bar.fillAmount = async.progress;            
            loadingtexts.text = ((int)(async.progress * 100)).ToString() + "%";

       }
    }

    /// <summary>
    /// Resets time scale because the pause panel leaves it at 0. A scene loaded while it is 0 would
    /// start frozen.
    /// </summary>
    public void home()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("start");
    }
    public void Quit()
    {
        FindObjectOfType<exit>().Exit();
    }
    public void next()
    {
        Time.timeScale = 1;
        FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": NextClicked");
        SceneManager.LoadScene("levelselect");
       }
    /// <summary>
    /// The loading panel appears before the load starts. An interstitial follows only when ShowAds
    /// is 0, which is also the value when the key has never been set. Any other stored value skips
    /// ads.
    /// </summary>
    public void play()
    {
        Starts.SetActive(false);
        loading.SetActive(true);
        StartCoroutine(LoadLevelName("levelselect"));
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": PlayClicked");
    }

    public void exit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Hides the banner only on the ad-enabled path. When ads are off the banner is left as it is.
    /// </summary>
    public void AddsLevel()
    {
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
            ConsoliAds.Instance.HideBanner();
        }
    }
    public void back()
    {
        loading.SetActive(true);
        StartCoroutine(LoadLevelName("start"));
        levelselect.SetActive(false);
    }

    /// <summary>
    /// Each levelN button keeps the same order. StartCoroutine runs LoadLevelName up to its first
    /// yield right away, so async is already assigned when bartrue lets Update read it on the next
    /// frame.
    /// </summary>
    public void level1()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level1"));
        AddsLevel();
        levelselect.SetActive(false);

	
    }

    public void level2()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level2"));
        AddsLevel();
        levelselect.SetActive(false);
	
    }

    public void level3()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level3"));
        AddsLevel();
        levelselect.SetActive(false);
	

    }

    public void level4()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level4"));
        AddsLevel();
        levelselect.SetActive(false);
	
    }

    public void level5()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level5"));
        AddsLevel();
        levelselect.SetActive(false);
	

    }

    public void level6()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level6"));
        AddsLevel();
        levelselect.SetActive(false);
	

    }

    public void level7()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level7"));
        AddsLevel();
        levelselect.SetActive(false);
	

    }

    public void level8()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level8"));
        AddsLevel();
        levelselect.SetActive(false);
	

    }

    public void level9()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level9"));
        AddsLevel();
        levelselect.SetActive(false);
	

    }

    public void level10()
    {
        loading.SetActive(true);

		
		bartrue = true;
        StartCoroutine(LoadLevelName("level10"));
        AddsLevel();
        levelselect.SetActive(false);
	

    }

    /// <summary>
    /// Time scale 0 stops scaled time, physics steps and deltaTime-based movement until resume, ok
    /// or home sets it back to 1.
    /// </summary>
    public void pause() {
        onscreen.SetActive(false);
        pausedpanal.SetActive(true);
        Time.timeScale = 0;
        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(3);
        }
        FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": PauseClicked");
    }
    public void resume() {
        onscreen.SetActive(true);
        pausedpanal.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Works like resume but closes the ok panel instead of the pause panel.
    /// </summary>
    public void ok()
    {
        onscreen.SetActive(true);
        okpanal.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Opens an external store page and then logs the click against the current build index.
    /// </summary>
    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.armytraining");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": RateUsClicked");
    }

    public void moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": MoreAppsClicked");
    }
    /// <summary>
    /// Reloads the current scene by its build index with a synchronous load.
    /// </summary>
    public void restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        loading.SetActive(true);
	
    }
    /// <summary>
    /// The coroutine yields once and then ends, but the load it started goes on. The Single mode
    /// replaces every loaded scene with the target scene.
    /// </summary>
    public IEnumerator LoadLevelName(string levelname)
    {
       async = SceneManager.LoadSceneAsync(levelname, LoadSceneMode.Single);
        yield return null;
    }
    IEnumerator LoadHangarAsync(string level)
    {
        // WaitForSeconds uses scaled time, so this delay does not advance while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(1.5f);
        LoadingHangarOperation = SceneManager.LoadSceneAsync(level);
        // Yields each frame until the scene load reports done.
        while (!LoadingHangarOperation.isDone)
        {
            yield return 0;
        }
    }
    /// <summary>
    /// Stores value N under the key "levelN" for levels 2 through 10. No key is written for level1.
    /// </summary>
    public void UnlockedAllLevels()
    {

        PlayerPrefs.SetInt("level2", 2);
        PlayerPrefs.SetInt("level3", 3);
        PlayerPrefs.SetInt("level4", 4);
        PlayerPrefs.SetInt("level5", 5);
        PlayerPrefs.SetInt("level6", 6);
        PlayerPrefs.SetInt("level7", 7);
        PlayerPrefs.SetInt("level8", 8);
        PlayerPrefs.SetInt("level9", 9);
        PlayerPrefs.SetInt("level10", 10);
    }
}	
