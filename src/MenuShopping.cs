/*
 * Handles car prices and purchases on the car-select screen. Start clears an expired discount from
 * PlayerPrefs or loads its percentage. discounter rewrites every car's price from its default
 * price. buyCar either offers the store through a native dialog when gold is short, or opens the
 * confirm popup whose yesButton unlocks the car, charges gold and saves the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuShopping : MonoBehaviour {
	public selectCar carSystem;
	public int discount = 0;
	public GameObject discountImage;
	public goldSystem instance;

	void Start(){
		// The three discount keys are removed together once the current Unix time reaches the
		// stored discount_time, so later code sees a discount only while it is still running.
		if (PlayerPrefs.HasKey("discount") && oneSignalService.ConvertToUnixTime(System.DateTime.Now) >= long.Parse(PlayerPrefs.GetString("discount_time"))){
			PlayerPrefs.DeleteKey("discount_time");
			PlayerPrefs.DeleteKey("discount");
			PlayerPrefs.DeleteKey("discount_limit");
		}

		if (PlayerPrefs.HasKey("discount")){
			discount = PlayerPrefs.GetInt("discount_limit");
		}
	}
	
	IEnumerator CoroutineWebRequest(string url) {
		WWW web = new WWW( url );
		yield return web;
		
		if ( web.error == null ) {
			
			// A reply of zero or less leaves the current discount unchanged.
			int webDiscount = int.Parse(web.text);
			if (webDiscount > 0){
				discount = webDiscount;
			} 
		}
		
	}

	public void discounter(){
		if (discount > 0){
			for (int a = 0; a < carSystem.Cars2.Length; a++){
				// Multiplies before dividing, so a 250 price at 20% gives 250*80/100 = 200.
				carSystem.Cars2[a].price = carSystem.Cars2[a].defaultPrice * (100 - discount) / 100;
			}
			discountImage.SetActive(true);
			discountImage.GetComponentInChildren<Text>().text = "% "+discount;
			discountImage.GetComponentInParent<Animator>().SetTrigger("discount");
		}else{
			// With no discount the prices are left as they were, and only the badge is hidden.
			discountImage.SetActive(false);
		}
	}

	public void FreeModeTest(){
	}
			
	void OnDialogClose(MNDialogResult result) 
	{ 
		switch(result) 
		{ 
		case MNDialogResult.YES: 
			GetComponent<selectCar>().mainScript.Shop();
			break;
		case MNDialogResult.NO: 
			break;
		} 
	}
	
	public void buyCar(){
		// The price read here may already be discounted. A player whose gold exactly equals the
		// price can buy the car.
		if (carSystem.Cars2[carSystem.nowCarNumber].price > PlayerPrefs.GetInt("PlayerGold")){
			MobileNativeDialog dialog = new MobileNativeDialog(mainLang.gL("notGoldTop","Gold Is Not Enough"), mainLang.gL("notGoldText","Sorry! Your gold is not enough. You want to buy?"));  
			dialog.OnComplete += OnDialogClose;  
		}else{
			discountImage.GetComponentInParent<Animator>().SetBool("popupStatus",true);
		}
	}

	public void noButton(){
			discountImage.GetComponentInParent<Animator>().SetBool("popupStatus",false);
	}
	
	public void yesButton(){	
		carSystem.Cars2[carSystem.nowCarNumber].detail.setCount(1);
		carSystem.carSelect (carSystem.nowCarNumber+1, "back");
		instance = FindObjectOfType(typeof(goldSystem)) as goldSystem;
		discountImage.GetComponentInParent<Animator>().SetBool("popupStatus",false);
		PlayerPrefs.SetInt("PlayerGold", PlayerPrefs.GetInt("PlayerGold") - (carSystem.Cars2[carSystem.nowCarNumber].price-5));
		instance.updateGold(-5f);
		saveGame.Save(false);
	}
}
