/*
 * Runs a touch-driven main menu with four GUITexture buttons and looping music from the
 * AudioSource on the same object. Start restores the music state from the stored "ON" preference,
 * where 0 means playing and 1 means silent, then hides the loading overlay and starts the ad
 * service. Each frame, Update first checks the Android back key and then walks every touch. A
 * touch that begins on a button shows its pressed texture and plays a click. A touch that ends
 * resets the textures and acts on the button under the finger; the audio button is the exception,
 * toggling and saving "ON" when pressed rather than on release.
 */
using System;

[System.SerializableAttribute()]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class MainMenu : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUITexture play;
    
    public UnityEngine.GUITexture audiob;
    
    public UnityEngine.GUITexture info;
    
    public UnityEngine.GUITexture rate;
    
    /// <summary>
    /// Every selector array holds the pressed or off texture at index 0 and the normal or on
    /// texture at index 1, so each needs at least two entries.
    /// </summary>
    public UnityEngine.Texture2D[] playSelectors;
    
    public UnityEngine.Texture2D[] audiobSelectors;
    
    public UnityEngine.Texture2D[] infoSelectors;
    
    public UnityEngine.Texture2D[] rateSelectors;
    
    public UnityEngine.GUITexture loading;
    
    public UnityEngine.AudioClip button_click;
    
    /// <summary>
    /// Only exitGame sets this, and nothing here clears it again.
    /// </summary>
    public bool quit;
    
    public MainMenu ()    {
    }
    
    public void Start ()    {
        // GetInt returns 0 for a missing key, so a first launch takes this branch: it marks
        // "first" as 1 and starts the music without writing "ON", which therefore still reads 0.
        if(UnityEngine.PlayerPrefs.GetInt("first")==0)
        {
            UnityEngine.PlayerPrefs.SetInt("first",1);
            audio.Play();
            audiob.texture = audiobSelectors[1];
        }
        else
        {
            // On later launches "ON" decides the state: 0 plays the music with the on icon (index
            // 1), 1 stops it with the off icon (index 0), and any other value leaves both as they
            // are.
            if(UnityEngine.PlayerPrefs.GetInt("first")==1)
            {
                if(UnityEngine.PlayerPrefs.GetInt("ON")==0)
                {
                    audio.Play();
                    audiob.texture = audiobSelectors[1];
                }
                else
                {
                    if(UnityEngine.PlayerPrefs.GetInt("ON")==1)
                    {
                        audio.Stop();
                        audiob.texture = audiobSelectors[0];
                    }
                }
            }
        }
        // The overlay stays hidden until the play button is released.
        loading.active = false;
HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
    }
    
    public void Update ()    {
        // The back key reaches Unity as Escape and is checked only on Android.
        if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
    {
        if(UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape))
        {
            // exitGame sets quit, so a back-key press goes straight on to Application.Quit.
            exitGame();
            if(quit)
            {
                UnityEngine.Application.Quit();
            }
        }
    }
        if(UnityEngine.Input.touchCount > 0)
        {
            // Each touch is handled on its own, so several fingers can press or release different
            // buttons in the same frame.
            foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
            {
                // On a press, only the first button hit responds, tested in the order play, audio,
                // info, rate. While the music is off ("ON" is 1), pressing play, info or rate
                // calls Stop instead of playing the click.
                if (touch.phase == UnityEngine.TouchPhase.Began) {
                                    {
                        if(play.HitTest(touch.position))
                        {
                            if(UnityEngine.PlayerPrefs.GetInt("ON")==0)
                            {
                                audio.PlayOneShot(button_click);
                            }
                            else
                            {
                                if(UnityEngine.PlayerPrefs.GetInt("ON")==1)
                                {
                                    audio.Stop();
                                }
                            }
                            play.texture = playSelectors[0];
                        }
                        else
                        {
                            if(audiob.HitTest(touch.position))
                            {
                                // The click plays before the toggle. A stored 0 becomes 1 and
                                // stops the music, and a stored 1 becomes 0 and resumes it. The
                                // new value is saved at once.
                                audio.PlayOneShot(button_click);
                                if(UnityEngine.PlayerPrefs.GetInt("ON")==0)
                                {
                                    UnityEngine.PlayerPrefs.SetInt("ON",1);
                                    audio.Stop();
                                    audiob.texture = audiobSelectors[0];
                                }
                                else
                                {
                                    if(UnityEngine.PlayerPrefs.GetInt("ON")==1)
                                    {
                                        UnityEngine.PlayerPrefs.SetInt("ON",0);
                                        audio.Play();
                                        audiob.texture = audiobSelectors[1];
                                    }
                                }
                            }
                            else
                            {
                                if(info.HitTest(touch.position))
                                {
                                    if(UnityEngine.PlayerPrefs.GetInt("ON")==0)
                                    {
                                        audio.PlayOneShot(button_click);
                                    }
                                    else
                                    {
                                        if(UnityEngine.PlayerPrefs.GetInt("ON")==1)
                                        {
                                            audio.Stop();
                                        }
                                    }
                                    info.texture = infoSelectors[0];
                                }
                                else
                                {
                                    if(rate.HitTest(touch.position))
                                    {
                                        if(UnityEngine.PlayerPrefs.GetInt("ON")==0)
                                        {
                                            audio.PlayOneShot(button_click);
                                        }
                                        else
                                        {
                                            if(UnityEngine.PlayerPrefs.GetInt("ON")==1)
                                            {
                                                audio.Stop();
                                            }
                                        }
                                        rate.texture = rateSelectors[0];
                                    }
                                }
                            }
                        }
                        
                    }
                                    } else {
                                            // On release, all three pressed textures reset
                                            // wherever the finger lifts, so sliding off a button
                                            // clears its highlight and skips its action.
                                            if (touch.phase == UnityEngine.TouchPhase.Ended) {
                                                                {
                            play.texture = playSelectors[1];
                            info.texture = infoSelectors[1];
                            rate.texture = rateSelectors[1];
                            if(play.HitTest(touch.position))
                            {
                                // The overlay is shown before LoadLevel replaces this scene.
                                loading.active = true;
                                UnityEngine.Application.LoadLevel("Game");
                            }
                            else
                            {
                                // The audio button already acted on press, so its release does
                                // nothing; this empty branch keeps info and rate from being tested
                                // when the finger lifts over it.
                                if(audiob.HitTest(touch.position))
                                {
                                    
                                }
                                else
                                {
                                    if(info.HitTest(touch.position))
                                    {
                                        // Opens the developer's store listing in the external
                                        // handler.
                                        UnityEngine.Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                                    }
                                    else
                                    {
                                        if(rate.HitTest(touch.position))
                                        {
                                            // Opens the game's own store page, where players can
                                            // rate it.
                                            UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sample.game.free");
                                        }
                                    }
                                }
                            }
                                                                }
                                                            }
                                    }
            }
        }
    }
    
    /// <summary>
    /// Update calls this when the back key is held; it only sets the flag.
    /// </summary>
    public void exitGame ()    {
        quit=true;
    }
    
}
