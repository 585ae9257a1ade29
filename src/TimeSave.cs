using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class TimeSave : MonoBehaviour {
	public static TimeSave instan;
	// Use this for initialization
	void Start () {
		instan=this;
	}
	public void saveTime(string name,int time)
	{
		PlayerPrefs.SetInt("time"+name,time);
    	// Seconds since midnight, from 0 to 86399. For example, 14:05:30 gives 50730. The day of
    	// the month is saved beside it, from the same reading of the clock.
    	DateTime now=DateTime.Now;
    	int currentTime=now.Hour*3600 + now.Minute*60 + now.Second;
    	PlayerPrefs.SetInt("timeout"+name,currentTime);
    	PlayerPrefs.SetInt("day"+name,now.Day);
	}
}
