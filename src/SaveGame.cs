/*
 * Restores the saved farm scene on load. Awake spawns each stored object from obSave by type index
 * and per-type count, and places it from PlayerPrefs. It adds sorting helpers and hands each kind
 * its saved state, rebuilding timers through timeSave, which subtracts the time spent offline from
 * a saved remaining value. Production buildings also replay their cooking queue against the
 * offline gap. Afterwards the unlocked plots are opened and planted plots restart their growth
 * timers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveGame : MonoBehaviour {

	public static SaveGame instance;
	public GameObject[] obSave;
	int[] arrayTime;
	int a;
	// Use this for initialization
	void Start () {
		// One-time seeding, guarded by tanvatnuoi, that grants one slVatPham8 item.
		if (!PlayerPrefs.HasKey ("tanvatnuoi")) {
			PlayerPrefs.SetInt ("tanvatnuoi", 1);
			PlayerPrefs.SetInt ("slVatPham8", 1);
		}
	}
	void Awake(){
		instance = this;
		// Any exception from the ad call is swallowed so loading continues.
		try{
			MyAdvertisement.ShowFullNormal ();
		}catch{
		}
	
		// Cooking time in seconds per ingredient id, indexed by the idiconsx values; all 57
		// entries are 60.
		arrayTime = new int[] { 60,		60,		60,		60,		60,		60,		60,		60,		60,		60,
			60,		60,		60,		60,		60,		60,		60,		60,		60,		60,
			60,		60,		60,		60,		60,		60,		60,		60,		60,		60,
			60,		60,		60,		60,		60,		60,		60,		60,		60,		60,
			60,		60,		60,		60,		60,		60,		60,		60,		60,		60,
			60,		60,		60,		60,		60,		60,		60};
		if(!PlayerPrefs.HasKey("duynhat")){
			PlayerPrefs.SetInt ("duynhat", 1);
		}
		// Seconds since midnight, from one reading of the clock; timeSave only uses this when the
		// saved day matches, so the offline gap never spans midnight.
		System.DateTime now = System.DateTime.Now;
		int timeht = now.Hour*3600+now.Minute*60+now.Second;
		// j picks the prefab in obSave and demKeo plus j holds how many copies were saved; j runs
		// to 31, so obSave needs 32 entries.
		for (int j = 0; j < 32; j++) {
			for (int i = 0; i < PlayerPrefs.GetInt ("demKeo" + j.ToString ()); i++) {
				GameObject gS = Instantiate (obSave [j], new Vector3 (PlayerPrefs.GetFloat ("posx" + j.ToString () + i.ToString ()), PlayerPrefs.GetFloat ("posy" + j.ToString () + i.ToString ()), 0), Quaternion.identity);
				// Instantiate names the copy after the prefab with a (Clone) suffix, so appending
				// i gives the per-copy name used in every time, timeout and day key below.
				gS.gameObject.name = gS.gameObject.name+ i.ToString();
				// Type 19 is sorted through setOderanim and a generic Renderer, every other type
				// through setOder and a SpriteRenderer.
				if (j != 19) {
					gS.AddComponent<setOder> ();
					gS.GetComponent<SpriteRenderer> ().sortingLayerName = "Default";
				} else {
					gS.AddComponent<setOderanim>();
					gS.GetComponent<Renderer> ().sortingLayerName = "Default";
				}
				//thu hoach trung cho gà
				if (j == 0 || j == 3) {
					// thuhoach 0 means fed and not yet harvested, so only those resume a countdown;
					// one never fed has no key and comes back hungry.
					gS.GetComponent<Livestock> ().idsl = i;
					if (PlayerPrefs.GetInt ("thuhoach" + j.ToString () + i.ToString (), 1) == 0) {
						gS.GetComponent<Livestock> ().timestock = timeSave(PlayerPrefs.GetInt ("time" + gS.gameObject.name), timeht,gS.gameObject.name);
						if (j == 0) {
							gS.GetComponent<Livestock> ().status.AnimationName = "animation";
						} else {
							gS.GetComponent<Livestock> ().animator.SetBool ("dragon2", true);
						}
						StartCoroutine (gS.GetComponent<Livestock> ().timeThuNuoi ());
					}
				} else if (j > 4 && j < 8) {// dao mo
					gS.AddComponent<setOder> ();
					gS.GetComponent<HamDaoMo> ().idsl = i;
					gS.GetComponent<HamDaoMo>().time=timeSave(PlayerPrefs.GetInt ("time" + gS.gameObject.name), timeht,gS.gameObject.name);
				} else if(j>7 && j<17){// trang tri
					gS.AddComponent<setOder> ();
					gS.GetComponent<Decoration> ().idsl = i;
				}else if(j>16 && j<19){//thu nuoi
					if (j == 17) {
						gS.transform.GetChild (1).gameObject.AddComponent<setOderChild> ();
						gS.transform.GetChild (2).gameObject.AddComponent<setOderChild> ();
						gS.transform.GetChild (3).gameObject.SetActive (true);
						gS.transform.GetChild (7).gameObject.SetActive (true);
						gS.transform.GetChild (8).gameObject.SetActive (true);
						gS.transform.GetChild (9).gameObject.SetActive (true);
					} else {
						gS.transform.GetChild(0).localScale = new Vector3(0.005f,0.005f,0.005f);
						gS.transform.GetChild(1).localScale = new Vector3(0.005f,0.005f,0.005f);
						gS.transform.GetChild(2).localScale = new Vector3(0.005f,0.005f,0.005f);
						gS.transform.GetChild(3).localScale = new Vector3(0.005f,0.005f,0.005f);
						gS.transform.GetChild(4).localScale = new Vector3(0.005f,0.005f,0.005f);
					}
					gS.GetComponent<Chuong> ().idsl = i;
					if (PlayerPrefs.GetInt ("thuhoach" + j.ToString () + i.ToString (), 1) == 0) {
						gS.GetComponent<Chuong> ().timestock = timeSave(PlayerPrefs.GetInt ("time" + gS.gameObject.name), timeht,gS.gameObject.name);
						gS.GetComponent<Chuong> ().status.AnimationName = "animation";
						StartCoroutine (gS.GetComponent<Chuong> ().timeThuNuoi ());
					}
				}else if(j>18 && j<31){//sx
					if(j==19){
						gS.AddComponent<setOderanim>();
					}else{
						gS.AddComponent<setOder> ();
						gS.transform.GetChild(0).gameObject.AddComponent<setOderChild>();
					}
					gS.GetComponent<HomeSx> ().idsl = i;
					// A saved timeprebuild puts the building back into prebuild with its remaining
					// time; check is cleared before prebuild runs.
					if (PlayerPrefs.HasKey ("timeprebuild" + gS.gameObject.name)) {
						gS.GetComponent<HomeSx> ().check=false;
						gS.GetComponent<HomeSx> ().timeprebuild = timeSave (PlayerPrefs.GetInt ("timeprebuild" + gS.gameObject.name), timeht, gS.gameObject.name);
						gS.GetComponent<HomeSx> ().prebuild();
					} else {
						Debug.Log ("luu time");
						int slIcon = PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ());
						int countIcon = PlayerPrefs.GetInt ("counticonsx" + j.ToString () + i.ToString ());
						// Only a queue with at least one dish is replayed; iconsx and counticonsx
						// read 0 when never saved, which passes the first test and fails the
						// second.
						if (slIcon >= 0) {
							if (countIcon > 0) {
								// Ingredient ids of the queued dishes in cooking order; unused
								// slots read 0.
								int idvp1 = PlayerPrefs.GetInt ("idiconsx" + j.ToString () + i + "0");// id nguyen lieu
								int idvp2 = PlayerPrefs.GetInt ("idiconsx" + j.ToString () + i + "1");
								int idvp3 = PlayerPrefs.GetInt ("idiconsx" + j.ToString () + i + "2");
								int time1 = arrayTime [idvp1];
								int time2 = arrayTime [idvp2];
								int time3 = arrayTime [idvp3];
								// Offline seconds, e.g. left at 36000 and back at 36300 gives 300. On another
								// day every dish is done, as timeSave ends the other timers.
								int timeoff = timeht - PlayerPrefs.GetInt ("timeout" + gS.gameObject.name); //time out game
								if (PlayerPrefs.GetInt ("day" + gS.gameObject.name) != now.Day) timeoff = 86400;
								// timelive is the raw saved time left on the first dish, not
								// adjusted by timeSave; the branches below spend the offline gap
								// across the queue themselves.
								int timelive = PlayerPrefs.GetInt ("time" + gS.gameObject.name);
								// A value of 1 in sprvp1, sprvp2 or sprvp3 makes that slot count
								// as filled: its id leaves idVatNau and its sprite is shown
								// without changing iconsx. Slot 2 shows the first dish, slot 1 the
								// second, slot 3 the third.
								int sprvp2 = PlayerPrefs.GetInt ("sprvp2" + gS.gameObject.name);
								int sprvp1 = PlayerPrefs.GetInt ("sprvp1" + gS.gameObject.name);
								int sprvp3 = PlayerPrefs.GetInt ("sprvp3" + gS.gameObject.name);
								// A single dish needs no replay; timeSave alone gives its
								// remaining time.
								if (countIcon == 1) {
									gS.GetComponent<HomeSx> ().idVatNau.Add (idvp1);
									gS.GetComponent<HomeSx> ().timelive = timeSave (PlayerPrefs.GetInt ("time" + gS.gameObject.name), timeht, gS.gameObject.name);
									StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());
								}
								if (countIcon == 2) {
									gS.GetComponent<HomeSx> ().idVatNau.Add (idvp1);
									gS.GetComponent<HomeSx> ().idVatNau.Add (idvp2);
									if (sprvp2 != 1 && sprvp1 != 1) {
										// Both dishes are done when the gap covers the first dish
										// and the second, e.g. timelive 20, time2 60, gap 300:
										// each id leaves the queue and iconsx drops by 2.
										if (timeoff - (timelive + time2) >= 0) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 2);
											gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
											gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
										} else if (timeoff - timelive < time2 && timeoff - timelive > 0) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 1);
											gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
											gS.GetComponent<HomeSx> ().timelive = time2 - (timeoff - timelive);
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());
										} else {
											// Still on the first dish: the remaining time is
											// timelive minus the gap, at least 1, e.g. 100 - 30 =
											// 70.
											if (timelive - timeoff <= 0) {
												a = 1;
											} else {
												a = timelive - timeoff;
											}
											gS.GetComponent<HomeSx> ().timelive = a;
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());

										}
									} else if (sprvp2 == 1 && sprvp1 != 1) {
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
										if (timelive - timeoff <= 0) {
											a = 1;
										} else {
											a = timelive - timeoff;
										}
										gS.GetComponent<HomeSx> ().timelive = a;
										StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());
									} else if (sprvp2 == 1 && sprvp1 == 1) {
										Debug.Log ("nau ca 2 ko chay");
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
										gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
									}
								}
								if (countIcon == 3) {
									gS.GetComponent<HomeSx> ().idVatNau.Add (idvp1);
									gS.GetComponent<HomeSx> ().idVatNau.Add (idvp2);
									gS.GetComponent<HomeSx> ().idVatNau.Add (idvp3);
									// Three dishes, none filled: the gap is spent on the first
									// dish, then time2, then time3, and the branch that fits
									// decides how many ids leave and what time is left.
									if (sprvp2 != 1 && sprvp1 != 1 && sprvp3 != 1) {
										if (timeoff - (timelive + time2 + time3) >= 0) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 3);
											gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
											gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
											gS.GetComponent<HomeSx> ().sprVatPham3.sprite = SpriteIconSx.instan.sprite [idvp3];
										} else if (timeoff - timelive - time2 < time3 && timeoff - timelive - time2 > 0) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 2);
											gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
											gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
											gS.GetComponent<HomeSx> ().timelive = time3 - (timeoff - timelive - time2);
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());
										} else if (timeoff - timelive < time2 && timeoff - timelive > 0) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 1);
											gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
											gS.GetComponent<HomeSx> ().timelive = time2 - (timeoff - timelive);
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());
										} else {
											if (timelive - timeoff <= 0) {
												a = 1;
											} else {
												a = timelive - timeoff;
											}
											gS.GetComponent<HomeSx> ().timelive = a;
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());

										}
									} else if (sprvp2 == 1 && sprvp1 != 1 && sprvp3 != 1) {
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
										if (timeoff - timelive >= time3) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 2);
											gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
											gS.GetComponent<HomeSx> ().sprVatPham3.sprite = SpriteIconSx.instan.sprite [idvp3];
										} else if (timeoff - timelive < time3 && timeoff - timelive > 0) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 1);
											gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
											gS.GetComponent<HomeSx> ().timelive = time3 - (timeoff - timelive);
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());
										} else {
											if (timelive - timeoff <= 0) {
												a = 1;
											} else {
												a = timelive - timeoff;
											}
											gS.GetComponent<HomeSx> ().timelive = a;
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());

										}
									} else if (sprvp2 == 1 && sprvp1 == 1 && sprvp3 != 1) {
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
										gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
										if (timeoff - timelive >= time3) {
											gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
											PlayerPrefs.SetInt ("iconsx" + j.ToString () + i.ToString (), PlayerPrefs.GetInt ("iconsx" + j.ToString () + i.ToString ()) - 1);
											gS.GetComponent<HomeSx> ().sprVatPham3.sprite = SpriteIconSx.instan.sprite [idvp3];
										} else {
											if (timelive - timeoff <= 0) {
												a = 1;
											} else {
												a = timelive - timeoff;
											}
											gS.GetComponent<HomeSx> ().timelive = a;
											StartCoroutine (gS.GetComponent<HomeSx> ().timeLive ());
										}
									} else if (sprvp2 == 1 && sprvp1 == 1 && sprvp3 == 1) {
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().idVatNau.RemoveAt (0);
										gS.GetComponent<HomeSx> ().sprVatPham2.sprite = SpriteIconSx.instan.sprite [idvp1];
										gS.GetComponent<HomeSx> ().sprVatPham1.sprite = SpriteIconSx.instan.sprite [idvp2];
										gS.GetComponent<HomeSx> ().sprVatPham3.sprite = SpriteIconSx.instan.sprite [idvp3];
									}
								}
							}
						}
					}
				}
			}
		}
		//tải trạng thái mảnh đất
		openFiled ();
		// Plots Odat0 to Odat44 are checked after openFiled; one with a saved idTree gets its
		// sprite, grow time and remaining time back, so each such plot must exist in the scene.
		for (int id = 0; id < 45; id++) {
			string nameField = "Odat" + id.ToString ();
			if (PlayerPrefs.HasKey ("idTree" + nameField)) {
				int idtree = PlayerPrefs.GetInt ("idTree" + nameField);
				GameObject objTree = GameObject.Find (nameField);
				objTree.GetComponent<Filed> ().sprite.sprite = HatGiong.instance.cay1 [idtree];
				objTree.GetComponent<Filed> ().iDTree = idtree;
				// Grow time by tree id: 0 to 5 map to 90, 240, 300, 360, 420 and 480 seconds; any
				// other id keeps the timelon already set on the object.
				if (idtree == 0) {
					objTree.GetComponent<Filed> ().timelon = 90;
				}if (idtree == 1) {
					objTree.GetComponent<Filed> ().timelon = 240;
				}if (idtree == 2) {
					objTree.GetComponent<Filed> ().timelon = 300;
				}if (idtree == 3) {
					objTree.GetComponent<Filed> ().timelon = 360;
				}if (idtree == 4) {
					objTree.GetComponent<Filed> ().timelon = 420;
				}if (idtree == 5) {
					objTree.GetComponent<Filed> ().timelon = 480;
				}
				// Remaining growth is the plot's saved time less the offline gap, keyed by the
				// plot name.
				objTree.GetComponent<Filed> ().timeFeild=timeSave(PlayerPrefs.GetInt ("time" + nameField), timeht,nameField);
				StartCoroutine (objTree.GetComponent<Filed> ().timeTree ());
			}
		}	
	}
	/// <summary>
	/// Enables plots from Odat6 up to Odat(4 + level), where level is a saved string: level 3 opens
	/// Odat6 and Odat7, and level 2 or less opens none. Each opened plot is enlarged to 1.5 and its
	/// collider turned on so it takes clicks.
	/// </summary>
	public void openFiled(){
		int slMoORuongDat = System.Convert.ToInt32 (PlayerPrefs.GetString ("level"));
		for (int i = 6; i < 5 + slMoORuongDat; i++) {
			GameObject.Find ("Odat" + i.ToString ()).transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			GameObject.Find ("Odat" + i.ToString ()).GetComponent<PolygonCollider2D> ().enabled = true;
		}
	}
	/// <summary>
	/// Returns a timer's remaining seconds after time away: the saved time minus (now minus the
	/// name's timeout), e.g. 200 - (36150 - 36000) = 50. A result at or below 0, or a different
	/// saved day, gives 1, so the timer resumes with one second rather than zero or a negative
	/// value.
	/// </summary>
	int timeSave(int time, int timeht,string name){
		if (PlayerPrefs.GetInt ("day" + name) != System.DateTime.Now.Day) {
			time = 1;
		} else {
			if (time - (timeht - PlayerPrefs.GetInt ("timeout" + name)) <= 0) {
				time = 1;
			} else {
				time = time - (timeht - PlayerPrefs.GetInt ("timeout" + name));
			}
		}
		return time;
	}
	void Update () {
	}
}
