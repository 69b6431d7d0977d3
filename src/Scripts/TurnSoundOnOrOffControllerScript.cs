/*
 * Mutes or restores every AudioSource on this object according to the soundIsOn preference, where
 * 0 means off and a missing key counts as on. Start caches the original volumes. OnEnable
 * reapplies the preference, and so does Update when another script raises soundTurnChanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurnSoundOnOrOffControllerScript : MonoBehaviour {
	
	public bool soundTurnChanged = false;
	
	
	
	private AudioSource[] audioSourceComponents;
	
	private float[] volumeValues;
	
	
	void Start()
	{
		audioSourceComponents = GetComponents<AudioSource>();
		
		
		volumeValues = new float[audioSourceComponents.Length];
		
		for(int i = 0; i < audioSourceComponents.Length; i++)
		{
			volumeValues[i] = audioSourceComponents[i].volume;
		}
		
		if(PlayerPrefs.GetInt("soundIsOn", 1) == 0)
		{
			for(int i = 0; i < audioSourceComponents.Length; i++)
			{
				audioSourceComponents[i].volume = 0;
			}
		}
	}
	
	
	void OnEnable()
	{
		// OnEnable runs before Start on the first activation, so the cache doesn't exist yet and
		// Start handles that case.
		if(audioSourceComponents == null)
			return;
		
		if(PlayerPrefs.GetInt("soundIsOn", 1) == 0)
		{
			
			
			for(int i = 0; i < audioSourceComponents.Length; i++)
			{
				audioSourceComponents[i].volume = 0;
			}
		}
		else
		{
			
			for(int i = 0; i < audioSourceComponents.Length; i++)
			{
				audioSourceComponents[i].volume = volumeValues[i];
			}
		}
	}
	
	
	void Update ()
	{
		
		if(soundTurnChanged)
		{
			// The flag is cleared first so each change is applied once.
			soundTurnChanged = false;
			
			if(PlayerPrefs.GetInt("soundIsOn", 1) == 0)
			{
				for(int i = 0; i < audioSourceComponents.Length; i++)
				{
					audioSourceComponents[i].volume = 0;
				}
			}
			else
			{
				
				for(int i = 0; i < audioSourceComponents.Length; i++)
				{
					audioSourceComponents[i].volume = volumeValues[i];
				}
			}
		}
	}
}
