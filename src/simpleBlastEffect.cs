/*
 * On each enable, detaches its transform to the scene root.
 */
using UnityEngine;

public class simpleBlastEffect : MonoBehaviour 
{ 
    void OnEnable() 
    { 
        transform.parent = null;
    } 
 }
