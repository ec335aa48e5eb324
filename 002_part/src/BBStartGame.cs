/*
 * Runs the start menu. At start it sets quality and window options for the platform, then turns
 * menu events into scene loads, store links and stored preferences. Map buttons store the target
 * scene under "levelToLoad" and load the loading scene, which reads that key back. The checkbox,
 * slider and selection handlers write PlayerPrefs keys that other scripts read, such as
 * "activateSOUND" in checkAudio.
 */
using UnityEngine;

public class BBStartGame : MonoBehaviour {
		
		public bool GPlay;
		public bool Amazon;
		public bool isMACRelease;
		public bool isIOSMilleniaADV = true;
		public bool IOS;
		public bool LINUX;
		public bool BB10;
		public bool GENERIC;
		public GameObject tiltFactorOpition;
		public GameObject devicesLabel;
		
		/// <summary>
		/// Mac and Linux builds hide the tilt and devices options and use quality level 3; every
		/// other build uses level 2.
		/// </summary>
		void Start () {
				if(LINUX) Screen.fullScreen = false;
		
				if(isMACRelease || LINUX){
						tiltFactorOpition.SetActive(false);
						devicesLabel.SetActive(false);
						QualitySettings.SetQualityLevel(3);
				}else{
						QualitySettings.SetQualityLevel(2);
				}						
		}
		
		void Update () {
				
		}
		
		/// <summary>
		/// Buttons are matched by exact GameObject name; an unmatched name does nothing.
		/// </summary>
		void gotGameChoose(GameObject go){
				Debug.Log("gotGameChoose : "+go.name);
				if(go.name == "Button-MAP-1")
				{
						PlayerPrefs.SetString("levelToLoad", "sceneWithAI");
						Application.LoadLevelAsync("sceneLoading");
				}
				if(go.name == "Button-MAP-2")
				{
						PlayerPrefs.SetString("levelToLoad", "sceneWithAICUBE_2");
						Application.LoadLevelAsync("sceneLoading");
				}
				if(go.name == "Button-MAP-3")
				{
						// isIOSMilleniaADV defaults to true, so unless it is cleared in the
						// Inspector, the third map opens a store page instead of loading.
						if( !isIOSMilleniaADV ){
								PlayerPrefs.SetString("levelToLoad", "sceneBAGCity_MAP_3");
								Application.LoadLevelAsync("sceneLoading");
						}else{
								Application.OpenURL("https://itunes.apple.com/app/combat-in-the-fortress/id605834420?ls=1&mt=8");
						}
				}
				if(go.name == "Button-OtherGame")
				{
						// Flags are tested in order and only the first one set acts. On a Linux
						// build with no store flag set, this button toggles fullscreen instead.
						if(GPlay){
								Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
						}
						
						else if(Amazon){
								Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=ExampleStudio&node=2350149011");
						}
						
						else if(IOS){
								Application.OpenURL("https://itunes.apple.com/us/artist/example-studio/id000000000?ign-mpt=uo%3D4");
						}
						
						else if(BB10){
								Application.OpenURL("http://appworld.blackberry.com/webstore/content/32958890");
						}
						
						else if(GENERIC){
								Application.OpenURL("http://www.studio.example");
						}
						
						else if(LINUX){
								Screen.fullScreen = !Screen.fullScreen;
						}
				}
				
				if(go.name == "Button - Quit")
				{
						Application.Quit();
				}
				
				
				if(go.name == "Button-LastGame")
				{			
						if(GPlay){
								Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.RisingSunBoxing");
						}
				}
		
		}
		
		
		
		void OnActivateChekBoxAUDIO(bool isChecked){
				Debug.Log("OnActivateChekBoxAUDIO : "+isChecked);
				// Checked stores 0 and unchecked stores 1; checkAudio mutes all audio when it
				// reads 1.
				int myAudioPref = 0;
				if(isChecked)
						myAudioPref = 0;
				else
						myAudioPref = 1;
				
				PlayerPrefs.SetInt("activateSOUND", myAudioPref);
		}
		void OnActivateChekBoxRADAR(bool isChecked){
				Debug.Log("OnActivateChekBoxRADAR : "+isChecked);
				// Same mapping as the audio checkbox: checked stores 0, unchecked stores 1.
				int myRadarPref = 0;
				if(isChecked)
						myRadarPref = 0;
				else
						myRadarPref = 1;
				
				PlayerPrefs.SetInt("activateRadar", myRadarPref);
		
		}
		
		/// <summary>
		/// Snaps the slider to three tilt factors: below 0.35 gives 0.4, above 0.65 gives 0.6, and
		/// anything between, both bounds included, gives 0.5. For example, 0.7 stores 0.6.
		/// </summary>
		void OnSliderChange(float val){
				float fSnapped;
				
				if(val < 0.35f){
						fSnapped = (0.4f);
				}
				else if(val > 0.65f){
						fSnapped = (0.6f);
				}else{
						fSnapped = (0.5f);
				}
				PlayerPrefs.SetFloat("tiltFactorValue", fSnapped);
				
		}
		
		/// <summary>
		/// Stores the region BBGameControl connects to: 1 US, 2 EU, 3 Asia, anything else 0, the
		/// default cloud.
		/// </summary>
		void onServerSelectionChange(string _selected){
				Debug.Log("onServerSelectionChange : "+_selected);
				if(_selected.Contains("US")){
						PlayerPrefs.SetInt("serverRegion", 1);
				}else if(_selected.Contains("EU")){
						PlayerPrefs.SetInt("serverRegion", 2);
				}else if(_selected.Contains("Asia")){
						PlayerPrefs.SetInt("serverRegion", 3);
				}else{
						PlayerPrefs.SetInt("serverRegion", 0);
				}
		}
		
		void onQualitySelectionChange(string _selected){
				Debug.Log("onQualitySelectionChange : "+_selected);
				// Labels must match exactly, color tags included; any other text falls back to
				// level 0.
				if(_selected == "[99FF66]Faster"){
						PlayerPrefs.SetInt("StandAloneQuality", 0);
				}else if(_selected == "Simple"){
						PlayerPrefs.SetInt("StandAloneQuality", 2);
				}else if(_selected == "[FF6633]Beautiful"){
						PlayerPrefs.SetInt("StandAloneQuality", 3);
				}else if(_selected == "[FF0066]Fantastic"){
						PlayerPrefs.SetInt("StandAloneQuality", 4);
				}else{
						PlayerPrefs.SetInt("StandAloneQuality", 0);
				}
				
				// The stored level is read back and applied at once, so the change takes effect
				// without a restart.
				QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("StandAloneQuality"));
		}
		
}
