/*
 * Reads the sound and music settings from PlayerPrefs; a stored 0, or no key, means on.
 */
using UnityEngine;

public static class Constants {
	public static bool isSoundOn(){
		if(PlayerPrefs.GetInt("sound",0)==0){
			return true;
		}else{
			return false;
		}
	}
	
	public static bool isMusicOn(){
		if(PlayerPrefs.GetInt("music",0)==0){
			return true;
		}else{
			return false;
		}
	}
}
