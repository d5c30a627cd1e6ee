/*
 * Localises one UI element at start from the saved Language preference. A langChoser of 0 swaps
 * the Image sprite, and any other value sets the Text string; language values other than 0 and 1
 * leave the element unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class LanguageChanger : MonoBehaviour {
	public Sprite English, Turkish;
	public string Turkish_Text;
	public string English_Text;
	public int langChoser;

	void Start () {
		if (langChoser == 0){
			if(PlayerPrefs.GetInt("Language") == 0){
				GetComponent<Image>().sprite = English;
			}else if(PlayerPrefs.GetInt("Language") == 1){
				GetComponent<Image>().sprite = Turkish;
			}
		}else{
			if(PlayerPrefs.GetInt("Language") == 0){
				GetComponent<Text>().text = English_Text;
			}else if(PlayerPrefs.GetInt("Language") == 1){
				GetComponent<Text>().text = Turkish_Text;
			}
		}
	}
}
