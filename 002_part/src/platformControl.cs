/*
 * Sets up the scene for the platform chosen by Inspector flags. Desktop and web builds turn fog
 * on, remove the mobile sky, show dust and disable the on-screen camera and the weapon and shoot
 * buttons. All other builds remove the dust, turn fog off and show the mobile sky if
 * activateSkyBox is set. deletePlayerPref clears every saved preference first.
 */
using UnityEngine;

public class platformControl : MonoBehaviour {
		
		public bool isStandAlone;
		public bool isIOS;
		public bool isANDROID;
		public bool isWEB;
		public bool isBB10;
		public Camera MUICamera;
		public MeshRenderer MR_MUIButtonsChangeWeapon;
		public BoxCollider BC_MUIButtonsChangeWeapon;
		public MeshRenderer MR_MUIButtonsShoot;
		public BoxCollider BC_MUIButtonsShoot;
		public bool activateSkyBox = true;
		
		public bool deletePlayerPref;
		
		public Material skyBoxMAT;
		public GameObject mobileSky;
		public GameObject dust;

		void Start () {
				if(deletePlayerPref){
					PlayerPrefs.DeleteAll();
				}
				
				if(isStandAlone || isWEB){
						RenderSettings.fog = true;
						GameObject.Destroy (mobileSky);
						if(dust != null){
								dust.SetActive(true);
						}
						
						MUICamera.enabled = false;
						MR_MUIButtonsChangeWeapon.enabled = false;
						MR_MUIButtonsShoot.enabled = false;
						
						BC_MUIButtonsChangeWeapon.enabled = false;
						BC_MUIButtonsShoot.enabled = false;
				}else{
						GameObject.Destroy (dust);
						RenderSettings.fog = false;
						if(activateSkyBox)
								mobileSky.SetActive(true);
						
				}
				
		}
		
		void Update () {
				
		}
}
