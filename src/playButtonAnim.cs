/*
 * Plays the attached Animation delayTime seconds after each enable; disabling first cancels the
 * pending play.
 */
using UnityEngine;

public class playButtonAnim : MonoBehaviour 
{ 
	Animation anim; 
	public float delayTime; 

	void Awake() 
	{ 
		anim = GetComponent<Animation>(); 
	} 

	void OnEnable() 
	{ 
		Invoke("playAnim",delayTime); 
	} 

	void OnDisable() 
	{ 
		CancelInvoke("playAnim"); 
	} 


	void playAnim() 
	{ 
		anim.Play(); 
	} 
 }
