/*
 * Cycles a Text through Loading with zero to three dots every 0.2 seconds while enabled, starting
 * again with no dots on each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class loadingTxtAnim : MonoBehaviour 
{ 
	Text loadingTxt; 
	
	int txtCount;  
	void Awake() 
	{ 
		loadingTxt = GetComponent<Text>(); 
	} 

	void OnEnable()
    { 
		// Starts at -1 because setText increments first, so the first text shown is plain Loading.
		txtCount = -1; 
		setText(); 
	} 

	void setText() 
	{ 
		txtCount++; 
		switch (txtCount) { 
		case 0: 
			loadingTxt.text = "Loading"; 
			break; 
		case 1: 
			loadingTxt.text = "Loading."; 
			break; 
		case 2: 
			loadingTxt.text = "Loading.."; 
			break; 
		case 3: 
			loadingTxt.text = "Loading..."; 
			txtCount = -1; 
			break; 
		} 
		
		Invoke("setText", 0.2f); 
	} 

	void OnDisable() 
	{ 
		CancelInvoke("setText"); 
	} 
 }
