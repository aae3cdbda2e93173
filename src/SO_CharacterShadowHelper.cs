/*
 * Forwards Unity's OnPreCull and OnPostRender callbacks on this object to the SO_CharacterShadow
 * component on its parent.
 */
using UnityEngine;





[AddComponentMenu("")]
public class SO_CharacterShadowHelper : MonoBehaviour {


 void  OnPostRender (){
	((SO_CharacterShadow)transform.parent.GetComponent(typeof(SO_CharacterShadow))).OnPostRender();
}


void  OnPreCull (){
	((SO_CharacterShadow)transform.parent.GetComponent(typeof(SO_CharacterShadow))).OnPreCull();
}


}
