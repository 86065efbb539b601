/*
 * Runs the vehicle choice screen. Left and right step the index i between 1 and nr, moving this
 * object 15 units per step. A lock image shows while car 2 is locked, and buy2 spends 20000 cash
 * to unlock it. Play stores the chosen prefab in the GameMan and loads the scene for whichever
 * mode flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PresentationObj : MonoBehaviour {

	public Text infoNr;
	public Text cashT;
	public Image Locked;
	public int i = 1;
	
	public int nr = 2;
	public GameObject info;
	
	public float cash;
	public Button canel;
	public Button buy;
	
	public bool dobryWybor = false;
	public GameMan GM;
		
	public virtual void Awake (){
		Locked.enabled = false;
		info.SetActive(false);
		GM = (GameObject.FindWithTag("GM").GetComponent(typeof(GameMan))) as GameMan;
	}

	public virtual void Update (){
		// The lock image is only switched on here, and buy2 switches it off again after a
		// purchase.
		if(i == 1) Locked.enabled = false;		
		else if(i == 2 && GM.secondLocked) Locked.enabled = true;
		UpdateGui();
	}
	public virtual void right (){
		if(i < nr)
		{

		i++;
		gameObject.transform.localPosition = new Vector3(transform.localPosition.x+15,transform.localPosition.y,transform.localPosition.z);
        }
	}
	
	public virtual void left (){
		if(i > 1)
		{
		i--;
		gameObject.transform.position = new Vector3(transform.position.x-15,transform.position.y,transform.position.z);
		}
	}
	
	public virtual void Play (){
		if(GM.survivalMod){
				if(i == 1){
				GM.playerPrefab = GM.player1;
				dobryWybor = true;
				}
				
				else if(i == 2 && GM.secondLocked == false){
						GM.playerPrefab = GM.player2;
						dobryWybor = true;
						}

			// While car 2 is locked, dobryWybor stays false and Play does nothing.
			if(dobryWybor){
				Application.LoadLevel("Scena_Gra");
				GM.survivalMod = false;
				
				}
			}
		else if(GM.checkPointMod){
				if(i == 1){
				GM.playerPrefab = GM.player1;
				dobryWybor = true;
				}
				
				else if(i == 2 && GM.secondLocked == false){
						GM.playerPrefab = GM.player2;
						dobryWybor = true;
						}

			if(dobryWybor){
					Application.LoadLevel("Scena_Gra2");
					GM.checkPointMod = false;
				}
			}
		}
	
	
	
	public virtual void buy1 (){
	info.SetActive(true);
	
	}
	
	public virtual void buy2 (){		
	// With 25000 cash, buying leaves 5000, which is saved to Cash_Count. Below 20000, nothing
	// changes and the info panel stays open.
	if(GM.cashCount >= 20000){
			GM.cashCount = GM.cashCount - 20000;
			cash = GM.cashCount;
			PlayerPrefs.SetFloat("Cash_Count",cash);
			GM.secondLocked = false;
			PlayerPrefs.SetInt("Second_Unlocked", 1);

			info.SetActive(false);
			Locked.enabled = false;
			}
	
	}
	
	public virtual void canelFunction (){
	info.SetActive(false);
	
	}
	
	public virtual void UpdateGui (){
		infoNr.text = (i + " / " + nr);
		cashT.text = "Cash: " + (GM.cashCount);
		}
	public virtual void Main (){
	}
}
