/*
 * When the component starts or is enabled, and both source and the option panel exist, it plays
 * source if sound is on, otherwise calls music.SetAll for "music", and does the same for "fx" when
 * effects are off.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	
	public AudioSource source;

	void Start () {
		if(source != null && GameStart.optionPanel != null){
			if(Utils.GetSound()){
				source.Play();
			}else{
				music.SetAll(true, "music", true);
			}
			
			if(!Utils.GetFx()){
				music.SetAll(true, "fx", true);
			}
		}
	}
	
	/// <summary>
	/// Repeats the Start checks so the settings are applied again each time the object is
	/// re-enabled.
	/// </summary>
	void OnEnable () {
		
		if(source != null && GameStart.optionPanel != null){
			if(Utils.GetSound()){
				source.Play();
			}else{
				music.SetAll(true, "music", true);
			}
			
			if(!Utils.GetFx()){
				music.SetAll(true, "fx", true);
			}
		}
	}
}
