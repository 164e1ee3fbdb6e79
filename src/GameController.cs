/*
 * Creates the globally reachable controller, checks the camera, player and player-model links, and
 * drives panned light-side, dark-side and music audio channels along with a centred row of health
 * icons. Awake must run before any audio method, because it adds the AudioSource components those
 * methods use.
 */
using UnityEngine;

public class GameController: MonoBehaviour
{


  public AudioClip music;

  public PlayerModel DarkPlayer;
  public PlayerModel LightPlayer;
  /// <summary>
  /// Awake sets this to the instance that woke most recently.
  /// </summary>
  public static GameController Get { get; private set; }   

  public CameraController cameraController;
  PlayerController playerController;

  AudioListener audioListener;

  AudioSource audioSourceLight;
  AudioSource audioSourceDark;
  AudioSource audioSourceMusic;
  

  private void Awake()
  {
      Get = this;
      cameraController = GetComponent<CameraController>();
      playerController = GetComponent<PlayerController>();
      audioListener = GetComponent<AudioListener>();

      if(cameraController == null)
      {
          Debug.LogError("NO CAMERA CONTROLLER ATTACHED TO GAMECONTROLER");
      }

      if (playerController == null)
      {
          Debug.LogError("NO PLAYER CONTROLLER ATTACHED TO GAMECONTROLER");
      }
      if (DarkPlayer == null)
      {
          Debug.LogError("DARK PLAYER NOT ASSIGNED TO GAMECONTROLER");
      }
      if (LightPlayer == null)
      {
          Debug.LogError("LIGHT PLAYER NOT ASSIGNED  TO GAMECONTROLER");
      }

      if (audioListener == null)
      {
          audioListener = gameObject.AddComponent<AudioListener>();
      }

      // The light channel pans fully left and the dark channel fully right. A panLevel of 0 turns
      // off 3D positioning, so the pan alone decides the side.
      audioSourceLight = gameObject.AddComponent<AudioSource>();
      audioSourceLight.pan = -1;
      audioSourceLight.panLevel = 0;

      audioSourceDark = gameObject.AddComponent<AudioSource>();
      audioSourceDark.pan = 1;
      audioSourceDark.panLevel = 0;
      audioSourceMusic = gameObject.AddComponent<AudioSource>();

      DarkPlayer.IsDarkSide = true;
      audioSourceMusic.clip = music;
      audioSourceMusic.Play();
      // From here on, game time runs at twice real speed.
      Time.timeScale = 2;
  }

  public void PlayAudioAtLightSide(AudioClip audioClip)
  {
      // If this clip is already playing, it keeps going. Only a different clip or an idle channel
      // restarts playback.
      if (audioSourceLight.isPlaying)
      {
          if (audioSourceLight.clip != audioClip)
          {
              audioSourceLight.clip = audioClip;
              audioSourceLight.Play();
          }
      }
      else
      {
          audioSourceLight.clip = audioClip;
          audioSourceLight.Play();
      }
  }

   public void StopAudioAtLightSide(AudioClip audioClip)
   {
     // This stops the channel only when the given clip is the current one, so an old stop request
     // cannot cut off a newer clip.
     if (audioSourceLight.isPlaying && audioSourceLight.clip == audioClip)
     {
      audioSourceLight.Stop(); 
    }
  }

   public void PlayAudioAtDarkSide(AudioClip audioClip)
   {
       if (audioSourceDark.isPlaying)
       {
           if (audioSourceDark.clip != audioClip)
           {
               audioSourceDark.clip = audioClip;
               audioSourceDark.Play();
           }
       }
       else
       {
           audioSourceDark.clip = audioClip;
           audioSourceDark.Play();
       }
   }

   /// <summary>
   /// One-shots play on top of the channel without changing its clip, so the stop methods cannot
   /// end them.
   /// </summary>
   public void PlayOneShot(bool darkSide, AudioClip audioClip )
   {
       if (darkSide)
       {
           audioSourceDark.PlayOneShot(audioClip);
       }
       else
       {
           audioSourceLight.PlayOneShot(audioClip);
       }
   }

  public void StopAudioAtDarkSide(AudioClip audioClip)
  {
      if (audioSourceDark.isPlaying && audioSourceDark.clip == audioClip)
      {
       audioSourceDark.Stop(); 
     }
   }

  public Texture2D Health_empty;
  public Texture2D Health_full;

  public int health = 3;

  private void OnGUI()
  {
      // Three 80-wide icons with 5-pixel gaps span 250 pixels, so subtracting 125 centres the row.
      // Icon 2 sits at x+170.
      float x = Screen.width * .5f - 125;
      float y = Screen.height * .5f - 35.5f;

      //foreach lifepoint
      for(int i = 0; i < 3; ++i)
      {
          // If health is above 3, three full icons still show; at zero or below, all three are
          // empty.
          if(i < health)
          {
              GUI.DrawTexture(new Rect(x + (i * 80) + (i * 5), y, 80, 71), Health_full);
          }
          else
          {
              GUI.DrawTexture(new Rect(x + (i * 80) + (i * 5), y, 80, 71), Health_empty);
          }
      }

  }
}
