/*
 * Runs one production building: it queues item ids, counts each one down in one-second coroutine
 * ticks, and when a countdown ends it shows the finished item in the first empty of three slot
 * sprites (sprVatPham2, then sprVatPham1, then sprVatPham3). A tap either opens the shared
 * "iconSanXuat" panel listing the queue, when slot 2 is empty, or collects every filled slot.
 * Collecting adds to stored item counts, spawns fly-out copies of bay and calls Level. A separate
 * construction countdown (prebuild, timePrebuild) steps spr through HatGiong.instance.prebuild
 * frames and turns production taps off until a tap after it finishes. State is shared through
 * PlayerPrefs keys built from id plus idsl or from the GameObject name, and through TimeSave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class HomeSx : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so with several buildings it points at whichever instance's Start ran
    /// last.
    /// </summary>
    public static HomeSx instan;
	public int id;
    public int idsl;
    /// <summary>
    /// Production queue of item ids; index 0 is the item being timed, and entries 0 to 2 are shown
    /// in panel children 13 to 15.
    /// </summary>
    public List<int> idVatNau;
	/// <summary>
	/// Per-item duration in seconds, indexed by item id; Start fills 57 entries, all 60, so valid
	/// ids are 0 to 56.
	/// </summary>
	int[] arrayTime;
	public int exp;
	public int slvp;
	/// <summary>
	/// Seconds left for the item at idVatNau[0]; timeLive decrements it once per tick.
	/// </summary>
	public int timelive;
	int dem,mintes,second;
	/// <summary>
	/// Seconds left of the construction countdown run by timePrebuild.
	/// </summary>
	public int timeprebuild ;

	/// <summary>
	/// True while taps should open or collect production; prebuild sets it false.
	/// </summary>
	public bool check;
	/// <summary>
	/// Set when the construction countdown reaches zero; the next tap uses it to restore the normal
	/// building.
	/// </summary>
	public bool check1;
    public SpriteRenderer spr;
	

	public SpriteRenderer sprVatPham1;
	public SpriteRenderer sprVatPham2;
	public SpriteRenderer sprVatPham3;
	/// <summary>
	/// Full construction duration, used as the slider denominator in timePrebuild.
	/// </summary>
	public int tgOld;


	GameObject obTam;
	public GameObject bay;
	int idsave;
    
    public string nameob;

	public Vector3 vt1,vt2;

	
	 public GameObject samset;


	public Sprite end1;
	public Sprite end2;
	public Sprite end;
    /// <summary>
    /// Creates the queue in Awake so it exists before Start or any seed call.
    /// </summary>
    void Awake(){
		
		check=true;
		idVatNau=new List<int>();
    } 

	/// <summary>
	/// Spawns the samset effect at the building and removes it after 2 seconds.
	/// </summary>
	IEnumerator hieuungsamset()
    {
        GameObject thunder = Instantiate(samset, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(2f);
		Destroy(thunder);
    }

	void Start(){
		
		check1=false;
		instan=this;
		arrayTime=new int[]{60,60,60,60,60
							,60,60,60,60,60
							,60,60,60,60,60

							,60,60,60,60,60
							,60,60,60,60,60
							,60,60,60,60,60

							,60,60,60,60,60
							,60,60,60,60,60
								,60,60
							,60,60,60,60,60,60

							,60,60,60,60,60

							,60,60,60,60
							};


        // The three counters for this id and idsl are created together and only when "iconsx" is
        // missing, so saved values survive restarts.
        if(!PlayerPrefs.HasKey("iconsx"+id.ToString()+idsl.ToString()))
        {
            PlayerPrefs.SetInt("iconsx"+id.ToString()+idsl.ToString(),0);
            PlayerPrefs.SetInt("counticonsx"+id.ToString()+idsl.ToString(),0);
            PlayerPrefs.SetInt("spr3"+id.ToString()+idsl.ToString(),0);
        }
    }
	/// <summary>
	/// Shows the tutorial text once (it sets "duynhat" to 2), then sets both timers to 1. A running
	/// timeLive chain then reaches 0 on its next tick and places the item on the tick after that.
	/// The same applies to a running timePrebuild chain.
	/// </summary>
	public void clickKimCuong(){
		if(PlayerPrefs.GetInt("duynhat")==0){
			GameObject a= GameObject.Find("Panelhuongdan");
					a.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
						a.transform.GetChild(1).gameObject.SetActive(true);
						if(Application.systemLanguage==SystemLanguage.Vietnamese){
							a.transform.GetChild(0).GetComponent<Text>().text="Hãy nhấn vào nhà để hiện những vật phẩm "
							+"\nvà vuốt lên để chọn vật phẩm nấu.\nĐể nấu bạn chỉ cần kéo vật phẩm sang phải.";
						}
						else{
						a.transform.GetChild(0).GetComponent<Text>().text="Click to the house to open the items and touch above to cook. "
							+"\nDrag items to the right to cook";
						}
					PlayerPrefs.SetInt("duynhat",2);
					TouchCamera.instan.cam=true;
		}
		
		check=true;
		timeprebuild=1;
		timelive=1;

	}
    /// <summary>
    /// Starts a tap: records this building as selected, hides the twelve building panels, attaches
    /// CheckTrung with this id and idsl, and stores the press point for OnMouseUp.
    /// </summary>
    void OnMouseDown()
    {    
		if (!EventSystem.current.IsPointerOverGameObject())
        {
			GameObject.Find("Panelhuongdan").transform.localScale=Vector3.zero;
			 GameObject.Find("Panelhuongdan").transform.GetChild(1).gameObject.SetActive(false);
			PlayerPrefs.SetString("clickField",this.gameObject.name);
			
			// Panel children 0 to 11 are per-building views; OnMouseUp reactivates child id-19, so
			// ids 19 to 30 map onto them.
			for(int i=0;i<12;i++){
				GameObject.Find("iconSanXuat").transform.GetChild(i).gameObject.SetActive(false);
			}
			if(GetComponent<CheckTrung>()==null)
				gameObject.AddComponent<CheckTrung>();
			CheckTrung a=GetComponent<CheckTrung>();
			a.id=id;
			a.idSl=idsl;
			PlayerPrefs.SetString("homesx",this.gameObject.name);
			PlayerPrefs.SetInt("idhomesx",id);
			PlayerPrefs.SetInt("idslhomesx",idsl);
			PlayerPrefs.SetInt("clickDiamond",4);
			vt1=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} 
        
    }
	/// <summary>
	/// Reads the item id saved for slot suffix "0", "1" or "2"; a missing key yields 0.
	/// </summary>
	int getIdV(string  str){
		return PlayerPrefs.GetInt("idiconsx"+id.ToString()+idsl.ToString()+str);
	}
    /// <summary>
    /// Acts only on a tap: the release must be within 0.05 world units of the press point vt1.
    /// </summary>
    private void OnMouseUp()
    {  

		 vt2=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(Vector3.Distance(vt1,vt2)<0.05){
			GameObject.Find("Time").transform.GetChild(5).GetComponent<Text>().text=nameob;
			if(check)
			{
				// Slot 2 is filled first, so an empty slot 2 means nothing is finished and the
				// queue panel opens instead.
				if(sprVatPham2.sprite == null){
				TouchCamera.instan.cam=false;
				TouchCamera.instan.obGo=this.gameObject.name;
				TouchCamera.instan.check=true;
				obTam=GameObject.Find("iconSanXuat");
					// Clears panel children 13 to 15, then fills them in queue order with the
					// icons of idVatNau.
					xoa(13);
					xoa(14);
					xoa(15);
					obTam.transform.localScale=Vector3.one;
					obTam.transform.GetChild(id-19).gameObject.SetActive(true);
										
					dem=idVatNau.Count;
					for(int i=0; i<dem;i++){
						GameObject.Find("iconSanXuat").transform.GetChild(i+13).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite=SpriteIconSx.instan.sprite[idVatNau[i]];

					}
				GameObject.Find("timer3333").GetComponent<DiamondIconSanXuat>().check();
				}
				else{
					// Collect path. Slots are handled in the order 2, 1, 3, and each reads stored
					// id "0" after the previous slot shifted the ids down. Example with 0=A, 1=B,
					// 2=C and all slots full: slot 2 credits A and shifts to 0=B, 1=C. Slot 1
					// credits B and, because "2" exists, sets 0=C. Slot 3 credits C and deletes
					// "2".
					bay.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
					if(id==19)
					{
						GetComponent<SkeletonAnimation>().AnimationName=null;
					}

					

					 if(sprVatPham2.sprite != null){
						 PlayerPrefs.DeleteKey("sprvp2"+this.gameObject.name);
						 sprVatPham2.sprite = null;
						 
						 tangSlVp(getIdV("0"));
						 bay.GetComponent<SpriteRenderer>().sprite=SpriteIconSx.instan.sprite[getIdV("0")];
						 Instantiate(bay, sprVatPham2.transform.position, Quaternion.identity);
						 expbay();
						 PlayerPrefs.SetInt("idiconsx"+id.ToString()+idsl.ToString()+"0",getIdV("1"));
						 if(PlayerPrefs.HasKey("idiconsx"+id.ToString()+idsl.ToString()+"2"))
						 {PlayerPrefs.SetInt("idiconsx"+id.ToString()+idsl.ToString()+"1",getIdV("2"));}
						 slsx();
					 }

					 if(sprVatPham1.sprite  != null){
						  	PlayerPrefs.DeleteKey("sprvp1"+this.gameObject.name);
						  sprVatPham1.sprite = null;
						  tangSlVp(getIdV("0"));
						  bay.GetComponent<SpriteRenderer>().sprite=SpriteIconSx.instan.sprite[getIdV("0")];
						  Instantiate(bay, sprVatPham1.transform.position, Quaternion.identity);
						   expbay();
						   if(PlayerPrefs.HasKey("idiconsx"+id.ToString()+idsl.ToString()+"2"))
						 {PlayerPrefs.SetInt("idiconsx"+id.ToString()+idsl.ToString()+"0",getIdV("1"));}
						   slsx();
					 }
					 if(sprVatPham3.sprite!=null){
						 PlayerPrefs.DeleteKey("sprvp3"+this.gameObject.name);
						 sprVatPham3.sprite = null;
						 tangSlVp(getIdV("0"));
						 bay.GetComponent<SpriteRenderer>().sprite=SpriteIconSx.instan.sprite[getIdV("0")];
						 Instantiate(bay, sprVatPham3.transform.position, Quaternion.identity);
						 expbay();
						 PlayerPrefs.DeleteKey("idiconsx"+id.ToString()+idsl.ToString()+"2");
						 slsx();
					 }

					
				}
			
			}
			else{
				// During construction a tap only enlarges the Time panel.
				GameObject.Find("Time").transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			}
			// After construction finished, a tap drops the saved prebuild time, shows the main
			// sprite again and re-enables production taps.
			if(check1){
				
				PlayerPrefs.DeleteKey("timeprebuild"+this.gameObject.name);
				check=true;
				GetComponent<SpriteRenderer>().enabled=true;
				spr.sprite=null;
			}
		}
	}
	/// <summary>
	/// Spawns a second bay at slot 2 with the exp sprite and Bay id 2, then calls
	/// Level.instan.level(5). It changes bay's sprite, so callers set the item sprite again before
	/// each spawn.
	/// </summary>
	void expbay(){
		bay.GetComponent<SpriteRenderer>().sprite=SpriteIconSx.instan.exp;
		GameObject a =Instantiate(bay, sprVatPham2.transform.position, Quaternion.identity);
		a.GetComponent<Bay>().id=2;
		Level.instan.level(5);
	}
	/// <summary>
	/// Adds 2 to the stored count for item a; a missing key counts as 0, so the first collection
	/// stores 2.
	/// </summary>
	void tangSlVp(int a)
	{
		PlayerPrefs.SetInt("slVatPham"+a.ToString(),
							  (PlayerPrefs.GetInt("slVatPham"+a.ToString())+2)
							 );
	}

   /// <summary>
   /// Requires a non-empty queue; it starts the countdown for the item at index 0.
   /// </summary>
   public void seed() {
	   timelive = arrayTime[idVatNau[0]];
        StartCoroutine(timeLive());
       
    }

    /// <summary>
    /// Plays two 0.1-second frames, then shows the final end sprite.
    /// </summary>
    IEnumerator hieuungketthuc()
    {
        GetComponent<SpriteRenderer>().sprite = end1;

        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().sprite = end2;

        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().sprite = end;

    }
    /// <summary>
    /// On each tick it waits one second, then switches effects for the building ids it handles. It
    /// then either decrements timelive and starts a new tick, or, at 0, completes the item. For id
    /// 21 the effect child stays on while more than 1 second is left, and at exactly 1 it turns off
    /// and the end animation plays.
    /// </summary>
    public IEnumerator timeLive()
    {
       
        yield return new WaitForSeconds(1.0f);
        if (id == 25 )
        {
            if (timelive>0)
            {
                transform.GetChild(2).gameObject.SetActive(true);
            }
        }
        if (id == 25 )
        {
            if (timelive < 1)
            {
                transform.GetChild(2).gameObject.SetActive(false);
            }
        }
        if (id == 21  )
        {
            if (timelive > 1)
            {
                transform.GetChild(4).gameObject.SetActive(true);
            }
        }
        if (id == 21  )
        {
            if (timelive == 1)
            {
                transform.GetChild(4).gameObject.SetActive(false);
                StartCoroutine(hieuungketthuc());
            }
        }

        if (id == 30)
        {
            if (timelive>0)
            {
                transform.GetChild(4).gameObject.SetActive(true);
                transform.GetChild(5).gameObject.SetActive(true);
            }else
            {
                transform.GetChild(4).gameObject.SetActive(false);
                transform.GetChild(5).gameObject.SetActive(false);
            }
        }
        if (id == 27)
        {
            if (timelive > 0)
            {
                transform.GetChild(1).gameObject.SetActive(true);
          
            }
            else
            {
                transform.GetChild(1).gameObject.SetActive(false);

            }
        }
        
        if (id== 29)
        {
            if (timelive>0)
            {
                GetComponent<Animator>().enabled = true;
                transform.GetChild(1).gameObject.GetComponent<Animator>().enabled = true;
            }else
            {
                GetComponent<Animator>().enabled = false;
                transform.GetChild(1).gameObject.GetComponent<Animator>().enabled = false;
            }
        }
        if (id == 20)
        {
            if (timelive > 0)
            {
                transform.GetChild(1).gameObject.SetActive(true);

            }
            else
            {
                transform.GetChild(1).gameObject.SetActive(false);

            }
        }
        if (id == 22)
        {
            if (timelive>0)
            {
                transform.GetChild(4).gameObject.SetActive(true);
                transform.GetChild(5).gameObject.SetActive(true);
            }else
            {
                transform.GetChild(4).gameObject.SetActive(false);
                transform.GetChild(5).gameObject.SetActive(false);
            }
        }
        
        if (id == 19)
        {
            if (timelive > 0)
            {
                GetComponent<SkeletonAnimation>().AnimationName = "active";
            }
            else
            {
               GetComponent<SkeletonAnimation>().AnimationName = "finished";
            }
        }
        if (timelive>0) {
            timelive--;
            StartCoroutine(timeLive());
       
        }else{

            // Completion: the finished item goes into the first empty slot. Its id is read from
            // the matching stored suffix, and a per-object flag marks the slot as filled.
            StartCoroutine(hieuungsamset());
			if(sprVatPham2.sprite==null){
				int a=getIdV("0");
				sprVatPham2.sprite=SpriteIconSx.instan.sprite[a];
				PlayerPrefs.SetInt("sprvp2"+this.gameObject.name,1);
			}
			else if(sprVatPham1.sprite==null)
			{
				int a=getIdV("1");
				sprVatPham1.sprite=SpriteIconSx.instan.sprite[a];
				PlayerPrefs.SetInt("sprvp1"+this.gameObject.name,1);
			}else{
				int a=getIdV("2");
				sprVatPham3.sprite=SpriteIconSx.instan.sprite[a];
				PlayerPrefs.SetInt("sprvp3"+this.gameObject.name,1);
			}
			// This local shadows the check field and only decides whether index 0 is removed from
			// the queue.
			bool check=false;
        
                // Decrements the "iconsx" count without going below 0. When it was at least 1, it
                // clears panel child count+12; for example, a count of 2 clears child 14 and
                // stores 1.
                int  slIcon=PlayerPrefs.GetInt("iconsx"+id.ToString()+idsl.ToString());
		
			if(slIcon-1 >= 0)
			{
				PlayerPrefs.SetInt("iconsx"+id.ToString()+idsl.ToString(),slIcon-1);
			}

			
			if(slIcon>=1)
			{
				GameObject.Find("iconSanXuat").transform.GetChild(slIcon+12).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = null;
			}
			

			// Queues of 1 to 3 items drop their head. For 2 or 3 items the remaining icons first
			// move up into panel children 13 and 14.
			if(idVatNau.Count==1)
			{
				
				check=true;
			}
			if(idVatNau.Count==2)
			{
				GameObject.Find("iconSanXuat").transform.GetChild(13).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.sprite[idVatNau[1]];
				
				idsave=idVatNau[1];
				check=true;
			}
			if(idVatNau.Count==3)
			{
				GameObject.Find("iconSanXuat").transform.GetChild(13).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.sprite[idVatNau[1]];
				GameObject.Find("iconSanXuat").transform.GetChild(14).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = SpriteIconSx.instan.sprite[idVatNau[2]];
				
				check=true;
			}
			
			if(check)
			{
					idVatNau.RemoveAt(0);
			}

			// Starts a fresh tick chain for the next queued item, if any.
			if(idVatNau.Count>0){
            timelive = arrayTime[idVatNau[0]];
            StartCoroutine(timeLive());
			}
        }
        

		// Only the building named in "homesx" writes its time to the panel. Integer division turns
		// 75 seconds into "1m. 15s.".
		if(PlayerPrefs.GetString("homesx")==this.gameObject.name){
			
			 mintes=Mathf. FloorToInt(timelive / 60);
			 second=Mathf. FloorToInt(timelive % 60);
			GameObject.Find("iconSanXuat").transform.GetChild(13).transform.GetChild(0).GetComponent<Text>().text=mintes+ "m. "+second+"s.";
			
		 }

		// The remaining time is saved on every tick, including the completion tick.
		TimeSave.instan.saveTime(this.gameObject.name,timelive);
	}
	 /// <summary>
	 /// Empties the text and icon of panel child i.
	 /// </summary>
	 void xoa(int i){
			GameObject.Find("iconSanXuat").transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text=string.Empty;
			GameObject.Find("iconSanXuat").transform.GetChild(i).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite=null;	
	}
	/// <summary>
	/// Hides the main sprite, shows construction frame 0 and starts counting down from the current
	/// timeprebuild.
	/// </summary>
	public void prebuild(){
		check=false;
		GetComponent<SpriteRenderer>().enabled=false;
		spr.sprite=HatGiong.instance.prebuild[0];
		StartCoroutine(timePrebuild());
	}
	/// <summary>
	/// The frame is chosen before the decrement: 31–40 gives frame 1, 21–30 gives frame 2 and 1–20
	/// gives frame 3, but exactly 2 is then overridden to frame 4. Values above 40 keep the
	/// previous frame.
	/// </summary>
	IEnumerator timePrebuild()
    {
        yield return new WaitForSeconds(1f);
		if(timeprebuild<=40&&timeprebuild>30){
			spr.sprite=HatGiong.instance.prebuild[1];
		}
		if(timeprebuild<=30&&timeprebuild>20){
			spr.sprite=HatGiong.instance.prebuild[2];
	
		}
		if(timeprebuild<=20&&timeprebuild>0){
			spr.sprite=HatGiong.instance.prebuild[3];
			
		}
		if(timeprebuild<3&&timeprebuild>1){
			spr.sprite=HatGiong.instance.prebuild[4];
			
		}
		
      
		

        if (timeprebuild>0)
        {
			 
                --timeprebuild;
                StartCoroutine(timePrebuild());
		}else{
			
			
				// At 0 it shows the last frame and sets check1, and it starts no further tick.
				spr.sprite=HatGiong.instance.prebuild[4];
				check1=true;
				
			
		}
		// For the selected building it updates the timer text and the slider. The slider value is
		// 1 minus remaining/tgOld, so 30 of 40 seconds left gives 0.25.
		if(PlayerPrefs.GetString("clickField")==this.gameObject.name)
		{
			mintes=Mathf. FloorToInt(timeprebuild / 60);
			 second=Mathf. FloorToInt(timeprebuild % 60);
			GameObject.Find("txttime").GetComponent<Text>().text =mintes+ "m. "+second.ToString()+"s.";
			GameObject.Find("Slider (1)").GetComponent<Slider>().value=1-(float)timeprebuild/tgOld;
		}
		// Persists the remaining time both under "timeprebuild" plus the object name and through
		// TimeSave.
		PlayerPrefs.SetInt("timeprebuild"+this.gameObject.name,timeprebuild);
		TimeSave.instan.saveTime(this.gameObject.name,timeprebuild);
		 
	}
	/// <summary>
	/// Lowers the "counticonsx" count by one for each collected slot, with no floor at zero.
	/// </summary>
	public void slsx()
    {
        PlayerPrefs.SetInt("counticonsx"+id.ToString()+idsl.ToString(),PlayerPrefs.GetInt("counticonsx"+id.ToString()+idsl.ToString())-1);
    }
}
