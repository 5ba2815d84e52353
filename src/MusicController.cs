using UnityEngine;

[System.Serializable]
public class MusicController : MonoBehaviour
{
    public static System.Object theControllerInstance = null;
    
	public void Awake()
	{
        // Only one instance is kept: a newer one destroys the earlier one's object, and with it its
        // audio source, and stays alive across scene loads, so music continues between scenes.
        if(theControllerInstance != null && this != theControllerInstance)
            UnityEngine.Object.Destroy(((MusicController) theControllerInstance).gameObject);
          
        UnityEngine.Object.DontDestroyOnLoad(this);
        theControllerInstance = this;
        
		audio.loop = true;
		// The music ignores AudioListener.volume, so the effects volume and the music volume are
		// adjusted independently.
		audio.ignoreListenerVolume = true;
	}
    
    public void setClip(AudioClip a_clip)
    {
    	audio.clip = a_clip;
    }
    
    public void Play()
    {
		if(!audio.isPlaying)
			audio.Play();
    }

    public void Stop()
    {
		audio.Stop();
    }
    
    public void SetVolume(float a_float)
    {
    	audio.volume = a_float;
    }
    public float GetVolume()
    {
    	return audio.volume;
    }
}
