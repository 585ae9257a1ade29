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
    	// the month is saved beside it.
    	int currentTime1=DateTime.Now.Hour*3600 + DateTime.Now.Minute*60 + DateTime.Now.Second;
    	PlayerPrefs.SetInt("timeout"+name,currentTime1);
    	PlayerPrefs.SetInt("day"+name,DateTime.Now.Day);
	}
}
