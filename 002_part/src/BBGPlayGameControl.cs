/*
 * Highlights the saved grade label, then signs in to the play-games service and gates its
 * leaderboard, achievement and share screens on sign-in. Start colors one label by the first digit
 * from 1 to 5 found in the "playerGrado" preference, waits two seconds, tries a silent sign-in,
 * waits two more seconds and falls back to the interactive sign-in. When the player is not signed
 * in, the three show methods display a login notice and deactivate the main UI. hideLabel after
 * six seconds, gotLogin or gotNOTLogin hide the notice and restore the UI.
 */
using UnityEngine;
using System.Collections;

public class BBGPlayGameControl : MonoBehaviour {
		
		public GameObject labedLoggedGPlay;
		public GameObject mainUI;
		public UILabel[] labelGrado;
		
		void hideLabel(){
				labedLoggedGPlay.SetActive(false);
				NGUITools.SetActive(mainUI,true);
		}
		
		IEnumerator Start() {
				
				string myGrade = PlayerPrefs.GetString("playerGrado");
				
				// The checks run in order, so a grade containing both "1" and "3" lights only
				// labelGrado[0]. With no digit from 1 to 5, no label changes.
				if(myGrade.Contains("1"))
						labelGrado[0].color = Color.white;
				else if(myGrade.Contains("2"))
						labelGrado[1].color = Color.white;
				else if(myGrade.Contains("3"))
						labelGrado[2].color = Color.white;
				else if(myGrade.Contains("4"))
						labelGrado[3].color = Color.white;
				else if(myGrade.Contains("5"))
						labelGrado[4].color = Color.white;
				
				yield return new WaitForSeconds(2);
				PlayGameServices.attemptSilentAuthentication();
				yield return new WaitForSeconds(2);
				// isAut is read before authenticate() is called, so the logged value shows only
				// the silent attempt's result.
				bool isAut = PlayGameServices.isSignedIn();
				if( !isAut){
						PlayGameServices.authenticate();
				}
				Debug.Log("PlayGameServices.isSignedIn : "+isAut);
		}
		
		void Update () {
				
		}
		
		public void showRanking(){
				Debug.Log("got showRanking message*********");
				if(PlayGameServices.isSignedIn()){
						PlayGameServices.showLeaderboards ();
				}else{
						if(labedLoggedGPlay){
								labedLoggedGPlay.SetActive(true);
						}
						if(labedLoggedGPlay){
								Invoke("hideLabel",6);
						}
						UICamera myUIControl = mainUI.GetComponent<UICamera>();
						NGUITools.SetActive(mainUI,false);
				}
		}
		
		public void showRisultati(){
				Debug.Log("got showRisultati message*********");
				if(PlayGameServices.isSignedIn()){
						PlayGameServices.showAchievements ();
				}else{
						if(labedLoggedGPlay){
								labedLoggedGPlay.SetActive(true);
						}
						if(labedLoggedGPlay){
								Invoke("hideLabel",6);
						}
						NGUITools.SetActive(mainUI,false);
				}
		}
		
		public void showShareDialog(){
				
				bool signed = PlayGameServices.isSignedIn();
				if(signed){
						PlayGameServices.showShareDialog ("Hello let's play Combat In The fortress!", "http://studio.example");
				}else{
						if(labedLoggedGPlay){
								labedLoggedGPlay.SetActive(true);
						}
						if(labedLoggedGPlay){
								Invoke("hideLabel",6);
						}
						NGUITools.SetActive(mainUI,false);
				}
				
		}
		
		public void gotLogin(){
				PlayGameServices.authenticate();
				
				labedLoggedGPlay.SetActive(false);
				NGUITools.SetActive(mainUI,true);
		}
		
		public void gotNOTLogin(){
				labedLoggedGPlay.SetActive(false);
				NGUITools.SetActive(mainUI,true);
		}
}
